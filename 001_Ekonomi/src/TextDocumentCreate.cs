/*
 * Loads and saves the form's settings as a binary file of length-prefixed strings, with numbers
 * and booleans stored as their text. SaveSettings writes a tag followed by every current field in
 * a fixed order. LoadSettings reads the tag, derives a version number from it, and reads each
 * section only when that version says the file contains it. The field order in SaveSettings must
 * therefore match the read order LoadSettings uses for version 20. SaveSimplifiedSettings writes a
 * separate small file holding only the tag, culture name and code page. All three methods retry a
 * fixed number of times, sleeping between attempts.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Printing;
using System.Security.Cryptography;

namespace Ekonomi
{
    public partial class TextDocumentCreate : Form
    {
        /// <summary>
        /// Returns true once a whole file has been read into the form's fields. Returns false at
        /// once if the file does not exist, or after maxLoadAttempts failed attempts. Any
        /// exception, including a format error, ends the current attempt, and the next attempt
        /// reopens the file from the start. Fields already assigned before the failure keep their
        /// new values.
        /// </summary>
        private Boolean LoadSettings()
        {
            string tmp;
            string tmp3;
            short i, length, version;
            localIpAddress = GetInformationIpAddress();
            FileStream fs = null;

            // The title is saved here so it can be put back on both the success and the failure
            // path. ProcessStart runs once before the loop, while the finally block calls
            // ProcessStop after every attempt.
            string textBefore = this.Text;
            ProcessStart();

            for (int save = 0; save < maxLoadAttempts; save++)
            {
                try
                {
                    // The path is a plain concatenation, so binDirectory must already end with a
                    // directory separator.
                    fs = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader b = new BinaryReader(fs);
                    // The tag is "Settings" followed by the version digits. For example,
                    // "Settings9" has 9 characters and gives version 9 from index 8, while
                    // "Settings20" has 10 and gives 20. Any other length leaves the version at 0,
                    // so every legacy section is read and every version-gated section is skipped.
                    // Non-digit characters make Convert.ToInt16 throw, which fails the attempt.
                    tmp = b.ReadString();
                    version = 0;
                    if (tmp.Length == 9)
                    {
                        version = Convert.ToInt16(tmp.Substring(8, 1));
                    }
                    else
                    {
                        if (tmp.Length == 10)
                        {
                            version = Convert.ToInt16(tmp.Substring(8, 2));
                        }
                    }

                    // The legacy sections guarded by version <= 14 (or <= 13) exist only in old
                    // files, and SaveSettings no longer writes them. For newer files these blocks
                    // are skipped and their arrays keep whatever they already held. This block
                    // always reads exactly five price group names.
                    if (version <= 14)
                    {
                        try { priceGroup = null; } catch (Exception) { }
                        priceGroup = new PriceGroup[5];
                        for (int cid = 0; cid < priceGroup.Length; cid++)
                        {
                            priceGroup[cid] = new PriceGroup();
                            priceGroup[cid].Name = b.ReadString();
                        }
                    }

                    // The document-size count comes first, then the pixels-per-centimetre value,
                    // then the entries. This is the same order SaveSettings writes them in.
                    length = Convert.ToInt16(b.ReadString());
                    // SaveSettings writes this value with the current culture's ToString, so a
                    // comma decimal separator is turned into a point before the invariant parse.
                    // For example, "37,8" becomes "37.8" and parses as 37.8.
                    floatPixelPerCm = Convert.ToSingle(b.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                    try { documentSize = null; } catch (Exception) { }
                    // The array size comes straight from the file. A negative count throws, which
                    // fails this attempt.
                    documentSize = new DocumentSize[length];
                    for (int cid = 0; cid < documentSize.Length; cid++)
                    {
                        documentSize[cid] = new DocumentSize();
                    }
                    for (int i2 = 0; i2 < length; i2++)
                    {
                        double d;
                        // The value is parsed as a float and widened to double, so it carries only
                        // float precision. It is read with either a decimal comma or a decimal point,
                        // whichever culture was active when the file was written.
                        d = Convert.ToSingle(b.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[i2].X = d;
                        d = Convert.ToSingle(b.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[i2].Y = d;
                        documentSize[i2].Name = b.ReadString();

                        // Each dimension is clamped to the range 1 to 99 after reading. For
                        // example, X = 120 becomes 99, and Y = 0.5 becomes 1.
                        if (documentSize[i2].X > 99)
                        {
                            documentSize[i2].X = 99;
                        }
                        if (documentSize[i2].X < 1)
                        {
                            documentSize[i2].X = 1;
                        }
                        if (documentSize[i2].Y > 99)
                        {
                            documentSize[i2].Y = 99;
                        }
                        if (documentSize[i2].Y < 1)
                        {
                            documentSize[i2].Y = 1;
                        }
                    }

                    if (version <= 14)
                    {
                        //***term***
                        length = Convert.ToInt16(b.ReadString());

                        try { term = null; } catch (Exception) { }
                        term = new Terms[length];
                        for (int cid = 0; cid < term.Length; cid++)
                        {
                            term[cid] = new Terms();
                        }

                        for (int i2 = 0; i2 < length; i2++)
                        {
                            term[i2].Name = b.ReadString();
                            // Days is stored as text and must fit in a short. A value such as
                            // "40000" throws and fails the attempt.
                            term[i2].Days = Convert.ToInt16(b.ReadString());
                        }

                        if (version <= 14)
                        {
                            //***unit***
                            length = Convert.ToInt16(b.ReadString());

                            try { unit = null; } catch (Exception) { }
                            unit = new Units[length];
                            for (int cid = 0; cid < unit.Length; cid++)
                            {
                                unit[cid] = new Units();
                            }

                            for (int i2 = 0; i2 < length; i2++)
                            {
                                unit[i2].Name = b.ReadString();
                                unit[i2].Abbreviation = b.ReadString();
                            }
                        }
                    }

                    // The currency section only appears in files up to version 13. Inside it,
                    // RoundUp and RoundDown exist from version 10 and Default from version 11.
                    // Older files leave those members at whatever a new Currencies holds.
                    if (version <= 13)
                    {
                        //***currency***
                        length = Convert.ToInt16(b.ReadString());

                        try { currency = null; } catch (Exception) { }
                        currency = new Currencies[length];
                        for (int cid = 0; cid < currency.Length; cid++)
                        {
                            currency[cid] = new Currencies();
                        }

                        for (i = 0; i < length; i++)
                        {
                            currency[i].International = b.ReadString();
                            currency[i].Name = b.ReadString();
                            currency[i].Abbreviation = b.ReadString();
                            // Convert.ToBoolean(string) accepts "True" or "False" in any letter
                            // case, which matches what bool.ToString writes.
                            currency[i].Suffix = Convert.ToBoolean(b.ReadString());
                            currency[i].Decimals = Convert.ToInt16(b.ReadString());
                            // Unlike the document sizes, these doubles are parsed with the current
                            // culture. The result depends on which decimal separator is active
                            // when the file is loaded.
                            currency[i].Round = Convert.ToDouble(b.ReadString());
                            currency[i].Divider = Convert.ToBoolean(b.ReadString());
                            currency[i].StringDivider = b.ReadString();
                            currency[i].UseInternational = Convert.ToBoolean(b.ReadString());
                            currency[i].UseAbbreviation = Convert.ToBoolean(b.ReadString());
                            currency[i].Ignore = Convert.ToDouble(b.ReadString());
                            currency[i].Redebit = Convert.ToDouble(b.ReadString());
                            if (version >= 10)
                            {
                                currency[i].RoundUp = Convert.ToBoolean(b.ReadString());
                                currency[i].RoundDown = Convert.ToBoolean(b.ReadString());
                            }
                            if (version >= 11)
                            {
                                currency[i].Default = Convert.ToBoolean(b.ReadString());
                            }
                        }
                    }

                    if (version <= 14)
                    {
                        //***vat***
                        length = Convert.ToInt16(b.ReadString());

                        try { vat = null; } catch (Exception) { }
                        vat = new Vats[length];
                        for (int cid = 0; cid < vat.Length; cid++)
                        {
                            vat[cid] = new Vats();
                        }

                        for (i = 0; i < length; i++)
                        {
                            vat[i].Name = b.ReadString();
                            // The VAT percentage is also parsed with the current culture and no
                            // comma replacement.
                            vat[i].Percentage = Convert.ToSingle(b.ReadString());
                        }

                        if (version <= 14)
                        {
                            //***country***
                            length = Convert.ToInt16(b.ReadString());

                            try { country = null; } catch (Exception) { }
                            country = new Countries[length];
                            for (int cid = 0; cid < country.Length; cid++)
                            {
                                country[cid] = new Countries();
                            }

                            for (i = 0; i < length; i++)
                            {
                                country[i].Name = b.ReadString();
                                country[i].Currency = b.ReadString();
                            }

                            if (version <= 14)
                            {
                                //***title***
                                length = Convert.ToInt16(b.ReadString());

                                try { title = null; } catch (Exception) { }
                                title = new Titles[length];
                                for (int cid = 0; cid < title.Length; cid++)
                                {
                                    title[cid] = new Titles();
                                }

                                for (i = 0; i < length; i++)
                                {
                                    title[i].Name = b.ReadString();
                                }
                            }
                        }
                    }

                    // These four fields are present in every version. For a version-20 file they
                    // follow directly after the document sizes, because all the legacy sections in
                    // between are skipped.
                    boolMessageValidate = Convert.ToBoolean(b.ReadString());
                    boolMessageDelete = Convert.ToBoolean(b.ReadString());
                    boolMessageHelp = Convert.ToBoolean(b.ReadString());
                    searchMaxResults = Convert.ToInt16(b.ReadString());

                    // The numbering, OCR, reminder and discount settings are read only from files
                    // up to version 14. In newer files they are absent, and the fields keep their
                    // current values.
                    if (version <= 14)
                    {
                        minimumOrderNumber = Convert.ToInt32(b.ReadString());
                        separateOrderNumber = Convert.ToBoolean(b.ReadString());
                        increamentOrderNumber = Convert.ToInt32(b.ReadString());
                        minimumTicketNumber = Convert.ToInt32(b.ReadString());
                        increamentTicketNumber = Convert.ToInt32(b.ReadString());
                        minimumAgreementNumber = Convert.ToInt32(b.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(b.ReadString());
                        minimumCustomerNumber = Convert.ToInt32(b.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(b.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(b.ReadString());
                        minimumBillNumber = Convert.ToInt32(b.ReadString());
                        increamentBillNumber = Convert.ToInt32(b.ReadString());
                        minimumCreditBillNumber = Convert.ToInt32(b.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(b.ReadString());
                        minimumFeeNumber = Convert.ToInt32(b.ReadString());
                        increamentFeeNumber = Convert.ToInt32(b.ReadString());
                        ocrUse = Convert.ToBoolean(b.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(b.ReadString());
                        ocrBillNumber = Convert.ToBoolean(b.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(b.ReadString());
                        ocrCustomerNumberOrder = Convert.ToInt16(b.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(b.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(b.ReadString());
                        maximumOcrNumber = Convert.ToInt16(b.ReadString());
                        minimumOcrNumber = Convert.ToInt16(b.ReadString());
                        fillOcrNumber = b.ReadString();
                        maxBillRemind = Convert.ToInt16(b.ReadString());
                        feeBillRemind = Convert.ToInt16(b.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(b.ReadString());
                        boolRebillRees = Convert.ToBoolean(b.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(b.ReadString());
                        strUpdateFeeDescription = b.ReadString();
                        // This count sizes the standard-discount array, which holds one percentage
                        // per entry.
                        length = Convert.ToInt16(b.ReadString());

                        try { standardDiscount = null; } catch (Exception) { }
                        standardDiscount = new StandardDiscounts[length];
                        for (int cid = 0; cid < standardDiscount.Length; cid++)
                        {
                            standardDiscount[cid] = new StandardDiscounts();
                        }

                        for (i = 0; i < length; i++)
                        {
                            standardDiscount[i].Percent = Convert.ToSingle(b.ReadString());
                        }
                    }

                    // The save-file settings are present in every version. The blocks after them
                    // are gated by the version in which each group first appeared.
                    saveFileAuto = Convert.ToBoolean(b.ReadString());
                    saveFileResolution = Convert.ToInt16(b.ReadString());
                    saveFileBit = Convert.ToInt16(b.ReadString());
                    saveFileFormat = b.ReadString();
                    saveFileTransparent = Convert.ToBoolean(b.ReadString());
                    saveFileNameBill = b.ReadString();
                    saveFileNameBillRemind = b.ReadString();
                    saveFileNameCreditBill = b.ReadString();
                    saveFilePathBill = b.ReadString();
                    saveFilePathBillRemind = b.ReadString();
                    saveFilePathCreditBill = b.ReadString();
                    // Files older than version 2 do not contain these six strings. Skipping them
                    // keeps the reader positioned at the next field, and the fields keep their
                    // previous values.
                    if (version >= 2)
                    {
                        saveFileNameDocumentCustomer = b.ReadString();
                        saveFileNameDocumentAgreement = b.ReadString();
                        saveFileNameDocumentCancel = b.ReadString();
                        saveFilePathDocumentCustomer = b.ReadString();
                        saveFilePathDocumentAgreement = b.ReadString();
                        saveFilePathDocumentCancel = b.ReadString();
                    }

                    if (version >= 3)
                    {
                        saveFileBillPrintDate = Convert.ToBoolean(b.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(b.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(b.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(b.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(b.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(b.ReadString());
                        saveFileBillDocumentDate = Convert.ToBoolean(b.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(b.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(b.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(b.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(b.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(b.ReadString());
                    }

                    if (version >= 13)
                    {
                        saveFileNameOffer = b.ReadString();
                        saveFilePathOffer = b.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(b.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(b.ReadString());
                    }

                    boolOptimizePerformance = Convert.ToBoolean(b.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(b.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(b.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(b.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(b.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(b.ReadString());
                    if (version >= 4)
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(b.ReadString());
                    }
                    maxDropDown = Convert.ToInt16(b.ReadString());

                    fillCustomerComboBoxes = Convert.ToBoolean(b.ReadString());
                    customerSearchHistory = Convert.ToInt16(b.ReadString());

                    if (version >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(b.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(b.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(b.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(b.ReadString());
                    }

                    if (version >= 4)
                    {
                        // pdf file
                        pdfTitle = b.ReadString();
                        pdfAuthor = b.ReadString();
                        pdfSubject = b.ReadString();
                        pdfKeywords = b.ReadString();

                        pdfSecurityBill = Convert.ToBoolean(b.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(b.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(b.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(b.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(b.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(b.ReadString());

                        pdfUserPassword = b.ReadString();
                        pdfOwnerPassword = b.ReadString();

                        pdfEncrypted40Bit = Convert.ToBoolean(b.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(b.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(b.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(b.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(b.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(b.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(b.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(b.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(b.ReadString());
                    }

                    // Only "ASC", "DESC" or an empty string is accepted, and anything else is
                    // reset to empty. The comparison is case-sensitive, so "asc" also becomes
                    // empty. tmp3 and sqlOrderResults hold the same value at this point.
                    if (version >= 6)
                    {
                        tmp3 = b.ReadString();
                        sqlOrderResults = tmp3;
                        if (tmp3 != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
                        {
                            sqlOrderResults = "";
                        }
                    }

                    if (version >= 7)
                    {
                        emailSmptServer = b.ReadString();
                        emailPort = b.ReadString();
                        emailTimeOut = Convert.ToInt16(b.ReadString());
                        emailPickupDirectoryLocation = b.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(b.ReadString());
                        emailFileName = b.ReadString();
                    }

                    if (version >= 9)
                    {
                        emailWait = Convert.ToInt16(b.ReadString());
                        emailMax = Convert.ToInt16(b.ReadString());
                    }

                    // The version checks do not run in ascending order. They follow the fields'
                    // positions in the file, so version 16 and 17 fields come before version 8
                    // ones, just as SaveSettings writes them. An older file lacks the newer fields
                    // entirely, so skipping them keeps the reader aligned.
                    if (version >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(b.ReadString());
                    }

                    if (version >= 17)
                    {
                        // The stored credentials go through DeCryptString, matching the
                        // EnCryptString calls SaveSettings writes them with.
                        emailUsername = DeCryptString(b.ReadString());
                        emailPassword = DeCryptString(b.ReadString());
                        emailSsl = Convert.ToBoolean(b.ReadString());
                    }

                    if (version >= 8)
                    {
                        cultureName = b.ReadString();
                        encodingCodePage = Convert.ToInt32(b.ReadString());
                    }

                    if (version >= 12)
                    {
                        intUpdateCurrentListMax = Convert.ToInt32(b.ReadString());
                    }

                    if (version >= 18)
                    {
                        saveFileNameTextDocument = b.ReadString();
                        saveFilePathTextDocument = b.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(b.ReadString());
                    }

                    // Unlike most gated fields, files older than version 19 set these three to
                    // fixed defaults instead of keeping the previous values.
                    if (version >= 19)
                    {
                        customerSuggestCity = Convert.ToBoolean(b.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(b.ReadString());
                        customerAddCities = Convert.ToBoolean(b.ReadString());
                    } else
                    {
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }

                    // Files older than version 20 default this setting to true.
                    if (version >= 20)
                    {
                        customerSuggestCountry = Convert.ToBoolean(b.ReadString());
                    } else
                    {
                        customerSuggestCountry = true;
                    }

                    // make sure we are within some limits
                    if (emailTimeOut < 1 || emailTimeOut > 9999) { emailTimeOut = 1; }
                    // Out-of-range values are replaced with 1 rather than clamped to the nearer
                    // bound. For example, both 0 and 10000 become 1.
                    if (emailWait < 1 || emailWait > 9999) { emailWait = 1; }
                    if (emailMax < 1 || emailMax > 9999) { emailMax = 1; }
                    
                    // Closing the FileStream releases the file so that a later save can open it.
                    // The title is then restored to its value from before the call.
                    fs.Close();
                    this.Text = textBefore;
                    return true;
                }
                catch (Exception ex)
                {
                    // fs is still null if the FileStream constructor threw on the first attempt.
                    // The NullReferenceException from Close is swallowed by this inner try.
                    try { fs.Close(); } catch (Exception) { }
                    // A missing file ends the method immediately without retrying, and the finally
                    // block still calls ProcessStop. A missing directory raises
                    // DirectoryNotFoundException instead, which takes the sleep-and-retry path.
                    if (ex is System.IO.FileNotFoundException)
                    {
                        return false;
                    }
                    // For any other failure, such as the file being in use, the method waits
                    // before the next attempt.
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
                finally
                {
                    ProcessStop();
                }
            }
            this.Text = textBefore;
            return false;
        }

        /// <summary>
        /// Writes a small separate file holding only the tag, the culture name and the encoding
        /// code page. It returns true on the first successful write, or false after maxSaveAttempts
        /// failures. It does not change the window title.
        /// </summary>
        private Boolean SaveSimplifiedSettings()
        {
            FileStream fs = null;
            for (int save = 0; save < maxSaveAttempts; save++)
            {
                try
                {
                    // FileMode.Create truncates an existing file, so each attempt starts from an
                    // empty file.
                    fs = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter b = new BinaryWriter(fs);
                    // This uses the same tag format as the main file, so its last two characters
                    // would read as version 20.
                    b.Write("Settings20");
                    // BinaryWriter.Write(string) throws on null, so cultureName must be non-null
                    // for the write to succeed.
                    b.Write(cultureName);
                    b.Write(encodingCodePage.ToString());
                    fs.Close();
                    return true;
                }
                catch (Exception)
                {
                    try { fs.Close(); } catch (Exception) { }
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }

            }
            // After the loop, fs holds the last stream that failed, or null. Any exception from
            // closing it is ignored.
            try { fs.Close(); } catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Writes every current setting in the version-20 layout and returns true on success, or
        /// false after maxSaveAttempts failures. The legacy sections read only for versions up to
        /// 14 are not written. A file saved here therefore takes only the newer branches when
        /// LoadSettings reads it back. Each string field must be non-null, because
        /// BinaryWriter.Write(string) throws on null and that fails the attempt.
        /// </summary>
        private Boolean SaveSettings()
        {
            string textBefore = this.Text;
            FileStream fs = null;
            for(int save = 0; save < maxSaveAttempts; save++)
            {
                try
                {
                    // FileMode.Create truncates an existing file, so a retry rewrites the whole
                    // file from the start.
                    fs = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    BinaryWriter b = new BinaryWriter(fs);
                    int i;
                    // LoadSettings derives the version from this tag's length and trailing digits.
                    // The tag must stay 9 or 10 characters long; "Settings100", for example, would
                    // be read as version 0.
                    b.Write("Settings20");

                    // document size
                    b.Write(documentSize.Length.ToString());
                    // This is written with the current culture, which may use a decimal comma.
                    // LoadSettings replaces commas with points before parsing it.
                    b.Write(floatPixelPerCm.ToString());
                    for (i = 0; i < documentSize.Length; i++)
                    {
                        // The doubles are written with full ToString precision, but LoadSettings
                        // parses them as float and clamps them to the range 1 to 99.
                        b.Write(documentSize[i].X.ToString());
                        b.Write(documentSize[i].Y.ToString());
                        b.Write(documentSize[i].Name);
                    }

                    // In a version-20 file these flags follow directly after the document sizes.
                    // This must stay in step with LoadSettings, which skips the legacy
                    // term-to-title sections for versions above 14.
                    b.Write(boolMessageValidate.ToString());
                    b.Write(boolMessageDelete.ToString());
                    b.Write(boolMessageHelp.ToString());
                    b.Write(searchMaxResults.ToString());

                    // The legacy numbering and OCR block is not written, so the save-file settings
                    // come next. This matches LoadSettings skipping that block for version 20.
                    b.Write(saveFileAuto.ToString());
                    b.Write(saveFileResolution.ToString());
                    b.Write(saveFileBit.ToString());
                    b.Write(saveFileFormat);
                    b.Write(saveFileTransparent.ToString());
                    b.Write(saveFileNameBill);
                    b.Write(saveFileNameBillRemind);
                    b.Write(saveFileNameCreditBill);
                    b.Write(saveFilePathBill);
                    b.Write(saveFilePathBillRemind);
                    b.Write(saveFilePathCreditBill);
                    // The fields from here on are gated by version in LoadSettings. SaveSettings
                    // always writes them because its tag declares version 20.
                    b.Write(saveFileNameDocumentCustomer);
                    b.Write(saveFileNameDocumentAgreement);
                    b.Write(saveFileNameDocumentCancel);
                    b.Write(saveFilePathDocumentCustomer);
                    b.Write(saveFilePathDocumentAgreement);
                    b.Write(saveFilePathDocumentCancel);

                    // add print date to pdf file name
                    b.Write(saveFileBillPrintDate.ToString());
                    b.Write(saveFileBillRemindPrintDate.ToString());
                    b.Write(saveFileCreditBillPrintDate.ToString());
                    b.Write(saveFileDocumentCustomerPrintDate.ToString());
                    b.Write(saveFileDocumentAgreementPrintDate.ToString());
                    b.Write(saveFileDocumentCancelPrintDate.ToString());

                    // add document date to pdf file name
                    b.Write(saveFileBillDocumentDate.ToString());
                    b.Write(saveFileBillRemindDocumentDate.ToString());
                    b.Write(saveFileCreditBillDocumentDate.ToString());
                    b.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    b.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    b.Write(saveFileDocumentCancelDocumentDate.ToString());

                    // offer
                    b.Write(saveFileNameOffer);
                    b.Write(saveFilePathOffer);
                    b.Write(saveFileOfferPrintDate.ToString());
                    b.Write(saveFileOfferDocumentDate.ToString());

                    b.Write(boolOptimizePerformance.ToString());
                    b.Write(boolAdvancedSearchAuto.ToString());
                    b.Write(boolAdvancedSearchOpen.ToString());
                    b.Write(boolUnmarkNewAuto.ToString());
                    b.Write(boolUnmarkNewDays.ToString());
                    b.Write(intUnmarkNewDays.ToString());

                    b.Write(boolIncludeAllSubstrings.ToString());

                    b.Write(maxDropDown.ToString());

                    b.Write(fillCustomerComboBoxes.ToString());
                    b.Write(customerSearchHistory.ToString());

                    b.Write(boolInsertDocumentAgreement.ToString());
                    b.Write(boolInsertDocumentAgreementAsk.ToString());
                    b.Write(boolInsertDocumentCancel.ToString());
                    b.Write(boolInsertDocumentCancelAsk.ToString());

                    // pdf file
                    b.Write(pdfTitle);
                    b.Write(pdfAuthor);
                    b.Write(pdfSubject);
                    b.Write(pdfKeywords);

                    b.Write(pdfSecurityBill.ToString());
                    b.Write(pdfSecurityBillRemind.ToString());
                    b.Write(pdfSecurityCreditBill.ToString());
                    b.Write(pdfSecurityDocumentAgreement.ToString());
                    b.Write(pdfSecurityDocumentCustomer.ToString());
                    b.Write(pdfSecurityDocumentCancel.ToString());

                    b.Write(pdfUserPassword);
                    b.Write(pdfOwnerPassword);

                    b.Write(pdfEncrypted40Bit.ToString());
                    b.Write(pdfPermitAccessibilityExtractContent.ToString());
                    b.Write(pdfPermitAnnotations.ToString());
                    b.Write(pdfPermitAssembleDocument.ToString());
                    b.Write(pdfPermitExtractContent.ToString());
                    b.Write(pdfPermitFormsFill.ToString());
                    b.Write(pdfPermitFullQualityPrint.ToString());
                    b.Write(pdfPermitModifyDocument.ToString());
                    b.Write(pdfPermitPrint.ToString());

                    // The value is written as is. LoadSettings resets anything other than "ASC",
                    // "DESC" or an empty string back to empty.
                    b.Write(sqlOrderResults);

                    b.Write(emailSmptServer);
                    b.Write(emailPort);
                    // emailTimeOut, emailWait and emailMax are written unchecked. LoadSettings
                    // resets any value outside 1 to 9999 to 1.
                    b.Write(emailTimeOut.ToString());
                    b.Write(emailPickupDirectoryLocation);
                    b.Write(emailSpecifiedPickupDirectory.ToString());
                    b.Write(emailFileName);

                    b.Write(emailWait.ToString());
                    b.Write(emailMax.ToString());

                    b.Write(emailPreventSleepMode.ToString());

                    // The email credentials are stored through EnCryptString, and LoadSettings
                    // reverses this with DeCryptString for version 17 and above.
                    b.Write(EnCryptString(emailUsername));
                    b.Write(EnCryptString(emailPassword));
                    b.Write(emailSsl.ToString());

                    // The culture name and code page are also written to the simplified file by
                    // SaveSimplifiedSettings.
                    b.Write(cultureName);
                    b.Write(encodingCodePage.ToString());
                    b.Write(intUpdateCurrentListMax.ToString());

                    // text file name & path
                    b.Write(saveFileNameTextDocument);
                    b.Write(saveFilePathTextDocument);
                    b.Write(saveFileDateTextDocument.ToString());

                    // These three fields and customerSuggestCountry close the file and correspond
                    // to the version 19 and 20 gates in LoadSettings. A new field would be
                    // appended after them, with a new tag and a matching gate in LoadSettings.
                    b.Write(customerSuggestCity.ToString());
                    b.Write(customerAddCitiesCapital.ToString());
                    b.Write(customerAddCities.ToString());

                    b.Write(customerSuggestCountry.ToString());

                    // Closing the stream flushes the written data to the file. The title is
                    // restored in case an earlier failed attempt changed it.
                    fs.Close();
                    this.Text = textBefore;
                    return true;
                }
                catch (Exception)
                {
                    // fs is null if the constructor threw, and the inner try swallows the
                    // exception from Close. The title gets a status suffix while the method waits
                    // before retrying.
                    try { fs.Close(); } catch (Exception) { }
                    this.Text = textBefore + " (Sparar Inställningar...)";
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }

            // All attempts failed. The title loses the status suffix and the method reports
            // failure.
            try { fs.Close(); } catch (Exception) { }
            this.Text = textBefore;
            return false;
        }
    }
}
