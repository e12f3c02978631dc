/*
 * Reads and writes the application's settings as a series of length-prefixed strings in EEset.bin
 * under binDirectory; a second file holds only the culture name and code page. LoadSettings first
 * reads a version tag and turns the characters after its eighth position into a number, which
 * decides which blocks the file holds. Lists such as price groups, terms, units, VAT rates,
 * countries and titles are read only from files of version 14 or lower; newer blocks are read only
 * from files at or above the version that added them. SaveSettings always writes the version-20
 * layout in the exact field order the reader expects, so a field added to one method must go in at
 * the same position in the other, behind a matching version check. All three methods retry a
 * failed attempt up to a configured count, closing the stream and sleeping between tries, and
 * report success as a bool.
 */
using System;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Net.Sockets;
using System.Threading;
using System.Management;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Ekonomi
{
    partial class Vat
    {
        #region Läs inställningar

        /// <summary>
        /// The MarshalAs attribute changes only how the bool is marshalled across interop; managed
        /// callers see an ordinary bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettings()
        {
            // Keeps the window title found on entry so it can be put back whether loading succeeds
            // or every attempt fails.
            string BackupTitle = this.Text;

            // Runs once per call, before the file is touched, so it happens even when the settings
            // file is missing.
            localIpAddress = GetInformationIpAddress();

            // ProcessStart is called once before the loop, while ProcessStop runs in the finally
            // block of every attempt, including the attempt that returns.
            ProcessStart();

            // Declared outside the loop so the catch block can close whichever stream the failed
            // attempt opened before the next attempt reassigns it.
            FileStream SettingFileStream = null;

            // Each pass reads the whole file from the start; any parse or read error abandons the
            // pass and, unless the file is missing, waits and tries again until maxLoadAttempts is
            // reached.
            for (int SettingLoad = 0; SettingLoad < maxLoadAttempts; SettingLoad++)
            {
                // Every value in the file, numbers and booleans included, is a string, so a
                // malformed entry surfaces here as a FormatException from the matching Convert
                // call.
                try
                {
                    //Öppna filen
                    SettingFileStream = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    // BinaryReader.ReadString reads one length-prefixed string, so values must be
                    // consumed in exactly the order SaveSettings wrote them, or every later field
                    // shifts.
                    BinaryReader SettingBinary = new BinaryReader(SettingFileStream);

                    //Läs EE version kod för att avgöra om inställningsfilens innehåll
                    string strEeVersionKod = SettingBinary.ReadString();
                    // Stays 0 when the tag has neither 9 nor 10 characters, which makes the reader
                    // treat the file as the oldest layout and read every legacy block.
                    Int16 EeVersionKod = 0;
                    if (strEeVersionKod.Length == 9)
                    {
                        // A nine-character tag such as "Settings9" yields the single character at
                        // index 8, giving version 9.
                        EeVersionKod = Convert.ToInt16(strEeVersionKod.Substring(8, 1));
                    }
                    else if (strEeVersionKod.Length == 10)
                    {
                        // A ten-character tag such as "Settings20", which SaveSettings writes,
                        // yields the two characters from index 8, giving version 20; an
                        // eleven-character tag would fall through and leave the version at 0.
                        EeVersionKod = Convert.ToInt16(strEeVersionKod.Substring(8, 2));
                    }

                    #region Produktgrupper

                    //Lägg till produktgrupperna för gamla versioner (14 och lägre)
                    if (EeVersionKod <= 14)
                    {
                        try
                        {
                            // The old array is dropped before a new one is built, so a retry after
                            // a failed attempt starts from fresh objects.
                            priceGroup = null;
                        }
                        catch (Exception Ex)
                        {
                        }
                        // Old files always hold exactly five price-group names with no count in
                        // front of them, unlike the other lists.
                        priceGroup = new PriceGroup[5];
                        // Only the name is stored per price group; every other member keeps
                        // whatever value the PriceGroup constructor gives it.
                        for (int i = 0; i < priceGroup.Length; i++)
                        {
                            priceGroup[i] = new PriceGroup();
                            // Reads one name for each of the five fixed slots, in order.
                            priceGroup[i].Name = SettingBinary.ReadString();
                        }
                    }

                    #endregion

                    #region Dokumentstorlek

                    // The document-size block is read for every version, starting with its count,
                    // then the pixel-per-centimetre factor, then one X, Y, Name triple per size.
                    Int16 documentSizeCount = Convert.ToInt16(SettingBinary.ReadString());
                    // ToString writes the value with the current culture. It is read with either
                    // a decimal comma or a decimal point, so a change of separator between the
                    // save and the load reads it the same.
                    floatPixelPerCm = Convert.ToSingle(SettingBinary.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                    // Dropping the old array means a retry after a failed pass never mixes sizes
                    // from two attempts.
                    try
                    {
                        documentSize = null;
                    }
                    catch (Exception Ex)
                    {
                    }
                    // A negative count from a damaged file makes the array creation throw, which
                    // sends the attempt to the retry path.
                    documentSize = new DocumentSize[documentSizeCount];
                    // The array is filled with new objects first, so the reading loop below only
                    // assigns members.
                    for (int i = 0; i < documentSize.Length; i++)
                    {
                        documentSize[i] = new DocumentSize();
                    }

                    // Reads the triples in the same X, Y, Name order that SaveSettings writes
                    // them.
                    for (int i = 0; i < documentSizeCount; i++)
                    {
                        // Parsed as float with the same comma-to-point step as floatPixelPerCm,
                        // then widened to double, so precision beyond float is lost on each load.
                        double X = Convert.ToSingle(SettingBinary.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        // Y follows X for the same size and is parsed the same way.
                        double Y = Convert.ToSingle(SettingBinary.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        // The name comes after both numbers, matching the writer's order.
                        documentSize[i].Name = SettingBinary.ReadString();

                        // The raw values are stored first and then clamped into the range 1 to 99;
                        // for example, 150 becomes 99 and 0.5 becomes 1.
                        documentSize[i].X = X;
                        documentSize[i].Y = Y;
                        // The upper bound is applied before the lower one, but the two cannot both
                        // match for one value, so the order has no effect.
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
                        // After these four checks every stored size lies within 1 to 99 in both
                        // directions, whatever the file held.
                        if (documentSize[i].Y < 1)
                        {
                            documentSize[i].Y = 1;
                        }
                    }

                    #endregion

                    #region Betalningsvillkor

                    //Lägg till betalningsvillkoren för gamla versioner (14 och lägre)
                    if (EeVersionKod <= 14)
                    {
                        // Legacy terms come as a count followed by Name and Days pairs.
                        Int16 termCount = Convert.ToInt16(SettingBinary.ReadString());

                        try
                        {
                            term = null;
                        }
                        catch (Exception Ex)
                        {
                        }
                        // Rebuilt for each attempt so a half-read list from a failed pass is not
                        // kept.
                        term = new Terms[termCount];
                        for (int i = 0; i < term.Length; i++)
                        {
                            term[i] = new Terms();
                        }

                        // Days is parsed as Int16, so a value outside -32768 to 32767 fails the
                        // whole attempt.
                        for (int i = 0; i < termCount; i++)
                        {
                            term[i].Name = SettingBinary.ReadString();
                            // Days is stored as text and parsed with the current culture like the
                            // other integers.
                            term[i].Days = Convert.ToInt16(SettingBinary.ReadString());
                        }
                    }

                    #endregion

                    #region Enheter

                    //Lägg till enheterna för gamla versioner (14 och lägre)
                    if (EeVersionKod <= 14)
                    {
                        // Legacy units come as a count followed by Name and Abbreviation pairs.
                        Int16 unitCount = Convert.ToInt16(SettingBinary.ReadString());

                        try
                        {
                            unit = null;
                        }
                        catch (Exception Ex)
                        {
                        }
                        // Rebuilt for each attempt like the other legacy lists.
                        unit = new Units[unitCount];
                        for (int i = 0; i < unit.Length; i++)
                        {
                            unit[i] = new Units();
                        }

                        // Each unit takes exactly two strings, name then abbreviation.
                        for (int i = 0; i < unitCount; i++)
                        {
                            // The name is read first and the abbreviation second, matching the
                            // stored pair order.
                            unit[i].Name = SettingBinary.ReadString();
                            unit[i].Abbreviation = SettingBinary.ReadString();
                        }
                    }

                    #endregion

                    #region Valuta

                    //Används inte då EE version är 14 eller högre!
                    if (EeVersionKod <= 13)
                    {
                        // Currencies are read only from files of version 13 or lower, one step
                        // earlier than the other legacy lists.
                        Int16 currencyCount = Convert.ToInt16(SettingBinary.ReadString());

                        try
                        {
                            currency = null;
                        }
                        catch (Exception Ex)
                        {
                        }
                        // Rebuilt for each attempt like the other legacy lists.
                        currency = new Currencies[currencyCount];
                        for (int i = 0; i < currency.Length; i++)
                        {
                            currency[i] = new Currencies();
                        }

                        // The number of strings per currency depends on the version: 12 for
                        // versions below 10, 14 for version 10, and 15 for versions 11 to 13.
                        for (int i = 0; i < currencyCount; i++)
                        {
                            currency[i].International = SettingBinary.ReadString();
                            currency[i].Name = SettingBinary.ReadString();
                            currency[i].Abbreviation = SettingBinary.ReadString();
                            currency[i].Suffix = Convert.ToBoolean(SettingBinary.ReadString());
                            currency[i].Decimals = Convert.ToInt16(SettingBinary.ReadString());
                            currency[i].Round = Convert.ToDouble(SettingBinary.ReadString());
                            currency[i].Divider = Convert.ToBoolean(SettingBinary.ReadString());
                            currency[i].StringDivider = SettingBinary.ReadString();
                            currency[i].UseInternational = Convert.ToBoolean(SettingBinary.ReadString());
                            currency[i].UseAbbreviation = Convert.ToBoolean(SettingBinary.ReadString());
                            currency[i].Ignore = Convert.ToDouble(SettingBinary.ReadString());
                            currency[i].Redebit = Convert.ToDouble(SettingBinary.ReadString());
                            // RoundUp and RoundDown were added in version 10, so they are skipped
                            // for older files and keep their constructor values.
                            if (EeVersionKod >= 10)
                            {
                                currency[i].RoundUp = Convert.ToBoolean(SettingBinary.ReadString());
                                currency[i].RoundDown = Convert.ToBoolean(SettingBinary.ReadString());
                            }
                            // Default was added in version 11.
                            if (EeVersionKod >= 11)
                            {
                                currency[i].Default = Convert.ToBoolean(SettingBinary.ReadString());
                            }
                        }
                    }

                    #endregion

                    #region Moms

                    //Lägg till momsen för gamla versioner (14 och lägre)
                    if (EeVersionKod <= 14)
                    {
                        // Legacy VAT rates come as a count followed by Name and Percentage pairs.
                        Int16 vatCount = Convert.ToInt16(SettingBinary.ReadString());

                        try
                        {
                            vat = null;
                        }
                        catch (Exception Ex)
                        {
                        }
                        // Rebuilt for each attempt like the other legacy lists.
                        vat = new Vats[vatCount];
                        for (int i = 0; i < vat.Length; i++)
                        {
                            vat[i] = new Vats();
                        }

                        // Each VAT entry takes exactly two strings, name then percentage.
                        for (int i = 0; i < vatCount; i++)
                        {
                            vat[i].Name = SettingBinary.ReadString();
                            // Percentage is parsed with the current culture and no separator
                            // replacement, so the file has to match the culture the program runs
                            // under.
                            vat[i].Percentage = Convert.ToSingle(SettingBinary.ReadString());
                        }
                    }

                    #endregion

                    #region Länder

                    //Lägg till länderna för gamla versioner (14 och lägre)
                    if (EeVersionKod <= 14)
                    {
                        // Legacy countries come as a count followed by Name and Currency pairs;
                        // Currency is kept as a string, not an index.
                        Int16 countryCount = Convert.ToInt16(SettingBinary.ReadString());

                        try
                        {
                            country = null;
                        }
                        catch (Exception Ex)
                        {
                        }
                        // Rebuilt for each attempt like the other legacy lists.
                        country = new Countries[countryCount];
                        for (int i = 0; i < country.Length; i++)
                        {
                            country[i] = new Countries();
                        }

                        // Each country takes exactly two strings, name then currency.
                        for (int i = 0; i < countryCount; i++)
                        {
                            country[i].Name = SettingBinary.ReadString();
                            country[i].Currency = SettingBinary.ReadString();
                        }
                    }

                    #endregion

                    #region Kundtitlar

                    //Lägg till kundtitlarna för gamla versioner (14 och lägre)
                    if (EeVersionKod <= 14)
                    {
                        // Legacy customer titles come as a count followed by one name each.
                        Int16 titleCount = Convert.ToInt16(SettingBinary.ReadString());

                        try
                        {
                            title = null;
                        }
                        catch (Exception Ex)
                        {
                        }
                        // Rebuilt for each attempt like the other legacy lists.
                        title = new Titles[titleCount];
                        for (int i = 0; i < title.Length; i++)
                        {
                            title[i] = new Titles();
                        }

                        // Each title takes a single string.
                        for (int i = 0; i < titleCount; i++)
                        {
                            title[i].Name = SettingBinary.ReadString();
                        }
                    }

                    #endregion

                    // From here on, blocks with no version check are present in every version,
                    // which is why SaveSettings writes them in this same position.
                    boolMessageValidate = Convert.ToBoolean(SettingBinary.ReadString());
                    boolMessageDelete = Convert.ToBoolean(SettingBinary.ReadString());
                    boolMessageHelp = Convert.ToBoolean(SettingBinary.ReadString());

                    // Parsed as Int16, so the stored value must lie within -32768 to 32767.
                    searchMaxResults = Convert.ToInt16(SettingBinary.ReadString());

                    //Läs ordernummer inställningar för gamla versioner (14 och lägre)
                    if (EeVersionKod <= 14)
                    {
                        // The numbering settings exist only in files of version 14 or lower and
                        // are neither written nor read for newer files, so in newer files these
                        // fields keep their earlier values.
                        minimumOrderNumber = Convert.ToInt32(SettingBinary.ReadString());
                        separateOrderNumber = Convert.ToBoolean(SettingBinary.ReadString());
                        increamentOrderNumber = Convert.ToInt32(SettingBinary.ReadString());

                        // Ticket numbering has a minimum and an increment but no separate flag.
                        minimumTicketNumber = Convert.ToInt32(SettingBinary.ReadString());
                        increamentTicketNumber = Convert.ToInt32(SettingBinary.ReadString());

                        minimumAgreementNumber = Convert.ToInt32(SettingBinary.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(SettingBinary.ReadString());

                        // Customer numbering adds a third value, the flag that turns generation
                        // on.
                        minimumCustomerNumber = Convert.ToInt32(SettingBinary.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(SettingBinary.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(SettingBinary.ReadString());

                        // Bill, credit-bill and fee numbering each take a minimum and an
                        // increment.
                        minimumBillNumber = Convert.ToInt32(SettingBinary.ReadString());
                        increamentBillNumber = Convert.ToInt32(SettingBinary.ReadString());

                        minimumCreditBillNumber = Convert.ToInt32(SettingBinary.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(SettingBinary.ReadString());

                        minimumFeeNumber = Convert.ToInt32(SettingBinary.ReadString());
                        increamentFeeNumber = Convert.ToInt32(SettingBinary.ReadString());
                    }

                    #region OCR

                    //Läs OCR inställningar för gamla versioner (14 och lägre)
                    if (EeVersionKod <= 14)
                    {
                        // The OCR block, ten strings in all, exists only in files of version 14 or
                        // lower.
                        ocrUse = Convert.ToBoolean(SettingBinary.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(SettingBinary.ReadString());
                        ocrBillNumber = Convert.ToBoolean(SettingBinary.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(SettingBinary.ReadString());
                        // The three order values are parsed as Int16 after the three use flags.
                        ocrCustomerNumberOrder = Convert.ToInt16(SettingBinary.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(SettingBinary.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(SettingBinary.ReadString());
                        // The maximum is stored before the minimum, and both are parsed as Int16.
                        maximumOcrNumber = Convert.ToInt16(SettingBinary.ReadString());
                        minimumOcrNumber = Convert.ToInt16(SettingBinary.ReadString());
                        // The fill value is the only OCR setting kept as a raw string.
                        fillOcrNumber = SettingBinary.ReadString();
                    }

                    #endregion

                    //Läs påminnelse inställningar för gamla versioner (14 och lägre)
                    if (EeVersionKod <= 14)
                    {
                        // Reminder settings and standard discounts exist only in files of version
                        // 14 or lower.
                        maxBillRemind = Convert.ToInt16(SettingBinary.ReadString());
                        feeBillRemind = Convert.ToInt16(SettingBinary.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(SettingBinary.ReadString());
                        boolRebillRees = Convert.ToBoolean(SettingBinary.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(SettingBinary.ReadString());
                        // The text goes into strUpdateFeeDescription after its on/off flag on the
                        // line above.
                        strUpdateFeeDescription = SettingBinary.ReadString();

                        // The discount list ends the legacy block: a count followed by one
                        // percentage each.
                        Int16 standardDiscountsCount = Convert.ToInt16(SettingBinary.ReadString());

                        try
                        {
                            standardDiscount = null;
                        }
                        catch (Exception Ex)
                        {
                        }
                        // Rebuilt for each attempt like the other legacy lists.
                        standardDiscount = new StandardDiscounts[standardDiscountsCount];
                        for (int i = 0; i < standardDiscount.Length; i++)
                        {
                            standardDiscount[i] = new StandardDiscounts();
                        }

                        // Each discount takes one percentage.
                        for (int i = 0; i < standardDiscountsCount; i++)
                        {
                            // Each percentage is parsed as float with the current culture.
                            standardDiscount[i].Percent = Convert.ToSingle(SettingBinary.ReadString());
                        }
                    }

                    #region Spara faktura som...

                    // The save-as block for bills is read for every version and is written at the
                    // same place by SaveSettings.
                    saveFileAuto = Convert.ToBoolean(SettingBinary.ReadString());
                    saveFileResolution = Convert.ToInt16(SettingBinary.ReadString());
                    saveFileBit = Convert.ToInt16(SettingBinary.ReadString());
                    saveFileFormat = SettingBinary.ReadString();
                    saveFileTransparent = Convert.ToBoolean(SettingBinary.ReadString());

                    // Names for bill, reminder and credit-bill files come first, then the matching
                    // paths in the same order.
                    saveFileNameBill = SettingBinary.ReadString();
                    saveFileNameBillRemind = SettingBinary.ReadString();
                    saveFileNameCreditBill = SettingBinary.ReadString();

                    saveFilePathBill = SettingBinary.ReadString();
                    saveFilePathBillRemind = SettingBinary.ReadString();
                    saveFilePathCreditBill = SettingBinary.ReadString();

                    #endregion

                    #region Spara dokument som...

                    // The document save names and paths were added in version 2; older files leave
                    // these fields unchanged.
                    if (EeVersionKod >= 2)
                    {
                        saveFileNameDocumentCustomer = SettingBinary.ReadString();
                        saveFileNameDocumentAgreement = SettingBinary.ReadString();
                        saveFileNameDocumentCancel = SettingBinary.ReadString();

                        saveFilePathDocumentCustomer = SettingBinary.ReadString();
                        saveFilePathDocumentAgreement = SettingBinary.ReadString();
                        saveFilePathDocumentCancel = SettingBinary.ReadString();
                    }

                    #endregion

                    #region Spara fil med utställandedatum

                    // Print-date flags were added in version 3, six of them in the same order as
                    // the names above.
                    if (EeVersionKod >= 3)
                    {
                        saveFileBillPrintDate = Convert.ToBoolean(SettingBinary.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(SettingBinary.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(SettingBinary.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(SettingBinary.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(SettingBinary.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(SettingBinary.ReadString());
                    }

                    #endregion

                    #region Spara fil med dokumentdatum

                    // Document-date flags share version 3 and follow the print-date flags
                    // directly.
                    if (EeVersionKod >= 3)
                    {
                        saveFileBillDocumentDate = Convert.ToBoolean(SettingBinary.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(SettingBinary.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(SettingBinary.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(SettingBinary.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(SettingBinary.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(SettingBinary.ReadString());
                    }

                    #endregion

                    #region Offert

                    //Används inte av EE version 12 och lägre!
                    if (EeVersionKod >= 13)
                    {
                        // The offer's name and path come before its two date flags.
                        saveFileNameOffer = SettingBinary.ReadString();
                        saveFilePathOffer = SettingBinary.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(SettingBinary.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(SettingBinary.ReadString());
                    }

                    #endregion

                    // These search and list options are read for every version.
                    boolOptimizePerformance = Convert.ToBoolean(SettingBinary.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(SettingBinary.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(SettingBinary.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(SettingBinary.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(SettingBinary.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(SettingBinary.ReadString());

                    // boolIncludeAllSubstrings was added in version 4, but it sits between fields
                    // that every version holds, so the check must stay exactly here.
                    if (EeVersionKod >= 4)
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(SettingBinary.ReadString());
                    }

                    // Read for every version, after the optional substring flag.
                    maxDropDown = Convert.ToInt16(SettingBinary.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(SettingBinary.ReadString());
                    customerSearchHistory = Convert.ToInt16(SettingBinary.ReadString());

                    #region Avtalsdokument

                    // Both agreement flags share version 3; the second decides whether to ask
                    // first.
                    if (EeVersionKod >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(SettingBinary.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(SettingBinary.ReadString());
                    }

                    #endregion

                    #region Uppsägningsdokument

                    // The cancellation pair mirrors the agreement pair and shares version 3.
                    if (EeVersionKod >= 3)
                    {
                        boolInsertDocumentCancel = Convert.ToBoolean(SettingBinary.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(SettingBinary.ReadString());
                    }

                    #endregion

                    #region Fakturor i PDF-filer

                    //Läs PDF inställningar för version 4 och senare
                    if (EeVersionKod >= 4)
                    {
                        // The PDF block, added in version 4, holds four metadata strings, six
                        // security flags, two passwords, an encryption flag and eight permission
                        // flags.
                        pdfTitle = SettingBinary.ReadString();
                        pdfAuthor = SettingBinary.ReadString();
                        pdfSubject = SettingBinary.ReadString();
                        pdfKeywords = SettingBinary.ReadString();

                        pdfSecurityBill = Convert.ToBoolean(SettingBinary.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(SettingBinary.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(SettingBinary.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(SettingBinary.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(SettingBinary.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(SettingBinary.ReadString());

                        // The user password comes before the owner password, and both are read as
                        // stored with no conversion.
                        pdfUserPassword = SettingBinary.ReadString();
                        pdfOwnerPassword = SettingBinary.ReadString();
                        pdfEncrypted40Bit = Convert.ToBoolean(SettingBinary.ReadString());

                        // The eight permission flags must stay in this order to match
                        // SaveSettings.
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(SettingBinary.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(SettingBinary.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(SettingBinary.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(SettingBinary.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(SettingBinary.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(SettingBinary.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(SettingBinary.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(SettingBinary.ReadString());
                    }

                    #endregion

                    #region SQL ORDER BY för sökfunktionen

                    if (EeVersionKod >= 6)
                    {
                        // Only "ASC", "DESC" and the empty string are kept; any other value, such
                        // as lowercase "asc", becomes empty, and the comparison is case-sensitive.
                        string strCheck = SettingBinary.ReadString();
                        sqlOrderResults = strCheck;

                        //Om värdet inte är giltigt, ändra det till tomma stringen (blankt)
                        if (strCheck != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
                        {
                            sqlOrderResults = "";
                        }
                    }

                    #endregion

                    #region E-post

                    //Läs Sändväg inställningar för version 7 och senare
                    if (EeVersionKod >= 7)
                    {
                        // The email block was added in version 7; the port is kept as a string
                        // while the timeout is parsed as Int16.
                        emailSmptServer = SettingBinary.ReadString();
                        emailPort = SettingBinary.ReadString();
                        emailTimeOut = Convert.ToInt16(SettingBinary.ReadString());
                        emailPickupDirectoryLocation = SettingBinary.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(SettingBinary.ReadString());
                        emailFileName = SettingBinary.ReadString();
                    }

                    #endregion

                    #region Automatisk utskick av e-post

                    //Läs E-postinformation för version 9 och senare
                    if (EeVersionKod >= 9)
                    {
                        // For files older than version 9 these fields keep their earlier values,
                        // which are then checked by the range tests further down.
                        emailWait = Convert.ToInt16(SettingBinary.ReadString());
                        emailMax = Convert.ToInt16(SettingBinary.ReadString());
                    }

                    #endregion

                    #region Förhindra viloläge

                    // The file holds its sections in feature order rather than version order, so
                    // the version-16 and version-17 fields come before the version-8 language
                    // fields, and the writer keeps the same order.
                    if (EeVersionKod >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(SettingBinary.ReadString());
                    }

                    #endregion

                    #region E-post - Användarnamn, lösen och SSL

                    if (EeVersionKod >= 17)
                    {
                        // The username is stored in the form EnCryptString produces in
                        // SaveSettings and is turned back here with DeCryptString.
                        emailUsername = SettingBinary.ReadString();
                        emailUsername = DeCryptString(emailUsername);

                        // The password goes through the same pair of calls as the username.
                        emailPassword = SettingBinary.ReadString();
                        emailPassword = DeCryptString(emailPassword);

                        // The SSL flag is stored as plain text after the two converted strings.
                        emailSsl = Convert.ToBoolean(SettingBinary.ReadString());
                    }

                    #endregion

                    #region Språkinställningar

                    if (EeVersionKod >= 8)
                    {
                        // The culture name and code page were added in version 8;
                        // SaveSimplifiedSettings writes the same two values to its own file.
                        cultureName = SettingBinary.ReadString();
                        encodingCodePage = Convert.ToInt32(SettingBinary.ReadString());
                    }

                    #endregion

                    #region Fakturalistan

                    if (EeVersionKod >= 12)
                    {
                        // Added in version 12 and parsed as Int32.
                        intUpdateCurrentListMax = Convert.ToInt32(SettingBinary.ReadString());
                    }

                    #endregion

                    #region Textdokument

                    //Läs inställningar för textdokument för version 18 och senare
                    if (EeVersionKod >= 18)
                    {
                        // The text-document name, path and date flag were added in version 18.
                        saveFileNameTextDocument = SettingBinary.ReadString();
                        saveFilePathTextDocument = SettingBinary.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(SettingBinary.ReadString());
                    }

                    #endregion

                    #region Förslag för ort, ortförkortningar och länsförslag

                    // Added in version 19; older files get fixed defaults instead of keeping
                    // earlier values.
                    if (EeVersionKod >= 19)
                    {
                        customerSuggestCity = Convert.ToBoolean(SettingBinary.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(SettingBinary.ReadString());
                        customerAddCities = Convert.ToBoolean(SettingBinary.ReadString());
                    }
                    else
                    {
                        //Standardvärden som ska gälla äldre versioner
                        customerSuggestCity = true;
                        // Only city suggestions are on by default for files older than version 19.
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }

                    #endregion

                    #region Förslag för faktureringsland

                    // Added in version 20, the newest version this reader knows; it is also the
                    // last field SaveSettings writes.
                    if (EeVersionKod >= 20)
                    {
                        customerSuggestCountry = Convert.ToBoolean(SettingBinary.ReadString());
                    }
                    else
                    {
                        //Standardvärde som ska gälla äldre versioner
                        customerSuggestCountry = true;
                    }

                    #endregion

                    #region Kolla så Email-inställningarna inte är för höga eller för låga

                    // Values outside 1 to 9999 are reset to 1, not to a separate default; for
                    // example, a timeout of 0 or 12000 becomes 1, while 30 is kept.
                    if (emailTimeOut < 1 || emailTimeOut > 9999)
                    {
                        //Sätt sändväg timeout till 1 sekund
                        emailTimeOut = 1;
                    }

                    // The same 1 to 9999 rule applies to the wait value, including when an old
                    // file left it unread.
                    if (emailWait < 1 || emailWait > 9999)
                    {
                        //Sätt paus till 1 sekund
                        emailWait = 1;
                    }

                    // The batch size follows the same rule, so it is never 0 after loading.
                    if (emailMax < 1 || emailMax > 9999)
                    {
                        //Sätt antal per utskick till 1
                        emailMax = 1;
                    }

                    #endregion

                    // Any bytes after the last expected field are ignored; the stream is simply
                    // closed.
                    SettingFileStream.Close();

                    // Puts the title back to the value saved on entry before reporting success.
                    this.Text = BackupTitle;

                    // The finally block below still runs ProcessStop before this value reaches the
                    // caller.
                    return true;
                }
                catch (Exception Ex)
                {
                    // The stream may be null when the constructor itself threw, so the close is
                    // guarded and its failure ignored.
                    try
                    {
                        SettingFileStream.Close();
                    }
                    catch (Exception Ex2)
                    {
                    }

                    //Filen finns inte, försök inte igen
                    if (Ex is FileNotFoundException)
                    {
                        return false;
                    }

                    //Vänta lite innan loopen startas om
                    Thread.Sleep(Convert.ToInt32(timeBetweenSaveLoad));
                }
                finally
                {
                    // Runs after every attempt, whether it returned true, returned false for a
                    // missing file, or failed and will loop.
                    ProcessStop();
                }
            }

            // Reached only when every attempt failed with an error other than a missing file.
            this.Text = BackupTitle;

            return false;
        }

        #endregion

        #region Förenklat - Spara inställningar

        /// <summary>
        /// The MarshalAs attribute affects only interop marshalling; managed callers get an
        /// ordinary bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveSimplifiedSettings()
        {
            //Öppna filen/skapa filen, den ska skapas oavsett!
            FileStream SettingFileStream = null;

            // Each attempt recreates the file from scratch, so a partly written file from a failed
            // attempt is replaced on the next one.
            for (int SaveAttempt = 0; SaveAttempt < maxSaveAttempts; SaveAttempt++)
            {
                try
                {
                    // FileMode.Create truncates an existing file or creates a new one, so the old
                    // contents are gone as soon as the stream opens.
                    SettingFileStream = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter SettingBinary = new BinaryWriter(SettingFileStream);

                    //Versionskod av programmet, när programmet startas kolla då koden för att veta hur inställningsfilen ska läsas!
                    SettingBinary.Write("Settings20");

                    // BinaryWriter.Write throws on a null string, so a null cultureName makes
                    // every attempt fail and the method return false.
                    SettingBinary.Write(cultureName);
                    // The code page is stored as text, as in the full settings file.
                    SettingBinary.Write(encodingCodePage.ToString());

                    // Closing the stream writes out the three strings; success is reported only
                    // after that.
                    SettingFileStream.Close();

                    return true;
                }
                catch (Exception Ex)
                {
                    // The stream may be null if opening failed, so the close is wrapped.
                    try
                    {
                        SettingFileStream.Close();
                    }
                    catch (Exception Ex2)
                    {
                    }

                    //Vänta lite innan loopen startas om
                    Thread.Sleep(Convert.ToInt32(timeBetweenSaveLoad));
                }
            }

            // A final guarded close covers a stream from the last attempt or a null stream when no
            // attempt ran.
            try
            {
                SettingFileStream.Close();
            }
            catch (Exception Ex)
            {
            }

            return false;
        }

        #endregion

        #region Spara inställningar

        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveSettings()
        {
            // The title is captured so the retry note added in the catch block can be removed
            // afterwards.
            string BackupTitle = this.Text;

            FileStream SettingFileStream = null;

            // As in the loader, each attempt rewrites the whole file and a failure leads to a
            // delay and another attempt, up to maxSaveAttempts.
            for (int SaveAttempt = 0; SaveAttempt < maxSaveAttempts; SaveAttempt++)
            {
                try
                {
                    //Öppna filen/skapa filen, den ska skapas oavsett!
                    SettingFileStream = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    BinaryWriter SettingBinary = new BinaryWriter(SettingFileStream);

                    //Versionskod av programmet, när programmet startas kolla då koden för att veta hur inställningsfilen ska läsas!
                    SettingBinary.Write("Settings20");

                    // The legacy lists, numbering, OCR, reminder and currency data are not
                    // written, because the reader skips them for versions above 14.
                    SettingBinary.Write(documentSize.Length.ToString());
                    // Written with the current culture; the loader accepts either decimal
                    // separator for this value.
                    SettingBinary.Write(floatPixelPerCm.ToString());

                    // Writes one X, Y, Name triple per size, the order the reader expects.
                    for (int i = 0; i < documentSize.Length; i++)
                    {
                        // X and Y are written with the current culture, and the reader converts a
                        // comma separator to a point when parsing them.
                        SettingBinary.Write(documentSize[i].X.ToString());
                        SettingBinary.Write(documentSize[i].Y.ToString());
                        SettingBinary.Write(documentSize[i].Name);
                    }

                    // Every boolean is stored as the text that ToString gives, which
                    // Convert.ToBoolean reads back.
                    SettingBinary.Write(boolMessageValidate.ToString());
                    SettingBinary.Write(boolMessageDelete.ToString());
                    SettingBinary.Write(boolMessageHelp.ToString());

                    // Written unconditionally, matching the field the reader parses for every
                    // version.
                    SettingBinary.Write(searchMaxResults.ToString());

                    #region Spara faktura som...

                    // The bill save-as block goes in the same order the reader uses for every
                    // version.
                    SettingBinary.Write(saveFileAuto.ToString());
                    SettingBinary.Write(saveFileResolution.ToString());
                    SettingBinary.Write(saveFileBit.ToString());
                    SettingBinary.Write(saveFileFormat);
                    SettingBinary.Write(saveFileTransparent.ToString());

                    // Names come before paths, for bills, reminders and credit bills in that
                    // order.
                    SettingBinary.Write(saveFileNameBill);
                    SettingBinary.Write(saveFileNameBillRemind);
                    SettingBinary.Write(saveFileNameCreditBill);

                    SettingBinary.Write(saveFilePathBill);
                    SettingBinary.Write(saveFilePathBillRemind);
                    SettingBinary.Write(saveFilePathCreditBill);

                    #endregion

                    #region Spara dokument som...

                    // The reader requires version 2 or higher for these, which the tag written
                    // above satisfies.
                    SettingBinary.Write(saveFileNameDocumentCustomer);
                    SettingBinary.Write(saveFileNameDocumentAgreement);
                    SettingBinary.Write(saveFileNameDocumentCancel);

                    SettingBinary.Write(saveFilePathDocumentCustomer);
                    SettingBinary.Write(saveFilePathDocumentAgreement);
                    SettingBinary.Write(saveFilePathDocumentCancel);

                    #endregion

                    #region Spara fil med utställandedatum

                    // Six print-date flags, then six document-date flags, both read only for
                    // version 3 and up.
                    SettingBinary.Write(saveFileBillPrintDate.ToString());
                    SettingBinary.Write(saveFileBillRemindPrintDate.ToString());
                    SettingBinary.Write(saveFileCreditBillPrintDate.ToString());
                    SettingBinary.Write(saveFileDocumentCustomerPrintDate.ToString());
                    SettingBinary.Write(saveFileDocumentAgreementPrintDate.ToString());
                    SettingBinary.Write(saveFileDocumentCancelPrintDate.ToString());

                    #endregion

                    #region Spara fil med dokumentdatum

                    // The six document-date flags follow the print-date flags directly, in the
                    // same document order.
                    SettingBinary.Write(saveFileBillDocumentDate.ToString());
                    SettingBinary.Write(saveFileBillRemindDocumentDate.ToString());
                    SettingBinary.Write(saveFileCreditBillDocumentDate.ToString());
                    SettingBinary.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    SettingBinary.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    SettingBinary.Write(saveFileDocumentCancelDocumentDate.ToString());

                    #endregion

                    #region Offert

                    // The offer block, read for version 13 and up, sits between the date flags and
                    // the search options.
                    SettingBinary.Write(saveFileNameOffer);
                    SettingBinary.Write(saveFilePathOffer);
                    SettingBinary.Write(saveFileOfferPrintDate.ToString());
                    SettingBinary.Write(saveFileOfferDocumentDate.ToString());

                    #endregion

                    // These fields come right after the offer block, with the version-4 substring
                    // flag written at its fixed position among them.
                    SettingBinary.Write(boolOptimizePerformance.ToString());
                    SettingBinary.Write(boolAdvancedSearchAuto.ToString());
                    SettingBinary.Write(boolAdvancedSearchOpen.ToString());
                    SettingBinary.Write(boolUnmarkNewAuto.ToString());
                    SettingBinary.Write(boolUnmarkNewDays.ToString());
                    SettingBinary.Write(intUnmarkNewDays.ToString());
                    // The reader takes this flag only for version 4 and up, at exactly this spot.
                    SettingBinary.Write(boolIncludeAllSubstrings.ToString());

                    // Written in the same order the reader parses them for every version.
                    SettingBinary.Write(maxDropDown.ToString());
                    SettingBinary.Write(fillCustomerComboBoxes.ToString());
                    SettingBinary.Write(customerSearchHistory.ToString());

                    #region Avtalsdokument

                    // The agreement and cancellation pairs are written in that order, each as flag
                    // then ask flag.
                    SettingBinary.Write(boolInsertDocumentAgreement.ToString());
                    SettingBinary.Write(boolInsertDocumentAgreementAsk.ToString());

                    #endregion

                    #region Uppsägningsdokument

                    // The cancellation pair follows the agreement pair directly, as the reader
                    // expects.
                    SettingBinary.Write(boolInsertDocumentCancel.ToString());
                    SettingBinary.Write(boolInsertDocumentCancelAsk.ToString());

                    #endregion

                    #region Fakturor i PDF-filer

                    // The PDF block follows the reader's order: metadata, security flags,
                    // passwords, encryption flag, then permissions.
                    SettingBinary.Write(pdfTitle);
                    SettingBinary.Write(pdfAuthor);
                    SettingBinary.Write(pdfSubject);
                    SettingBinary.Write(pdfKeywords);

                    SettingBinary.Write(pdfSecurityBill.ToString());
                    SettingBinary.Write(pdfSecurityBillRemind.ToString());
                    SettingBinary.Write(pdfSecurityCreditBill.ToString());
                    SettingBinary.Write(pdfSecurityDocumentAgreement.ToString());
                    SettingBinary.Write(pdfSecurityDocumentCustomer.ToString());
                    SettingBinary.Write(pdfSecurityDocumentCancel.ToString());

                    // The user password comes before the owner password, matching the reader.
                    SettingBinary.Write(pdfUserPassword);
                    SettingBinary.Write(pdfOwnerPassword);
                    SettingBinary.Write(pdfEncrypted40Bit.ToString());

                    // The eight permission flags must keep this order to line up with the reader.
                    SettingBinary.Write(pdfPermitAccessibilityExtractContent.ToString());
                    SettingBinary.Write(pdfPermitAnnotations.ToString());
                    SettingBinary.Write(pdfPermitAssembleDocument.ToString());
                    SettingBinary.Write(pdfPermitExtractContent.ToString());
                    SettingBinary.Write(pdfPermitFormsFill.ToString());
                    SettingBinary.Write(pdfPermitFullQualityPrint.ToString());
                    SettingBinary.Write(pdfPermitModifyDocument.ToString());
                    SettingBinary.Write(pdfPermitPrint.ToString());

                    #endregion

                    #region SQL ORDER BY för sökfunktionen

                    // Whatever the field holds is stored; the reader replaces anything other than
                    // "ASC", "DESC" or the empty string with empty on the next load.
                    SettingBinary.Write(sqlOrderResults);

                    #endregion

                    #region E-post

                    // The email block is written before the sleep-mode and credential fields,
                    // matching the reader's order rather than the version order.
                    SettingBinary.Write(emailSmptServer);
                    SettingBinary.Write(emailPort);
                    // The timeout is stored even when it lies outside 1 to 9999; the reader clamps
                    // it on the next load.
                    SettingBinary.Write(emailTimeOut.ToString());
                    SettingBinary.Write(emailPickupDirectoryLocation);
                    SettingBinary.Write(emailSpecifiedPickupDirectory.ToString());
                    SettingBinary.Write(emailFileName);

                    #endregion

                    #region Automatisk utskick av e-post

                    // The wait and batch values come right after the email block.
                    SettingBinary.Write(emailWait.ToString());
                    SettingBinary.Write(emailMax.ToString());

                    #endregion

                    #region Förhindra viloläge

                    //Spara inställning om förhindra viloläge
                    SettingBinary.Write(emailPreventSleepMode.ToString());

                    #endregion

                    #region E-post - Användarnamn, lösen och SSL

                    // The credentials pass through EnCryptString here and through DeCryptString
                    // when read, so the two calls must stay paired.
                    SettingBinary.Write(EnCryptString(emailUsername));
                    SettingBinary.Write(EnCryptString(emailPassword));
                    // The SSL flag is stored as plain text after the two converted strings.
                    SettingBinary.Write(emailSsl.ToString());

                    #endregion

                    #region Språkinställningar

                    // The culture fields come after the credentials, where the reader also expects
                    // them.
                    SettingBinary.Write(cultureName);
                    SettingBinary.Write(encodingCodePage.ToString());

                    #endregion

                    #region Fakturalistan

                    // The invoice-list limit is written as text and read back with
                    // Convert.ToInt32.
                    SettingBinary.Write(intUpdateCurrentListMax.ToString());

                    #endregion

                    #region Textdokument

                    // Name, path and date flag for text documents, read for version 18 and up.
                    SettingBinary.Write(saveFileNameTextDocument);
                    SettingBinary.Write(saveFilePathTextDocument);
                    SettingBinary.Write(saveFileDateTextDocument.ToString());

                    #endregion

                    #region Förslag för ort, ortförkortningar och länsförslag

                    // Three suggestion flags, read for version 19 and up.
                    SettingBinary.Write(customerSuggestCity.ToString());
                    SettingBinary.Write(customerAddCitiesCapital.ToString());
                    SettingBinary.Write(customerAddCities.ToString());

                    #endregion

                    #region Förslag för faktureringsland

                    // Written last; a new field must go after this one, with a tag of "Settings21"
                    // or higher and a matching version check in LoadSettings.
                    SettingBinary.Write(customerSuggestCountry.ToString());

                    #endregion

                    // Closing the stream writes out everything written above; success is reported
                    // only after that.
                    SettingFileStream.Close();

                    // Removes any retry note added by an earlier failed attempt.
                    this.Text = BackupTitle;

                    return true;
                }
                catch (Exception Ex)
                {
                    // The stream may be null when opening failed, so the close is wrapped.
                    try
                    {
                        SettingFileStream.Close();
                    }
                    catch (Exception Ex2)
                    {
                    }

                    // Shows the user that saving is still being retried by appending a note to the
                    // original title, not to any earlier note.
                    this.Text = BackupTitle + " (Sparar Inställningar...)";

                    //Vänta lite innan loopen startas om
                    Thread.Sleep(Convert.ToInt32(timeBetweenSaveLoad));
                }
            }

            // A final guarded close covers a stream left from the last attempt or a null stream.
            try
            {
                SettingFileStream.Close();
            }
            catch (Exception Ex)
            {
            }

            // Removes the retry note before reporting failure.
            this.Text = BackupTitle;

            return false;
        }

        #endregion
    }
}
