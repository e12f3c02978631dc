/*
 * Saves the form's settings fields to binary files in binDirectory and reads them back. Each value
 * is a length-prefixed string from BinaryWriter, with numbers and booleans stored as their
 * ToString text. LoadSettings reads them with BinaryReader.ReadString and Convert in exactly the
 * order SaveSettings writes them. A header string carries a format number, which the loader uses
 * to skip sections that older formats lack or to read blocks that only older formats hold, so
 * SaveSettings and the format checks in LoadSettings must change together. All three methods retry
 * failed attempts up to a configured count, sleeping timeBetweenSaveLoad between them, except that
 * LoadSettings gives up at once when the file does not exist.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ExportListOcr : Form
    {
        //Läser settings från fil
        bool LoadSettings() 
        {
            // Hämta lokal Ip-adress
            localIpAddress = GetInformationIpAddress();

            // Reads EEset.bin from binDirectory into the form's fields and returns true on
            // success. The local IP address above is fetched before any file access, so it is set
            // even when loading fails. Values absent from an older format keep whatever the fields
            // already hold, except the customer suggestion flags, which get fixed defaults.
            BinaryReader settingsReader;
            Int16 settingsFormat;
            int numPriceGroup, numTerms, numUnits, numCurrencies, numVats, numCountries;
            int numTitles, numDocumentsize, numStandardDiscounts;
            // The window title is captured here and written back before the method returns true or
            // falls out of the loop.
            string stringVersion = this.Text;
            // ProcessStart is called once before the loop, while ProcessStop in the finally block
            // runs at the end of each attempt, whether that attempt returns or goes on to retry.
            ProcessStart();
            // Declared outside the loop so the catch blocks can close it. It stays null if the
            // FileStream constructor throws on the first attempt, which is why every Close in a
            // catch sits in its own try.
            FileStream filestreamEESET = null;
            // Each pass reads the whole file from the start. A missing file ends the loop at once,
            // and any other exception waits and tries again, for at most maxLoadAttempts passes.
            for (int numAttempt = 0; numAttempt < this.maxLoadAttempts; numAttempt++)
            {
                try
                {
                    filestreamEESET = new FileStream(this.binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    settingsReader = new BinaryReader(filestreamEESET);
                    // The first string is the header, and its characters from index 8 onward hold
                    // the format number.
                    string loadedsettings = settingsReader.ReadString();
                    // A header of any other length leaves the format at 0. That counts as the
                    // oldest layout and takes every branch guarded by <= 13 or <= 14.
                    settingsFormat = 0;
                    if (loadedsettings.Length == 9)
                    {
                        // With nine characters the format is the single digit at index 8, so a
                        // header ending in '7' gives format 7. A non-digit there makes Convert
                        // throw, which the general catch handles by retrying.
                        settingsFormat = Convert.ToInt16(loadedsettings.Substring(8, 1));
                    }
                    else if (loadedsettings.Length == 10)
                    {
                        // Ten characters give a two-digit format. The 'Settings20' header that
                        // both save methods write yields 20.
                        settingsFormat = Convert.ToInt16(loadedsettings.Substring(8, 2));
                    }

                    // Formats up to 14 begin with five price group names. Formats 15 and later go
                    // straight to the document-size count, matching SaveSettings, which writes no
                    // price groups.
                    if (settingsFormat <= 14) //Rätt filformat
                        {
                        // Ta bort prisgrupper
                        try { priceGroup = null; }
                        catch (Exception) { }

                        // Exactly five names are read, so the array length fixes how many entries
                        // the old layout holds.
                        priceGroup = new PriceGroup[5];

                        for (numPriceGroup = 0; numPriceGroup < priceGroup.Length; numPriceGroup++)
                        {
                            priceGroup[numPriceGroup] = new PriceGroup();
                            priceGroup[numPriceGroup].Name = (settingsReader.ReadString());
                        }
                    }
                    // Number of document-size entries that follow the pixels-per-centimetre value.
                    // A count above 32767 makes Convert.ToInt16 throw, and a negative count makes
                    // the array creation throw; either sends this pass to the retry path.
                    Int16 documentsizeLoop = Convert.ToInt16(settingsReader.ReadString());

                    // Commas are turned into dots and the text is parsed with the invariant
                    // culture. A value written under a culture with a decimal comma, such as
                    // '37,8', therefore reads back as 37.8.
                    floatPixelPerCm = System.Convert.ToSingle(settingsReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);


                    // Every list below follows the same pattern: the old array is dropped and a
                    // new one is sized from the count in the file, so a shorter file leaves no
                    // stale entries behind.
                    try { documentSize = null; }
                    catch (Exception) { }

                    documentSize = new DocumentSize[documentsizeLoop];
                    //Skapa en instans av array documentSize
                    for (int i = 0; i < documentSize.Length; i++)
                    {
                        // Every slot gets an object before the read loop, because the loop only
                        // assigns properties and would fail on null entries.
                        documentSize[i] = new DocumentSize();
                    }

                    for (numDocumentsize = 0; numDocumentsize < documentsizeLoop; numDocumentsize++)
                    {
                        // X and Y use the same comma-to-dot invariant parsing as the pixel value.
                        // Each is parsed as a float and then stored as a double.
                        double doubleX = System.Convert.ToSingle(settingsReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[numDocumentsize].X = doubleX;

                        double doubleY = System.Convert.ToSingle(settingsReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);                     
                        documentSize[numDocumentsize].Y = doubleY;


                        // Each entry is three strings, X then Y then name, matching the write
                        // order in SaveSettings.
                        documentSize[numDocumentsize].Name = (settingsReader.ReadString());

                        //Restriktioner
                        if (documentSize[numDocumentsize].X > 99)
                        {
                            // Both dimensions are clamped to 1..99 after reading rather than
                            // rejected, so 0.5 becomes 1 and 120 becomes 99.
                            documentSize[numDocumentsize].X = 99;
                        }
                        if (documentSize[numDocumentsize].X < 1)
                        {
                            documentSize[numDocumentsize].X = 1;
                        }
                        if (documentSize[numDocumentsize].Y > 99)
                        {
                            documentSize[numDocumentsize].Y = 99;
                        }
                        if (documentSize[numDocumentsize].Y < 1)
                        {
                            documentSize[numDocumentsize].Y = 1;
                        }
                    }

                    // Format 14 and older store terms and units here, then currencies up to format
                    // 13, then VAT rates, countries and titles. The nested checks repeat the same
                    // bound, so inside this block they are always true.
                    if (settingsFormat <= 14) //Rätt filformat
                        {
                        // Each count is stored as text and converted with Convert.ToInt16, so a
                        // value above 32767 throws and the attempt is retried.
                        numTerms = Convert.ToInt16(settingsReader.ReadString());

                        try { term = null; }
                        catch (Exception) { }

                        term = new Terms[numTerms];

                        //Skapa en instans av array Terms
                        for (int i = 0; i < term.Length; i++)
                        {
                            term[i] = new Terms();
                        }

                        // Each term is a name followed by its number of days.
                        for (int numTerm = 0; numTerm < numTerms; numTerm++)
                        {
                            term[numTerm].Name = (settingsReader.ReadString());
                            term[numTerm].Days = Convert.ToInt16(settingsReader.ReadString());
                        }

                        if (settingsFormat <= 14) //Rätt filformat
                            {
                            numUnits = Convert.ToInt16(settingsReader.ReadString());

                            try { unit = null; }
                            catch (Exception) { }

                            unit = new Units[numUnits];

                            //Skapa en instans av array Units
                            for (int i = 0; i < unit.Length; i++)
                            {
                                unit[i] = new Units();
                            }

                            // Each unit is a name followed by an abbreviation.
                            for (int numUnit = 0; numUnit < numUnits; numUnit++)
                            {
                                unit[numUnit].Name = (settingsReader.ReadString());
                                unit[numUnit].Abbreviation = (settingsReader.ReadString());
                            }
                        }
                    }

                    // Only formats up to 13 hold currencies. In a format 14 file the VAT count
                    // follows the units directly.
                    if (settingsFormat <= 13) //Rätt filformat
                        {
                        numCurrencies = Convert.ToInt16(settingsReader.ReadString());

                        try { currency = null; }
                        catch (Exception) { }

                        currency = new Currencies[numCurrencies];

                        //Skapa en instans av array Currencies
                        for (int i = 0; i < currency.Length; i++)
                        {
                            currency[i] = new Currencies();
                        }


                        for (int numCurrency = 0; numCurrency < numCurrencies; numCurrency++)
                        {
                            // Each currency is a fixed run of twelve strings, plus two more from
                            // format 10 and one more from format 11. Reading them out of order
                            // would shift every later value into the wrong field or fail a
                            // conversion.
                            currency[numCurrency].International = (settingsReader.ReadString());
                            currency[numCurrency].Name = (settingsReader.ReadString());
                            currency[numCurrency].Abbreviation = (settingsReader.ReadString());
                            currency[numCurrency].Suffix = Convert.ToBoolean(settingsReader.ReadString());
                            currency[numCurrency].Decimals = Convert.ToInt16(settingsReader.ReadString());
                            currency[numCurrency].Round = Convert.ToDouble(settingsReader.ReadString());
                            currency[numCurrency].Divider = Convert.ToBoolean(settingsReader.ReadString());
                            currency[numCurrency].StringDivider = (settingsReader.ReadString());
                            currency[numCurrency].UseInternational = Convert.ToBoolean(settingsReader.ReadString());
                            currency[numCurrency].UseAbbreviation = Convert.ToBoolean(settingsReader.ReadString());
                            currency[numCurrency].Ignore = Convert.ToDouble(settingsReader.ReadString());
                            currency[numCurrency].Redebit = Convert.ToDouble(settingsReader.ReadString());
                            // RoundUp and RoundDown are read only for formats 10 to 13, since the
                            // enclosing block stops at 13.
                            if (settingsFormat >= 10)
                            {
                                currency[numCurrency].RoundUp = Convert.ToBoolean(settingsReader.ReadString());
                                currency[numCurrency].RoundDown = Convert.ToBoolean(settingsReader.ReadString());
                            }
                            // Default is read only for formats 11 to 13.
                            if (settingsFormat >= 11)
                            {
                                currency[numCurrency].Default = Convert.ToBoolean(settingsReader.ReadString());
                            }
                        }
                    }
                    if (settingsFormat <= 14) //Rätt filformat
                        {
                        // VAT count and entries. Each entry is a name followed by a percentage,
                        // parsed as a float under the current culture.
                        numVats = Convert.ToInt16(settingsReader.ReadString());

                        try { vat = null; }
                        catch (Exception) { }

                        vat = new Vats[numVats];

                        //Skapa en instans av array Vats
                        for (int i = 0; i < vat.Length; i++)
                        {
                            vat[i] = new Vats();
                        }

                        for (int numVat = 0; numVat < numVats; numVat++)
                        {
                            vat[numVat].Name = (settingsReader.ReadString());
                            vat[numVat].Percentage = Convert.ToSingle(settingsReader.ReadString());
                        }

                        if (settingsFormat <= 14) //Rätt filformat
                            {
                            // Countries follow the VAT rates, each stored as a name and a currency
                            // string.
                            numCountries = Convert.ToInt16(settingsReader.ReadString());

                            try { country = null; }
                            catch (Exception) { }

                            country = new Countries[numCountries];

                            //Skapa en instans av array Countries
                            for (int i = 0; i < country.Length; i++)
                            {
                                country[i] = new Countries();
                            }

                            for (int numCountry = 0; numCountry < numCountries; numCountry++)
                            {
                                country[numCountry].Name = (settingsReader.ReadString());
                                country[numCountry].Currency = (settingsReader.ReadString());
                            }

                            if (settingsFormat <= 14) //Rätt filformat
                            {
                                // Titles close this group of old-format lists, with one name per
                                // entry.
                                numTitles = Convert.ToInt16(settingsReader.ReadString());

                                try { title = null; }
                                catch (Exception) { }

                                title = new Titles[numTitles];

                                //Skapa en instans av array Titles
                                for (int i = 0; i < title.Length; i++)
                                {
                                    title[i] = new Titles();
                                }

                                for (int numTitle = 0; numTitle < numTitles; numTitle++)
                                {
                                    title[numTitle].Name = (settingsReader.ReadString());
                                }
                            }
                        }
                    }
                    // From here on the layout is shared by every format. The three message flags
                    // and the search limit are the values SaveSettings writes right after the
                    // document sizes.
                    boolMessageValidate = Convert.ToBoolean(settingsReader.ReadString());
                    boolMessageDelete = Convert.ToBoolean(settingsReader.ReadString());
                    boolMessageHelp = Convert.ToBoolean(settingsReader.ReadString());
                    searchMaxResults = Convert.ToInt16(settingsReader.ReadString());

                    // Numbering, OCR, reminder and standard-discount settings exist only in format
                    // 14 and older. SaveSettings writes none of them, so newer files go straight
                    // on to the save-file options.
                    if (settingsFormat <= 14) //Rätt filformat
                        {
                        // Numbering series are read as minimum and increment pairs. The
                        // separate-order flag sits between the order minimum and its increment,
                        // and the generate-customer flag follows the customer pair.
                        minimumOrderNumber = Convert.ToInt32(settingsReader.ReadString());
                        separateOrderNumber = Convert.ToBoolean(settingsReader.ReadString());
                        increamentOrderNumber = Convert.ToInt32(settingsReader.ReadString());
                        minimumTicketNumber = Convert.ToInt32(settingsReader.ReadString());
                        increamentTicketNumber = Convert.ToInt32(settingsReader.ReadString());
                        minimumAgreementNumber = Convert.ToInt32(settingsReader.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(settingsReader.ReadString());
                        minimumCustomerNumber = Convert.ToInt32(settingsReader.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(settingsReader.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(settingsReader.ReadString());
                        minimumBillNumber = Convert.ToInt32(settingsReader.ReadString());
                        increamentBillNumber = Convert.ToInt32(settingsReader.ReadString());
                        minimumCreditBillNumber = Convert.ToInt32(settingsReader.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(settingsReader.ReadString());
                        minimumFeeNumber = Convert.ToInt32(settingsReader.ReadString());
                        increamentFeeNumber = Convert.ToInt32(settingsReader.ReadString());
                        // The OCR flags, their order positions, the length bounds and the fill
                        // string are read in this fixed sequence.
                        ocrUse = Convert.ToBoolean(settingsReader.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(settingsReader.ReadString());
                        ocrBillNumber = Convert.ToBoolean(settingsReader.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(settingsReader.ReadString());
                        ocrCustomerNumberOrder = Convert.ToInt16(settingsReader.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(settingsReader.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(settingsReader.ReadString());
                        maximumOcrNumber = Convert.ToInt16(settingsReader.ReadString());
                        minimumOcrNumber = Convert.ToInt16(settingsReader.ReadString());
                        fillOcrNumber = (settingsReader.ReadString());
                        maxBillRemind = Convert.ToInt16(settingsReader.ReadString());
                        feeBillRemind = Convert.ToInt16(settingsReader.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(settingsReader.ReadString());
                        boolRebillRees = Convert.ToBoolean(settingsReader.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(settingsReader.ReadString());
                        strUpdateFeeDescription = (settingsReader.ReadString());

                        // Standard discounts end the old block: a count followed by one percentage
                        // per entry.
                        numStandardDiscounts = Convert.ToInt16(settingsReader.ReadString());

                        try { standardDiscount = null; }
                        catch (Exception) { }

                        standardDiscount = new StandardDiscounts[numStandardDiscounts];

                        //Skapa en instans av array StandardDiscounts
                        for (int i = 0; i < standardDiscount.Length; i++)
                        {
                            standardDiscount[i] = new StandardDiscounts();
                        }

                        for (int numStandardDiscount = 0; numStandardDiscount < numStandardDiscounts; numStandardDiscount++)
                        {
                            standardDiscount[numStandardDiscount].Percent = Convert.ToSingle(settingsReader.ReadString());
                        }
                    }

                    // The save-file options begin with six bill, reminder and credit-bill name and
                    // path strings, present in every format.
                    saveFileAuto = Convert.ToBoolean(settingsReader.ReadString());
                    saveFileResolution = Convert.ToInt16(settingsReader.ReadString());
                    saveFileBit = Convert.ToInt16(settingsReader.ReadString());
                    saveFileFormat = (settingsReader.ReadString());
                    saveFileTransparent = Convert.ToBoolean(settingsReader.ReadString());
                    saveFileNameBill = (settingsReader.ReadString());
                    saveFileNameBillRemind = (settingsReader.ReadString());
                    saveFileNameCreditBill = (settingsReader.ReadString());
                    saveFilePathBill = (settingsReader.ReadString());
                    saveFilePathBillRemind = (settingsReader.ReadString());
                    saveFilePathCreditBill = (settingsReader.ReadString());
                    // Each >= check marks a format where values were added to the stream. A file
                    // below that format leaves these fields at their current values.
                    if (settingsFormat >= 2) //Rätt filformat
                    {
                        saveFileNameDocumentCustomer = (settingsReader.ReadString());
                        saveFileNameDocumentAgreement = (settingsReader.ReadString());
                        saveFileNameDocumentCancel = (settingsReader.ReadString());
                        saveFilePathDocumentCustomer = (settingsReader.ReadString());
                        saveFilePathDocumentAgreement = (settingsReader.ReadString());
                        saveFilePathDocumentCancel = (settingsReader.ReadString());
                    }
                    // From format 3, twelve flags are read: print-date flags for six document
                    // kinds, then document-date flags for the same six kinds.
                    if (settingsFormat >= 3) //Rätt filformat
                    {
                        saveFileBillPrintDate = Convert.ToBoolean(settingsReader.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(settingsReader.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(settingsReader.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(settingsReader.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(settingsReader.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(settingsReader.ReadString());
                        saveFileBillDocumentDate = Convert.ToBoolean(settingsReader.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(settingsReader.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(settingsReader.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(settingsReader.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(settingsReader.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(settingsReader.ReadString());
                    }
                    // Offer file settings are present from format 13 and sit after the date flags.
                    if (settingsFormat >= 13) //Rätt filformat
                    {
                        saveFileNameOffer = (settingsReader.ReadString());
                        saveFilePathOffer = (settingsReader.ReadString());
                        saveFileOfferPrintDate = Convert.ToBoolean(settingsReader.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(settingsReader.ReadString());
                    }
                    boolOptimizePerformance = Convert.ToBoolean(settingsReader.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(settingsReader.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(settingsReader.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(settingsReader.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(settingsReader.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(settingsReader.ReadString());
                    // boolIncludeAllSubstrings is in the stream only from format 4. SaveSettings
                    // writes it right after intUnmarkNewDays.
                    if (settingsFormat >= 4) //Rätt filformat
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(settingsReader.ReadString());
                    }
                    maxDropDown = Convert.ToInt16(settingsReader.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(settingsReader.ReadString());
                    customerSearchHistory = Convert.ToInt16(settingsReader.ReadString());
                    // The four document-insert flags come after customerSearchHistory from format
                    // 3.
                    if (settingsFormat >= 3) //Rätt filformat
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(settingsReader.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(settingsReader.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(settingsReader.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(settingsReader.ReadString());
                    }
                    // From format 4 the stream holds PDF metadata, six per-document security
                    // flags, the two password strings, the 40-bit flag and eight permission flags,
                    // in that order.
                    if (settingsFormat >= 4) //Rätt filformat
                    {
                        pdfTitle = (settingsReader.ReadString());
                        pdfAuthor = (settingsReader.ReadString());
                        pdfSubject = (settingsReader.ReadString());
                        pdfKeywords = (settingsReader.ReadString());
                        pdfSecurityBill = Convert.ToBoolean(settingsReader.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(settingsReader.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(settingsReader.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(settingsReader.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(settingsReader.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(settingsReader.ReadString());
                        pdfUserPassword = (settingsReader.ReadString());
                        pdfOwnerPassword = (settingsReader.ReadString());
                        pdfEncrypted40Bit = Convert.ToBoolean(settingsReader.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(settingsReader.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(settingsReader.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(settingsReader.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(settingsReader.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(settingsReader.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(settingsReader.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(settingsReader.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(settingsReader.ReadString());
                    }
                    if (settingsFormat >= 6) //Rätt filformat
                    {
                        // The sort direction is kept only if it is exactly 'ASC', 'DESC' or empty.
                        // Any other text, such as 'asc', is replaced by an empty string.
                        string loadedsqlOrderResults = (settingsReader.ReadString());
                        sqlOrderResults = loadedsqlOrderResults;
                        if (loadedsqlOrderResults != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
                        {
                            sqlOrderResults = "";
                        }
                    }
                    if (settingsFormat >= 7) //Rätt filformat
                    {
                        // Mail server settings are present from format 7. The port stays a string,
                        // while the timeout is parsed as a 16-bit number and clamped further down.
                        emailSmptServer = (settingsReader.ReadString());
                        emailPort = (settingsReader.ReadString());
                        emailTimeOut = Convert.ToInt16(settingsReader.ReadString());
                        emailPickupDirectoryLocation = (settingsReader.ReadString());
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(settingsReader.ReadString());
                        emailFileName = (settingsReader.ReadString());
                    }
                    if (settingsFormat >= 9) //Rätt filformat
                    {
                        // Wait and max are present from format 9 and are clamped below.
                        emailWait = Convert.ToInt16(settingsReader.ReadString());
                        emailMax = Convert.ToInt16(settingsReader.ReadString());
                    }
                    if (settingsFormat >= 16) //Rätt filformat
                    {
                        // Format 16 and 17 values come before the format 8 values in the stream,
                        // because these checks follow the write order in SaveSettings, not format
                        // number.
                        emailPreventSleepMode = Convert.ToBoolean(settingsReader.ReadString());
                    }
                    if (settingsFormat >= 17) //Rätt filformat
                    {
                        // Username and password are stored through EnCryptString in SaveSettings
                        // and come back through DeCryptString here, so the two calls must stay
                        // paired.
                        emailUsername = DeCryptString(settingsReader.ReadString()); //CRYPT
                        emailPassword = DeCryptString(settingsReader.ReadString()); //CRYPT
                        emailSsl = Convert.ToBoolean(settingsReader.ReadString());
                    }
                    if (settingsFormat >= 8) //Rätt filformat
                    {
                        // Culture name and code page are read after the format 16 and 17 values
                        // even though they date from format 8, matching where SaveSettings writes
                        // them.
                        cultureName = (settingsReader.ReadString());
                        encodingCodePage = Convert.ToInt32(settingsReader.ReadString());
                    }
                    if (settingsFormat >= 12)
                    {
                        // Read from format 12 on. SaveSettings writes it right after the code
                        // page.
                        intUpdateCurrentListMax = Convert.ToInt32(settingsReader.ReadString());
          
                    }

                    if (settingsFormat >= 18)
                    {
                        // Text document file name, path and date flag are present from format 18.
                        saveFileNameTextDocument = (settingsReader.ReadString());
                        saveFilePathTextDocument = (settingsReader.ReadString());
                        saveFileDateTextDocument = Convert.ToBoolean(settingsReader.ReadString());
                    }

                    if (settingsFormat >= 19)
                    {
                        // Files older than format 19 get fixed city defaults instead of keeping
                        // the current field values: city suggestion on, both add options off.
                        customerSuggestCity = Convert.ToBoolean(settingsReader.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(settingsReader.ReadString());
                        customerAddCities = Convert.ToBoolean(settingsReader.ReadString());
                    }
                    else
                    {
                       customerSuggestCity = true;
                       customerAddCitiesCapital = false;
                       customerAddCities = false;
                    }

                    if (settingsFormat >= 20)
                    {
                        // Format 20, the one both save methods write, adds the country flag. Older
                        // files default it to true.
                        customerSuggestCountry = Convert.ToBoolean(settingsReader.ReadString());
                    }
                    else
                    {
                        customerSuggestCountry = true;
                        
                    }

                    //Formatering
                    if (emailTimeOut < 1 || emailTimeOut > 9999)
                    {
                        // Any timeout outside 1..9999, including 0 or a negative value, becomes 1
                        // rather than the nearest bound. For example, 12000 becomes 1.
                        emailTimeOut = 1;
                    }

                    // The same rule applies to the wait value. These checks run for every format,
                    // so a field absent from an older file is clamped from its current value.
                    if (emailWait < 1 || emailWait > 9999)
                    {
                        emailWait = 1;
                    }

                    if (emailMax < 1 || emailMax > 9999)
                    {
                        emailMax = 1;
                    }


                    // Reaching this point means every read succeeded, so the stream is closed and
                    // the title restored before returning true.
                    filestreamEESET.Close();
                    this.Text = stringVersion;
                    return true;
                }
                catch (FileNotFoundException)
                {
                    try
                    {
                        // The variable is still null, or holds an already closed stream from an
                        // earlier attempt, because the constructor threw; the guard absorbs a
                        // failed Close.
                        filestreamEESET.Close();
                    }
                    catch (Exception)
                    {
                    }

                    // A missing file is not retried. Returning from inside the try still runs
                    // ProcessStop in the finally block.
                    return false;
                }
                catch (Exception)
                {
                    // Any other error, such as an unreadable file, a short stream or a value that
                    // fails conversion, closes the stream and waits before the next attempt.
                    // Fields already assigned during the failed pass keep their new values.
                    try
                    {
                        filestreamEESET.Close();
                    }
                    catch (Exception)
                    {
                    }

                    // timeBetweenSaveLoad is cast to int and used as milliseconds for
                    // Thread.Sleep.
                    Thread.Sleep((int)this.timeBetweenSaveLoad);
                }
                finally
                {
                    ProcessStop();
                }
            }

            // Reached only when every attempt failed with an error other than a missing file.
            this.Text = stringVersion;
            return false;
        }

        //Sparar förenklade inställningar
        bool SaveSimplifiedSettings()
        {
            // Writes EEset_Simple.bin holding only the 'Settings20' header, the culture name and
            // the code page as text. FileMode.Create replaces any existing file on each attempt.
            FileStream filestreamEESETSIMPLE = null;
            // Makes up to maxSaveAttempts tries, each restarting the file from empty. A failed try
            // closes the stream and sleeps before the next one.
            for (int numAttempt = 0; numAttempt < this.maxSaveAttempts; numAttempt++)
            {
                try
                {
                    filestreamEESETSIMPLE = new FileStream(this.binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter settingsWriter = new BinaryWriter(filestreamEESETSIMPLE);
                    
                    //Skriver indikation att inställningarna finns
                    settingsWriter.Write("Settings20");

                    // BinaryWriter.Write throws ArgumentNullException for a null string, so a null
                    // cultureName fails every attempt and the method returns false.
                    settingsWriter.Write(cultureName);
                    int intEncodingCodePage = encodingCodePage;
                    // The code page is stored as decimal text, like every number in these files,
                    // not as a binary int.
                    settingsWriter.Write(intEncodingCodePage.ToString());

                    filestreamEESETSIMPLE.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        // The inner try absorbs the NullReferenceException raised when the
                        // FileStream constructor threw on the first attempt and the variable is
                        // still null.
                        filestreamEESETSIMPLE.Close();
                    }
                    catch (Exception)
                    {
                    }

                    Thread.Sleep((int)this.timeBetweenSaveLoad);
                }
            }

            // After the loop the stream is closed once more. A second Close on a FileStream has no
            // effect, and a null variable is caught.
            try
            {
                filestreamEESETSIMPLE.Close();
            }
            catch (Exception)
            {
            }

            return false;
        }

        //Sparar inställningar
        bool SaveSettings() 
        {
            // Writes the full settings file in the format 20 layout that LoadSettings reads. The
            // write order here is the read order there, so a new field needs the matching
            // position, a new header number and a >= check in the loader.
            var stringVersion = this.Text;
            FileStream filestreamEESET = null;
            for (int numAttempt = 0; numAttempt < this.maxSaveAttempts; numAttempt++)
            {
                try
                {
                    // FileMode.Create truncates the existing file, so a failed attempt leaves a
                    // partly written file until a later attempt succeeds.
                    filestreamEESET = new FileStream(this.binDirectory + "EEset.bin", FileMode.Create);
                    BinaryWriter settingsWriter = new BinaryWriter(filestreamEESET);
                    // This header is ten characters long, so LoadSettings reads format 20 from its
                    // last two characters and skips every block reserved for formats 14 and older.
                    settingsWriter.Write("Settings20");
                    // The document-size count is written before the pixel value and the entries,
                    // so the loader can size its array before reading them.
                    settingsWriter.Write(documentSize.Length.ToString());
                    // ToString uses the current culture, so the decimal separator may be a comma.
                    // LoadSettings converts commas back to dots before parsing.
                    settingsWriter.Write(floatPixelPerCm.ToString());

                    double doubleX;
                    double doubleY;
                    for (int i = 0; i < documentSize.Length; i++)
                    {
                        // Each entry is written as X, Y, then name, the order in which the loader
                        // reads them.
                        doubleX = documentSize[i].X;
                        settingsWriter.Write(doubleX.ToString());
                        doubleY = documentSize[i].Y;
                        settingsWriter.Write(doubleY.ToString());
                        settingsWriter.Write(documentSize[i].Name);
                    }

                    // Each value is copied to a local and written as its ToString text. Booleans
                    // come out as 'True' or 'False', which Convert.ToBoolean accepts on load.
                    bool boolMessageValidateSave = boolMessageValidate;
                    settingsWriter.Write(boolMessageValidateSave.ToString());
                    bool boolMessageDeleteSave = boolMessageDelete;
                    settingsWriter.Write(boolMessageDeleteSave.ToString());
                    bool boolMessageHelpSave = boolMessageHelp;
                    settingsWriter.Write(boolMessageHelpSave.ToString());
                    Int16 searchMaxResultsSave = searchMaxResults;
                    settingsWriter.Write(searchMaxResultsSave.ToString());
                    bool saveFileAutoSave = saveFileAuto;
                    settingsWriter.Write(saveFileAutoSave.ToString());
                    Int16 saveFileResolutionSave = saveFileResolution;
                    settingsWriter.Write(saveFileResolutionSave.ToString());
                    Int16 saveFileBitSave = saveFileBit;
                    settingsWriter.Write(saveFileBitSave.ToString());
                    // String fields are written directly, and a null one makes Write throw, which
                    // fails the attempt and triggers a retry.
                    settingsWriter.Write(saveFileFormat);
                    bool saveFileTransparentSave = saveFileTransparent;
                    settingsWriter.Write(saveFileTransparentSave.ToString());
                    settingsWriter.Write(saveFileNameBill);
                    settingsWriter.Write(saveFileNameBillRemind);
                    settingsWriter.Write(saveFileNameCreditBill);
                    settingsWriter.Write(saveFilePathBill);
                    settingsWriter.Write(saveFilePathBillRemind);
                    settingsWriter.Write(saveFilePathCreditBill);
                    settingsWriter.Write(saveFileNameDocumentCustomer);
                    settingsWriter.Write(saveFileNameDocumentAgreement);
                    settingsWriter.Write(saveFileNameDocumentCancel);
                    settingsWriter.Write(saveFilePathDocumentCustomer);
                    settingsWriter.Write(saveFilePathDocumentAgreement);
                    settingsWriter.Write(saveFilePathDocumentCancel);
                    bool saveFileBillPrintDateSave = saveFileBillPrintDate;
                    settingsWriter.Write(saveFileBillPrintDateSave.ToString());
                    bool saveFileBillRemindPrintDateSave = saveFileBillRemindPrintDate;
                    settingsWriter.Write(saveFileBillRemindPrintDateSave.ToString());
                    bool saveFileCreditBillPrintDateSave = saveFileCreditBillPrintDate;
                    settingsWriter.Write(saveFileCreditBillPrintDateSave.ToString());
                    bool saveFileDocumentCustomerPrintDateSave = saveFileDocumentCustomerPrintDate;
                    settingsWriter.Write(saveFileDocumentCustomerPrintDateSave.ToString());
                    bool saveFileDocumentAgreementPrintDateSave = saveFileDocumentAgreementPrintDate;
                    settingsWriter.Write(saveFileDocumentAgreementPrintDateSave.ToString());
                    bool saveFileDocumentCancelPrintDateSave = saveFileDocumentCancelPrintDate;
                    settingsWriter.Write(saveFileDocumentCancelPrintDateSave.ToString());
                    bool saveFileBillDocumentDateSave = saveFileBillDocumentDate;
                    settingsWriter.Write(saveFileBillDocumentDateSave.ToString());
                    bool saveFileBillRemindDocumentDateSave = saveFileBillRemindDocumentDate;
                    settingsWriter.Write(saveFileBillRemindDocumentDateSave.ToString());
                    bool saveFileCreditBillDocumentDateSave = saveFileCreditBillDocumentDate;
                    settingsWriter.Write(saveFileCreditBillDocumentDateSave.ToString());
                    bool saveFileDocumentCustomerDocumentDateSave = saveFileDocumentCustomerDocumentDate;
                    settingsWriter.Write(saveFileDocumentCustomerDocumentDateSave.ToString());
                    bool saveFileDocumentAgreementDocumentDateSave = saveFileDocumentAgreementDocumentDate;
                    settingsWriter.Write(saveFileDocumentAgreementDocumentDateSave.ToString());
                    bool saveFileDocumentCancelDocumentDateSave = saveFileDocumentCancelDocumentDate;
                    settingsWriter.Write(saveFileDocumentCancelDocumentDateSave.ToString());
                    // Offer settings follow the twelve date flags, the same position the loader
                    // reads them from in format 13 and later.
                    settingsWriter.Write(saveFileNameOffer);
                    settingsWriter.Write(saveFilePathOffer);
                    bool saveFileOfferPrintDateSave = saveFileOfferPrintDate;
                    settingsWriter.Write(saveFileOfferPrintDateSave.ToString());
                    bool saveFileOfferDocumentDateSave = saveFileOfferDocumentDate;
                    settingsWriter.Write(saveFileOfferDocumentDateSave.ToString());
                    bool boolOptimizePerformanceSave = boolOptimizePerformance;
                    settingsWriter.Write(boolOptimizePerformanceSave.ToString());
                    bool boolAdvancedSearchAutoSave = boolAdvancedSearchAuto;
                    settingsWriter.Write(boolAdvancedSearchAutoSave.ToString());
                    bool boolAdvancedSearchOpenSave = boolAdvancedSearchOpen;
                    settingsWriter.Write(boolAdvancedSearchOpenSave.ToString());
                    bool boolUnmarkNewAutoSave = boolUnmarkNewAuto;
                    settingsWriter.Write(boolUnmarkNewAutoSave.ToString());
                    bool boolUnmarkNewDaysSave = boolUnmarkNewDays;
                    settingsWriter.Write(boolUnmarkNewDaysSave.ToString());
                    Int16 intUnmarkNewDaysSave = intUnmarkNewDays;
                    settingsWriter.Write(intUnmarkNewDaysSave.ToString());
                    bool boolIncludeAllSubstringsSave = boolIncludeAllSubstrings;
                    settingsWriter.Write(boolIncludeAllSubstringsSave.ToString());
                    Int16 maxDropDownSave = maxDropDown;
                    settingsWriter.Write(maxDropDownSave.ToString());
                    bool fillCustomerComboBoxesSave = fillCustomerComboBoxes;
                    settingsWriter.Write(fillCustomerComboBoxesSave.ToString());
                    int customerSearchHistorySave = customerSearchHistory;
                    settingsWriter.Write(customerSearchHistorySave.ToString());
                    bool boolInsertDocumentAgreementSave = boolInsertDocumentAgreement;
                    settingsWriter.Write(boolInsertDocumentAgreementSave.ToString());
                    bool boolInsertDocumentAgreementAskSave = boolInsertDocumentAgreementAsk;
                    settingsWriter.Write(boolInsertDocumentAgreementAskSave.ToString());
                    bool boolInsertDocumentCancelSave = boolInsertDocumentCancel;
                    settingsWriter.Write(boolInsertDocumentCancelSave.ToString());
                    bool boolInsertDocumentCancelAskSave = boolInsertDocumentCancelAsk;
                    settingsWriter.Write(boolInsertDocumentCancelAskSave.ToString());
                    settingsWriter.Write(pdfTitle);
                    settingsWriter.Write(pdfAuthor);
                    settingsWriter.Write(pdfSubject);
                    settingsWriter.Write(pdfKeywords);
                    bool pdfSecurityBillSave = pdfSecurityBill;
                    settingsWriter.Write(pdfSecurityBillSave.ToString());
                    bool pdfSecurityBillRemindSave = pdfSecurityBillRemind;
                    settingsWriter.Write(pdfSecurityBillRemindSave.ToString());
                    bool pdfSecurityCreditBillSave = pdfSecurityCreditBill;
                    settingsWriter.Write(pdfSecurityCreditBillSave.ToString());
                    bool pdfSecurityDocumentAgreementSave = pdfSecurityDocumentAgreement;
                    settingsWriter.Write(pdfSecurityDocumentAgreementSave.ToString());
                    bool pdfSecurityDocumentCustomerSave = pdfSecurityDocumentCustomer;
                    settingsWriter.Write(pdfSecurityDocumentCustomerSave.ToString());
                    bool pdfSecurityDocumentCancelSave = pdfSecurityDocumentCancel;
                    settingsWriter.Write(pdfSecurityDocumentCancelSave.ToString());
                    settingsWriter.Write(pdfUserPassword);
                    settingsWriter.Write(pdfOwnerPassword);
                    bool pdfEncrypted40BitSave = pdfEncrypted40Bit;
                    settingsWriter.Write(pdfEncrypted40BitSave.ToString());
                    bool pdfPermitAccessibilityExtractContentSave = pdfPermitAccessibilityExtractContent;
                    settingsWriter.Write(pdfPermitAccessibilityExtractContentSave.ToString());
                    bool pdfPermitAnnotationsSave = pdfPermitAnnotations;
                    settingsWriter.Write(pdfPermitAnnotationsSave.ToString());
                    bool pdfPermitAssembleDocumentSave = pdfPermitAssembleDocument;
                    settingsWriter.Write(pdfPermitAssembleDocumentSave.ToString());
                    bool pdfPermitExtractContentSave = pdfPermitExtractContent;
                    settingsWriter.Write(pdfPermitExtractContentSave.ToString());
                    bool pdfPermitFormsFillSave = pdfPermitFormsFill;
                    settingsWriter.Write(pdfPermitFormsFillSave.ToString());
                    bool pdfPermitFullQualityPrintSave = pdfPermitFullQualityPrint;
                    settingsWriter.Write(pdfPermitFullQualityPrintSave.ToString());
                    bool pdfPermitModifyDocumentSave = pdfPermitModifyDocument;
                    settingsWriter.Write(pdfPermitModifyDocumentSave.ToString());
                    bool pdfPermitPrintSave = pdfPermitPrint;
                    settingsWriter.Write(pdfPermitPrintSave.ToString());
                    // sqlOrderResults is written as it is. On load, any value other than 'ASC',
                    // 'DESC' or empty is reset to empty.
                    settingsWriter.Write(sqlOrderResults);
                    settingsWriter.Write(emailSmptServer);
                    settingsWriter.Write(emailPort);
                    Int16 emailTimeOutSave = emailTimeOut;
                    settingsWriter.Write(emailTimeOutSave.ToString());
                    settingsWriter.Write(emailPickupDirectoryLocation);
                    bool emailSpecifiedPickupDirectorySave = emailSpecifiedPickupDirectory;
                    settingsWriter.Write(emailSpecifiedPickupDirectorySave.ToString());
                    settingsWriter.Write(emailFileName);
                    Int16 emailWaitSave = emailWait;
                    settingsWriter.Write(emailWaitSave.ToString());
                    Int16 emailMaxSave = emailMax;
                    settingsWriter.Write(emailMaxSave.ToString());
                    // The format 16 and 17 values are written before the culture and code page,
                    // the same out-of-number order the loader follows.
                    bool emailPreventSleepModeSave = emailPreventSleepMode;
                    settingsWriter.Write(emailPreventSleepModeSave.ToString());
                    // Credentials pass through EnCryptString, matching the DeCryptString calls in
                    // LoadSettings.
                    settingsWriter.Write(EnCryptString(emailUsername)); //CRYPT
                    settingsWriter.Write(EnCryptString(emailPassword)); //CRYPT
                    bool emailSslSave = emailSsl;
                    settingsWriter.Write(emailSslSave.ToString());
                    settingsWriter.Write(cultureName);
                    int encodingCodePageSave = encodingCodePage;
                    settingsWriter.Write(encodingCodePageSave.ToString());
                    int intUpdateCurrentListMaxSave = intUpdateCurrentListMax;
                    // The format 12 value is followed by the format 18, 19 and 20 groups.
                    settingsWriter.Write(intUpdateCurrentListMaxSave.ToString());
                    settingsWriter.Write(saveFileNameTextDocument);
                    settingsWriter.Write(saveFilePathTextDocument);
                    bool saveFileDateTextDocumentSave = saveFileDateTextDocument;
                    settingsWriter.Write(saveFileDateTextDocumentSave.ToString());
                    
                    // The city and country suggestion flags close the file. When loading older
                    // files, LoadSettings substitutes defaults for them.
                    bool customerSuggestCitySave = customerSuggestCity;
                    settingsWriter.Write(customerSuggestCitySave.ToString());
                    bool customerAddCitiesCapitalSave = customerAddCitiesCapital;
                    settingsWriter.Write(customerAddCitiesCapitalSave.ToString());
                    bool customerAddCitiesSave = customerAddCities;
                    settingsWriter.Write(customerAddCitiesSave.ToString());

                    bool customerSuggestCountrySave = customerSuggestCountry;
                    settingsWriter.Write(customerSuggestCountrySave.ToString());
                    
                    // On success the stream is closed and the title restored.
                    filestreamEESET.Close();
                    this.Text = stringVersion;
                    return true;

                }
                catch (Exception)
                {
                    try
                    {
                        // Guarded close: when the constructor throws, the variable is null or
                        // holds an earlier, already closed stream.
                        filestreamEESET.Close();
                    }
                    catch (Exception)
                    {
                    }

                    // During retries the title shows a saving notice appended to the captured
                    // text. It is reset on success or after the last attempt.
                    this.Text = stringVersion + " (Sparar Inställningar...)";
                    Thread.Sleep((int)this.timeBetweenSaveLoad);
                }
            }

            try
            {
                // A final close after the last failed attempt. Repeating Close on a FileStream
                // does nothing, and a null variable is caught.
                filestreamEESET.Close();
            }
            catch (Exception)
            {
            }

            // Every attempt failed, so the original title is put back and false returned.
            this.Text = stringVersion;
            return false;
        }
    }
}
