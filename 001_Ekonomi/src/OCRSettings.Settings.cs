/*
 * Stores the OCRSettings form's options in binary files under binDirectory, where every value is a
 * length-prefixed string and numbers and booleans are turned into text and back. SaveSettings
 * writes the full set to EEset.bin with the tag "Settings20", and LoadSettings reads that file
 * back into the same fields. SaveSimplifiedSettings writes only the culture name and code page to
 * EEset_Simple.bin. The reader takes a version number from the tag and uses it to decide which
 * blocks are present, so files written in older layouts still load. Values carry no keys, so the
 * write order in SaveSettings and the read order in LoadSettings must match field for field. Each
 * method retries a failing file operation up to a fixed number of attempts, sleeping
 * timeBetweenSaveLoad between tries, and loading gives up at once when the file does not exist.
 */
namespace Ekonomi
{
	using System;
	using System.IO;
	using System.Windows.Forms;

	public partial class OCRSettings : System.Windows.Forms.Form
	{
        //Laddar inställningarna
        private Boolean LoadSettings()
        {
            //Hämta IP
            localIpAddress = GetInformationIpAddress();
            // LoadSettings returns true once an attempt has read the whole file, and false either
            // at once when there is no file or after maxLoadAttempts failed attempts. Fields are
            // assigned as soon as each value is read, so an attempt that fails part way leaves the
            // earlier fields overwritten. The next attempt starts again from the beginning of the
            // file. The title text saved here is written back on success and after the last failed
            // attempt.
            string strLoadSettingsTitleBar = this.Text;
            // Paired with ProcessStop in the finally block, which runs at the end of every
            // attempt, including the attempts that return from inside the try.
            this.ProcessStart();

            // Starts as null so that the catch block can try to close it even when the FileStream
            // constructor threw; the NullReferenceException that this causes is swallowed there.
            FileStream bfIn = null;
            BinaryReader brIn;
            // These are loop counters and block sizes, and several serve more than one block: viii
            // is a loop counter for terms and also the count for countries and discounts, and i is
            // the index for most of the lists.
            Int32 i, ii, iii, iv, ix, v, vi, vii, viii;
            Int32 vu, xv, xi, vv, x, xii;
            string strVersion;
            Int32 attempts;

            // Each pass opens the file again. FileNotFoundException ends the method at once. Any
            // other exception, such as a locked file, unparsable text or a read past the end of
            // the stream, leads to a sleep and another attempt.
            for (attempts = 0; attempts < maxLoadAttempts; attempts++) {
                try
                {
                    // Opened read-only. With FileMode.Open a missing file throws
                    // FileNotFoundException, which the catch block turns into an immediate false.
                    bfIn = new FileStream(this.binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    brIn = new BinaryReader(bfIn);
                    //Version (längden är 9 eller 10, versionsnumret står från och med tecken 8)
                    strVersion = brIn.ReadString();
                    // The number stays 0 when the tag is neither 9 nor 10 characters long, and
                    // such a file is then read as the oldest layout: every block limited to old
                    // versions is read and every block added later is skipped. For example,
                    // "Settings100" has 11 characters and gives 0, so the tag number can only go
                    // up to 99.
                    Int16 lengthVersion = 0;
                    // The version digits start at character index 8. "Settings9" gives
                    // Substring(8, 1) = "9", and "Settings20" gives Substring(8, 2) = "20". A
                    // non-digit there makes Convert.ToInt16 throw FormatException, and that
                    // attempt is retried.
                    if (strVersion.Length == 9) {
                        lengthVersion = Convert.ToInt16(strVersion.Substring(8, 1));
                    } else if (strVersion.Length == 10) {
                        lengthVersion = Convert.ToInt16(strVersion.Substring(8, 2));
                    }
                    // Price group names exist only in layouts up to 14. A file written by
                    // SaveSettings has the tag 20, so this block is skipped and the existing
                    // priceGroup array is left as it is.
                    if (lengthVersion <= 14) {
                        try {
                            this.priceGroup = null;
                        } catch (Exception) {
                        }

                        // The size is always five because no count is stored for this list, unlike
                        // the lists that follow.
                        priceGroup = new PriceGroup[5];

                        for (v = 0; v < priceGroup.Length; v++) {
                            priceGroup[v] = new PriceGroup();
                            priceGroup[v].Name = brIn.ReadString();
                        }
                    }

                    // The number of document sizes is the first value SaveSettings writes after
                    // the tag, and it sizes the documentSize array. A count outside the Int16
                    // range throws, as does a negative count when the array is created, and either
                    // one counts as a failed attempt.
                    v = System.Convert.ToInt16(brIn.ReadString());
                    // Numbers are stored as text made by ToString in the current culture. The
                    // pixel density and the sizes are read with either a decimal comma or a point,
                    // whichever culture wrote them.
                    this.floatPixelPerCm = System.Convert.ToSingle(brIn.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                    try {
                        this.documentSize = null;
                    } catch (Exception) {
                    }

                    // The old array is replaced, not merged, so sizes held before loading are
                    // dropped.
                    documentSize = new DocumentSize[v];

                    // Every slot is filled before any reading so the loop below can set fields on
                    // it. A count of 0 gives an empty array and no entries are read.
                    for (vii = 0; vii < documentSize.Length; vii++) {
                        documentSize[vii] = new DocumentSize();
                    }

                    // Each size is three strings in the order X, Y, Name, which matches the
                    // foreach loop in SaveSettings.
                    for (i = 0; i < v; i++)
                    {
                        Double floatX, floatY;
                        floatX = System.Convert.ToSingle(brIn.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        this.documentSize[i].X = floatX;
                        floatY = System.Convert.ToSingle(brIn.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        this.documentSize[i].Y = floatY;
                        this.documentSize[i].Name = brIn.ReadString();

                        // Each dimension is clamped to 1..99 after it is read. For example, an X
                        // of 120 becomes 99 and a Y of 0.5 becomes 1, so an out-of-range size is
                        // corrected instead of failing the load.
                        if (this.documentSize[i].X > 99)
                            this.documentSize[i].X = 99;
                        if (this.documentSize[i].X < 1)
                            this.documentSize[i].X = 1;

                        if (this.documentSize[i].Y > 99)
                            this.documentSize[i].Y = 99;
                        if (this.documentSize[i].Y < 1)
                            this.documentSize[i].Y = 1;
                    }

                    // Payment terms appear only in layouts up to 14, as a count followed by a name
                    // and a day count for each entry.
                    if (lengthVersion <= 14) {
                        xv = System.Convert.ToInt16(brIn.ReadString());

                        try {
                            this.term = null;
                        } catch (Exception) {
                        }

                        this.term = new Terms[xv];

                        for (viii = 0; viii < term.Length; viii++) {
                            this.term[viii] = new Terms();
                        }

                        for (ix = 0; ix < xv; ix++)
                        {
                            this.term[ix].Name = brIn.ReadString();
                            // Days is parsed as Int16, so text outside -32768..32767 throws and
                            // the attempt is retried.
                            this.term[ix].Days = System.Convert.ToInt16(brIn.ReadString());
                        }
                    }

                    //unit
                    if (lengthVersion <= 14) {
                        // Units appear only in layouts up to 14, as a count followed by a name and
                        // an abbreviation for each entry.
                        xi = System.Convert.ToInt16(brIn.ReadString());

                        try {
                            this.unit = null;
                        } catch (Exception) {
                        }

                        this.unit = new Units[xi];

                        for (vi = 0; vi < unit.Length; vi++) {
                            this.unit[vi] = new Units();
                        }

                        for (ii = 0; ii < xi; ii++)
                        {
                            this.unit[ii].Name = brIn.ReadString();
                            this.unit[ii].Abbreviation = brIn.ReadString();
                        }
                    }

                    //Valuta
                    if (lengthVersion <= 13) {
                        // The currency block stops one layout earlier than the other lists, at 13.
                        // In a version-14 file there is no currency block, so the next string read
                        // is the VAT count.
                        iv = System.Convert.ToInt16(brIn.ReadString());

                        try {
                            this.currency = null;
                        } catch (Exception) {
                        }

                        this.currency = new Currencies[iv];

                        for (vv = 0; vv < currency.Length; vv++)
                        {
                            this.currency[vv] = new Currencies();
                        }

                        // i is reused as the entry index. Each currency entry takes 12 strings in
                        // layouts below 10, 14 from layout 10 and 15 from layout 11.
                        for (i = 0; i < iv; i++)
                        {
                            this.currency[i].International = brIn.ReadString();
                            this.currency[i].Name = brIn.ReadString();
                            this.currency[i].Abbreviation = brIn.ReadString();
                            // Booleans are stored as the text bool.ToString produces, "True" or
                            // "False", which Convert.ToBoolean parses the same way in every
                            // culture.
                            this.currency[i].Suffix = System.Convert.ToBoolean(brIn.ReadString());
                            this.currency[i].Decimals = System.Convert.ToInt16(brIn.ReadString());
                            this.currency[i].Round = System.Convert.ToDouble(brIn.ReadString());
                            this.currency[i].Divider = System.Convert.ToBoolean(brIn.ReadString());
                            this.currency[i].StringDivider = brIn.ReadString();
                            this.currency[i].UseInternational = System.Convert.ToBoolean(brIn.ReadString());
                            this.currency[i].UseAbbreviation = System.Convert.ToBoolean(brIn.ReadString());
                            this.currency[i].Ignore = System.Convert.ToDouble(brIn.ReadString());
                            this.currency[i].Redebit = System.Convert.ToDouble(brIn.ReadString());

                            // RoundUp and RoundDown were added in layout 10 and Default in layout
                            // 11. In older files these fields keep whatever a new Currencies
                            // object starts with.
                            if (lengthVersion >= 10) {
                                this.currency[i].RoundUp = System.Convert.ToBoolean(brIn.ReadString());
                                this.currency[i].RoundDown = System.Convert.ToBoolean(brIn.ReadString());
                            }

                            if (lengthVersion >= 11) {
                                this.currency[i].Default = System.Convert.ToBoolean(brIn.ReadString());
                            }
                        }
                    }

                    //MOMS
                    if (lengthVersion <= 14) {
                        // VAT rates appear as a count followed by a name and a percentage for each
                        // entry. The percentage is parsed by Convert.ToSingle with the current
                        // culture.
                        ii = System.Convert.ToInt16(brIn.ReadString());

                        try {
                            this.vat = null;
                        } catch (Exception) {
                        }

                        this.vat = new Vats[ii];

                        for (vu = 0; vu < vat.Length; vu++) {
                            this.vat[vu] = new Vats();
                        }

                        for (i = 0; i < ii; i++)
                        {
                            this.vat[i].Name = brIn.ReadString();
                            this.vat[i].Percentage = System.Convert.ToSingle(brIn.ReadString());
                        }
                    }

                    if (lengthVersion <= 14) {
                        // viii is reused as the country count. Each country entry is a name
                        // followed by a currency string.
                        viii = System.Convert.ToInt16(brIn.ReadString());

                        try {
                            this.country = null;
                        } catch (Exception) {
                        }

                        this.country = new Countries[viii];

                        for (x = 0; x < country.Length; x++) {
                            this.country[x] = new Countries();
                        }

                        for (i = 0; i < viii; i++)
                        {
                            this.country[i].Name = brIn.ReadString();
                            this.country[i].Currency = brIn.ReadString();
                        }

                        // Titles follow the countries directly in every layout up to 14, as a
                        // count followed by one name per entry.
                        if (lengthVersion <= 14) {
                            //Beteckning
                            iii = System.Convert.ToInt16(brIn.ReadString());

                            try {
                                this.title = null;
                            } catch (Exception) {
                            }

                            this.title = new Titles[iii];

                            for (iv = 0; iv < title.Length; iv++) {
                                this.title[iv] = new Titles();
                            }

                            for (i = 0; i < iii; i++)
                            {
                                this.title[i].Name = brIn.ReadString();
                            }
                        }
                    }
                    // These four values are read in every layout. They are also the first values
                    // SaveSettings writes after the document sizes, so this is where a version-20
                    // file continues after skipping the old lists.
                    this.boolMessageValidate = System.Convert.ToBoolean(brIn.ReadString());
                    this.boolMessageDelete = System.Convert.ToBoolean(brIn.ReadString());
                    this.boolMessageHelp = System.Convert.ToBoolean(brIn.ReadString());
                    this.searchMaxResults = System.Convert.ToInt16(brIn.ReadString());

                    // Number series, OCR reference options, reminder settings and standard
                    // discounts exist only in layouts up to 14. SaveSettings does not write them,
                    // so they are only ever loaded from older files.
                    if (lengthVersion <= 14) {
                        this.minimumOrderNumber = System.Convert.ToInt32(brIn.ReadString());
                        this.separateOrderNumber = System.Convert.ToBoolean(brIn.ReadString());
                        this.increamentOrderNumber = System.Convert.ToInt32(brIn.ReadString());
                        this.minimumTicketNumber = System.Convert.ToInt32(brIn.ReadString());
                        this.increamentTicketNumber = System.Convert.ToInt32(brIn.ReadString());
                        this.minimumAgreementNumber = System.Convert.ToInt32(brIn.ReadString());
                        this.increamentAgreementNumber = System.Convert.ToInt32(brIn.ReadString());
                        this.minimumCustomerNumber = System.Convert.ToInt32(brIn.ReadString());
                        this.increamentCustomerNumber = System.Convert.ToInt32(brIn.ReadString());
                        this.generateCustomerNumber = System.Convert.ToBoolean(brIn.ReadString());
                        this.minimumBillNumber = System.Convert.ToInt32(brIn.ReadString());
                        this.increamentBillNumber = System.Convert.ToInt32(brIn.ReadString());
                        this.minimumCreditBillNumber = System.Convert.ToInt32(brIn.ReadString());
                        this.increamentCreditBillNumber = System.Convert.ToInt32(brIn.ReadString());
                        this.minimumFeeNumber = System.Convert.ToInt32(brIn.ReadString());
                        this.increamentFeeNumber = System.Convert.ToInt32(brIn.ReadString());
                        this.ocrUse = System.Convert.ToBoolean(brIn.ReadString());
                        this.ocrCustomerNumber = System.Convert.ToBoolean(brIn.ReadString());
                        this.ocrBillNumber = System.Convert.ToBoolean(brIn.ReadString());
                        this.ocrOrganisationNumber = System.Convert.ToBoolean(brIn.ReadString());
                        this.ocrCustomerNumberOrder = System.Convert.ToInt16(brIn.ReadString());
                        this.ocrBillNumberOrder = System.Convert.ToInt16(brIn.ReadString());
                        this.ocrOrganisationNumberOrder = System.Convert.ToInt16(brIn.ReadString());
                        this.maximumOcrNumber = System.Convert.ToInt16(brIn.ReadString());
                        this.minimumOcrNumber = System.Convert.ToInt16(brIn.ReadString());
                        this.fillOcrNumber = brIn.ReadString();
                        this.maxBillRemind = System.Convert.ToInt16(brIn.ReadString());
                        this.feeBillRemind = System.Convert.ToInt16(brIn.ReadString());
                        this.maxOneBillRemind = System.Convert.ToBoolean(brIn.ReadString());
                        this.boolRebillRees = System.Convert.ToBoolean(brIn.ReadString());
                        this.boolUpdateFeeDescription = System.Convert.ToBoolean(brIn.ReadString());
                        this.strUpdateFeeDescription = brIn.ReadString();
                        // viii now holds the number of standard discounts, and each discount entry
                        // is one percentage.
                        viii = System.Convert.ToInt16(brIn.ReadString());

                        try {
                            this.standardDiscount = null;
                        } catch (Exception) {
                        }

                        this.standardDiscount = new StandardDiscounts[viii];

                        for (xii = 0; xii < standardDiscount.Length; xii++) {
                            this.standardDiscount[xii] = new StandardDiscounts();
                        }

                        for (i = 0; i < viii; i++)
                        {
                            this.standardDiscount[i].Percent = System.Convert.ToSingle(brIn.ReadString());
                        }
                    }

                    // These file-saving options are present in every layout.
                    this.saveFileAuto = System.Convert.ToBoolean(brIn.ReadString());
                    this.saveFileResolution = System.Convert.ToInt16(brIn.ReadString());
                    this.saveFileBit = System.Convert.ToInt16(brIn.ReadString());
                    this.saveFileFormat = brIn.ReadString();
                    this.saveFileTransparent = System.Convert.ToBoolean(brIn.ReadString());
                    this.saveFileNameBill = brIn.ReadString();
                    this.saveFileNameBillRemind = brIn.ReadString();
                    this.saveFileNameCreditBill = brIn.ReadString();
                    this.saveFilePathBill = brIn.ReadString();
                    this.saveFilePathBillRemind = brIn.ReadString();
                    this.saveFilePathCreditBill = brIn.ReadString();

                    // Layout 2 added the file names and paths for customer, agreement and cancel
                    // documents.
                    if (lengthVersion >= 2) {
                        this.saveFileNameDocumentCustomer = brIn.ReadString();
                        this.saveFileNameDocumentAgreement = brIn.ReadString();
                        this.saveFileNameDocumentCancel = brIn.ReadString();
                        this.saveFilePathDocumentCustomer = brIn.ReadString();
                        this.saveFilePathDocumentAgreement = brIn.ReadString();
                        this.saveFilePathDocumentCancel = brIn.ReadString();
                    }

                    // Layout 3 added twelve print-date and document-date flags, in the same order
                    // that SaveSettings writes them.
                    if (lengthVersion >= 3) {
                        this.saveFileBillPrintDate = System.Convert.ToBoolean(brIn.ReadString());
                        this.saveFileBillRemindPrintDate = System.Convert.ToBoolean(brIn.ReadString());
                        this.saveFileCreditBillPrintDate = System.Convert.ToBoolean(brIn.ReadString());
                        this.saveFileDocumentCustomerPrintDate = System.Convert.ToBoolean(brIn.ReadString());
                        this.saveFileDocumentAgreementPrintDate = System.Convert.ToBoolean(brIn.ReadString());
                        this.saveFileDocumentCancelPrintDate = System.Convert.ToBoolean(brIn.ReadString());
                        this.saveFileBillDocumentDate = System.Convert.ToBoolean(brIn.ReadString());
                        this.saveFileBillRemindDocumentDate = System.Convert.ToBoolean(brIn.ReadString());
                        this.saveFileCreditBillDocumentDate = System.Convert.ToBoolean(brIn.ReadString());
                        this.saveFileDocumentCustomerDocumentDate = System.Convert.ToBoolean(brIn.ReadString());
                        this.saveFileDocumentAgreementDocumentDate = System.Convert.ToBoolean(brIn.ReadString());
                        this.saveFileDocumentCancelDocumentDate = System.Convert.ToBoolean(brIn.ReadString());
                    }


                    // The offer file settings come from layout 13 but sit in the file right after
                    // the layout-3 flags, so their position does not follow version order.
                    if (lengthVersion >= 13) {
                        this.saveFileNameOffer = brIn.ReadString();
                        this.saveFilePathOffer = brIn.ReadString();
                        this.saveFileOfferPrintDate = System.Convert.ToBoolean(brIn.ReadString());
                        this.saveFileOfferDocumentDate = System.Convert.ToBoolean(brIn.ReadString());
                    }

                    this.boolOptimizePerformance = System.Convert.ToBoolean(brIn.ReadString());
                    this.boolAdvancedSearchAuto = System.Convert.ToBoolean(brIn.ReadString());
                    this.boolAdvancedSearchOpen = System.Convert.ToBoolean(brIn.ReadString());
                    this.boolUnmarkNewAuto = System.Convert.ToBoolean(brIn.ReadString());
                    this.boolUnmarkNewDays = System.Convert.ToBoolean(brIn.ReadString());
                    this.intUnmarkNewDays = System.Convert.ToInt16(brIn.ReadString());
                    // This flag from layout 4 sits among fields that every layout has. In older
                    // files it keeps its previous value, and the next string read is maxDropDown.
                    if (lengthVersion >= 4) {
                        this.boolIncludeAllSubstrings = System.Convert.ToBoolean(brIn.ReadString());
                    }
                    this.maxDropDown = System.Convert.ToInt16(brIn.ReadString());
                    this.fillCustomerComboBoxes = System.Convert.ToBoolean(brIn.ReadString());
                    this.customerSearchHistory = System.Convert.ToInt16(brIn.ReadString());

                    // Layout 3 also added the four flags for inserting agreement and cancel
                    // documents.
                    if (lengthVersion >= 3) {
                        this.boolInsertDocumentAgreement = System.Convert.ToBoolean(brIn.ReadString());
                        this.boolInsertDocumentAgreementAsk = System.Convert.ToBoolean(brIn.ReadString());
                        this.boolInsertDocumentCancel = System.Convert.ToBoolean(brIn.ReadString());
                        this.boolInsertDocumentCancelAsk = System.Convert.ToBoolean(brIn.ReadString());
                    }

                    // Layout 4 added 21 strings for PDF output: four metadata strings, six
                    // security flags for the document types, two passwords, the 40-bit flag and
                    // eight permission flags.
                    if (lengthVersion >= 4) {
                        this.pdfTitle = brIn.ReadString();
                        this.pdfAuthor = brIn.ReadString();
                        this.pdfSubject = brIn.ReadString();
                        this.pdfKeywords = brIn.ReadString();

                        this.pdfSecurityBill = Convert.ToBoolean(brIn.ReadString());
                        this.pdfSecurityBillRemind = Convert.ToBoolean(brIn.ReadString());
                        this.pdfSecurityCreditBill = Convert.ToBoolean(brIn.ReadString());
                        this.pdfSecurityDocumentAgreement = Convert.ToBoolean(brIn.ReadString());
                        this.pdfSecurityDocumentCustomer = Convert.ToBoolean(brIn.ReadString());
                        this.pdfSecurityDocumentCancel = Convert.ToBoolean(brIn.ReadString());

                        this.pdfUserPassword = brIn.ReadString();
                        this.pdfOwnerPassword = brIn.ReadString();
                        this.pdfEncrypted40Bit = Convert.ToBoolean(brIn.ReadString());
                        this.pdfPermitAccessibilityExtractContent = Convert.ToBoolean(brIn.ReadString());
                        this.pdfPermitAnnotations = Convert.ToBoolean(brIn.ReadString());
                        this.pdfPermitAssembleDocument = Convert.ToBoolean(brIn.ReadString());
                        this.pdfPermitExtractContent = Convert.ToBoolean(brIn.ReadString());
                        this.pdfPermitFormsFill = Convert.ToBoolean(brIn.ReadString());
                        this.pdfPermitFullQualityPrint = Convert.ToBoolean(brIn.ReadString());
                        this.pdfPermitModifyDocument = Convert.ToBoolean(brIn.ReadString());
                        this.pdfPermitPrint = Convert.ToBoolean(brIn.ReadString());
                    }

                    if (lengthVersion >= 6) {
                        //Sorteringsordning för sökresultat
                        String readString = brIn.ReadString();
                        this.sqlOrderResults = readString;

                        // Only "ASC", "DESC" or an empty string are kept, and the comparison is
                        // case-sensitive. Any other text, such as "desc" or "ASC ", is replaced by
                        // an empty string.
                        if (readString != "ASC" &&
                            this.sqlOrderResults != "DESC" &&
                            this.sqlOrderResults != "") {
                            this.sqlOrderResults = "";
                        }
                    }

                    //E-post
                    if (lengthVersion >= 7) {
                        // The e-mail settings come from layout 7. The port is kept as text, while
                        // the timeout is parsed as Int16 and range-checked further down.
                        emailSmptServer = brIn.ReadString();
                        emailPort = brIn.ReadString();
                        emailTimeOut = Convert.ToInt16(brIn.ReadString());
                        emailPickupDirectoryLocation = brIn.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(brIn.ReadString());
                        emailFileName = brIn.ReadString();
                    }

                    if (lengthVersion >= 9) {
                        // Layout 9 added the wait and maximum values for e-mail. In older files
                        // the fields keep their prior values until the range checks below.
                        this.emailWait = System.Convert.ToInt16(brIn.ReadString());
                        this.emailMax = System.Convert.ToInt16(brIn.ReadString());
                    }

                    if (lengthVersion >= 16) {
                        // This flag from layout 16 is read only when present. Otherwise the field
                        // keeps its current value.
                        this.emailPreventSleepMode = Convert.ToBoolean(brIn.ReadString());
                    }

                    if (lengthVersion >= 17) {
                        // The layout-17 credentials go through DeCryptString, which reverses the
                        // EnCryptString calls in SaveSettings. The two functions must stay matched
                        // for the stored text to come back unchanged.
                        emailUsername = DeCryptString(brIn.ReadString());
                        emailPassword = DeCryptString(brIn.ReadString());

                        emailSsl = Convert.ToBoolean(brIn.ReadString());
                    }

                    // The culture and code page come from layout 8 but are stored after the
                    // layout-17 fields, because new fields are appended to the end of the file
                    // rather than placed by version number.
                    if (lengthVersion >= 8) {
                        this.cultureName = brIn.ReadString();
                        this.encodingCodePage = Convert.ToInt32(brIn.ReadString());
                    }

                    if (lengthVersion >= 12) {
                        // Layout 12 added the maximum for updating the current list, read here as
                        // an Int32.
                        this.intUpdateCurrentListMax = Convert.ToInt32(brIn.ReadString());
                    }

                    // Layout 18 added the file name, path and date flag for text documents.
                    if (lengthVersion >= 18) {
                        this.saveFileNameTextDocument = brIn.ReadString();
                        this.saveFilePathTextDocument = brIn.ReadString();
                        this.saveFileDateTextDocument = Convert.ToBoolean(brIn.ReadString());
                    }

                    // Files older than layout 19 get fixed defaults here instead of keeping prior
                    // values: city suggestion is switched on and both city-adding options are
                    // switched off.
                    if (lengthVersion >= 19) {
                        this.customerSuggestCity = Convert.ToBoolean(brIn.ReadString());
                        this.customerAddCitiesCapital = Convert.ToBoolean(brIn.ReadString());
                        this.customerAddCities = Convert.ToBoolean(brIn.ReadString());
                    } else {
                        this.customerSuggestCity = true;
                        this.customerAddCitiesCapital = false;
                        this.customerAddCities = false;
                    }

                    // Files older than layout 20 default to suggesting the country.
                    if (lengthVersion >= 20) {
                        this.customerSuggestCountry = Convert.ToBoolean(brIn.ReadString());
                    } else {
                        this.customerSuggestCountry = true;
                    }

                    // All three e-mail counts are checked whatever their source, including files
                    // too old to store them. A value outside 1..9999 is reset to 1, not to the
                    // nearest bound: a timeout of 0 becomes 1, and so does a timeout of 12000.
                    if (emailTimeOut < 1 || emailTimeOut > 9999) {
                        emailTimeOut = 1;
                    }

                    if (emailWait < 1 || emailWait > 9999) {
                        emailWait = 1;
                    }

                    if (emailMax < 1 || emailMax > 9999) {
                        emailMax = 1;
                    }

                    bfIn.Close();
                    this.Text = strLoadSettingsTitleBar;

                    // Any strings left in the file after the last expected field are ignored.
                    return true;
                } catch (Exception e) {
                    // Closes the stream from the failed attempt so that the next attempt can open
                    // the file again. If no stream was created, the exception from the null
                    // reference is swallowed.
                    try {
                        bfIn.Close();
                    } catch (Exception) {
                    }

                    // finns ingen inställningsfil (första uppstarten)
                    if (e is FileNotFoundException) {
                        // When there is no settings file yet, the method returns false without
                        // retrying or sleeping.
                        return false;
                    }

                    //Väntar en liten stund innan nästa försök
                    System.Threading.Thread.Sleep((Int32)timeBetweenSaveLoad);
                } finally {
                    // Runs after every attempt, whether the attempt returned true, returned false
                    // or is about to be retried.
                    this.ProcessStop();
                }
            }

            //Återställer titeln
            this.Text = strLoadSettingsTitleBar;
            // Reached only when every attempt failed with something other than
            // FileNotFoundException. The fields may then hold values from an attempt that was only
            // partly read.
            return false;
        }

        //Sparar inställningarna
        private Boolean SaveSimplifiedSettings()
        {
            // SaveSimplifiedSettings writes a small file, EEset_Simple.bin, with the version tag,
            // the culture name and the code page, which are the same two values SaveSettings
            // places near the end of EEset.bin. It returns true after the first attempt that
            // completes and false after maxSaveAttempts failures.
            System.IO.FileStream bfOut = null;
            System.IO.BinaryWriter brOut;
            Int32 attempts;

            for (attempts = 0; attempts < maxSaveAttempts; attempts++) {
                try {
                    // FileMode.Create makes the file or empties an existing one, so each attempt
                    // writes from the start.
                    bfOut = new System.IO.FileStream(this.binDirectory + "EEset_Simple.bin", System.IO.FileMode.Create);
                    brOut = new System.IO.BinaryWriter(bfOut);
                    //Version
                    brOut.Write("Settings20");

                    // BinaryWriter.Write(string) throws on null, so a null cultureName makes every
                    // attempt fail and the method returns false.
                    brOut.Write(cultureName);
                    // The code page is stored as text like every other value; for example, 1252
                    // becomes the string "1252".
                    brOut.Write(encodingCodePage.ToString());

                    bfOut.Close();

                    return true;
                } catch (Exception) {
                    try {
                        bfOut.Close();
                    } catch (Exception) {
                    }

                    //Väntar en liten stund innan nästa försök
                    System.Threading.Thread.Sleep((Int32)timeBetweenSaveLoad);
                }
            }

            // Closes the last attempt's stream once more. If no stream was ever created, bfOut is
            // null and the exception is swallowed.
            try {
                bfOut.Close();
            } catch (Exception) {
            }

            return false;
        }

        //Sparar inställningarna
		private Boolean SaveSettings()
		{
			//Alla inställningar
            FileStream bfOut = null;
            // SaveSettings writes the full settings to EEset.bin with the tag "Settings20", which
            // LoadSettings reads as layout 20. Only fields that the reader accepts for layout 20
            // are written, so the lists limited to older layouts are left out. A new field must be
            // appended at the end, both here and in LoadSettings behind a higher version test, and
            // the tag raised to match while it stays at two digits.
            BinaryWriter brOut;
            // The title text saved here is restored on success and after the last attempt, which
            // removes any retry notice added in the catch block.
            String saveSettingsTextButton = this.Text;

            for (Int32 attempts = 0; attempts < maxSaveAttempts; attempts++) {
                try {
                    // FileMode.Create empties any existing file, so each attempt rewrites
                    // everything. Any exception, such as a null string field or a locked file,
                    // leads to a sleep and another attempt.
                    bfOut = new FileStream(this.binDirectory + "EEset.bin", System.IO.FileMode.Create);
                    brOut = new BinaryWriter(bfOut);
                    //Version
                    brOut.Write("Settings20");

                    // The count comes first so that LoadSettings can size documentSize before it
                    // reads the entries; for example, three sizes write "3".
                    brOut.Write(documentSize.Length.ToString());
                    brOut.Write(floatPixelPerCm.ToString());

                    foreach (DocumentSize document in documentSize) {
                        brOut.Write(document.X.ToString());
                        brOut.Write(document.Y.ToString());
                        brOut.Write(document.Name);
                    }

                    // From here the order must match the reads in LoadSettings exactly. That
                    // includes the places where a later layout's field sits between older ones,
                    // such as boolIncludeAllSubstrings and the layout-8 culture fields that come
                    // after the layout-17 fields.
                    brOut.Write(boolMessageValidate.ToString());
                    brOut.Write(boolMessageDelete.ToString());
                    brOut.Write(boolMessageHelp.ToString());
                    brOut.Write(searchMaxResults.ToString());
                    brOut.Write(saveFileAuto.ToString());
                    brOut.Write(saveFileResolution.ToString());
                    brOut.Write(saveFileBit.ToString());
                    brOut.Write(saveFileFormat);
                    brOut.Write(saveFileTransparent.ToString());
                    brOut.Write(saveFileNameBill);
                    brOut.Write(saveFileNameBillRemind);
                    brOut.Write(saveFileNameCreditBill);
                    brOut.Write(saveFilePathBill);
                    brOut.Write(saveFilePathBillRemind);
                    brOut.Write(saveFilePathCreditBill);
                    brOut.Write(saveFileNameDocumentCustomer);
                    brOut.Write(saveFileNameDocumentAgreement);
                    brOut.Write(saveFileNameDocumentCancel);
                    brOut.Write(saveFilePathDocumentCustomer);
                    brOut.Write(saveFilePathDocumentAgreement);
                    brOut.Write(saveFilePathDocumentCancel);
                    brOut.Write(saveFileBillPrintDate.ToString());
                    brOut.Write(saveFileBillRemindPrintDate.ToString());
                    brOut.Write(saveFileCreditBillPrintDate.ToString());
                    brOut.Write(saveFileDocumentCustomerPrintDate.ToString());
                    brOut.Write(saveFileDocumentAgreementPrintDate.ToString());
                    brOut.Write(saveFileDocumentCancelPrintDate.ToString());
                    brOut.Write(saveFileBillDocumentDate.ToString());
                    brOut.Write(saveFileBillRemindDocumentDate.ToString());
                    brOut.Write(saveFileCreditBillDocumentDate.ToString());
                    brOut.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    brOut.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    brOut.Write(saveFileDocumentCancelDocumentDate.ToString());
                    brOut.Write(saveFileNameOffer);
                    brOut.Write(saveFilePathOffer);
                    brOut.Write(saveFileOfferPrintDate.ToString());
                    brOut.Write(saveFileOfferDocumentDate.ToString());
                    brOut.Write(boolOptimizePerformance.ToString());
                    brOut.Write(boolAdvancedSearchAuto.ToString());
                    brOut.Write(boolAdvancedSearchOpen.ToString());
                    brOut.Write(boolUnmarkNewAuto.ToString());
                    brOut.Write(boolUnmarkNewDays.ToString());
                    brOut.Write(intUnmarkNewDays.ToString());
                    brOut.Write(boolIncludeAllSubstrings.ToString());
                    brOut.Write(maxDropDown.ToString());
                    brOut.Write(fillCustomerComboBoxes.ToString());
                    brOut.Write(customerSearchHistory.ToString());
                    brOut.Write(boolInsertDocumentAgreement.ToString());
                    brOut.Write(boolInsertDocumentAgreementAsk.ToString());
                    brOut.Write(boolInsertDocumentCancel.ToString());
                    brOut.Write(boolInsertDocumentCancelAsk.ToString());
                    brOut.Write(pdfTitle);
                    brOut.Write(pdfAuthor);
                    brOut.Write(pdfSubject);
                    brOut.Write(pdfKeywords);
                    brOut.Write(pdfSecurityBill.ToString());
                    brOut.Write(pdfSecurityBillRemind.ToString());
                    brOut.Write(pdfSecurityCreditBill.ToString());
                    brOut.Write(pdfSecurityDocumentAgreement.ToString());
                    brOut.Write(pdfSecurityDocumentCustomer.ToString());
                    brOut.Write(pdfSecurityDocumentCancel.ToString());
                    brOut.Write(pdfUserPassword);
                    brOut.Write(pdfOwnerPassword);
                    brOut.Write(pdfEncrypted40Bit.ToString());
                    brOut.Write(pdfPermitAccessibilityExtractContent.ToString());
                    brOut.Write(pdfPermitAnnotations.ToString());
                    brOut.Write(pdfPermitAssembleDocument.ToString());
                    brOut.Write(pdfPermitExtractContent.ToString());
                    brOut.Write(pdfPermitFormsFill.ToString());
                    brOut.Write(pdfPermitFullQualityPrint.ToString());
                    brOut.Write(pdfPermitModifyDocument.ToString());
                    brOut.Write(pdfPermitPrint.ToString());
                    //Nya från och med version 6
                    brOut.Write(sqlOrderResults);
                    //Nya från och med version 7
                    brOut.Write(emailSmptServer);
                    brOut.Write(emailPort);
                    brOut.Write(emailTimeOut.ToString());
                    brOut.Write(emailPickupDirectoryLocation);
                    brOut.Write(emailSpecifiedPickupDirectory.ToString());
                    brOut.Write(emailFileName);
                    //Nya från och med version 9
                    brOut.Write(emailWait.ToString());
                    brOut.Write(emailMax.ToString());
                    //Nya från och med version 16
                    brOut.Write(emailPreventSleepMode.ToString());
                    //Nya från och med version 17
                    brOut.Write(EnCryptString(emailUsername));
                    // The credentials go through EnCryptString here and come back through
                    // DeCryptString in LoadSettings.
                    brOut.Write(EnCryptString(emailPassword));
                    brOut.Write(emailSsl.ToString());
                    //Nya från och med version 8
                    brOut.Write(cultureName);
                    // The code page is written as text, matching the Convert.ToInt32 call in
                    // LoadSettings.
                    brOut.Write(encodingCodePage.ToString());
                    //Nya från och med version 12
                    brOut.Write(intUpdateCurrentListMax.ToString());
                    //Nya från och med version 18
                    brOut.Write(saveFileNameTextDocument);
                    brOut.Write(saveFilePathTextDocument);
                    brOut.Write(saveFileDateTextDocument.ToString());
                    //Nya från och med version 19
                    brOut.Write(customerSuggestCity.ToString());
                    brOut.Write(customerAddCitiesCapital.ToString());
                    brOut.Write(customerAddCities.ToString());
                    //Nya från och med version 20
                    brOut.Write(customerSuggestCountry.ToString());
                    // Closing the FileStream flushes the buffered bytes to the file before success
                    // is reported.
                    bfOut.Close();

                    this.Text = saveSettingsTextButton;
                    return true;
                } catch (Exception) {
                    try {
                        bfOut.Close();
                    } catch (Exception) {
                    }

                    // While retrying, the form title shows a saving notice after the original
                    // text. The original title is put back on success or after the last attempt.
                    this.Text = saveSettingsTextButton + " (Sparar Inställningar...)";
                    //Väntar en liten stund innan nästa försök
                    System.Threading.Thread.Sleep((Int32)timeBetweenSaveLoad);
                }
            }

            // Closes the last attempt's stream once more. If bfOut was never created, the
            // NullReferenceException is swallowed.
            try {
                bfOut.Close();
            } catch (Exception) {
            }

            this.Text = saveSettingsTextButton;
            // False means no attempt finished writing. Because each attempt opened the file with
            // FileMode.Create, EEset.bin may then hold an empty or partly written set of settings.
            return false;
		}
	}
}
