/*
 * Saves the form's application settings to a binary file in binDirectory and loads them back, and
 * writes a smaller second file holding only the culture name and code page. Every value is written
 * through BinaryWriter as a length-prefixed string, so numbers and booleans are stored as their
 * text forms and must be converted back when read. LoadSettings reads a version tag first and uses
 * its number to decide which field groups the file contains, so a file written by SaveSettings,
 * tagged 20, goes through the newer groups only. Loading and saving each retry a limited number of
 * times with a pause between attempts, report success as a bool, and put the form caption back to
 * the text it had at the start.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CustomerTemplate : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fills the settings fields from EEset.bin and returns true once a whole read succeeds. At
        /// version 20 the read order here must match the write order in SaveSettings field for
        /// field, because a field added to one method and not the other shifts every later read
        /// onto the wrong string. Returns false at once when the file does not exist, and also
        /// after maxLoadAttempts failed reads of any other kind.
        /// </summary>
        private bool LoadSettings()
        {
            // Assigned once, before the retry loop, so this value is set even when every read
            // attempt fails.
            localIpAddress = GetInformationIpAddress();
            // The caption is restored after a successful read and after all attempts fail; the
            // early return for a missing file does not reach either restore.
            string lblText = Text;
            // Called once before the loop, while ProcessStop runs in the finally block after each
            // attempt, including the attempt that returns.
            ProcessStart();
            // Declared outside the loop so the catch block can close it; it stays null if the
            // first FileStream constructor throws.
            FileStream mcFile = null;
            for (int u = 0; u < maxLoadAttempts; u++)
            {
                try
                {
                    // FileMode.Open makes a missing file raise FileNotFoundException, which the
                    // catch treats as final instead of retrying.
                    mcFile = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader mcFrom = new BinaryReader(mcFile);
                    // The tag's length decides how many digits after index 8 form the version
                    // number. SaveSettings writes "Settings20", ten characters, so Substring(8, 2)
                    // gives "20" and x becomes 20, while a nine-character tag such as "Settings7"
                    // uses only index 8 and gives 7. A tag of any other length leaves x at 0, so
                    // every group guarded by x <= 13 or x <= 14 is read and none guarded by x >=
                    // 2. Non-digit characters make ToInt16 throw, which leads to a retry.
                    string version = mcFrom.ReadString();

                    short x = 0;
                    if (version.Length == 9)
                    {
                        // Numbers and booleans in this file are stored as text, and Convert parses
                        // them with the current culture. The pixel density and document sizes are
                        // parsed accepting either a decimal comma or a decimal point.
                        x = Convert.ToInt16(version.Substring(8, 1));
                    }
                    else if (version.Length == 10)
                    {
                        x = Convert.ToInt16(version.Substring(8, 2));
                    }
                    // Groups guarded by x <= 14 or x <= 13 exist only in older files. A version 20
                    // file skips them, so these arrays keep whatever they held before the call.
                    if (x <= 14)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch
                        {
                        }
                        // Always exactly five price group names; the file stores no count for
                        // them.
                        priceGroup = new PriceGroup[5];
                        for (int i = 0; i < priceGroup.Length; i++)
                        {
                            priceGroup[i] = new PriceGroup();
                            priceGroup[i].Name = mcFrom.ReadString();
                        }
                    }

                    // In the file the document size count comes before the pixel density, and the
                    // sizes follow both, matching the write order in SaveSettings. A negative
                    // count makes the array allocation below throw OverflowException, which is
                    // handled like any other read error, with a retry.
                    short xx = Convert.ToInt16(mcFrom.ReadString());
                    floatPixelPerCm = ParseStoredSingle(mcFrom.ReadString());
                    try
                    {
                        documentSize = null;
                    }
                    catch
                    {
                    }
                    documentSize = new DocumentSize[xx];
                    for (int i = 0; i < xx; i++)
                    {
                        documentSize[i] = new DocumentSize();
                    }
                    for (int i = 0; i < xx; i++)
                    {
                        documentSize[i].X = ParseStoredSingle(mcFrom.ReadString());
                        documentSize[i].Y = ParseStoredSingle(mcFrom.ReadString());
                        documentSize[i].Name = mcFrom.ReadString();
                        // Each dimension is clamped to the range 1 to 99 after parsing: a stored
                        // width of 150 becomes 99 and 0.5 becomes 1. The clamped values are what
                        // SaveSettings writes back later.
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
                    if (x <= 14)
                    {
                        // Payment terms come first and units are nested inside the same block, so
                        // units are read only together with terms. The inner x <= 14 test repeats
                        // the outer condition and always holds here.
                        short termLength = Convert.ToInt16(mcFrom.ReadString());
                        try
                        {
                            term = null;
                        }
                        catch
                        {
                        }
                        term = new Terms[termLength];
                        for (int i = 0; i < term.Length; i++)
                        {
                            term[i] = new Terms();
                        }
                        for (int i = 0; i < termLength; i++)
                        {
                            term[i].Name = mcFrom.ReadString();
                            term[i].Days = Convert.ToInt16(mcFrom.ReadString());
                        }
                        if (x <= 14)
                        {
                            short unitLength = Convert.ToInt16(mcFrom.ReadString());
                            try
                            {
                                unit = null;
                            }
                            catch
                            {
                            }
                            unit = new Units[unitLength];
                            for (int i = 0; i < unit.Length; i++)
                            {
                                unit[i] = new Units();
                            }
                            for (int i = 0; i < unitLength; i++)
                            {
                                unit[i].Name = mcFrom.ReadString();
                                unit[i].Abbreviation = mcFrom.ReadString();
                            }
                        }
                    }

                    // Currencies exist only up to version 13, one version earlier than the other
                    // legacy groups, so a version 14 file has no currency section between units
                    // and VAT rates.
                    if (x <= 13)
                    {
                        short currencyLength = Convert.ToInt16(mcFrom.ReadString());
                        try
                        {
                            currency = null;
                        }
                        catch
                        {
                        }
                        currency = new Currencies[currencyLength];
                        for (int i = 0; i < currency.Length; i++)
                        {
                            currency[i] = new Currencies();
                        }
                        for (int i = 0; i < currencyLength; i++)
                        {
                            currency[i].International = mcFrom.ReadString();
                            currency[i].Name = mcFrom.ReadString();
                            currency[i].Abbreviation = mcFrom.ReadString();
                            currency[i].Suffix = Convert.ToBoolean(mcFrom.ReadString());
                            currency[i].Decimals = Convert.ToInt16(mcFrom.ReadString());
                            currency[i].Round = Convert.ToDouble(mcFrom.ReadString());
                            currency[i].Divider = Convert.ToBoolean(mcFrom.ReadString());
                            currency[i].StringDivider = mcFrom.ReadString();
                            currency[i].UseInternational = Convert.ToBoolean(mcFrom.ReadString());
                            currency[i].UseAbbreviation = Convert.ToBoolean(mcFrom.ReadString());
                            currency[i].Ignore = Convert.ToDouble(mcFrom.ReadString());
                            currency[i].Redebit = Convert.ToDouble(mcFrom.ReadString());
                            // The currency record grows with the version. It is 12 strings below
                            // version 10, 14 at version 10 with RoundUp and RoundDown, and 15 from
                            // version 11 to 13 with Default. In older files the missing members
                            // keep the values a new Currencies object starts with.
                            if (x >= 10)
                            {
                                currency[i].RoundUp = Convert.ToBoolean(mcFrom.ReadString());
                                currency[i].RoundDown = Convert.ToBoolean(mcFrom.ReadString());
                            }
                            if (x >= 11)
                            {
                                currency[i].Default = Convert.ToBoolean(mcFrom.ReadString());
                            }
                        }
                    }

                    if (x <= 14)
                    {
                        // VAT rates, countries and titles are read as a chain in this order. The
                        // nested x <= 14 tests repeat the outer condition and always hold here.
                        short vatLength = Convert.ToInt16(mcFrom.ReadString());
                        try
                        {
                            vat = null;
                        }
                        catch
                        {
                        }
                        vat = new Vats[vatLength];
                        for (int i = 0; i < vat.Length; i++)
                        {
                            vat[i] = new Vats();
                        }
                        for (int i = 0; i < vatLength; i++)
                        {
                            vat[i].Name = mcFrom.ReadString();
                            vat[i].Percentage = Convert.ToSingle(mcFrom.ReadString());
                        }
                        if (x <= 14)
                        {
                            short countryLength = Convert.ToInt16(mcFrom.ReadString());
                            try
                            {
                                country = null;
                            }
                            catch
                            {
                            }
                            country = new Countries[countryLength];
                            for (int i = 0; i < country.Length; i++)
                            {
                                country[i] = new Countries();
                            }
                            for (int i = 0; i < countryLength; i++)
                            {
                                country[i].Name = mcFrom.ReadString();
                                country[i].Currency = mcFrom.ReadString();
                            }
                            if (x <= 14)
                            {
                                short titleLength = Convert.ToInt16(mcFrom.ReadString());
                                try
                                {
                                    title = null;
                                }
                                catch
                                {
                                }
                                title = new Titles[titleLength];
                                for (int i = 0; i < title.Length; i++)
                                {
                                    title[i] = new Titles();
                                }
                                for (int i = 0; i < titleLength; i++)
                                {
                                    title[i].Name = mcFrom.ReadString();
                                }
                            }
                        }
                    }
                    // These four values are present in every version and sit between the legacy
                    // lookup lists and the legacy numbering block.
                    boolMessageValidate = Convert.ToBoolean(mcFrom.ReadString());
                    boolMessageDelete = Convert.ToBoolean(mcFrom.ReadString());
                    boolMessageHelp = Convert.ToBoolean(mcFrom.ReadString());
                    searchMaxResults = Convert.ToInt16(mcFrom.ReadString());
                    if (x <= 14)
                    {
                        // Number series, OCR settings, reminder fees and standard discounts exist
                        // only up to version 14. In a version 20 file the next string after
                        // searchMaxResults is saveFileAuto.
                        minimumOrderNumber = Convert.ToInt32(mcFrom.ReadString());
                        separateOrderNumber = Convert.ToBoolean(mcFrom.ReadString());
                        increamentOrderNumber = Convert.ToInt32(mcFrom.ReadString());
                        minimumTicketNumber = Convert.ToInt32(mcFrom.ReadString());
                        increamentTicketNumber = Convert.ToInt32(mcFrom.ReadString());
                        minimumAgreementNumber = Convert.ToInt32(mcFrom.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(mcFrom.ReadString());
                        minimumCustomerNumber = Convert.ToInt32(mcFrom.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(mcFrom.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(mcFrom.ReadString());
                        minimumBillNumber = Convert.ToInt32(mcFrom.ReadString());
                        increamentBillNumber = Convert.ToInt32(mcFrom.ReadString());
                        minimumCreditBillNumber = Convert.ToInt32(mcFrom.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(mcFrom.ReadString());
                        minimumFeeNumber = Convert.ToInt32(mcFrom.ReadString());
                        increamentFeeNumber = Convert.ToInt32(mcFrom.ReadString());
                        ocrUse = Convert.ToBoolean(mcFrom.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(mcFrom.ReadString());
                        ocrBillNumber = Convert.ToBoolean(mcFrom.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(mcFrom.ReadString());
                        ocrCustomerNumberOrder = Convert.ToInt16(mcFrom.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(mcFrom.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(mcFrom.ReadString());
                        maximumOcrNumber = Convert.ToInt16(mcFrom.ReadString());
                        minimumOcrNumber = Convert.ToInt16(mcFrom.ReadString());
                        fillOcrNumber = mcFrom.ReadString();
                        maxBillRemind = Convert.ToInt16(mcFrom.ReadString());
                        feeBillRemind = Convert.ToInt16(mcFrom.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(mcFrom.ReadString());
                        boolRebillRees = Convert.ToBoolean(mcFrom.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(mcFrom.ReadString());
                        strUpdateFeeDescription = mcFrom.ReadString();
                        // Standard discounts are stored as a count followed by one percentage
                        // string for each discount.
                        short standardDiscountLength = Convert.ToInt16(mcFrom.ReadString());
                        try
                        {
                            standardDiscount = null;
                        }
                        catch
                        {
                        }
                        standardDiscount = new StandardDiscounts[standardDiscountLength];
                        for (int i = 0; i < standardDiscount.Length; i++)
                        {
                            standardDiscount[i] = new StandardDiscounts();
                        }
                        for (int i = 0; i < standardDiscountLength; i++)
                        {
                            standardDiscount[i].Percent = Convert.ToSingle(mcFrom.ReadString());
                        }
                    }
                    // Save-file options start the part of the layout that every version shares;
                    // SaveSettings writes them directly after searchMaxResults.
                    saveFileAuto = Convert.ToBoolean(mcFrom.ReadString());
                    saveFileResolution = Convert.ToInt16(mcFrom.ReadString());
                    saveFileBit = Convert.ToInt16(mcFrom.ReadString());
                    saveFileFormat = mcFrom.ReadString();
                    saveFileTransparent = Convert.ToBoolean(mcFrom.ReadString());
                    saveFileNameBill = mcFrom.ReadString();
                    saveFileNameBillRemind = mcFrom.ReadString();
                    saveFileNameCreditBill = mcFrom.ReadString();
                    saveFilePathBill = mcFrom.ReadString();
                    saveFilePathBillRemind = mcFrom.ReadString();
                    saveFilePathCreditBill = mcFrom.ReadString();
                    // From here on, each x >= n test adds fields that later versions introduced.
                    // SaveSettings writes all of them, so a version 20 file passes every one of
                    // these tests.
                    if (x >= 2)
                    {
                        saveFileNameDocumentCustomer = mcFrom.ReadString();
                        saveFileNameDocumentAgreement = mcFrom.ReadString();
                        saveFileNameDocumentCancel = mcFrom.ReadString();
                        saveFilePathDocumentCustomer = mcFrom.ReadString();
                        saveFilePathDocumentAgreement = mcFrom.ReadString();
                        saveFilePathDocumentCancel = mcFrom.ReadString();
                    }
                    // Twelve flags in total: a print-date flag for each of six document kinds,
                    // then a document-date flag for the same six kinds in the same order.
                    if (x >= 3)
                    {
                        saveFileBillPrintDate = Convert.ToBoolean(mcFrom.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(mcFrom.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(mcFrom.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(mcFrom.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(mcFrom.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(mcFrom.ReadString());
                        saveFileBillDocumentDate = Convert.ToBoolean(mcFrom.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(mcFrom.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(mcFrom.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(mcFrom.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(mcFrom.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(mcFrom.ReadString());
                    }
                    // Version 13 is both the first version with offer fields and the last one with
                    // currencies, so a version 13 file contains both.
                    if (x >= 13)
                    {
                        saveFileNameOffer = mcFrom.ReadString();
                        saveFilePathOffer = mcFrom.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(mcFrom.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(mcFrom.ReadString());
                    }
                    boolOptimizePerformance = Convert.ToBoolean(mcFrom.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(mcFrom.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(mcFrom.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(mcFrom.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(mcFrom.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(mcFrom.ReadString());

                    // Fields from one version are spread across several places:
                    // boolIncludeAllSubstrings is read before maxDropDown, while the version 3
                    // insert-document flags come after customerSearchHistory. A new field must
                    // take the same position in both this method and SaveSettings.
                    if (x >= 4)
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(mcFrom.ReadString());
                    }
                    maxDropDown = Convert.ToInt16(mcFrom.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(mcFrom.ReadString());
                    customerSearchHistory = Convert.ToInt16(mcFrom.ReadString());
                    if (x >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(mcFrom.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(mcFrom.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(mcFrom.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(mcFrom.ReadString());
                    }
                    if (x >= 4)
                    {
                        pdfTitle = mcFrom.ReadString();
                        pdfAuthor = mcFrom.ReadString();
                        pdfSubject = mcFrom.ReadString();
                        pdfKeywords = mcFrom.ReadString();
                        pdfSecurityBill = Convert.ToBoolean(mcFrom.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(mcFrom.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(mcFrom.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(mcFrom.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(mcFrom.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(mcFrom.ReadString());
                        pdfUserPassword = mcFrom.ReadString();
                        pdfOwnerPassword = mcFrom.ReadString();
                        pdfEncrypted40Bit = Convert.ToBoolean(mcFrom.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(mcFrom.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(mcFrom.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(mcFrom.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(mcFrom.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(mcFrom.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(mcFrom.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(mcFrom.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(mcFrom.ReadString());
                    }
                    if (x >= 6)
                    {
                        // Any stored text other than exactly "ASC", "DESC" or an empty string is
                        // replaced by an empty string, so a lowercase "asc" or a value with a
                        // trailing space is dropped as well.
                        string tempResultOrder = mcFrom.ReadString();
                        sqlOrderResults = tempResultOrder;
                        if ((sqlOrderResults != "ASC") && (sqlOrderResults != "DESC") && (sqlOrderResults != ""))
                        {
                            sqlOrderResults = "";
                        }
                    }
                    if (x >= 7)
                    {
                        // The port is kept as a string, while the timeout below is parsed to a
                        // short.
                        emailSmptServer = mcFrom.ReadString();
                        emailPort = mcFrom.ReadString();
                        emailTimeOut = Convert.ToInt16(mcFrom.ReadString());
                        emailPickupDirectoryLocation = mcFrom.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(mcFrom.ReadString());
                        emailFileName = mcFrom.ReadString();
                    }
                    if (x >= 9)
                    {
                        emailWait = Convert.ToInt16(mcFrom.ReadString());
                        emailMax = Convert.ToInt16(mcFrom.ReadString());
                    }

                    // Version 16 and 17 fields are read before the version 8 culture fields. The
                    // file follows the order in which SaveSettings writes them, not the order of
                    // version numbers.
                    if (x >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(mcFrom.ReadString());
                    }

                    if (x >= 17)
                    {
                        // Username and password pass through EnCryptString in SaveSettings and are
                        // turned back here with DeCryptString. Only files from version 17 on
                        // contain them, so older files leave both fields unchanged.
                        emailUsername = DeCryptString(mcFrom.ReadString());
                        emailPassword = DeCryptString(mcFrom.ReadString());
                        emailSsl = Convert.ToBoolean(mcFrom.ReadString());
                    }

                    if (x >= 8)
                    {
                        // The same two values are also written on their own to EEset_Simple.bin by
                        // SaveSimplifiedSettings.
                        cultureName = mcFrom.ReadString();
                        encodingCodePage = Convert.ToInt32(mcFrom.ReadString());
                    }

                    if (x >= 12)
                    {
                        intUpdateCurrentListMax = Convert.ToInt32(mcFrom.ReadString());
                    }

                    if (x >= 18)
                    {
                        saveFileNameTextDocument = mcFrom.ReadString();
                        saveFilePathTextDocument = mcFrom.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(mcFrom.ReadString());
                    }

                    // For files older than version 19 the three city options are set to fixed
                    // defaults instead of being left unchanged, unlike most fields that older
                    // files lack.
                    if (x >= 19)
                    {
                        customerSuggestCity = Convert.ToBoolean(mcFrom.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(mcFrom.ReadString());
                        customerAddCities = Convert.ToBoolean(mcFrom.ReadString());
                    }
                    else
                    {
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }

                    // Files older than version 20 turn country suggestion on by default.
                    if (x >= 20)
                    {
                        customerSuggestCountry = Convert.ToBoolean(mcFrom.ReadString());
                    }
                    else
                    {
                        customerSuggestCountry = true;
                    }

                    // Values out of range are reset to 1, not clamped to the nearest bound, so a
                    // stored timeout of 0 and one of 10000 both become 1. Files older than version
                    // 7 or 9 do not set these fields, and the check then applies to whatever the
                    // fields already held.
                    if (emailTimeOut < 1 || emailTimeOut > 9999) { emailTimeOut = 1; }
                    if (emailWait < 1 || emailWait > 9999) { emailWait = 1; }
                    if (emailMax < 1 || emailMax > 9999) { emailMax = 1; }

                    mcFile.Close();
                    Text = lblText;
                    return true;
                }
                catch (Exception expt)
                {
                    // mcFile is null when the FileStream constructor itself threw. The empty catch
                    // absorbs the exception that Close then raises.
                    try
                    {
                        mcFile.Close();
                    }
                    catch
                    {
                    }
                    // A missing file ends the load at once with false. Other failures, such as a
                    // locked file, a truncated file that raises EndOfStreamException or a value
                    // that does not parse, wait timeBetweenSaveLoad milliseconds and start again
                    // from the first field. Fields assigned before the failure keep their new
                    // values until the next attempt overwrites them.
                    if (expt is FileNotFoundException)
                    {
                        return false;
                    }
                    else
                    {
                        Thread.Sleep((int)timeBetweenSaveLoad);
                    }
                }
                finally
                {
                    // Runs after every attempt, including the one that returns, so ProcessStop can
                    // run several times for the single ProcessStart call.
                    ProcessStop();
                }
            }
            // Reached only after maxLoadAttempts attempts have all failed with errors other than a
            // missing file.
            Text = lblText;
            return false;
        }
        /// <summary>
        /// Turns each decimal comma into a point and parses with the invariant culture, so "37,8"
        /// and "37.8" both give 37.8. This reads back floats that SaveSettings wrote with
        /// ToString() in the current culture. A string with both separators, such as "1.234,5",
        /// becomes "1.234.5" and throws FormatException, which LoadSettings handles with a retry.
        /// </summary>
        private static float ParseStoredSingle(string value)
        {
            return Convert.ToSingle(value.Replace(',', '.'), CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Writes a file of three strings: the same "Settings20" tag used by EEset.bin, then
        /// cultureName, then the code page as text. FileMode.Create truncates any existing file, so
        /// a failed attempt can leave it partly written until a later attempt succeeds. Returns
        /// false after maxSaveAttempts failures; a null cultureName makes BinaryWriter.Write throw
        /// on every attempt.
        /// </summary>
        private bool SaveSimplifiedSettings()
        {
            FileStream mcFile = null;
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    mcFile = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter mcTo = new BinaryWriter(mcFile);
                    mcTo.Write("Settings20");
                    mcTo.Write(cultureName);
                    mcTo.Write(encodingCodePage.ToString());
                    mcFile.Close();
                    return true;
                }
                catch
                {
                    // mcFile may be this attempt's stream, an earlier attempt's stream that is
                    // already closed, or null if the first constructor call threw. Closing a
                    // closed stream has no effect, and the empty catch covers null.
                    try
                    {
                        mcFile.Close();
                    }
                    catch
                    {
                    }
                    // The pause gives another holder of the file time to release it before the
                    // next attempt.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            // By this point the last opened stream was already closed in the catch, so this call
            // has no further effect; the empty catch covers a null mcFile.
            try
            {
                mcFile.Close();
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// Writes the current settings to EEset.bin in the version 20 layout that LoadSettings
        /// reads when x is 20, leaving out every group that LoadSettings reads only for versions up
        /// to 14. Numbers go through ToString() and are therefore formatted in the current culture.
        /// Any null string field makes BinaryWriter.Write throw, so every attempt fails. Returns
        /// true after the first complete write, and false after maxSaveAttempts failures.
        /// </summary>
        private bool SaveSettings()
        {
            string lblText = Text;
            FileStream mcFile = null;
            for (int j = 0; j < maxSaveAttempts; j++)
            {
                try
                {
                    // FileMode.Create truncates the file first. If LoadSettings reads a
                    // half-written file, it fails with EndOfStreamException and retries.
                    mcFile = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    BinaryWriter mcTo = new BinaryWriter(mcFile);
                    // The tag must stay ten characters long with a two-digit number so that
                    // LoadSettings parses it as 20. A new version number needs matching x >= tests
                    // in LoadSettings for any fields it adds.
                    mcTo.Write("Settings20");

                    // The count comes first, then the pixel density, then three strings per size.
                    // With two document sizes this part is eight strings: the count, the density,
                    // and three for each of the two sizes.
                    mcTo.Write(documentSize.Length.ToString());
                    mcTo.Write(floatPixelPerCm.ToString());
                    for (int i = 0; i < documentSize.Length; i++)
                    {
                        mcTo.Write(documentSize[i].X.ToString());
                        mcTo.Write(documentSize[i].Y.ToString());
                        mcTo.Write(documentSize[i].Name);
                    }
                    mcTo.Write(boolMessageValidate.ToString());
                    mcTo.Write(boolMessageDelete.ToString());
                    mcTo.Write(boolMessageHelp.ToString());
                    // Nothing is written here for the legacy numbering, OCR and discount block,
                    // which LoadSettings reads only for versions up to 14.
                    mcTo.Write(searchMaxResults.ToString());
                    mcTo.Write(saveFileAuto.ToString());
                    mcTo.Write(saveFileResolution.ToString());
                    mcTo.Write(saveFileBit.ToString());
                    mcTo.Write(saveFileFormat);
                    mcTo.Write(saveFileTransparent.ToString());
                    mcTo.Write(saveFileNameBill);
                    mcTo.Write(saveFileNameBillRemind);
                    mcTo.Write(saveFileNameCreditBill);
                    mcTo.Write(saveFilePathBill);
                    mcTo.Write(saveFilePathBillRemind);
                    mcTo.Write(saveFilePathCreditBill);
                    mcTo.Write(saveFileNameDocumentCustomer);
                    mcTo.Write(saveFileNameDocumentAgreement);
                    mcTo.Write(saveFileNameDocumentCancel);
                    mcTo.Write(saveFilePathDocumentCustomer);
                    mcTo.Write(saveFilePathDocumentAgreement);
                    mcTo.Write(saveFilePathDocumentCancel);
                    mcTo.Write(saveFileBillPrintDate.ToString());
                    mcTo.Write(saveFileBillRemindPrintDate.ToString());
                    mcTo.Write(saveFileCreditBillPrintDate.ToString());
                    mcTo.Write(saveFileDocumentCustomerPrintDate.ToString());
                    mcTo.Write(saveFileDocumentAgreementPrintDate.ToString());
                    mcTo.Write(saveFileDocumentCancelPrintDate.ToString());
                    mcTo.Write(saveFileBillDocumentDate.ToString());
                    mcTo.Write(saveFileBillRemindDocumentDate.ToString());
                    mcTo.Write(saveFileCreditBillDocumentDate.ToString());
                    mcTo.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    mcTo.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    mcTo.Write(saveFileDocumentCancelDocumentDate.ToString());
                    mcTo.Write(saveFileNameOffer);
                    mcTo.Write(saveFilePathOffer);
                    mcTo.Write(saveFileOfferPrintDate.ToString());
                    mcTo.Write(saveFileOfferDocumentDate.ToString());
                    mcTo.Write(boolOptimizePerformance.ToString());
                    mcTo.Write(boolAdvancedSearchAuto.ToString());
                    mcTo.Write(boolAdvancedSearchOpen.ToString());
                    mcTo.Write(boolUnmarkNewAuto.ToString());
                    mcTo.Write(boolUnmarkNewDays.ToString());
                    mcTo.Write(intUnmarkNewDays.ToString());
                    mcTo.Write(boolIncludeAllSubstrings.ToString());
                    mcTo.Write(maxDropDown.ToString());
                    mcTo.Write(fillCustomerComboBoxes.ToString());
                    mcTo.Write(customerSearchHistory.ToString());
                    mcTo.Write(boolInsertDocumentAgreement.ToString());
                    mcTo.Write(boolInsertDocumentAgreementAsk.ToString());
                    mcTo.Write(boolInsertDocumentCancel.ToString());
                    mcTo.Write(boolInsertDocumentCancelAsk.ToString());
                    mcTo.Write(pdfTitle);
                    mcTo.Write(pdfAuthor);
                    mcTo.Write(pdfSubject);
                    mcTo.Write(pdfKeywords);
                    mcTo.Write(pdfSecurityBill.ToString());
                    mcTo.Write(pdfSecurityBillRemind.ToString());
                    mcTo.Write(pdfSecurityCreditBill.ToString());
                    mcTo.Write(pdfSecurityDocumentAgreement.ToString());
                    mcTo.Write(pdfSecurityDocumentCustomer.ToString());
                    mcTo.Write(pdfSecurityDocumentCancel.ToString());
                    mcTo.Write(pdfUserPassword);
                    mcTo.Write(pdfOwnerPassword);
                    mcTo.Write(pdfEncrypted40Bit.ToString());
                    mcTo.Write(pdfPermitAccessibilityExtractContent.ToString());
                    mcTo.Write(pdfPermitAnnotations.ToString());
                    mcTo.Write(pdfPermitAssembleDocument.ToString());
                    mcTo.Write(pdfPermitExtractContent.ToString());
                    mcTo.Write(pdfPermitFormsFill.ToString());
                    mcTo.Write(pdfPermitFullQualityPrint.ToString());
                    mcTo.Write(pdfPermitModifyDocument.ToString());
                    mcTo.Write(pdfPermitPrint.ToString());
                    // Written as held; LoadSettings checks it against the allowed values when
                    // reading it back.
                    mcTo.Write(sqlOrderResults);
                    mcTo.Write(emailSmptServer);
                    mcTo.Write(emailPort);
                    mcTo.Write(emailTimeOut.ToString());
                    mcTo.Write(emailPickupDirectoryLocation);
                    mcTo.Write(emailSpecifiedPickupDirectory.ToString());
                    mcTo.Write(emailFileName);
                    mcTo.Write(emailWait.ToString());
                    mcTo.Write(emailMax.ToString());

                    // Fields from versions 16 and 17 come before the version 8 culture fields
                    // here, and LoadSettings reads them in this same order.
                    mcTo.Write(emailPreventSleepMode.ToString());

                    // Paired with DeCryptString in LoadSettings, which reads these two strings
                    // only for files at version 17 or later.
                    mcTo.Write(EnCryptString(emailUsername));
                    mcTo.Write(EnCryptString(emailPassword));
                    mcTo.Write(emailSsl.ToString());

                    mcTo.Write(cultureName);
                    mcTo.Write(encodingCodePage.ToString());

                    // Read back by LoadSettings only from version 12 on; its position after the
                    // code page must stay the same in both methods.
                    mcTo.Write(intUpdateCurrentListMax.ToString());

                    mcTo.Write(saveFileNameTextDocument);
                    mcTo.Write(saveFilePathTextDocument);
                    mcTo.Write(saveFileDateTextDocument.ToString());

                    // The last fields: the three city options from version 19, then the country
                    // option from version 20. LoadSettings falls back to defaults for these in
                    // older files.
                    mcTo.Write(customerSuggestCity.ToString());
                    mcTo.Write(customerAddCitiesCapital.ToString());
                    mcTo.Write(customerAddCities.ToString());
                    mcTo.Write(customerSuggestCountry.ToString());

                    mcFile.Close();
                    Text = lblText;
                    return true;
                }
                catch
                {
                    // Same close-and-retry handling as in SaveSimplifiedSettings; a null mcFile is
                    // absorbed by the empty catch.
                    try
                    {
                        mcFile.Close();
                    }
                    catch
                    {
                    }
                    // While waiting to retry, the caption shows the original text plus a status
                    // suffix. The next success, or the final failure after the loop, puts the
                    // saved text back.
                    Text = lblText + " (Sparar Inställningar...)";
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            // The last opened stream was already closed in the catch, so this call has no further
            // effect.
            try
            {
                mcFile.Close();
            }
            catch
            {
            }
            Text = lblText;
            return false;
        }
    }
}
