/*
 * Reads and writes the form's settings as length-prefixed strings in binary files under
 * binDirectory. LoadSettings reads EEset.bin and takes a layout number from the header string. It
 * reads each later group of fields only when that number shows the file contains it, and sets
 * defaults for a few newer flags. SaveSettings writes EEset.bin in layout 20, and
 * SaveSimplifiedSettings writes only the header, culture name and code page to EEset_Simple.bin.
 * All three retry up to an attempt limit, sleeping timeBetweenSaveLoad between tries, and the
 * write order in SaveSettings must match the order in which LoadSettings reads layout 20.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data.Common;
using System.Drawing.Printing;
using System.Management;
using BarcodeLib;
using System.Xml.Schema;
using System.Threading;
using System.Drawing.Imaging;
namespace Ekonomi
{
    public partial class StatisticsTableView : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns true once every field has been read. Returns false at once if EEset.bin does not
        /// exist, or after maxLoadAttempts tries that each failed with another exception, such as
        /// an unparsable value or a locked file. Fields are assigned as they are read, so a failed
        /// attempt can leave some fields holding values from the file and the rest unchanged.
        /// </summary>
        private bool LoadSettings()
        {
            localIpAddress = GetInformationIpAddress();

            // The title is saved here so it can be put back on both exit paths, the successful
            // read and the exhausted retry loop.
            string TmpTitle = this.Text;
            // ProcessStart runs once before the loop, while ProcessStop in the finally block runs
            // at the end of every attempt, including the attempt that returns.
            ProcessStart();
            FileStream FS = null;
            int I = 0;
            while (I < maxLoadAttempts)
            {
                try
                {
                    // The file is opened read-only. A FileNotFoundException from this constructor
                    // is the one failure that ends the method with false instead of retrying.
                    FS = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);

                    BinaryReader BR = new BinaryReader(FS);
                    // BinaryReader.ReadString reads a length-prefixed string, the form that
                    // BinaryWriter.Write(string) produces in SaveSettings, so every value in the
                    // file, numbers and flags included, is one such string.
                    string StrLoad = BR.ReadString();
                    Int16 SettingsVersion = 0;
                    // The header is "Settings" followed by the layout number. "Settings9" has nine
                    // characters and Substring(8,1) gives 9. "Settings20" has ten and
                    // Substring(8,2) gives 20. Any other length leaves the number at 0, so the
                    // file is read as the oldest layout and every "<= 14" and "<= 13" block is
                    // included.
                    if (StrLoad.Length == 9)
                    {
                        SettingsVersion = Convert.ToInt16(StrLoad.Substring(8, 1));
                    }
                    else if (StrLoad.Length == 10)
                    {
                        SettingsVersion = Convert.ToInt16(StrLoad.Substring(8, 2));
                    }
                    // Layouts up to 14 start with five price-group names before the document
                    // sizes. Later layouts, including the layout 20 that SaveSettings writes, go
                    // straight to the document-size count.
                    if (SettingsVersion <= 14)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch (Exception)
                        {
                        }
                        // The count is fixed at five because this list has no stored count in the
                        // file.
                        priceGroup = new PriceGroup[5];
                        int J = 0;
                        while (J < priceGroup.Length)
                        {
                            priceGroup[J] = new PriceGroup();
                            priceGroup[J].Name = BR.ReadString();
                            J++;
                        }
                    }
                    // Every value is stored as a string and parsed with Convert. The pixel
                    // density and the sizes, written as "37,8" or "37.8" depending on the
                    // culture, are read with either separator.
                    Int16 NumberDocumentSize = Convert.ToInt16(BR.ReadString());
                    floatPixelPerCm = Convert.ToSingle(BR.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    try
                    {
                        documentSize = null;
                    }
                    catch (Exception)
                    {
                    }
                    // A count of 0 gives an empty array, and both loops below then do nothing. A
                    // negative count throws, which counts as a failed attempt and is retried.
                    documentSize = new DocumentSize[NumberDocumentSize];

                    int U = 0;
                    while (U < documentSize.Length)
                    {
                        documentSize[U] = new DocumentSize();
                        U++;
                    }

                    int A = 0;
                    while (A < NumberDocumentSize)
                    {
                        // Each value is parsed as a float and then widened to double, so it passes
                        // through single precision on its way in.
                        documentSize[A].X = (double)Convert.ToSingle(BR.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[A].Y = (double)Convert.ToSingle(BR.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[A].Name = BR.ReadString();

                        // Sizes are clamped into 1..99 after reading: 120.5 becomes 99 and 0.4
                        // becomes 1. The pixel density read above is not clamped.
                        if (documentSize[A].X > 99)
                        {
                            documentSize[A].X = 99;
                        }
                        if (documentSize[A].X < 1)
                        {
                            documentSize[A].X = 1;
                        }
                        if (documentSize[A].Y > 99)
                        {
                            documentSize[A].Y = 99;
                        }
                        if (documentSize[A].Y < 1)
                        {
                            documentSize[A].Y = 1;
                        }
                        A++;
                    }
                    // Layouts up to 14 carry, in this order, terms, units, then currencies (only
                    // for layout 13 and below), VAT rates, countries and titles. Each list is a
                    // count followed by that many records.
                    if (SettingsVersion <= 14)
                    {
                        Int16 NumberTerms = Convert.ToInt16(BR.ReadString());
                        try
                        {
                            term = null;
                        }
                        catch (Exception)
                        {
                        }
                        term = new Terms[NumberTerms];
                        int V = 0;
                        while (V < term.Length)
                        {
                            term[V] = new Terms();
                            V++;
                        }
                        int B = 0;
                        while (B < NumberTerms)
                        {
                            term[B].Name = BR.ReadString();
                            // Days is parsed with Convert.ToInt16, so text outside -32768..32767
                            // throws OverflowException and the whole attempt is retried.
                            term[B].Days = Convert.ToInt16(BR.ReadString());
                            B++;
                        }
                        if (SettingsVersion <= 14)
                        {
                            Int16 NumberUnits = Convert.ToInt16(BR.ReadString());
                            try
                            {
                                unit = null;
                            }
                            catch (Exception)
                            {
                            }
                            unit = new Units[NumberUnits];
                            int D = 0;
                            while (D < unit.Length)
                            {
                                unit[D] = new Units();
                                D++;
                            }
                            int C = 0;
                            while (C < NumberUnits)
                            {
                                unit[C].Name = BR.ReadString();
                                unit[C].Abbreviation = BR.ReadString();
                                C++;
                            }
                        }
                    }

                    // Currency records exist only in layouts 13 and below. A layout-9 record holds
                    // twelve strings, a layout-10 record adds RoundUp and RoundDown for fourteen,
                    // and layout 11 onward adds Default for fifteen.
                    if (SettingsVersion <= 13)
                    {
                        Int16 NumberCurrencies = Convert.ToInt16(BR.ReadString());
                        try
                        {
                            currency = null;
                        }
                        catch (Exception)
                        {
                        }
                        currency = new Currencies[NumberCurrencies];
                        int E = 0;
                        while (E < currency.Length)
                        {
                            currency[E] = new Currencies();
                            E++;
                        }
                        int I2 = 0;
                        while (I2 < NumberCurrencies)
                        {
                            currency[I2].International = BR.ReadString();
                            currency[I2].Name = BR.ReadString();
                            currency[I2].Abbreviation = BR.ReadString();
                            // Convert.ToBoolean accepts "True" and "False" in any letter case,
                            // which is what bool.ToString wrote. Any other text throws and fails
                            // the attempt.
                            currency[I2].Suffix = Convert.ToBoolean(BR.ReadString());
                            currency[I2].Decimals = Convert.ToInt16(BR.ReadString());
                            // Round, Ignore and Redebit are parsed with the current culture's
                            // number format, without the separator replacement used for the sizes
                            // above.
                            currency[I2].Round = Convert.ToDouble(BR.ReadString());
                            currency[I2].Divider = Convert.ToBoolean(BR.ReadString());
                            currency[I2].StringDivider = BR.ReadString();
                            currency[I2].UseInternational = Convert.ToBoolean(BR.ReadString());
                            currency[I2].UseAbbreviation = Convert.ToBoolean(BR.ReadString());
                            currency[I2].Ignore = Convert.ToDouble(BR.ReadString());
                            currency[I2].Redebit = Convert.ToDouble(BR.ReadString());
                            if (SettingsVersion >= 10)
                            {
                                currency[I2].RoundUp = Convert.ToBoolean(BR.ReadString());
                                currency[I2].RoundDown = Convert.ToBoolean(BR.ReadString());
                            }
                            if (SettingsVersion >= 11)
                            {
                                currency[I2].Default = Convert.ToBoolean(BR.ReadString());
                            }
                            I2++;
                        }
                    }
                    if (SettingsVersion <= 14)
                    {
                        Int16 NumberVats = Convert.ToInt16(BR.ReadString());
                        try
                        {
                            vat = null;
                        }
                        catch (Exception)
                        {
                        }
                        vat = new Vats[NumberVats];
                        int F = 0;
                        while (F < vat.Length)
                        {
                            vat[F] = new Vats();
                            F++;
                        }
                        int J2 = 0;
                        while (J2 < NumberVats)
                        {
                            vat[J2].Name = BR.ReadString();
                            // Percentage is also parsed with the current culture's number format.
                            vat[J2].Percentage = Convert.ToSingle(BR.ReadString());
                            J2++;
                        }
                        if (SettingsVersion <= 14)
                        {
                            // Each country record is a name followed by a currency string.
                            Int16 NumberCountries = Convert.ToInt16(BR.ReadString());
                            try
                            {
                                country = null;
                            }
                            catch (Exception)
                            {
                            }
                            country = new Countries[NumberCountries];
                            int G = 0;
                            while (G < country.Length)
                            {
                                country[G] = new Countries();
                                G++;
                            }
                            int K = 0;
                            while (K < NumberCountries)
                            {
                                country[K].Name = BR.ReadString();
                                country[K].Currency = BR.ReadString();
                                K++;
                            }
                        }
                        if (SettingsVersion <= 14)
                        {
                            Int16 NumberTitles = Convert.ToInt16(BR.ReadString());
                            try
                            {
                                title = null;
                            }
                            catch (Exception)
                            {
                            }
                            title = new Titles[NumberTitles];
                            int H = 0;
                            while (H < title.Length)
                            {
                                title[H] = new Titles();
                                H++;
                            }
                            int L = 0;
                            while (L < NumberTitles)
                            {
                                title[L].Name = BR.ReadString();
                                L++;
                            }
                        }
                    }
                    // From here on the fields appear in every layout. For layout 20 the reads
                    // match the writes in SaveSettings one for one, starting at
                    // boolMessageValidate.
                    boolMessageValidate = Convert.ToBoolean(BR.ReadString());
                    boolMessageDelete = Convert.ToBoolean(BR.ReadString());
                    boolMessageHelp = Convert.ToBoolean(BR.ReadString());
                    searchMaxResults = Convert.ToInt16(BR.ReadString());
                    // Number-series, OCR, reminder and standard-discount settings appear only up
                    // to layout 14. SaveSettings does not write them, so after a layout-20 file is
                    // loaded these fields keep whatever values they already held.
                    if (SettingsVersion <= 14)
                    {
                        minimumOrderNumber = Convert.ToInt32(BR.ReadString());
                        separateOrderNumber = Convert.ToBoolean(BR.ReadString());
                        increamentOrderNumber = Convert.ToInt32(BR.ReadString());
                        minimumTicketNumber = Convert.ToInt32(BR.ReadString());
                        increamentTicketNumber = Convert.ToInt32(BR.ReadString());
                        minimumAgreementNumber = Convert.ToInt32(BR.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(BR.ReadString());
                        minimumCustomerNumber = Convert.ToInt32(BR.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(BR.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(BR.ReadString());
                        minimumBillNumber = Convert.ToInt32(BR.ReadString());
                        increamentBillNumber = Convert.ToInt32(BR.ReadString());
                        minimumCreditBillNumber = Convert.ToInt32(BR.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(BR.ReadString());
                        minimumFeeNumber = Convert.ToInt32(BR.ReadString());
                        increamentFeeNumber = Convert.ToInt32(BR.ReadString());
                        ocrUse = Convert.ToBoolean(BR.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(BR.ReadString());
                        ocrBillNumber = Convert.ToBoolean(BR.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(BR.ReadString());
                        ocrCustomerNumberOrder = Convert.ToInt16(BR.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(BR.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(BR.ReadString());
                        maximumOcrNumber = Convert.ToInt16(BR.ReadString());
                        minimumOcrNumber = Convert.ToInt16(BR.ReadString());
                        fillOcrNumber = BR.ReadString();
                        maxBillRemind = Convert.ToInt16(BR.ReadString());
                        feeBillRemind = Convert.ToInt16(BR.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(BR.ReadString());
                        boolRebillRees = Convert.ToBoolean(BR.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(BR.ReadString());
                        strUpdateFeeDescription = BR.ReadString();
                        // The discount list is a count followed by one percentage string per
                        // entry, each parsed with the current culture.
                        Int16 NumberStandardDiscounts = Convert.ToInt16(BR.ReadString());

                        try
                        {
                            standardDiscount = null;
                        }
                        catch (Exception)
                        {
                        }
                        standardDiscount = new StandardDiscounts[NumberStandardDiscounts];

                        int U2 = 0;
                        while (U2 < standardDiscount.Length)
                        {
                            standardDiscount[U2] = new StandardDiscounts();
                            U2++;
                        }

                        int A2 = 0;
                        while (A2 < NumberStandardDiscounts)
                        {
                            standardDiscount[A2].Percent = Convert.ToSingle(BR.ReadString());
                            A2++;
                        }
                    }

                    saveFileAuto = Convert.ToBoolean(BR.ReadString());
                    saveFileResolution = Convert.ToInt16(BR.ReadString());
                    saveFileBit = Convert.ToInt16(BR.ReadString());
                    saveFileFormat = BR.ReadString();
                    saveFileTransparent = Convert.ToBoolean(BR.ReadString());
                    saveFileNameBill = BR.ReadString();
                    saveFileNameBillRemind = BR.ReadString();
                    saveFileNameCreditBill = BR.ReadString();
                    saveFilePathBill = BR.ReadString();
                    saveFilePathBillRemind = BR.ReadString();
                    saveFilePathCreditBill = BR.ReadString();
                    // Each ">= n" block reads fields that first appear in layout n. For an older
                    // file the block is skipped and those fields keep their current values.
                    if (SettingsVersion >= 2)
                    {
                        saveFileNameDocumentCustomer = BR.ReadString();
                        saveFileNameDocumentAgreement = BR.ReadString();
                        saveFileNameDocumentCancel = BR.ReadString();
                        saveFilePathDocumentCustomer = BR.ReadString();
                        saveFilePathDocumentAgreement = BR.ReadString();
                        saveFilePathDocumentCancel = BR.ReadString();
                    }
                    if (SettingsVersion >= 3)
                    {
                        saveFileBillPrintDate = Convert.ToBoolean(BR.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(BR.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(BR.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(BR.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(BR.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(BR.ReadString());
                        saveFileBillDocumentDate = Convert.ToBoolean(BR.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(BR.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(BR.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(BR.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(BR.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(BR.ReadString());
                    }
                    if (SettingsVersion >= 13)
                    {
                        saveFileNameOffer = BR.ReadString();
                        saveFilePathOffer = BR.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(BR.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(BR.ReadString());
                    }
                    boolOptimizePerformance = Convert.ToBoolean(BR.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(BR.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(BR.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(BR.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(BR.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(BR.ReadString());
                    if (SettingsVersion >= 4)
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(BR.ReadString());
                    }
                    maxDropDown = Convert.ToInt16(BR.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(BR.ReadString());
                    customerSearchHistory = Convert.ToInt16(BR.ReadString());
                    if (SettingsVersion >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(BR.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(BR.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(BR.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(BR.ReadString());
                    }
                    if (SettingsVersion >= 4)
                    {
                        pdfTitle = BR.ReadString();
                        pdfAuthor = BR.ReadString();
                        pdfSubject = BR.ReadString();
                        pdfKeywords = BR.ReadString();
                        pdfSecurityBill = Convert.ToBoolean(BR.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(BR.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(BR.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(BR.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(BR.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(BR.ReadString());
                        pdfUserPassword = BR.ReadString();
                        pdfOwnerPassword = BR.ReadString();
                        pdfEncrypted40Bit = Convert.ToBoolean(BR.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(BR.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(BR.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(BR.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(BR.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(BR.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(BR.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(BR.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(BR.ReadString());
                    }
                    if (SettingsVersion >= 6)
                    {
                        string tmp = BR.ReadString();
                        sqlOrderResults = tmp;
                        // Only "ASC", "DESC" or an empty string are kept, with case-sensitive
                        // comparison. Anything else, such as "asc" or "DESC ", is replaced by an
                        // empty string.
                        if (tmp != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
                        {
                            sqlOrderResults = "";
                        }
                    }
                    if (SettingsVersion >= 7)
                    {
                        emailSmptServer = BR.ReadString();
                        emailPort = BR.ReadString();
                        emailTimeOut = Convert.ToInt16(BR.ReadString());
                        emailPickupDirectoryLocation = BR.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(BR.ReadString());
                        emailFileName = BR.ReadString();
                    }
                    if (SettingsVersion >= 9)
                    {
                        emailWait = Convert.ToInt16(BR.ReadString());
                        emailMax = Convert.ToInt16(BR.ReadString());
                    }
                    // The blocks follow their position in the file, not their layout number.
                    // Layout 16 and 17 fields come before the layout 8 culture fields because
                    // SaveSettings writes them in that order.
                    if (SettingsVersion >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(BR.ReadString());
                    }
                    if (SettingsVersion >= 17)
                    {
                        // The stored strings go through DeCryptString, the counterpart of the
                        // EnCryptString calls in SaveSettings.
                        emailUsername = DeCryptString(BR.ReadString());
                        emailPassword = DeCryptString(BR.ReadString());
                        emailSsl = Convert.ToBoolean(BR.ReadString());
                    }
                    if (SettingsVersion >= 8)
                    {
                        cultureName = BR.ReadString();
                        encodingCodePage = Convert.ToInt32(BR.ReadString());
                    }
                    if (SettingsVersion >= 12)
                    {
                        intUpdateCurrentListMax = Convert.ToInt32(BR.ReadString());
                    }
                    if (SettingsVersion >= 18)
                    {
                        saveFileNameTextDocument = BR.ReadString();
                        saveFilePathTextDocument = BR.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(BR.ReadString());
                    }
                    // Files older than layout 19 or 20 have no customer suggestion flags. Explicit
                    // defaults are set instead: city and country suggestion on, adding cities off.
                    if (SettingsVersion >= 19)
                    {
                        customerSuggestCity = Convert.ToBoolean(BR.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(BR.ReadString());
                        customerAddCities = Convert.ToBoolean(BR.ReadString());
                    }
                    else
                    {
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }
                    if (SettingsVersion >= 20)
                    {
                        customerSuggestCountry = Convert.ToBoolean(BR.ReadString());
                    }
                    else
                    {
                        customerSuggestCountry = true;
                    }

                    // Out-of-range email values fall back to 1, not to the nearest bound, so both
                    // 0 and 12000 become 1. The check also covers files older than layout 7 or 9,
                    // where these fields were not read and kept their previous values.
                    if (emailTimeOut < 1 || emailTimeOut > 9999)
                    {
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

                    FS.Close();

                    this.Text = TmpTitle;
                    return true;
                }
                catch (Exception Ex)
                {
                    // FS is still null if the FileStream constructor threw, and the empty catch
                    // absorbs the exception that Close then raises.
                    try
                    {
                        FS.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // Only a missing file ends the loop early. Format and overflow errors from a
                    // damaged file sleep and retry like a locked file does, so a damaged file uses
                    // up every attempt before false is returned.
                    if (Ex is FileNotFoundException)
                    {
                        return false;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                    }
                }
                finally
                {
                    ProcessStop();
                }
                I++;
            }
            // This point is reached only when every attempt failed with something other than
            // FileNotFoundException.
            this.Text = TmpTitle;
            return false;
        }

        /// <summary>
        /// Writes the same "Settings20" header followed only by the culture name and the code page
        /// as text. Returns true on the first successful attempt and false after maxSaveAttempts
        /// failures. Unlike SaveSettings, it does not touch the title bar.
        /// </summary>
        private bool SaveSimplifiedSettings()
        {
            FileStream FS = null;
            int I = 0;
            while (I < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create creates the file or truncates an existing one, so each
                    // attempt starts from an empty file and no older bytes remain after the new
                    // content.
                    FS = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);

                    BinaryWriter BW = new BinaryWriter(FS);
                    BW.Write("Settings20");        //Innehåller version - starta med "Settings"
                    BW.Write(cultureName);
                    // The code page is written as text, matching the ToString-then-Convert pattern
                    // used for every number in these files.
                    BW.Write(encodingCodePage.ToString());

                    FS.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        FS.Close();
                    }
                    catch (Exception)
                    {
                    }
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
                I++;
            }
            // After the loop FS is closed once more and any exception, including one from a null
            // FS, is ignored.
            try
            {
                FS.Close();
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Writes EEset.bin in layout 20: the header, the document sizes, then every setting field
        /// of the newer layouts, each as a string. The lists that layouts up to 14 held are not
        /// written, so LoadSettings skips them when it reads a file produced here. Returns true on
        /// success and false after maxSaveAttempts failures.
        /// </summary>
        private bool SaveSettings()
        {
            string TmpTitle = this.Text;

            FileStream FS = null;
            int I = 0;
            while (I < maxSaveAttempts)
            {
                try
                {
                    FS = new FileStream(binDirectory + "EEset.bin", FileMode.Create);

                    BinaryWriter BW = new BinaryWriter(FS);
                    // LoadSettings reads this header as layout 20. A new field must be written at
                    // the same position LoadSettings reads it, and the number here must be raised
                    // so the read can be guarded by a matching ">=" check.
                    BW.Write("Settings20");        //Innehåller version - starta med "Settings"
                    // The count comes before the pixel density, and each size follows as X, Y and
                    // Name, which is the order LoadSettings reads them.
                    BW.Write(documentSize.Length.ToString());
                    BW.Write(floatPixelPerCm.ToString());

                    int A = 0;
                    while (A < documentSize.Length)
                    {
                        // X and Y are written unchecked. The 1..99 clamp applies only when they
                        // are read back.
                        BW.Write(documentSize[A].X.ToString());        //Struktur DocumentSize
                        BW.Write(documentSize[A].Y.ToString());        //Struktur DocumentSize
                        BW.Write(documentSize[A].Name);        //Struktur DocumentSize
                        A++;
                    }
                    // bool.ToString writes "True" or "False", which Convert.ToBoolean parses on
                    // load.
                    BW.Write(boolMessageValidate.ToString());
                    BW.Write(boolMessageDelete.ToString());
                    BW.Write(boolMessageHelp.ToString());
                    BW.Write(searchMaxResults.ToString());
                    BW.Write(saveFileAuto.ToString());
                    BW.Write(saveFileResolution.ToString());
                    BW.Write(saveFileBit.ToString());
                    BW.Write(saveFileFormat);
                    BW.Write(saveFileTransparent.ToString());
                    BW.Write(saveFileNameBill);
                    BW.Write(saveFileNameBillRemind);
                    BW.Write(saveFileNameCreditBill);
                    BW.Write(saveFilePathBill);
                    BW.Write(saveFilePathBillRemind);
                    BW.Write(saveFilePathCreditBill);
                    BW.Write(saveFileNameDocumentCustomer);
                    BW.Write(saveFileNameDocumentAgreement);
                    BW.Write(saveFileNameDocumentCancel);
                    BW.Write(saveFilePathDocumentCustomer);
                    BW.Write(saveFilePathDocumentAgreement);
                    BW.Write(saveFilePathDocumentCancel);

                    BW.Write(saveFileBillPrintDate.ToString());
                    BW.Write(saveFileBillRemindPrintDate.ToString());
                    BW.Write(saveFileCreditBillPrintDate.ToString());
                    BW.Write(saveFileDocumentCustomerPrintDate.ToString());
                    BW.Write(saveFileDocumentAgreementPrintDate.ToString());
                    BW.Write(saveFileDocumentCancelPrintDate.ToString());
                    BW.Write(saveFileBillDocumentDate.ToString());
                    BW.Write(saveFileBillRemindDocumentDate.ToString());
                    BW.Write(saveFileCreditBillDocumentDate.ToString());
                    BW.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    BW.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    BW.Write(saveFileDocumentCancelDocumentDate.ToString());

                    BW.Write(saveFileNameOffer);
                    BW.Write(saveFilePathOffer);
                    BW.Write(saveFileOfferPrintDate.ToString());
                    BW.Write(saveFileOfferDocumentDate.ToString());

                    BW.Write(boolOptimizePerformance.ToString());
                    BW.Write(boolAdvancedSearchAuto.ToString());
                    BW.Write(boolAdvancedSearchOpen.ToString());
                    BW.Write(boolUnmarkNewAuto.ToString());
                    BW.Write(boolUnmarkNewDays.ToString());
                    BW.Write(intUnmarkNewDays.ToString());
                    BW.Write(boolIncludeAllSubstrings.ToString());
                    BW.Write(maxDropDown.ToString());
                    BW.Write(fillCustomerComboBoxes.ToString());
                    BW.Write(customerSearchHistory.ToString());

                    BW.Write(boolInsertDocumentAgreement.ToString());
                    BW.Write(boolInsertDocumentAgreementAsk.ToString());
                    BW.Write(boolInsertDocumentCancel.ToString());
                    BW.Write(boolInsertDocumentCancelAsk.ToString());

                    BW.Write(pdfTitle);
                    BW.Write(pdfAuthor);
                    BW.Write(pdfSubject);
                    BW.Write(pdfKeywords);
                    BW.Write(pdfSecurityBill.ToString());
                    BW.Write(pdfSecurityBillRemind.ToString());
                    BW.Write(pdfSecurityCreditBill.ToString());
                    BW.Write(pdfSecurityDocumentAgreement.ToString());
                    BW.Write(pdfSecurityDocumentCustomer.ToString());
                    BW.Write(pdfSecurityDocumentCancel.ToString());
                    BW.Write(pdfUserPassword);
                    BW.Write(pdfOwnerPassword);
                    BW.Write(pdfEncrypted40Bit.ToString());
                    BW.Write(pdfPermitAccessibilityExtractContent.ToString());
                    BW.Write(pdfPermitAnnotations.ToString());
                    BW.Write(pdfPermitAssembleDocument.ToString());
                    BW.Write(pdfPermitExtractContent.ToString());
                    BW.Write(pdfPermitFormsFill.ToString());
                    BW.Write(pdfPermitFullQualityPrint.ToString());
                    BW.Write(pdfPermitModifyDocument.ToString());
                    BW.Write(pdfPermitPrint.ToString());
                    // sqlOrderResults is written as is. A value other than "ASC", "DESC" or an
                    // empty string becomes an empty string on the next load.
                    BW.Write(sqlOrderResults);

                    BW.Write(emailSmptServer);
                    BW.Write(emailPort);
                    // emailTimeOut, emailWait and emailMax are written without a range check. The
                    // 1..9999 rule is applied only by LoadSettings.
                    BW.Write(emailTimeOut.ToString());
                    BW.Write(emailPickupDirectoryLocation);
                    BW.Write(emailSpecifiedPickupDirectory.ToString());
                    BW.Write(emailFileName);
                    BW.Write(emailWait.ToString());
                    BW.Write(emailMax.ToString());
                    BW.Write(emailPreventSleepMode.ToString());
                    // Username and password are passed through EnCryptString, and LoadSettings
                    // reverses this with DeCryptString.
                    BW.Write(EnCryptString(emailUsername));
                    BW.Write(EnCryptString(emailPassword));
                    BW.Write(emailSsl.ToString());

                    // Culture name and code page are written after the email block, the position
                    // LoadSettings reads them from, even though they belong to layout 8.
                    BW.Write(cultureName);
                    BW.Write(encodingCodePage.ToString());

                    BW.Write(intUpdateCurrentListMax.ToString());

                    BW.Write(saveFileNameTextDocument);
                    BW.Write(saveFilePathTextDocument);
                    BW.Write(saveFileDateTextDocument.ToString());

                    // The customer suggestion flags go last, as layout 19 and 20 fields. Files
                    // without them get the defaults set in LoadSettings.
                    BW.Write(customerSuggestCity.ToString());
                    BW.Write(customerAddCitiesCapital.ToString());
                    BW.Write(customerAddCities.ToString());
                    BW.Write(customerSuggestCountry.ToString());

                    FS.Close();

                    this.Text = TmpTitle;
                    return true;
                }
                catch (Exception)
                {
                    // FS is null if the constructor threw, and the empty catch covers the failing
                    // Close in that case.
                    try
                    {
                        FS.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // While waiting to retry, the title bar shows a suffix after the original
                    // title. The title is reset to TmpTitle on success or after the last attempt.
                    this.Text = TmpTitle + " (Sparar Inställningar...)";
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
                I++;
            }
            try
            {
                FS.Close();
            }
            catch (Exception)
            {
            }
            // The title is restored even when every attempt failed, so the retry suffix does not
            // stay visible.
            this.Text = TmpTitle;
            return false;
        }
    }
}
