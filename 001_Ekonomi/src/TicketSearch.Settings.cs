/*
 * Saves the form's settings as a run of length-prefixed strings in a binary file under
 * binDirectory, and reads them back into the form's fields. LoadSettings first reads a version tag
 * and uses its number to decide which sections the file holds, so a file in an older layout can
 * still be read. SaveSettings always writes the newest layout, tagged "Settings20", and must write
 * its fields in exactly the order LoadSettings reads them for that version. SaveSimplifiedSettings
 * writes a second, small file with only the tag and the language fields. All three methods retry a
 * failed attempt, up to maxLoadAttempts or maxSaveAttempts times, and wait timeBetweenSaveLoad
 * milliseconds before each retry.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi {
    public partial class TicketSearch : Form {

        /// <summary>
        /// Reads EEset.bin field by field and returns true once every expected field has been read.
        /// It returns false at once if the file does not exist, and also returns false after the
        /// last attempt has thrown. Every value is read by position, so the sequence of reads below
        /// is the file format. A read added, removed or moved here must be mirrored in
        /// SaveSettings, or each later field is taken from the wrong place.
        /// </summary>
        private bool LoadSettings()
        {
            // Hämta inställningarna
            // Returnerar true om inställningarna hämtades

            // Hämta Lokal IP-adress till klassvariabel
            localIpAddress = GetInformationIpAddress();

            // Hämta Titel
            string TitleText = Text;

            // Markera Aktiv process
            ProcessStart();

            // Hämta FileStream
            FileStream fileStream = null;

            // Gör flera försök att hämta
            for (int saveAttemtp = 0; saveAttemtp < maxLoadAttempts; saveAttemtp++) {
                // Each attempt reopens the file and reads it again from the start. Fields assigned
                // before an attempt fails keep those values until the next attempt overwrites
                // them.
                try {

                    // Öppna fil i FileStream
                    fileStream = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);

                    // Öppna en BinaryReader mha FileStreamen
                    BinaryReader reader = new BinaryReader(fileStream);

                    // Hämta vilken version av filen som används
                    string settingsVersion = reader.ReadString();

                    // Kontrollera att den är korrekt
                    short settingsVersionNumber = 0;
                    // The version number comes from the characters after the first eight of the
                    // tag. A nine-character tag gives one digit and a ten-character tag gives two,
                    // so "Settings20" yields 20 and "Settings9" yields 9. Any other length leaves
                    // the number at 0, which means every "<= 13" and "<= 14" section below is
                    // read. A non-digit in that position makes Convert.ToInt16 throw, and the
                    // attempt fails.
                    if (settingsVersion.Length == 9) {
                        settingsVersionNumber = Convert.ToInt16(settingsVersion.Substring(8, 1));
                    }
                    else if (settingsVersion.Length == 10) {
                        settingsVersionNumber = Convert.ToInt16(settingsVersion.Substring(8, 2));
                    }

                    // Priskategorier
                    if (settingsVersionNumber <= 14) {
                        // Sections guarded by "<= 14" are present only in files of version 14 or
                        // older. A file written by SaveSettings (version 20) has none of them, and
                        // for such a file these arrays keep whatever they held before the call.
                        try { priceGroup = null; }
                        catch (Exception) { }
                        // Older files hold exactly five price group names, with no count in front
                        // of them.
                        priceGroup = new PriceGroup[5];
                        for (int i = 0; i < priceGroup.Length; i++) { priceGroup[i] = new PriceGroup(); }
                        for (int i = 0; i < priceGroup.Length; i++) {
                            // Only the name is stored for each price group; it is read into the
                            // new objects created just above.
                            priceGroup[i].Name = reader.ReadString();
                        }
                    }

                    // Hämta antalet documentSize-Förval
                    Int16 counter = Convert.ToInt16(reader.ReadString());

                    // Hämta PixelPerCm
                    floatPixelPerCm = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                    // Hämta storleksförval
                    try { documentSize = null; }
                    catch (Exception) { }
                    // The count read before the pixel-per-cm value sets the array size, so the
                    // count comes first in the file and SaveSettings writes it first as well. A
                    // count of zero gives an empty array, and the loop then reads nothing. A
                    // negative count makes the array allocation throw, which fails the attempt.
                    documentSize = new DocumentSize[counter];
                    for (int i = 0; i < documentSize.Length; i++) { documentSize[i] = new DocumentSize(); }
                    for (int i = 0; i < counter; i++) {
                        // Sizes are stored as text, written in the current culture; they are read
                        // with either a decimal comma or a decimal point, whichever culture wrote
                        // them.
                        documentSize[i].X = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture); ;
                        documentSize[i].Y = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture); ;
                        // For each size entry the name follows the width and the height, the same
                        // order SaveSettings uses.
                        documentSize[i].Name = reader.ReadString();
                        // Width and height are clamped to 1 to 99 after parsing, so a stored 150
                        // becomes 99 and 0.5 becomes 1.
                        if (documentSize[i].X > 99) documentSize[i].X = 99;
                        if (documentSize[i].X < 1) documentSize[i].X = 1;
                        if (documentSize[i].Y > 99) documentSize[i].Y = 99;
                        if (documentSize[i].Y < 1) documentSize[i].Y = 1;
                    }

                    // Payment terms are stored as a count followed by, for each term, a name and a
                    // whole number of days. The days must parse as an Int16, or the attempt fails.
                    if (settingsVersionNumber <= 14) {

                        // Hämta betalvillkor
                        Int16 termCounter = Convert.ToInt16(reader.ReadString());
                        try { term = null; }
                        catch (Exception) { }
                        term = new Terms[termCounter];
                        for (int i = 0; i < term.Length; i++) { term[i] = new Terms(); }
                        for (int i = 0; i < termCounter; i++) {
                            // Name and days alternate, so a term entry takes two strings in the
                            // file.
                            term[i].Name = reader.ReadString();
                            term[i].Days = Convert.ToInt16(reader.ReadString());
                        }

                        // This inner check repeats the outer one, so units are read exactly when
                        // the payment terms are.
                        if (settingsVersionNumber <= 14) {

                            // Hämta måttenheter
                            Int16 unitCounter = Convert.ToInt16(reader.ReadString());
                            try { unit = null; }
                            catch (Exception) { }
                            unit = new Units[unitCounter];
                            for (int i = 0; i < unit.Length; i++) { unit[i] = new Units(); }
                            for (int i = 0; i < unitCounter; i++) {
                                // Each unit takes two strings, the name and then the abbreviation.
                                unit[i].Name = reader.ReadString();
                                unit[i].Abbreviation = reader.ReadString();
                            }
                        }
                    }

                    // Currency data is present only up to version 13, one version earlier than the
                    // other legacy sections. A version-14 file therefore goes straight from units
                    // to VAT rates.
                    if (settingsVersionNumber <= 13) {

                        // Hämta valutainformation
                        Int16 currencyCounter = Convert.ToInt16(reader.ReadString());
                        try { currency = null; }
                        catch (Exception) { }
                        currency = new Currencies[currencyCounter];
                        for (int i = 0; i < currency.Length; i++) { currency[i] = new Currencies(); }
                        for (int i = 0; i < currencyCounter; i++) {
                            // Every currency entry starts with these twelve values in this fixed
                            // order, whatever its version.
                            currency[i].International = reader.ReadString();
                            currency[i].Name = reader.ReadString();
                            currency[i].Abbreviation = reader.ReadString();
                            currency[i].Suffix = Convert.ToBoolean(reader.ReadString());
                            currency[i].Decimals = Convert.ToInt16(reader.ReadString());
                            currency[i].Round = Convert.ToDouble(reader.ReadString());
                            currency[i].Divider = Convert.ToBoolean(reader.ReadString());
                            currency[i].StringDivider = reader.ReadString();
                            currency[i].UseInternational = Convert.ToBoolean(reader.ReadString());
                            currency[i].UseAbbreviation = Convert.ToBoolean(reader.ReadString());
                            currency[i].Ignore = Convert.ToDouble(reader.ReadString());
                            currency[i].Redebit = Convert.ToDouble(reader.ReadString());
                            // The two rounding flags were added in version 10 and the default flag
                            // in version 11. A currency entry therefore has 12 strings in files
                            // older than version 10, 14 in version 10, and 15 in versions 11 to
                            // 13.
                            if (settingsVersionNumber >= 10) {
                                currency[i].RoundUp = Convert.ToBoolean(reader.ReadString());
                                currency[i].RoundDown = Convert.ToBoolean(reader.ReadString());
                            }
                            if (settingsVersionNumber >= 11) {
                                currency[i].Default = Convert.ToBoolean(reader.ReadString());
                            }
                        }
                    }

                    // VAT rates, countries and titles are nested under one version check. Each
                    // section is a count followed by that many entries.
                    if (settingsVersionNumber <= 14) {

                        // Hämta Momssatser
                        Int16 vatCounter = Convert.ToInt16(reader.ReadString());
                        try { vat = null; }
                        catch (Exception) { }
                        vat = new Vats[vatCounter];
                        for (int i = 0; i < vat.Length; i++) { vat[i] = new Vats(); }
                        for (int i = 0; i < vatCounter; i++) {
                            vat[i].Name = reader.ReadString();
                            // The percentage is parsed with Convert.ToSingle in the current
                            // culture, with no comma replacement.
                            vat[i].Percentage = Convert.ToSingle(reader.ReadString());
                        }

                        if (settingsVersionNumber <= 14) {

                            // Hämta landsdata
                            Int16 countryCounter = Convert.ToInt16(reader.ReadString());
                            try { country = null; }
                            catch (Exception) { }
                            country = new Countries[countryCounter];
                            for (int i = 0; i < country.Length; i++) { country[i] = new Countries(); }
                            for (int i = 0; i < countryCounter; i++) {
                                // Each country entry is a name followed by a currency string.
                                country[i].Name = reader.ReadString();
                                country[i].Currency = reader.ReadString();
                            }

                            if (settingsVersionNumber <= 14) {

                                // Hämta titelinformation
                                Int16 titleCounter = Convert.ToInt16(reader.ReadString());
                                try { title = null; }
                                catch (Exception) { }
                                title = new Titles[titleCounter];
                                for (int i = 0; i < title.Length; i++) { title[i] = new Titles(); }
                                for (int i = 0; i < titleCounter; i++) {
                                    // Each title entry is a single name.
                                    title[i].Name = reader.ReadString();
                                }
                            }
                        }
                    }

                    // Hämta DialogRutaHantering
                    boolMessageValidate = Convert.ToBoolean(reader.ReadString());
                    // These flags were written by Boolean.ToString as "True" or "False".
                    // Convert.ToBoolean accepts either in any letter case and throws on other
                    // text, which fails the attempt.
                    boolMessageDelete = Convert.ToBoolean(reader.ReadString());
                    boolMessageHelp = Convert.ToBoolean(reader.ReadString());

                    // Hämta Maximalt antal sökresultat
                    searchMaxResults = Convert.ToInt16(reader.ReadString());

                    // Hämta Löpnummer
                    if (settingsVersionNumber <= 14) {
                        // Number settings are read in a fixed order, mostly minimum-and-increment
                        // pairs parsed as Int32, with two flags placed among them. This block and
                        // the OCR, reminder, fee-description and discount settings that follow
                        // exist only in files of version 14 or older.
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
                        minimumBillNumber = Convert.ToInt32(reader.ReadString());
                        increamentBillNumber = Convert.ToInt32(reader.ReadString());
                        minimumCreditBillNumber = Convert.ToInt32(reader.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(reader.ReadString());
                        minimumFeeNumber = Convert.ToInt32(reader.ReadString());
                        increamentFeeNumber = Convert.ToInt32(reader.ReadString());

                        // Hämta OCR-inställningar
                        ocrUse = Convert.ToBoolean(reader.ReadString());
                        // The OCR settings are three flags, three order values as Int16, a
                        // maximum, a minimum and a final fill string, all read in this fixed
                        // order.
                        ocrCustomerNumber = Convert.ToBoolean(reader.ReadString());
                        ocrBillNumber = Convert.ToBoolean(reader.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(reader.ReadString());
                        ocrCustomerNumberOrder = Convert.ToInt16(reader.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(reader.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(reader.ReadString());
                        maximumOcrNumber = Convert.ToInt16(reader.ReadString());
                        minimumOcrNumber = Convert.ToInt16(reader.ReadString());
                        fillOcrNumber = reader.ReadString();

                        // Hämta Påminnelseinställningar
                        maxBillRemind = Convert.ToInt16(reader.ReadString());
                        // The reminder settings are two Int16 values followed by two flags.
                        feeBillRemind = Convert.ToInt16(reader.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(reader.ReadString());
                        boolRebillRees = Convert.ToBoolean(reader.ReadString());

                        // Hämta NyttKontoVidBetalning
                        boolUpdateFeeDescription = Convert.ToBoolean(reader.ReadString());
                        // The fee-description text is read only after its flag, and it is kept
                        // even when the flag is false.
                        strUpdateFeeDescription = reader.ReadString();

                        // Hämta standardRabatt
                        Int16 standardDiscountCounter = Convert.ToInt16(reader.ReadString());
                        // Standard discounts are stored as a count followed by one percentage per
                        // entry, each parsed in the current culture.
                        try { standardDiscount = null; }
                        catch (Exception) { }
                        standardDiscount = new StandardDiscounts[standardDiscountCounter];
                        for (int i = 0; i < standardDiscount.Length; i++) { standardDiscount[i] = new StandardDiscounts(); }
                        for (int i = 0; i < standardDiscountCounter; i++) {
                            standardDiscount[i].Percent = Convert.ToSingle(reader.ReadString());
                        }
                    }

                    // Hämta spara filer
                    saveFileAuto = Convert.ToBoolean(reader.ReadString());
                    // From here on, sections are present in every version again, starting with the
                    // file-saving settings. Fields added in later versions are appended within a
                    // section behind a version check, so older fields keep their positions.
                    saveFileResolution = Convert.ToInt16(reader.ReadString());
                    saveFileBit = Convert.ToInt16(reader.ReadString());
                    saveFileFormat = reader.ReadString();
                    saveFileTransparent = Convert.ToBoolean(reader.ReadString());
                    // Names come before paths for bills, bill reminders and credit bills, three of
                    // each.
                    saveFileNameBill = reader.ReadString();
                    saveFileNameBillRemind = reader.ReadString();
                    saveFileNameCreditBill = reader.ReadString();
                    saveFilePathBill = reader.ReadString();
                    saveFilePathBillRemind = reader.ReadString();
                    saveFilePathCreditBill = reader.ReadString();
                    // Version 2 added the names and paths for the customer, agreement and cancel
                    // documents. Files older than that leave these fields unchanged.
                    if (settingsVersionNumber >= 2) {
                        saveFileNameDocumentCustomer = reader.ReadString();
                        saveFileNameDocumentAgreement = reader.ReadString();
                        saveFileNameDocumentCancel = reader.ReadString();
                        saveFilePathDocumentCustomer = reader.ReadString();
                        saveFilePathDocumentAgreement = reader.ReadString();
                        saveFilePathDocumentCancel = reader.ReadString();
                    }

                    // Version 3 added twelve flags: six print-date flags followed by six
                    // document-date flags, each set in the same document order as the names above.
                    if (settingsVersionNumber >= 3) {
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

                    // The offer name, path and two date flags are present from version 13.
                    if (settingsVersionNumber >= 13) {
                        saveFileNameOffer = reader.ReadString();
                        saveFilePathOffer = reader.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(reader.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(reader.ReadString());
                    }

                    // Hämta optimera prestanda
                    boolOptimizePerformance = Convert.ToBoolean(reader.ReadString());

                    // Hämta visa Avancerad sökning i nytt fönster
                    boolAdvancedSearchAuto = Convert.ToBoolean(reader.ReadString());

                    // Hämta Avancerad Sökning Stänger ner form vid öppning av kund
                    boolAdvancedSearchOpen = Convert.ToBoolean(reader.ReadString());

                    // Hämta automatiskt ta bort flaggan Ny
                    boolUnmarkNewAuto = Convert.ToBoolean(reader.ReadString());

                    // Hämta automatiskt ta bort flaggan Ny efter ett antal dagar
                    boolUnmarkNewDays = Convert.ToBoolean(reader.ReadString());

                    // Hämta antalet dagar innan flaggan Ny tas bort
                    intUnmarkNewDays = Convert.ToInt16(reader.ReadString());

                    // Hämta inkludera alla delsträngar vid sökning på flera ord
                    if (settingsVersionNumber >= 4) {
                        // Files older than version 4 lack this flag, and boolIncludeAllSubstrings
                        // keeps its current value.
                        boolIncludeAllSubstrings = Convert.ToBoolean(reader.ReadString());
                    }

                    // Hämta antal resultat i en nedrullningsbar lista
                    maxDropDown = Convert.ToInt16(reader.ReadString());

                    // Hämta om ComboBoxkund ska ifyllas
                    fillCustomerComboBoxes = Convert.ToBoolean(reader.ReadString());

                    // Hämta hur många kunder som ska visas i historik
                    customerSearchHistory = Convert.ToInt16(reader.ReadString());

                    // Hämta om avtal ska infogas vid byte av kund
                    if (settingsVersionNumber >= 3) {
                        // The four insert flags come in pairs: the agreement flag and its ask
                        // flag, then the cancel flag and its ask flag.
                        boolInsertDocumentAgreement = Convert.ToBoolean(reader.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(reader.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(reader.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(reader.ReadString());
                    }

                    // PDF-inställningar
                    if (settingsVersionNumber >= 4) {
                        // The PDF block has four text fields, six security flags, two password
                        // strings and then the encryption and permission flags. It is present only
                        // from version 4.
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

                    // Ordningen för resultat från sökfunktionerna
                    if (settingsVersionNumber >= 6) {
                        // Only "ASC", "DESC" or an empty string is kept for the search-result
                        // order. Any other value, such as "asc" or "ASC " with a trailing space,
                        // is replaced by an empty string.
                        string sql = reader.ReadString();
                        sqlOrderResults = sql;
                        if (sql != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "") {
                            sqlOrderResults = "";
                        }
                    }

                    // Email
                    if (settingsVersionNumber >= 7) {
                        // The email blocks follow in version order 7, 9, 16 and 17, and after them
                        // come the language fields added in version 8. The file order follows
                        // where fields were appended, not their version number, and SaveSettings
                        // writes the same order.
                        emailSmptServer = reader.ReadString();
                        emailPort = reader.ReadString();
                        // The port is kept as text, while the timeout must parse as an Int16.
                        emailTimeOut = Convert.ToInt16(reader.ReadString());
                        emailPickupDirectoryLocation = reader.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(reader.ReadString());
                        emailFileName = reader.ReadString();
                    }

                    // Email 2
                    if (settingsVersionNumber >= 9) {
                        // Files older than version 9 lack emailWait and emailMax, so those fields
                        // keep their earlier values until the range checks below.
                        emailWait = Convert.ToInt16(reader.ReadString());
                        emailMax = Convert.ToInt16(reader.ReadString());
                    }

                    // Email 3
                    if (settingsVersionNumber >= 16) {
                        // Files older than version 16 lack this flag, and emailPreventSleepMode
                        // keeps its current value.
                        emailPreventSleepMode = Convert.ToBoolean(reader.ReadString());
                    }

                    // Email 4
                    if (settingsVersionNumber >= 17) {
                        // SaveSettings stores the user name and password through EnCryptString,
                        // and they are passed through DeCryptString here. The two helpers must
                        // undo each other, or the credentials come back altered.
                        emailUsername = DeCryptString(reader.ReadString());
                        emailPassword = DeCryptString(reader.ReadString());
                        emailSsl = Convert.ToBoolean(reader.ReadString());
                    }

                    // Språk 2
                    if (settingsVersionNumber >= 8) {
                        // The culture name and code page are also written to EEset_Simple.bin by
                        // SaveSimplifiedSettings.
                        cultureName = reader.ReadString();
                        encodingCodePage = Convert.ToInt32(reader.ReadString());
                    }

                    // Max Antal listpost uppdateringar
                    if (settingsVersionNumber >= 12) {
                        // Files older than version 12 lack this limit, and it keeps its current
                        // value.
                        intUpdateCurrentListMax = Convert.ToInt32(reader.ReadString());
                    }

                    // Textdokument 1: Spara som textdokument i vanligt läge
                    if (settingsVersionNumber >= 18) {
                        // The text-document name, path and date flag are present from version 18.
                        saveFileNameTextDocument = reader.ReadString();
                        saveFilePathTextDocument = reader.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(reader.ReadString());
                    }

                    // Förslag på stad och land vid inmatning av kund
                    if (settingsVersionNumber >= 19) {
                        // The three customer-suggestion flags are present from version 19.
                        customerSuggestCity = Convert.ToBoolean(reader.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(reader.ReadString());
                        customerAddCities = Convert.ToBoolean(reader.ReadString());
                    }
                    else {
                        // Files older than version 19 get fixed defaults instead: city suggestion
                        // on, and both add-city options off.
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }
                    if (settingsVersionNumber >= 20) {
                        customerSuggestCountry = Convert.ToBoolean(reader.ReadString());
                    }
                    else {
                        // Files older than version 20 default country suggestion to on.
                        customerSuggestCountry = true;
                    }


                    // Justering av ogiltiga inställningar
                    if (emailTimeOut < 1 || emailTimeOut > 9999) emailTimeOut = 1;
                    // The wait and maximum are reset to 1 when outside 1 to 9999, just as the
                    // timeout is, so 0 or 10000 becomes 1 and 30 stays 30. These checks also cover
                    // values absent from older files, which still hold whatever they had before
                    // loading.
                    if (emailWait < 1 || emailWait > 9999) emailWait = 1;
                    if (emailMax < 1 || emailMax > 9999) emailMax = 1;

                    // Stäng filen
                    fileStream.Close();

                    // Ändra titelfältets text
                    Text = TitleText;

                    // Success means every expected field was read. Any data after the last field
                    // is not examined.
                    return true;
                } catch (Exception exception) {
                    // Stäng filen
                    try { fileStream.Close(); }
                    catch (Exception) { }

                    // A missing file ends loading at once, with no retry. Any other failure, such
                    // as a locked file, a premature end of data or text that does not parse, waits
                    // timeBetweenSaveLoad milliseconds and starts the next attempt. The close
                    // above has its own try because fileStream is still null when the constructor
                    // throws on the first attempt.
                    if (exception is FileNotFoundException) {
                        return false;
                    }
                    else System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
                finally {
                    // This finally block runs whenever an attempt ends: after a successful return,
                    // after the early false for a missing file, and after a caught failure.
                    ProcessStop();
                }
            }
            // This point is reached only after every attempt has thrown something other than
            // FileNotFoundException. The title captured at entry is restored before returning
            // false.
            Text = TitleText;
            return false;

        }

        /// <summary>
        /// Writes only the version tag and the two language fields to EEset_Simple.bin, replacing
        /// any existing file. It returns true after the first attempt that completes, and false
        /// after maxSaveAttempts failures. Unlike SaveSettings, it does not change the form title.
        /// </summary>
        private bool SaveSimplifiedSettings()
        {
            // Sparar inställningarna
            // Returnerar true om inställningarna sparades

            // Skapa FileStream
            FileStream fileStream = null;

            // Gör flera försök att spara
            for (int saveAttemtp = 0; saveAttemtp < maxSaveAttempts; saveAttemtp++) {
                // FileMode.Create creates the file or truncates an existing one, so every attempt
                // writes to an empty file.
                try {

                    // Skapa fil i FileStream
                    fileStream = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);

                    // Öppna en BinaryWriter mha FileStreamen
                    BinaryWriter writer = new BinaryWriter(fileStream);

                    // Hämta vilken version av filen som används
                    writer.Write("Settings20");

                    // Spara Språk
                    writer.Write(cultureName);
                    // The code page is stored as text, like every other number in these files.
                    // BinaryWriter.Write throws if cultureName is null, and that failure is
                    // handled by the retry logic below.
                    writer.Write(encodingCodePage.ToString());

                    // Stäng Filen
                    fileStream.Close();

                    return true;
                } catch (Exception) {
                    // Stäng filen
                    try { fileStream.Close(); }
                    catch (Exception) { }

                    // A failed attempt waits before the loop retries, giving whatever held the
                    // file time to release it.
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            // After the loop, fileStream is null or refers to the last attempt's stream, which may
            // already be closed. The extra close is guarded in the same way.
            try { fileStream.Close(); }
            catch (Exception) { }
            return false;

        }

        /// <summary>
        /// Writes the complete version-20 layout to EEset.bin, replacing the file. It omits every
        /// section LoadSettings reads only for versions 14 or older: price groups, terms, units,
        /// currencies, VAT, countries, titles, number series, OCR, reminders and discounts. A file
        /// saved here no longer carries those sections. During retries the form title shows a
        /// progress suffix, which is removed on success or after the last failed attempt.
        /// </summary>
        private bool SaveSettings()
        {
            // Sparar inställningarna
            // Returnerar true om inställningarna sparades
            string TitleText = Text;

            // Skapa FileStream
            FileStream fileStream = null;

            // Gör flera försök att spara
            for (int saveAttemtp = 0; saveAttemtp < maxSaveAttempts; saveAttemtp++) {
                // Each attempt recreates the file from empty, so anything a failed attempt wrote
                // is discarded by the next one.
                try {

                    // Skapa fil i FileStream
                    fileStream = new FileStream(binDirectory + "EEset.bin", FileMode.Create);

                    // Öppna en BinaryWriter mha FileStreamen
                    BinaryWriter writer = new BinaryWriter(fileStream);

                    // Hämta vilken version av filen som används
                    writer.Write("Settings20");

                    // Spara Standardpappersstorlekar
                    writer.Write(documentSize.Length.ToString());
                    // The pixel-per-cm value and the sizes are written with ToString in the
                    // current culture, which may use a decimal comma. LoadSettings converts commas
                    // to points before parsing invariantly, so "2,5" and "2.5" both read back as
                    // 2.5.
                    writer.Write(floatPixelPerCm.ToString());
                    // Each size entry is written as width, height and name, and the count written
                    // before the pixel value tells LoadSettings how many entries follow.
                    for (int i = 0; i < documentSize.Length; i++) {
                        writer.Write(documentSize[i].X.ToString());
                        writer.Write(documentSize[i].Y.ToString());
                        writer.Write(documentSize[i].Name);
                    }

                    // Spara DialogRutaHantering
                    writer.Write(boolMessageValidate.ToString());
                    writer.Write(boolMessageDelete.ToString());
                    writer.Write(boolMessageHelp.ToString());

                    // Spara Max sökträffar
                    writer.Write(searchMaxResults.ToString());

                    // Spara filer
                    writer.Write(saveFileAuto.ToString());
                    // The file-saving fields follow in the order LoadSettings reads them: the
                    // format settings, then names, then paths.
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
                    // These document fields and the date flags after them are written
                    // unconditionally. LoadSettings reads them from versions 2 and 3 onward, which
                    // always covers this file's version 20.
                    writer.Write(saveFileNameDocumentCustomer);
                    writer.Write(saveFileNameDocumentAgreement);
                    writer.Write(saveFileNameDocumentCancel);
                    writer.Write(saveFilePathDocumentCustomer);
                    writer.Write(saveFilePathDocumentAgreement);
                    writer.Write(saveFilePathDocumentCancel);
                    // The six print-date flags come first, then the six document-date flags, in
                    // the same document order as the names.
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

                    // Erbjudande
                    writer.Write(saveFileNameOffer);
                    // The offer fields follow the date flags, matching the version-13 read in
                    // LoadSettings.
                    writer.Write(saveFilePathOffer);
                    writer.Write(saveFileOfferPrintDate.ToString());
                    writer.Write(saveFileOfferDocumentDate.ToString());

                    // Spara optimera prestanda
                    writer.Write(boolOptimizePerformance.ToString());

                    // Spara visa Avancerad sökning i nytt fönster
                    writer.Write(boolAdvancedSearchAuto.ToString());

                    // Spara Avancerad Sökning Stänger ner form vid öppning av kund
                    writer.Write(boolAdvancedSearchOpen.ToString());

                    // Spara automatiskt ta bort flaggan Ny
                    writer.Write(boolUnmarkNewAuto.ToString());

                    // Spara automatiskt ta bort flaggan Ny efter ett antal dagar
                    writer.Write(boolUnmarkNewDays.ToString());

                    // Spara antalet dagar innan flaggan Ny tas bort
                    writer.Write(intUnmarkNewDays.ToString());

                    // Spara inkludera alla delsträngar vid sökning på flera ord
                    writer.Write(boolIncludeAllSubstrings.ToString());

                    // Spara antal resultat i en nedrullningsbar lista
                    writer.Write(maxDropDown.ToString());

                    // Spara om ComboBoxkund ska ifyllas
                    writer.Write(fillCustomerComboBoxes.ToString());

                    // Spara hur många kunder som ska visas i historik
                    writer.Write(customerSearchHistory.ToString());

                    // Spara om avtal ska infogas vid byte av kund
                    writer.Write(boolInsertDocumentAgreement.ToString());
                    // The insert flags and their ask flags are written in pairs, agreement before
                    // cancel.
                    writer.Write(boolInsertDocumentAgreementAsk.ToString());
                    writer.Write(boolInsertDocumentCancel.ToString());
                    writer.Write(boolInsertDocumentCancelAsk.ToString());

                    // Spara PDF-inställningar
                    writer.Write(pdfTitle);
                    // Every PDF text field must be non-null, because BinaryWriter.Write throws on
                    // a null string and sends the attempt to the retry path.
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

                    // Ordningen för resultat från sökfunktionerna
                    writer.Write(sqlOrderResults);

                    // Email
                    writer.Write(emailSmptServer);
                    // The port is written back unchanged as text, while the timeout, wait and
                    // maximum are written as numbers converted to text.
                    writer.Write(emailPort);
                    writer.Write(emailTimeOut.ToString());
                    writer.Write(emailPickupDirectoryLocation);
                    writer.Write(emailSpecifiedPickupDirectory.ToString());
                    writer.Write(emailFileName);
                    writer.Write(emailWait.ToString());
                    writer.Write(emailMax.ToString());
                    writer.Write(emailPreventSleepMode.ToString());
                    // The encrypted user name and password are what LoadSettings later passes to
                    // DeCryptString for version 17 and later.
                    writer.Write(EnCryptString(emailUsername));
                    writer.Write(EnCryptString(emailPassword));
                    writer.Write(emailSsl.ToString());

                    // Språk 2
                    writer.Write(cultureName);
                    // The language fields come after the whole email block, because LoadSettings
                    // reads the version-8 fields after the version-16 and version-17 ones.
                    writer.Write(encodingCodePage.ToString());

                    // Max Antal listpost uppdateringar
                    writer.Write(intUpdateCurrentListMax.ToString());

                    // Textdokument 1: Spara som textdokument i vanligt läge
                    writer.Write(saveFileNameTextDocument);
                    // The text-document name, path and date flag come next, matching the
                    // version-18 read.
                    writer.Write(saveFilePathTextDocument);
                    writer.Write(saveFileDateTextDocument.ToString());

                    // Förslag på stad och land vid inmatning av kund
                    writer.Write(customerSuggestCity.ToString());
                    // The three city flags are written together, in the same order as the
                    // version-19 read.
                    writer.Write(customerAddCitiesCapital.ToString());
                    writer.Write(customerAddCities.ToString());
                    // The country flag is the last field in the file, and LoadSettings reads it
                    // only for version 20, the version this method writes.
                    writer.Write(customerSuggestCountry.ToString());

                    // Stäng Filen
                    fileStream.Close();

                    // The title is restored here in case an earlier failed attempt added the
                    // progress suffix.
                    Text = TitleText;
                    return true;

                } catch (Exception) {
                    // Stäng filen
                    try { fileStream.Close(); }
                    catch (Exception) { }

                    // A failed attempt appends a suffix to the title so that saving visibly
                    // continues during the wait. The suffix is built from TitleText, which was
                    // captured before any suffix was added, so repeated failures do not stack it.
                    Text = TitleText + " (Sparar Inställningar...)";
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            // The same guarded close as in SaveSimplifiedSettings covers the last attempt's
            // stream, whether it is null or already closed.
            try { fileStream.Close(); }
            catch (Exception) { }

            // After the final failure the title loses its suffix before false is returned.
            Text = TitleText;
            return false;

        }
    }
}
