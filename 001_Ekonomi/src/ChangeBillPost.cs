/*
 * Reads and writes the form's settings as length-prefixed strings in binary files under
 * binDirectory, with numbers and flags stored as their text forms. LoadSettings opens EEset.bin
 * and takes a format number from the first string. It then reads fields in a fixed order, skips
 * blocks the format number excludes, and sets defaults for a few fields newer than the file.
 * SaveSettings always writes the newest layout under the marker "Settings20", in the exact field
 * order LoadSettings expects, so the two methods must change together. SaveSimplifiedSettings
 * writes only the culture and code page to EEset_Simple.bin. All three methods retry failed file
 * access a limited number of times, sleeping timeBetweenSaveLoad milliseconds between tries, and
 * return whether they succeeded.
 */
using System;
using System.Management;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Data.SqlClient;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Mail;
using System.Threading;

namespace Ekonomi
{
    public partial class ChangeBillPost : System.Windows.Forms.Form
    {
        // Hämta...
        private bool LoadSettings()
        {
            // Hämta aktuell IP-adress...
            localIpAddress = GetInformationIpAddress();

            // Information lagras i EEset.bin i variablerna priceGroup, documentSize, term, unit, currency,
            // vat, country, title, float pixelPerCm, boolMessageValidate, boolMessageDelete, boolMessageHelp, 
            // maxSearch samt i strängen versionOnSettingsFile.

            // (*** Version 0.00 - 1.13)              versionOnSettingsFile = Version 0 eller 1.
            // (*** Version 1.14 - 1.19)              versionOnSettingsFile = "EE Settings File 1.14" eller "1 ..." eller ... "EE Settings File 1.19" eller "1 ...".
            // (*** Version from 1.20 -> versions)    versionOnSettingsFile = "Settings2" eller ... "Settings19" eller "Settings20".


            // Variabler för arbetsprocess.
            BinaryReader s;
            // Declared outside the attempt loop so the catch block can close whatever stream the
            // current attempt opened.
            System.IO.FileStream sF;
            // Format number taken from the first string. It stays 0 for markers of any length
            // other than 9 or 10 characters, which sends such files through every block meant for
            // format 14 or lower.
            short nSettingsVersion = 0;
            // Loop counters and element counts for the blocks read below. Some hold a count read
            // from the file, and others index the matching array.
            int i;
            int j;
            int k;
            int l;
            int m;
            int n;
            int o;
            int p;
            int q;
            int r;
            int u;
            int v;
            int w;
            int x;
            int y;
            int z;
            int aa;
            int ab;
            int ac;
            int ad;
            int ba;
            int bb;
            // Holds the format marker first and later the raw sort-order text.
            string strValue;
            DocumentSize objDocumentSize;
            // Attempt counter, compared against maxLoadAttempts.
            short sustm;
            short sgw;
            // Form caption at entry. It is put back both on success and after the last failed
            // attempt.
            string cb = this.Text;

            // Starta loopen beroende på antal försök.
            ProcessStart();
            // Set to null so that, if the FileStream constructor throws on the first attempt, the
            // catch calls Close on null; the resulting exception is swallowed by its empty catch.
            sF = null;
            // One pass per attempt. ProcessStart runs once before the loop, while the finally
            // below calls ProcessStop at the end of each attempt.
            for (sustm = 0; sustm < maxLoadAttempts; sustm++)
            {
                // Pairs each attempt with ProcessStop, whether the attempt returns true, returns
                // false for a missing file, or falls through to the next try.
                try
                {
                    try
                    {
                        // Skapa en filström.
                        sF = new System.IO.FileStream(binDirectory + "EEset.bin", System.IO.FileMode.Open, System.IO.FileAccess.Read);

                        // Laddar upp informationen i binärfilen.
                        s = new System.IO.BinaryReader(sF);

                        // Fix för att stödja nedåt-kompatbilitet.

                        // Läs första strängen.
                        strValue = s.ReadString();

                        // A 9-character marker such as "Settings2" takes the digit at index 8,
                        // giving 2. A 10-character marker such as "Settings20" takes indexes 8 and
                        // 9, giving 20. A 21-character marker such as "EE Settings File 1.19"
                        // leaves 0. A non-digit in those positions makes Convert.ToInt16 throw,
                        // which ends this attempt in the catch below.
                        nSettingsVersion = 0;
                        if (strValue.Length == 9)
                            nSettingsVersion = Convert.ToInt16(strValue.Substring(8, 1));
                        else if (strValue.Length == 10)
                            nSettingsVersion = Convert.ToInt16(strValue.Substring(8, 2));

                        // Läs fem strängar.
                        if(nSettingsVersion <= 14)
                        {
                            // Först måste objekten förstöras.
                            try
                            {
                                priceGroup = null;
                            }
                            catch (Exception ex)
                            {
                            }
                            // Files of format 14 or lower carry exactly five price-group names.
                            // Format 15 and newer files, including every file SaveSettings writes,
                            // have none, and priceGroup then keeps its previous contents.
                            priceGroup = new PriceGroup[5];
                            // A new array holds only nulls, so each element is created here before
                            // a name is assigned to it.
                            for (i = 0; i <= priceGroup.Length - 1; i++)
                                priceGroup[i] = new PriceGroup();

                            for (i = 0; i < priceGroup.Length; i++)
                                priceGroup[i].Name = s.ReadString();
                        }

                        // Nuvarande version
                        // Läs storlek, pixelPerCm, documentSize(j).X, documentSize(j).Y och documentSize(j).Name.
                        j = Convert.ToInt16(s.ReadString());
                        // Every format stores the document-size table here, after its count j.
                        // SaveSettings writes floats with the current culture, so a Swedish system
                        // stores "37,8". Replacing ',' with '.' and parsing with the invariant
                        // culture reads both "37,8" and "37.8" as 37.8.
                        floatPixelPerCm = Convert.ToSingle(s.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        try
                        {
                            documentSize = null;
                        }
                        catch (Exception ex)
                        {
                        }
                        // Sized by the count j read above. A count of 0 gives an empty table and
                        // skips both loops; a negative count throws and counts as a failed
                        // attempt.
                        documentSize = new DocumentSize[j];
                        for(sgw = 0; sgw < documentSize.Length; sgw++)
                            documentSize[sgw] = new DocumentSize();

                        // Each entry is three strings, X, Y and Name, in the order SaveSettings
                        // writes them.
                        for (k = 0; k < j; k++)
                        {
                            // X and Y are parsed as float and then widened to double, so a stored
                            // "2,1" arrives as about 2.0999999 rather than exactly 2.1.
                            double dbl_X = Convert.ToSingle(s.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture); ;
                            documentSize[k].X = dbl_X;
                            double dbl_Y = Convert.ToSingle(s.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            documentSize[k].Y = dbl_Y;
                            documentSize[k].Name = s.ReadString();
                            // Each of the four checks takes objDocumentSize afresh from
                            // documentSize[k]. A value above 99 is set to 99 and one below 1 is
                            // set to 1, so 120 gives 99 and 0.5 gives 1.
                            objDocumentSize = documentSize[k];
                            if (objDocumentSize.X > 99)
                                objDocumentSize.X = 99;
                            objDocumentSize = documentSize[k];
                            if (objDocumentSize.X < 1)
                                objDocumentSize.X = 1;
                            objDocumentSize = documentSize[k];
                            if (objDocumentSize.Y > 99)
                                objDocumentSize.Y = 99;
                            objDocumentSize = documentSize[k];
                            if (objDocumentSize.Y < 1)
                                objDocumentSize.Y = 1;
                        }

                        // Fortsätter läsa
                        if(nSettingsVersion <= 14)
                        {
                            // Payment terms, present only in format 14 or lower: a count, then a
                            // name and a day count per entry. Days goes through Convert.ToInt16,
                            // so a non-number fails the attempt.
                            l = Convert.ToInt16(s.ReadString());
                            try
                            {
                                term = null;
                            }
                            catch (Exception ex)
                            {
                            }
                            term = new Terms[l];
                            for(x = 0; x < term.Length; x++)
                                term[x] = new Terms();
                            for (m = 0; m < l; m++)
                            {
                                term[m].Name = s.ReadString();
                                term[m].Days = Convert.ToInt16(s.ReadString());
                            }

                            if(nSettingsVersion <= 14)
                            {
                                // Units: a count, then a name and an abbreviation per entry.
                                n = Convert.ToInt16(s.ReadString());
                                try
                                {
                                    unit = null;
                                }
                                catch (Exception ex)
                                {
                                }
                                unit = new Units[n];
                                for (y = 0; y < unit.Length; y++)
                                    unit[y] = new Units();

                                for (o = 0; o < n; o++)
                                {
                                    unit[o].Name = s.ReadString();
                                    unit[o].Abbreviation = s.ReadString();
                                }
                            }
                        }

                        if (nSettingsVersion <= 13)
                        {
                            // Currencies appear only up to format 13, one format earlier than the
                            // neighbouring lists, so a format-14 file has no currency block. Each
                            // entry holds twelve strings, plus RoundUp and RoundDown from format
                            // 10 and Default from format 11. A format-10 file therefore holds
                            // fourteen strings per currency and a format-12 file fifteen.
                            p = Convert.ToInt16(s.ReadString());
                            try
                            {
                                currency = null;
                            }
                            catch (Exception ex)
                            {
                            }
                            currency = new Currencies[p];
                            for(z = 0; z < currency.Length; z++)
                                currency[z] = new Currencies();
                            for (q = 0; q < p; q++)
                            {
                                currency[q].International = s.ReadString();
                                currency[q].Name = s.ReadString();
                                currency[q].Abbreviation = s.ReadString();
                                currency[q].Suffix = Convert.ToBoolean(s.ReadString());
                                currency[q].Decimals = Convert.ToInt16(s.ReadString());
                                currency[q].Round = Convert.ToDouble(s.ReadString());
                                currency[q].Divider = Convert.ToBoolean(s.ReadString());
                                currency[q].StringDivider = s.ReadString();
                                currency[q].UseInternational = Convert.ToBoolean(s.ReadString());
                                currency[q].UseAbbreviation = Convert.ToBoolean(s.ReadString());
                                currency[q].Ignore = Convert.ToDouble(s.ReadString());
                                currency[q].Redebit = Convert.ToDouble(s.ReadString());


                                if (nSettingsVersion >= 10)
                                {
                                    // Both rounding flags are read only from format 10; older
                                    // files leave these properties as the new Currencies objects
                                    // set them.
                                    currency[q].RoundUp = Convert.ToBoolean(s.ReadString());
                                    currency[q].RoundDown = Convert.ToBoolean(s.ReadString());
                                }

                                if (nSettingsVersion >= 11)
                                    currency[q].Default = Convert.ToBoolean(s.ReadString());
                            }
                        }

                        if (nSettingsVersion <= 14)
                        { 
                            // VAT rates: a count, then a name and a percentage per entry. The
                            // percentage also parses with the running culture.
                            r = Convert.ToInt16(s.ReadString());
                            try
                            {
                                vat = null;
                            }
                            catch (Exception ex)
                            {
                            }
                            vat = new Vats[r];
                            for (aa = 0; aa < vat.Length; aa++)
                                vat[aa] = new Vats();
                            for (u = 0; u < r; u++)
                            {
                                vat[u].Name = s.ReadString();
                                vat[u].Percentage = Convert.ToSingle(s.ReadString());
                            }

                            if (nSettingsVersion <= 14)
                            {
                                // Countries: a count, then a name and a currency text per entry.
                                v = Convert.ToInt16(s.ReadString());
                                try
                                {
                                    country = null;
                                }
                                catch (Exception ex)
                                {
                                }
                                country = new Countries[v];
                                for (ab = 0; ab < country.Length; ab++)
                                    country[ab] = new Countries();
                                for (w = 0; w < v; w++)
                                {
                                    country[w].Name = s.ReadString();
                                    country[w].Currency = s.ReadString();
                                }

                                if (nSettingsVersion <= 14)
                                {
                                    // The title count goes into ad, which the creation loop then
                                    // reuses as its index. That loop leaves ad equal to
                                    // title.Length, which is the count read, so the name loop
                                    // still reads exactly that many names: a stored 3 leaves ad at
                                    // 3 and reads three names.
                                    ad = Convert.ToInt16(s.ReadString());
                                    try
                                    {
                                        title = null;
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                    title = new Titles[ad];
                                    for(ad = 0; ad < title.Length; ad++)
                                        title[ad] = new Titles();
                                    for (ac = 0; ac < ad; ac++)
                                        title[ac].Name = s.ReadString();
                                }
                            }
                        }
                        // Fortsätter läsa...
                        boolMessageValidate = Convert.ToBoolean(s.ReadString());
                        // These flags and searchMaxResults are read in every format.
                        // Convert.ToBoolean accepts "True" and "False" in any letter case, which
                        // matches what bool.ToString writes.
                        boolMessageDelete = Convert.ToBoolean(s.ReadString());
                        boolMessageHelp = Convert.ToBoolean(s.ReadString());
                        searchMaxResults = Convert.ToInt16(s.ReadString());

                        if (nSettingsVersion <= 14)
                        {
                            // Number series, OCR, reminder and discount settings exist only in
                            // files of format 14 or lower. Newer files leave all these fields
                            // unchanged.
                            minimumOrderNumber = Convert.ToInt32(s.ReadString());
                            separateOrderNumber = Convert.ToBoolean(s.ReadString());
                            increamentOrderNumber = Convert.ToInt32(s.ReadString());
                            minimumTicketNumber = Convert.ToInt32(s.ReadString());
                            increamentTicketNumber = Convert.ToInt32(s.ReadString());
                            minimumAgreementNumber = Convert.ToInt32(s.ReadString());
                            increamentAgreementNumber = Convert.ToInt32(s.ReadString());
                            minimumCustomerNumber = Convert.ToInt32(s.ReadString());
                            increamentCustomerNumber = Convert.ToInt32(s.ReadString());
                            generateCustomerNumber = Convert.ToBoolean(s.ReadString());
                            minimumBillNumber = Convert.ToInt32(s.ReadString());
                            increamentBillNumber = Convert.ToInt32(s.ReadString());
                            minimumCreditBillNumber = Convert.ToInt32(s.ReadString());
                            increamentCreditBillNumber = Convert.ToInt32(s.ReadString());
                            minimumFeeNumber = Convert.ToInt32(s.ReadString());
                            increamentFeeNumber = Convert.ToInt32(s.ReadString());
                            ocrUse = Convert.ToBoolean(s.ReadString());
                            ocrCustomerNumber = Convert.ToBoolean(s.ReadString());
                            ocrBillNumber = Convert.ToBoolean(s.ReadString());
                            ocrOrganisationNumber = Convert.ToBoolean(s.ReadString());
                            ocrCustomerNumberOrder = Convert.ToInt16(s.ReadString());
                            ocrBillNumberOrder = Convert.ToInt16(s.ReadString());
                            ocrOrganisationNumberOrder = Convert.ToInt16(s.ReadString());
                            maximumOcrNumber = Convert.ToInt16(s.ReadString());
                            minimumOcrNumber = Convert.ToInt16(s.ReadString());
                            fillOcrNumber = s.ReadString();
                            maxBillRemind = Convert.ToInt16(s.ReadString());
                            feeBillRemind = Convert.ToInt16(s.ReadString());
                            maxOneBillRemind = Convert.ToBoolean(s.ReadString());
                            boolRebillRees = Convert.ToBoolean(s.ReadString());
                            boolUpdateFeeDescription = Convert.ToBoolean(s.ReadString());
                            strUpdateFeeDescription = s.ReadString();

                            // Standard discounts: a count, then one percentage per entry, parsed
                            // with the running culture.
                            short nStandardDiscounts = Convert.ToInt16(s.ReadString());
                            try
                            {
                                standardDiscount = null;
                            }
                            catch (Exception ex)
                            {
                            }
                            standardDiscount = new StandardDiscounts[nStandardDiscounts];
                            for (ba = 0; ba < standardDiscount.Length; ba++)
                                standardDiscount[ba] = new StandardDiscounts();
                            for(bb = 0; bb < nStandardDiscounts; bb++)
                                standardDiscount[bb].Percent = Convert.ToSingle(s.ReadString());
                        }
                        // From here on the layout matches what SaveSettings writes. Each later
                        // block is read only if the format is at least the one that added it, and
                        // a field the file lacks keeps its current value unless a default is set
                        // below.
                        saveFileAuto = Convert.ToBoolean(s.ReadString());
                        saveFileResolution = Convert.ToInt16(s.ReadString());
                        saveFileBit = Convert.ToInt16(s.ReadString());
                        saveFileFormat = s.ReadString();
                        saveFileTransparent = Convert.ToBoolean(s.ReadString());
                        saveFileNameBill = s.ReadString();
                        saveFileNameBillRemind = s.ReadString();
                        saveFileNameCreditBill = s.ReadString();
                        saveFilePathBill = s.ReadString();
                        saveFilePathBillRemind = s.ReadString();
                        saveFilePathCreditBill = s.ReadString();
                        // Format 2 adds file names and paths for customer, agreement and
                        // cancellation documents.
                        if (nSettingsVersion >= 2)
                        {
                            saveFileNameDocumentCustomer = s.ReadString();
                            saveFileNameDocumentAgreement = s.ReadString();
                            saveFileNameDocumentCancel = s.ReadString();
                            saveFilePathDocumentCustomer = s.ReadString();
                            saveFilePathDocumentAgreement = s.ReadString();
                            saveFilePathDocumentCancel = s.ReadString();
                        }
                        // Format 3 adds twelve flags: six for the print date and six for the
                        // document date.
                        if (nSettingsVersion >= 3)
                        {
                            saveFileBillPrintDate = Convert.ToBoolean(s.ReadString());
                            saveFileBillRemindPrintDate = Convert.ToBoolean(s.ReadString());
                            saveFileCreditBillPrintDate = Convert.ToBoolean(s.ReadString());
                            saveFileDocumentCustomerPrintDate = Convert.ToBoolean(s.ReadString());
                            saveFileDocumentAgreementPrintDate = Convert.ToBoolean(s.ReadString());
                            saveFileDocumentCancelPrintDate = Convert.ToBoolean(s.ReadString());
                            saveFileBillDocumentDate = Convert.ToBoolean(s.ReadString());
                            saveFileBillRemindDocumentDate = Convert.ToBoolean(s.ReadString());
                            saveFileCreditBillDocumentDate = Convert.ToBoolean(s.ReadString());
                            saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(s.ReadString());
                            saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(s.ReadString());
                            saveFileDocumentCancelDocumentDate = Convert.ToBoolean(s.ReadString());
                        }
                        // Format 13 adds the offer document's name, path and two date flags.
                        if(nSettingsVersion >= 13)
                        {
                            saveFileNameOffer = s.ReadString();
                            saveFilePathOffer = s.ReadString();
                            saveFileOfferPrintDate = Convert.ToBoolean(s.ReadString());
                            saveFileOfferDocumentDate = Convert.ToBoolean(s.ReadString());
                        }
                        // These six values are read in every format.
                        boolOptimizePerformance = Convert.ToBoolean(s.ReadString());
                        boolAdvancedSearchAuto = Convert.ToBoolean(s.ReadString());
                        boolAdvancedSearchOpen = Convert.ToBoolean(s.ReadString());
                        boolUnmarkNewAuto = Convert.ToBoolean(s.ReadString());
                        boolUnmarkNewDays = Convert.ToBoolean(s.ReadString());
                        intUnmarkNewDays = Convert.ToInt16(s.ReadString());
                        // This format-4 flag sits between intUnmarkNewDays and maxDropDown, so in
                        // a format-3 file maxDropDown directly follows intUnmarkNewDays.
                        if (nSettingsVersion >= 4)
                            boolIncludeAllSubstrings = Convert.ToBoolean(s.ReadString());
                        maxDropDown = Convert.ToInt16(s.ReadString());
                        fillCustomerComboBoxes = Convert.ToBoolean(s.ReadString());
                        customerSearchHistory = Convert.ToInt16(s.ReadString());
                        // The format-3 fields are split across two places in the layout, mirroring
                        // the order SaveSettings writes them.
                        if(nSettingsVersion >= 3)
                        {
                            boolInsertDocumentAgreement = Convert.ToBoolean(s.ReadString());
                            boolInsertDocumentAgreementAsk = Convert.ToBoolean(s.ReadString());
                            boolInsertDocumentCancel = Convert.ToBoolean(s.ReadString());
                            boolInsertDocumentCancelAsk = Convert.ToBoolean(s.ReadString());
                        }
                        if(nSettingsVersion >= 4)
                        {
                            // Format 4 adds PDF metadata, security flags, two passwords and nine
                            // permission flags: 21 strings in all.
                            pdfTitle = s.ReadString();
                            pdfAuthor = s.ReadString();
                            pdfSubject = s.ReadString();
                            pdfKeywords = s.ReadString();

                            pdfSecurityBill = Convert.ToBoolean(s.ReadString());
                            pdfSecurityBillRemind = Convert.ToBoolean(s.ReadString());
                            pdfSecurityCreditBill = Convert.ToBoolean(s.ReadString());
                            pdfSecurityDocumentAgreement = Convert.ToBoolean(s.ReadString());
                            pdfSecurityDocumentCustomer = Convert.ToBoolean(s.ReadString());
                            pdfSecurityDocumentCancel = Convert.ToBoolean(s.ReadString());

                            pdfUserPassword = s.ReadString();
                            pdfOwnerPassword = s.ReadString();

                            pdfEncrypted40Bit = Convert.ToBoolean(s.ReadString());
                            pdfPermitAccessibilityExtractContent = Convert.ToBoolean(s.ReadString());
                            pdfPermitAnnotations = Convert.ToBoolean(s.ReadString());
                            pdfPermitAssembleDocument = Convert.ToBoolean(s.ReadString());
                            pdfPermitExtractContent = Convert.ToBoolean(s.ReadString());
                            pdfPermitFormsFill = Convert.ToBoolean(s.ReadString());
                            pdfPermitFullQualityPrint = Convert.ToBoolean(s.ReadString());
                            pdfPermitModifyDocument = Convert.ToBoolean(s.ReadString());
                            pdfPermitPrint = Convert.ToBoolean(s.ReadString());
                        }
                        if(nSettingsVersion >= 6)
                        {
                            // Any value other than exactly "ASC", "DESC" or the empty string is
                            // replaced by "". The comparison is case-sensitive, so "asc" also
                            // becomes "".
                            strValue = s.ReadString();
                            sqlOrderResults = strValue;                         // SQL must be "ASC", "DESC" or "".
                            if (strValue != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
                                sqlOrderResults = "";
                        }
                        if (nSettingsVersion >= 7)
                        {
                            // Format 7 adds the mail server, port (kept as text), time-out, pickup
                            // directory, pickup flag and file name.
                            emailSmptServer = s.ReadString();
                            emailPort = s.ReadString();
                            emailTimeOut = Convert.ToInt16(s.ReadString());
                            emailPickupDirectoryLocation = s.ReadString();
                            emailSpecifiedPickupDirectory = Convert.ToBoolean(s.ReadString());
                            emailFileName = s.ReadString();
                        }
                        if (nSettingsVersion >= 9)
                        {
                            // Format 9 adds the wait time and the mail maximum, both checked
                            // further down.
                            emailWait = Convert.ToInt16(s.ReadString());
                            emailMax = Convert.ToInt16(s.ReadString());
                        }
                        if(nSettingsVersion >= 16)
                        {
                            // This format-16 field and the format-17 fields come before the
                            // format-8 and format-12 fields. The read order follows the write
                            // order in SaveSettings, not the format numbers.
                            emailPreventSleepMode = Convert.ToBoolean(s.ReadString());
                        }
                        if (nSettingsVersion >= 17)
                        {
                            // Username and password pass through DeCryptString, the read-side
                            // counterpart of EnCryptString in SaveSettings.
                            emailUsername = DeCryptString(s.ReadString());
                            emailPassword = DeCryptString(s.ReadString());
                            emailSsl = Convert.ToBoolean(s.ReadString());
                        }
                        if (nSettingsVersion >= 8)
                        {
                            // Culture and code page from format 8 are read only after the format
                            // 16 and 17 email fields, because that is where SaveSettings writes
                            // them.
                            cultureName = s.ReadString();
                            encodingCodePage = Convert.ToInt32(s.ReadString());
                        }
                        if (nSettingsVersion >= 12)
                        {
                            intUpdateCurrentListMax = Convert.ToInt32(s.ReadString());
                        }
                        if(nSettingsVersion >= 18)
                        {
                            // Format 18 adds the text document's name, path and date flag.
                            saveFileNameTextDocument = s.ReadString();
                            saveFilePathTextDocument = s.ReadString();
                            saveFileDateTextDocument = Convert.ToBoolean(s.ReadString());
                        }
                        if (nSettingsVersion >= 19)
                        {
                            // Format 19 adds three city options. Unlike most older fields, these
                            // are not left as they were for older files; they are set to true,
                            // false and false.
                            customerSuggestCity = Convert.ToBoolean(s.ReadString());
                            customerAddCitiesCapital = Convert.ToBoolean(s.ReadString());
                            customerAddCities = Convert.ToBoolean(s.ReadString());
                        }
                        else
                        {
                            customerSuggestCity = true;
                            customerAddCitiesCapital = false;
                            customerAddCities = false;
                        }
                        if (nSettingsVersion >= 20)
                        {
                            // Format 20 adds the country suggestion flag, which defaults to true
                            // for older files.
                            customerSuggestCountry = Convert.ToBoolean(s.ReadString());
                        }
                        else
                        {
                            customerSuggestCountry = true;
                        }
                        // emailTimeOut, emailWait and emailMax are forced to 1 whenever they fall
                        // outside 1 through 9999, so both 0 and 10000 become 1. These checks run
                        // for every format, so in files older than format 7 or 9 they test
                        // whatever values the fields already held.
                        var verifyEmailTimeOut = emailTimeOut;
                        if (verifyEmailTimeOut < 1 || verifyEmailTimeOut > 9999) emailTimeOut = 1;
                        var verifyEmailWait = emailWait;
                        if (verifyEmailWait < 1 || verifyEmailWait > 9999) emailWait = 1;
                        var verifyMaxMail = emailMax;
                        if (verifyMaxMail < 1 || verifyMaxMail > 9999) emailMax = 1;

                        // Success path: the stream is closed and the caption from entry is
                        // restored before returning true, and the finally still runs ProcessStop.
                        sF.Close();
                        this.Text = cb;
                        return true;
                    }
                    catch (System.Exception exLoad)
                    {
                        // If the FileStream constructor threw, sF may be null, and the empty catch
                        // swallows the failed Close.
                        try
                        {
                            sF.Close();
                        }
                        catch (Exception exCloseSf)
                        {
                        }
                        // A missing file ends loading at once with false and no retry. Any other
                        // failure waits and tries again, such as a locked file, an
                        // EndOfStreamException from a file shorter than its format implies, or a
                        // parse error. Fields assigned before the failure keep the values read so
                        // far.
                        if (exLoad is System.IO.FileNotFoundException)
                        {
                            return false;
                        }
                        else
                        {
                            System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                        }
                    }
                }
                finally
                {
                    ProcessStop();
                }
            }
            // Reached only after maxLoadAttempts attempts that all failed for reasons other than a
            // missing file. With maxLoadAttempts at 0 or below, the loop never runs and false is
            // returned straight away.
            this.Text = cb;
            return false;
        }

        // Spara enkla/obligatoriska inställningarna...
        private bool SaveSimplifiedSettings()
        {
            // Variabler för arbetsprocess.
            System.IO.FileStream sF = null;

            // Försök spara flera gånger...
            int nAttempt = 0;
            // Each attempt recreates EEset_Simple.bin from scratch, since FileMode.Create
            // truncates an existing file. It writes three strings: the "Settings20" marker,
            // cultureName, and the code page as text. A failure sleeps and retries, up to
            // maxSaveAttempts times.
            while (nAttempt < maxSaveAttempts)
            {
                try
                {
                    // Skapa en filström.
                    sF = new System.IO.FileStream(binDirectory + "EEset_Simple.bin", System.IO.FileMode.Create);

                    // Sparar ned informationen i binärfilen.
                    System.IO.BinaryWriter s = new System.IO.BinaryWriter(sF);

                    // Version.
                    s.Write("Settings20");

                    // Inställningar.
                    s.Write(cultureName);              // 8+
                    // The code page is stored as text, so 1252 is written as "1252", the same form
                    // LoadSettings parses with Convert.ToInt32. A null cultureName makes
                    // BinaryWriter.Write throw, so every attempt fails and false is returned.
                    s.Write(encodingCodePage.ToString());

                    sF.Close();
                    return true;
                }
                catch (System.Exception exSave)
                {
                    // sF is null when the constructor itself threw, and the empty catch swallows
                    // the failed Close.
                    try
                    {
                        sF.Close();
                    }
                    catch (Exception exCloseSf)
                    {
                    }
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }

                nAttempt++;
            }

            // After the last failed attempt the stream is closed once more. It is already closed
            // or null at this point, and any exception is ignored.
            try
            {
                sF.Close();
            }
            catch (Exception exCloseSf)
            {
            }
            return false;
        }

        // Spara...
        private bool SaveSettings()
        {
            // Informationen sparas i EEset.bin i variablerna documentSize, float pixelPerCm, boolMessageValidate,
            // boolMessageDelete, boolMessageHelp, searchMaxResults m.fl. samt ska versionsträngen vara "Settings20".


            // Variabler för arbetsprocess.
            BinaryWriter s;
            int i;
            System.IO.FileStream sF;
            string strCurrentText;

            // Försök spara flera gånger...
            strCurrentText = this.Text;
            // Writes the format-20 layout. It leaves out the price-group, term, unit, currency,
            // VAT, country, title, numbering and discount blocks, which LoadSettings reads only
            // for format 14 or lower. A new field must be written here and read at the same
            // position in LoadSettings under a newer format number.
            sF = null;
            int nAttempt = 0;
            while (nAttempt < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create truncates EEset.bin before anything is written, so a failure
                    // partway leaves a partial file until a later attempt rewrites it.
                    sF = new System.IO.FileStream(binDirectory + "EEset.bin", System.IO.FileMode.Create);

                    // Sparar ned informationen i binärfilen.
                    s = new BinaryWriter(sF);

                    // Version.
                    s.Write("Settings20");

                    // Inställningar
                    s.Write(documentSize.Length.ToString());
                    // The float and the sizes below use current-culture ToString, which may give a
                    // comma. LoadSettings turns ',' into '.' before parsing them.
                    s.Write(floatPixelPerCm.ToString());
                    // documentSize must not be null; a null array throws at documentSize.Length
                    // and counts as a failed attempt.
                    for (i = 0; i <= documentSize.Length - 1; i++)
                    {
                        s.Write(documentSize[i].X.ToString());
                        s.Write(documentSize[i].Y.ToString());
                        s.Write(documentSize[i].Name);
                    }
                    // Flags and numbers go out as ToString text, such as "True" or "15", and
                    // LoadSettings converts them back with Convert.
                    s.Write(boolMessageValidate.ToString());
                    s.Write(boolMessageDelete.ToString());
                    s.Write(boolMessageHelp.ToString());
                    s.Write(searchMaxResults.ToString());
                    s.Write(saveFileAuto.ToString());
                    s.Write(saveFileResolution.ToString());
                    s.Write(saveFileBit.ToString());
                    // Strings written directly must not be null, because BinaryWriter.Write throws
                    // on null. A null field fails every attempt in the same way, and SaveSettings
                    // then returns false.
                    s.Write(saveFileFormat);
                    s.Write(saveFileTransparent.ToString());
                    s.Write(saveFileNameBill);
                    s.Write(saveFileNameBillRemind);
                    s.Write(saveFileNameCreditBill);
                    s.Write(saveFilePathBill);
                    s.Write(saveFilePathBillRemind);
                    s.Write(saveFilePathCreditBill);
                    s.Write(saveFileNameDocumentCustomer);                              // Ny sedan version 2
                    s.Write(saveFileNameDocumentAgreement);                             // Ny sedan version 2
                    s.Write(saveFileNameDocumentCancel);                                // Ny sedan version 2
                    s.Write(saveFilePathDocumentCustomer);                              // Ny sedan version 2
                    s.Write(saveFilePathDocumentAgreement);                             // Ny sedan version 2
                    s.Write(saveFilePathDocumentCancel);                                // Ny sedan version 2
                    s.Write(saveFileBillPrintDate.ToString());                          // Ny sedan version 3
                    s.Write(saveFileBillRemindPrintDate.ToString());                    // Ny sedan version 3
                    s.Write(saveFileCreditBillPrintDate.ToString());                    // Ny sedan version 3
                    s.Write(saveFileDocumentCustomerPrintDate.ToString());              // Ny sedan version 3
                    s.Write(saveFileDocumentAgreementPrintDate.ToString());             // Ny sedan version 3
                    s.Write(saveFileDocumentCancelPrintDate.ToString());                // Ny sedan version 3
                    s.Write(saveFileBillDocumentDate.ToString());                       // Ny sedan version 3
                    s.Write(saveFileBillRemindDocumentDate.ToString());                 // Ny sedan version 3
                    s.Write(saveFileCreditBillDocumentDate.ToString());                 // Ny sedan version 3
                    s.Write(saveFileDocumentCustomerDocumentDate.ToString());           // Ny sedan version 3
                    s.Write(saveFileDocumentAgreementDocumentDate.ToString());          // Ny sedan version 3
                    s.Write(saveFileDocumentCancelDocumentDate.ToString());             // Ny sedan version 3
                    s.Write(saveFileNameOffer);                                         // Ny sedan version 13
                    s.Write(saveFilePathOffer);                                         // Ny sedan version 13
                    s.Write(saveFileOfferPrintDate.ToString());                         // Ny sedan version 13
                    s.Write(saveFileOfferDocumentDate.ToString());                      // Ny sedan version 13
                    s.Write(boolOptimizePerformance.ToString());
                    s.Write(boolAdvancedSearchAuto.ToString());
                    s.Write(boolAdvancedSearchOpen.ToString());
                    s.Write(boolUnmarkNewAuto.ToString());
                    s.Write(boolUnmarkNewDays.ToString());
                    s.Write(intUnmarkNewDays.ToString());
                    s.Write(boolIncludeAllSubstrings.ToString());                       // Ny sedan version 4
                    s.Write(maxDropDown.ToString());
                    s.Write(fillCustomerComboBoxes.ToString());
                    s.Write(customerSearchHistory.ToString());
                    s.Write(boolInsertDocumentAgreement.ToString());                    // Ny sedan version 3
                    s.Write(boolInsertDocumentAgreementAsk.ToString());                 // Ny sedan version 3
                    s.Write(boolInsertDocumentCancel.ToString());                       // Ny sedan version 3
                    s.Write(boolInsertDocumentCancelAsk.ToString());                    // Ny sedan version 3
                    s.Write(pdfTitle);                                                  // Ny sedan version 4
                    s.Write(pdfAuthor);                                                 // Ny sedan version 4
                    s.Write(pdfSubject);                                                // Ny sedan version 4
                    s.Write(pdfKeywords);                                               // Ny sedan version 4
                    s.Write(pdfSecurityBill.ToString());                                // Ny sedan version 4
                    s.Write(pdfSecurityBillRemind.ToString());                          // Ny sedan version 4
                    s.Write(pdfSecurityCreditBill.ToString());                          // Ny sedan version 4
                    s.Write(pdfSecurityDocumentAgreement.ToString());                   // Ny sedan version 4
                    s.Write(pdfSecurityDocumentCustomer.ToString());                    // Ny sedan version 4
                    s.Write(pdfSecurityDocumentCancel.ToString());                      // Ny sedan version 4
                    s.Write(pdfUserPassword);                                           // Ny sedan version 4
                    s.Write(pdfOwnerPassword);                                          // Ny sedan version 4
                    s.Write(pdfEncrypted40Bit.ToString());                              // Ny sedan version 4
                    s.Write(pdfPermitAccessibilityExtractContent.ToString());           // Ny sedan version 4
                    s.Write(pdfPermitAnnotations.ToString());                           // Ny sedan version 4
                    s.Write(pdfPermitAssembleDocument.ToString());                      // Ny sedan version 4
                    s.Write(pdfPermitExtractContent.ToString());                        // Ny sedan version 4
                    s.Write(pdfPermitFormsFill.ToString());                             // Ny sedan version 4
                    s.Write(pdfPermitFullQualityPrint.ToString());                      // Ny sedan version 4
                    s.Write(pdfPermitModifyDocument.ToString());                        // Ny sedan version 4
                    s.Write(pdfPermitPrint.ToString());                                 // Ny sedan version 4
                    // sqlOrderResults is written as held; LoadSettings resets anything other than
                    // "ASC", "DESC" or "" when it reads the file back.
                    s.Write(sqlOrderResults);                                           // Ny sedan version 6
                    s.Write(emailSmptServer);                                           // Ny sedan version 7
                    s.Write(emailPort);                                                 // Ny sedan version 7
                    s.Write(emailTimeOut.ToString());                                   // Ny sedan version 7
                    s.Write(emailPickupDirectoryLocation);                              // Ny sedan version 7
                    s.Write(emailSpecifiedPickupDirectory.ToString());                  // Ny sedan version 7
                    s.Write(emailFileName);                                             // Ny sedan version 7
                    s.Write(emailWait.ToString());                                      // Ny sedan version 9
                    s.Write(emailMax.ToString());                                       // Ny sedan version 9
                    // The format 16 and 17 email fields come before the format 8 and 12 fields,
                    // and LoadSettings reads them in this same order.
                    s.Write(emailPreventSleepMode.ToString());                          // Ny sedan version 16
                    // Credentials go through EnCryptString, and LoadSettings reads them back with
                    // DeCryptString, so the two must stay a matching pair.
                    s.Write(EnCryptString(emailUsername));                              // Ny sedan version 17
                    s.Write(EnCryptString(emailPassword));                              // Ny sedan version 17
                    s.Write(emailSsl.ToString());                                       // Ny sedan version 17
                    s.Write(cultureName);                                               // Ny sedan version 8
                    s.Write(encodingCodePage.ToString());                               // Ny sedan version 8
                    s.Write(intUpdateCurrentListMax.ToString());                       // Ny sedan version 12   
                    s.Write(saveFileNameTextDocument);                                  // Ny sedan version 18                                              
                    s.Write(saveFilePathTextDocument);                                  // Ny sedan version 18
                    s.Write(saveFileDateTextDocument.ToString());                       // Ny sedan version 18
                    // The format-19 and format-20 customer flags come last, where LoadSettings
                    // reads them or else sets their defaults.
                    s.Write(customerSuggestCity.ToString());                              // Ny sedan version 19
                    s.Write(customerAddCitiesCapital.ToString());                         // Ny sedan version 19
                    s.Write(customerAddCities.ToString());                                // Ny sedan version 19
                    s.Write(customerSuggestCountry.ToString());                           // Ny sedan version 20

                    // The caption from entry is restored, which drops the retry suffix if an
                    // earlier attempt added it.
                    sF.Close();
                    this.Text = strCurrentText;
                    return true;
                }
                catch (System.Exception exSave)
                {
                    try
                    {
                        sF.Close();
                    }
                    catch (Exception exCloseSf)
                    {
                    }
                    // The suffix is added to the caption saved at entry, not to the current one,
                    // so repeated failures show it only once.
                    this.Text = strCurrentText + " (Sparar Inställningar...)";
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }

                nAttempt++;
            }

            try
            {
                // Runs only after every attempt has failed; sF is then closed or null, and any
                // exception is ignored.
                sF.Close();
            }
            catch (Exception exCloseSf)
            {
            }
            // The caption from entry is restored before false is returned, which also happens when
            // maxSaveAttempts is 0 or below and the loop never runs.
            this.Text = strCurrentText;
            return false;
        }
    }
}
