/*
 * Stores a form's settings in a versioned binary file under binDirectory and reads them back.
 * Every value goes through BinaryWriter.Write(string) as a length-prefixed string, so numbers and
 * flags are stored as text and parsed again with Convert on load. LoadSettings reads the version
 * number from the header and includes or skips blocks to match it. SaveSettings always writes the
 * version 20 layout, and SaveSimplifiedSettings writes a second, small file holding only the
 * culture name and code page. All three methods retry up to a maximum count with a pause of
 * timeBetweenSaveLoad between attempts. The reader and the writer must agree field for field and
 * in the same order.
 */
using SYS=System;
using IO=System.IO;
using Data=System.Data;
using SysWin=System.Windows;
using SysWinForm=System.Windows.Forms;
using Drwn=System.Drawing;
using SysData=System.Data;
using Sys=System.Threading;
using Mgmt=System.Management;
using Xml=System.Xml;
using Win32=Microsoft.Win32;
using DataMan=System.Runtime.InteropServices;
using DirSvc=System.DirectoryServices;
using Cmp=System.ComponentModel;
using Text=System.Text;
using Dcms=System.Collections;
using Lbry=System.Linq;
using BarcodeLib;
using System.Runtime.InteropServices;
using System.Management;
using System.Management.Instrumentation;

namespace Ekonomi
{
    public partial class ExportListTemplateAgreement : SysWinForm.Form
    {
        /// <summary>
        /// Fills the form's settings fields from EEset.bin and returns true once one attempt reads
        /// the whole file; it returns false at once if the file is missing, or after
        /// maxLoadAttempts failed attempts.
        /// </summary>
        [return: DataMan.MarshalAs(DataMan.UnmanagedType.U1)]
        private bool LoadSettings()
        {

            // localIpAddress is refreshed on every call before the file is opened, so its value
            // does not depend on whether the load succeeds.
            this.localIpAddress = GetInformationIpAddress();
            IO.BinaryReader binaryReader;
            short num;
            int i, j, k, l, m, n, o, p;
            int q;
            int r;
            string s;
            IO.FileStream input;
            int num2;
            short num3;
            short num4;
            short num5;
            string text;
            short num6;
            short num7;
            short num8;
            short num9;
            short num10;
            short num11;
            short num12;
            ExportListTemplateAgreement.DocumentSize documentSize;
            ExportListTemplateAgreement.DocumentSize documentSize2;
            ExportListTemplateAgreement.DocumentSize documentSize3;
            ExportListTemplateAgreement.DocumentSize documentSize4;
            short num13;
            // The window title is captured here and written back on success and after the last
            // failed attempt, so a title changed during the attempts is put back.
            string text2 = base.Text;
            this.ProcessStart();
            input = null;
            // Each pass opens the file again and reads from the start. A pass that fails part way
            // through has already overwritten the fields assigned before the failure, and the next
            // pass assigns them again.
            for (num2 = 0; num2 < this.maxLoadAttempts; num2++)
            {
                try
                {
                    // FileMode.Open with read access raises FileNotFoundException when the file is
                    // absent; the catch block turns that into an immediate false instead of a
                    // retry.
                    input = new IO.FileStream(this.binDirectory + "EEset.bin", IO.FileMode.Open, IO.FileAccess.Read);
                    binaryReader = new IO.BinaryReader(input);
                    // The header is a word followed by a version number, and the number starts at
                    // index 8. For "Settings20" (length 10), Substring(8, 2) gives "20", so num
                    // becomes 20. For a nine-character header such as "Settings9", Substring(8, 1)
                    // gives "9".
                    s = binaryReader.ReadString();
                    // Any other header length leaves num at 0. Every num <= 14 and num <= 13 block
                    // is then read, and every num >= block is skipped, which is the oldest layout.
                    // A non-digit where the version should be makes ToInt16 throw FormatException,
                    // which is retried like any read failure.
                    num = 0;
                    if (s.Length == 9)
                    {
                        num = SYS.Convert.ToInt16(s.Substring(8, 1));
                    }
                    else if (s.Length == 10)
                    {
                        num = SYS.Convert.ToInt16(s.Substring(8, 2));
                    }
                    // The blocks guarded by num <= 14 (and num <= 13) exist only in older files,
                    // because SaveSettings writes none of them. A version 20 file goes straight to
                    // the document sizes, and the arrays for price groups, terms, units and the
                    // like keep whatever they held before this call.
                    if (num <= 14)
                    {
                        try
                        {
                            this.priceGroup = null;
                        }
                        catch (SYS.Exception)
                        {
                        }
                        // Exactly five price-group names are read. The count is fixed here and is
                        // not stored in the file.
                        this.priceGroup = new ExportListTemplateAgreement.PriceGroup[5];
                        for (p = 0; p < this.priceGroup.Length; p++)
                        {
                            this.priceGroup[p] = new ExportListTemplateAgreement.PriceGroup();
                            this.priceGroup[p].Name = binaryReader.ReadString();
                        }
                    }
                    // The number of document sizes comes before the pixel density, in the same
                    // order SaveSettings writes them. A count of 0 gives an empty array. A
                    // negative count makes the array allocation throw OverflowException, which
                    // sends the attempt to the retry path.
                    num13 = SYS.Convert.ToInt16(binaryReader.ReadString());
                    // The pixel density and the sizes are read with either a decimal comma or
                    // a decimal point, whichever culture wrote them.
                    this.floatPixelPerCm = SYS.Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    try
                    {
                        this.documentSize = null;
                    }
                    catch (SYS.Exception)
                    {
                    }
                    // Every slot gets an object first, so the read loop below can set X, Y and
                    // Name directly on each entry.
                    this.documentSize = new ExportListTemplateAgreement.DocumentSize[(int)num13];
                    for (n = 0; n < this.documentSize.Length; n++)
                    {
                        this.documentSize[n] = new ExportListTemplateAgreement.DocumentSize();
                    }
                    // Each size is three strings in a fixed order: X, then Y, then Name.
                    for (i = 0; i < num13; i++)
                    {
                        double num14 = (double)SYS.Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        this.documentSize[i].X = num14;
                        double num15 = (double)SYS.Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        this.documentSize[i].Y = num15;
                        this.documentSize[i].Name = binaryReader.ReadString();
                        // Each dimension is compared with the range 1 to 99 and set to the bound
                        // it passed through the local variables that refer to the entry. For
                        // example, an X of 120 is set to 99 and a Y of 0.5 is set to 1.
                        documentSize = this.documentSize[i];
                        if (documentSize.X > 99.0)
                        {
                            documentSize.X = 99.0;
                        }
                        documentSize2 = this.documentSize[i];
                        if (documentSize2.X < 1.0)
                        {
                            documentSize2.X = 1.0;
                        }
                        documentSize3 = this.documentSize[i];
                        if (documentSize3.Y > 99.0)
                        {
                            documentSize3.Y = 99.0;
                        }
                        documentSize4 = this.documentSize[i];
                        if (documentSize4.Y < 1.0)
                        {
                            documentSize4.Y = 1.0;
                        }
                    }
                    // Terms are a counted list of Name and Days pairs, followed in the same block
                    // by the units.
                    if (num <= 14)
                    {
                        num12 = SYS.Convert.ToInt16(binaryReader.ReadString());
                        try
                        {
                            this.term = null;
                        }
                        catch (SYS.Exception)
                        {
                        }
                        // The old terms array is replaced by a new one sized from the file, so
                        // entries from an earlier load do not survive.
                        this.term = new ExportListTemplateAgreement.Terms[(int)num12];
                        for (m = 0; m < this.term.Length; m++)
                        {
                            this.term[m] = new ExportListTemplateAgreement.Terms();
                        }
                        for (i = 0; i < (int)num12; i++)
                        {
                            this.term[i].Name = binaryReader.ReadString();
                            this.term[i].Days = SYS.Convert.ToInt16(binaryReader.ReadString());
                        }
                        // This check repeats the enclosing condition, so units are read in exactly
                        // the files where terms are read.
                        if (num <= 14)
                        {
                            num11 = SYS.Convert.ToInt16(binaryReader.ReadString());
                            try
                            {
                                this.unit = null;
                            }
                            catch (SYS.Exception)
                            {
                            }
                            this.unit = new ExportListTemplateAgreement.Units[(int)num11];
                            for (l = 0; l < this.unit.Length; l++)
                            {
                                this.unit[l] = new ExportListTemplateAgreement.Units();
                            }
                            for (i = 0; i < (int)num11; i++)
                            {
                                this.unit[i].Name = binaryReader.ReadString();
                                this.unit[i].Abbreviation = binaryReader.ReadString();
                            }
                        }
                    }
                    // Currencies stop at version 13, one version earlier than the other old lists.
                    // A version 14 file therefore goes from units straight to the VAT list.
                    if (num <= 13)
                    {
                        num10 = SYS.Convert.ToInt16(binaryReader.ReadString());
                        try
                        {
                            this.currency = null;
                        }
                        catch (SYS.Exception)
                        {
                        }
                        // Each currency takes 12 strings, plus RoundUp and RoundDown from version
                        // 10 and Default from version 11. A version 9 file therefore holds 12
                        // strings per currency, and a version 12 file holds 15.
                        this.currency = new ExportListTemplateAgreement.Currencies[(int)num10];
                        for (k = 0; k < this.currency.Length; k++)
                        {
                            this.currency[k] = new ExportListTemplateAgreement.Currencies();
                        }
                        for (i = 0; i < (int)num10; i++)
                        {
                            this.currency[i].International = binaryReader.ReadString();
                            this.currency[i].Name = binaryReader.ReadString();
                            this.currency[i].Abbreviation = binaryReader.ReadString();
                            this.currency[i].Suffix = SYS.Convert.ToBoolean(binaryReader.ReadString());
                            this.currency[i].Decimals = SYS.Convert.ToInt16(binaryReader.ReadString());
                            // Round, Ignore and Redebit are parsed with the current culture,
                            // unlike the sizes above, which accept either decimal separator.
                            this.currency[i].Round = SYS.Convert.ToDouble(binaryReader.ReadString());
                            this.currency[i].Divider = SYS.Convert.ToBoolean(binaryReader.ReadString());
                            this.currency[i].StringDivider = binaryReader.ReadString();
                            this.currency[i].UseInternational = SYS.Convert.ToBoolean(binaryReader.ReadString());
                            this.currency[i].UseAbbreviation = SYS.Convert.ToBoolean(binaryReader.ReadString());
                            this.currency[i].Ignore = SYS.Convert.ToDouble(binaryReader.ReadString());
                            this.currency[i].Redebit = SYS.Convert.ToDouble(binaryReader.ReadString());
                            if (num >= 10)
                            {
                                this.currency[i].RoundUp = SYS.Convert.ToBoolean(binaryReader.ReadString());
                                this.currency[i].RoundDown = SYS.Convert.ToBoolean(binaryReader.ReadString());
                            }
                            if (num >= 11)
                            {
                                this.currency[i].Default = SYS.Convert.ToBoolean(binaryReader.ReadString());
                            }
                        }
                    }
                    // VAT rates, countries and titles are three counted lists read in that order.
                    // The two inner checks repeat this condition, so all three are read together.
                    if (num <= 14)
                    {
                        num9 = SYS.Convert.ToInt16(binaryReader.ReadString());
                        try
                        {
                            this.vat = null;
                        }
                        catch (SYS.Exception)
                        {
                        }
                        this.vat = new ExportListTemplateAgreement.Vats[(int)num9];
                        for (j = 0; j < this.vat.Length; j++)
                        {
                            this.vat[j] = new ExportListTemplateAgreement.Vats();
                        }
                        for (i = 0; i < (int)num9; i++)
                        {
                            this.vat[i].Name = binaryReader.ReadString();
                            // Each VAT entry is a name followed by a percentage, parsed as a float
                            // with the current culture.
                            this.vat[i].Percentage = SYS.Convert.ToSingle(binaryReader.ReadString());
                        }
                        if (num <= 14)
                        {
                            num8 = SYS.Convert.ToInt16(binaryReader.ReadString());
                            try
                            {
                                this.country = null;
                            }
                            catch (SYS.Exception)
                            {
                            }
                            this.country = new ExportListTemplateAgreement.Countries[(int)num8];
                            for (o = 0; o < this.country.Length; o++)
                            {
                                this.country[o] = new ExportListTemplateAgreement.Countries();
                            }
                            for (i = 0; i < (int)num8; i++)
                            {
                                // A country is stored as two strings, its name and a currency
                                // string.
                                this.country[i].Name = binaryReader.ReadString();
                                this.country[i].Currency = binaryReader.ReadString();
                            }
                            if (num <= 14)
                            {
                                num7 = SYS.Convert.ToInt16(binaryReader.ReadString());
                                try
                                {
                                    this.title = null;
                                }
                                catch (SYS.Exception)
                                {
                                }
                                this.title = new ExportListTemplateAgreement.Titles[(int)num7];
                                for (q = 0; q < this.title.Length; q++)
                                {
                                    this.title[q] = new ExportListTemplateAgreement.Titles();
                                }
                                for (i = 0; i < (int)num7; i++)
                                {
                                    this.title[i].Name = binaryReader.ReadString();
                                }
                            }
                        }
                    }
                    // These four values are read for every version, directly after the document
                    // sizes in a version 20 file.
                    this.boolMessageValidate = SYS.Convert.ToBoolean(binaryReader.ReadString());
                    this.boolMessageDelete = SYS.Convert.ToBoolean(binaryReader.ReadString());
                    this.boolMessageHelp = SYS.Convert.ToBoolean(binaryReader.ReadString());
                    this.searchMaxResults = SYS.Convert.ToInt16(binaryReader.ReadString());
                    // The numbering, OCR and reminder settings exist only in files up to version
                    // 14. Their order is fixed: start/increment pairs for orders, tickets,
                    // agreements, customers, bills, credit bills and fees, then the OCR flags and
                    // their orders and bounds, then the reminders.
                    if (num <= 14)
                    {
                        this.minimumOrderNumber = SYS.Convert.ToInt32(binaryReader.ReadString());
                        this.separateOrderNumber = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.increamentOrderNumber = SYS.Convert.ToInt32(binaryReader.ReadString());
                        this.minimumTicketNumber = SYS.Convert.ToInt32(binaryReader.ReadString());
                        this.increamentTicketNumber = SYS.Convert.ToInt32(binaryReader.ReadString());
                        this.minimumAgreementNumber = SYS.Convert.ToInt32(binaryReader.ReadString());
                        this.increamentAgreementNumber = SYS.Convert.ToInt32(binaryReader.ReadString());
                        this.minimumCustomerNumber = SYS.Convert.ToInt32(binaryReader.ReadString());
                        this.increamentCustomerNumber = SYS.Convert.ToInt32(binaryReader.ReadString());
                        this.generateCustomerNumber = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.minimumBillNumber = SYS.Convert.ToInt32(binaryReader.ReadString());
                        this.increamentBillNumber = SYS.Convert.ToInt32(binaryReader.ReadString());
                        this.minimumCreditBillNumber = SYS.Convert.ToInt32(binaryReader.ReadString());
                        this.increamentCreditBillNumber = SYS.Convert.ToInt32(binaryReader.ReadString());
                        this.minimumFeeNumber = SYS.Convert.ToInt32(binaryReader.ReadString());
                        this.increamentFeeNumber = SYS.Convert.ToInt32(binaryReader.ReadString());
                        this.ocrUse = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.ocrCustomerNumber = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.ocrBillNumber = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.ocrOrganisationNumber = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.ocrCustomerNumberOrder = SYS.Convert.ToInt16(binaryReader.ReadString());
                        this.ocrBillNumberOrder = SYS.Convert.ToInt16(binaryReader.ReadString());
                        this.ocrOrganisationNumberOrder = SYS.Convert.ToInt16(binaryReader.ReadString());
                        this.maximumOcrNumber = SYS.Convert.ToInt16(binaryReader.ReadString());
                        this.minimumOcrNumber = SYS.Convert.ToInt16(binaryReader.ReadString());
                        this.fillOcrNumber = binaryReader.ReadString();
                        this.maxBillRemind = SYS.Convert.ToInt16(binaryReader.ReadString());
                        this.feeBillRemind = SYS.Convert.ToInt16(binaryReader.ReadString());
                        this.maxOneBillRemind = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.boolRebillRees = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.boolUpdateFeeDescription = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.strUpdateFeeDescription = binaryReader.ReadString();
                        // The block ends with a counted list of standard discounts, and each
                        // discount is a single percentage.
                        num6 = SYS.Convert.ToInt16(binaryReader.ReadString());
                        try
                        {
                            this.standardDiscount = null;
                        }
                        catch (SYS.Exception)
                        {
                        }
                        this.standardDiscount = new ExportListTemplateAgreement.StandardDiscounts[(int)num6];
                        for (r = 0; r < this.standardDiscount.Length; r++)
                        {
                            this.standardDiscount[r] = new ExportListTemplateAgreement.StandardDiscounts();
                        }
                        for (i = 0; i < (int)num6; i++)
                        {
                            this.standardDiscount[i].Percent = SYS.Convert.ToSingle(binaryReader.ReadString());
                        }
                    }
                    // The save-file group is present in every version, so it must keep this
                    // position in both reader and writer.
                    this.saveFileAuto = SYS.Convert.ToBoolean(binaryReader.ReadString());
                    this.saveFileResolution = SYS.Convert.ToInt16(binaryReader.ReadString());
                    this.saveFileBit = SYS.Convert.ToInt16(binaryReader.ReadString());
                    this.saveFileFormat = binaryReader.ReadString();
                    this.saveFileTransparent = SYS.Convert.ToBoolean(binaryReader.ReadString());
                    this.saveFileNameBill = binaryReader.ReadString();
                    this.saveFileNameBillRemind = binaryReader.ReadString();
                    this.saveFileNameCreditBill = binaryReader.ReadString();
                    this.saveFilePathBill = binaryReader.ReadString();
                    this.saveFilePathBillRemind = binaryReader.ReadString();
                    this.saveFilePathCreditBill = binaryReader.ReadString();
                    // From here on, each threshold marks the version that introduced a field. A
                    // field must sit at the same point in SaveSettings as it does here, because
                    // the reader has no other way to locate it.
                    if (num >= 2)
                    {
                        this.saveFileNameDocumentCustomer = binaryReader.ReadString();
                        this.saveFileNameDocumentAgreement = binaryReader.ReadString();
                        this.saveFileNameDocumentCancel = binaryReader.ReadString();
                        this.saveFilePathDocumentCustomer = binaryReader.ReadString();
                        this.saveFilePathDocumentAgreement = binaryReader.ReadString();
                        this.saveFilePathDocumentCancel = binaryReader.ReadString();
                    }
                    // The twelve date flags come in a fixed order: six PrintDate flags (bill, bill
                    // reminder, credit bill, customer, agreement, cancel), then six DocumentDate
                    // flags in the same order.
                    if (num >= 3)
                    {
                        this.saveFileBillPrintDate = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.saveFileBillRemindPrintDate = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.saveFileCreditBillPrintDate = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.saveFileDocumentCustomerPrintDate = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.saveFileDocumentAgreementPrintDate = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.saveFileDocumentCancelPrintDate = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.saveFileBillDocumentDate = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.saveFileBillRemindDocumentDate = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.saveFileCreditBillDocumentDate = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.saveFileDocumentCustomerDocumentDate = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.saveFileDocumentAgreementDocumentDate = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.saveFileDocumentCancelDocumentDate = SYS.Convert.ToBoolean(binaryReader.ReadString());
                    }
                    // Offer name, path and the two date flags were added in version 13. They sit
                    // after the version 3 date flags and before the search options.
                    if (num >= 13)
                    {
                        this.saveFileNameOffer = binaryReader.ReadString();
                        this.saveFilePathOffer = binaryReader.ReadString();
                        this.saveFileOfferPrintDate = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.saveFileOfferDocumentDate = SYS.Convert.ToBoolean(binaryReader.ReadString());
                    }
                    this.boolOptimizePerformance = SYS.Convert.ToBoolean(binaryReader.ReadString());
                    this.boolAdvancedSearchAuto = SYS.Convert.ToBoolean(binaryReader.ReadString());
                    this.boolAdvancedSearchOpen = SYS.Convert.ToBoolean(binaryReader.ReadString());
                    this.boolUnmarkNewAuto = SYS.Convert.ToBoolean(binaryReader.ReadString());
                    this.boolUnmarkNewDays = SYS.Convert.ToBoolean(binaryReader.ReadString());
                    this.intUnmarkNewDays = SYS.Convert.ToInt16(binaryReader.ReadString());
                    // This version 4 flag lies between the always-present intUnmarkNewDays and
                    // maxDropDown, which mirrors where SaveSettings writes it.
                    if (num >= 4)
                    {
                        this.boolIncludeAllSubstrings = SYS.Convert.ToBoolean(binaryReader.ReadString());
                    }
                    this.maxDropDown = SYS.Convert.ToInt16(binaryReader.ReadString());
                    this.fillCustomerComboBoxes = SYS.Convert.ToBoolean(binaryReader.ReadString());
                    this.customerSearchHistory = SYS.Convert.ToInt16(binaryReader.ReadString());
                    // These version 3 flags come after customerSearchHistory, not next to the
                    // other version 3 fields, which reflects their position in the file.
                    if (num >= 3)
                    {
                        this.boolInsertDocumentAgreement = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.boolInsertDocumentAgreementAsk = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.boolInsertDocumentCancel = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.boolInsertDocumentCancelAsk = SYS.Convert.ToBoolean(binaryReader.ReadString());
                    }
                    // The PDF block holds four metadata strings, six security flags, two
                    // passwords, the 40-bit flag and eight permission flags, in that order.
                    if (num >= 4)
                    {
                        this.pdfTitle = binaryReader.ReadString();
                        this.pdfAuthor = binaryReader.ReadString();
                        this.pdfSubject = binaryReader.ReadString();
                        this.pdfKeywords = binaryReader.ReadString();
                        this.pdfSecurityBill = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfSecurityBillRemind = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfSecurityCreditBill = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfSecurityDocumentAgreement = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfSecurityDocumentCustomer = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfSecurityDocumentCancel = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfUserPassword = binaryReader.ReadString();
                        this.pdfOwnerPassword = binaryReader.ReadString();
                        this.pdfEncrypted40Bit = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfPermitAccessibilityExtractContent = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfPermitAnnotations = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfPermitAssembleDocument = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfPermitExtractContent = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfPermitFormsFill = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfPermitFullQualityPrint = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfPermitModifyDocument = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfPermitPrint = SYS.Convert.ToBoolean(binaryReader.ReadString());
                    }
                    // Only "ASC", "DESC" or an empty string are kept, compared case-sensitively.
                    // Any other stored text, including "asc", is replaced by an empty string.
                    if (num >= 6)
                    {
                        text = binaryReader.ReadString();
                        this.sqlOrderResults = text;
                        if (text != "ASC" && this.sqlOrderResults != "DESC" && this.sqlOrderResults != "")
                        {
                            this.sqlOrderResults = "";
                        }
                    }
                    // The remaining blocks follow the writer's order, not ascending version order.
                    // Culture and code page (version 8) come after the version 16 and 17 email
                    // fields, and reading them in version order would shift every later field.
                    if (num >= 7)
                    {
                        this.emailSmptServer = binaryReader.ReadString();
                        this.emailPort = binaryReader.ReadString();
                        this.emailTimeOut = SYS.Convert.ToInt16(binaryReader.ReadString());
                        this.emailPickupDirectoryLocation = binaryReader.ReadString();
                        this.emailSpecifiedPickupDirectory = SYS.Convert.ToBoolean(binaryReader.ReadString());
                        this.emailFileName = binaryReader.ReadString();
                    }
                    // emailWait and emailMax keep their previous values when the file is older
                    // than version 9, and the range checks below then apply to those values.
                    if (num >= 9)
                    {
                        this.emailWait = SYS.Convert.ToInt16(binaryReader.ReadString());
                        this.emailMax = SYS.Convert.ToInt16(binaryReader.ReadString());                        
                    }                    
                    if (num >= 16)
                    {
                        this.emailPreventSleepMode = SYS.Convert.ToBoolean(binaryReader.ReadString());
                    }                    
                    // The email credentials are passed through DeCryptString, matching the
                    // EnCryptString calls that SaveSettings applies before writing them.
                    if (num >= 17)
                    {
                        this.emailUsername = DeCryptString(binaryReader.ReadString());
                        this.emailPassword = DeCryptString(binaryReader.ReadString());
                        this.emailSsl = SYS.Convert.ToBoolean(binaryReader.ReadString());
                    }
                    // cultureName and encodingCodePage are the same two values that
                    // SaveSimplifiedSettings writes to its own file.
                    if (num >= 8)
                    {
                        this.cultureName = binaryReader.ReadString();
                        this.encodingCodePage = SYS.Convert.ToInt32(binaryReader.ReadString());
                    }
                    if (num >= 12)
                    {
                        this.intUpdateCurrentListMax = SYS.Convert.ToInt32(binaryReader.ReadString());
                    }
					if (num >= 18)
					{
						this.saveFileNameTextDocument = binaryReader.ReadString();
						this.saveFilePathTextDocument = binaryReader.ReadString();
						this.saveFileDateTextDocument = SYS.Convert.ToBoolean(binaryReader.ReadString());
					}
					// Files older than version 19 get fixed defaults here: city suggestion on, and
					// both add-city options off.
					if (num >= 19)
					{
						this.customerSuggestCity = SYS.Convert.ToBoolean(binaryReader.ReadString());
						this.customerAddCitiesCapital = SYS.Convert.ToBoolean(binaryReader.ReadString());
						this.customerAddCities = SYS.Convert.ToBoolean(binaryReader.ReadString());
					} else
					{
						this.customerSuggestCity = true;
						this.customerAddCitiesCapital = false;
						this.customerAddCities = false;
					}
					// Files older than version 20 default customerSuggestCountry to true.
					if (num >= 20)
					{
						this.customerSuggestCountry = SYS.Convert.ToBoolean(binaryReader.ReadString());
					}
					else
					{
						this.customerSuggestCountry = true;
					}
                    // The three email values are limited to 1..9999, and a value outside that
                    // range becomes 1. For example, a timeout of 0 or 10000 becomes 1, while 30 is
                    // kept.
                    num5 = this.emailTimeOut;
                    if ((int)num5 < 1 || (int)num5 > 9999)
                    {
                        this.emailTimeOut = 1;
                    }
                    num4 = this.emailWait;
                    if ((int)num4 < 1 || (int)num4 > 9999)
                    {
                        this.emailWait = 1;
                    }
                    num3 = this.emailMax;
                    if ((int)num3 < 1 || (int)num3 > 9999)
                    {
                        this.emailMax = 1;
                    }
                    // Closing the FileStream releases the file. The BinaryReader is not closed
                    // separately.
                    input.Close();
                    base.Text = text2;
                    return true;
                }
                catch (SYS.Exception ex)
                {
                    // input is still null if the FileStream constructor threw. The Close call then
                    // throws NullReferenceException, which the empty catch absorbs, as it absorbs
                    // a Close on an already closed stream.
                    try
                    {
                        input.Close();
                    }
                    catch (SYS.Exception)
                    {
                    }
                    // A missing file ends the method with false and no further attempts. The
                    // finally block still calls ProcessStop first.
                    if (ex is IO.FileNotFoundException)
                    {
                        return false;
                    }
                    // Any other failure waits timeBetweenSaveLoad milliseconds and tries again.
                    // This covers a file held by another process, a truncated file
                    // (EndOfStreamException) or an unparsable value.
                    SYS.Threading.Thread.Sleep((int)this.timeBetweenSaveLoad);
                }
                finally
                {
                    // This finally runs when each attempt leaves the try, whether by return or
                    // through the catch. ProcessStop is therefore called once per attempt, while
                    // ProcessStart was called once before the loop.
                    this.ProcessStop();
                }
            }
            // Reached only when every attempt failed with an exception other than
            // FileNotFoundException.
            base.Text = text2;
            return false;
        }


	    /// <summary>
	    /// Writes EEset_Simple.bin with the version 20 header, the culture name and the code page,
	    /// and nothing else. It makes up to maxSaveAttempts attempts with a pause between them, and
	    /// returns whether one of them succeeded.
	    /// </summary>
	    [return: DataMan.MarshalAs(DataMan.UnmanagedType.U1)]
		private bool SaveSimplifiedSettings()
		{
			IO.BinaryWriter binaryWriter;
			int i = 0;
			IO.FileStream output = null;
			// i is advanced only after a failed attempt; a successful write returns from inside
			// the try.
			while(i < this.maxSaveAttempts)
			{
				try
				{
					// FileMode.Create truncates an existing file or creates a new one, so each
					// attempt starts from an empty file.
					output = new IO.FileStream(this.binDirectory + "EEset_Simple.bin", IO.FileMode.Create);
					binaryWriter = new IO.BinaryWriter(output);
					// The header uses the same "Settings20" text as the main file, so a reader
					// that parses the version the way LoadSettings does gets 20.
					binaryWriter.Write("Settings20");
					// Version 8:
					binaryWriter.Write(this.cultureName);
					// The code page is stored as decimal text, like every other number in these
					// files.
					int tmpcodepage = this.encodingCodePage;
					binaryWriter.Write(tmpcodepage.ToString());
					// Closing the FileStream flushes its buffer and releases the file; the writer
					// itself is not closed separately.
					output.Close();
					return true;
				}
				catch(SYS.Exception)
				{
					// output is null when the constructor failed, and the resulting exception is
					// absorbed here. Write(string) throws on a null cultureName, so that case also
					// lands here and is retried.
					try
					{
						output.Close();
					}
					catch(SYS.Exception)
					{
					}
					// The pause between attempts uses the same timeBetweenSaveLoad value as
					// loading.
					SYS.Threading.Thread.Sleep((int)this.timeBetweenSaveLoad);
				}
				i++;
			}
			// This closes the stream from the last attempt. It is already closed or null at this
			// point, and either case is absorbed by the catch.
			try
			{
				output.Close();
			}
			catch(SYS.Exception)
			{
			}
			return false;
		}


        /// <summary>
        /// Writes every current setting to EEset.bin in the version 20 layout and returns true on
        /// the first attempt that completes. It returns false after maxSaveAttempts failed
        /// attempts.
        /// </summary>
        [return: DataMan.MarshalAs(DataMan.UnmanagedType.U1)]
        private bool SaveSettings()
        {
            IO.BinaryWriter binaryWriter;
            int i;
            IO.FileStream output;
            int num;
            // The title is captured so the retry note added in the catch block can be removed
            // again.
            string text = base.Text;
            output = null;
            for (num = 0; num < this.maxSaveAttempts; num++)
            {
                try
                {
                    // Create truncates the old file as soon as it opens. An attempt that fails
                    // part way leaves a shortened file, which the next attempt rewrites from the
                    // start.
                    output = new IO.FileStream(this.binDirectory + "EEset.bin", IO.FileMode.Create);
                    binaryWriter = new IO.BinaryWriter(output);
                    // This header carries version 20, so LoadSettings skips every num <= 14 block
                    // and reads every block up to the version 20 flag.
                    binaryWriter.Write("Settings20");
                    // The count is written first and the pixel density second, because that is the
                    // order in which LoadSettings reads them.
                    int num2 = (int)this.documentSize.Length;
                    binaryWriter.Write(num2.ToString());
                    float num3 = this.floatPixelPerCm;
                    // float.ToString uses the current culture and may produce a decimal comma.
                    // LoadSettings replaces commas with points before parsing this value and the
                    // sizes.
                    binaryWriter.Write(num3.ToString());
                    for (i = 0; i < this.documentSize.Length; i++)
                    {
                        double num4 = this.documentSize[i].X;
                        // Each size is written as X, Y and Name, matching the three reads per
                        // entry in LoadSettings.
                        binaryWriter.Write(num4.ToString());
                        double num5 = this.documentSize[i].Y;
                        binaryWriter.Write(num5.ToString());
                        binaryWriter.Write(this.documentSize[i].Name);
                    }
                    // From here on, values are written in exactly the order LoadSettings reads
                    // them for version 20. Booleans become "True" or "False" through ToString,
                    // which Convert.ToBoolean accepts on load. Write(string) throws on null, so a
                    // null string field makes every attempt fail.
                    bool bool_MessageValidate = this.boolMessageValidate;
                    binaryWriter.Write(bool_MessageValidate.ToString());
                    bool bool_MessageDelete = this.boolMessageDelete;
                    binaryWriter.Write(bool_MessageDelete.ToString());
                    bool bool_MessageHelp = this.boolMessageHelp;
                    binaryWriter.Write(bool_MessageHelp.ToString());
                    short searchMaxResults = this.searchMaxResults;
                    binaryWriter.Write(searchMaxResults.ToString());
                    bool saveFileAuto = this.saveFileAuto;
                    binaryWriter.Write(saveFileAuto.ToString());
                    short saveFileResolution = this.saveFileResolution;
                    binaryWriter.Write(saveFileResolution.ToString());
                    short saveFileBit = this.saveFileBit;
                    binaryWriter.Write(saveFileBit.ToString());
                    binaryWriter.Write(this.saveFileFormat);
                    bool saveFileTransparent = this.saveFileTransparent;
                    binaryWriter.Write(saveFileTransparent.ToString());
                    binaryWriter.Write(this.saveFileNameBill);
                    binaryWriter.Write(this.saveFileNameBillRemind);
                    binaryWriter.Write(this.saveFileNameCreditBill);
                    binaryWriter.Write(this.saveFilePathBill);
                    binaryWriter.Write(this.saveFilePathBillRemind);
                    binaryWriter.Write(this.saveFilePathCreditBill);
                    binaryWriter.Write(this.saveFileNameDocumentCustomer);
                    binaryWriter.Write(this.saveFileNameDocumentAgreement);
                    binaryWriter.Write(this.saveFileNameDocumentCancel);
                    binaryWriter.Write(this.saveFilePathDocumentCustomer);
                    binaryWriter.Write(this.saveFilePathDocumentAgreement);
                    binaryWriter.Write(this.saveFilePathDocumentCancel);
                    // Six PrintDate flags followed by six DocumentDate flags, in the same order
                    // LoadSettings reads for version 3 and later.
                    bool modifier_57 = this.saveFileBillPrintDate;
                    binaryWriter.Write(modifier_57.ToString());
                    bool modifier_58 = this.saveFileBillRemindPrintDate;
                    binaryWriter.Write(modifier_58.ToString());
                    bool modifier_59 = this.saveFileCreditBillPrintDate;
                    binaryWriter.Write(modifier_59.ToString());
                    bool modifier_60 = this.saveFileDocumentCustomerPrintDate;
                    binaryWriter.Write(modifier_60.ToString());
                    bool modifier_61 = this.saveFileDocumentAgreementPrintDate;
                    binaryWriter.Write(modifier_61.ToString());
                    bool modifier_62 = this.saveFileDocumentCancelPrintDate;
                    binaryWriter.Write(modifier_62.ToString());
                    bool modifier_63 = this.saveFileBillDocumentDate;
                    binaryWriter.Write(modifier_63.ToString());
                    bool modifier_64 = this.saveFileBillRemindDocumentDate;
                    binaryWriter.Write(modifier_64.ToString());
                    bool modifier_65 = this.saveFileCreditBillDocumentDate;
                    binaryWriter.Write(modifier_65.ToString());
                    bool modifier_66 = this.saveFileDocumentCustomerDocumentDate;
                    binaryWriter.Write(modifier_66.ToString());
                    bool modifier_67 = this.saveFileDocumentAgreementDocumentDate;
                    binaryWriter.Write(modifier_67.ToString());
                    bool modifier_68 = this.saveFileDocumentCancelDocumentDate;
                    binaryWriter.Write(modifier_68.ToString());
                    // The offer fields follow the date flags, which is where LoadSettings expects
                    // its version 13 block.
                    binaryWriter.Write(this.saveFileNameOffer);
                    binaryWriter.Write(this.saveFilePathOffer);
                    bool modifierOffer_1 = this.saveFileOfferPrintDate;
                    binaryWriter.Write(modifierOffer_1.ToString());
                    bool modifierOffer_2 = this.saveFileOfferDocumentDate;
                    binaryWriter.Write(modifierOffer_2.ToString());
                    bool boolOptimizePerformance = this.boolOptimizePerformance;
                    binaryWriter.Write(boolOptimizePerformance.ToString());
                    bool boolSearchAuto = this.boolAdvancedSearchAuto;
                    binaryWriter.Write(boolSearchAuto.ToString());
                    bool boolSearchOpen = this.boolAdvancedSearchOpen;
                    binaryWriter.Write(boolSearchOpen.ToString());
                    bool bool_UnmarkAuto = this.boolUnmarkNewAuto;
                    binaryWriter.Write(bool_UnmarkAuto.ToString());
                    bool bool_UnmarkDays = this.boolUnmarkNewDays;
                    binaryWriter.Write(bool_UnmarkDays.ToString());
                    short int_UnmarkDays = this.intUnmarkNewDays;
                    binaryWriter.Write(int_UnmarkDays.ToString());
                    // This flag goes between intUnmarkNewDays and maxDropDown because LoadSettings
                    // reads it at that point.
                    bool bool_IncludeAllSubstrings = this.boolIncludeAllSubstrings;
                    binaryWriter.Write(bool_IncludeAllSubstrings.ToString());
                    short max_DropDown = this.maxDropDown;
                    binaryWriter.Write(max_DropDown.ToString());
                    bool fill_CustomerComboBoxes = this.fillCustomerComboBoxes;
                    binaryWriter.Write(fill_CustomerComboBoxes.ToString());
                    int customer_SearchHistory = this.customerSearchHistory;
                    binaryWriter.Write(customer_SearchHistory.ToString());
                    // The insert-document flags follow customerSearchHistory, matching their
                    // position in LoadSettings.
                    bool bool_InsertDocumentAgreement = this.boolInsertDocumentAgreement;
                    binaryWriter.Write(bool_InsertDocumentAgreement.ToString());
                    bool bool_InsertDocumentAgreementAsk = this.boolInsertDocumentAgreementAsk;
                    binaryWriter.Write(bool_InsertDocumentAgreementAsk.ToString());
                    bool bool_InsertDocumentCancel = this.boolInsertDocumentCancel;
                    binaryWriter.Write(bool_InsertDocumentCancel.ToString());
                    bool bool_InsertDocumentCancelAsk = this.boolInsertDocumentCancelAsk;
                    binaryWriter.Write(bool_InsertDocumentCancelAsk.ToString());


                    // The PDF metadata, security flags, passwords and permission flags are written
                    // in the reader's version 4 order.
                    binaryWriter.Write(this.pdfTitle);
                    binaryWriter.Write(this.pdfAuthor);
                    binaryWriter.Write(this.pdfSubject);
                    binaryWriter.Write(this.pdfKeywords);
                    bool pdf_securityBill = this.pdfSecurityBill;
                    binaryWriter.Write(pdf_securityBill.ToString());
                    bool pdf_securityBillRemind = this.pdfSecurityBillRemind;
                    binaryWriter.Write(pdf_securityBillRemind.ToString());
                    bool pdf_securityCreditBill = this.pdfSecurityCreditBill;
                    binaryWriter.Write(pdf_securityCreditBill.ToString());
                    bool pdf_securityDocumentAgreement = this.pdfSecurityDocumentAgreement;
                    binaryWriter.Write(pdf_securityDocumentAgreement.ToString());
                    bool pdf_securityDocumentCustomer = this.pdfSecurityDocumentCustomer;
                    binaryWriter.Write(pdf_securityDocumentCustomer.ToString());
                    bool pdf_securityDocumentCancel = this.pdfSecurityDocumentCancel;
                    binaryWriter.Write(pdf_securityDocumentCancel.ToString());
                    binaryWriter.Write(this.pdfUserPassword);
                    binaryWriter.Write(this.pdfOwnerPassword);
                    bool pdf_encrypted40Bit = this.pdfEncrypted40Bit;
                    binaryWriter.Write(pdf_encrypted40Bit.ToString());
                    bool pdf_permitAccessibilityExtractContent = this.pdfPermitAccessibilityExtractContent;
                    binaryWriter.Write(pdf_permitAccessibilityExtractContent.ToString());
                    bool pdf_permitAnnotations = this.pdfPermitAnnotations;
                    binaryWriter.Write(pdf_permitAnnotations.ToString());
                    bool pdf_permitAssembleDocument = this.pdfPermitAssembleDocument;
                    binaryWriter.Write(pdf_permitAssembleDocument.ToString());
                    bool pdf_permitExtractContent = this.pdfPermitExtractContent;
                    binaryWriter.Write(pdf_permitExtractContent.ToString());
                    bool pdf_permitFormsFill = this.pdfPermitFormsFill;
                    binaryWriter.Write(pdf_permitFormsFill.ToString());
                    bool pdf_permitFullQualityPrint = this.pdfPermitFullQualityPrint;
                    binaryWriter.Write(pdf_permitFullQualityPrint.ToString());
                    bool pdf_permitModifyDocument = this.pdfPermitModifyDocument;
                    binaryWriter.Write(pdf_permitModifyDocument.ToString());
                    bool pdf_permitPrint = this.pdfPermitPrint;
                    binaryWriter.Write(pdf_permitPrint.ToString());
                    // sqlOrderResults is written as stored; the check against ASC, DESC and an
                    // empty string happens only when loading.
                    binaryWriter.Write(this.sqlOrderResults);

                    // The email fields of versions 7, 9, 16 and 17 are written back to back,
                    // matching the order in which LoadSettings reads them.
                    binaryWriter.Write(this.emailSmptServer);
                    binaryWriter.Write(this.emailPort);
                    short email_TimeOut = this.emailTimeOut;
                    binaryWriter.Write(email_TimeOut.ToString());
                    binaryWriter.Write(this.emailPickupDirectoryLocation);
                    bool bool_SpecifiedPickupDirectory = this.emailSpecifiedPickupDirectory;
                    binaryWriter.Write(bool_SpecifiedPickupDirectory.ToString());
                    binaryWriter.Write(this.emailFileName);
                    short email_Wait = this.emailWait;
                    binaryWriter.Write(email_Wait.ToString());
                    short email_Max = this.emailMax;
                    binaryWriter.Write(email_Max.ToString());
                    bool bool_emailpreventsleepmode = this.emailPreventSleepMode;
                    binaryWriter.Write(bool_emailpreventsleepmode.ToString());
                    // Username and password pass through EnCryptString, and LoadSettings reverses
                    // this with DeCryptString.
                    binaryWriter.Write(this.EnCryptString(this.emailUsername));
                    binaryWriter.Write(this.EnCryptString(this.emailPassword));
                    bool emailssl = this.emailSsl;
                    binaryWriter.Write(emailssl.ToString());

                    // Version 8:
                    binaryWriter.Write(this.cultureName);
                    // Culture and code page come after the version 17 email fields. LoadSettings
                    // reads them at that point despite their lower version number, so they must
                    // stay here.
                    int tmpcodepage = this.encodingCodePage;
                    binaryWriter.Write(tmpcodepage.ToString());

                    // Version 12:
                    int int_UpdateCurrentListMax = this.intUpdateCurrentListMax;
                    // This value has to directly follow the code page, where LoadSettings reads
                    // its version 12 field.
                    binaryWriter.Write(int_UpdateCurrentListMax.ToString());

					// Version 18:
					binaryWriter.Write(this.saveFileNameTextDocument);
					binaryWriter.Write(this.saveFilePathTextDocument);
					bool modifierTextDocument = this.saveFileDateTextDocument;
					// The text-document name, path and date flag make up the version 18 block.
					binaryWriter.Write(modifierTextDocument.ToString());

					// Version 19:
					bool bool_CustomerSuggestCity = this.customerSuggestCity;
					binaryWriter.Write(bool_CustomerSuggestCity.ToString());
					bool bool_CustomerAddCitiesCapital = this.customerAddCitiesCapital;
					binaryWriter.Write(bool_CustomerAddCitiesCapital.ToString());
					bool bool_CustomerAddCities = this.customerAddCities;
					// These three values form the version 19 block; older files fall back to
					// defaults in LoadSettings.
					binaryWriter.Write(bool_CustomerAddCities.ToString());

					// Version 20:
					bool bool_CustomerSuggestCountry = this.customerSuggestCountry;
					// The version 20 flag is the last value in the file, so a later field must be
					// appended after it in both methods, together with a new version number and a
					// matching check in LoadSettings.
					binaryWriter.Write(bool_CustomerSuggestCountry.ToString());

                    // Closing the stream flushes the file; the original title is then restored
                    // before reporting success.
                    output.Close();
                    base.Text = text;
                    return true;
                }
                catch (SYS.Exception)
                {
                    try
                    {
                        // Close on a null or already closed stream is absorbed, as in the other
                        // methods.
                        output.Close();
                    }
                    catch (SYS.Exception)
                    {
                    }
                    // While attempts fail, the title shows the original text with a note appended.
                    // The note is never stacked, because it is always built from the captured
                    // title.
                    base.Text = text + " (Sparar Inställningar...)";
                    SYS.Threading.Thread.Sleep((int)this.timeBetweenSaveLoad);
                }
            }
            // This closes the stream from the last attempt, and a null or closed stream is
            // absorbed.
            try
            {
                output.Close();
            }
            catch (SYS.Exception)
            {
            }
            // After all attempts fail, the original title is restored and false is returned. The
            // file may hold only part of the settings at this point.
            base.Text = text;
            return false;

        }
        
                
    }
}
