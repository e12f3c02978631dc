/*
 * Reads and writes the form's settings as a run of length-prefixed strings in binary files under
 * binDirectory. One file holds every setting and a smaller one holds only the culture and the
 * encoding. SaveSettings always writes the newest layout. LoadSettings reads any older layout by
 * parsing a version number from the header string, then reading or passing over blocks by that
 * number. Numbers and flags are stored as text and parsed back with Convert, so reader and writer
 * share nothing but the order of their calls. All three methods retry a failing file operation a
 * fixed number of times, sleeping timeBetweenSaveLoad milliseconds between tries.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Threading;
using System.Management;
using System.DirectoryServices.ActiveDirectory;
using System.Net.Sockets;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace Ekonomi
{
    public partial class ExportListOrderService : Form
    {
        /// <summary>
        /// Reads EEset.bin into the settings fields and returns true on success. It returns false
        /// at once if the file does not exist, and also returns false once maxLoadAttempts tries
        /// have failed. Fields are read strictly in the order SaveSettings writes them, because
        /// each value is a length-prefixed string with no name or tag. Reading one field out of
        /// place shifts every value after it.
        /// </summary>
        private bool LoadSettings()
        {
            // A new reader is built over each freshly opened stream, so every attempt reads from
            // the first byte of the file.
            System.IO.BinaryReader r;

            //Information

            localIpAddress = GetInformationIpAddress();

            //Local variables 

            short versionLocalFile;
            // Each array block and loop below has its own counter from this list, so no counter
            // value carries from one block into another.
            int j;
            int k;
            int l;
            int m;
            int n;
            int o;
            int p;
            int q;
            int r0;
            int s;
            int t;
            int v;
            int x;
            int aa;
            int ab;
            int ac;
            int ak;
            // Holds the raw header string, the only part of the file that describes the layout of
            // the rest.
            string StatusInSettings;
            float ftmp;
            int n3;
            bool b;
            double g3;
            bool b3;
            string stmp7;
            string stmp9;
            short stmp5;
            bool b4;
            double g6;
            double g7;
            int n18;
            int number;
            bool b9;
            bool b17;
            bool b18;
            bool b21;
            bool b30;
            bool b32;
            bool b33;
            bool b40;
            bool b45;
            string stmp46;
            bool b55;
            bool b59;
            bool b66;
            int n25;
            short n26;
            bool b81;
            bool b101;
            bool b112;
            bool b125;
            bool b133;
            bool b134;

            // Local variable

            string tempText;
            // Declared outside the loop so the catch block can close the stream the current
            // attempt opened. It stays null until an open succeeds. If a later attempt's open
            // throws, it still refers to the previous attempt's stream, which was already closed.
            FileStream fileStreamLoad;
            // Counts attempts. When maxLoadAttempts is zero or less the loop body never runs, and
            // the method returns false without touching the file.
            int loopLoad;

            // The caption is saved first so it can be put back however the method ends.
            tempText = this.Text;
            // ProcessStart is called once, before the first attempt. The finally block below calls
            // ProcessStop at the end of every attempt.
            ProcessStart();

            // Starting at null lets the catch block tell, by the exception from Close, that no
            // stream was opened yet.
            fileStreamLoad = null;
            // Zero attempts made so far. The counter rises only after an attempt has failed with
            // something other than a file-not-found error.
            loopLoad = 0;
            // Each pass reopens the file from the start, so a failed try never leaves the reader
            // partway through the file.
            while (loopLoad < maxLoadAttempts)
            {
                #region Teknik

                // Every exception from the open through the last parse lands in the single catch
                // below. A file that exists but holds a malformed value is therefore treated like
                // a locked one and is read again from the start.
                try
                {
                    // Open File

                    fileStreamLoad = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    // BinaryReader.ReadString reads a length prefix and then that many encoded
                    // characters, the exact form BinaryWriter.Write(string) produces in
                    // SaveSettings.
                    r = new System.IO.BinaryReader(fileStreamLoad);
                    // The first string is the header SaveSettings writes, for example
                    // "Settings20".
                    StatusInSettings = r.ReadString();
                    // A header of any length other than 9 or 10 keeps this 0. That closes every
                    // "greater than or equal" gate below and opens every "up to 14" block.
                    versionLocalFile = 0;
                    // The version number starts at character 8 of the header. "Settings9" is 9
                    // characters long and gives version 9. "Settings20" is 10 characters long and
                    // gives version 20. Any other length leaves the version at 0, and the file is
                    // then read by the oldest layout.
                    if (StatusInSettings.Length == 9)
                    {
                        // If the ninth character is not a digit, Convert.ToInt16 throws a
                        // FormatException. That counts as a failed attempt, so the whole file is
                        // read again after the pause.
                        versionLocalFile = Convert.ToInt16(StatusInSettings.Substring(8, 1));
                    }
                    else if (StatusInSettings.Length == 10)
                    {
                        // A 10-character header whose last two characters are not a number throws
                        // in the same way. A number such as "99" is accepted and opens every gate
                        // below.
                        versionLocalFile = Convert.ToInt16(StatusInSettings.Substring(8, 2));
                    }

                    #region Equipment groups

                    // Depricated:
                    // ============

                    if (versionLocalFile <= 14)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch (Exception)
                        {
                        }

                        // Files up to version 14 always hold exactly five price group names. The
                        // size is therefore fixed at 5 here, not read from the file.
                        priceGroup = new PriceGroup[5];

                        for (n = 0; n < priceGroup.Length; n++)
                        {
                            // Each entry is created just before its name is read. A read that
                            // throws leaves the later slots null.
                            priceGroup[n] = new PriceGroup();

                            // Files from version 15 on hold no price group names, so priceGroup
                            // then keeps the value it had before this call.
                            priceGroup[n].Name = r.ReadString();
                        }
                    }

                    #endregion

                    #region Document size

                    // The count is stored as text and parsed into a short. Zero gives an empty
                    // documentSize array.
                    n3 = Convert.ToInt16(r.ReadString());
                    // SaveSettings writes this value with the current culture's ToString, which
                    // may use a comma as the decimal separator. Replacing commas with points and
                    // parsing with the invariant culture accepts either form. For example, "37,8"
                    // and "37.8" both give 37.8.
                    floatPixelPerCm = Convert.ToSingle(r.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                    try
                    {
                        documentSize = null;
                    }
                    catch (Exception)
                    {
                    }

                    // Every entry is created before the values are read, so each slot holds an
                    // object even if a later read throws.
                    documentSize = new DocumentSize[n3];
                    // A negative stored count makes the array creation just above throw an
                    // OverflowException. The attempt then fails and the file is read again.
                    for (o = 0; o < documentSize.Length; o++)
                    {
                        documentSize[o] = new DocumentSize();
                    }

                    // The bound is n3, which equals documentSize.Length here, so every slot
                    // created above gets its values.
                    for (j = 0; j < n3; j++)
                    {
                        // X and Y get the same comma-to-point handling as floatPixelPerCm, so a
                        // file written under either decimal separator loads the same.
                        ftmp = Convert.ToSingle(r.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[j].X = ftmp;
                        ftmp = Convert.ToSingle(r.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[j].Y = ftmp;
                        // The name is read after X and Y, matching the triple order SaveSettings
                        // writes in its document size loop.
                        documentSize[j].Name = r.ReadString();

                        // X and Y are kept within 1 to 99. For example, a stored 150 becomes 99
                        // and a stored 0 becomes 1.
                        if (documentSize[j].X > 99)
                        {
                            documentSize[j].X = 99;
                        }

                        // A NaN read from the file fails both comparisons, because every
                        // comparison with NaN is false, so it is kept as read.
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

                    #endregion

                    #region Optional data

                    // Deprecated:
                    // ============

                    if (versionLocalFile <= 14)
                    {
                        //  Term

                        stmp7 = Convert.ToString(r.ReadString());
                        // The count is parsed as a short and widened to int. Text outside the
                        // short range, such as "40000", throws an OverflowException and fails the
                        // attempt.
                        int n31 = Convert.ToInt16(stmp7);
                        try
                        {
                            term = null;
                        }
                        catch (Exception)
                        {
                        }

                        // A count of zero gives an empty array, and the two loops below do not
                        // run.
                        term = new Terms[n31];
                        for (p = 0; p < term.Length; p++)
                        {
                            term[p] = new Terms();
                        }

                        for (k = 0; k < n31; k++)
                        {
                            term[k].Name = r.ReadString();
                            // Days is parsed as a short, so each term holds a whole number. For
                            // example, "30" gives 30 and "30.5" throws a FormatException.
                            term[k].Days = Convert.ToInt16(r.ReadString());
                        }
                    }

                    // Deprecated:
                    // ============

                    if (versionLocalFile <= 14)
                    {
                        // Units

                        stmp9 = Convert.ToString(r.ReadString());
                        // Units follow the terms directly in files up to version 14, again as a
                        // count followed by one entry per count.
                        int n32 = Convert.ToInt16(stmp9);
                        try
                        {
                            unit = null;
                        }
                        catch (Exception)
                        {
                        }
                        // A zero count leaves unit as an empty array, and no name or abbreviation
                        // is read.
                        unit = new Units[n32];
                        for (v = 0; v < unit.Length; v++)
                        {
                            unit[v] = new Units();
                        }

                        for (l = 0; l < n32; l++)
                        {
                            // Each unit is a name followed by its abbreviation. The pair order
                            // must match how the file was written.
                            unit[l].Name = r.ReadString();
                            unit[l].Abbreviation = r.ReadString();
                        }
                    }

                    #endregion Optional Data

                    #region Currency

                    // Deprecated:
                    // ============

                    if (versionLocalFile <= 13)
                    {
                        //  Currencies

                        try
                        {
                            currency = null;
                        }
                        catch (Exception)
                        {
                        }
                        // Version 14 files have no currency block but do have the term, unit, VAT,
                        // country and title blocks around it. This gate therefore stops at 13
                        // while its neighbours stop at 14. The count is read inline as the array
                        // size.
                        currency = new Currencies[Convert.ToInt16(r.ReadString())];
                        for (x = 0; x < currency.Length; x++)
                        {
                            currency[x] = new Currencies();
                        }

                        for (m = 0; m < currency.Length; m++)
                        {
                            // Each currency is a fixed run of twelve strings, two more from
                            // version 10 and one more from version 11, read strictly in this
                            // order.
                            currency[m].International = r.ReadString();
                            currency[m].Name = r.ReadString();
                            currency[m].Abbreviation = r.ReadString();

                            b3 = Convert.ToBoolean(r.ReadString());
                            currency[m].Suffix = b3;
                            n26 = Convert.ToInt16(r.ReadString());
                            currency[m].Decimals = n26;
                            g6 = Convert.ToDouble(r.ReadString());
                            currency[m].Round = g6;
                            b9 = Convert.ToBoolean(r.ReadString());
                            currency[m].Divider = b9;
                            // The divider text is kept as the raw stored string. Only the Divider
                            // flag above is parsed.
                            currency[m].StringDivider = r.ReadString();
                            b21 = Convert.ToBoolean(r.ReadString());
                            currency[m].UseInternational = b21;
                            b32 = Convert.ToBoolean(r.ReadString());
                            currency[m].UseAbbreviation = b32;
                            g7 = Convert.ToDouble(r.ReadString());
                            currency[m].Ignore = g7;
                            g3 = Convert.ToDouble(r.ReadString());
                            currency[m].Redebit = g3;
                            // Version 10 added the rounding-direction flags and version 11 added
                            // the default flag. Older files lack these fields, so they are not
                            // read.
                            if (versionLocalFile >= 10)
                            {
                                // b is a scratch value here and is reused for Default below. Each
                                // read is stored before b is overwritten.
                                b = Convert.ToBoolean(r.ReadString());
                                currency[m].RoundUp = b;
                                b4 = Convert.ToBoolean(r.ReadString());
                                currency[m].RoundDown = b4;
                            }
                            if (versionLocalFile >= 11)
                            {
                                b = Convert.ToBoolean(r.ReadString());
                                currency[m].Default = b;
                            }
                        }
                    }

                    #endregion Currency

                    #region Vat

                    // Deprecated:
                    // ============

                    if (versionLocalFile <= 14)
                    {
                        //  Vat

                        stmp5 = Convert.ToInt16(r.ReadString());
                        try
                        {
                            vat = null;
                        }
                        catch (Exception)
                        {
                        }

                        // The count parsed above is a short and sizes the array directly. Zero
                        // gives an empty array and no entries are read.
                        vat = new Vats[stmp5];
                        for (aa = 0; aa < vat.Length; aa++)
                        {
                            vat[aa] = new Vats();
                        }

                        for (q = 0; q < stmp5; q++)
                        {
                            vat[q].Name = r.ReadString();
                            // The percentage goes through Convert.ToSingle under the current
                            // culture. A whole value such as "25" reads as 25 under any culture.
                            ftmp = Convert.ToSingle(r.ReadString());
                            vat[q].Percentage = ftmp;
                        }
                    }

                    #endregion Vat

                    #region Country

                    // Deprecated:
                    // ============

                    if (versionLocalFile <= 14)
                    {
                        //  Country

                        n18 = Convert.ToInt16(r.ReadString());
                        try
                        {
                            country = null;
                        }
                        catch (Exception)
                        {
                        }
                        // Each country is a pair of strings: a name, then currency text kept as
                        // written, not as a position in the currency array.
                        country = new Countries[n18];
                        for (ab = 0; ab < country.Length; ab++)
                        {
                            country[ab] = new Countries();
                        }

                        for (r0 = 0; r0 < n18; r0++)
                        {
                            country[r0].Name = r.ReadString();
                            country[r0].Currency = r.ReadString();
                        }
                    }

                    #endregion Country

                    #region Title

                    // Deprecated:
                    // ============

                    if (versionLocalFile <= 14)
                    {
                        //  Title

                        number = Convert.ToInt16(r.ReadString());
                        try
                        {
                            title = null;
                        }
                        catch (Exception)
                        {
                        }
                        // Title entries hold only a name, so one string is read per entry.
                        title = new Titles[number];
                        for (ac = 0; ac < title.Length; ac++)
                        {
                            title[ac] = new Titles();
                        }

                        for (s = 0; s < number; s++)
                        {
                            title[s].Name = r.ReadString();
                        }
                    }

                    #endregion Title

                    #region Messages

                    // The three message flags are present in every version. Convert.ToBoolean
                    // accepts the "True" and "False" text that bool.ToString writes in
                    // SaveSettings.
                    boolMessageValidate = Convert.ToBoolean(r.ReadString());
                    boolMessageDelete = Convert.ToBoolean(r.ReadString());
                    boolMessageHelp = Convert.ToBoolean(r.ReadString());

                    #endregion

                    #region Search

                    // Parsed as a short, so a stored value above 32767 throws and fails the
                    // attempt.
                    searchMaxResults = Convert.ToInt16(r.ReadString());

                    #endregion

                    #region Deprecated

                    // Number series, OCR, reminder and discount settings exist only in files up to
                    // version 14. They must be consumed here or every field after them would be
                    // misread.
                    if (versionLocalFile <= 14)
                    {
                        #region Order numbers

                        // Each number series is stored as a minimum and then an increment. The
                        // order flag is the one extra field between them.
                        minimumOrderNumber = Convert.ToInt32(r.ReadString());
                        separateOrderNumber = Convert.ToBoolean(r.ReadString());
                        increamentOrderNumber = Convert.ToInt32(r.ReadString());

                        #endregion Order numbers

                        #region Ticket numbers

                        // Ticket, agreement, bill, credit bill and fee series each hold just a
                        // minimum and an increment, parsed as Int32.
                        minimumTicketNumber = Convert.ToInt32(r.ReadString());
                        increamentTicketNumber = Convert.ToInt32(r.ReadString());

                        #endregion Ticket numbers

                        #region Agreement numbers

                        minimumAgreementNumber = Convert.ToInt32(r.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(r.ReadString());

                        #endregion Agreement numbers

                        #region Customer numbers

                        // The customer series adds a generate flag after its increment, making
                        // three strings instead of two.
                        minimumCustomerNumber = Convert.ToInt32(r.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(r.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(r.ReadString());

                        #endregion Customer numbers

                        #region Bill numbers

                        minimumBillNumber = Convert.ToInt32(r.ReadString());
                        increamentBillNumber = Convert.ToInt32(r.ReadString());

                        #endregion Bill numbers

                        #region Credit bill numbers

                        minimumCreditBillNumber = Convert.ToInt32(r.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(r.ReadString());

                        #endregion

                        #region Fee numbers

                        minimumFeeNumber = Convert.ToInt32(r.ReadString());
                        increamentFeeNumber = Convert.ToInt32(r.ReadString());

                        #endregion Fee numbers

                        #region OCR

                        // The OCR block is four flags, three order values, the maximum, the
                        // minimum and a fill string, read in that fixed order.
                        ocrUse = Convert.ToBoolean(r.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(r.ReadString());
                        ocrBillNumber = Convert.ToBoolean(r.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(r.ReadString());
                        ocrCustomerNumberOrder = Convert.ToInt16(r.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(r.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(r.ReadString());
                        maximumOcrNumber = Convert.ToInt16(r.ReadString());
                        minimumOcrNumber = Convert.ToInt16(r.ReadString());
                        // The fill value is kept as the raw string, not parsed.
                        fillOcrNumber = r.ReadString();

                        #endregion OCR

                        #region Bills

                        // The reminder count and the fee are parsed as shorts, and the
                        // one-reminder flag follows them.
                        maxBillRemind = Convert.ToInt16(r.ReadString());
                        feeBillRemind = Convert.ToInt16(r.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(r.ReadString());

                        boolRebillRees = Convert.ToBoolean(r.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(r.ReadString());
                        // The fee description text ends the bills block. It is read only when the
                        // flag before it is part of the layout, which is always in these versions.
                        strUpdateFeeDescription = r.ReadString();

                        #endregion Bills

                        #region Standard discount

                        stmp46 = Convert.ToString(r.ReadString());
                        // The discount count goes through an intermediate string and then a short,
                        // so values outside the short range throw here.
                        n25 = Convert.ToInt16(stmp46);
                        try
                        {
                            standardDiscount = null;
                        }
                        catch (Exception)
                        {
                        }

                        standardDiscount = new StandardDiscounts[n25];
                        for (ak = 0; ak < standardDiscount.Length; ak++)
                        {
                            standardDiscount[ak] = new StandardDiscounts();
                        }

                        for (t = 0; t < n25; t++)
                        {
                            // Each discount is a single percentage parsed with the current
                            // culture, unlike the invariant parsing used for document sizes.
                            ftmp = Convert.ToSingle(r.ReadString());
                            standardDiscount[t].Percent = ftmp;
                        }

                        #endregion Standard discount
                    }

                    #endregion

                    #region Standard file name

                    //  Bill

                    saveFileAuto = Convert.ToBoolean(r.ReadString());
                    // Resolution and bit depth are parsed as shorts. The format just below is kept
                    // as raw text.
                    saveFileResolution = Convert.ToInt16(r.ReadString());
                    saveFileBit = Convert.ToInt16(r.ReadString());
                    saveFileFormat = r.ReadString();
                    saveFileTransparent = Convert.ToBoolean(r.ReadString());

                    // The file-name block stores the three names first and then the three paths,
                    // each in bill, reminder, credit bill order.
                    saveFileNameBill = r.ReadString();
                    saveFileNameBillRemind = r.ReadString();
                    saveFileNameCreditBill = r.ReadString();

                    saveFilePathBill = r.ReadString();
                    saveFilePathBillRemind = r.ReadString();
                    saveFilePathCreditBill = r.ReadString();

                    // The fields from here on are gated by the file version that introduced them.
                    // A gate left out, or set to the wrong version, makes older files read the
                    // wrong values.
                    if (versionLocalFile >= 2)
                    {
                        // From version 2, the customer, agreement and cancel documents add three
                        // names and then three paths, after the bill paths.
                        saveFileNameDocumentCustomer = r.ReadString();
                        saveFileNameDocumentAgreement = r.ReadString();
                        saveFileNameDocumentCancel = r.ReadString();

                        saveFilePathDocumentCustomer = r.ReadString();
                        saveFilePathDocumentAgreement = r.ReadString();
                        saveFilePathDocumentCancel = r.ReadString();
                    }

                    // Twelve date flags follow: six print-date flags and then six document-date
                    // flags, each in bill, reminder, credit bill, customer, agreement, cancel
                    // order.
                    if (versionLocalFile >= 3)
                    {
                        saveFileBillPrintDate = Convert.ToBoolean(r.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(r.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(r.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(r.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(r.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(r.ReadString());

                        saveFileBillDocumentDate = Convert.ToBoolean(r.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(r.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(r.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(r.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(r.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(r.ReadString());
                    }

                    // The offer fields arrived in version 13 and sit at the end of the file-name
                    // block, just before the performance flag.
                    if (versionLocalFile >= 13)
                    {
                        saveFileNameOffer = r.ReadString();
                        saveFilePathOffer = r.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(r.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(r.ReadString());
                    }

                    #endregion

                    #region Make searching effective with fast computer

                    // This flag and the blocks through customerSearchHistory are read for every
                    // version, so every layout must contain them at this point.
                    boolOptimizePerformance = Convert.ToBoolean(r.ReadString());

                    #endregion

                    #region Advanced search

                    boolAdvancedSearchAuto = Convert.ToBoolean(r.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(r.ReadString());

                    #endregion

                    #region Make link blue to for five

                    boolUnmarkNewAuto = Convert.ToBoolean(r.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(r.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(r.ReadString());

                    #endregion

                    #region Include all substrings in search

                    // The gates are not in ascending order. This version 4 flag comes before the
                    // version 3 document flags below, because the file follows the write order.
                    if (versionLocalFile >= 4)
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(r.ReadString());
                    }

                    #endregion

                    #region Max numbers in dropdown lists

                    // Parsed as a short and stored as read, with no range check.
                    maxDropDown = Convert.ToInt16(r.ReadString());

                    #endregion

                    #region The function should not be used at this version

                    fillCustomerComboBoxes = Convert.ToBoolean(r.ReadString());

                    #endregion

                    #region Number of history places

                    // Parsed as a short and stored as read. Any range limits apply elsewhere.
                    customerSearchHistory = Convert.ToInt16(r.ReadString());

                    #endregion

                    #region Document

                    // These four flags come in pairs: an insert flag and then its ask flag,
                    // agreement first and cancel second.
                    if (versionLocalFile >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(r.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(r.ReadString());

                        boolInsertDocumentCancel = Convert.ToBoolean(r.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(r.ReadString());
                    }

                    #endregion

                    #region Export PDF, meta-data

                    if (versionLocalFile >= 4)
                    {
                        // The PDF title, author, subject and keywords are plain strings, read as
                        // stored.
                        pdfTitle = r.ReadString();
                        pdfAuthor = r.ReadString();
                        pdfSubject = r.ReadString();
                        pdfKeywords = r.ReadString();
                    }

                    #endregion

                    #region Export PDF, Security

                    if (versionLocalFile >= 4)
                    {
                        // The six security flags use bill, reminder, credit bill, agreement,
                        // customer, cancel order. Agreement comes before customer here, unlike the
                        // file-name block, and SaveSettings writes the same order.
                        b17 = Convert.ToBoolean(r.ReadString());
                        pdfSecurityBill = b17;
                        b33 = Convert.ToBoolean(r.ReadString());
                        pdfSecurityBillRemind = b33;
                        b30 = Convert.ToBoolean(r.ReadString());
                        pdfSecurityCreditBill = b30;
                        b55 = Convert.ToBoolean(r.ReadString());
                        pdfSecurityDocumentAgreement = b55;
                        b18 = Convert.ToBoolean(r.ReadString());
                        pdfSecurityDocumentCustomer = b18;
                        b40 = Convert.ToBoolean(r.ReadString());
                        pdfSecurityDocumentCancel = b40;

                        // These two are read as stored. SaveSettings writes them without
                        // EnCryptString, so the two sides must change together.
                        pdfUserPassword = r.ReadString();
                        pdfOwnerPassword = r.ReadString();

                        // Nine flags follow, starting with the encryption flag and then the
                        // permission flags, in the exact order SaveSettings writes them.
                        b66 = Convert.ToBoolean(r.ReadString());
                        pdfEncrypted40Bit = b66;
                        b45 = Convert.ToBoolean(r.ReadString());
                        pdfPermitAccessibilityExtractContent = b45;
                        b59 = Convert.ToBoolean(r.ReadString());
                        pdfPermitAnnotations = b59;
                        b134 = Convert.ToBoolean(r.ReadString());
                        pdfPermitAssembleDocument = b134;
                        b112 = Convert.ToBoolean(r.ReadString());
                        pdfPermitExtractContent = b112;
                        b125 = Convert.ToBoolean(r.ReadString());
                        pdfPermitFormsFill = b125;
                        b133 = Convert.ToBoolean(r.ReadString());
                        pdfPermitFullQualityPrint = b133;
                        b81 = Convert.ToBoolean(r.ReadString());
                        pdfPermitModifyDocument = b81;
                        b101 = Convert.ToBoolean(r.ReadString());
                        pdfPermitPrint = b101;
                    }

                    #endregion

                    #region SQL order results by

                    // Only "ASC", "DESC" or an empty string is kept. Any other stored text is
                    // replaced by an empty string.
                    if (versionLocalFile >= 6)
                    {
                        // In files older than version 6 this field is not read, so sqlOrderResults
                        // keeps the value it had before the call.
                        sqlOrderResults = r.ReadString();
                        // The comparison is exact and case-sensitive. For example, a stored "asc"
                        // is not "ASC" and is therefore cleared to an empty string.
                        if ((sqlOrderResults != "ASC") && (sqlOrderResults != "DESC") && (sqlOrderResults != ""))
                        {
                            sqlOrderResults = "";
                        }
                    }

                    #endregion

                    #region Email

                    if (versionLocalFile >= 7)
                    {
                        // The server and port are kept as strings. The port is not parsed here, so
                        // any text is accepted.
                        emailSmptServer = r.ReadString();
                        emailPort = r.ReadString();
                        // Parsed as a short. Values outside 1 to 9999 are reset to 1 after all
                        // fields are read.
                        emailTimeOut = Convert.ToInt16(r.ReadString());
                        emailPickupDirectoryLocation = r.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(r.ReadString());
                        emailFileName = r.ReadString();
                    }

                    #endregion

                    #region Email

                    if (versionLocalFile >= 9)
                    {
                        // The version 9 wait and maximum immediately follow the version 7 fields,
                        // with nothing written between them.
                        emailWait = Convert.ToInt16(r.ReadString());
                        emailMax = Convert.ToInt16(r.ReadString());
                    }

                    #endregion

                    #region Email

                    // Version 16 added the sleep-mode flag and version 17 added the credentials.
                    // Both follow the version 7 and 9 mail fields, matching the order in which
                    // SaveSettings writes them.
                    if (versionLocalFile >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(r.ReadString());
                    }

                    #endregion

                    #region Email

                    if (versionLocalFile >= 17)
                    {
                        // The user name and password are stored in the form EnCryptString produces
                        // in SaveSettings, and are turned back here.
                        emailUsername = DeCryptString(r.ReadString());
                        // The password goes through DeCryptString exactly like the user name, and
                        // reading the SSL flag afterwards ends the version 17 block.
                        emailPassword = DeCryptString(r.ReadString());
                        emailSsl = Convert.ToBoolean(r.ReadString());
                    }

                    #endregion

                    #region GlobalizationAndEncoding

                    // Culture and encoding come after all the mail fields in the file, even though
                    // version 8 is older than versions 16 and 17. The order follows the write
                    // order, not the version order.
                    if (versionLocalFile >= 8)
                    {
                        // The culture name is stored as raw text and is not validated here.
                        cultureName = r.ReadString();
                        // The code page is stored as decimal text and parsed as Int32.
                        encodingCodePage = Convert.ToInt32(r.ReadString());
                    }

                    #endregion

                    #region Update current open list
                    if (versionLocalFile >= 12)
                    {
                        // Version 12 added this value, but it sits after the culture fields,
                        // matching where SaveSettings writes it.
                        intUpdateCurrentListMax = Convert.ToInt32(r.ReadString());
                    }
                    #endregion

                    #region Text document
                    if (versionLocalFile >= 18)
                    {
                        // The text document name and path, then its date flag, are the version 18
                        // additions.
                        saveFileNameTextDocument = r.ReadString();
                        saveFilePathTextDocument = r.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(r.ReadString());
                    }
                    #endregion

                    #region New customer suggestion
                    // Files older than version 19 have no suggestion flags. In that case city
                    // suggestion is turned on and adding cities is turned off.
                    if (versionLocalFile >= 19)
                    {
                        customerSuggestCity = Convert.ToBoolean(r.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(r.ReadString());
                        customerAddCities = Convert.ToBoolean(r.ReadString());
                    }
                    else
                    {
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }
                    // Files older than version 20 get country suggestion turned on.
                    if (versionLocalFile >= 20)
                    {
                        // One version 20 flag ends the file. Nothing is read after it.
                        customerSuggestCountry = Convert.ToBoolean(r.ReadString());
                    }
                    else
                    {
                        customerSuggestCountry = true;
                    }
                    #endregion

                    // Protect values that have not been set because of a crash

                    if (emailTimeOut < 1 || emailTimeOut > 9999)
                    {
                        // Any timeout outside 1 to 9999 becomes 1, including a value left unset
                        // because a version gate above was closed. For example, both 0 and 10000
                        // become 1.
                        emailTimeOut = 1;
                    }

                    if (emailWait < 1 || emailWait > 9999)
                    {
                        // The same range rule as the timeout: a stored 0 or 10000 becomes 1, while
                        // 500 is kept.
                        emailWait = 1;
                    }

                    if (emailMax < 1 || emailMax > 9999)
                    {
                        // The same range rule applies to emailMax, so it never leaves this method
                        // below 1 or above 9999.
                        emailMax = 1;
                    }

                    // The stream is closed before returning so the file is not held open while the
                    // program runs.
                    fileStreamLoad.Close();

                    // The caption is put back to the value saved on entry, even though nothing in
                    // the loading path changes it.
                    this.Text = tempText;

                    // Returning from inside the try still runs the finally block, so ProcessStop
                    // is called before the method exits.
                    return true;

                    #endregion

                }

                catch (Exception ex)
                {
                    // fileStreamLoad may still be null if the open itself failed. Any error from
                    // closing it is ignored.
                    try
                    {
                        // If the open itself failed on the first attempt, fileStreamLoad is null
                        // and Close throws a NullReferenceException, which the empty catch
                        // absorbs.
                        fileStreamLoad.Close();
                    }
                    catch (Exception exx)
                    {
                    }
                    // A missing file is not retried, because waiting cannot make it appear.
                    if (ex is System.IO.FileNotFoundException)
                    {
                        // Only FileNotFoundException stops the loop at once. Other types, such as
                        // DirectoryNotFoundException, are not subclasses of it and fall through to
                        // the retry.
                        return false;
                    }

                    // Other errors, such as a locked file or a bad value, lead to a pause before
                    // the next attempt.
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
                finally
                {
                    // This runs on every attempt, including the successful return and the
                    // missing-file return.
                    ProcessStop();
                }

                // The count rises only after a failed attempt, because a success or a
                // file-not-found error has already returned.
                loopLoad = loopLoad + 1;
            }

            // All attempts failed, so the caption is restored and the settings fields hold
            // whatever partial values the last attempt assigned.
            this.Text = tempText;
            // False here means the file existed but no attempt read it through to the end.
            return false;
        }


        /// <summary>
        /// Writes only the header, the culture and the encoding to EEset_Simple.bin, retrying up to
        /// maxSaveAttempts times. Returns true after the first complete write.
        /// </summary>
        private bool SaveSimplifiedSettings()
        {
            FileStream fileStream;
            BinaryWriter w;
            int loopSave;

            // If maxSaveAttempts is zero or less, the loop never runs. The close after the loop
            // then throws on null, the error is caught, and the method returns false without
            // creating the file.
            fileStream = null;

            loopSave = 0;
            // Each pass recreates the file from scratch, so a failed write never leaves mixed
            // content from two attempts.
            while (loopSave < maxSaveAttempts)
            {
                #region Save to file

                try
                {
                    // Open File

                    fileStream = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    w = new BinaryWriter(fileStream);
                    // The header uses the same form as EEset.bin. LoadSettings takes the version
                    // from character 8 onward.
                    w.Write("Settings20");      // Program / file version

                    #region Globalization and encoding

                    // BinaryWriter.Write throws ArgumentNullException on a null string, so a null
                    // cultureName makes every attempt fail.
                    w.Write(cultureName);
                    // The code page is written as decimal text, the same way as in EEset.bin.
                    w.Write(encodingCodePage.ToString());

                    #endregion

                    // Closing the stream flushes the three strings to disk before success is
                    // reported.
                    fileStream.Close();
                    return true;

                #endregion

                }

                catch (Exception ex)
                {
                    // The stream from this attempt is closed before the pause, so the next attempt
                    // can recreate the file. A null stream throws here, and the error is ignored.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception exx) { }
                    // Unlike SaveSettings, this method does not change the window caption while it
                    // retries.
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }

                // Counted only on failure, because success has already returned.
                loopSave = loopSave + 1;
            }

            // Closes the stream once more after the last failed attempt. Any error from doing so
            // is ignored.
            try
            {
                // After a failed last attempt the stream is already closed, and closing a
                // FileStream again has no effect.
                fileStream.Close();
            }
            catch (Exception exx)
            {
            }

            // False means no attempt wrote all three strings.
            return false;
        }

        /// <summary>
        /// Writes every current setting to EEset.bin in the newest layout, retrying up to
        /// maxSaveAttempts times. The order of the writes is the file format, so any change here
        /// must be matched in LoadSettings together with a higher version number in the header.
        /// </summary>
        private bool SaveSettings()
        {

            //Local variables 

            BinaryWriter w;
            // The only loop counter here, used for the document size entries.
            int m;
            string tempText;
            FileStream fileStream;
            int loopSave;

            // The caption is captured once before any attempt. Each retry then sets this base plus
            // the suffix, so the suffix never stacks on repeated failures.
            tempText = this.Text;

            // Starts null so the close after the loop fails harmlessly when no attempt runs.
            fileStream = null;

            loopSave = 0;
            // When maxSaveAttempts is zero or less, nothing is written and false is returned.
            while (loopSave < maxSaveAttempts)
            {
                #region Save to file

                // Any exception from the open to the last write goes to the catch below.
                // FileMode.Create has already truncated the file by then, so a partial file
                // remains until a later attempt succeeds.
                try
                {
                    // Open File

                    fileStream = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    w = new BinaryWriter(fileStream);
                    // The two digits after "Settings" are the version LoadSettings reads back. A
                    // new field needs this number raised and a matching version gate in
                    // LoadSettings.
                    w.Write("Settings20");      // Program / file version

                    #region Document size
                    // The count is written before the entries so the reader knows how many X, Y
                    // and Name triples follow.
                    w.Write(documentSize.Length.ToString());
                    // Written with the current culture's ToString, which may give a comma.
                    // LoadSettings accepts either a comma or a point.
                    w.Write(floatPixelPerCm.ToString());

                    // A null documentSize throws a NullReferenceException here and fails the
                    // attempt. An empty array writes only the count "0" and the scale.
                    for (m = 0; m < documentSize.Length; m++)
                    {
                        w.Write(documentSize[m].X.ToString());
                        w.Write(documentSize[m].Y.ToString());
                        // Every entry must have a non-null Name, or BinaryWriter.Write throws and
                        // the attempt fails.
                        w.Write(documentSize[m].Name);
                    }
                    #endregion

                    #region Messages

                    // bool.ToString gives "True" or "False" under any culture, which
                    // Convert.ToBoolean reads back.
                    w.Write(boolMessageValidate.ToString());
                    w.Write(boolMessageDelete.ToString());
                    w.Write(boolMessageHelp.ToString());

                    #endregion

                    #region Search

                    // searchMaxResults is written as decimal text. LoadSettings parses it as a
                    // short, so the value must fit that range.
                    w.Write(searchMaxResults.ToString());

                    #endregion

                    #region Standard file name

                    //  Bill

                    w.Write(saveFileAuto.ToString());
                    // Resolution and bit depth are written as decimal text, which LoadSettings
                    // parses as shorts.
                    w.Write(saveFileResolution.ToString());
                    w.Write(saveFileBit.ToString());
                    // The format and every name and path string below must be non-null, or the
                    // attempt fails.
                    w.Write(saveFileFormat);
                    w.Write(saveFileTransparent.ToString());

                    // The three names, and then the three paths, must keep bill, reminder, credit
                    // bill order to match the reader.
                    w.Write(saveFileNameBill);
                    w.Write(saveFileNameBillRemind);
                    w.Write(saveFileNameCreditBill);

                    w.Write(saveFilePathBill);
                    w.Write(saveFilePathBillRemind);
                    w.Write(saveFilePathCreditBill);

                    // These fields are always written, even though LoadSettings reads them only
                    // from version 2 onward.
                    w.Write(saveFileNameDocumentCustomer);
                    w.Write(saveFileNameDocumentAgreement);
                    w.Write(saveFileNameDocumentCancel);

                    w.Write(saveFilePathDocumentCustomer);
                    w.Write(saveFilePathDocumentAgreement);
                    w.Write(saveFilePathDocumentCancel);

                    // Print-date flags come first and document-date flags second, six of each, in
                    // the same document order as the reader expects.
                    w.Write(saveFileBillPrintDate.ToString());
                    w.Write(saveFileBillRemindPrintDate.ToString());
                    w.Write(saveFileCreditBillPrintDate.ToString());
                    w.Write(saveFileDocumentCustomerPrintDate.ToString());
                    w.Write(saveFileDocumentAgreementPrintDate.ToString());
                    w.Write(saveFileDocumentCancelPrintDate.ToString());

                    w.Write(saveFileBillDocumentDate.ToString());
                    w.Write(saveFileBillRemindDocumentDate.ToString());
                    w.Write(saveFileCreditBillDocumentDate.ToString());
                    w.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    w.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    w.Write(saveFileDocumentCancelDocumentDate.ToString());

                    // The offer fields close the file-name block, matching the version 13 gate in
                    // LoadSettings.
                    w.Write(saveFileNameOffer);
                    w.Write(saveFilePathOffer);
                    w.Write(saveFileOfferPrintDate.ToString());
                    w.Write(saveFileOfferDocumentDate.ToString());


                    #endregion

                    #region Make searching effective with fast computer

                    // Written for every version, and read unconditionally, so it must stay between
                    // the file-name block and the search flags.
                    w.Write(boolOptimizePerformance.ToString());

                    #endregion

                    #region Advanced search

                    w.Write(boolAdvancedSearchAuto.ToString());
                    w.Write(boolAdvancedSearchOpen.ToString());

                    #endregion

                    #region Make link blue to for five

                    // Two flags and then the day count, which LoadSettings parses as a short.
                    w.Write(boolUnmarkNewAuto.ToString());
                    w.Write(boolUnmarkNewDays.ToString());
                    w.Write(intUnmarkNewDays.ToString());

                    #endregion

                    #region Include all substrings in search

                    // This version 4 flag is written ahead of the version 3 document flags, and
                    // LoadSettings reads it in that position.
                    w.Write(boolIncludeAllSubstrings.ToString());

                    #endregion

                    #region Max numbers in dropdown lists

                    // Parsed back as a short, so values must stay within that range.
                    w.Write(maxDropDown.ToString());

                    #endregion

                    #region The function should not be used at this version

                    w.Write(fillCustomerComboBoxes.ToString());

                    #endregion

                    #region Number of history places

                    w.Write(customerSearchHistory.ToString());

                    #endregion

                    #region Document

                    // The insert and ask flags come in pairs, agreement pair first and cancel pair
                    // second.
                    w.Write(boolInsertDocumentAgreement.ToString());
                    w.Write(boolInsertDocumentAgreementAsk.ToString());

                    w.Write(boolInsertDocumentCancel.ToString());
                    w.Write(boolInsertDocumentCancelAsk.ToString());

                    #endregion

                    #region Export PDF, meta-data

                    // The PDF title, author, subject and keywords are the version 4 metadata
                    // strings, each of which must be non-null.
                    w.Write(pdfTitle);
                    w.Write(pdfAuthor);
                    w.Write(pdfSubject);
                    w.Write(pdfKeywords);

                    #endregion

                    #region Export PDF, Security

                    // The same agreement-before-customer order that LoadSettings uses for the
                    // security flags.
                    w.Write(pdfSecurityBill.ToString());
                    w.Write(pdfSecurityBillRemind.ToString());
                    w.Write(pdfSecurityCreditBill.ToString());
                    w.Write(pdfSecurityDocumentAgreement.ToString());
                    w.Write(pdfSecurityDocumentCustomer.ToString());
                    w.Write(pdfSecurityDocumentCancel.ToString());

                    // These are written as plain strings, and LoadSettings reads them back without
                    // decryption.
                    w.Write(pdfUserPassword);
                    w.Write(pdfOwnerPassword);

                    // The nine flags must keep this exact order, because the reader assigns them
                    // by position.
                    w.Write(pdfEncrypted40Bit.ToString());
                    w.Write(pdfPermitAccessibilityExtractContent.ToString());
                    w.Write(pdfPermitAnnotations.ToString());
                    w.Write(pdfPermitAssembleDocument.ToString());
                    w.Write(pdfPermitExtractContent.ToString());
                    w.Write(pdfPermitFormsFill.ToString());
                    w.Write(pdfPermitFullQualityPrint.ToString());
                    w.Write(pdfPermitModifyDocument.ToString());
                    w.Write(pdfPermitPrint.ToString());

                    #endregion

                    #region SQL order results by

                    // Written as is. LoadSettings replaces anything other than "ASC", "DESC" or an
                    // empty string.
                    w.Write(sqlOrderResults);

                    #endregion

                    #region Email

                    // The version 7 and version 9 mail fields are written together here.
                    // LoadSettings reads them as two separate gated blocks in this same order.
                    w.Write(emailSmptServer);
                    // The port is written as plain text and read back as text.
                    w.Write(emailPort);
                    // The timeout, wait and maximum are written as decimal text. LoadSettings
                    // resets any of them outside 1 to 9999 to 1.
                    w.Write(emailTimeOut.ToString());
                    w.Write(emailPickupDirectoryLocation);
                    w.Write(emailSpecifiedPickupDirectory.ToString());
                    w.Write(emailFileName);
                    // These two close the version 9 portion. They must directly follow the file
                    // name, which ends the version 7 portion.
                    w.Write(emailWait.ToString());
                    w.Write(emailMax.ToString());

                    #endregion

                    #region Email

                    // The version 16 flag sits between the older mail fields and the version 17
                    // credentials.
                    w.Write(emailPreventSleepMode.ToString());

                    #endregion

                    #region Email

                    // The credentials go through EnCryptString and are read back with
                    // DeCryptString.
                    w.Write(EnCryptString(emailUsername));
                    // Both credentials are passed through EnCryptString, and the SSL flag follows
                    // as plain text.
                    w.Write(EnCryptString(emailPassword));
                    w.Write(emailSsl.ToString());

                    #endregion

                    #region GlobalizationAndEncoding

                    // Culture and encoding must stay after the mail fields, where LoadSettings
                    // expects them.
                    w.Write(cultureName);
                    // The code page is written as decimal text, parsed back as Int32.
                    w.Write(encodingCodePage.ToString());

                    #endregion

                    #region Update open list
                    // The version 12 value comes after the culture fields, matching the reader's
                    // order.
                    w.Write(intUpdateCurrentListMax.ToString());
                    #endregion

                    #region Text document
                    // The version 18 text document name, path and date flag.
                    w.Write(saveFileNameTextDocument);
                    w.Write(saveFilePathTextDocument);
                    w.Write(saveFileDateTextDocument.ToString());
                    #endregion

                    #region New customer suggestion
                    // The three version 19 flags in city, capital, add order, then the single
                    // version 20 flag last.
                    w.Write(customerSuggestCity.ToString());
                    w.Write(customerAddCitiesCapital.ToString());
                    w.Write(customerAddCities.ToString());
                    w.Write(customerSuggestCountry.ToString());
                    #endregion

                    // Closing flushes every write to disk before success is reported.
                    fileStream.Close();

                    // Restores the caption, removing the retry suffix if an earlier attempt added
                    // it.
                    this.Text = tempText;

                    // True only when every field, through the last one, was written and the stream
                    // closed.
                    return true;

                #endregion

                }

                catch (Exception ex)
                {
                    // The stream is closed before the pause, so the file can be recreated on the
                    // next attempt. A null stream throws, and the error is ignored.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception exx) { }

                    // The caption shows that saving is being retried. It is put back after
                    // success, and after the last failed attempt.
                    this.Text = tempText + " (Sparar Inställningar...)";
                    // Pauses before the next attempt. The window does not process messages during
                    // this wait, because the call blocks the thread it runs on.
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }

                // Counted only on failure, because success has already returned.
                loopSave = loopSave + 1;
            }

            // Closes the stream once more after every attempt has failed. Any error from doing so
            // is ignored.
            try
            {
                // After the last failed attempt the stream is already closed, and closing it again
                // has no effect.
                fileStream.Close();
            }
            catch (Exception exx) { }

            // The caption goes back to its value from before the first attempt, without the retry
            // suffix.
            this.Text = tempText;

            // False means EEset.bin may hold a partial write from the last attempt.
            return false;
        }
    }
}
