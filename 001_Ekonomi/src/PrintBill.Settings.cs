/*
 * Stores the PrintBill form's settings in binary files under binDirectory, as a flat sequence of
 * length-prefixed strings. LoadSettings opens EEset.bin and takes the format version from the
 * digits at index 8 of the leading identifier. It then reads every value into form fields in file
 * order, and its version checks skip fields a given version lacks or read sections that only older
 * files hold. SaveSettings writes the current layout under the identifier "Settings20", and
 * SaveSimplifiedSettings writes only the culture name and code page to EEset_Simple.bin. No value
 * carries a tag, so the version 20 read order must match the SaveSettings write order exactly. All
 * three methods retry a failed attempt up to a fixed count, sleeping timeBetweenSaveLoad
 * milliseconds between attempts.
 */
#region Using

using System;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

#endregion

namespace Ekonomi
{
    public partial class PrintBill : Form
    {
        #region Ladda/Spara inställningar

        /// <summary>
        /// Laddar sparade inställningar
        /// </summary>
        /// <returns>Om inställningarna gick att läsa</returns>
        private Boolean LoadSettings()
        {
            // Adressen till den här datorn
            localIpAddress = GetInformationIpAddress();

            // Nuvarande texten som visas i titeln
            String currentTitleText = Text;

            BinaryReader reader;
            Int16 version;

            // Visa processen
            ProcessStart();

            // Gör upprepade försök att ladda
            FileStream fs = null;
            Int32 u;
            // Each pass reads the file from the start, and any exception ends that pass. Unless
            // the file is missing, the next pass reopens the file after a pause, and fields set
            // before the failure keep the values read so far. ProcessStart is called once before
            // the loop, while ProcessStop in the finally block runs after every pass, including
            // the one that returns.
            for (u = 0; u < maxLoadAttempts; u++)
            {
                try
                {
                    // The file is opened read-only. A missing file throws FileNotFoundException,
                    // which the catch below turns into an immediate false without further passes.
                    fs = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    reader = new BinaryReader(fs);

                    // Versionen av filen för att ladda rätt fält
                    string saveIdentifier = reader.ReadString();

                    // Take the file version from the save identifier
                    version = 0;
                    // The identifier is "Settings" followed by the version, so its length tells
                    // how many digits to take from index 8: "Settings9" has length 9 and gives 9,
                    // and "Settings20" has length 10 and gives 20. Any other length leaves version
                    // at 0, which reads every section limited to version 14 and below and skips
                    // every section that needs a minimum version. Non-digit characters there make
                    // Convert throw and fail the pass.
                    if (saveIdentifier.Length == 9)
                    {
                        version = Convert.ToInt16( saveIdentifier.Substring(8, 1) );
                    }
                    else if (saveIdentifier.Length == 10)
                    {
                        version = Convert.ToInt16( saveIdentifier.Substring(8, 2) );
                    }

                    // Lästa in prisgrupper
                    if (version <= 14)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch (Exception)
                        {
                        }

                        // There are always five price groups, and no count is stored for them, so
                        // exactly five name strings follow the identifier in files up to version
                        // 14.
                        priceGroup = new PriceGroup[5];
                        Int32 i;
                        for (i = 0; i < priceGroup.Length; i++)
                        {
                            priceGroup[i] = new PriceGroup();
                        }

                        for (i = 0; i < 5; i++)
                        {
                            priceGroup[i].Name = reader.ReadString();
                        }
                    }

                    // Lästa in dokumentformat
                    Int16 countDocumentSize = Convert.ToInt16(reader.ReadString());

                    // Commas are turned into dots and the value is parsed with the invariant
                    // culture, so "37,8" and "37.8" both give 37.8 on any machine. SaveSettings
                    // writes this value with the current culture, which may use either separator.
                    floatPixelPerCm = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                    try
                    {
                        documentSize = null;
                    }
                    catch (Exception)
                    {
                    }

                    // The array size comes from the count read above. A count of 0 gives an empty
                    // array and no entries are read, while a negative count makes the array
                    // creation throw, which fails the pass.
                    documentSize = new DocumentSize[countDocumentSize];
                    Int32 p;
                    for (p = 0; p < documentSize.Length; p++)
                    {
                        documentSize[p] = new DocumentSize();
                    }

                    for (p = 0; p < countDocumentSize; p++)
                    {
                        // Each entry is three strings in the order X, Y, name, matching
                        // SaveSettings. X and Y are parsed as Single, with the same comma handling
                        // as the pixel value, before being stored in Double fields.
                        Double localX = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[p].X = localX;
                        Double localY = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[p].Y = localY;
                        documentSize[p].Name = reader.ReadString();

                        // Both sizes are clamped to 1..99 after reading: an X of "120" becomes 99,
                        // and a Y of "0,5" becomes 0.5 and then 1.
                        if (documentSize[p].X > 99)
                        {
                            documentSize[p].X = 99;
                        }
                        if (documentSize[p].X < 1)
                        {
                            documentSize[p].X = 1;
                        }
                        if (documentSize[p].Y > 99)
                        {
                            documentSize[p].Y = 99;
                        }
                        if (documentSize[p].Y < 1)
                        {
                            documentSize[p].Y = 1;
                        }
                    }

                    // Lästa in villkor
                    if (version <= 14)
                    {
                        Int16 countTerms = Convert.ToInt16(reader.ReadString());

                        try
                        {
                            term = null;
                        }
                        catch (Exception)
                        {
                        }

                        // Terms are a count followed by name and day-count pairs. The slots are
                        // created first so that every element exists before its fields are set.
                        term = new Terms[countTerms];
                        Int32 f;
                        for (f = 0; f < term.Length; f++)
                        {
                            term[f] = new Terms();
                        }

                        for (p = 0; p < countTerms; p++)
                        {
                            term[p].Name = reader.ReadString();
                            term[p].Days = Convert.ToInt16(reader.ReadString());
                        }
                    }

                    // Lästa in enheter
                    if (version <= 14)
                    {
                        // Units use the same count-then-pairs layout, each pair being Name then
                        // Abbreviation.
                        Int16 countUnits = Convert.ToInt16(reader.ReadString());

                        try
                        {
                            unit = null;
                        }
                        catch (Exception)
                        {
                        }

                        unit = new Units[countUnits];
                        Int32 e;
                        for (e = 0; e < unit.Length; e++)
                        {
                            unit[e] = new Units();
                        }

                        for (p = 0; p < countUnits; p++)
                        {
                            unit[p].Name = reader.ReadString();
                            unit[p].Abbreviation = reader.ReadString();
                        }
                    }

                    // Lästa in valutor
                    if (version <= 13)
                    {
                        // Currencies exist only in files up to version 13, as a count followed by
                        // one record per currency. Each record has twelve strings, plus the extra
                        // fields read below for later versions, so every record in one file has
                        // the same length.
                        Int16 countCurrencies = Convert.ToInt16(reader.ReadString());

                        try
                        {
                            currency = null;
                        }
                        catch (Exception)
                        {
                        }

                        currency = new Currencies[countCurrencies];
                        Int32 d;
                        for (d = 0; d < currency.Length; d++)
                        {
                            currency[d] = new Currencies();
                        }

                        for (p = 0; p < countCurrencies; p++)
                        {
                            currency[p].International = reader.ReadString();
                            currency[p].Name = reader.ReadString();
                            currency[p].Abbreviation = reader.ReadString();
                            currency[p].Suffix = Convert.ToBoolean(reader.ReadString());
                            currency[p].Decimals = Convert.ToInt16(reader.ReadString());
                            currency[p].Round = Convert.ToDouble(reader.ReadString());
                            currency[p].Divider = Convert.ToBoolean(reader.ReadString());
                            currency[p].StringDivider = reader.ReadString();
                            currency[p].UseInternational = Convert.ToBoolean(reader.ReadString());
                            currency[p].UseAbbreviation = Convert.ToBoolean(reader.ReadString());
                            currency[p].Ignore = Convert.ToDouble(reader.ReadString());
                            currency[p].Redebit = Convert.ToDouble(reader.ReadString());

                            // A version 10 file stores 14 strings per currency, and versions 11 to
                            // 13 store 15 because of the Default flag read next.
                            if (version >= 10)
                            {
                                currency[p].RoundUp = Convert.ToBoolean(reader.ReadString());
                                currency[p].RoundDown = Convert.ToBoolean(reader.ReadString());
                            }
                            if (version >= 11)
                            {
                                currency[p].Default = Convert.ToBoolean(reader.ReadString());
                            }
                        }
                    }

                    // Lästa in moms
                    if (version <= 14)
                    {
                        // VAT rates are a count followed by name and percentage pairs. The
                        // percentage goes through Convert.ToSingle with the current culture and
                        // gets no comma replacement.
                        Int16 countVats = Convert.ToInt16(reader.ReadString());

                        try
                        {
                            vat = null;
                        }
                        catch (Exception)
                        {
                        }

                        vat = new Vats[countVats];
                        Int32 c;
                        for (c = 0; c < vat.Length; c++)
                        {
                            vat[c] = new Vats();
                        }

                        for (p = 0; p < countVats; p++)
                        {
                            vat[p].Name = reader.ReadString();
                            vat[p].Percentage = Convert.ToSingle(reader.ReadString());
                        }
                    }

                    // Lästa in länder
                    if (version <= 14)
                    {
                        // Each country record is two strings, Name then Currency.
                        Int16 countCountries = Convert.ToInt16(reader.ReadString());

                        try
                        {
                            country = null;
                        }
                        catch (Exception)
                        {
                        }

                        country = new Countries[countCountries];
                        Int32 b;
                        for (b = 0; b < country.Length; b++)
                        {
                            country[b] = new Countries();
                        }

                        for (p = 0; p < countCountries; p++)
                        {
                            country[p].Name = reader.ReadString();
                            country[p].Currency = reader.ReadString();
                        }
                    }

                    // Lästa in titlar
                    if (version <= 14)
                    {
                        // Titles are a count followed by one name string each.
                        Int16 countTitles = Convert.ToInt16(reader.ReadString());

                        try
                        {
                            title = null;
                        }
                        catch (Exception)
                        {
                        }

                        title = new Titles[countTitles];
                        Int32 a;
                        for (a = 0; a < title.Length; a++)
                        {
                            title[a] = new Titles();
                        }

                        for (p = 0; p < countTitles; p++)
                        {
                            title[p].Name = reader.ReadString();
                        }
                    }

                    // These four values are read for every version. In version 15 and later they
                    // come directly after the document sizes, because every section in between is
                    // limited to older versions.
                    boolMessageValidate = Convert.ToBoolean(reader.ReadString());
                    boolMessageDelete = Convert.ToBoolean(reader.ReadString());
                    boolMessageHelp = Convert.ToBoolean(reader.ReadString());
                    searchMaxResults = Convert.ToInt16(reader.ReadString());

                    // Lästa in inställningar för kund
                    if (version <= 14)
                    {
                        // Customer, order, ticket and agreement numbering exists only in files up
                        // to version 14. For newer files these fields keep whatever values they
                        // held before LoadSettings ran.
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
                    }

                    // Lästa in inställningar för faktura
                    if (version <= 14)
                    {
                        // Bill, credit bill, fee, OCR and reminder settings likewise exist only up
                        // to version 14, as 22 consecutive strings.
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
                    }

                    // Lästa in standardrabatter
                    if (version <= 14)
                    {
                        // Standard discounts are a count followed by one percentage each. This is
                        // the last section that only old files contain.
                        Int16 countStandardDiscounts = Convert.ToInt16(reader.ReadString());

                        try
                        {
                            standardDiscount = null;
                        }
                        catch (Exception)
                        {
                        }

                        standardDiscount = new StandardDiscounts[countStandardDiscounts];
                        Int32 g;
                        for (g = 0; g < standardDiscount.Length; g++)
                        {
                            standardDiscount[g] = new StandardDiscounts();
                        }

                        for (p = 0; p < countStandardDiscounts; p++)
                        {
                            standardDiscount[p].Percent = Convert.ToSingle(reader.ReadString());
                        }
                    }

                    // Lästa in inställningar för sparad fil
                    saveFileAuto = Convert.ToBoolean(reader.ReadString());
                    // From here on, each value is either read for every version or gated by a
                    // minimum version, in the order SaveSettings writes them. The first eleven
                    // save-file strings, starting with saveFileAuto, are present in every version.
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
                    // Version 2 added name and path strings for the customer, agreement and cancel
                    // documents. Older files leave these fields unchanged.
                    if (version >= 2)
                    {
                        saveFileNameDocumentCustomer = reader.ReadString();
                        saveFileNameDocumentAgreement = reader.ReadString();
                        saveFileNameDocumentCancel = reader.ReadString();
                        saveFilePathDocumentCustomer = reader.ReadString();
                        saveFilePathDocumentAgreement = reader.ReadString();
                        saveFilePathDocumentCancel = reader.ReadString();
                    }
                    // Version 3 added twelve flags: six print-date flags, then six document-date
                    // flags, each in the order bill, reminder, credit bill, customer, agreement,
                    // cancel.
                    if (version >= 3)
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
                    // Version 13 added the offer file name, path and two date flags.
                    if (version >= 13)
                    {
                        saveFileNameOffer = reader.ReadString();
                        saveFilePathOffer = reader.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(reader.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(reader.ReadString());
                    }

                    // Lästa in allmäna inställningar
                    boolOptimizePerformance = Convert.ToBoolean(reader.ReadString());
                    // This block mixes ungated values with gated ones. A gate only skips a value
                    // that older files lack, so boolIncludeAllSubstrings from version 4 sits
                    // between values every version has.
                    boolAdvancedSearchAuto = Convert.ToBoolean(reader.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(reader.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(reader.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(reader.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(reader.ReadString());
                    if (version >= 4)
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(reader.ReadString());
                    }
                    maxDropDown = Convert.ToInt16(reader.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(reader.ReadString());
                    customerSearchHistory = Convert.ToInt16(reader.ReadString());
                    // The version 3 insert flags come after the version 4 flag above, because
                    // gates follow position in the file, not version number.
                    if (version >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(reader.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(reader.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(reader.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(reader.ReadString());
                    }

                    // Pdf
                    if (version >= 4)
                    {
                        // From version 4 the pdf values arrive as 21 strings: four metadata texts,
                        // six security flags, two password strings, the 40-bit flag and eight
                        // permission flags.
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

                    if (version >= 6)
                    {
                        String loadSqlOrderResults = reader.ReadString();
                        sqlOrderResults = loadSqlOrderResults;
                        // Only "ASC", "DESC" or an empty string are kept. Anything else, including
                        // "asc" since string comparison here is case-sensitive, becomes an empty
                        // string. Both variables hold the same value at this point.
                        if ((loadSqlOrderResults != "ASC") && (sqlOrderResults != "DESC") && (sqlOrderResults != ""))
                        {
                            sqlOrderResults = "";
                        }
                    }

                    // Version 7 added the SMTP server, the port kept as a string, the timeout, the
                    // pickup directory with its flag, and a file name.
                    if (version >= 7)
                    {
                        emailSmptServer = reader.ReadString();
                        emailPort = reader.ReadString();
                        emailTimeOut = Convert.ToInt16(reader.ReadString());
                        emailPickupDirectoryLocation = reader.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(reader.ReadString());
                        emailFileName = reader.ReadString();
                    }

                    // emailWait and emailMax come from version 9. In older files they keep their
                    // earlier values, which still pass through the range checks below.
                    if (version >= 9)
                    {
                        emailWait = Convert.ToInt16(reader.ReadString());
                        emailMax = Convert.ToInt16(reader.ReadString());
                    }

                    // Version 16 added a single flag.
                    if (version >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(reader.ReadString());
                    }

                    if (version >= 17)
                    {
                        // Both credentials were written through EnCryptString in SaveSettings and
                        // are passed through DeCryptString here, so those two methods have to stay
                        // a matching pair.
                        emailUsername = DeCryptString(reader.ReadString());
                        emailPassword = DeCryptString(reader.ReadString());
                        emailSsl = Convert.ToBoolean(reader.ReadString());
                    }

                    // Culture name and code page belong to version 8 but are read after the
                    // version 16 and 17 values, because that is their position in the file.
                    if (version >= 8)
                    {
                        cultureName = reader.ReadString();
                        encodingCodePage = Convert.ToInt32(reader.ReadString());
                    }

                    // Version 12 added intUpdateCurrentListMax, read as Int32.
                    if (version >= 12)
                    {
                        intUpdateCurrentListMax = Convert.ToInt32(reader.ReadString());
                    }

                    // Version 18 added the text document name, path and date flag.
                    if (version >= 18)
                    {
                        saveFileNameTextDocument = reader.ReadString();
                        saveFilePathTextDocument = reader.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(reader.ReadString());
                    }

                    if (version >= 19)
                    {
                        customerSuggestCity = Convert.ToBoolean(reader.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(reader.ReadString());
                        customerAddCities = Convert.ToBoolean(reader.ReadString());
                    }
                    else
                    {
                        // Files before version 19 get fixed city defaults rather than keeping
                        // earlier field values: customerSuggestCity on, customerAddCitiesCapital
                        // and customerAddCities off.
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }

                    if (version >= 20)
                    {
                        customerSuggestCountry = Convert.ToBoolean(reader.ReadString());
                    }
                    else
                    {
                        // Files before version 20 likewise turn customerSuggestCountry on.
                        customerSuggestCountry = true;
                    }

                    // Dolda inställningar
                    if (emailTimeOut < 1 || emailTimeOut > 9999)
                    {
                        // Each of the three email values outside 1..9999 is reset to 1, not to the
                        // nearest bound, so a timeout of 0 and one of 10000 both become 1. These
                        // checks run for every version, including files that never stored these
                        // values.
                        emailTimeOut = 1;
                    }
                    if (emailWait < 1 || emailWait > 9999)
                    {
                        emailWait = 1;
                    }
                    if (emailMax < 1 || emailMax > 9999)
                    {
                        emailMax = 1;
                    }

                    // Stäng den öppnade filen
                    fs.Close();

                    // Uppdatera info i titeln
                    Text = currentTitleText;

                    // Inläsningen klar
                    return true;
                }
                catch (Exception ex)
                {
                    // fs is null if the first open failed, or may still refer to an earlier,
                    // already closed stream. The empty catch absorbs the exception that calling
                    // Close on null would raise.
                    try
                    {
                        // Stäng den öppnade filen
                        fs.Close();
                    }
                    catch (Exception)
                    {
                    }

                    // Om inga inställningar finns från början
                    if (ex is FileNotFoundException)
                    {
                        // Only a missing file ends the loop early. A missing directory raises
                        // DirectoryNotFoundException, which is not a FileNotFoundException, and is
                        // retried like a parse error. False is also returned once all passes fail,
                        // so the return value alone does not tell the two cases apart.
                        return false;
                    }

                    // Vänta innan nytt försök görs om det var något fel
                    System.Threading.Thread.Sleep((Int32)timeBetweenSaveLoad);
                }
                finally
                {
                    // Göm processen
                    ProcessStop();
                }
            }

            // Uppdatera info i titeln
            Text = currentTitleText;

            // Inläsningen gick inte bra
            return false;
        }

        /// <summary>
        /// Sparar inställningen i förenklad form
        /// </summary>
        /// <returns>Om inställningen kunde sparas</returns>
        private Boolean SaveSimplifiedSettings()
        {
            // fs is declared outside the loop so that the cleanup after the last failed attempt
            // can still reach that attempt's stream.
            FileStream fs = null;
            Int32 i;
            // Each attempt recreates the file. On failure the method sleeps timeBetweenSaveLoad
            // milliseconds and tries again, up to maxSaveAttempts times.
            for (i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    // FileMode.Create truncates an existing EEset_Simple.bin, so a write that
                    // fails midway leaves a shortened file until a later attempt succeeds.
                    fs = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter writer = new BinaryWriter(fs);

                    // The identifier and string encoding match EEset.bin, followed only by
                    // cultureName and the code page as text. cultureName must not be null, since
                    // BinaryWriter.Write throws for a null string and every attempt would then
                    // fail.
                    writer.Write("Settings20");
                    writer.Write(cultureName);
                    writer.Write(encodingCodePage.ToString());

                    fs.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        // Stäng den öppnade filen
                        fs.Close();
                    }
                    catch (Exception)
                    {
                    }

                    // Vänta innan nytt försök görs om det var något fel
                    System.Threading.Thread.Sleep((Int32)timeBetweenSaveLoad);
                }
            }

            // This is reached only after every attempt failed. Closing an already closed stream
            // does nothing, and a null fs is caught and ignored.
            try
            {
                // Stäng den öppnade filen
                fs.Close();
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Sparar inställningarna
        /// </summary>
        /// <returns>Om inställningarna kunde sparas</returns>
        private Boolean SaveSettings()
        {
            // The title is saved so that the suffix added on failed attempts can be removed
            // however the method ends.
            String currentTitleText = Text;
            FileStream fs = null;
            Int32 i;
            for (i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    // Each attempt truncates and rewrites EEset.bin. An interrupted write leaves a
                    // file that LoadSettings cannot read to the end until a later save succeeds.
                    // Every string field written below must be non-null, or Write throws and the
                    // attempt fails.
                    fs = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    BinaryWriter writer = new BinaryWriter(fs);

                    // Spara till versionshantering
                    writer.Write("Settings20");

                    // Sparar dokumentformat
                    writer.Write(documentSize.Length.ToString());

                    // Sparar pixlar per cm
                    writer.Write(floatPixelPerCm.ToString());

                    // The entry count and the pixel value precede the entries, as LoadSettings
                    // expects. X and Y are written with the current culture and read back with
                    // commas turned into dots, so "21,5" and "21.5" both load as 21.5.
                    Int16 p;
                    for (p = 0; p < documentSize.Length; p++)
                    {
                        writer.Write(documentSize[p].X.ToString());
                        writer.Write(documentSize[p].Y.ToString());
                        writer.Write(documentSize[p].Name);
                    }

                    // Sparar nya inställningar
                    writer.Write(boolMessageValidate.ToString());
                    // Booleans are written through ToString as "True" or "False" and read back
                    // with Convert.ToBoolean. No price groups, terms, units, currencies, VAT
                    // rates, countries or titles are written, matching LoadSettings, which reads
                    // those sections only for versions up to 14.
                    writer.Write(boolMessageDelete.ToString());
                    writer.Write(boolMessageHelp.ToString());
                    writer.Write(searchMaxResults.ToString());

                    // Inställningar för sparad fil
                    writer.Write(saveFileAuto.ToString());
                    // The save-file block is written in full. LoadSettings reads it in steps gated
                    // by versions 2, 3 and 13, which together give this order.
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
                    writer.Write(saveFileNameOffer);
                    writer.Write(saveFilePathOffer);
                    writer.Write(saveFileOfferPrintDate.ToString());
                    writer.Write(saveFileOfferDocumentDate.ToString());

                    // Allmäna inställningar
                    writer.Write(boolOptimizePerformance.ToString());
                    // This follows the version 20 read order: boolIncludeAllSubstrings comes after
                    // boolUnmarkNewDays and intUnmarkNewDays, and the four insert flags come last.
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

                    // Pdf
                    writer.Write(pdfTitle);
                    // The 21 pdf strings follow in the order LoadSettings reads them from version
                    // 4 on.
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

                    // Whatever sqlOrderResults holds is written. On load, any value other than
                    // "ASC", "DESC" or an empty string becomes empty.
                    writer.Write(sqlOrderResults);

                    // The email values follow the order of their version gates in LoadSettings: 7,
                    // then 9, then 16, then 17.
                    writer.Write(emailSmptServer);
                    writer.Write(emailPort);
                    writer.Write(emailTimeOut.ToString());
                    writer.Write(emailPickupDirectoryLocation);
                    writer.Write(emailSpecifiedPickupDirectory.ToString());
                    writer.Write(emailFileName);

                    writer.Write(emailWait.ToString());
                    writer.Write(emailMax.ToString());

                    writer.Write(emailPreventSleepMode.ToString());

                    // Credentials pass through EnCryptString here and DeCryptString on load. The
                    // two must remain inverses for saved values to load back unchanged.
                    writer.Write(EnCryptString(emailUsername));
                    writer.Write(EnCryptString(emailPassword));
                    writer.Write(emailSsl.ToString());

                    // Culture and code page follow the email block, both here and in LoadSettings.
                    // SaveSimplifiedSettings writes the same two values to its own file.
                    writer.Write(cultureName);
                    writer.Write(encodingCodePage.ToString());

                    writer.Write(intUpdateCurrentListMax.ToString());

                    // The values from here on match the version 18, 19 and 20 reads, in that
                    // order.
                    writer.Write(saveFileNameTextDocument);
                    writer.Write(saveFilePathTextDocument);
                    writer.Write(saveFileDateTextDocument.ToString());

                    writer.Write(customerSuggestCity.ToString());
                    writer.Write(customerAddCitiesCapital.ToString());
                    writer.Write(customerAddCities.ToString());

                    // A new setting belongs after this line, with a matching read in LoadSettings
                    // behind a new version gate and a raised identifier. LoadSettings only parses
                    // one or two digits, so an identifier for version 100 or higher has another
                    // length and loads as version 0.
                    writer.Write(customerSuggestCountry.ToString());

                    // Stä gden öppnade filen
                    fs.Close();

                    // Uppdatera info i titeln
                    Text = currentTitleText;

                    return true;
                }
                catch (Exception)
                {
                    // On failure, the title gets a progress suffix that stays through the pause
                    // and the next attempt. Both the success path and the code after the loop
                    // restore the saved title.
                    try
                    {
                        // Stä gden öppnade filen
                        fs.Close();
                    }
                    catch (Exception)
                    {
                    }

                    // Visar att EE hänger sig eftersom det kan göras nya sparningsförsök
                    Text = currentTitleText + " (Sparar Inställningar...)";

                    // Vänta innan nytt försök görs om det var något fel
                    System.Threading.Thread.Sleep((Int32)timeBetweenSaveLoad);
                }
            }


            // This is reached only after maxSaveAttempts failures. The last stream is closed if it
            // exists, the title is restored and false is returned, leaving EEset.bin as the last
            // attempt left it.
            try
            {
                // Stäng den öppnade filen
                fs.Close();
            }
            catch (Exception)
            {
            }

            // Uppdatera info i titeln
            Text = currentTitleText;

            // Inställningen gick inte väl
            return false;
        }

        #endregion
    }
}
