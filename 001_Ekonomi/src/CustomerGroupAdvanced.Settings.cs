/*
 * Loads and saves the form's settings as a fixed sequence of length-prefixed strings in binary
 * files under binDirectory. LoadSettings reads EEset.bin and takes a format version from the
 * trailing digits of the file's first string. That version decides which sections are present, so
 * files in older formats still load. SaveSettings always writes the version-20 format with its
 * fields in exactly the order LoadSettings reads them for that version, while
 * SaveSimplifiedSettings writes only the marker, culture name and code page to EEset_Simple.bin.
 * All three methods retry a failed attempt after sleeping timeBetweenSaveLoad, and they share the
 * form's settings fields.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{

#region	Settings

    public partial class CustomerGroupAdvanced : Form
    {
        /// <summary>
        /// Reads EEset.bin into the form's settings fields and returns true after a complete read.
        /// It returns false at once if the file does not exist, and false after maxLoadAttempts
        /// failed attempts. Every attempt restarts from the beginning of the file. The form's Text
        /// is captured first and put back both on success and on final failure.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettings()
        {
            // Fetched before the file loop, so localIpAddress is set whether or not the settings
            // load.
            localIpAddress = this.GetInformationIpAddress();
            var strText = Text;
            ProcessStart();
            // Declared outside the loop so the catch block can close it. It is still null when the
            // FileStream constructor itself threw.
            FileStream binEEset = null;
            for (int i1 = 0; i1 < maxLoadAttempts; i1++)
            {
                try
                {
                    // Opened read-only. FileNotFoundException from this constructor is the one
                    // failure that ends the loop early instead of retrying.
                    binEEset = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    var binRead = new BinaryReader(binEEset);
                    // BinaryReader.ReadString reads one length-prefixed string, the form
                    // BinaryWriter.Write(string) produces in SaveSettings. Every value in the file
                    // is one such string, read in a fixed order, so a single extra or missing read
                    // shifts every value after it.
                    var strSetMark = binRead.ReadString();
                    short I = 0;
                    if (strSetMark.Length == 9)
                    {
                        I = Convert.ToInt16(strSetMark.Substring(8, 1));
                    }
                    else if (strSetMark.Length == 10)
                    {
                        I = Convert.ToInt16(strSetMark.Substring(8, 2));
                    }

                    // Formats up to 14 start with price-group names right after the marker.
                    // SaveSettings does not write them, so for a version-20 file the next read is
                    // the document-size count.
                    if (I <= 14)
                    {
                        #region OLD

                        try
                        {
                            priceGroup = null;
                        }
                        catch
                        {
                        }

                        // Exactly five names are read, at indices 0 to 4, and the new array
                        // replaces any earlier one.
                        priceGroup = new PriceGroup[5];
                        for (int i = 0; i <= 4; i++)
                        {
                            priceGroup[i] = new PriceGroup();
                            priceGroup[i].Name = binRead.ReadString();
                        }

                        #endregion
                    }

                    // Every number in this file is stored as a string and parsed back with
                    // Convert; the pixel density and the sizes take either a decimal comma or a
                    // point. A value that does not parse throws and the attempt is retried.
                    short intDocumentSize = Convert.ToInt16(binRead.ReadString());
                    floatPixelPerCm = Convert.ToSingle(binRead.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    try
                    {
                        documentSize = null;
                    }
                    catch
                    {
                    }

                    // The stored count sizes the array. A count of 0 gives an empty array and no
                    // size entries are read. A negative count makes the array creation throw,
                    // which counts as a failed attempt.
                    documentSize = new DocumentSize[intDocumentSize];
                    for (int i2 = 0; i2 <= documentSize.Length - 1; i2++)
                    {
                        documentSize[i2] = new DocumentSize();
                    }

                    for (int i3 = 0; i3 <= intDocumentSize - 1; i3++)
                    {
                        // X and Y are parsed as float and then widened to double.
                        double doubleX = Convert.ToSingle(binRead.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[i3].X = doubleX;
                        double doubleY = Convert.ToSingle(binRead.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[i3].Y = doubleY;
                        documentSize[i3].Name = binRead.ReadString();
                        {
                            var withBlock = documentSize[i3];
                            // Each dimension is clamped into 1 to 99 after reading, so a stored X
                            // of 120 becomes 99 and 0.5 becomes 1. The name is taken as read.
                            if (withBlock.X > 99d)
                                withBlock.X = 99d;
                            if (withBlock.X < 1d)
                                withBlock.X = 1d;
                            if (withBlock.Y > 99d)
                                withBlock.Y = 99d;
                            if (withBlock.Y < 1d)
                                withBlock.Y = 1d;
                        }
                    }

                    // Payment terms, and nested inside them units, exist only in formats up to 14.
                    // Each section is a count followed by that many records: name and days for a
                    // term, name and abbreviation for a unit.
                    if (I <= 14)
                    {
                        #region Old

                        short intTerm = Convert.ToInt16(binRead.ReadString());
                        try
                        {
                            term = null;
                        }
                        catch
                        {
                        }

                        term = new Terms[intTerm];
                        for (int i4 = 0; i4 <= term.Length - 1; i4++)
                        {
                            term[i4] = new Terms();
                        }

                        for (int i5 = 0; i5 <= intTerm - 1; i5++)
                        {
                            term[i5].Name = binRead.ReadString();
                            term[i5].Days = Convert.ToInt16(binRead.ReadString());
                        }

                        if (I <= 14)
                        {
                            #region Old

                            short intUnit = Convert.ToInt16(binRead.ReadString());
                            try
                            {
                                unit = null;
                            }
                            catch
                            {
                            }

                            unit = new Units[intUnit];
                            for (int i6 = 0; i6 <= unit.Length - 1; i6++)
                            {
                                unit[i6] = new Units();
                            }

                            for (int i7 = 0; i7 <= intUnit - 1; i7++)
                            {
                                unit[i7].Name = binRead.ReadString();
                                unit[i7].Abbreviation = binRead.ReadString();
                            }

                            #endregion
                        }

                        #endregion
                    }

                    // Currencies are present one version earlier, up to 13. Within that range,
                    // versions 10 and later add RoundUp and RoundDown, and 11 and later add
                    // Default. A version-12 file therefore has both extras and a version-9 file
                    // has neither.
                    if (I <= 13)
                    {
                        #region Old

                        short intCurrency = Convert.ToInt16(binRead.ReadString());
                        try
                        {
                            currency = null;
                        }
                        catch
                        {
                        }

                        currency = new Currencies[intCurrency];
                        for (int i8 = 0; i8 <= currency.Length - 1; i8++)
                        {
                            currency[i8] = new Currencies();
                        }

                        for (int i9 = 0; i9 <= intCurrency - 1; i9++)
                        {
                            currency[i9].International = binRead.ReadString();
                            currency[i9].Name = binRead.ReadString();
                            currency[i9].Abbreviation = binRead.ReadString();
                            currency[i9].Suffix = Convert.ToBoolean(binRead.ReadString());
                            currency[i9].Decimals = Convert.ToInt16(binRead.ReadString());
                            currency[i9].Round = Convert.ToDouble(binRead.ReadString());
                            currency[i9].Divider = Convert.ToBoolean(binRead.ReadString());
                            currency[i9].StringDivider = binRead.ReadString();
                            currency[i9].UseInternational = Convert.ToBoolean(binRead.ReadString());
                            currency[i9].UseAbbreviation = Convert.ToBoolean(binRead.ReadString());
                            currency[i9].Ignore = Convert.ToDouble(binRead.ReadString());
                            currency[i9].Redebit = Convert.ToDouble(binRead.ReadString());
                            if (I >= 10)
                            {
                                {
                                    var withBlock = currency[i9];
                                    withBlock.RoundUp = Convert.ToBoolean(binRead.ReadString());
                                    withBlock.RoundDown = Convert.ToBoolean(binRead.ReadString());
                                }
                            }

                            if (I >= 11)
                            {
                                currency[i9].Default = Convert.ToBoolean(binRead.ReadString());
                            }
                        }

                        #endregion
                    }

                    // VAT rates, then countries, then titles appear only in formats up to 14, each
                    // as a count followed by its records.
                    if (I <= 14)
                    {
                        #region Old

                        short intVat = Convert.ToInt16(binRead.ReadString());
                        try
                        {
                            vat = null;
                        }
                        catch
                        {
                        }

                        vat = new Vats[intVat];
                        for (int i10 = 0; i10 <= vat.Length - 1; i10++)
                        {
                            vat[i10] = new Vats();
                        }

                        for (int i11 = 0; i11 <= intVat - 1; i11++)
                        {
                            vat[i11].Name = binRead.ReadString();
                            // Parsed with the current culture, without the comma-to-point
                            // replacement used for the document sizes.
                            vat[i11].Percentage = Convert.ToSingle(binRead.ReadString());
                        }

                        if (I <= 14)
                        {
                            #region Old

                            short intCountry = Convert.ToInt16(binRead.ReadString());
                            try
                            {
                                country = null;
                            }
                            catch
                            {
                            }

                            country = new Countries[intCountry];
                            for (int i12 = 0; i12 <= country.Length - 1; i12++)
                            {
                                country[i12] = new Countries();
                            }

                            for (int i13 = 0; i13 <= intCountry - 1; i13++)
                            {
                                country[i13].Name = binRead.ReadString();
                                country[i13].Currency = binRead.ReadString();
                            }

                            if (I <= 14)
                            {
                                #region Old

                                short intTitle = Convert.ToInt16(binRead.ReadString());
                                try
                                {
                                    title = null;
                                }
                                catch
                                {
                                }

                                title = new Titles[intTitle];
                                for (int i14 = 0; i14 <= title.Length - 1; i14++)
                                {
                                    title[i14] = new Titles();
                                }

                                for (int i15 = 0; i15 <= intTitle - 1; i15++)
                                {
                                    title[i15].Name = binRead.ReadString();
                                }

                                #endregion
                            }

                            #endregion
                        }

                        #endregion
                    }

                    // Booleans are written by SaveSettings with bool.ToString, giving "True" or
                    // "False". Convert.ToBoolean parses them back without regard to case, and any
                    // other text throws and causes a retry.
                    boolMessageValidate = Convert.ToBoolean(binRead.ReadString());
                    boolMessageDelete = Convert.ToBoolean(binRead.ReadString());
                    boolMessageHelp = Convert.ToBoolean(binRead.ReadString());
                    searchMaxResults = Convert.ToInt16(binRead.ReadString());
                    // Number series, OCR options, reminder options and standard discounts exist
                    // only up to format 14. When a newer file is read, these fields keep whatever
                    // values they already held.
                    if (I <= 14)
                    {
                        #region Old

                        minimumOrderNumber = Convert.ToInt32(binRead.ReadString());
                        separateOrderNumber = Convert.ToBoolean(binRead.ReadString());
                        increamentOrderNumber = Convert.ToInt32(binRead.ReadString());
                        minimumTicketNumber = Convert.ToInt32(binRead.ReadString());
                        increamentTicketNumber = Convert.ToInt32(binRead.ReadString());
                        minimumAgreementNumber = Convert.ToInt32(binRead.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(binRead.ReadString());
                        minimumCustomerNumber = Convert.ToInt32(binRead.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(binRead.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(binRead.ReadString());
                        minimumBillNumber = Convert.ToInt32(binRead.ReadString());
                        increamentBillNumber = Convert.ToInt32(binRead.ReadString());
                        minimumCreditBillNumber = Convert.ToInt32(binRead.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(binRead.ReadString());
                        minimumFeeNumber = Convert.ToInt32(binRead.ReadString());
                        increamentFeeNumber = Convert.ToInt32(binRead.ReadString());
                        ocrUse = Convert.ToBoolean(binRead.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(binRead.ReadString());
                        ocrBillNumber = Convert.ToBoolean(binRead.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(binRead.ReadString());
                        ocrCustomerNumberOrder = Convert.ToInt16(binRead.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(binRead.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(binRead.ReadString());
                        maximumOcrNumber = Convert.ToInt16(binRead.ReadString());
                        minimumOcrNumber = Convert.ToInt16(binRead.ReadString());
                        fillOcrNumber = binRead.ReadString();
                        maxBillRemind = Convert.ToInt16(binRead.ReadString());
                        feeBillRemind = Convert.ToInt16(binRead.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(binRead.ReadString());
                        boolRebillRees = Convert.ToBoolean(binRead.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(binRead.ReadString());
                        strUpdateFeeDescription = binRead.ReadString();
                        // Standard discounts are a count followed by one percentage per entry.
                        short intStandardDiscount = Convert.ToInt16(binRead.ReadString());
                        try
                        {
                            standardDiscount = null;
                        }
                        catch
                        {
                        }

                        standardDiscount = new StandardDiscounts[intStandardDiscount];
                        for (int i16 = 0; i16 <= standardDiscount.Length - 1; i16++)
                        {
                            standardDiscount[i16] = new StandardDiscounts();
                        }

                        for (int i17 = 0; i17 <= intStandardDiscount - 1; i17++)
                        {
                            standardDiscount[i17].Percent = Convert.ToSingle(binRead.ReadString());
                        }

                        #endregion
                    }

                    // From here, sections are read for every version, with later additions gated
                    // by I >= N. A file older than N lacks that section, and the field keeps its
                    // current value unless an else branch below sets a default.
                    saveFileAuto = Convert.ToBoolean(binRead.ReadString());
                    saveFileResolution = Convert.ToInt16(binRead.ReadString());
                    saveFileBit = Convert.ToInt16(binRead.ReadString());
                    saveFileFormat = binRead.ReadString();
                    saveFileTransparent = Convert.ToBoolean(binRead.ReadString());
                    saveFileNameBill = binRead.ReadString();
                    saveFileNameBillRemind = binRead.ReadString();
                    saveFileNameCreditBill = binRead.ReadString();
                    saveFilePathBill = binRead.ReadString();
                    saveFilePathBillRemind = binRead.ReadString();
                    saveFilePathCreditBill = binRead.ReadString();
                    // Document-customer, agreement and cancel file names and paths are present
                    // from version 2.
                    if (I >= 2)
                    {
                        saveFileNameDocumentCustomer = binRead.ReadString();
                        saveFileNameDocumentAgreement = binRead.ReadString();
                        saveFileNameDocumentCancel = binRead.ReadString();
                        saveFilePathDocumentCustomer = binRead.ReadString();
                        saveFilePathDocumentAgreement = binRead.ReadString();
                        saveFilePathDocumentCancel = binRead.ReadString();
                    }

                    // The print-date and document-date flags for each document kind are present
                    // from version 3.
                    if (I >= 3)
                    {
                        saveFileBillPrintDate = Convert.ToBoolean(binRead.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(binRead.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(binRead.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(binRead.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(binRead.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(binRead.ReadString());
                        saveFileBillDocumentDate = Convert.ToBoolean(binRead.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(binRead.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(binRead.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(binRead.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(binRead.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(binRead.ReadString());
                    }

                    // Offer settings are present from version 13 but sit in the file right after
                    // the version-3 date flags.
                    if (I >= 13)
                    {
                        saveFileNameOffer = binRead.ReadString();
                        saveFilePathOffer = binRead.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(binRead.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(binRead.ReadString());
                    }

                    boolOptimizePerformance = Convert.ToBoolean(binRead.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(binRead.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(binRead.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(binRead.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(binRead.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(binRead.ReadString());
                    // Present from version 4, and read before maxDropDown because that is its
                    // position in the file.
                    if (I >= 4)
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(binRead.ReadString());
                    }

                    maxDropDown = Convert.ToInt16(binRead.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(binRead.ReadString());
                    customerSearchHistory = Convert.ToInt16(binRead.ReadString());
                    // These version-3 flags come after customerSearchHistory. Gates follow each
                    // field's position in the file, not the order of the version numbers.
                    if (I >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(binRead.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(binRead.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(binRead.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(binRead.ReadString());
                    }

                    // PDF metadata, per-document security flags, passwords and permissions are
                    // present from version 4.
                    if (I >= 4)
                    {
                        pdfTitle = binRead.ReadString();
                        pdfAuthor = binRead.ReadString();
                        pdfSubject = binRead.ReadString();
                        pdfKeywords = binRead.ReadString();
                        pdfSecurityBill = Convert.ToBoolean(binRead.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(binRead.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(binRead.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(binRead.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(binRead.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(binRead.ReadString());
                        pdfUserPassword = binRead.ReadString();
                        pdfOwnerPassword = binRead.ReadString();
                        pdfEncrypted40Bit = Convert.ToBoolean(binRead.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(binRead.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(binRead.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(binRead.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(binRead.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(binRead.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(binRead.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(binRead.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(binRead.ReadString());
                    }

                    if (I >= 6)
                    {
                        var strOrder = binRead.ReadString();
                        sqlOrderResults = strOrder;
                        // Only "ASC", "DESC" or an empty string are kept. Any other stored text,
                        // for example "RANDOM", is replaced with an empty string.
                        if (strOrder != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
                        {
                            sqlOrderResults = "";
                        }
                    }

                    // Mail server settings are present from version 7.
                    if (I >= 7)
                    {
                        emailSmptServer = binRead.ReadString();
                        emailPort = binRead.ReadString();
                        emailTimeOut = Convert.ToInt16(binRead.ReadString());
                        emailPickupDirectoryLocation = binRead.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(binRead.ReadString());
                        emailFileName = binRead.ReadString();
                    }

                    if (I >= 9)
                    {
                        emailWait = Convert.ToInt16(binRead.ReadString());
                        emailMax = Convert.ToInt16(binRead.ReadString());
                    }

                    // Later email additions follow in file order: the version-16 flag, then the
                    // version-17 credentials.
                    if (I >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(binRead.ReadString());
                    }

                    // Username and password are stored after EnCryptString in SaveSettings and are
                    // turned back here with DeCryptString.
                    if (I >= 17)
                    {
                        emailUsername = this.DeCryptString(binRead.ReadString());
                        emailPassword = this.DeCryptString(binRead.ReadString());
                        emailSsl = Convert.ToBoolean(binRead.ReadString());
                    }

                    // Culture and code page date from version 8 but sit after the version-16 and
                    // 17 email fields, because each gate is placed where its data lies in the
                    // file.
                    if (I >= 8)
                    {
                        cultureName = binRead.ReadString();
                        encodingCodePage = Convert.ToInt32(binRead.ReadString());
                    }

                    if (I >= 12)
                    {
                        intUpdateCurrentListMax = Convert.ToInt32(binRead.ReadString());
                    }

                    if (I >= 18)
                    {
                        saveFileNameTextDocument = binRead.ReadString();
                        saveFilePathTextDocument = binRead.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(binRead.ReadString());
                    }

                    // A file older than version 19 has no city options. City suggestion is then
                    // switched on and both city-adding options off, rather than keeping previous
                    // values.
                    if (I >= 19)
                    {
                        customerSuggestCity = Convert.ToBoolean(binRead.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(binRead.ReadString());
                        customerAddCities = Convert.ToBoolean(binRead.ReadString());
                    }
                    else
                    {
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }

                    // Before version 20 there is no stored value, so country suggestion defaults
                    // to on.
                    if (I >= 20)
                    {
                        customerSuggestCountry = Convert.ToBoolean(binRead.ReadString());
                    }
                    else
                    {
                        customerSuggestCountry = true;
                    }

                    // Timeout, wait and max are each checked against 1 to 9999. An out-of-range
                    // value is replaced with 1, not clamped, so both 0 and 10000 become 1. The
                    // check also covers files too old to contain these fields, where it tests the
                    // values the fields already held.
                    short intEmailTimeOut = emailTimeOut;
                    if (intEmailTimeOut < 1 | intEmailTimeOut > 9999)
                    {
                        emailTimeOut = 1;
                    }

                    short intEmailWait = emailWait;
                    if (intEmailWait < 1 | intEmailWait > 9999)
                    {
                        emailWait = 1;
                    }

                    short intEmailMax = emailMax;
                    if (intEmailMax < 1 | intEmailMax > 9999)
                    {
                        emailMax = 1;
                    }

                    // Closing the stream releases the file before returning. The reader wraps this
                    // stream and is not closed separately.
                    binEEset.Close();

                    Text = strText;
                    return true;
                }
                catch (Exception ex)
                {
                    {
                        // binEEset is null if the FileStream constructor threw. Close then throws
                        // NullReferenceException, which the empty catch swallows.
                        var withBlock = binEEset;
                        try
                        {
                            withBlock.Close();
                        }
                        catch
                        {
                        }

                        // A missing file ends loading at once with false, without waiting or
                        // retrying. The finally block still runs.
                        if (ex is FileNotFoundException)
                        {
                            return false;
                        }

                        // Any other failure leads to a pause and a fresh attempt from the start of
                        // the file: a locked file, a value that does not parse, or
                        // EndOfStreamException from a truncated file. Fields assigned before the
                        // failure keep the values read so far until the next attempt overwrites
                        // them.
                        Thread.Sleep(timeBetweenSaveLoad);
                    }
                }
                finally
                {
                    // Runs once per attempt: after a successful read, after a missing file, and
                    // after each failure that is retried.
                    ProcessStop();
                }
            }

            // Reached only when every attempt failed with something other than a missing file. If
            // maxLoadAttempts is 0 or less, the loop never runs and false is returned without
            // opening the file.
            Text = strText;
            return false;
        }

        /// <summary>
        /// Writes EEset_Simple.bin with the version marker, cultureName and encodingCodePage,
        /// retrying up to maxSaveAttempts times. It returns true on the first complete write and
        /// false when every attempt fails. Unlike SaveSettings, it leaves the form's Text
        /// unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveSimplifiedSettings()
        {
            FileStream binEEset = null;
            for (int i1 = 0; i1 < maxSaveAttempts; i1++)
            {
                try
                {
                    // FileMode.Create truncates an existing file or creates a new one, so each
                    // attempt starts from an empty file.
                    binEEset = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    var binRead = new BinaryWriter(binEEset);
                    // Same marker as SaveSettings, followed by the culture name and the code page
                    // as a decimal string, each one length-prefixed string.
                    binRead.Write("Settings20");
                    binRead.Write(cultureName);
                    binRead.Write(encodingCodePage.ToString());
                    // Close flushes the FileStream's buffer, so success is reported only after the
                    // bytes have been handed to the file.
                    binEEset.Close();
                    return true;
                }
                catch (Exception)
                {
                    // binEEset may be null or already closed here. Either way the empty catch
                    // keeps the retry loop going.
                    try
                    {
                        binEEset.Close();
                    }
                    catch
                    {
                    }

                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            // After the loop, binEEset holds the stream from the last attempt, or null if no
            // attempt opened one. Closing it again inside try keeps either case from throwing out
            // of the method.
            try
            {
                binEEset.Close();
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Writes every version-20 setting to EEset.bin, retrying up to maxSaveAttempts times, and
        /// returns true on the first complete write. While retrying, the form's title shows a
        /// status suffix. The title is reset to its captured value on both success and final
        /// failure.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveSettings()
        {
            var strText = Text;
            FileStream binEEset = null;
            for (int i1 = 0; i1 < maxSaveAttempts; i1++)
            {
                try
                {
                    // FileMode.Create empties any existing EEset.bin on every attempt, so each
                    // write starts again from the marker.
                    binEEset = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    var binRead = new BinaryWriter(binEEset);
                    // This marker makes LoadSettings derive I = 20, so it reads exactly the values
                    // below and skips every section limited to versions 14 or lower. Any write
                    // added, removed or reordered here has to be mirrored at the same position in
                    // LoadSettings, or every later read lands on the wrong string.
                    binRead.Write("Settings20");
                    // The count comes before the pixel density, as LoadSettings expects, and sizes
                    // the loop below.
                    binRead.Write(documentSize.Length.ToString());
                    // Values are written with the current culture's ToString. LoadSettings reads
                    // the decimal values with either a decimal comma or a decimal point.
                    binRead.Write(floatPixelPerCm.ToString());
                    // Each entry is written as X, Y, then Name, unclamped. The 1 to 99 clamp is
                    // applied only when loading.
                    for (int i2 = 0; i2 <= documentSize.Length - 1; i2++)
                    {
                        binRead.Write(documentSize[i2].X.ToString());
                        binRead.Write(documentSize[i2].Y.ToString());
                        binRead.Write(documentSize[i2].Name);
                    }

                    // From here the order matches LoadSettings for version 20: message flags and
                    // search limit, then the save-file block with its version-2, 3 and 13 parts in
                    // place.
                    binRead.Write(boolMessageValidate.ToString());
                    binRead.Write(boolMessageDelete.ToString());
                    binRead.Write(boolMessageHelp.ToString());
                    binRead.Write(searchMaxResults.ToString());
                    binRead.Write(saveFileAuto.ToString());
                    binRead.Write(saveFileResolution.ToString());
                    binRead.Write(saveFileBit.ToString());
                    // String fields are written without ToString. If one is null,
                    // BinaryWriter.Write throws ArgumentNullException and the attempt is retried,
                    // and an unchanged null fails the same way on every retry.
                    binRead.Write(saveFileFormat);
                    binRead.Write(saveFileTransparent.ToString());
                    binRead.Write(saveFileNameBill);
                    binRead.Write(saveFileNameBillRemind);
                    binRead.Write(saveFileNameCreditBill);
                    binRead.Write(saveFilePathBill);
                    binRead.Write(saveFilePathBillRemind);
                    binRead.Write(saveFilePathCreditBill);
                    binRead.Write(saveFileNameDocumentCustomer);
                    binRead.Write(saveFileNameDocumentAgreement);
                    binRead.Write(saveFileNameDocumentCancel);
                    binRead.Write(saveFilePathDocumentCustomer);
                    binRead.Write(saveFilePathDocumentAgreement);
                    binRead.Write(saveFilePathDocumentCancel);
                    binRead.Write(saveFileBillPrintDate.ToString());
                    binRead.Write(saveFileBillRemindPrintDate.ToString());
                    binRead.Write(saveFileCreditBillPrintDate.ToString());
                    binRead.Write(saveFileDocumentCustomerPrintDate.ToString());
                    binRead.Write(saveFileDocumentAgreementPrintDate.ToString());
                    binRead.Write(saveFileDocumentCancelPrintDate.ToString());
                    binRead.Write(saveFileBillDocumentDate.ToString());
                    binRead.Write(saveFileBillRemindDocumentDate.ToString());
                    binRead.Write(saveFileCreditBillDocumentDate.ToString());
                    binRead.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    binRead.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    binRead.Write(saveFileDocumentCancelDocumentDate.ToString());
                    binRead.Write(saveFileNameOffer);
                    binRead.Write(saveFilePathOffer);
                    binRead.Write(saveFileOfferPrintDate.ToString());
                    binRead.Write(saveFileOfferDocumentDate.ToString());
                    binRead.Write(boolOptimizePerformance.ToString());
                    binRead.Write(boolAdvancedSearchAuto.ToString());
                    binRead.Write(boolAdvancedSearchOpen.ToString());
                    binRead.Write(boolUnmarkNewAuto.ToString());
                    binRead.Write(boolUnmarkNewDays.ToString());
                    binRead.Write(intUnmarkNewDays.ToString());
                    // Written here, after the unmark-new values and before maxDropDown, matching
                    // its read position rather than its version.
                    binRead.Write(boolIncludeAllSubstrings.ToString());
                    binRead.Write(maxDropDown.ToString());
                    binRead.Write(fillCustomerComboBoxes.ToString());
                    binRead.Write(customerSearchHistory.ToString());
                    binRead.Write(boolInsertDocumentAgreement.ToString());
                    binRead.Write(boolInsertDocumentAgreementAsk.ToString());
                    binRead.Write(boolInsertDocumentCancel.ToString());
                    binRead.Write(boolInsertDocumentCancelAsk.ToString());
                    binRead.Write(pdfTitle);
                    binRead.Write(pdfAuthor);
                    binRead.Write(pdfSubject);
                    binRead.Write(pdfKeywords);
                    binRead.Write(pdfSecurityBill.ToString());
                    binRead.Write(pdfSecurityBillRemind.ToString());
                    binRead.Write(pdfSecurityCreditBill.ToString());
                    binRead.Write(pdfSecurityDocumentAgreement.ToString());
                    binRead.Write(pdfSecurityDocumentCustomer.ToString());
                    binRead.Write(pdfSecurityDocumentCancel.ToString());
                    binRead.Write(pdfUserPassword);
                    binRead.Write(pdfOwnerPassword);
                    binRead.Write(pdfEncrypted40Bit.ToString());
                    binRead.Write(pdfPermitAccessibilityExtractContent.ToString());
                    binRead.Write(pdfPermitAnnotations.ToString());
                    binRead.Write(pdfPermitAssembleDocument.ToString());
                    binRead.Write(pdfPermitExtractContent.ToString());
                    binRead.Write(pdfPermitFormsFill.ToString());
                    binRead.Write(pdfPermitFullQualityPrint.ToString());
                    binRead.Write(pdfPermitModifyDocument.ToString());
                    binRead.Write(pdfPermitPrint.ToString());
                    // Written as held. LoadSettings replaces anything other than "ASC", "DESC" or
                    // an empty string with an empty string.
                    binRead.Write(sqlOrderResults);
                    binRead.Write(emailSmptServer);
                    binRead.Write(emailPort);
                    binRead.Write(emailTimeOut.ToString());
                    binRead.Write(emailPickupDirectoryLocation);
                    binRead.Write(emailSpecifiedPickupDirectory.ToString());
                    binRead.Write(emailFileName);
                    binRead.Write(emailWait.ToString());
                    binRead.Write(emailMax.ToString());
                    binRead.Write(emailPreventSleepMode.ToString());
                    // Credentials go through EnCryptString, and LoadSettings passes them through
                    // DeCryptString on reading.
                    binRead.Write(EnCryptString(emailUsername));
                    binRead.Write(EnCryptString(emailPassword));
                    binRead.Write(emailSsl.ToString());
                    // Culture and code page follow the email block, as in LoadSettings, and are
                    // also written on their own by SaveSimplifiedSettings.
                    binRead.Write(cultureName);
                    binRead.Write(encodingCodePage.ToString());
                    binRead.Write(intUpdateCurrentListMax.ToString());
                    binRead.Write(saveFileNameTextDocument);
                    binRead.Write(saveFilePathTextDocument);
                    binRead.Write(saveFileDateTextDocument.ToString());
                    binRead.Write(customerSuggestCity.ToString());
                    binRead.Write(customerAddCitiesCapital.ToString());
                    binRead.Write(customerAddCities.ToString());
                    binRead.Write(customerSuggestCountry.ToString());
                    // Closing flushes the buffered bytes to the file before the title is restored
                    // and success is reported.
                    binEEset.Close();

                    Text = strText;
                    return true;
                }
                catch (Exception)
                {
                    // binEEset is null when opening the file failed. The resulting exception from
                    // Close is swallowed so the loop can continue.
                    try
                    {
                        binEEset.Close();
                    }
                    catch
                    {
                    }

                    // The suffix is appended to the captured title rather than to the current
                    // Text, so repeated failures show it once, not repeatedly.
                    Text = strText + " (Sparar Inställningar...)";
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            // After the final attempt, the last stream, or null, is closed inside try so that
            // neither case throws.
            try
            {
                binEEset.Close();
            }
            catch
            {
            }

            // Every attempt failed, so the title loses the retry suffix and the caller receives
            // false.
            Text = strText;
            return false;
        }
    }

#endregion
}
