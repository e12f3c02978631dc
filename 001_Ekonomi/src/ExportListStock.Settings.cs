/*
 * Saves the form's settings fields to binary files and reads them back. SaveSettings writes the
 * full set to EEset.bin, SaveSimplifiedSettings writes only the culture name and code page to
 * EEset_Simple.bin, and LoadSettings restores the full set from EEset.bin. Every value is stored
 * as a length-prefixed string through BinaryWriter.Write(string) and turned back into its type
 * with System.Convert. The file therefore has no field names, and reading only works if it follows
 * exactly the order of writing. The first string is a version tag, and LoadSettings turns it into
 * a number that decides which blocks the file holds. Each method retries failed attempts up to a
 * field-defined count, sleeping timeBetweenSaveLoad milliseconds between tries, and returns
 * whether one attempt succeeded.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing.Text;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Resources;
using System.Timers;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
    public partial class ExportListStock : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns true once EEset.bin has been read to the end without an exception. Returns false
        /// at once when the file does not exist, and false after maxLoadAttempts failed attempts of
        /// any other kind. Fields are assigned as they are read, so a failure part way through
        /// leaves the earlier fields holding values from the file and the later ones unchanged. The
        /// next attempt reopens the file and reads again from the start.
        /// </summary>
        bool LoadSettings()
        {
            // Runs before, and apart from, the file read, so localIpAddress is refreshed even when
            // loading then fails.
            localIpAddress = GetInformationIpAddress();

            // Kept so the title can be put back on both exit paths: after a successful read and
            // after all attempts fail.
            string titleText = this.Text;

            // Called once before the loop, while the finally block below calls ProcessStop at the
            // end of each attempt, including an attempt that returns.
            ProcessStart();

            // Declared outside the loop so the catch block can close the stream the current
            // attempt opened. It stays null until an open succeeds; Close on null then throws
            // inside the catch's own try and is swallowed.
            FileStream fileStream = null;
            // Each pass is one whole attempt: open, read every field, close. A
            // FileNotFoundException ends the method with false. Any other exception, such as a
            // locked file, truncated data or a string that Convert cannot parse, leads to a sleep
            // and another pass.
            for (int attempt = 0; attempt < maxLoadAttempts; ++attempt)
            {
                try
                {
                    // Starta läsningen
                    fileStream = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    // The reader is not closed on its own; closing fileStream at the end of the
                    // attempt releases the file.
                    BinaryReader binReader = new BinaryReader(fileStream);

                    // Först kontrolleras vilka inställningar som är sparade
                    string settingsVersion = binReader.ReadString();
                    // Stays 0 when the tag has any length other than 9 or 10. Version 0 sends the
                    // read through every "at most 14" block and skips every "at least N" block.
                    // The number is taken from position 8 on. For the tag "Settings20" written by
                    // both save methods, the length is 10, Substring(8, 2) gives "20" and the
                    // version is 20. A nine-character tag yields its last character, so
                    // "Settings5" gives 5. A non-numeric tail makes Convert.ToInt16 throw, which
                    // fails the attempt.
                    short loadSettingsVersion = 0;

                    // Version 1.0.0.0
                    if (settingsVersion.Length == 9) loadSettingsVersion = System.Convert.ToInt16(settingsVersion.Substring(8, 1));
                    // Version 1.0.0.10 - 1.0.1.0
                    else if (settingsVersion.Length == 10) loadSettingsVersion = System.Convert.ToInt16(settingsVersion.Substring(8, 2));

                    // Version 1.0.1.5
                    if (loadSettingsVersion <= 14) // Till och med 1.0.1.4
                    {
                        //Fortsätt med grupper
                        try { priceGroup = null; }
                        catch (Exception) { }
                        // Blocks guarded by "version 14 or lower" hold fields that SaveSettings
                        // does not write. They are still assigned to their fields, and they must
                        // be read in order so that later fields line up. Price groups have no
                        // count in the file and are always exactly five names.
                        priceGroup = new PriceGroup[5];
                        for (int i100 = 0; i100 < priceGroup.Length; ++i100) priceGroup[i100] = new PriceGroup();
                        // Reads exactly five strings, matching the fixed array length above.
                        for (int i100 = 0; i100 < 5; ++i100) priceGroup[i100].Name = binReader.ReadString();
                    }

                    //Fortsätt med pappersstorlekar
                    short loopdocumentSize = System.Convert.ToInt16(binReader.ReadString());
                    // Its place between the count and the size entries is fixed by the format.
                    // Commas are turned into points before parsing with the invariant culture. A
                    // value written as "37,8" under a comma-decimal culture and one written as
                    // "37.8" therefore both parse to 37.8.
                    floatPixelPerCm = System.Convert.ToSingle(binReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    try { documentSize = null; }
                    catch (Exception) { }
                    // The array is sized from the count stored in the file. A count of 0 gives an
                    // empty array, and the loop below then reads no entries. A negative count
                    // makes the allocation throw, which counts as a failed attempt.
                    documentSize = new DocumentSize[loopdocumentSize];
                    // A new array holds only default elements, so each slot gets its own
                    // DocumentSize before the loop below sets its fields.
                    for (int i1 = 0; i1 < documentSize.Length; ++i1) documentSize[i1] = new DocumentSize();
                    for (int i1 = 0; i1 < loopdocumentSize; ++i1)
                    {
                        // Each entry is three strings in the order X, Y, name: the same order
                        // SaveSettings writes them in.
                        documentSize[i1].X = System.Convert.ToSingle(binReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[i1].Y = System.Convert.ToSingle(binReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[i1].Name = binReader.ReadString();

                        // Säkerhetsvalidering
                        if (documentSize[i1].X > 99) documentSize[i1].X = 99;
                        // Together with the line above and the two below, this clamps both
                        // dimensions to the range 1 to 99 after parsing. An X of 150 becomes 99,
                        // an X of 0.5 becomes 1, and 21 passes through unchanged.
                        if (documentSize[i1].X < 1) documentSize[i1].X = 1;
                        if (documentSize[i1].Y > 99) documentSize[i1].Y = 99;
                        if (documentSize[i1].Y < 1) documentSize[i1].Y = 1;
                    }

                    // Version 1.0.1.5
                    if (loadSettingsVersion <= 14) // Till och med 1.0.1.4
                    {
                        //Fortsätt med betalningsvillkor
                        short loopTerm = System.Convert.ToInt16(binReader.ReadString());
                        try { term = null; }
                        catch (Exception) { }
                        // Each term is a name followed by a day count parsed as a 16-bit integer.
                        // A stored "40000" is out of range for short, so Convert.ToInt16 throws
                        // and the attempt fails.
                        term = new Terms[loopTerm];
                        for (int i14 = 0; i14 < term.Length; ++i14) term[i14] = new Terms();
                        for (int i14 = 0; i14 < loopTerm; ++i14)
                        {
                            term[i14].Name = binReader.ReadString();
                            term[i14].Days = System.Convert.ToInt16(binReader.ReadString());
                        }

                        // Version 1.0.2.1
                        if (loadSettingsVersion <= 14) // Till och med 1.0.1.4
                        {
                            //Fortsätt med enheter
                            short loopUnit = System.Convert.ToInt16(binReader.ReadString());
                            try { unit = null; }
                            catch (Exception) { }
                            // Units are name and abbreviation pairs after their count. This block
                            // sits inside the terms block and tests the same condition, so terms
                            // and units are always both read or both skipped.
                            unit = new Units[loopUnit];
                            for (int i17 = 0; i17 < unit.Length; ++i17) unit[i17] = new Units();
                            for (int i17 = 0; i17 < loopUnit; ++i17)
                            {
                                unit[i17].Name = binReader.ReadString();
                                unit[i17].Abbreviation = binReader.ReadString();
                            }
                        }
                    }

                    // Version 1.0.1.0
                    if (loadSettingsVersion <= 13) // Till och med 1.0.1.3
                    {
                        //Fortsätt med valutor
                        short loopCurrency = System.Convert.ToInt16(binReader.ReadString());
                        try { currency = null; }
                        catch (Exception) { }
                        // Currencies are read only for version 13 or lower, so a version-14 file
                        // has the terms and VAT blocks but no currency block. Each currency is a
                        // fixed run of twelve strings, plus two more from version 10 and one more
                        // from version 11. A version-12 file thus holds fifteen strings per
                        // currency.
                        currency = new Currencies[loopCurrency];
                        for (int i8 = 0; i8 < currency.Length; ++i8) currency[i8] = new Currencies();
                        for (int i8 = 0; i8 < loopCurrency; ++i8)
                        {
                            currency[i8].International = binReader.ReadString();
                            currency[i8].Name = binReader.ReadString();
                            currency[i8].Abbreviation = binReader.ReadString();
                            currency[i8].Suffix = System.Convert.ToBoolean(binReader.ReadString());
                            currency[i8].Decimals = System.Convert.ToInt16(binReader.ReadString());
                            currency[i8].Round = System.Convert.ToDouble(binReader.ReadString());
                            currency[i8].Divider = System.Convert.ToBoolean(binReader.ReadString());
                            currency[i8].StringDivider = binReader.ReadString();
                            currency[i8].UseInternational = System.Convert.ToBoolean(binReader.ReadString());
                            currency[i8].UseAbbreviation = System.Convert.ToBoolean(binReader.ReadString());

                            currency[i8].Ignore = System.Convert.ToDouble(binReader.ReadString());
                            currency[i8].Redebit = System.Convert.ToDouble(binReader.ReadString());

                            // Version 1.0.1.2
                            if (loadSettingsVersion >= 10) // Från och med 1.0.1.2
                            {
                                // No else branch sets these, so for files below version 10 RoundUp
                                // and RoundDown keep whatever the currency object held when it was
                                // created.
                                currency[i8].RoundUp = System.Convert.ToBoolean(binReader.ReadString());
                                currency[i8].RoundDown = System.Convert.ToBoolean(binReader.ReadString());
                            }
                            // Version 1.0.1.4
                            if (loadSettingsVersion >= 11) // Från och med 1.0.1.4
                            {
                                currency[i8].Default = System.Convert.ToBoolean(binReader.ReadString());
                            }
                        }
                    }

                    // Version 1.0.1.5
                    if (loadSettingsVersion <= 14) // Till och med 1.0.1.4
                    {
                        //Fortsätt med moms
                        short loopVat = System.Convert.ToInt16(binReader.ReadString());
                        try { vat = null; }
                        catch (Exception) { }
                        // Each VAT entry is a name and a percentage. The country and title blocks
                        // that follow are nested in this one under the same condition, so all
                        // three are present or absent together.
                        vat = new Vats[loopVat];
                        for (int i9 = 0; i9 < vat.Length; ++i9) vat[i9] = new Vats();
                        for (int i9 = 0; i9 < loopVat; ++i9)
                        {
                            vat[i9].Name = binReader.ReadString();
                            vat[i9].Percentage = Convert.ToSingle(binReader.ReadString());
                        }

                        // Version 1.0.2.1
                        if (loadSettingsVersion <= 14) // Till och med 1.0.1.4
                        {
                            //Fortsätt med landskoder
                            short loopLand = System.Convert.ToInt16(binReader.ReadString());
                            try { country = null; }
                            catch (Exception) { }
                            // Countries are name and currency pairs, and the currency is kept as
                            // the string read from the file.
                            country = new Countries[loopLand];
                            for (int i11 = 0; i11 < country.Length; ++i11) country[i11] = new Countries();
                            for (int i11 = 0; i11 < loopLand; ++i11)
                            {
                                country[i11].Name = binReader.ReadString();
                                country[i11].Currency = binReader.ReadString();
                            }

                            // Version 1.0.2.1
                            if (loadSettingsVersion <= 14) // Till och med 1.0.1.4
                            {
                                //Fortsätt med Titlar
                                short loopTitle = System.Convert.ToInt16(binReader.ReadString());
                                try { title = null; }
                                catch (Exception) { }
                                // Titles carry only a name, one string per entry after the count.
                                title = new Titles[loopTitle];
                                for (int i11 = 0; i11 < title.Length; ++i11) title[i11] = new Titles();
                                for (int i11 = 0; i11 < loopTitle; ++i11)
                                {
                                    title[i11].Name = binReader.ReadString();
                                }
                            }
                        }
                    }

                    // These three flags and searchMaxResults are read at every version, in the
                    // same order SaveSettings writes them straight after the paper sizes.
                    boolMessageValidate = System.Convert.ToBoolean(binReader.ReadString());
                    boolMessageDelete = System.Convert.ToBoolean(binReader.ReadString());
                    boolMessageHelp = System.Convert.ToBoolean(binReader.ReadString());
                    searchMaxResults = System.Convert.ToInt16(binReader.ReadString());

                    // Version 1.0.1.5 (Från och med v.1.0.1.5)
                    if (loadSettingsVersion <= 14) // Till och med 1.0.1.4
                    {
                        // The numbering, OCR, reminder, fee-description and discount settings are
                        // read only from files of version 14 or lower. SaveSettings writes none of
                        // them, so after loading a version-20 file they keep the values they held
                        // before the call.
                        minimumOrderNumber = System.Convert.ToInt32(binReader.ReadString());
                        separateOrderNumber = System.Convert.ToBoolean(binReader.ReadString());
                        increamentOrderNumber = System.Convert.ToInt32(binReader.ReadString());

                        minimumTicketNumber = System.Convert.ToInt32(binReader.ReadString());
                        increamentTicketNumber = System.Convert.ToInt32(binReader.ReadString());

                        minimumAgreementNumber = Convert.ToInt32(binReader.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(binReader.ReadString());

                        minimumCustomerNumber = System.Convert.ToInt32(binReader.ReadString());
                        increamentCustomerNumber = System.Convert.ToInt32(binReader.ReadString());
                        generateCustomerNumber = System.Convert.ToBoolean(binReader.ReadString());
                        
                        minimumBillNumber = System.Convert.ToInt32(binReader.ReadString());
                        increamentBillNumber = System.Convert.ToInt32(binReader.ReadString());

                        minimumCreditBillNumber = System.Convert.ToInt32(binReader.ReadString());
                        increamentCreditBillNumber = System.Convert.ToInt32(binReader.ReadString());

                        minimumFeeNumber = System.Convert.ToInt32(binReader.ReadString());
                        increamentFeeNumber = System.Convert.ToInt32(binReader.ReadString());

                        ocrUse = System.Convert.ToBoolean(binReader.ReadString());
                        ocrCustomerNumber = System.Convert.ToBoolean(binReader.ReadString());
                        ocrBillNumber = System.Convert.ToBoolean(binReader.ReadString());
                        ocrOrganisationNumber = System.Convert.ToBoolean(binReader.ReadString());
                        ocrCustomerNumberOrder = System.Convert.ToInt16(binReader.ReadString());
                        ocrBillNumberOrder = System.Convert.ToInt16(binReader.ReadString());
                        ocrOrganisationNumberOrder = System.Convert.ToInt16(binReader.ReadString());
                        maximumOcrNumber = System.Convert.ToInt16(binReader.ReadString());
                        minimumOcrNumber = System.Convert.ToInt16(binReader.ReadString());
                        // Convert.ToString on a string gives back the same text, so fillOcrNumber
                        // is just the string read.
                        fillOcrNumber = System.Convert.ToString(binReader.ReadString());

                        // Version 1.0.1.6
                        maxBillRemind = System.Convert.ToInt16(binReader.ReadString());
                        feeBillRemind = System.Convert.ToInt16(binReader.ReadString());
                        maxOneBillRemind = System.Convert.ToBoolean(binReader.ReadString());
                        boolRebillRees = System.Convert.ToBoolean(binReader.ReadString());

                        // Version 1.0.1.8
                        boolUpdateFeeDescription = System.Convert.ToBoolean(binReader.ReadString());
                        strUpdateFeeDescription = binReader.ReadString();

                        // Version 1.0.2.0
                        short countstandardDiscount = System.Convert.ToInt16(binReader.ReadString());
                        try { standardDiscount = null; }
                        catch (Exception) { }
                        // Discounts are a count followed by one percentage per entry, each parsed
                        // by Convert.ToSingle under the current culture.
                        standardDiscount = new StandardDiscounts[countstandardDiscount];
                        for (int i36 = 0; i36 < standardDiscount.Length; ++i36) standardDiscount[i36] = new StandardDiscounts();
                        for (int i36 = 0; i36 < countstandardDiscount; ++i36)
                        {
                            standardDiscount[i36].Percent = System.Convert.ToSingle(binReader.ReadString());
                        }
                    }

                    // From here on the fields appear in files of every version. Each later block
                    // is guarded by the lowest version whose files contain it, and its place in
                    // this method must match where SaveSettings writes the field.
                    saveFileAuto = System.Convert.ToBoolean(binReader.ReadString());
                    saveFileResolution = System.Convert.ToInt16(binReader.ReadString());
                    saveFileBit = System.Convert.ToInt16(binReader.ReadString());
                    saveFileFormat = System.Convert.ToString(binReader.ReadString());
                    saveFileTransparent = System.Convert.ToBoolean(binReader.ReadString());
                    saveFileNameBill = System.Convert.ToString(binReader.ReadString());
                    saveFileNameBillRemind = System.Convert.ToString(binReader.ReadString());
                    saveFileNameCreditBill = System.Convert.ToString(binReader.ReadString());
                    saveFilePathBill = System.Convert.ToString(binReader.ReadString());
                    saveFilePathBillRemind = System.Convert.ToString(binReader.ReadString());
                    saveFilePathCreditBill = System.Convert.ToString(binReader.ReadString());

                    // Version 1.0.2.2
                    if (loadSettingsVersion >= 2)
                    {
                        // Files from version 2 on add a name and a path for each of the customer,
                        // agreement and cancel documents. For older files these fields keep their
                        // prior values.
                        saveFileNameDocumentCustomer = System.Convert.ToString(binReader.ReadString());
                        saveFileNameDocumentAgreement = System.Convert.ToString(binReader.ReadString());
                        saveFileNameDocumentCancel = System.Convert.ToString(binReader.ReadString());
                        saveFilePathDocumentCustomer = System.Convert.ToString(binReader.ReadString());
                        saveFilePathDocumentAgreement = System.Convert.ToString(binReader.ReadString());
                        saveFilePathDocumentCancel = System.Convert.ToString(binReader.ReadString());
                    }

                    // Version 1.0.2.3
                    if (loadSettingsVersion >= 3)
                    {
                        // Twelve flags: six print-date flags, then six document-date flags, read
                        // in the same order SaveSettings writes them.
                        saveFileBillPrintDate = System.Convert.ToBoolean(binReader.ReadString());
                        saveFileBillRemindPrintDate = System.Convert.ToBoolean(binReader.ReadString());
                        saveFileCreditBillPrintDate = System.Convert.ToBoolean(binReader.ReadString());
                        saveFileDocumentCustomerPrintDate = System.Convert.ToBoolean(binReader.ReadString());
                        saveFileDocumentAgreementPrintDate = System.Convert.ToBoolean(binReader.ReadString());
                        saveFileDocumentCancelPrintDate = System.Convert.ToBoolean(binReader.ReadString());
                        saveFileBillDocumentDate = System.Convert.ToBoolean(binReader.ReadString());
                        saveFileBillRemindDocumentDate = System.Convert.ToBoolean(binReader.ReadString());
                        saveFileCreditBillDocumentDate = System.Convert.ToBoolean(binReader.ReadString());
                        saveFileDocumentCustomerDocumentDate = System.Convert.ToBoolean(binReader.ReadString());
                        saveFileDocumentAgreementDocumentDate = System.Convert.ToBoolean(binReader.ReadString());
                        saveFileDocumentCancelDocumentDate = System.Convert.ToBoolean(binReader.ReadString());
                    }

                    // Version 1.0.3.1
                    if (loadSettingsVersion >= 13)
                    {
                        // The offer fields need version 13 or higher, but in the file they sit
                        // straight after the version-3 date flags. Their place in the sequence,
                        // not their version number, decides where they are read.
                        saveFileNameOffer = System.Convert.ToString(binReader.ReadString());
                        saveFilePathOffer = System.Convert.ToString(binReader.ReadString());
                        saveFileOfferPrintDate = System.Convert.ToBoolean(binReader.ReadString());
                        saveFileOfferDocumentDate = System.Convert.ToBoolean(binReader.ReadString());
                    }

                    // Always present: six search and new-marking settings, the last one a 16-bit
                    // day count.
                    boolOptimizePerformance = System.Convert.ToBoolean(binReader.ReadString());
                    boolAdvancedSearchAuto = System.Convert.ToBoolean(binReader.ReadString());
                    boolAdvancedSearchOpen = System.Convert.ToBoolean(binReader.ReadString());
                    boolUnmarkNewAuto = System.Convert.ToBoolean(binReader.ReadString());
                    boolUnmarkNewDays = System.Convert.ToBoolean(binReader.ReadString());
                    intUnmarkNewDays = System.Convert.ToInt16(binReader.ReadString());

                    // Version 1.0.2.2
                    if (loadSettingsVersion >= 4)
                    {
                        // Version 4 inserts a single flag between intUnmarkNewDays and
                        // maxDropDown.
                        boolIncludeAllSubstrings = System.Convert.ToBoolean(binReader.ReadString());
                    }

                    // maxDropDown and customerSearchHistory are short values, so a stored number
                    // above 32767 overflows Convert.ToInt16 and fails the attempt.
                    maxDropDown = System.Convert.ToInt16(binReader.ReadString());
                    fillCustomerComboBoxes = System.Convert.ToBoolean(binReader.ReadString());
                    customerSearchHistory = System.Convert.ToInt16(binReader.ReadString());

                    // Version 1.0.2.3
                    if (loadSettingsVersion >= 3)
                    {
                        // Four document-insert flags, present from version 3, read in pairs of
                        // setting and its ask flag.
                        boolInsertDocumentAgreement = System.Convert.ToBoolean(binReader.ReadString());
                        boolInsertDocumentAgreementAsk = System.Convert.ToBoolean(binReader.ReadString());
                        boolInsertDocumentCancel = System.Convert.ToBoolean(binReader.ReadString());
                        boolInsertDocumentCancelAsk = System.Convert.ToBoolean(binReader.ReadString());
                    }

                    // Version 1.0.2.5
                    if (loadSettingsVersion >= 4)
                    {
                        // PDF-metadata
                        pdfTitle = System.Convert.ToString(binReader.ReadString());
                        // The version-4 PDF block is twenty-one strings in a row. These are four
                        // metadata strings, six protection flags, two passwords, the 40-bit flag
                        // and eight permission flags.
                        pdfAuthor = System.Convert.ToString(binReader.ReadString());
                        pdfSubject = System.Convert.ToString(binReader.ReadString());
                        pdfKeywords = System.Convert.ToString(binReader.ReadString());

                        // PDF-skydd
                        pdfSecurityBill = System.Convert.ToBoolean(binReader.ReadString());
                        pdfSecurityBillRemind = System.Convert.ToBoolean(binReader.ReadString());
                        pdfSecurityCreditBill = System.Convert.ToBoolean(binReader.ReadString());
                        pdfSecurityDocumentAgreement = System.Convert.ToBoolean(binReader.ReadString());
                        pdfSecurityDocumentCustomer = System.Convert.ToBoolean(binReader.ReadString());
                        pdfSecurityDocumentCancel = System.Convert.ToBoolean(binReader.ReadString());

                        // PDF-Behörigheter
                        pdfUserPassword = System.Convert.ToString(binReader.ReadString());
                        pdfOwnerPassword = System.Convert.ToString(binReader.ReadString());
                        pdfEncrypted40Bit = System.Convert.ToBoolean(binReader.ReadString());
                        pdfPermitAccessibilityExtractContent = System.Convert.ToBoolean(binReader.ReadString());
                        pdfPermitAnnotations = System.Convert.ToBoolean(binReader.ReadString());
                        pdfPermitAssembleDocument = System.Convert.ToBoolean(binReader.ReadString());
                        pdfPermitExtractContent = System.Convert.ToBoolean(binReader.ReadString());
                        pdfPermitFormsFill = System.Convert.ToBoolean(binReader.ReadString());
                        pdfPermitFullQualityPrint = System.Convert.ToBoolean(binReader.ReadString());
                        pdfPermitModifyDocument = System.Convert.ToBoolean(binReader.ReadString());
                        pdfPermitPrint = System.Convert.ToBoolean(binReader.ReadString());
                    }

                    // Version 1.0.2.7
                    if (loadSettingsVersion >= 6)
                    {
                        string loadOrderBy = System.Convert.ToString(binReader.ReadString());
                        // Only "ASC", "DESC" or an empty string are kept; anything else, such as
                        // "asc" or "RANDOM", becomes an empty string. loadOrderBy and
                        // sqlOrderResults hold the same value when the test runs, so mixing them
                        // in the condition gives the same result.
                        sqlOrderResults = loadOrderBy;

                        // Kontrollera om värdet är korrekt
                        if (
                            loadOrderBy != "ASC" &&
                            sqlOrderResults != "DESC" &&
                            sqlOrderResults != ""
                        ) sqlOrderResults = "";
                    }

                    // Version 1.0.2.8
                    if (loadSettingsVersion >= 7)
                    {
                        // E-mail server settings arrive at version 7. emailPort is kept as a
                        // string, while emailTimeOut is a short that is range-checked at the end
                        // of the method.
                        emailSmptServer = System.Convert.ToString(binReader.ReadString());
                        emailPort = System.Convert.ToString(binReader.ReadString());
                        emailTimeOut = System.Convert.ToInt16(binReader.ReadString());
                        emailPickupDirectoryLocation = System.Convert.ToString(binReader.ReadString());
                        emailSpecifiedPickupDirectory = System.Convert.ToBoolean(binReader.ReadString());
                        emailFileName = System.Convert.ToString(binReader.ReadString());
                    }

                    // Version 1.1.0.1
                    if (loadSettingsVersion >= 9)
                    {
                        // emailWait and emailMax come from version 9 and also get the range check
                        // at the end.
                        emailWait = System.Convert.ToInt16(binReader.ReadString());
                        emailMax = System.Convert.ToInt16(binReader.ReadString());
                    }

                    // Version 1.1.3
                    if (loadSettingsVersion >= 16)
                    {
                        emailPreventSleepMode = System.Convert.ToBoolean(binReader.ReadString());
                    }

                    // Version 1.1.4
                    if (loadSettingsVersion >= 17)
                    {
                        // The username and password pass through DeCryptString here and through
                        // EnCryptString in SaveSettings, so the credentials only come back
                        // unchanged if the two functions undo each other. Any exception from
                        // DeCryptString fails the whole attempt.
                        emailUsername = DeCryptString(System.Convert.ToString(binReader.ReadString()));
                        emailPassword = DeCryptString(System.Convert.ToString(binReader.ReadString()));
                        emailSsl = System.Convert.ToBoolean(binReader.ReadString());
                    }

                    // Version 1.0.2.9
                    if (loadSettingsVersion >= 8)
                    {
                        // In the full file the culture and code page follow the e-mail fields.
                        // SaveSimplifiedSettings stores the same two values on their own, straight
                        // after its version tag.
                        cultureName = System.Convert.ToString(binReader.ReadString());
                        encodingCodePage = System.Convert.ToInt32(binReader.ReadString());
                    }

                    // Version 1.1.0.3
                    if (loadSettingsVersion >= 12)
                    {
                        // Present from version 12 and parsed as a 32-bit integer.
                        intUpdateCurrentListMax = System.Convert.ToInt32(binReader.ReadString());
                    }

                    // Version 1.1.5
                    if (loadSettingsVersion >= 18)
                    {
                        // Spara textdokument
                        saveFileNameTextDocument = System.Convert.ToString(binReader.ReadString());
                        // Version 18 adds a name, a path and a date flag for text documents.
                        saveFilePathTextDocument = System.Convert.ToString(binReader.ReadString());
                        saveFileDateTextDocument = System.Convert.ToBoolean(binReader.ReadString());
                    }

                    // Version 1.2.0
                    if (loadSettingsVersion >= 19)
                    {
                        // Inställningar
                        customerSuggestCity = System.Convert.ToBoolean(binReader.ReadString());
                        customerAddCitiesCapital = System.Convert.ToBoolean(binReader.ReadString());
                        customerAddCities = System.Convert.ToBoolean(binReader.ReadString());
                    }
                    else
                    {
                        // Defaults for files older than version 19: city suggestion on, both
                        // add-city flags off. Unlike most optional blocks above, a missing block
                        // here sets fixed values instead of keeping the earlier ones.
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }

                    // Version 1.2.1
                    if (loadSettingsVersion >= 20)
                    {
                        customerSuggestCountry = System.Convert.ToBoolean(binReader.ReadString());
                    }
                    else
                    {
                        // Same pattern for version 20: a file without the value turns country
                        // suggestion on.
                        customerSuggestCountry = true;
                    }

                    // Säkerhetsvalidering
                    short setting_shortek;
                    // The range check runs after all reading, so it also covers e-mail values kept
                    // from before the call when the file lacked those blocks. A value outside 1 to
                    // 9999 is reset to 1: an emailTimeOut of 0 or 12000 becomes 1, while 30 stays
                    // 30. The same local is reused for each of the three checks.
                    setting_shortek = emailTimeOut;
                    if (setting_shortek < 1 || setting_shortek > 9999) emailTimeOut = 1;
                    setting_shortek = emailWait;
                    if (setting_shortek < 1 || setting_shortek > 9999) emailWait = 1;
                    setting_shortek = emailMax;
                    if (setting_shortek < 1 || setting_shortek > 9999) emailMax = 1;

                    // Closing before the return releases the file; the finally block still runs
                    // ProcessStop after this return.
                    fileStream.Close();
                    this.Text = titleText;
                    return true;
                }
                catch (Exception e)
                {
                    // fileStream is either null, when no open has succeeded yet, or the stream
                    // this or an earlier attempt opened. The nested try swallows whatever Close
                    // raises.
                    try { fileStream.Close(); }
                    catch (Exception) { }

                    // A missing file ends the method with false without sleeping or retrying.
                    // Every other error falls through to the sleep and the next pass.
                    if (e is FileNotFoundException) return false;

                    // Tvinga ev. opsprånglig säkerhetskopia ur buffert
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
                finally
                {
                    // Runs at the end of every attempt, whether it returned true, returned false
                    // or is about to loop again.
                    ProcessStop();
                }
            }
            // Om Catch
            this.Text = titleText;
            // Reached only when every attempt threw something other than FileNotFoundException. A
            // maxLoadAttempts of 0 also lands here, without ever opening the file.
            return false;
        }


        /// <summary>
        /// Writes only the version tag, cultureName and encodingCodePage to EEset_Simple.bin and
        /// returns whether one attempt completed. FileMode.Create replaces any existing content
        /// when the file opens, so each retry starts the file over.
        /// </summary>
        bool SaveSimplifiedSettings()
        {
            // Skapa EEset_Simple.bin
            FileStream fileStream = null;
            for (int attempt = 0; attempt < maxSaveAttempts; ++attempt)
            {
                try
                {
                    fileStream = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter binWriter = new BinaryWriter(fileStream);

                    // Aktuell version
                    binWriter.Write("Settings20");

                    // Ev. landinställning på start
                    binWriter.Write(cultureName);
                    // The code page is written as text, keeping to the all-strings form that the
                    // reader converts back with System.Convert.
                    binWriter.Write(encodingCodePage.ToString());

                    fileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    try { fileStream.Close(); }
                    catch (Exception) { }

                    // Tvinga ev. opsparad data ur buffert
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            // Runs after the last failed attempt. The try absorbs the NullReferenceException
            // raised when no stream was ever opened.
            try { fileStream.Close(); }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Writes every setting the reader expects when loadSettingsVersion is 20, in exactly the
        /// order LoadSettings reads them. That means none of the "at most 14" blocks and every "at
        /// least N" block. A new field must be written here at the same position as its guarded
        /// read in LoadSettings, or every field after it is read into the wrong variable.
        /// </summary>
        bool SaveSettings()
        {
            // Skapa EEset.bin
            string titleText = this.Text;
            FileStream fileStream = null;
            for (int attempt = 0; attempt < maxSaveAttempts; ++attempt)
            {
                try
                {
                    // FileMode.Create empties an existing EEset.bin when it opens, and each retry
                    // writes the whole file again from the start.
                    fileStream = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    BinaryWriter binWriter = new BinaryWriter(fileStream);

                    //Aktuell version
                    binWriter.Write("Settings20");

                    // Pappersstorlekar
                    binWriter.Write(documentSize.Length.ToString());
                    // floatPixelPerCm and the sizes are written with the current culture's
                    // ToString. This is why LoadSettings replaces commas with points before
                    // parsing them.
                    binWriter.Write(floatPixelPerCm.ToString());

                    // Three strings per entry, matching the count written just before
                    // floatPixelPerCm.
                    for (int i = 0; i < documentSize.Length; ++i)
                    {
                        binWriter.Write(documentSize[i].X.ToString());
                        binWriter.Write(documentSize[i].Y.ToString());
                        binWriter.Write(System.Convert.ToString(documentSize[i].Name));
                    }

                    binWriter.Write(boolMessageValidate.ToString());
                    binWriter.Write(boolMessageDelete.ToString());
                    binWriter.Write(boolMessageHelp.ToString());

                    binWriter.Write(searchMaxResults.ToString());

                    // Spara till fil
                    binWriter.Write(saveFileAuto.ToString());
                    binWriter.Write(saveFileResolution.ToString());
                    binWriter.Write(saveFileBit.ToString());
                    binWriter.Write(saveFileFormat.ToString());
                    binWriter.Write(saveFileTransparent.ToString());
                    // String fields are written as they are. BinaryWriter.Write(string) throws on
                    // null, which counts as a failed attempt, so these fields need a value before
                    // saving.
                    binWriter.Write(saveFileNameBill);
                    binWriter.Write(saveFileNameBillRemind);
                    binWriter.Write(saveFileNameCreditBill);
                    binWriter.Write(saveFilePathBill);
                    binWriter.Write(saveFilePathBillRemind);
                    binWriter.Write(saveFilePathCreditBill);

                    // Version 1.0.2.2
                    binWriter.Write(saveFileNameDocumentCustomer);
                    binWriter.Write(saveFileNameDocumentAgreement);
                    binWriter.Write(saveFileNameDocumentCancel);
                    binWriter.Write(saveFilePathDocumentCustomer);
                    binWriter.Write(saveFilePathDocumentAgreement);
                    binWriter.Write(saveFilePathDocumentCancel);

                    // Version 1.0.2.3
                    binWriter.Write(saveFileBillPrintDate.ToString());
                    binWriter.Write(saveFileBillRemindPrintDate.ToString());
                    binWriter.Write(saveFileCreditBillPrintDate.ToString());
                    binWriter.Write(saveFileDocumentCustomerPrintDate.ToString());
                    binWriter.Write(saveFileDocumentAgreementPrintDate.ToString());
                    binWriter.Write(saveFileDocumentCancelPrintDate.ToString());
                    binWriter.Write(saveFileBillDocumentDate.ToString());
                    binWriter.Write(saveFileBillRemindDocumentDate.ToString());
                    binWriter.Write(saveFileCreditBillDocumentDate.ToString());
                    binWriter.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    binWriter.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    binWriter.Write(saveFileDocumentCancelDocumentDate.ToString());

                    // Version 1.0.3.1
                    binWriter.Write(saveFileNameOffer);
                    // Written straight after the twelve date flags, which is where LoadSettings
                    // looks for the offer fields from version 13 on.
                    binWriter.Write(saveFilePathOffer);
                    binWriter.Write(saveFileOfferPrintDate.ToString());
                    binWriter.Write(saveFileOfferDocumentDate.ToString());

                    binWriter.Write(boolOptimizePerformance.ToString());
                    binWriter.Write(boolAdvancedSearchAuto.ToString());
                    binWriter.Write(boolAdvancedSearchOpen.ToString());
                    binWriter.Write(boolUnmarkNewAuto.ToString());
                    binWriter.Write(boolUnmarkNewDays.ToString());
                    binWriter.Write(intUnmarkNewDays.ToString());

                    //Version 1.0.2.2
                    binWriter.Write(boolIncludeAllSubstrings.ToString());

                    // These two values sit between the version-4 flag and customerSearchHistory,
                    // in the same order LoadSettings reads them.
                    binWriter.Write(maxDropDown.ToString());
                    binWriter.Write(fillCustomerComboBoxes.ToString());

                    binWriter.Write(customerSearchHistory.ToString());

                    // Version 1.0.2.3
                    binWriter.Write(boolInsertDocumentAgreement.ToString());
                    binWriter.Write(boolInsertDocumentAgreementAsk.ToString());
                    binWriter.Write(boolInsertDocumentCancel.ToString());
                    binWriter.Write(boolInsertDocumentCancelAsk.ToString());

                    // Version 1.0.2.5
                    // PDF-metadata
                    binWriter.Write(pdfTitle);
                    binWriter.Write(pdfAuthor);
                    binWriter.Write(pdfSubject);
                    binWriter.Write(pdfKeywords);

                    // PDF-skydd
                    binWriter.Write(pdfSecurityBill.ToString());
                    binWriter.Write(pdfSecurityBillRemind.ToString());
                    binWriter.Write(pdfSecurityCreditBill.ToString());
                    binWriter.Write(pdfSecurityDocumentAgreement.ToString());
                    binWriter.Write(pdfSecurityDocumentCustomer.ToString());
                    binWriter.Write(pdfSecurityDocumentCancel.ToString());

                    // PDF-Behörigheter
                    binWriter.Write(pdfUserPassword);
                    binWriter.Write(pdfOwnerPassword);
                    binWriter.Write(pdfEncrypted40Bit.ToString());
                    binWriter.Write(pdfPermitAccessibilityExtractContent.ToString());
                    binWriter.Write(pdfPermitAnnotations.ToString());
                    binWriter.Write(pdfPermitAssembleDocument.ToString());
                    binWriter.Write(pdfPermitExtractContent.ToString());
                    binWriter.Write(pdfPermitFormsFill.ToString());
                    binWriter.Write(pdfPermitFullQualityPrint.ToString());
                    binWriter.Write(pdfPermitModifyDocument.ToString());
                    binWriter.Write(pdfPermitPrint.ToString());

                    // Version 1.0.2.7
                    binWriter.Write(sqlOrderResults);

                    // Version 1.0.2.8
                    binWriter.Write(emailSmptServer.ToString());
                    // The e-mail fields fill the version 7, 9, 16 and 17 slots, written one after
                    // the other in that order.
                    binWriter.Write(emailPort.ToString());
                    binWriter.Write(emailTimeOut.ToString());
                    binWriter.Write(emailPickupDirectoryLocation);
                    binWriter.Write(emailSpecifiedPickupDirectory.ToString());
                    binWriter.Write(emailFileName);

                    // Version 1.1.0.1
                    binWriter.Write(emailWait.ToString());
                    binWriter.Write(emailMax.ToString());

                    // Version 1.1.3
                    binWriter.Write(emailPreventSleepMode.ToString());

                    // Version 1.1.4
                    binWriter.Write(EnCryptString(emailUsername));
                    // Credentials are passed through EnCryptString before writing, to match the
                    // DeCryptString calls in LoadSettings.
                    binWriter.Write(EnCryptString(emailPassword));
                    binWriter.Write(emailSsl.ToString());

                    // Version 1.0.2.9
                    binWriter.Write(cultureName);
                    // The same two values that SaveSimplifiedSettings writes, here at their place
                    // in the full sequence.
                    binWriter.Write(encodingCodePage.ToString());

                    // Version 1.1.0.3
                    binWriter.Write(intUpdateCurrentListMax.ToString());

                    // Version 1.1.5
                    // Spara textdokument
                    binWriter.Write(saveFileNameTextDocument);
                    binWriter.Write(saveFilePathTextDocument);
                    // The last three blocks carry versions 18, 19 and 20, the tail that
                    // LoadSettings reads last.
                    binWriter.Write(saveFileDateTextDocument.ToString());

                    // Version 1.2.0
                    // Inställningar
                    binWriter.Write(customerSuggestCity.ToString());
                    binWriter.Write(customerAddCitiesCapital.ToString());
                    binWriter.Write(customerAddCities.ToString());

                    // Version 1.2.1
                    binWriter.Write(customerSuggestCountry.ToString());

                    // Avsluta
                    fileStream.Close();
                    // Restores the title, which a failed earlier attempt may have changed to the
                    // saving message.
                    this.Text = titleText;
                    return true;
                }
                catch (Exception)
                {
                    try { fileStream.Close(); }
                    catch (Exception) { }
                    // While retries go on, the title shows that settings are still being saved. It
                    // is reset once an attempt succeeds or every attempt has failed.
                    this.Text = titleText + " (Sparar Inställningar...)";

                    // Tvinga ev. opsparad data ur buffert
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            // Om Catch
            try { fileStream.Close(); }
            catch (Exception) { }
            // Reached after maxSaveAttempts failures; the caller receives false and the title is
            // back to its starting text.
            this.Text = titleText;
            return false;
        }
    }
}
