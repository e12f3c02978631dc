/*
 * Stores the form's settings fields in binary files under binDirectory and reads them back. Every
 * value is written with BinaryWriter.Write(string) as a length-prefixed string, after a leading
 * version marker. LoadSettings turns that marker into a number and uses it to decide which blocks
 * exist, so older files still load while SaveSettings always writes the newest layout.
 * LoadSettings and SaveSettings share one field set and must keep one exact sequence of values.
 * SaveSimplifiedSettings writes only the culture and code page to a separate file. All three
 * methods retry after failures, pausing timeBetweenSaveLoad milliseconds, and report the outcome
 * as a bool.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Ekonomi
{
public partial class ProcessButtons : System.Windows.Forms.Form
{
    /// <summary>
    /// Reads EEset.bin into the settings fields and returns true on the first attempt that parses
    /// the whole file. Fields are assigned as they are read, so a failed attempt can leave some
    /// fields already updated from the file before the next attempt or the false return.
    /// </summary>
    private bool LoadSettings()
    {
        // Set before any file access, so it is updated even when loading fails.
        localIpAddress = GetInformationIpAddress();

        int i, ix, jx, docSize, countryCount, currencyCount, vatCount, termCount, unitCount, titleCount, standardDiscountCount;
        // Holds documentSize[ix] during the range checks on each document size below.
        ProcessButtons.DocumentSize docSizeTp;

        // The window title is captured so both the success path and the failure path can put it
        // back.
        string strTitle = Text;
        // Called once before the attempts, while ProcessStop in the finally below runs at the end
        // of each attempt.
        ProcessStart();
        FileStream binFile = null;

        // Attempts are counted from 1 to maxLoadAttempts inclusive. A zero or negative
        // maxLoadAttempts skips the loop, so the method returns false without opening the file.
        for (int loadCounter = 1; loadCounter <= maxLoadAttempts; loadCounter++)
        {
            try
            {
                // The inner try handles the failure of one attempt. The outer try exists so that
                // ProcessStop runs whether the attempt returns, breaks or goes on to the next one.
                try
                {
                    // Opened read-only. A missing file raises FileNotFoundException, which the
                    // catch below treats as final.
                    binFile = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);

                    BinaryReader binReader = new BinaryReader(binFile);

                    // The first string is the version marker, for example "Settings20" as written
                    // by SaveSettings.
                    string strVersion = binReader.ReadString();
                    int intVersion = 0;

                    // The version number is taken from index 8 onward. A 9-character marker such
                    // as "Settings9" yields the single digit 9, and a 10-character marker such as
                    // "Settings20" yields 20. Any other length leaves intVersion at 0, so every
                    // ≤13 and ≤14 block below is read and every ≥ block is skipped. A non-digit at
                    // those positions makes Convert throw, and the attempt is retried.
                    if (strVersion.Length == 9)
                    {
                        intVersion = Convert.ToInt16(strVersion.Substring(8, 1));
                    }
                    else if (strVersion.Length == 10)
                    {
                        intVersion = Convert.ToInt16(strVersion.Substring(8, 2));
                    }

                    // Price group names appear only in files of version 14 or lower. SaveSettings
                    // writes "Settings20", so its files skip this block and priceGroup keeps its
                    // current contents. The list has a fixed length of five names and no count
                    // string.
                    if (intVersion <= 14)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch
                        {
                        }

                        priceGroup = new ProcessButtons.PriceGroup[5];
                        for (i = 0; i < priceGroup.Length; i++)
                        {
                            priceGroup[i] = new ProcessButtons.PriceGroup();
                        }
                        // Each entry has to exist before this loop assigns its Name, which is why
                        // the construction loop above runs first.
                        for (i = 0; i < priceGroup.Length; i++)
                        {
                            priceGroup[i].Name = binReader.ReadString();
                        }
                    }

                    // Count of document sizes, read before floatPixelPerCm to match the order
                    // SaveSettings writes them. Convert.ToInt16 limits it to 32767, and a negative
                    // count makes the array allocation throw, which fails the attempt.
                    docSize = Convert.ToInt16(binReader.ReadString());

                    try
                    {
                        documentSize = null;
                    }
                    catch
                    {
                    }
                    // Replacing a comma with a point and parsing with the invariant culture
                    // accepts both decimal separators. "37,8" and "37.8" therefore both give 37.8,
                    // whatever culture the machine used when it wrote the file.
                    floatPixelPerCm = Convert.ToSingle(binReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    documentSize = new ProcessButtons.DocumentSize[docSize];
                    for (jx = 0; jx < documentSize.Length; jx++)
                    {
                        documentSize[jx] = new ProcessButtons.DocumentSize();
                    }
                    // Each size takes three strings in a fixed order: X, Y, then Name.
                    for (ix = 0; ix < docSize; ix++)
                    {
                        // The value is parsed as a float and widened to double, so X and Y carry
                        // only single precision.
                        double dblVal = Convert.ToSingle(binReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[ix].X = dblVal;
                        dblVal = Convert.ToSingle(binReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[ix].Y = dblVal;
                        documentSize[ix].Name = binReader.ReadString();
                        // X and Y outside 1 to 99 are assigned the nearer bound on docSizeTp. An X
                        // of 120 becomes 99, a Y of 0.5 becomes 1, and values inside the range are
                        // left untouched. docSizeTp is reloaded from documentSize[ix] before each
                        // of the four checks.
                        docSizeTp = documentSize[ix];
                        if (docSizeTp.X > 99f)
                        {
                            docSizeTp.X = 99f;
                        }
                        docSizeTp = documentSize[ix];
                        if (docSizeTp.X < 1f)
                        {
                            docSizeTp.X = 1f;
                        }
                        docSizeTp = documentSize[ix];
                        if (docSizeTp.Y > 99f)
                        {
                            docSizeTp.Y = 99f;
                        }
                        docSizeTp = documentSize[ix];
                        if (docSizeTp.Y < 1f)
                        {
                            docSizeTp.Y = 1f;
                        }
                    }

                    // Terms and then units are read only for versions 14 and lower. Each list
                    // starts with its own count string.
                    if (intVersion <= 14)
                    {
                        termCount = Convert.ToInt16(binReader.ReadString());

                        try
                        {
                            term = null;
                        }
                        catch
                        {
                        }

                        term = new ProcessButtons.Terms[termCount];
                        for (i = 0; i < term.Length; i++)
                        {
                            term[i] = new ProcessButtons.Terms();
                        }
                        // Each term is a name followed by its day count as a 16-bit integer.
                        for (i = 0; i < termCount; i++)
                        {
                            term[i].Name = binReader.ReadString();
                            term[i].Days = Convert.ToInt16(binReader.ReadString());
                        }

                        if (intVersion <= 14)
                        {
                            unitCount = Convert.ToInt16(binReader.ReadString());
                            try
                            {
                                unit = null;
                            }
                            catch
                            {
                            }

                            unit = new ProcessButtons.Units[unitCount];
                            for (i = 0; i < unit.Length; i++)
                            {
                                unit[i] = new ProcessButtons.Units();
                            }
                            // Each unit is a full name followed by its abbreviation.
                            for (i = 0; i < unitCount; i++)
                            {
                                unit[i].Name = binReader.ReadString();
                                unit[i].Abbreviation = binReader.ReadString();
                            }
                        }
                    }

                    // Currencies are read only for versions 13 and lower, so a version 14 file has
                    // no currency block, although it still has the VAT, country and title lists
                    // below. Each currency has twelve fixed strings, then two rounding flags from
                    // version 10 and a default flag from version 11. Only versions 10 to 13
                    // therefore supply all fifteen values.
                    if (intVersion <= 13)
                    {
                        currencyCount = Convert.ToInt16(binReader.ReadString());
                        try
                        {
                            currency = null;
                        }
                        catch
                        {
                        }

                        currency = new ProcessButtons.Currencies[currencyCount];
                        for (i = 0; i < currency.Length; i++)
                        {
                            currency[i] = new ProcessButtons.Currencies();
                        }

                        for (i = 0; i < currencyCount; i++)
                        {
                            currency[i].International = binReader.ReadString();
                            currency[i].Name = binReader.ReadString();
                            currency[i].Abbreviation = binReader.ReadString();
                            currency[i].Suffix = Convert.ToBoolean(binReader.ReadString());
                            currency[i].Decimals = Convert.ToInt16(binReader.ReadString());
                            currency[i].Round = Convert.ToDouble(binReader.ReadString());
                            currency[i].Divider = Convert.ToBoolean(binReader.ReadString());
                            currency[i].StringDivider = binReader.ReadString();
                            currency[i].UseInternational = Convert.ToBoolean(binReader.ReadString());
                            currency[i].UseAbbreviation = Convert.ToBoolean(binReader.ReadString());
                            currency[i].Ignore = Convert.ToDouble(binReader.ReadString());
                            currency[i].Redebit = Convert.ToDouble(binReader.ReadString());

                            // For versions below 10, RoundUp and RoundDown keep whatever values
                            // new Currencies() gave them, and the same holds for Default below
                            // version 11.
                            if (intVersion >= 10)
                            {
                                currency[i].RoundUp = Convert.ToBoolean(binReader.ReadString());
                                currency[i].RoundDown = Convert.ToBoolean(binReader.ReadString());
                            }

                            if (intVersion >= 11)
                            {
                                currency[i].Default = Convert.ToBoolean(binReader.ReadString());
                            }
                        }
                    }

                    // VAT rates, countries and titles are read in that order for versions 14 and
                    // lower, each list led by its own count.
                    if (intVersion <= 14)
                    {
                        vatCount = Convert.ToInt16(binReader.ReadString());
                        try
                        {
                            vat = null;
                        }
                        catch
                        {
                        }

                        vat = new ProcessButtons.Vats[vatCount];
                        for (i = 0; i < vat.Length; i++)
                        {
                            vat[i] = new ProcessButtons.Vats();
                        }
                        for (i = 0; i < vatCount; i++)
                        {
                            // Each VAT entry is a name followed by a percentage, parsed as a float
                            // under the current culture.
                            vat[i].Name = binReader.ReadString();
                            vat[i].Percentage = Convert.ToSingle(binReader.ReadString());
                        }

                        if (intVersion <= 14)
                        {
                            countryCount = Convert.ToInt16(binReader.ReadString());
                            try
                            {
                                country = null;
                            }
                            catch
                            {
                            }

                            country = new ProcessButtons.Countries[countryCount];
                            for (i = 0; i < country.Length; i++)
                            {
                                country[i] = new ProcessButtons.Countries();
                            }
                            for (i = 0; i < countryCount; i++)
                            {
                                country[i].Name = binReader.ReadString();
                                // A country stores its currency as a string, not as an index into
                                // the currency array.
                                country[i].Currency = binReader.ReadString();
                            }
                            if (intVersion <= 14)
                            {
                                titleCount = Convert.ToInt16(binReader.ReadString());
                                try
                                {
                                    title = null;
                                }
                                catch
                                {
                                }

                                title = new ProcessButtons.Titles[titleCount];
                                for (i = 0; i < title.Length; i++)
                                {
                                    title[i] = new ProcessButtons.Titles();
                                }
                                for (i = 0; i < titleCount; i++)
                                {
                                    title[i].Name = binReader.ReadString();
                                }
                            }
                        }
                    }

                    // From here on every version carries the three message flags and the search
                    // limit. These reads match the first values SaveSettings writes after the
                    // document sizes.
                    boolMessageValidate = Convert.ToBoolean(binReader.ReadString());
                    boolMessageDelete = Convert.ToBoolean(binReader.ReadString());
                    boolMessageHelp = Convert.ToBoolean(binReader.ReadString());

                    searchMaxResults = Convert.ToInt16(binReader.ReadString());

                    // Numbering, OCR, reminder and standard discount settings exist only in
                    // version 14 and lower files. The order below is fixed, and each value is one
                    // string.
                    if (intVersion <= 14)
                    {
                        minimumOrderNumber = Convert.ToInt32(binReader.ReadString());
                        separateOrderNumber = Convert.ToBoolean(binReader.ReadString());
                        increamentOrderNumber = Convert.ToInt32(binReader.ReadString());
                        minimumTicketNumber = Convert.ToInt32(binReader.ReadString());
                        increamentTicketNumber = Convert.ToInt32(binReader.ReadString());
                        minimumAgreementNumber = Convert.ToInt32(binReader.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(binReader.ReadString());
                        minimumCustomerNumber = Convert.ToInt32(binReader.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(binReader.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(binReader.ReadString());
                        minimumBillNumber = Convert.ToInt32(binReader.ReadString());
                        increamentBillNumber = Convert.ToInt32(binReader.ReadString());
                        minimumCreditBillNumber = Convert.ToInt32(binReader.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(binReader.ReadString());
                        minimumFeeNumber = Convert.ToInt32(binReader.ReadString());
                        increamentFeeNumber = Convert.ToInt32(binReader.ReadString());

                        ocrUse = Convert.ToBoolean(binReader.ReadString());

                        ocrCustomerNumber = Convert.ToBoolean(binReader.ReadString()); ;
                        ocrBillNumber = Convert.ToBoolean(binReader.ReadString()); ;
                        ocrOrganisationNumber = Convert.ToBoolean(binReader.ReadString()); ;

                        // The three order values are read as 16-bit integers, next to the three
                        // OCR flags they accompany.
                        ocrCustomerNumberOrder = Convert.ToInt16(binReader.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(binReader.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(binReader.ReadString());

                        maximumOcrNumber = Convert.ToInt16(binReader.ReadString());
                        minimumOcrNumber = Convert.ToInt16(binReader.ReadString());
                        fillOcrNumber = binReader.ReadString();

                        maxBillRemind = Convert.ToInt16(binReader.ReadString());
                        feeBillRemind = Convert.ToInt16(binReader.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(binReader.ReadString());

                        boolRebillRees = Convert.ToBoolean(binReader.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(binReader.ReadString());
                        strUpdateFeeDescription = binReader.ReadString();

                        // Standard discounts form a counted list with one float percentage per
                        // entry.
                        standardDiscountCount = Convert.ToInt16(binReader.ReadString());
                        try
                        {
                            standardDiscount = null;
                        }
                        catch
                        {
                        }

                        standardDiscount = new ProcessButtons.StandardDiscounts[standardDiscountCount];
                        for (i = 0; i < standardDiscount.Length; i++)
                        {
                            standardDiscount[i] = new ProcessButtons.StandardDiscounts();
                        }

                        for (i = 0; i < standardDiscountCount; i++)
                        {
                            standardDiscount[i].Percent = Convert.ToSingle(binReader.ReadString());
                        }
                    }

                    // Image export settings and the file names and paths for bills, reminders and
                    // credit bills are present in every version.
                    saveFileAuto = Convert.ToBoolean(binReader.ReadString());
                    saveFileResolution = Convert.ToInt16(binReader.ReadString());
                    saveFileBit = Convert.ToInt16(binReader.ReadString());
                    saveFileFormat = binReader.ReadString();
                    saveFileTransparent = Convert.ToBoolean(binReader.ReadString());

                    saveFileNameBill = binReader.ReadString();
                    saveFileNameBillRemind = binReader.ReadString();
                    saveFileNameCreditBill = binReader.ReadString();
                    saveFilePathBill = binReader.ReadString();
                    saveFilePathBillRemind = binReader.ReadString();
                    saveFilePathCreditBill = binReader.ReadString();

                    // Each versioned block below is read only when the file's version is at least
                    // the given number. A newer file carries these values at exactly these
                    // positions, and SaveSettings writes them in the same sequence.
                    if (intVersion >= 2)
                    {
                        saveFileNameDocumentCustomer = binReader.ReadString();
                        saveFileNameDocumentAgreement = binReader.ReadString();
                        saveFileNameDocumentCancel = binReader.ReadString();
                        saveFilePathDocumentCustomer = binReader.ReadString();
                        saveFilePathDocumentAgreement = binReader.ReadString();
                        saveFilePathDocumentCancel = binReader.ReadString();
                    }

                    if (intVersion >= 3)
                    {
                        saveFileBillPrintDate = Convert.ToBoolean(binReader.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(binReader.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(binReader.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(binReader.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(binReader.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(binReader.ReadString());

                        saveFileBillDocumentDate = Convert.ToBoolean(binReader.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(binReader.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(binReader.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(binReader.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(binReader.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(binReader.ReadString());
                    }

                    // Offer file settings are four strings, present from version 13.
                    if (intVersion >= 13)
                    {
                        saveFileNameOffer = binReader.ReadString();
                        saveFilePathOffer = binReader.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(binReader.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(binReader.ReadString());
                    }

                    // These six unconditional values sit between the version 13 offer block and
                    // the version 4 substring flag.
                    boolOptimizePerformance = Convert.ToBoolean(binReader.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(binReader.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(binReader.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(binReader.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(binReader.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(binReader.ReadString());

                    if (intVersion >= 4)
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(binReader.ReadString());
                    }
                    maxDropDown = Convert.ToInt16(binReader.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(binReader.ReadString());
                    customerSearchHistory = Convert.ToInt16(binReader.ReadString());

                    // The version 3 insert flags come after customerSearchHistory, so the blocks
                    // follow their position in the file and not version order.
                    if (intVersion >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(binReader.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(binReader.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(binReader.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(binReader.ReadString());
                    }

                    // PDF metadata, six per-document security flags, two passwords, the 40-bit
                    // flag and eight permission flags arrive together from version 4, twenty-one
                    // strings in all.
                    if (intVersion >= 4)
                    {
                        pdfTitle = binReader.ReadString();
                        pdfAuthor = binReader.ReadString();
                        pdfSubject = binReader.ReadString();
                        pdfKeywords = binReader.ReadString();
                        pdfSecurityBill = Convert.ToBoolean(binReader.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(binReader.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(binReader.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(binReader.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(binReader.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(binReader.ReadString());
                        pdfUserPassword = binReader.ReadString();
                        pdfOwnerPassword = binReader.ReadString();
                        pdfEncrypted40Bit = Convert.ToBoolean(binReader.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(binReader.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(binReader.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(binReader.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(binReader.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(binReader.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(binReader.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(binReader.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(binReader.ReadString());
                    }

                    if (intVersion >= 6)
                    {
                        // Only "ASC", "DESC" or an empty string is kept. Any other text, such as
                        // "asc" or "DESC ", is replaced by an empty string. The first comparison
                        // uses the local copy and the other two use the field, which hold the same
                        // value at this point.
                        string strSQLorderresults = binReader.ReadString();
                        sqlOrderResults = strSQLorderresults;
                        if (strSQLorderresults != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
                        {
                            sqlOrderResults = "";
                        }
                    }

                    // E-mail server settings from version 7. The port stays a string, and only the
                    // timeout is converted to a number.
                    if (intVersion >= 7)
                    {
                        emailSmptServer = binReader.ReadString();
                        emailPort = binReader.ReadString();
                        emailTimeOut = Convert.ToInt16(binReader.ReadString());
                        emailPickupDirectoryLocation = binReader.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(binReader.ReadString());
                        emailFileName = binReader.ReadString();
                    }

                    // Values read here, or left over from before, are kept within 1 to 9999 by the
                    // checks at the end of the method.
                    if (intVersion >= 9)
                    {
                        emailWait = Convert.ToInt16(binReader.ReadString());
                        emailMax = Convert.ToInt16(binReader.ReadString());
                    }

                    if (intVersion >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(binReader.ReadString());
                    }

                    // Username and password are written through EnCryptString in SaveSettings and
                    // passed through DeCryptString here, so the two methods must stay inverse for
                    // the credentials to round-trip.
                    if (intVersion >= 17)
                    {
                        emailUsername = DeCryptString(binReader.ReadString());
                        emailPassword = DeCryptString(binReader.ReadString());
                        emailSsl = Convert.ToBoolean(binReader.ReadString());
                    }

                    // The culture name and code page come after the version 17 values in the file,
                    // even though they depend only on version 8. SaveSimplifiedSettings also
                    // writes these two values to a separate file.
                    if (intVersion >= 8)
                    {
                        cultureName = binReader.ReadString();
                        encodingCodePage = Convert.ToInt32(binReader.ReadString());
                    }

                    // This 32-bit value is read with Convert.ToInt32, unlike most counts here,
                    // which use Int16.
                    if (intVersion >= 12)
                    {
                        intUpdateCurrentListMax = Convert.ToInt32(binReader.ReadString());
                    }

                    if (intVersion >= 18)
                    {
                        saveFileNameTextDocument = binReader.ReadString();
                        saveFilePathTextDocument = binReader.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(binReader.ReadString());
                    }

                    // Files older than version 19 get fixed defaults instead: suggest city on, and
                    // both add-city options off.
                    if (intVersion >= 19)
                    {
                        customerSuggestCity = Convert.ToBoolean(binReader.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(binReader.ReadString());
                        customerAddCities = Convert.ToBoolean(binReader.ReadString());
                    }
                    else
                    {
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }

                    // Files older than version 20 default to suggesting the country.
                    if (intVersion >= 20)
                    {
                        customerSuggestCountry = Convert.ToBoolean(binReader.ReadString());
                    }
                    else
                    {
                        customerSuggestCountry = true;
                    }

                    // These checks run after every read, so they also cover files too old to
                    // contain the values, in which case the fields' earlier values are checked. A
                    // value outside 1 to 9999 becomes 1, not the nearer bound: a timeout of 0 and
                    // a timeout of 10000 both end up as 1.
                    if (emailTimeOut < 1 | emailTimeOut > 9999)
                    {
                        emailTimeOut = 1;
                    }
                    if (emailWait < 1 | emailWait > 9999)
                    {
                        emailWait = 1;
                    }
                    if (emailMax < 1 | emailMax > 9999)
                    {
                        emailMax = 1;
                    }

                    // Closing the stream ends this attempt's use of the file before the success
                    // return. ProcessStop still runs in the finally afterward.
                    binFile.Close();

                    Text = strTitle;
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // binFile is null if the FileStream constructor failed on the first
                        // attempt, and Close then throws. The empty catch absorbs that error or a
                        // second close error so the retry logic below still runs.
                        binFile.Close();
                    }
                    catch
                    {
                    }

                    // A missing file ends all attempts at once and leads to the false return. Any
                    // other error, such as a truncated file, a bad number or a locked file, waits
                    // timeBetweenSaveLoad milliseconds and then re-reads from the start of the
                    // file.
                    if (ex is FileNotFoundException)
                    {
                        break;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep((int)this.timeBetweenSaveLoad);
                    }
                }
            }
            finally
            {
                // Runs after every attempt, including the one that returns true and the one that
                // breaks.
                ProcessStop();
            }
        }

        // Reached when the file is missing or every attempt failed. Fields set during partial
        // reads are not reset.
        Text = strTitle;
        return false;
    }

    /// <summary>
    /// Writes only the version marker, culture name and code page to EEset_Simple.bin, using the
    /// same string encoding as EEset.bin. Returns true on the first attempt that writes all three
    /// values, and false after maxSaveAttempts failures.
    /// </summary>
    private bool SaveSimplifiedSettings()
    {
        FileStream binFile = null;

        // Counts from 0 while below maxSaveAttempts, so exactly maxSaveAttempts tries are made; a
        // value of zero or less makes none.
        for (int saveCounter = 0; saveCounter < maxSaveAttempts; saveCounter++)
        {
            try
            {
                // FileMode.Create truncates an existing file, so a failed attempt can leave it
                // empty or partial until a later attempt succeeds.
                binFile = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);

                BinaryWriter binWriter = new BinaryWriter(binFile);

                // Same marker that SaveSettings writes; LoadSettings' parsing reads it as version
                // 20.
                binWriter.Write("Settings20");

                binWriter.Write(cultureName);
                // Stored as text, so a reader has to convert it back to an integer.
                binWriter.Write(encodingCodePage.ToString());

                binFile.Close();

                return true;
            }
            catch
            {
                // A null stream or a failing Close is ignored so the pause and the next attempt
                // still happen.
                try
                {
                    binFile.Close();
                }
                catch
                {
                }

                System.Threading.Thread.Sleep((int)this.timeBetweenSaveLoad);
            }
        }

        // After the last failure, binFile may be null or already closed, so this extra close is
        // wrapped in an empty catch.
        try
        {
            binFile.Close();
        }
        catch
        {
        }

        return false;
    }

    /// <summary>
    /// Writes every current setting to EEset.bin in the version 20 layout and returns true on
    /// success. Price groups, terms, units, currencies, VAT rates, countries, titles, numbering,
    /// OCR and discount settings are not written, which matches LoadSettings reading those only for
    /// versions 14 and lower. The sequence must match LoadSettings exactly, because one extra or
    /// missing value shifts every later read.
    /// </summary>
    private bool SaveSettings()
    {
        int i;
        BinaryWriter binwrite;

        string strTitle = Text;

        FileStream binfile = null;

        for (int saveCounter = 0; saveCounter < maxSaveAttempts; saveCounter++)
        {
            try
            {
                // FileMode.Create replaces any existing file, so the previous settings are gone as
                // soon as the stream opens.
                binfile = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                binwrite = new BinaryWriter(binfile);
                
                // The marker is 10 characters long, so LoadSettings takes the two digits at index
                // 8 and gets version 20.
                binwrite.Write("Settings20");

                // Values are written as text with ToString and read back with Convert; the
                // decimal values with either a decimal comma or a point.
                binwrite.Write(documentSize.Length.ToString());
                binwrite.Write(floatPixelPerCm.ToString());
                for (i = 0; i < documentSize.Length; i++)
                {
                    binwrite.Write(documentSize[i].X.ToString());
                    binwrite.Write(documentSize[i].Y.ToString());
                    binwrite.Write(documentSize[i].Name);
                }
                
                // The remaining values follow LoadSettings' reads in order, including every
                // versioned block, since version 20 meets all their conditions.
                binwrite.Write(boolMessageValidate.ToString());
                binwrite.Write(boolMessageDelete.ToString());
                binwrite.Write(boolMessageHelp.ToString());
                binwrite.Write(searchMaxResults.ToString());
                binwrite.Write(saveFileAuto.ToString());
                binwrite.Write(saveFileResolution.ToString());
                binwrite.Write(saveFileBit.ToString());
                binwrite.Write(saveFileFormat);
                binwrite.Write(saveFileTransparent.ToString());
                binwrite.Write(saveFileNameBill);
                binwrite.Write(saveFileNameBillRemind);
                binwrite.Write(saveFileNameCreditBill);
                binwrite.Write(saveFilePathBill);
                binwrite.Write(saveFilePathBillRemind);
                binwrite.Write(saveFilePathCreditBill);
                binwrite.Write(saveFileNameDocumentCustomer);
                binwrite.Write(saveFileNameDocumentAgreement);
                binwrite.Write(saveFileNameDocumentCancel);
                binwrite.Write(saveFilePathDocumentCustomer);
                binwrite.Write(saveFilePathDocumentAgreement);
                binwrite.Write(saveFilePathDocumentCancel);
                binwrite.Write(saveFileBillPrintDate.ToString());
                binwrite.Write(saveFileBillRemindPrintDate.ToString());
                binwrite.Write(saveFileCreditBillPrintDate.ToString());
                binwrite.Write(saveFileDocumentCustomerPrintDate.ToString());
                binwrite.Write(saveFileDocumentAgreementPrintDate.ToString());
                binwrite.Write(saveFileDocumentCancelPrintDate.ToString());
                binwrite.Write(saveFileBillDocumentDate.ToString());
                binwrite.Write(saveFileBillRemindDocumentDate.ToString());
                binwrite.Write(saveFileCreditBillDocumentDate.ToString());
                binwrite.Write(saveFileDocumentCustomerDocumentDate.ToString());
                binwrite.Write(saveFileDocumentAgreementDocumentDate.ToString());
                binwrite.Write(saveFileDocumentCancelDocumentDate.ToString());
                // The offer fields follow the date flags, matching the position of the version 13
                // block on the reading side.
                binwrite.Write(saveFileNameOffer);
                binwrite.Write(saveFilePathOffer);
                binwrite.Write(saveFileOfferPrintDate.ToString());
                binwrite.Write(saveFileOfferDocumentDate.ToString());
                binwrite.Write(boolOptimizePerformance.ToString());
                binwrite.Write(boolAdvancedSearchAuto.ToString());
                binwrite.Write(boolAdvancedSearchOpen.ToString());
                binwrite.Write(boolUnmarkNewAuto.ToString());
                binwrite.Write(boolUnmarkNewDays.ToString());
                binwrite.Write(intUnmarkNewDays.ToString());
                // Written between intUnmarkNewDays and maxDropDown, where LoadSettings expects the
                // version 4 substring flag.
                binwrite.Write(boolIncludeAllSubstrings.ToString());
                binwrite.Write(maxDropDown.ToString());
                binwrite.Write(fillCustomerComboBoxes.ToString());
                binwrite.Write(customerSearchHistory.ToString());
                binwrite.Write(boolInsertDocumentAgreement.ToString());
                binwrite.Write(boolInsertDocumentAgreementAsk.ToString());
                binwrite.Write(boolInsertDocumentCancel.ToString());
                binwrite.Write(boolInsertDocumentCancelAsk.ToString());
                binwrite.Write(pdfTitle);
                binwrite.Write(pdfAuthor);
                binwrite.Write(pdfSubject);
                binwrite.Write(pdfKeywords);
                binwrite.Write(pdfSecurityBill.ToString());
                binwrite.Write(pdfSecurityBillRemind.ToString());
                binwrite.Write(pdfSecurityCreditBill.ToString());
                binwrite.Write(pdfSecurityDocumentAgreement.ToString());
                binwrite.Write(pdfSecurityDocumentCustomer.ToString());
                binwrite.Write(pdfSecurityDocumentCancel.ToString());
                binwrite.Write(pdfUserPassword);
                binwrite.Write(pdfOwnerPassword);
                binwrite.Write(pdfEncrypted40Bit.ToString());
                binwrite.Write(pdfPermitAccessibilityExtractContent.ToString());
                binwrite.Write(pdfPermitAnnotations.ToString());
                binwrite.Write(pdfPermitAssembleDocument.ToString());
                binwrite.Write(pdfPermitExtractContent.ToString());
                binwrite.Write(pdfPermitFormsFill.ToString());
                binwrite.Write(pdfPermitFullQualityPrint.ToString());
                binwrite.Write(pdfPermitModifyDocument.ToString());
                binwrite.Write(pdfPermitPrint.ToString());
                // sqlOrderResults is written as held; on loading, anything other than ASC, DESC or
                // empty is discarded.
                binwrite.Write(sqlOrderResults);
                binwrite.Write(emailSmptServer);
                binwrite.Write(emailPort);
                binwrite.Write(emailTimeOut.ToString());
                binwrite.Write(emailPickupDirectoryLocation);
                binwrite.Write(emailSpecifiedPickupDirectory.ToString());
                binwrite.Write(emailFileName);
                binwrite.Write(emailWait.ToString());
                binwrite.Write(emailMax.ToString());
                binwrite.Write(emailPreventSleepMode.ToString());
                // The credentials pass through EnCryptString so that DeCryptString in LoadSettings
                // restores them.
                binwrite.Write(EnCryptString(emailUsername));
                binwrite.Write(EnCryptString(emailPassword));
                binwrite.Write(emailSsl.ToString());
                // Culture and code page come after the e-mail credentials, the position
                // LoadSettings expects in a version 20 file.
                binwrite.Write(cultureName);
                binwrite.Write(encodingCodePage.ToString());
                binwrite.Write(intUpdateCurrentListMax.ToString());
                binwrite.Write(saveFileNameTextDocument);
                binwrite.Write(saveFilePathTextDocument);
                binwrite.Write(saveFileDateTextDocument.ToString());
                binwrite.Write(customerSuggestCity.ToString());
                binwrite.Write(customerAddCitiesCapital.ToString());
                binwrite.Write(customerAddCities.ToString());
                // Last value of the version 20 layout, read only when the marker's version is at
                // least 20.
                binwrite.Write(customerSuggestCountry.ToString());

                // Closing the FileStream writes out its buffered data before success is reported.
                binfile.Close();

                Text = strTitle;

                return true;
            }
            catch
            {
                try
                {
                    binfile.Close();
                }
                catch
                {
                }

                // While retrying, a saving notice is appended to the window title. Both the
                // success path and the final failure path restore strTitle.
                Text = strTitle + " (Sparar Inställningar...)";
                System.Threading.Thread.Sleep((int)this.timeBetweenSaveLoad);
            }
        }

        try
        {
            binfile.Close();
        }
        catch
        {
        }

        // Restores the title after all attempts have failed.
        Text = strTitle;

        return false;
    }
}
}
