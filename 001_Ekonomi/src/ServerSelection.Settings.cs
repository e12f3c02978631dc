/*
 * Reads and writes the program's settings as a sequence of length-prefixed strings in binary files
 * under binDirectory, each file starting with a header string that carries a format number.
 * LoadSettings parses that number and uses it to decide which blocks to read: it skips fields a
 * version lacks and reads legacy lists only from old files. SaveSettings always writes the newest
 * layout, so the field order in the two methods must stay in step. SaveSimplifiedSettings writes a
 * second, smaller file with the same header and only the culture name and code page. All three
 * methods retry after a failure, sleeping timeBetweenSaveLoad between attempts, and report the
 * outcome as a bool.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Security.Cryptography;

namespace Ekonomi
{
    public partial class ServerSelection : Form
    {
        /// <summary>
        /// Reads the settings file and fills the settings fields from it. Returns true on success.
        /// Returns false at once if the file does not exist, and false after maxLoadAttempts failed
        /// attempts for any other error. Fields that a file's version does not hold keep their
        /// current values, except the customer suggestion flags, which get fixed defaults.
        /// </summary>
        private bool LoadSettings()
        {
            // The IP address is fetched before the file is opened, so it is set even when the load
            // later fails or the file turns out to be missing.
            localIpAddress = GetInformationIpAddress();
            // The title is captured so the success path and the exhausted-retry path can put it
            // back; the early return for a missing file leaves the title as it is.
            string strText = Text;
            ProcessStart();
            // The reader and stream are declared outside the loop so the catch block can close the
            // stream opened by the failing attempt. Closing the stream is enough to release the
            // file handle.
            BinaryReader loadReader = default(BinaryReader);
            FileStream loadStream = null;
            // If maxLoadAttempts is zero or negative the loop body never runs, so nothing is read,
            // ProcessStop is never called, and the method returns false.
            for (int i = 0; i < maxLoadAttempts; i++)
            {
                try
                {
                    // Each attempt opens the file anew and reads from its first byte, so a retry
                    // never continues from where a failed attempt stopped. A missing folder throws
                    // DirectoryNotFoundException, which is not a FileNotFoundException, so it is
                    // retried like any other error.
                    loadStream = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    loadReader = new BinaryReader(loadStream);
                    // The header is a length-prefixed string as written by
                    // BinaryWriter.Write(string). An empty or truncated file throws
                    // EndOfStreamException here or at any later read, and that sends the attempt
                    // into the retry path.
                    string strDescription = loadReader.ReadString();
                    short intVersion = 0;
                    // The version is the number after the eight-character prefix of the header.
                    // "Settings9" has length 9 and gives 9; "Settings20" has length 10 and gives
                    // 20. Any other length leaves the version at 0, so only the blocks read by
                    // every version are used.
                    if (strDescription.Length == 9)
                    {
                        // A non-digit here throws FormatException. That error is caught below and
                        // the whole load is retried.
                        intVersion = Convert.ToInt16(strDescription.Substring(8, 1));
                    }
                    else if (strDescription.Length == 10)
                    {
                        // Convert.ToInt16 accepts a leading sign, so a header such as "Settings-1"
                        // gives -1. That value is below every guard and makes the reader expect
                        // all legacy blocks.
                        intVersion = Convert.ToInt16(strDescription.Substring(8, 2));
                    }

                    // Blocks guarded by "version <= 14" hold data that SaveSettings no longer
                    // writes. They must still be read for old files so the following fields line
                    // up. For version 15 and later the reader skips them entirely.
                    if (intVersion <= 14)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch (Exception)
                        {
                        }

                        // Old files hold exactly five price group names with no count in front of
                        // them, so the array size is fixed rather than read from the file.
                        priceGroup = new PriceGroup[5];
                        for (int j = 0; j <= priceGroup.Length - 1; j++)
                        {
                            priceGroup[j] = new PriceGroup();
                            // Only the name is stored for each price group; any other PriceGroup
                            // members keep whatever the constructor gives them.
                            priceGroup[j].Name = loadReader.ReadString();
                        }
                    }

                    // Every value in the file is stored as a string and parsed with Convert. The
                    // pixel density and the sizes take a decimal comma or a decimal point, whichever
                    // culture wrote them.
                    short max2 = Convert.ToInt16(loadReader.ReadString());
                    // For example, a file written under a culture with a decimal comma holds
                    // "37,8". The Replace turns it into "37.8", which the invariant culture parses
                    // as 37.8, so the value loads the same on any machine.
                    floatPixelPerCm = Convert.ToSingle(loadReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                    try
                    {
                        documentSize = null;
                    }
                    catch (Exception)
                    {
                    }

                    // The count comes from the file. Zero gives an empty array. A negative count
                    // makes the array allocation throw, which sends the load into the retry path.
                    documentSize = new DocumentSize[max2];
                    // Every slot is created before any value is read. If a read fails partway, the
                    // later entries stay as fresh default objects until the next attempt rebuilds
                    // the whole array.
                    for (int k = 0; k <= documentSize.Length - 1; k++)
                    {
                        documentSize[k] = new DocumentSize();
                    }

                    // Each entry is read as X, then Y, then Name. This order must match the loop
                    // in SaveSettings.
                    for (int j = 0; j <= max2 - 1; j++)
                    {
                        // The text is parsed as a float and then widened to double, so X and Y
                        // carry only single precision. For example, "29.7" ends up as the float
                        // nearest to 29.7, not the double nearest to it.
                        double data2 = Convert.ToSingle(loadReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[j].X = data2;
                        data2 = Convert.ToSingle(loadReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[j].Y = data2;
                        // The name is stored as text with no parsing, so it may be empty; only X
                        // and Y are clamped below.
                        documentSize[j].Name = loadReader.ReadString();

                        // X and Y are clamped to the range 1 to 99. For example, a stored 150
                        // becomes 99 and a stored 0.5 becomes 1.
                        if (documentSize[j].X > 99)
                        {
                            documentSize[j].X = 99;
                        }
                        if (documentSize[j].X < 1)
                        {
                            documentSize[j].X = 1;
                        }
                        if (documentSize[j].Y > 99)
                        {
                            documentSize[j].Y = 99;
                        }
                        if (documentSize[j].Y < 1)
                        {
                            documentSize[j].Y = 1;
                        }
                    }

                    // Legacy terms, units, VAT, countries and titles are read only from files of
                    // version 14 or older. They follow the document sizes in this fixed order.
                    if (intVersion <= 14)
                    {
                        // The list counts are Int16, so a count above 32767 in the file throws
                        // OverflowException, which is retried like a format error.
                        short max4 = Convert.ToInt16(loadReader.ReadString());

                        try
                        {
                            term = null;
                        }
                        catch (Exception)
                        {
                        }

                        term = new Terms[max4];
                        for (int k = 0; k <= term.Length - 1; k++)
                        {
                            term[k] = new Terms();
                        }

                        for (int j = 0; j <= max4 - 1; j++)
                        {
                            term[j].Name = loadReader.ReadString();
                            // Days is parsed with Convert.ToInt16 under the current culture. A
                            // value outside Int16 range throws and restarts the load.
                            term[j].Days = Convert.ToInt16(loadReader.ReadString());
                        }

                        // This inner check repeats the outer condition and is always true here, so
                        // units are read whenever terms are.
                        if (intVersion <= 14)
                        {
                            short max6 = Convert.ToInt16(loadReader.ReadString());

                            try
                            {
                                unit = null;
                            }
                            catch (Exception)
                            {
                            }

                            unit = new Units[max6];
                            for (int k = 0; k <= unit.Length - 1; k++)
                            {
                                unit[k] = new Units();
                            }

                            for (int j = 0; j <= max6 - 1; j++)
                            {
                                unit[j].Name = loadReader.ReadString();
                                unit[j].Abbreviation = loadReader.ReadString();
                            }
                        }
                    }

                    // Currencies were dropped from the file one version earlier than the other
                    // lists, so this block uses 13 as its limit instead of 14.
                    if (intVersion <= 13)
                    {
                        short max8 = Convert.ToInt16(loadReader.ReadString());

                        try
                        {
                            currency = null;
                        }
                        catch (Exception)
                        {
                        }

                        currency = new Currencies[max8];
                        for (int k = 0; k <= currency.Length - 1; k++)
                        {
                            currency[k] = new Currencies();
                        }

                        for (int j = 0; j <= max8 - 1; j++)
                        {
                            currency[j].International = loadReader.ReadString();
                            currency[j].Name = loadReader.ReadString();
                            currency[j].Abbreviation = loadReader.ReadString();
                            // Booleans are stored as the text that bool.ToString produces.
                            // Convert.ToBoolean accepts "True" or "False" in any letter case and
                            // throws FormatException on anything else, which restarts the load.
                            currency[j].Suffix = Convert.ToBoolean(loadReader.ReadString());
                            currency[j].Decimals = Convert.ToInt16(loadReader.ReadString());
                            // Round, Ignore and Redebit are parsed with the current culture's
                            // decimal separator, without the comma replacement used for the pixel
                            // density and sizes.
                            currency[j].Round = Convert.ToDouble(loadReader.ReadString());
                            currency[j].Divider = Convert.ToBoolean(loadReader.ReadString());
                            currency[j].StringDivider = loadReader.ReadString();
                            currency[j].UseInternational = Convert.ToBoolean(loadReader.ReadString());
                            currency[j].UseAbbreviation = Convert.ToBoolean(loadReader.ReadString());
                            currency[j].Ignore = Convert.ToDouble(loadReader.ReadString());
                            currency[j].Redebit = Convert.ToDouble(loadReader.ReadString());
                            // Within each currency record, the rounding flags exist from version
                            // 10 and the default flag from version 11. Older records simply end
                            // sooner.
                            if (intVersion >= 10)
                            {
                                currency[j].RoundUp = Convert.ToBoolean(loadReader.ReadString());
                                currency[j].RoundDown = Convert.ToBoolean(loadReader.ReadString());
                            }

                            if (intVersion >= 11)
                            {
                                currency[j].Default = Convert.ToBoolean(loadReader.ReadString());
                            }
                        }
                    }

                    if (intVersion <= 14)
                    {
                        short max10 = Convert.ToInt16(loadReader.ReadString());

                        try
                        {
                            vat = null;
                        }
                        catch (Exception)
                        {
                        }

                        vat = new Vats[max10];
                        for (int k = 0; k <= vat.Length - 1; k++)
                        {
                            vat[k] = new Vats();
                        }

                        for (int j = 0; j <= max10 - 1; j++)
                        {
                            vat[j].Name = loadReader.ReadString();
                            // Percentage is parsed under the current culture, like the currency
                            // amounts above.
                            vat[j].Percentage = Convert.ToSingle(loadReader.ReadString());
                        }

                        // As with the unit block, this repeated check is always true inside the
                        // outer one, so countries and then titles are read for every file of
                        // version 14 or older.
                        if (intVersion <= 14)
                        {
                            short max12 = Convert.ToInt16(loadReader.ReadString());

                            try
                            {
                                country = null;
                            }
                            catch (Exception)
                            {
                            }

                            country = new Countries[max12];
                            for (int k = 0; k <= country.Length - 1; k++)
                            {
                                country[k] = new Countries();
                            }

                            for (int j = 0; j <= max12 - 1; j++)
                            {
                                country[j].Name = loadReader.ReadString();
                                country[j].Currency = loadReader.ReadString();
                            }

                            if (intVersion <= 14)
                            {
                                short max14 = Convert.ToInt16(loadReader.ReadString());

                                try
                                {
                                    title = null;
                                }
                                catch (Exception)
                                {
                                }

                                title = new Titles[max14];
                                for (int k = 0; k <= title.Length - 1; k++)
                                {
                                    title[k] = new Titles();
                                }

                                for (int j = 0; j <= max14 - 1; j++)
                                {
                                    title[j].Name = loadReader.ReadString();
                                }
                            }
                        }
                    }

                    // From here on, the read order must match the write order in SaveSettings
                    // exactly. Any field added to the writer needs a higher header number and a
                    // matching version guard here.
                    boolMessageValidate = Convert.ToBoolean(loadReader.ReadString());
                    // Together with the line above, these four values are the first fields after
                    // the document sizes in a file of version 15 or later, because the legacy
                    // blocks between them are skipped.
                    boolMessageDelete = Convert.ToBoolean(loadReader.ReadString());
                    boolMessageHelp = Convert.ToBoolean(loadReader.ReadString());
                    searchMaxResults = Convert.ToInt16(loadReader.ReadString());
                    // Numbering, OCR, reminder and discount settings are stored only in files of
                    // version 14 or older.
                    if (intVersion <= 14)
                    {
                        // Each numbering start and step in this block is Int32. The OCR orders and
                        // limits further down are Int16, and a value beyond that range throws
                        // OverflowException and sends the load into a retry.
                        minimumOrderNumber = Convert.ToInt32(loadReader.ReadString());
                        separateOrderNumber = Convert.ToBoolean(loadReader.ReadString());
                        increamentOrderNumber = Convert.ToInt32(loadReader.ReadString());
                        minimumTicketNumber = Convert.ToInt32(loadReader.ReadString());
                        increamentTicketNumber = Convert.ToInt32(loadReader.ReadString());
                        minimumAgreementNumber = Convert.ToInt32(loadReader.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(loadReader.ReadString());
                        minimumCustomerNumber = Convert.ToInt32(loadReader.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(loadReader.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(loadReader.ReadString());
                        minimumBillNumber = Convert.ToInt32(loadReader.ReadString());
                        increamentBillNumber = Convert.ToInt32(loadReader.ReadString());
                        minimumCreditBillNumber = Convert.ToInt32(loadReader.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(loadReader.ReadString());
                        minimumFeeNumber = Convert.ToInt32(loadReader.ReadString());
                        increamentFeeNumber = Convert.ToInt32(loadReader.ReadString());
                        ocrUse = Convert.ToBoolean(loadReader.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(loadReader.ReadString());
                        ocrBillNumber = Convert.ToBoolean(loadReader.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(loadReader.ReadString());
                        ocrCustomerNumberOrder = Convert.ToInt16(loadReader.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(loadReader.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(loadReader.ReadString());
                        maximumOcrNumber = Convert.ToInt16(loadReader.ReadString());
                        minimumOcrNumber = Convert.ToInt16(loadReader.ReadString());
                        // fillOcrNumber is kept as raw text and is not parsed.
                        fillOcrNumber = loadReader.ReadString();
                        maxBillRemind = Convert.ToInt16(loadReader.ReadString());
                        feeBillRemind = Convert.ToInt16(loadReader.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(loadReader.ReadString());
                        boolRebillRees = Convert.ToBoolean(loadReader.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(loadReader.ReadString());
                        strUpdateFeeDescription = loadReader.ReadString();

                        // The discount count comes after the fee description. Each discount entry
                        // holds a single percentage, parsed under the current culture.
                        short max16 = Convert.ToInt16(loadReader.ReadString());

                        try
                        {
                            standardDiscount = null;
                        }
                        catch (Exception)
                        {
                        }

                        standardDiscount = new StandardDiscounts[max16];
                        for (int k = 0; k <= standardDiscount.Length - 1; k++)
                        {
                            standardDiscount[k] = new StandardDiscounts();
                        }

                        for (int j = 0; j <= max16 - 1; j++)
                        {
                            standardDiscount[j].Percent = Convert.ToSingle(loadReader.ReadString());
                        }
                    }
                    // The saved-file settings come next. The fields for later versions are
                    // appended in the order they were introduced.
                    saveFileAuto = Convert.ToBoolean(loadReader.ReadString());
                    // Together with saveFileAuto above, these eleven fields are read for every
                    // version, so they must keep this position in the writer.
                    saveFileResolution = Convert.ToInt16(loadReader.ReadString());
                    saveFileBit = Convert.ToInt16(loadReader.ReadString());
                    saveFileFormat = loadReader.ReadString();
                    saveFileTransparent = Convert.ToBoolean(loadReader.ReadString());
                    saveFileNameBill = loadReader.ReadString();
                    saveFileNameBillRemind = loadReader.ReadString();
                    saveFileNameCreditBill = loadReader.ReadString();
                    saveFilePathBill = loadReader.ReadString();
                    saveFilePathBillRemind = loadReader.ReadString();
                    saveFilePathCreditBill = loadReader.ReadString();
                    if (intVersion >= 2)
                    {
                        // Version 2 added names and paths for the customer, agreement and cancel
                        // documents. For a version 1 file these six fields keep the values they
                        // had before the load.
                        saveFileNameDocumentCustomer = loadReader.ReadString();
                        saveFileNameDocumentAgreement = loadReader.ReadString();
                        saveFileNameDocumentCancel = loadReader.ReadString();
                        saveFilePathDocumentCustomer = loadReader.ReadString();
                        saveFilePathDocumentAgreement = loadReader.ReadString();
                        saveFilePathDocumentCancel = loadReader.ReadString();
                    }
                    if (intVersion >= 3)
                    {
                        // There are twelve date flags: a print-date flag for each of the six
                        // document kinds, then a document-date flag for each, with the kinds in
                        // the same order in both groups.
                        saveFileBillPrintDate = Convert.ToBoolean(loadReader.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(loadReader.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(loadReader.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(loadReader.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(loadReader.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(loadReader.ReadString());
                        saveFileBillDocumentDate = Convert.ToBoolean(loadReader.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(loadReader.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(loadReader.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(loadReader.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(loadReader.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(loadReader.ReadString());
                    }
                    if (intVersion >= 13)
                    {
                        // Version 13 added the offer document, stored like the others as name,
                        // path, print-date flag and then document-date flag.
                        saveFileNameOffer = loadReader.ReadString();
                        saveFilePathOffer = loadReader.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(loadReader.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(loadReader.ReadString());
                    }

                    // These six search and display fields are read for every version and need no
                    // guard.
                    boolOptimizePerformance = Convert.ToBoolean(loadReader.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(loadReader.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(loadReader.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(loadReader.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(loadReader.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(loadReader.ReadString());
                    // The include-all-substrings flag sits between the unmark-new settings and
                    // maxDropDown, both here and in the writer.
                    if (intVersion >= 4)
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(loadReader.ReadString());
                    }

                    // maxDropDown, the combo box flag and the search history length are read for
                    // every version.
                    maxDropDown = Convert.ToInt16(loadReader.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(loadReader.ReadString());
                    customerSearchHistory = Convert.ToInt16(loadReader.ReadString());
                    if (intVersion >= 3)
                    {
                        // This version 3 block sits after the drop-down settings even though the
                        // version 3 date flags come much earlier. Each block's place is fixed by
                        // the writer's order, not by its version number.
                        boolInsertDocumentAgreement = Convert.ToBoolean(loadReader.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(loadReader.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(loadReader.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(loadReader.ReadString());
                    }
                    if (intVersion >= 4)
                    {
                        // Version 4 holds PDF metadata, six security flags, two passwords, the
                        // 40-bit flag and eight permission flags. The passwords are read with a
                        // plain ReadString because the writer stores them without EnCryptString.
                        pdfTitle = loadReader.ReadString();
                        pdfAuthor = loadReader.ReadString();
                        pdfSubject = loadReader.ReadString();
                        pdfKeywords = loadReader.ReadString();
                        pdfSecurityBill = Convert.ToBoolean(loadReader.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(loadReader.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(loadReader.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(loadReader.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(loadReader.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(loadReader.ReadString());
                        pdfUserPassword = loadReader.ReadString();
                        pdfOwnerPassword = loadReader.ReadString();
                        pdfEncrypted40Bit = Convert.ToBoolean(loadReader.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(loadReader.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(loadReader.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(loadReader.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(loadReader.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(loadReader.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(loadReader.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(loadReader.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(loadReader.ReadString());
                    }
                    // Only "ASC", "DESC" or an empty string are kept for the result order.
                    // Anything else is reset to an empty string.
                    if (intVersion >= 6)
                    {
                        // The comparisons are case-sensitive, so "asc" in lower case matches none
                        // of the three values and becomes an empty string.
                        string strOrderResults = loadReader.ReadString();
                        sqlOrderResults = strOrderResults;
                        if ((strOrderResults != "ASC") && (sqlOrderResults != "DESC") && (sqlOrderResults != ""))
                        {
                            sqlOrderResults = "";
                        }
                    }
                    if (intVersion >= 7)
                    {
                        // Version 7 e-mail settings. The server, port, pickup directory and file
                        // name are kept as text; only the timeout and the directory flag are
                        // parsed.
                        emailSmptServer = loadReader.ReadString();
                        emailPort = loadReader.ReadString();
                        emailTimeOut = Convert.ToInt16(loadReader.ReadString());
                        emailPickupDirectoryLocation = loadReader.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(loadReader.ReadString());
                        emailFileName = loadReader.ReadString();
                    }
                    if (intVersion >= 9)
                    {
                        // These two Int16 values are range-checked at the end of the load,
                        // together with emailTimeOut.
                        emailWait = Convert.ToInt16(loadReader.ReadString());
                        emailMax = Convert.ToInt16(loadReader.ReadString());
                    }
                    // Within the e-mail settings, the versions are not in numeric order (16, 17,
                    // then 8 and 12 below). This follows the field order of the writer, not the
                    // version numbers.
                    if (intVersion >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(loadReader.ReadString());
                    }
                    if (intVersion >= 17)
                    {
                        // The user name and password are stored encrypted from version 17. They
                        // pass through DeCryptString here and EnCryptString in SaveSettings.
                        emailUsername = DeCryptString(loadReader.ReadString());
                        emailPassword = DeCryptString(loadReader.ReadString());
                        emailSsl = Convert.ToBoolean(loadReader.ReadString());
                    }
                    if (intVersion >= 8)
                    {
                        // The culture name and code page are also the only contents that
                        // SaveSimplifiedSettings writes after its header.
                        cultureName = loadReader.ReadString();
                        encodingCodePage = Convert.ToInt32(loadReader.ReadString());
                    }
                    if (intVersion >= 12)
                    {
                        // Read as Int32 to match the int that SaveSettings writes.
                        intUpdateCurrentListMax = Convert.ToInt32(loadReader.ReadString());
                    }
                    if (intVersion >= 18)
                    {
                        // Version 18 text document settings follow the same name, path and
                        // date-flag pattern as the other document kinds.
                        saveFileNameTextDocument = loadReader.ReadString();
                        saveFilePathTextDocument = loadReader.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(loadReader.ReadString());
                    }
                    // Files older than version 19 carry no city suggestion flags. City suggestion
                    // is turned on and both add-city options are turned off.
                    if (intVersion >= 19)
                    {
                        customerSuggestCity = Convert.ToBoolean(loadReader.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(loadReader.ReadString());
                        customerAddCities = Convert.ToBoolean(loadReader.ReadString());
                    }
                    else
                    {
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }
                    // Files older than version 20 carry no country flag, so country suggestion
                    // defaults to on.
                    if (intVersion >= 20)
                    {
                        customerSuggestCountry = Convert.ToBoolean(loadReader.ReadString());
                    }
                    else
                    {
                        customerSuggestCountry = true;
                    }
                    // The e-mail timeout, wait and max values are kept within 1 to 9999. Anything
                    // outside, including values carried over when the file is older than version 7
                    // or 9, becomes 1.
                    if ((emailTimeOut < 1) || (emailTimeOut > 9999))
                    {
                        // For example, a stored timeout of 0 or of 10000 becomes 1, while 9999 is
                        // kept as it is.
                        emailTimeOut = 1;
                    }
                    if ((emailWait < 1) || (emailWait > 9999))
                    {
                        emailWait = 1;
                    }
                    if ((emailMax < 1) || (emailMax > 9999))
                    {
                        emailMax = 1;
                    }
                    // The stream is closed before the return so the file is released on the
                    // success path. The finally block still runs after the return.
                    loadStream.Close();
                    // Restores the window title captured before loading, for the case where it was
                    // changed during the load.
                    Text = strText;
                    return true;
                }
                catch (Exception error)
                {
                    try
                    {
                        // loadStream is still null if the first attempt failed in the FileStream
                        // constructor; the NullReferenceException from Close is swallowed here. On
                        // later attempts it may refer to an earlier attempt's stream, and closing
                        // that again raises no error.
                        loadStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // A missing file is not retried and returns false straight away. Every other
                    // error waits timeBetweenSaveLoad and then starts over from the beginning of
                    // the file.
                    if (error is FileNotFoundException)
                    {
                        return false;
                    }
                    // Thread.Sleep takes milliseconds, so timeBetweenSaveLoad is cast to int and
                    // used as the pause before the next attempt.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
                finally
                {
                    // This runs after every attempt, including the successful return.
                    // ProcessStart, by contrast, is called only once, before the loop.
                    ProcessStop();
                }
            }
            // This is reached only when every attempt failed with an error other than a missing
            // file. Fields assigned before the last error keep those values, so the caller sees a
            // mix of loaded and earlier settings.
            Text = strText;
            return false;
        }

        /// <summary>
        /// Writes a small file holding only the header, the culture name and the code page, using
        /// the same string encoding as the full settings file. Returns false after maxSaveAttempts
        /// failures.
        /// </summary>
        private bool SaveSimplifiedSettings()
        {
            // Declared outside the loop so the catch block and the final close can reach the
            // stream of the last attempt.
            FileStream saveStream = null;
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    // FileMode.Create creates the file or truncates an existing one, so each
                    // attempt starts from an empty file instead of adding to what a failed attempt
                    // wrote.
                    saveStream = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter saveWriter = new BinaryWriter(saveStream);
                    // The header uses the same "Settings" prefix and version number as the full
                    // file, so the same version parsing applies.
                    saveWriter.Write("Settings20");
                    // BinaryWriter.Write(string) throws ArgumentNullException for a null
                    // cultureName. The error is caught, and the attempt is retried after the
                    // pause.
                    saveWriter.Write(cultureName);
                    int intCodePage = encodingCodePage;
                    // The code page is written as decimal text, like every number in the settings
                    // files, not as a binary integer.
                    saveWriter.Write(intCodePage.ToString());
                    // Closing the FileStream flushes the written bytes and releases the file
                    // before success is reported.
                    saveStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        saveStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // Each failed attempt closes its stream first, so the next attempt can open
                    // the same file again.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            try
            {
                // This extra close runs after every attempt has failed. If maxSaveAttempts is
                // zero, saveStream is still null, and the exception from Close is swallowed.
                saveStream.Close();
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Writes the full settings in the version 20 layout. FileMode.Create replaces any existing
        /// file. The legacy lists and the numbering and OCR blocks are not written, so LoadSettings
        /// skips them for this version. Returns false after maxSaveAttempts failures.
        /// </summary>
        private bool SaveSettings()
        {
            // The writer always emits the version 20 layout, whatever version the settings were
            // loaded from.
            BinaryWriter saveWriter = default(BinaryWriter);
            string strText = Text;
            FileStream saveStream = null;
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    // This is the same file name that LoadSettings opens, so a successful save
                    // replaces the file the next load reads.
                    saveStream = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    saveWriter = new BinaryWriter(saveStream);
                    // This header fixes the version that LoadSettings derives from the file. It
                    // must be raised together with any change to the field order below.
                    saveWriter.Write("Settings20");
                    // The document-size count is written before the pixels-per-centimetre value,
                    // and LoadSettings reads them in that same order.
                    int max = documentSize.Length;
                    saveWriter.Write(max.ToString());
                    float floatWrite = floatPixelPerCm;
                    // Numbers are written with ToString under the current culture, which is the
                    // same form that Convert reads back in LoadSettings.
                    saveWriter.Write(floatWrite.ToString());
                    // Each entry is written as X, Y, then Name, the order LoadSettings reads back.
                    // Values outside 1 to 99 are written as they are and clamped only on load.
                    for (int j = 0; j <= documentSize.Length - 1; j++)
                    {
                        double doubleWrite = documentSize[j].X;
                        saveWriter.Write(doubleWrite.ToString());
                        doubleWrite = documentSize[j].Y;
                        saveWriter.Write(doubleWrite.ToString());
                        saveWriter.Write(documentSize[j].Name);
                    }

                    // In the version 20 layout the message flags follow the sizes directly,
                    // because the legacy lists that LoadSettings reads for version 14 and older
                    // are not written.
                    bool boolWrite = boolMessageValidate;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = boolMessageDelete;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = boolMessageHelp;
                    saveWriter.Write(boolWrite.ToString());
                    short intWrite = searchMaxResults;
                    saveWriter.Write(intWrite.ToString());
                    // Start of the saved-file block, matching the eleven fields that LoadSettings
                    // reads for every version.
                    boolWrite = saveFileAuto;
                    saveWriter.Write(boolWrite.ToString());
                    intWrite = saveFileResolution;
                    saveWriter.Write(intWrite.ToString());
                    intWrite = saveFileBit;
                    saveWriter.Write(intWrite.ToString());
                    saveWriter.Write(saveFileFormat);
                    boolWrite = saveFileTransparent;
                    saveWriter.Write(boolWrite.ToString());
                    saveWriter.Write(saveFileNameBill);
                    saveWriter.Write(saveFileNameBillRemind);
                    saveWriter.Write(saveFileNameCreditBill);
                    saveWriter.Write(saveFilePathBill);
                    saveWriter.Write(saveFilePathBillRemind);
                    saveWriter.Write(saveFilePathCreditBill);
                    // Version 2 document names and then their paths, in the same kind order
                    // LoadSettings expects.
                    saveWriter.Write(saveFileNameDocumentCustomer);
                    saveWriter.Write(saveFileNameDocumentAgreement);
                    saveWriter.Write(saveFileNameDocumentCancel);
                    saveWriter.Write(saveFilePathDocumentCustomer);
                    saveWriter.Write(saveFilePathDocumentAgreement);
                    saveWriter.Write(saveFilePathDocumentCancel);
                    // The twelve version 3 date flags: print-date flags first, then document-date
                    // flags.
                    boolWrite = saveFileBillPrintDate;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = saveFileBillRemindPrintDate;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = saveFileCreditBillPrintDate;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = saveFileDocumentCustomerPrintDate;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = saveFileDocumentAgreementPrintDate;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = saveFileDocumentCancelPrintDate;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = saveFileBillDocumentDate;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = saveFileBillRemindDocumentDate;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = saveFileCreditBillDocumentDate;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = saveFileDocumentCustomerDocumentDate;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = saveFileDocumentAgreementDocumentDate;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = saveFileDocumentCancelDocumentDate;
                    saveWriter.Write(boolWrite.ToString());
                    // Version 13 offer fields: name, path, print-date flag and document-date flag.
                    saveWriter.Write(saveFileNameOffer);
                    saveWriter.Write(saveFilePathOffer);
                    boolWrite = saveFileOfferPrintDate;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = saveFileOfferDocumentDate;
                    saveWriter.Write(boolWrite.ToString());
                    // These fields are read for every version. The version 4 substring flag
                    // follows intUnmarkNewDays and comes before maxDropDown.
                    boolWrite = boolOptimizePerformance;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = boolAdvancedSearchAuto;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = boolAdvancedSearchOpen;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = boolUnmarkNewAuto;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = boolUnmarkNewDays;
                    saveWriter.Write(boolWrite.ToString());
                    intWrite = intUnmarkNewDays;
                    saveWriter.Write(intWrite.ToString());
                    boolWrite = boolIncludeAllSubstrings;
                    saveWriter.Write(boolWrite.ToString());
                    intWrite = maxDropDown;
                    saveWriter.Write(intWrite.ToString());
                    boolWrite = fillCustomerComboBoxes;
                    saveWriter.Write(boolWrite.ToString());
                    // customerSearchHistory is written as an Int16, matching the Convert.ToInt16
                    // call in LoadSettings.
                    Int16 int16Write = (Int16)customerSearchHistory;
                    saveWriter.Write(int16Write.ToString());
                    // Version 3 insert flags, placed after the customer search history as in
                    // LoadSettings.
                    boolWrite = boolInsertDocumentAgreement;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = boolInsertDocumentAgreementAsk;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = boolInsertDocumentCancel;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = boolInsertDocumentCancelAsk;
                    saveWriter.Write(boolWrite.ToString());
                    // Version 4 PDF block: four metadata strings, six security flags, two
                    // passwords, the 40-bit flag and eight permission flags, matching the reader
                    // field for field.
                    saveWriter.Write(pdfTitle);
                    saveWriter.Write(pdfAuthor);
                    saveWriter.Write(pdfSubject);
                    saveWriter.Write(pdfKeywords);
                    boolWrite = pdfSecurityBill;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = pdfSecurityBillRemind;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = pdfSecurityCreditBill;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = pdfSecurityDocumentAgreement;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = pdfSecurityDocumentCustomer;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = pdfSecurityDocumentCancel;
                    saveWriter.Write(boolWrite.ToString());
                    saveWriter.Write(pdfUserPassword);
                    saveWriter.Write(pdfOwnerPassword);
                    boolWrite = pdfEncrypted40Bit;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = pdfPermitAccessibilityExtractContent;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = pdfPermitAnnotations;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = pdfPermitAssembleDocument;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = pdfPermitExtractContent;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = pdfPermitFormsFill;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = pdfPermitFullQualityPrint;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = pdfPermitModifyDocument;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = pdfPermitPrint;
                    saveWriter.Write(boolWrite.ToString());
                    // From here the order follows the version blocks of LoadSettings: 6, 7, 9, 16,
                    // 17, 8, 12, 18, 19 and then 20.
                    saveWriter.Write(sqlOrderResults);
                    // Version 7 e-mail block: server and port as text, the timeout as a short,
                    // then the pickup directory, its flag and the file name.
                    saveWriter.Write(emailSmptServer);
                    saveWriter.Write(emailPort);
                    intWrite = emailTimeOut;
                    saveWriter.Write(intWrite.ToString());
                    saveWriter.Write(emailPickupDirectoryLocation);
                    boolWrite = emailSpecifiedPickupDirectory;
                    saveWriter.Write(boolWrite.ToString());
                    saveWriter.Write(emailFileName);
                    // Version 9 wait and max values. They are written unclamped; LoadSettings
                    // turns any value outside 1 to 9999 into 1.
                    intWrite = emailWait;
                    saveWriter.Write(intWrite.ToString());
                    intWrite = emailMax;
                    saveWriter.Write(intWrite.ToString());
                    // Version 16 sleep-mode flag, which comes before the version 17 credentials.
                    boolWrite = emailPreventSleepMode;
                    saveWriter.Write(boolWrite.ToString());
                    // The credentials are encrypted before writing. LoadSettings reverses this
                    // only for files of version 17 and later.
                    saveWriter.Write(EnCryptString(emailUsername));
                    saveWriter.Write(EnCryptString(emailPassword));
                    // The SSL flag closes the version 17 block, after the two encrypted strings.
                    boolWrite = emailSsl;
                    saveWriter.Write(boolWrite.ToString());
                    // The version 8 culture name and code page come next, then the version 12 list
                    // limit, each written as text.
                    saveWriter.Write(cultureName);
                    int intWrite2 = encodingCodePage;
                    saveWriter.Write(intWrite2.ToString());
                    intWrite2 = intUpdateCurrentListMax;
                    saveWriter.Write(intWrite2.ToString());
                    // Version 18 text document name, path and date flag.
                    saveWriter.Write(saveFileNameTextDocument);
                    saveWriter.Write(saveFilePathTextDocument);
                    boolWrite = saveFileDateTextDocument;
                    saveWriter.Write(boolWrite.ToString());
                    // Version 19 city flags, then the version 20 country flag, which is the last
                    // field in the file.
                    boolWrite = customerSuggestCity;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = customerAddCitiesCapital;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = customerAddCities;
                    saveWriter.Write(boolWrite.ToString());
                    boolWrite = customerSuggestCountry;
                    saveWriter.Write(boolWrite.ToString());
                    // Closing the stream flushes the buffered data before true is returned.
                    saveStream.Close();
                    Text = strText;
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        saveStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // While retrying, a status suffix is added to the window title. It is removed
                    // again on success or after the last attempt.
                    Text = strText + " (Sparar Inställningar...)";
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            try
            {
                // After the last failure the stream is closed once more. A null stream from a zero
                // attempt count is swallowed by the catch.
                saveStream.Close();
            }
            catch (Exception)
            {
            }
            Text = strText;
            return false;
        }
    }
}
