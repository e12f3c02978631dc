/*
 * Sets up the Print form once when it first loads. It hooks this class's handlers onto controls of
 * the text, post-layout and barcode helper forms, and onto its own panel. It resets the editing
 * state and fills every choice list: shapes, barcode types, rotations, positions, page counts,
 * text index, priority and alignment. It also builds a 120-slot label table indexed by TextTypes
 * values and, from it, a grouped object-type list. The string-setup calls run first,
 * DeclareCommonPrintParameters runs before barcodePositions is read, and the object buffers are
 * allocated before LoadPrintForm, ResizePrintForm, CheckFormValues and ValidateCurrentFileName
 * run.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Ekonomi;

public partial class Print : Form
{

    /// <summary>
    /// Runs the one-time setup of the Print form. Every hookup below uses +=, so a second call
    /// would attach each handler again, and each event would then run its handler twice. The work
    /// goes in a fixed order: shared strings, handlers, state resets, list contents, scroll sizing
    /// and buffers, and only then the calls that load and check the form.
    /// </summary>
    private void LoadAtFirstRun()
    {

        // These two flags are set before anything else, so every method called later in this
        // routine sees these values while it runs.
        boolLoadFinished = true;

        formOpen = false;

        // Both calls run before any label is built. The text-type table and the combo headers
        // below read the strCommon_ and strStandard_ fields, and whatever those hold at this point
        // is copied into the lists.
        DeclareCommonParameters();

        SetCommonLanguageStrings();

        // Gives the text helper form the same main directory this form uses.
        PrintTextForm.mainDirectory = mainDirectory;

        // The helper form's OK button is routed to a handler on this class, so its click is
        // handled here and not inside the helper.
        PrintTextForm.buttonOK.Click += new EventHandler(PrintTextForm_buttonOK_Click);

        // The post-layout form's buttons and its first-page and next-page text boxes are all
        // answered by handlers on this class.
        PrintPostForm.buttonRecalculate.Click += new EventHandler(PrintPostForm_buttonRecalculate_Click);
        // The text boxes use Leave rather than TextChanged. A typed value is acted on once, when
        // focus moves out of the box, not on every keystroke.
        PrintPostForm.textBoxNextPageY.Leave += new EventHandler(PrintPostForm_textBoxNextPageY_Leave);
        PrintPostForm.textBoxNextPageStartY.Leave += new EventHandler(PrintPostForm_textBoxNextPageStartY_Leave);
        PrintPostForm.textBoxNextPageMax.Leave += new EventHandler(PrintPostForm_textBoxNextPageMax_Leave);
        PrintPostForm.textBoxNextPageAdd.Leave += new EventHandler(PrintPostForm_textBoxNextPageAdd_Leave);
        PrintPostForm.textBoxFirstPageY.Leave += new EventHandler(PrintPostForm_textBoxFirstPageY_Leave);
        PrintPostForm.textBoxFirstPageMax.Leave += new EventHandler(PrintPostForm_textBoxFirstPageMax_Leave);
        PrintPostForm.textBoxFirstPageAdd.Leave += new EventHandler(PrintPostForm_textBoxFirstPageAdd_Leave);
        PrintPostForm.buttonClose.Click += new EventHandler(PrintPostForm_buttonClose_Click);
        PrintPostForm.buttonSelect.Click += new EventHandler(PrintPostForm_buttonSelect_Click);
        PrintPostForm.buttonSelectAll.Click += new EventHandler(PrintPostForm_buttonSelectAll_Click);

        // SelectionChangeCommitted fires only when the user commits a choice, not when code sets
        // SelectedIndex. Filling or presetting these combo boxes in code therefore does not run
        // the handlers.
        PrintBarcodeForm.comboBoxType.SelectionChangeCommitted += new EventHandler(PrintBarcodeForm_comboBoxType_SelectionChangeCommitted);
        PrintBarcodeForm.comboBoxRotation.SelectionChangeCommitted += new EventHandler(PrintBarcodeForm_comboBoxRotation_SelectionChangeCommitted);
        PrintBarcodeForm.comboBoxPosition.SelectionChangeCommitted += new EventHandler(PrintBarcodeForm_comboBoxPosition_SelectionChangeCommitted);
        PrintBarcodeForm.comboBoxLabelPosition.SelectionChangeCommitted += new EventHandler(PrintBarcodeForm_comboBoxLabelPosition_SelectionChangeCommitted);
        PrintBarcodeForm.buttonColor.Click += new EventHandler(PrintBarcodeForm_buttonColor_Click);
        PrintBarcodeForm.buttonBackColor.Click += new EventHandler(PrintBarcodeForm_buttonBackColor_Click);
        PrintBarcodeForm.buttonFont.Click += new EventHandler(PrintBarcodeForm_buttonFont_Click);
        PrintBarcodeForm.checkBoxLabel.CheckedChanged += new EventHandler(PrintBarcodeForm_checkBoxLabel_CheckedChanged);
        // The barcode text box gets two handlers: TextChanged runs on every edit, and Leave
        // (below) runs once when focus moves away.
        PrintBarcodeForm.textBox.TextChanged += new EventHandler(PrintBarcodeForm_textBox_TextChanged);
        // VisibleChanged fires both when the barcode form is shown and when it is hidden.
        PrintBarcodeForm.VisibleChanged += new EventHandler(PrintBarcodeForm_VisibleChanged);
        PrintBarcodeForm.textBox.Leave += new EventHandler(PrintBarcodeForm_textBox_Leave);
        // The three error-mode radio buttons share one handler. Switching between them raises
        // CheckedChanged twice, once for the button being cleared and once for the one being set.
        // The handler therefore runs twice per change and can read Checked to tell the two calls
        // apart.
        PrintBarcodeForm.radioButtonErrorEmpty.CheckedChanged += new EventHandler(PrintBarcodeForm_radioButtonError_CheckedChanged);
        PrintBarcodeForm.radioButtonErrorGeneric.CheckedChanged += new EventHandler(PrintBarcodeForm_radioButtonError_CheckedChanged);
        PrintBarcodeForm.radioButtonErrorMessage.CheckedChanged += new EventHandler(PrintBarcodeForm_radioButtonError_CheckedChanged);

        firstLoad = true;

        // Each document title starts as an empty string rather than null, so members such as
        // Length can be read on it before any title has been assigned.
        strDocumentTitleBill = "";
        strDocumentTitleBillRemind = "";
        strDocumentTitleCreditBill = "";
        strDocumentTitleLastBill = "";
        strDocumentTitleCustomer = "";
        strDocumentTitleAgreement = "";
        strDocumentTitleCancelConfirm = "";
        strDocumentTitleOffer = "";

        // Both page flags start false. The Flat first-page button and Standard second-page button
        // set just below are set in the same step.
        printOnBothPages = false;
        showSecondPage = false;

        buttonFirstPage.FlatStyle = FlatStyle.Flat;
        buttonSecondPage.FlatStyle = FlatStyle.Standard;

        // MouseWheel is not offered in the designer's event list for controls, so the panel's
        // wheel handler is attached here in code.
        panelGraphics.MouseWheel += new MouseEventHandler(panelGraphics_MouseWheel);

        // ValidateCurrentFileName at the end of this method runs with this empty name, unless one
        // of the methods called in between changes it.
        strCurrentFileName = "";
        // richTextBoxTemp is created here but not added to any control collection, so this code
        // gives it no place on screen.
        richTextBoxTemp = new RichTextBox();

        templateChanged = false;
        propertyChanged = false;

        selectedStart = 0;
        selectedLength = 0;

        intPageToPrint = 0;

        // i is the slot index for every label assignment below and then the counter of the list
        // loops further down. Each use assigns it first, so nothing depends on its value between
        // uses.
        int i;

        // Three dashed outline pens, in LightGray, Blue and Gray, are kept in fields for drawing
        // code to reuse. As GDI+ objects they hold native resources until they are disposed.
        penObject = new Pen(Color.LightGray);
        penSelected = new Pen(Color.Blue);
        penHovered = new Pen(Color.Gray);

        penObject.DashStyle = DashStyle.Dash;
        penSelected.DashStyle = DashStyle.Dash;
        penHovered.DashStyle = DashStyle.Dash;

        // The shape names are fixed literals and stay the same whatever selectedLanguage is. Their
        // order sets the combo index: entries 0, 1 and 2 of comboBoxRectangle are stringFigure[0],
        // [1] and [2].
        stringFigure = new string[]
        {
            "Ingen",
            "Rektangel",
            "Cirkel"
        };

        comboBoxRectangle.Items.Add(stringFigure[0]);
        comboBoxRectangle.Items.Add(stringFigure[1]);
        comboBoxRectangle.Items.Add(stringFigure[2]);

        // Fill barcode combobox
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.BOOKLAND));
        // The order of these calls, starting with BOOKLAND on the line above, fixes each type's
        // combo index. BOOKLAND is index 0, Codabar is 1, and so on down to PDF_417, the fortieth
        // entry at index 39. Each item is the text GetBarcodeString returns for that BarcodeTypes
        // value.
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.Codabar));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.CODE11));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.CODE128));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.CODE128A));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.CODE128B));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.CODE128C));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.CODE39));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.CODE39_Mod43));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.CODE39Extended));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.CODE93));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.EAN13));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.EAN8));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.FIM));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.Industrial2of5));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.Interleaved2of5));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.ISBN));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.ITF14));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.JAN13));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.LOGMARS));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.Modified_Plessey));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.MSI_2Mod10));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.MSI_Mod10));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.MSI_Mod11));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.MSI_Mod11_Mod10));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.PHARMACODE));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.PostNet));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.Standard2of5));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.TELEPEN));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.UCC12));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.UCC13));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.UPC_SUPPLEMENTAL_2DIGIT));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.UPC_SUPPLEMENTAL_5DIGIT));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.UPCA));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.UPCE));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.USD8));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.QR_CODE));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.DATA_MATRIX));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.AZTEC));
        PrintBarcodeForm.comboBoxType.Items.Add(GetBarcodeString(BarcodeTypes.PDF_417));

        // Rotations are stored as degree strings. Index 0 to 3 means 0, 90, 180 and 270 degrees.
        PrintBarcodeForm.comboBoxRotation.Items.Add("0");
        PrintBarcodeForm.comboBoxRotation.Items.Add("90");
        PrintBarcodeForm.comboBoxRotation.Items.Add("180");
        PrintBarcodeForm.comboBoxRotation.Items.Add("270");

        // Fill position comboboxes
        DeclareCommonPrintParameters();

        // barcodePositions must hold at least nine entries by now, since slots 0 to 8 are read.
        // Slots 3 to 8 become label-position indices 0 to 5, so label index n is slot n + 3. For
        // example, label index 2 shows barcodePositions[5].Text.
        PrintBarcodeForm.comboBoxLabelPosition.Items.Add(barcodePositions[3].Text);
        PrintBarcodeForm.comboBoxLabelPosition.Items.Add(barcodePositions[4].Text);
        PrintBarcodeForm.comboBoxLabelPosition.Items.Add(barcodePositions[5].Text);
        PrintBarcodeForm.comboBoxLabelPosition.Items.Add(barcodePositions[6].Text);
        PrintBarcodeForm.comboBoxLabelPosition.Items.Add(barcodePositions[7].Text);
        PrintBarcodeForm.comboBoxLabelPosition.Items.Add(barcodePositions[8].Text);

        // Slots 0 to 2 fill the barcode-position list, where the combo index and the slot number
        // are the same.
        PrintBarcodeForm.comboBoxPosition.Items.Add(barcodePositions[0].Text);
        PrintBarcodeForm.comboBoxPosition.Items.Add(barcodePositions[1].Text);
        PrintBarcodeForm.comboBoxPosition.Items.Add(barcodePositions[2].Text);

        // Fill Type combobox
        stringTextType = new string[120];

        // The table created above has 120 slots, indexed by TextTypes values. Every member written
        // below must convert to 0..119, or the store throws IndexOutOfRangeException. Slots that
        // no line writes stay null.
        string strCortext_Num, strCortext_Acc, strCortext_PostKolliKr, strCortext_Count, strBillPeriod, strRound;
        string strPostPriceExclQ, strPostPriceExclQK, strPostPriceExclK, strPostPriceExclKK;
        string strBillRemindNumber, strBillRemindDate, strBillRemindDueDate, strBillRemindDaysDue, strBillRemindInterest, strBillRemindTotal, strBillRemindDue, strBillRemindFeeExcl, strBillRemindTotalFeeVat;
        string strCustomerPaymentTerms;
        string strVerificationNumber, strVerificationText, strVerificationDate;

        string strPrintingDate = "";
        // Each label is stored in two steps. Convert.ToInt16 turns the enum member into its
        // numeric value (throwing OverflowException outside short's range), and the label is then
        // stored at that index.
        i = Convert.ToInt16(TextTypes.None);
        stringTextType[i] = strPrintingDate;

        i = Convert.ToInt16(TextTypes.FreeText);
        stringTextType[i] = strCommon_FreeText;

        string strPrintObjects = "";
        // strPrintObjects is reused for both empty labels. Each slot keeps its own reference to
        // the string it was given, so the reuse has no effect on the earlier slot.
        i = Convert.ToInt16(TextTypes.NoTextVertical);
        stringTextType[i] = strPrintObjects;

        strPrintObjects = "";
        i = Convert.ToInt16(TextTypes.NoTextHorizontal);
        stringTextType[i] = strPrintObjects;

        i = Convert.ToInt16(TextTypes.CompanyName);
        // A company field takes the same base word as the matching customer field and appends the
        // company word in parentheses, so the two can be told apart in one list. If strCommon_Name
        // were "Name" and strCommon_Company "Company", this slot would read "Name (Company)".
        stringTextType[i] = strCommon_Name + " (" + strCommon_Company + ")";

        i = Convert.ToInt16(TextTypes.CompanyOrganisationNumber);
        stringTextType[i] = strStandard_OrgNr + " (" + strCommon_Company + ")";

        i = Convert.ToInt16(TextTypes.CompanyAddress1);
        stringTextType[i] = strCommon_Address1 + " (" + strCommon_Company + ")";

        i = Convert.ToInt16(TextTypes.CompanyAddress2);
        stringTextType[i] = strCommon_Address2 + " (" + strCommon_Company + ")";

        i = Convert.ToInt16(TextTypes.CompanyZipCode);
        stringTextType[i] = strCommon_ZipCode + " (" + strCommon_Company + ")";

        i = Convert.ToInt16(TextTypes.CompanyCity);
        stringTextType[i] = strCommon_City + " (" + strCommon_Company + ")";

        i = Convert.ToInt16(TextTypes.CustomerName);
        stringTextType[i] = strStandard_CustomerName;

        i = Convert.ToInt16(TextTypes.CustomerNumber);
        stringTextType[i] = strStandard_CustomerNumber;

        i = Convert.ToInt16(TextTypes.CustomerOrganisationNumber);
        stringTextType[i] = strStandard_OrgNr;

        i = Convert.ToInt16(TextTypes.CustomerAddress1);
        stringTextType[i] = strCommon_Address1;

        i = Convert.ToInt16(TextTypes.CustomerAddress2);
        stringTextType[i] = strCommon_Address2;

        i = Convert.ToInt16(TextTypes.CustomerZipCode);
        stringTextType[i] = strCommon_ZipCode;

        i = Convert.ToInt16(TextTypes.CustomerCity);
        stringTextType[i] = strCommon_City;

        i = Convert.ToInt16(TextTypes.CustomerEmail);
        stringTextType[i] = strCommon_Email;

        i = Convert.ToInt16(TextTypes.CustomerBillName);
        stringTextType[i] = strCommon_BillName;

        i = Convert.ToInt16(TextTypes.CustomerBillAddress1);
        stringTextType[i] = strCommon_BillAddress1;

        i = Convert.ToInt16(TextTypes.CustomerBillAddress2);
        stringTextType[i] = strCommon_BillAddress2;

        i = Convert.ToInt16(TextTypes.CustomerBillZipCode);
        stringTextType[i] = strCommon_BillZipCode;

        i = Convert.ToInt16(TextTypes.CustomerBillCity);
        stringTextType[i] = strCommon_BillCity;

        i = Convert.ToInt16(TextTypes.CustomerYourReference);
        stringTextType[i] = strStandard_YourReference;

        i = Convert.ToInt16(TextTypes.CustomerOurReference);
        stringTextType[i] = strStandard_OurReference;

        // The OCR label is a fixed literal and is not taken from a language string.
        strCortext_Num = "OCR";
        i = Convert.ToInt16(TextTypes.BillOcr);
        stringTextType[i] = strCortext_Num;

        i = Convert.ToInt16(TextTypes.BillNumber);
        stringTextType[i] = strCommon_Number;

        i = Convert.ToInt16(TextTypes.BillTotalAmountExcl);
        // The VAT qualifier is lowercased with ToLower, which uses the current culture's casing
        // rules.
        stringTextType[i] = strCommon_BillTotalAmount + " (" + strCommon_ExclVat.ToLower() + ")";

        i = Convert.ToInt16(TextTypes.BillTotalAmountIncl);
        stringTextType[i] = strCommon_BillTotalAmount + " (" + strCommon_InclVat.ToLower() + ")";

        i = Convert.ToInt16(TextTypes.BillVat);
        stringTextType[i] = strCommon_BillVat + " (" + strStandard_Bill + ")";

        i = Convert.ToInt16(TextTypes.PostNumber);
        stringTextType[i] = strCommon_Number + " (" + strCommon_Post + ")";

        i = Convert.ToInt16(TextTypes.PostName);
        stringTextType[i] = strCommon_Name + " (" + strCommon_Post + ")";

        i = Convert.ToInt16(TextTypes.PostDescription);
        stringTextType[i] = strCommon_Description;

        i = Convert.ToInt16(TextTypes.PostEachPriceExcl);
        stringTextType[i] = strCommon_EachPrice + " (" + strCommon_ExclVat.ToLower() + ")";

        // The four total-price labels combine VAT and discount. PostPriceExcl is excl VAT/excl
        // discount, PostPriceIncl is incl VAT/excl discount, PostPriceExclDiscounted is excl
        // VAT/incl discount, and PostPriceInclDiscounted is incl VAT/incl discount. The local
        // variable names do not follow this pattern, so read the expressions rather than the
        // names.
        strPostPriceExclK = strCommon_TotalPrice + " (" + strCommon_ExclVat.ToLower() + " / " + strCommon_ExclDiscount.ToLower() + ")";
        i = Convert.ToInt16(TextTypes.PostPriceExcl);
        stringTextType[i] = strPostPriceExclK;

        strPostPriceExclKK = strCommon_TotalPrice + " (" + strCommon_InclVat.ToLower() + " / " + strCommon_ExclDiscount.ToLower() + ")";
        i = Convert.ToInt16(TextTypes.PostPriceIncl);
        stringTextType[i] = strPostPriceExclKK;

        strPostPriceExclQK = strCommon_TotalPrice + " (" + strCommon_ExclVat.ToLower() + " / " + strCommon_InclDiscount.ToLower() + ")";
        i = Convert.ToInt16(TextTypes.PostPriceExclDiscounted);
        stringTextType[i] = strPostPriceExclQK;

        strPostPriceExclQ = strCommon_TotalPrice + " (" + strCommon_InclVat.ToLower() + " / " + strCommon_InclDiscount.ToLower() + ")";
        i = Convert.ToInt16(TextTypes.PostPriceInclDiscounted);
        stringTextType[i] = strPostPriceExclQ;

        i = Convert.ToInt16(TextTypes.PostAmount);
        stringTextType[i] = strCommon_Amount;

        i = Convert.ToInt16(TextTypes.PostPriceVat);
        stringTextType[i] = strCommon_Vat;

        i = Convert.ToInt16(TextTypes.PostDiscount);
        stringTextType[i] = strCommon_Discount + " (%)";

        strBillPeriod = strCommon_PostBillPeriod;
        i = Convert.ToInt16(TextTypes.PostBillPeriod);
        stringTextType[i] = strBillPeriod;

        strRound = strCommon_RoundAmount;
        i = Convert.ToInt16(TextTypes.BillRound);
        stringTextType[i] = strRound;

        i = Convert.ToInt16(TextTypes.BillDate);
        stringTextType[i] = strCommon_Date;

        i = Convert.ToInt16(TextTypes.BillDueDate);
        stringTextType[i] = strCommon_DueDate;

        i = Convert.ToInt16(TextTypes.BillCurrency);
        stringTextType[i] = strCommon_Currency;

        strCortext_Acc = strCommon_AgreementPeriod;
        i = Convert.ToInt16(TextTypes.PostAgreementPeriod);
        stringTextType[i] = strCortext_Acc;

        i = Convert.ToInt16(TextTypes.Title);
        stringTextType[i] = strCommon_Title;

        // Start and end dates are told apart by a context in parentheses: the period here, the
        // current agreement next, and the order agreement for PostAgreementFinalEnd further down.
        string strBillStart = strCommon_StartDate + " (" + strCommon_Period + ")";
        i = Convert.ToInt16(TextTypes.PostBillStart);
        stringTextType[i] = strBillStart;

        string strBillEnd = strCommon_EndDate + " (" + strCommon_Period + ")";
        i = Convert.ToInt16(TextTypes.PostBillEnd);
        stringTextType[i] = strBillEnd;

        string strAgreementStart = strCommon_StartDate + " (" + strCommon_CurrentAgreement + ")";
        i = Convert.ToInt16(TextTypes.PostAgreementStart);
        stringTextType[i] = strAgreementStart;

        string strAgreementEnd = strCommon_EndDate + " (" + strCommon_CurrentAgreement + ")";
        i = Convert.ToInt16(TextTypes.PostAgreementEnd);
        stringTextType[i] = strAgreementEnd;

        string strPostCanceled = strCommon_Canceled;
        i = Convert.ToInt16(TextTypes.PostCanceled);
        stringTextType[i] = strPostCanceled;

        string strPostCancelDate = strCommon_CanceledDate;
        i = Convert.ToInt16(TextTypes.PostCancelDate);
        stringTextType[i] = strPostCancelDate;

        // strPostPriceExclK and strPostPriceExclKK were already stored earlier and are reassigned
        // here. Each slot keeps the string it received at its own assignment, so PostPriceExcl and
        // PostPriceIncl keep their earlier labels.
        strPostPriceExclK = strCommon_DiscountAmount + " (" + strCommon_ExclVat.ToLower() + ")";
        i = Convert.ToInt16(TextTypes.PostDiscountAmountExcl);
        stringTextType[i] = strPostPriceExclK;

        strPostPriceExclKK = strCommon_DiscountAmount + " (" + strCommon_InclVat.ToLower() + ")";
        i = Convert.ToInt16(TextTypes.PostDiscountAmountIncl);
        stringTextType[i] = strPostPriceExclKK;

        strPostPriceExclKK = strCommon_EachPrice + " (" + strCommon_InclVat.ToLower() + ")";
        i = Convert.ToInt16(TextTypes.PostEachPriceIncl);
        stringTextType[i] = strPostPriceExclKK;

        // The " ##/%%" text after the localized page word is stored literally as part of this
        // label.
        strCortext_PostKolliKr = strCommon_Page + " ##/%%";
        i = Convert.ToInt16(TextTypes.Page);
        stringTextType[i] = strCortext_PostKolliKr;

        i = Convert.ToInt16(TextTypes.BillFee);
        stringTextType[i] = strCommon_BillFee;

        i = Convert.ToInt16(TextTypes.BillTotalAmountVat);
        stringTextType[i] = strCommon_TotalAmountVat;

        strCortext_Count = strCommon_Unit;
        i = Convert.ToInt16(TextTypes.PostUnit);
        stringTextType[i] = strCortext_Count;

        strBillRemindNumber = strCommon_Number + " (" + strStandard_BillRemind + ")";
        i = Convert.ToInt16(TextTypes.BillRemindCount);
        stringTextType[i] = strBillRemindNumber;

        strBillRemindDate = strCommon_Date + " (" + strStandard_BillRemind + ")";
        i = Convert.ToInt16(TextTypes.BillRemindDate);
        stringTextType[i] = strBillRemindDate;

        strBillRemindDueDate = strCommon_DueDate + " (" + strStandard_BillRemind + ")";
        i = Convert.ToInt16(TextTypes.BillRemindDueDate);
        stringTextType[i] = strBillRemindDueDate;

        // Several reminder slots get literal strings starting with NOT_USED instead of language
        // strings. These slots are still written, so they are not null.
        strBillRemindTotal = "NOT_USED";
        i = Convert.ToInt16(TextTypes.BillRemindTotalExcl);
        stringTextType[i] = strBillRemindTotal;

        // strBillRemindDaysDue first carries the reminder-total label into BillRemindTotalIncl and
        // is reassigned at BillRemindDaysDue. The slot already written keeps the first string, and
        // the same happens with strBillRemindInterest.
        strBillRemindDaysDue = strCommon_RemindTotal;
        i = Convert.ToInt16(TextTypes.BillRemindTotalIncl);
        stringTextType[i] = strBillRemindDaysDue;

        string strBillRemindTotalVat = "NOT_USED";
        i = Convert.ToInt16(TextTypes.BillRemindTotalVat);
        stringTextType[i] = strBillRemindTotalVat;

        strBillRemindInterest = "NOT_USED Förfallet belopp (exkl moms)";
        i = Convert.ToInt16(TextTypes.BillRemindTotalDueExcl);
        stringTextType[i] = strBillRemindInterest;

        strBillRemindDue = strCommon_DueAmount;
        i = Convert.ToInt16(TextTypes.BillRemindTotalDueIncl);
        stringTextType[i] = strBillRemindDue;

        string strBillRemindTotalDueVat = "NOT_USED Momstotal (Förfallet)";
        i = Convert.ToInt16(TextTypes.BillRemindTotalDueVat);
        stringTextType[i] = strBillRemindTotalDueVat;

        strBillRemindFeeExcl = strCommon_RemindFee + " (" + strCommon_ExclVat.ToLower() + ")";
        i = Convert.ToInt16(TextTypes.BillRemindTotalFeeExcl);
        stringTextType[i] = strBillRemindFeeExcl;

        string strBillRemindTotalFeeIncl = strCommon_RemindFee + " (" + strCommon_InclVat.ToLower() + ")";
        i = Convert.ToInt16(TextTypes.BillRemindTotalFeeIncl);
        stringTextType[i] = strBillRemindTotalFeeIncl;

        // Here the order of the pattern is reversed: the VAT-total word comes first and the
        // reminder fee is in parentheses.
        strBillRemindTotalFeeVat = strCommon_VatTotal + " (" + strCommon_RemindFee + ")";
        i = Convert.ToInt16(TextTypes.BillRemindTotalFeeVat);
        stringTextType[i] = strBillRemindTotalFeeVat;

        string strBillRemindRound = strCommon_RoundAmount + " (" + strStandard_BillRemind + ")";
        i = Convert.ToInt16(TextTypes.BillRemindRound);
        stringTextType[i] = strBillRemindRound;

        strBillRemindDaysDue = strCommon_DaysDue;
        i = Convert.ToInt16(TextTypes.BillRemindDaysDue);
        stringTextType[i] = strBillRemindDaysDue;

        strBillRemindInterest = strCommon_Interest;
        i = Convert.ToInt16(TextTypes.BillRemindInterest);
        stringTextType[i] = strBillRemindInterest;

        string strFinalDate = strCommon_EndDate + " (" + strStandard_OrderAgreement + ")";
        i = Convert.ToInt16(TextTypes.PostAgreementFinalEnd);
        stringTextType[i] = strFinalDate;

        string strGroup = strCommon_CustomerGroup;
        i = Convert.ToInt16(TextTypes.CustomerGroup);
        stringTextType[i] = strGroup;

        string strDate = strCommon_PrintDate;
        i = Convert.ToInt16(TextTypes.DateNow);
        stringTextType[i] = strDate;

        // Verification
        strVerificationNumber = strCommon_VerificationNumber;
        i = Convert.ToInt16(TextTypes.VerificationNumber);
        stringTextType[i] = strVerificationNumber;

        strVerificationText = strCommon_VerificationText;
        i = Convert.ToInt16(TextTypes.VerificationText);
        stringTextType[i] = strVerificationText;

        strVerificationDate = strCommon_VerificationDate;
        i = Convert.ToInt16(TextTypes.VerificationDate);
        stringTextType[i] = strVerificationDate;

        i = Convert.ToInt16(TextTypes.PostRow);
        stringTextType[i] = strCommon_Row;

        i = Convert.ToInt16(TextTypes.BillPaid);
        stringTextType[i] = strCommon_PaidAmount;

        i = Convert.ToInt16(TextTypes.BillCredited);
        stringTextType[i] = strCommon_CreditedAmount;

        // PostOurReference reuses strStandard_OurReference, the same string as
        // CustomerOurReference. Within the object-type list the two are set apart only by the
        // group header they sit under.
        i = Convert.ToInt16(TextTypes.PostOurReference);
        stringTextType[i] = strStandard_OurReference;

        i = Convert.ToInt16(TextTypes.PostCampaign);
        stringTextType[i] = strCommon_Campaign;

        i = Convert.ToInt16(TextTypes.PostSupplier);
        stringTextType[i] = strCommon_Supplier;

        i = Convert.ToInt16(TextTypes.PostOther);
        stringTextType[i] = strCommon_Other;

        string strDocTitle = strCommon_DocumentTitle;
        i = Convert.ToInt16(TextTypes.DocumentTitle);
        stringTextType[i] = strDocTitle;

        string strDocText = strCommon_DocumentText;
        i = Convert.ToInt16(TextTypes.DocumentText);
        stringTextType[i] = strDocText;

        // Campaign, interest and other reuse the plain language strings with no qualifier.
        // PostCampaign and CustomerCampaign, for example, show identical text and differ only by
        // their group in comboBoxSelectObjectType.
        i = Convert.ToInt16(TextTypes.CustomerCampaign);
        stringTextType[i] = strCommon_Campaign;

        i = Convert.ToInt16(TextTypes.CustomerInterest);
        stringTextType[i] = strCommon_Interest;

        i = Convert.ToInt16(TextTypes.CustomerOther);
        stringTextType[i] = strCommon_Other;

        strCustomerPaymentTerms = "NOT_USED Betalningsvillkor (dagar)";
        i = Convert.ToInt16(TextTypes.CustomerTermDays);
        stringTextType[i] = strCustomerPaymentTerms;

        i = Convert.ToInt16(TextTypes.CustomerWeb);
        stringTextType[i] = strCommon_Web;

        i = Convert.ToInt16(TextTypes.CustomerFax);
        stringTextType[i] = strCommon_Fax;

        i = Convert.ToInt16(TextTypes.Comment);
        stringTextType[i] = strCommon_Comment;

        string strTotalDiscountExcl = strCommon_TotalDiscount + " (" + strCommon_ExclVat.ToLower() + ")";
        i = Convert.ToInt16(TextTypes.BillTotalDiscountExcl);
        stringTextType[i] = strTotalDiscountExcl;

        string strTotalDiscountIncl = strCommon_TotalDiscount + " (" + strCommon_InclVat.ToLower() + ")";
        i = Convert.ToInt16(TextTypes.BillTotalDiscountIncl);
        stringTextType[i] = strTotalDiscountIncl;

        i = Convert.ToInt16(TextTypes.CustomerCountry);
        stringTextType[i] = strCommon_Country;

        i = Convert.ToInt16(TextTypes.CustomerBillCountry);
        stringTextType[i] = strCommon_BillCountry;

        i = Convert.ToInt16(TextTypes.CompanyCountry);
        stringTextType[i] = strCommon_Country + " (" + strCommon_Company + ")";

        i = Convert.ToInt16(TextTypes.CompanyEmail);
        stringTextType[i] = strCommon_Email + " (" + strCommon_Company + ")";

        i = Convert.ToInt16(TextTypes.CompanyWeb);
        stringTextType[i] = strCommon_Web + " (" + strCommon_Company + ")";

        i = Convert.ToInt16(TextTypes.CompanyPhone);
        stringTextType[i] = strCommon_Phone + " (" + strCommon_Company + ")";

        i = Convert.ToInt16(TextTypes.CompanyFax);
        stringTextType[i] = strCommon_Fax + " (" + strCommon_Company + ")";

        i = Convert.ToInt16(TextTypes.CompanyBankgiro);
        // Bankgiro and PlusGiro are fixed names of the Swedish giro payment services, so only the
        // company suffix in parentheses is localized.
        stringTextType[i] = "Bankgiro (" + strCommon_Company + ")";

        i = Convert.ToInt16(TextTypes.CompanyPlusGiro);
        stringTextType[i] = "PlusGiro (" + strCommon_Company + ")";

        i = Convert.ToInt16(TextTypes.CompanyAccount);
        stringTextType[i] = strCommon_BankAccount + " (" + strCommon_Company + ")";

        i = Convert.ToInt16(TextTypes.OfferDeliveryDate);
        stringTextType[i] = strCommon_DeliveryDate;

        i = Convert.ToInt16(TextTypes.OfferDeliveryMethod);
        stringTextType[i] = strCommon_DeliveryMethod;

        i = Convert.ToInt16(TextTypes.CustomerPhone);
        stringTextType[i] = strCommon_Phone;

        i = Convert.ToInt16(TextTypes.OfferDate);
        stringTextType[i] = strCommon_Date + " (" + strStandard_Offer + ")";

        i = Convert.ToInt16(TextTypes.CompanyVatNumber);
        stringTextType[i] = strCommon_VatNumber + " (" + strStandard_Company + ")";

        i = Convert.ToInt16(TextTypes.OfferNumber);
        stringTextType[i] = strCommon_Number + " (" + strStandard_Offer + ")";

        i = Convert.ToInt16(TextTypes.DocumentPaymentTerm);
        stringTextType[i] = strCommon_PaymentTerm;

        i = Convert.ToInt16(TextTypes.DocumentDeliveryTerm);
        stringTextType[i] = strCommon_DeliveryTerm;

        i = Convert.ToInt16(TextTypes.PostOrderNumber);
        stringTextType[i] = strCommon_OrderNumber;

        i = Convert.ToInt16(TextTypes.PostOrderDate);
        stringTextType[i] = strCommon_OrderDate;

        // The object-type list is built from literal array indices, not TextTypes names. Each
        // literal must equal the numeric value of the intended member. Every slot used must also
        // have been written above, because ComboBox.Items.Add throws ArgumentNullException for
        // null.
        comboBoxSelectObjectType.Items.Add(stringTextType[0]);
        comboBoxSelectObjectType.Items.Add(stringTextType[1]);
        // Group headers are uppercased language strings wrapped in three dashes, such as
        // ---COMPANY--- if the word is Company. They are ordinary items, so choosing one yields
        // the header text rather than a field label.
        comboBoxSelectObjectType.Items.Add("---" + strCommon_Document.ToUpper() + "---");
        // With headers and reordering in the list, a combo index is not a TextTypes value. Index
        // 3, right after the first header, holds stringTextType[47].
        comboBoxSelectObjectType.Items.Add(stringTextType[47]);
        comboBoxSelectObjectType.Items.Add(stringTextType[57]);
        comboBoxSelectObjectType.Items.Add(stringTextType[78]);
        comboBoxSelectObjectType.Items.Add("---" + strCommon_Company.ToUpper() + "---");
        // The loop bound is exclusive, so this adds slots 4 to 9, six entries.
        for (i = 4; i < 10; i++)
        {
            comboBoxSelectObjectType.Items.Add(stringTextType[i]);
        }
        comboBoxSelectObjectType.Items.Add(stringTextType[114]);
        // Slots 102 to 109, eight entries, continue the company group after slot 114.
        for (i = 102; i < 110; i++)
        {
            comboBoxSelectObjectType.Items.Add(stringTextType[i]);
        }
        comboBoxSelectObjectType.Items.Add("---" + strCommon_Customer.ToUpper() + "---");
        // The customer group takes slots 10 to 16, then slot 100, then 17 to 22 and slot 101, so
        // slots 100 and 101 land in the middle of the run.
        for (i = 10; i < 17; i++)
        {
            comboBoxSelectObjectType.Items.Add(stringTextType[i]);
        }
        comboBoxSelectObjectType.Items.Add(stringTextType[100]);
        for (i = 17; i < 23; i++)
        {
            comboBoxSelectObjectType.Items.Add(stringTextType[i]);
        }
        comboBoxSelectObjectType.Items.Add(stringTextType[101]);
        comboBoxSelectObjectType.Items.Add(stringTextType[23]);
        comboBoxSelectObjectType.Items.Add(stringTextType[24]);
        comboBoxSelectObjectType.Items.Add(stringTextType[77]);
        comboBoxSelectObjectType.Items.Add(stringTextType[112]);
        comboBoxSelectObjectType.Items.Add(stringTextType[96]);
        comboBoxSelectObjectType.Items.Add(stringTextType[95]);
        comboBoxSelectObjectType.Items.Add(stringTextType[91]);
        comboBoxSelectObjectType.Items.Add(stringTextType[92]);
        comboBoxSelectObjectType.Items.Add(stringTextType[93]);
        comboBoxSelectObjectType.Items.Add("---" + strStandard_Offer.ToUpper() + "---");
        comboBoxSelectObjectType.Items.Add(stringTextType[113]);
        comboBoxSelectObjectType.Items.Add(stringTextType[115]);
        comboBoxSelectObjectType.Items.Add(stringTextType[110]);
        comboBoxSelectObjectType.Items.Add(stringTextType[111]);
        comboBoxSelectObjectType.Items.Add("---" + strStandard_Document.ToUpper() + "/" + strStandard_Bill.ToUpper() + "---");
        // The document/bill group takes slots 25 to 29, then 42 to 45, then the single slots
        // listed below.
        for (i = 25; i < 30; i++)
        {
            comboBoxSelectObjectType.Items.Add(stringTextType[i]);
        }
        for (i = 42; i < 46; i++)
        {
            comboBoxSelectObjectType.Items.Add(stringTextType[i]);
        }
        comboBoxSelectObjectType.Items.Add(stringTextType[59]);
        comboBoxSelectObjectType.Items.Add(stringTextType[58]);
        comboBoxSelectObjectType.Items.Add(stringTextType[83]);
        comboBoxSelectObjectType.Items.Add(stringTextType[84]);
        comboBoxSelectObjectType.Items.Add(stringTextType[89]);
        comboBoxSelectObjectType.Items.Add(stringTextType[90]);
        comboBoxSelectObjectType.Items.Add(stringTextType[97]);
        comboBoxSelectObjectType.Items.Add(stringTextType[98]);
        comboBoxSelectObjectType.Items.Add(stringTextType[99]);
        comboBoxSelectObjectType.Items.Add(stringTextType[116]);
        comboBoxSelectObjectType.Items.Add(stringTextType[117]);
        comboBoxSelectObjectType.Items.Add("---" + strStandard_BillRemind.ToUpper() + "---");
        // The reminder group takes slots 61 to 63, 65, 68 and 70 to 75. Slots 64, 66, 67 and 69
        // are not added anywhere in this list, nor are 2, 3 and 94.
        for (i = 61; i < 64; i++)
        {
            comboBoxSelectObjectType.Items.Add(stringTextType[i]);
        }
        comboBoxSelectObjectType.Items.Add(stringTextType[65]);
        comboBoxSelectObjectType.Items.Add(stringTextType[68]);
        for (i = 70; i < 76; i++)
        {
            comboBoxSelectObjectType.Items.Add(stringTextType[i]);
        }
        comboBoxSelectObjectType.Items.Add("---" + strCommon_DocumentPost.ToUpper() + "---");
        // The post group opens with slots 82, 118 and 119, then runs 30 to 33, 56 and 34 to 40,
        // followed by the single slots and runs below.
        comboBoxSelectObjectType.Items.Add(stringTextType[82]);
        comboBoxSelectObjectType.Items.Add(stringTextType[118]);
        comboBoxSelectObjectType.Items.Add(stringTextType[119]);
        for (i = 30; i < 34; i++)
        {
            comboBoxSelectObjectType.Items.Add(stringTextType[i]);
        }
        comboBoxSelectObjectType.Items.Add(stringTextType[56]);
        for (i = 34; i < 41; i++)
        {
            comboBoxSelectObjectType.Items.Add(stringTextType[i]);
        }
        comboBoxSelectObjectType.Items.Add(stringTextType[54]);
        comboBoxSelectObjectType.Items.Add(stringTextType[55]);
        comboBoxSelectObjectType.Items.Add(stringTextType[41]);
        comboBoxSelectObjectType.Items.Add(stringTextType[46]);
        comboBoxSelectObjectType.Items.Add(stringTextType[60]);
        for (i = 48; i < 52; i++)
        {
            comboBoxSelectObjectType.Items.Add(stringTextType[i]);
        }
        comboBoxSelectObjectType.Items.Add(stringTextType[76]);
        comboBoxSelectObjectType.Items.Add(stringTextType[52]);
        comboBoxSelectObjectType.Items.Add(stringTextType[53]);
        for (i = 85; i < 89; i++)
        {
            comboBoxSelectObjectType.Items.Add(stringTextType[i]);
        }
        // The verification group comes last and adds slots 79 to 81.
        comboBoxSelectObjectType.Items.Add("---" + strCommon_Verification.ToUpper() + "---");
        for (i = 79; i < 82; i++)
        {
            comboBoxSelectObjectType.Items.Add(stringTextType[i]);
        }

        // Page-count choices 1 to 9 are stored as strings, and the box starts showing "1".
        comboBoxNumberPages.Items.Add("1");
        comboBoxNumberPages.Items.Add("2");
        comboBoxNumberPages.Items.Add("3");
        comboBoxNumberPages.Items.Add("4");
        comboBoxNumberPages.Items.Add("5");
        comboBoxNumberPages.Items.Add("6");
        comboBoxNumberPages.Items.Add("7");
        comboBoxNumberPages.Items.Add("8");
        comboBoxNumberPages.Items.Add("9");
        comboBoxNumberPages.Text = "1";

        // The selected and hovered objects start as fresh ObjectType instances rather than null,
        // so code that reads them before any selection has an object to read.
        SelectedObject = new ObjectType();
        HoveredObject = new ObjectType();

        // In comboBoxTextIndex, index 0 is empty and index 1 is strIndexAuto. The numbers 1 to 99
        // follow at indices 2 to 100, so number n sits at index n + 1; "5", for example, is index
        // 6.
        strIndexAuto = "Auto";
        comboBoxTextIndex.Items.Add("");
        comboBoxTextIndex.Items.Add(strIndexAuto);
        for (int i2 = 1; i2 < 100; i2++)
        {
            comboBoxTextIndex.Items.Add(i2.ToString());
        }

        // Priority choices 1 to 9 sit at indices 0 to 8, so the index equals the priority minus
        // one.
        for (int i2 = 1; i2 < 10; i2++)
        {
            comboBoxPriority.Items.Add(i2.ToString());
        }

        // All eight labels are cleared first, and every branch below then assigns all eight again.
        strAlignmentNear = "";
        strAlignmentCenter = "";
        strAlignmentFar = "";
        strLineAlignmentNear = "";
        strLineAlignmentCenter = "";
        strLineAlignmentFar = "";
        strDirectionHorisontal = "";
        strDirectionVertical = "";

        // selectedLanguage picks the label set. Any value other than "en", "no", "de" or "fi"
        // falls to the final branch.
        if (selectedLanguage == "en")
        {
            strAlignmentNear = "Left";
            strAlignmentCenter = "Centered";
            strAlignmentFar = "Right";
            strLineAlignmentNear = "Up";
            strLineAlignmentCenter = "Centered";
            strLineAlignmentFar = "Down";
            strDirectionHorisontal = "Horizontal";
            strDirectionVertical = "Vertical";
        }
        else if (selectedLanguage == "no")
        {
            strAlignmentNear = "Venstre";
            strAlignmentCenter = "Sentrert";
            strAlignmentFar = "Høyre";
            strLineAlignmentNear = "Opp";
            strLineAlignmentCenter = "Sentrert";
            strLineAlignmentFar = "Ned";
            strDirectionHorisontal = "Horisontal";
            strDirectionVertical = "Vertikal";
        }
        else if (selectedLanguage == "de")
        {
            strAlignmentNear = "Venstre";
            strAlignmentCenter = "Centreret";
            strAlignmentFar = "Højre";
            strLineAlignmentNear = "Op";
            strLineAlignmentCenter = "Centreret";
            strLineAlignmentFar = "Ned";
            strDirectionHorisontal = "Horisontal";
            strDirectionVertical = "Vertikal";
        }
        else if (selectedLanguage == "fi")
        {
            strAlignmentNear = "Vasen";
            strAlignmentCenter = "Keskitetty";
            strAlignmentFar = "Oikea";
            strLineAlignmentNear = "Ylös";
            strLineAlignmentCenter = "Keskitetty";
            strLineAlignmentFar = "Alas";
            strDirectionHorisontal = "Vaakasuora";
            strDirectionVertical = "Pystysuora";
        }
        else // "sv-SE"
        {
            strAlignmentNear = "Vänster";
            strAlignmentCenter = "Centrerad";
            strAlignmentFar = "Höger";
            strLineAlignmentNear = "Upp";
            strLineAlignmentCenter = "Centrerad";
            strLineAlignmentFar = "Ner";
            strDirectionHorisontal = "Horisontell";
            strDirectionVertical = "Vertikal";
        }

        // Items are added in Near, Center, Far order, matching System.Drawing.StringAlignment's
        // Near 0, Center 1, Far 2. Direction is added as horizontal then vertical.
        comboBoxTextAlignment.Items.Add(strAlignmentNear);
        comboBoxTextAlignment.Items.Add(strAlignmentCenter);
        comboBoxTextAlignment.Items.Add(strAlignmentFar);
        comboBoxTextLineAlignment.Items.Add(strLineAlignmentNear);
        comboBoxTextLineAlignment.Items.Add(strLineAlignmentCenter);
        comboBoxTextLineAlignment.Items.Add(strLineAlignmentFar);
        comboBoxTextDirection.Items.Add(strDirectionHorisontal);
        comboBoxTextDirection.Items.Add(strDirectionVertical);

        // Declare/Reset some properties for Print Form
        Size sizeAutoScrollMargin = new Size(intTemplateX, intTemplateY);
        // The scroll margin, the minimum scroll size and the maximum size all use intTemplateX by
        // intTemplateY. With AutoScroll on, the panel shows scroll bars whenever its client area
        // is smaller than AutoScrollMinSize, and MaximumSize stops it from growing past the
        // template.
        panelGraphics.AutoScrollMargin = sizeAutoScrollMargin;

        Size sizeAutoScrollMinSize = new Size(intTemplateX, intTemplateY);
        panelGraphics.AutoScrollMinSize = sizeAutoScrollMinSize;

        // Size(Point) takes X as width and Y as height, so this equals new Size(intTemplateX,
        // intTemplateY).
        Size sizeMaximumSize = new Size(new Point(intTemplateX, intTemplateY));
        panelGraphics.MaximumSize = sizeMaximumSize;

        // Both undo menu items start disabled, before the undo buffers below are created.
        toolStripMenuItemUndoDelete.Enabled = false;
        toolStripMenuItemUndo.Enabled = false;
        // The drag start point and offset both start at the origin.
        ptStart = new Point(0, 0);
        ptDifference = new Point(0, 0);

        DrawingMode = DrawingModes.None;
        // Ten print-object slots and ten undo slots are allocated, each filled with a new
        // PrintObject, so no slot from 0 to 9 is null when later code indexes it.
        printObject = new PrintObject[10];
        for (int i2 = 0; i2 < 10; i2++)
        {
            printObject[i2] = new PrintObject();
        }

        undoObject = new PrintObject[10];
        for (int i2 = 0; i2 < 10; i2++)
        {
            undoObject[i2] = new PrintObject();
        }

        // undoArrayNumber has one short per undo slot and is sized from undoObject.Length, so both
        // arrays stay the same length if the slot count changes. Each entry starts at 0.
        undoArrayNumber = new short[undoObject.Length];
        for (int i2 = 0; i2 < undoArrayNumber.Length; i2++)
        {
            undoArrayNumber[i2] = 0;
        }
        // backupObject and copyObject are separate instances. intUndo starts at 0 and boolBackup
        // at true.
        backupObject = new PrintObject();
        copyObject = new PrintObject();
        intUndo = 0;
        boolBackup = true;

        // LoadPrintForm runs only once all lists, pens and object buffers exist. ResizePrintForm
        // follows, then CheckFormValues on this form, then ValidateCurrentFileName with the file
        // name set earlier.
        LoadPrintForm();
        ResizePrintForm();

        CheckFormValues(this);

        ValidateCurrentFileName();

        // Move textBoxFocus out of sight
        textBoxFocus.Location = new Point(5000, 200);
        // At X 5000 the 2×2 box sits outside the visible area but stays Visible. WinForms gives no
        // focus to hidden controls, so moving the box instead of hiding it keeps it able to take
        // focus.
        textBoxFocus.Size = new Size(new Point(2, 2));
    }
}
