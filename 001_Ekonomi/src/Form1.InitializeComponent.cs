namespace Ekonomi
{
    partial class Form1
    {
        /// <summary>
        /// Creates the main window's controls: every control field Form1's pieces declare and use, in the
        /// tab pages, group boxes, split panels and menus their names and ResizeForm place them in, with the
        /// handlers the pieces hold wired to their events. ResizeForm sets most sizes and positions later.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.comboBoxOrderServiceYourReference = new System.Windows.Forms.ComboBox();
            this.checkBoxOrderServiceTerminated = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderServiceBilled = new System.Windows.Forms.CheckBox();
            this.textBoxOrderServiceUnit = new System.Windows.Forms.TextBox();
            this.comboBoxOrderServiceOurReference = new System.Windows.Forms.ComboBox();
            this.textBoxOrderServiceOther = new System.Windows.Forms.TextBox();
            this.textBoxOrderServiceDescription = new System.Windows.Forms.TextBox();
            this.textBoxOrderServiceCurrency = new System.Windows.Forms.TextBox();
            this.labelOrderServiceCurrency = new System.Windows.Forms.Label();
            this.textBoxOrderServiceVat = new System.Windows.Forms.TextBox();
            this.labelOrderServiceVat = new System.Windows.Forms.Label();
            this.checkBoxOrderServiceSearchProduct = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderServiceSearchCustomer = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderServiceSearchDate = new System.Windows.Forms.CheckBox();
            this.textBoxOrderServiceReference = new System.Windows.Forms.TextBox();
            this.comboBoxOrderServiceSupplier = new System.Windows.Forms.ComboBox();
            this.comboBoxOrderServiceCampaign = new System.Windows.Forms.ComboBox();
            this.textBoxTemp = new System.Windows.Forms.TextBox();
            this.buttonOrderServiceBill = new System.Windows.Forms.Button();
            this.buttonOrderServiceNote = new System.Windows.Forms.Button();
            this.webBrowserMain = new System.Windows.Forms.WebBrowser();
            this.buttonOrderServiceOffer = new System.Windows.Forms.Button();
            this.backgroundWorkerDownloadPages = new System.ComponentModel.BackgroundWorker();
            this.comboBoxOrderServiceCustomerName = new System.Windows.Forms.ComboBox();
            this.comboBoxOrderServiceOrganisationNumber = new System.Windows.Forms.ComboBox();
            this.comboBoxOrderServiceCustomerNumber = new System.Windows.Forms.ComboBox();
            this.comboBoxOrderServiceName = new System.Windows.Forms.ComboBox();
            this.comboBoxOrderServiceNumber = new System.Windows.Forms.ComboBox();
            this.comboBoxOrderServiceAmount = new System.Windows.Forms.ComboBox();
            this.textBoxOrderServicePrice = new System.Windows.Forms.TextBox();
            this.labelOrderServiceOrderDate = new System.Windows.Forms.Label();
            this.comboBoxOrderServiceDiscount = new System.Windows.Forms.ComboBox();
            this.dateTimePickerOrderServiceOrderDate = new System.Windows.Forms.DateTimePicker();
            this.textBoxOrderServiceOrderNumber = new System.Windows.Forms.TextBox();
            this.buttonOrderServiceDelete = new System.Windows.Forms.Button();
            this.buttonOrderServiceChange = new System.Windows.Forms.Button();
            this.buttonOrderServiceAdd = new System.Windows.Forms.Button();
            this.dateTimePickerOrderServiceDateTo = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerOrderServiceDateFrom = new System.Windows.Forms.DateTimePicker();
            this.listViewOrderService = new System.Windows.Forms.ListView();
            this.dateTimePickerOrderServiceBillDate = new System.Windows.Forms.DateTimePicker();
            this.labelOrderServiceBillDate = new System.Windows.Forms.Label();
            this.ToolStripMenuItemCompany = new System.Windows.Forms.ToolStripMenuItem();
            this.comboBoxCustomerCompany = new System.Windows.Forms.ComboBox();
            this.labelCustomerCompany = new System.Windows.Forms.Label();
            this.toolStripMenuItemSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFileSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLogin = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLogout = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripStatusLabelUser = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelUserName = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.avslutaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBoxCustomerList = new System.Windows.Forms.GroupBox();
            this.groupBoxCustomerSearch = new System.Windows.Forms.GroupBox();
            this.labelCustomerSearchModifiedTo = new System.Windows.Forms.Label();
            this.dateTimePickerCustomerSearchModifiedTo = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerCustomerSearchModifiedFrom = new System.Windows.Forms.DateTimePicker();
            this.labelCustomerSearchCreatedTo = new System.Windows.Forms.Label();
            this.dateTimePickerCustomerSearchCreatedTo = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerCustomerSearchCreatedFrom = new System.Windows.Forms.DateTimePicker();
            this.textBoxCustomerSearchNumberFrom = new System.Windows.Forms.TextBox();
            this.checkBoxCustomerSearchNumber = new System.Windows.Forms.CheckBox();
            this.checkBoxCustomerSearchModified = new System.Windows.Forms.CheckBox();
            this.checkBoxCustomerSearchCreated = new System.Windows.Forms.CheckBox();
            this.labelCustomerSearchNumber = new System.Windows.Forms.Label();
            this.textBoxCustomerSearchNumberTo = new System.Windows.Forms.TextBox();
            this.buttonCustomerListSearch = new System.Windows.Forms.Button();
            this.comboBoxCustomerSearchNameTo = new System.Windows.Forms.ComboBox();
            this.labelCustomerSearchName = new System.Windows.Forms.Label();
            this.comboBoxCustomerSearchNameFrom = new System.Windows.Forms.ComboBox();
            this.checkBoxCustomerSearchName = new System.Windows.Forms.CheckBox();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.comboBoxTemplateAgreementBillIntervall = new System.Windows.Forms.ComboBox();
            this.checkBoxTemplateAgreementUpdatePrice = new System.Windows.Forms.CheckBox();
            this.abelTemplateAgreementBillIntervall = new System.Windows.Forms.Label();
            this.checkBoxTemplateAgreementRenew = new System.Windows.Forms.CheckBox();
            this.textBoxTemplateServiceDescription = new System.Windows.Forms.TextBox();
            this.labelTemplateServiceDescription = new System.Windows.Forms.Label();
            this.textBoxTemplateAgreementDescription = new System.Windows.Forms.TextBox();
            this.labelTemplateAgreementDescription = new System.Windows.Forms.Label();
            this.columnHeaderTemplateAgreement1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTemplateAgreement2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTemplateAgreement3 = new System.Windows.Forms.ColumnHeader();
            this.buttonOrderAgreementClear = new System.Windows.Forms.Button();
            this.buttonOrderAgreementDelete = new System.Windows.Forms.Button();
            this.buttonOrderAgreementSaveChange = new System.Windows.Forms.Button();
            this.buttonOrderAgreementAdd = new System.Windows.Forms.Button();
            this.label19 = new System.Windows.Forms.Label();
            this.dateTimePickerOrderAgreementDateTo = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerOrderAgreementDateFrom = new System.Windows.Forms.DateTimePicker();
            this.listViewOrderAgreement = new System.Windows.Forms.ListView();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.groupBoxOrderAgreementOrder = new System.Windows.Forms.GroupBox();
            this.dateTimePickerOrderAgreementStartDate = new System.Windows.Forms.DateTimePicker();
            this.labelOrderAgreementStartDate = new System.Windows.Forms.Label();
            this.textBoxOrderAgreementOrderNumber = new System.Windows.Forms.TextBox();
            this.dateTimePickerOrderAgreementOrderDate = new System.Windows.Forms.DateTimePicker();
            this.labelOrderAgreementOrderNumber = new System.Windows.Forms.Label();
            this.labelOrderAgreementOrderDate = new System.Windows.Forms.Label();
            this.groupBoxOrderAgreement = new System.Windows.Forms.GroupBox();
            this.comboBoxOrderAgreementOurReference = new System.Windows.Forms.ComboBox();
            this.labelOrderAgreementOurReference = new System.Windows.Forms.Label();
            this.labelOrderAgreementBillIntervall = new System.Windows.Forms.Label();
            this.labelOrderAgreementLength = new System.Windows.Forms.Label();
            this.labelOrderAgreementVat = new System.Windows.Forms.Label();
            this.labelOrderAgreementCurrency = new System.Windows.Forms.Label();
            this.textBoxOrderAgreementOther = new System.Windows.Forms.TextBox();
            this.labelOrderAgreementOther = new System.Windows.Forms.Label();
            this.textBoxOrderAgreementDescription = new System.Windows.Forms.TextBox();
            this.labelOrderAgreementDescription = new System.Windows.Forms.Label();
            this.checkBoxOrderAgreementRenew = new System.Windows.Forms.CheckBox();
            this.comboBoxOrderAgreementBillIntervall = new System.Windows.Forms.ComboBox();
            this.checkBoxOrderAgreementUpdatePrice = new System.Windows.Forms.CheckBox();
            this.comboBoxOrderAgreementLength = new System.Windows.Forms.ComboBox();
            this.textBoxOrderAgreementTotalPrice = new System.Windows.Forms.TextBox();
            this.labelOrderAgreementTotalPrice = new System.Windows.Forms.Label();
            this.comboBoxOrderAgreementDiscount = new System.Windows.Forms.ComboBox();
            this.labelOrderAgreementDiscount = new System.Windows.Forms.Label();
            this.textBoxOrderAgreementPrice = new System.Windows.Forms.TextBox();
            this.labelPrice = new System.Windows.Forms.Label();
            this.comboBoxOrderAgreementAmount = new System.Windows.Forms.ComboBox();
            this.labelOrderAgreementAmount = new System.Windows.Forms.Label();
            this.comboBoxOrderAgreementName = new System.Windows.Forms.ComboBox();
            this.labelOrderAgreementName = new System.Windows.Forms.Label();
            this.comboBoxOrderAgreementNumber = new System.Windows.Forms.ComboBox();
            this.labelOrderAgreementNumber = new System.Windows.Forms.Label();
            this.groupBoxOrderAgreementCustomer = new System.Windows.Forms.GroupBox();
            this.comboBoxOrderAgreementYourReference = new System.Windows.Forms.ComboBox();
            this.labelOrderAgreementYourReference = new System.Windows.Forms.Label();
            this.labelOrderAgreementCustomerNumber = new System.Windows.Forms.Label();
            this.labelOrderAgreementCustomerName = new System.Windows.Forms.Label();
            this.comboBoxOrderAgreementCustomerNumber = new System.Windows.Forms.ComboBox();
            this.labelOrderAgreementOrganisationNumber = new System.Windows.Forms.Label();
            this.comboBoxOrderAgreementOrganisationNumber = new System.Windows.Forms.ComboBox();
            this.comboBoxOrderAgreementCustomerName = new System.Windows.Forms.ComboBox();
            this.dateTimePickerOrderAgreementCanceledDate = new System.Windows.Forms.DateTimePicker();
            this.checkBoxOrderAgreementTerminated = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderAgreementCanceled = new System.Windows.Forms.CheckBox();
            this.comboBoxTemplateAgreementCancelTime = new System.Windows.Forms.ComboBox();
            this.labelTemplateAgreementCancelTime = new System.Windows.Forms.Label();
            this.labelOrderAgreementEndDate = new System.Windows.Forms.Label();
            this.labelOrderAgreementCancelTime = new System.Windows.Forms.Label();
            this.comboBoxOrderAgreementCancelTime = new System.Windows.Forms.ComboBox();
            this.tabPageMainBill = new System.Windows.Forms.TabPage();
            this.tabControlBill = new System.Windows.Forms.TabControl();
            this.tabPageBill = new System.Windows.Forms.TabPage();
            this.buttonBill = new System.Windows.Forms.Button();
            this.listViewAgreementPost = new System.Windows.Forms.ListView();
            this.columnHeaderAgreementNumber = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTemplateName = new System.Windows.Forms.ColumnHeader();
            this.columnHeader26 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader27 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader28 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader29 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader30 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader31 = new System.Windows.Forms.ColumnHeader();
            this.listViewBill = new System.Windows.Forms.ListView();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
            this.tabPageCreditBill = new System.Windows.Forms.TabPage();
            this.labelBillCustomerOCR = new System.Windows.Forms.Label();
            this.labelBillCustomerBillNumber = new System.Windows.Forms.Label();
            this.labelBillCustomerNumber = new System.Windows.Forms.Label();
            this.labelBillCustomerName = new System.Windows.Forms.Label();
            this.checkBoxBillBilled = new System.Windows.Forms.CheckBox();
            this.textBoxBillCustomerNumber = new System.Windows.Forms.TextBox();
            this.textBoxBillCustomerOCR = new System.Windows.Forms.TextBox();
            this.textBoxBillCustomerBillNumber = new System.Windows.Forms.TextBox();
            this.textBoxBillCustomerName = new System.Windows.Forms.TextBox();
            this.dateTimePickerBillDateTo = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerBillDateFrom = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerBillDate = new System.Windows.Forms.DateTimePicker();
            this.tabControlCustomerExpanded = new System.Windows.Forms.TabControl();
            this.tabPageCustomerYourReference = new System.Windows.Forms.TabPage();
            this.comboBoxYourReferenceTitle = new System.Windows.Forms.ComboBox();
            this.labelYourReferenceTitle = new System.Windows.Forms.Label();
            this.buttonYourReferenceDelete = new System.Windows.Forms.Button();
            this.buttonYourReferenceClear = new System.Windows.Forms.Button();
            this.buttonYourReferenceSaveChanges = new System.Windows.Forms.Button();
            this.buttonYourReferenceSaveNew = new System.Windows.Forms.Button();
            this.labelYourReferencePhone = new System.Windows.Forms.Label();
            this.textBoxYourReferencePhone = new System.Windows.Forms.TextBox();
            this.labelYourReferenceEmail = new System.Windows.Forms.Label();
            this.textBoxYourReferenceEmail = new System.Windows.Forms.TextBox();
            this.labelYourReferenceOther = new System.Windows.Forms.Label();
            this.textBoxYourReferenceOther = new System.Windows.Forms.TextBox();
            this.labelYourReferenceName = new System.Windows.Forms.Label();
            this.listViewYourReference = new System.Windows.Forms.ListView();
            this.columnHeaderYourReferenceName = new System.Windows.Forms.ColumnHeader();
            this.textBoxYourReferenceName = new System.Windows.Forms.TextBox();
            this.tabPageTicket = new System.Windows.Forms.TabPage();
            this.buttonTicketDelete = new System.Windows.Forms.Button();
            this.buttonTicketClear = new System.Windows.Forms.Button();
            this.buttonTicketSaveChanges = new System.Windows.Forms.Button();
            this.buttonTicketSaveNew = new System.Windows.Forms.Button();
            this.comboBoxTicketTitle = new System.Windows.Forms.ComboBox();
            this.labelTicketTitle = new System.Windows.Forms.Label();
            this.labelTicketYourReference = new System.Windows.Forms.Label();
            this.labelTicketNumber = new System.Windows.Forms.Label();
            this.listViewTicket = new System.Windows.Forms.ListView();
            this.columnHeaderTicketNumber = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTicketDate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTicketTitle = new System.Windows.Forms.ColumnHeader();
            this.textBoxTicketNumber = new System.Windows.Forms.TextBox();
            this.dateTimePickerTicketDate = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerTicketFinalised = new System.Windows.Forms.DateTimePicker();
            this.checkBoxTicketFinalised = new System.Windows.Forms.CheckBox();
            this.labelTicketDate = new System.Windows.Forms.Label();
            this.groupBoxCustomerBill = new System.Windows.Forms.GroupBox();
            this.comboBoxCustomerBillCountry = new System.Windows.Forms.ComboBox();
            this.textBoxCustomerBillZipCode = new System.Windows.Forms.TextBox();
            this.textBoxCustomerBillAddress2 = new System.Windows.Forms.TextBox();
            this.textBoxCustomerBillAddress1 = new System.Windows.Forms.TextBox();
            this.labelCustomerBillCountry = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.comboBoxCustomerYourReference = new System.Windows.Forms.ComboBox();
            this.labelCustomerYourReference = new System.Windows.Forms.Label();
            this.checkBoxCustomerNoVat = new System.Windows.Forms.CheckBox();
            this.checkBoxCustomerBillSameAddress = new System.Windows.Forms.CheckBox();
            this.labelTemplateServiceVatPercent = new System.Windows.Forms.Label();
            this.textBoxTemplateServiceVat = new System.Windows.Forms.TextBox();
            this.textBoxTemplateAgreementVat = new System.Windows.Forms.TextBox();
            this.labelTemplateAgreementVatPercent = new System.Windows.Forms.Label();
            this.labelOrderServiceYourReference = new System.Windows.Forms.Label();
            this.textBoxOrderAgreementVat = new System.Windows.Forms.TextBox();
            this.textBoxOrderAgreementCurrency = new System.Windows.Forms.TextBox();
            this.textBoxOrderAgreementUnit = new System.Windows.Forms.TextBox();
            this.groupBoxOrderAgreementBill = new System.Windows.Forms.GroupBox();
            this.labelOrderAgreementBillPeriod = new System.Windows.Forms.Label();
            this.groupBoxOrderAgreementSearch = new System.Windows.Forms.GroupBox();
            this.labelOrderAgreementPeriodEnd = new System.Windows.Forms.Label();
            this.textBoxOrderAgreementBillEnd = new System.Windows.Forms.TextBox();
            this.textBoxOrderAgreementBillStart = new System.Windows.Forms.TextBox();
            this.textBoxOrderAgreementEnd = new System.Windows.Forms.TextBox();
            this.textBoxOrderAgreementStart = new System.Windows.Forms.TextBox();
            this.labelOrderAgreementPeriod = new System.Windows.Forms.Label();
            this.groupBoxOrderServiceBillMonitor = new System.Windows.Forms.GroupBox();
            this.labelOrderServiceOurReference = new System.Windows.Forms.Label();
            this.labelOrderServiceOther = new System.Windows.Forms.Label();
            this.labeOrderServiceDescription = new System.Windows.Forms.Label();
            this.labelOrderAgreementPerPeriod = new System.Windows.Forms.Label();
            this.labelOrderAgreementPerMonth = new System.Windows.Forms.Label();
            this.textBoxOrderAgreementPeriodTotalPrice = new System.Windows.Forms.TextBox();
            this.textBoxOrderAgreementPeriodPrice = new System.Windows.Forms.TextBox();
            this.dateTimePickerCustomerBillDate = new System.Windows.Forms.DateTimePicker();
            this.labelCustomerBillDate = new System.Windows.Forms.Label();
            this.labelCustomerBillIntervall = new System.Windows.Forms.Label();
            this.comboBoxCustomerBillIntervall = new System.Windows.Forms.ComboBox();
            this.checkBoxCustomerBillScheme = new System.Windows.Forms.CheckBox();
            this.labelBillSearchDate = new System.Windows.Forms.Label();
            this.groupBoxBill = new System.Windows.Forms.GroupBox();
            this.buttonBillLoadCustomer = new System.Windows.Forms.Button();
            this.buttonCustomerService = new System.Windows.Forms.Button();
            this.buttonCustomerBill = new System.Windows.Forms.Button();
            this.checkBoxBillSearchFinalised = new System.Windows.Forms.CheckBox();
            this.checkBoxBillSearchDate = new System.Windows.Forms.CheckBox();
            this.groupBoxBillSearch = new System.Windows.Forms.GroupBox();
            this.buttonBillSearch = new System.Windows.Forms.Button();
            this.checkBoxBillSearchNotFinalised = new System.Windows.Forms.CheckBox();
            this.buttonBillClear = new System.Windows.Forms.Button();
            this.buttonBillSaveChanges = new System.Windows.Forms.Button();
            this.textBoxBillTotalPrice = new System.Windows.Forms.TextBox();
            this.labelBoxBillTotalPriceExcl = new System.Windows.Forms.Label();
            this.buttonOrderAgreementSearch = new System.Windows.Forms.Button();
            this.dateTimePickerBillPayDate = new System.Windows.Forms.DateTimePicker();
            this.checkBoxBillPaid = new System.Windows.Forms.CheckBox();
            this.labelBillDueDate = new System.Windows.Forms.Label();
            this.textBoxBillAmountRemain = new System.Windows.Forms.TextBox();
            this.labelBillAmountRemain = new System.Windows.Forms.Label();
            this.textBoxBillAmountPaid = new System.Windows.Forms.TextBox();
            this.labelBillAmountPaid = new System.Windows.Forms.Label();
            this.labelBillTotalPriceIncl = new System.Windows.Forms.Label();
            this.checkBoxBillTerminated = new System.Windows.Forms.CheckBox();
            this.tabPagePayment = new System.Windows.Forms.TabPage();
            this.listViewPayment = new System.Windows.Forms.ListView();
            this.columnHeader24 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader25 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader32 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader40 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader41 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader42 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader43 = new System.Windows.Forms.ColumnHeader();
            this.buttonPaymentClear = new System.Windows.Forms.Button();
            this.buttonPaymentDelete = new System.Windows.Forms.Button();
            this.buttonPaymentSaveChanges = new System.Windows.Forms.Button();
            this.buttonPaymentSaveNew = new System.Windows.Forms.Button();
            this.listViewPaymentBill = new System.Windows.Forms.ListView();
            this.columnHeader44 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader45 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader46 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader47 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader48 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader49 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader50 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader51 = new System.Windows.Forms.ColumnHeader();
            this.groupBoxPaymentInfo = new System.Windows.Forms.GroupBox();
            this.checkBoxPaymentFinalised = new System.Windows.Forms.CheckBox();
            this.labelPaymentDate = new System.Windows.Forms.Label();
            this.textBoxPaymentOcr = new System.Windows.Forms.TextBox();
            this.labelPaymentOcr = new System.Windows.Forms.Label();
            this.textBoxPaymentAmount = new System.Windows.Forms.TextBox();
            this.labelPaymentBillNumber = new System.Windows.Forms.Label();
            this.textBoxPaymentBillNumber = new System.Windows.Forms.TextBox();
            this.buttonPaymentSuggest = new System.Windows.Forms.Button();
            this.dateTimePickerPaymentDate = new System.Windows.Forms.DateTimePicker();
            this.labelPaymentAmount = new System.Windows.Forms.Label();
            this.labelPaymentReference = new System.Windows.Forms.Label();
            this.textBoxPaymentReference = new System.Windows.Forms.TextBox();
            this.textBoxBillTotalPriceIncl = new System.Windows.Forms.TextBox();
            this.checkBoxPaymentSearchDate = new System.Windows.Forms.CheckBox();
            this.buttonPaymentSearch = new System.Windows.Forms.Button();
            this.dateTimePickerPaymentDateFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxPaymentSearchFinalised = new System.Windows.Forms.CheckBox();
            this.labelPaymentSearchDate = new System.Windows.Forms.Label();
            this.checkBoxPaymentSearchNotFinalised = new System.Windows.Forms.CheckBox();
            this.dateTimePickerPaymentDateTo = new System.Windows.Forms.DateTimePicker();
            this.labelPaymentToAccount = new System.Windows.Forms.Label();
            this.textBoxPaymentToAccount = new System.Windows.Forms.TextBox();
            this.textBoxPaymentFromAccount = new System.Windows.Forms.TextBox();
            this.labelPaymentFromAccount = new System.Windows.Forms.Label();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.labelBillVat = new System.Windows.Forms.Label();
            this.textBoxBillVat = new System.Windows.Forms.TextBox();
            this.buttonPaymentVerify = new System.Windows.Forms.Button();
            this.columnHeaderTemplateAgreement5 = new System.Windows.Forms.ColumnHeader();
            this.buttonBillPayments = new System.Windows.Forms.Button();
            this.buttonBillPrint = new System.Windows.Forms.Button();
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.labelCustomerOurReference = new System.Windows.Forms.Label();
            this.comboBoxCustomerOurReference = new System.Windows.Forms.ComboBox();
            this.groupBoxTemplateServiceSearch = new System.Windows.Forms.GroupBox();
            this.groupBoxPaymentSerach = new System.Windows.Forms.GroupBox();
            this.checkBoxOrderAgreementSearchProduct = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderAgreementSearchCustomer = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderAgreementSearchDate = new System.Windows.Forms.CheckBox();
            this.checkBoxBillSearchNotPaid = new System.Windows.Forms.CheckBox();
            this.checkBoxBillSearchPaid = new System.Windows.Forms.CheckBox();
            this.checkBoxBillSearchDue = new System.Windows.Forms.CheckBox();
            this.tabPageMainTicket = new System.Windows.Forms.TabPage();
            this.groupBoxMainTicket = new System.Windows.Forms.GroupBox();
            this.groupBoxTicketNote = new System.Windows.Forms.GroupBox();
            this.labelTicketNoteText = new System.Windows.Forms.Label();
            this.textBoxTicketNoteText = new System.Windows.Forms.TextBox();
            this.labelTicketNoteTitle = new System.Windows.Forms.Label();
            this.labelTicketNoteDate = new System.Windows.Forms.Label();
            this.dateTimePickerTicketNoteDate = new System.Windows.Forms.DateTimePicker();
            this.comboBoxTicketNoteTitle = new System.Windows.Forms.ComboBox();
            this.buttonTicketNoteDelete = new System.Windows.Forms.Button();
            this.buttonTicketNoteClear = new System.Windows.Forms.Button();
            this.buttonTicketNoteSaveChanges = new System.Windows.Forms.Button();
            this.buttonTicketNoteSaveNew = new System.Windows.Forms.Button();
            this.listViewTicketNote = new System.Windows.Forms.ListView();
            this.columnHeaderTicketNoteDate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTicketNoteTitle = new System.Windows.Forms.ColumnHeader();
            this.labelMainTicketTitle = new System.Windows.Forms.Label();
            this.labelMainTicketNumber = new System.Windows.Forms.Label();
            this.buttonMainTicketDelete = new System.Windows.Forms.Button();
            this.labelMainTicketYourReference = new System.Windows.Forms.Label();
            this.buttonMainTicketClear = new System.Windows.Forms.Button();
            this.comboBoxMainTicketYourReference = new System.Windows.Forms.ComboBox();
            this.labelMainTicketDate = new System.Windows.Forms.Label();
            this.buttonMainTicketSaveNew = new System.Windows.Forms.Button();
            this.dateTimePickerMainTicketDate = new System.Windows.Forms.DateTimePicker();
            this.comboBoxMainTicketTitle = new System.Windows.Forms.ComboBox();
            this.labelTicketCustomerNumber = new System.Windows.Forms.Label();
            this.labelTicketCustomerName = new System.Windows.Forms.Label();
            this.textBoxMainTicketNumber = new System.Windows.Forms.TextBox();
            this.comboBoxTicketCustomerNumber = new System.Windows.Forms.ComboBox();
            this.labelTicketOrganisationNumber = new System.Windows.Forms.Label();
            this.comboBoxTicketOrganisationNumber = new System.Windows.Forms.ComboBox();
            this.comboBoxTicketCustomerName = new System.Windows.Forms.ComboBox();
            this.groupBoxTicketSearch = new System.Windows.Forms.GroupBox();
            this.buttonTicketSearch = new System.Windows.Forms.Button();
            this.labelTicketSearchDate = new System.Windows.Forms.Label();
            this.dateTimePickerTicketSearchTo = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerTicketSearchFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxTicketSearchDate = new System.Windows.Forms.CheckBox();
            this.listViewMainTicket = new System.Windows.Forms.ListView();
            this.columnHeaderMainTicketDate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderMainTicketNumber = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderMainTicketCustomer = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderMainTicketTitle = new System.Windows.Forms.ColumnHeader();
            this.comboBoxTicketYourReference = new System.Windows.Forms.ComboBox();
            this.dateTimePickerMainTicketFinalised = new System.Windows.Forms.DateTimePicker();
            this.checkBoxMainTicketFinalised = new System.Windows.Forms.CheckBox();
            this.columnHeaderMainTicketFinalised = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderNoteNumber = new System.Windows.Forms.ColumnHeader();
            this.textBoxTicketNoteNumber = new System.Windows.Forms.TextBox();
            this.labelNoteNumber = new System.Windows.Forms.Label();
            this.buttonOrderAgreementBills = new System.Windows.Forms.Button();
            this.buttonBillDelete = new System.Windows.Forms.Button();
            this.tabPageTemplateFee = new System.Windows.Forms.TabPage();
            this.listViewTemplateFee = new System.Windows.Forms.ListView();
            this.columnHeader58 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader59 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader61 = new System.Windows.Forms.ColumnHeader();
            this.textBoxTemplateFeePrice = new System.Windows.Forms.TextBox();
            this.labelTemplateFeePrice = new System.Windows.Forms.Label();
            this.comboBoxTemplateFeeCurrency = new System.Windows.Forms.ComboBox();
            this.labelTemplateFeeCurrency = new System.Windows.Forms.Label();
            this.textBoxTemplateFeeDescription = new System.Windows.Forms.TextBox();
            this.labelTemplateFeeDescription = new System.Windows.Forms.Label();
            this.labelTemplateFeeName = new System.Windows.Forms.Label();
            this.textBoxTemplateFeeName = new System.Windows.Forms.TextBox();
            this.textBoxTemplateFeeNumber = new System.Windows.Forms.TextBox();
            this.labelTemplateFeeNumber = new System.Windows.Forms.Label();
            this.listViewCreditBill = new System.Windows.Forms.ListView();
            this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader53 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader54 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader55 = new System.Windows.Forms.ColumnHeader();
            this.buttonTemplateFeeClear = new System.Windows.Forms.Button();
            this.buttonTemplateFeeDelete = new System.Windows.Forms.Button();
            this.buttonTemplateFeeSaveChanges = new System.Windows.Forms.Button();
            this.buttonTemplateFeeSaveNew = new System.Windows.Forms.Button();
            this.tabPageOrderFee = new System.Windows.Forms.TabPage();
            this.groupBoxOrderFeeSearch = new System.Windows.Forms.GroupBox();
            this.checkBoxOrderFeeSearchFee = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderFeeSearchCustomer = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderFeeSearchDate = new System.Windows.Forms.CheckBox();
            this.dateTimePickerOrderFeeDateFrom = new System.Windows.Forms.DateTimePicker();
            this.buttonOrderFeeSearch = new System.Windows.Forms.Button();
            this.labelOrderFeeDateTo = new System.Windows.Forms.Label();
            this.dateTimePickerOrderFeeDateTo = new System.Windows.Forms.DateTimePicker();
            this.groupBoxOrderFeeFollowUp = new System.Windows.Forms.GroupBox();
            this.dateTimePickerOrderFeeBillDate = new System.Windows.Forms.DateTimePicker();
            this.labelOrderFeeBillDate = new System.Windows.Forms.Label();
            this.checkBoxOrderFeeTerminated = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderFeeBilled = new System.Windows.Forms.CheckBox();
            this.listViewOrderFee = new System.Windows.Forms.ListView();
            this.columnHeader60 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader63 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader64 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader65 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader66 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader67 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader69 = new System.Windows.Forms.ColumnHeader();
            this.buttonOrderFeeClear = new System.Windows.Forms.Button();
            this.groupBoxOrderFeeOrder = new System.Windows.Forms.GroupBox();
            this.textBoxOrderFeeOrderNumber = new System.Windows.Forms.TextBox();
            this.dateTimePickerOrderFeeOrderDate = new System.Windows.Forms.DateTimePicker();
            this.labelOrderFeeOrderNumber = new System.Windows.Forms.Label();
            this.labelOrderFeeOrderDate = new System.Windows.Forms.Label();
            this.buttonOrderFeeDelete = new System.Windows.Forms.Button();
            this.buttonOrderFeeSaveChanges = new System.Windows.Forms.Button();
            this.buttonOrderFeeSaveNew = new System.Windows.Forms.Button();
            this.groupBoxOrderFee = new System.Windows.Forms.GroupBox();
            this.textBoxOrderFeeCurrency = new System.Windows.Forms.TextBox();
            this.labelOrderFeeCurrency = new System.Windows.Forms.Label();
            this.textBoxOrderFeeOther = new System.Windows.Forms.TextBox();
            this.labelOrderFeeOther = new System.Windows.Forms.Label();
            this.textBoxOrderFeeDescription = new System.Windows.Forms.TextBox();
            this.labelOrderFeeDescription = new System.Windows.Forms.Label();
            this.textBoxOrderFeePrice = new System.Windows.Forms.TextBox();
            this.labelOrderFeePrice = new System.Windows.Forms.Label();
            this.comboBoxOrderFeeName = new System.Windows.Forms.ComboBox();
            this.labelOrderFeeName = new System.Windows.Forms.Label();
            this.comboBoxOrderFeeNumber = new System.Windows.Forms.ComboBox();
            this.labelOrderFeeNumber = new System.Windows.Forms.Label();
            this.groupBoxOrderFeeCustomer = new System.Windows.Forms.GroupBox();
            this.labelOrderFeeCustomerNumber = new System.Windows.Forms.Label();
            this.labelOrderFeeCustomerName = new System.Windows.Forms.Label();
            this.comboBoxOrderFeeCustomerNumber = new System.Windows.Forms.ComboBox();
            this.labelOrderFeeOrganisationNumber = new System.Windows.Forms.Label();
            this.comboBoxOrderFeeOrganisationNumber = new System.Windows.Forms.ComboBox();
            this.comboBoxOrderFeeCustomerName = new System.Windows.Forms.ComboBox();
            this.comboBoxCustomerFee = new System.Windows.Forms.ComboBox();
            this.checkBoxCustomerFee = new System.Windows.Forms.CheckBox();
            this.tabPageBillRemind = new System.Windows.Forms.TabPage();
            this.groupBoxBillRemind1 = new System.Windows.Forms.GroupBox();
            this.listViewBillRemind = new System.Windows.Forms.ListView();
            this.columnHeader70 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader71 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader73 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader74 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader75 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader76 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader77 = new System.Windows.Forms.ColumnHeader();
            this.groupBoxBillRemindSearch = new System.Windows.Forms.GroupBox();
            this.checkBoxBillRemindSearchNotPaid = new System.Windows.Forms.CheckBox();
            this.checkBoxBillRemindSearchPaid = new System.Windows.Forms.CheckBox();
            this.checkBoxBillRemindSearchDate = new System.Windows.Forms.CheckBox();
            this.dateTimePickerBillRemindDateFrom = new System.Windows.Forms.DateTimePicker();
            this.labelBillRemindSearchDate = new System.Windows.Forms.Label();
            this.dateTimePickerBillRemindDateTo = new System.Windows.Forms.DateTimePicker();
            this.buttonBillRemindCustomer = new System.Windows.Forms.Button();
            this.buttonBillRemindBill = new System.Windows.Forms.Button();
            this.buttonBillRemindClear = new System.Windows.Forms.Button();
            this.buttonBillRemindDelete = new System.Windows.Forms.Button();
            this.buttonBillRemindSaveChanges = new System.Windows.Forms.Button();
            this.dateTimePickerBillRemindDate = new System.Windows.Forms.DateTimePicker();
            this.textBoxBillRemindBillDate = new System.Windows.Forms.TextBox();
            this.textBoxBillRemindCustomerNumber = new System.Windows.Forms.TextBox();
            this.textBoxBillRemindCustomerName = new System.Windows.Forms.TextBox();
            this.textBoxBillRemindBillNumber = new System.Windows.Forms.TextBox();
            this.textBoxBillRemindNumber = new System.Windows.Forms.TextBox();
            this.labelBillRemindDate = new System.Windows.Forms.Label();
            this.labelBillRemindBillDate = new System.Windows.Forms.Label();
            this.labelBillRemindCustomerName = new System.Windows.Forms.Label();
            this.labelBillRemindCustomerNumber = new System.Windows.Forms.Label();
            this.labelBillRemindBillNumber = new System.Windows.Forms.Label();
            this.labelBillRemindNumber = new System.Windows.Forms.Label();
            this.buttonBillRemindSearch = new System.Windows.Forms.Button();
            this.checkBoxBillCollect = new System.Windows.Forms.CheckBox();
            this.labelBillDate = new System.Windows.Forms.Label();
            this.checkBoxBillRemindBilled = new System.Windows.Forms.CheckBox();
            this.dateTimePickerBillRemindDueDate = new System.Windows.Forms.DateTimePicker();
            this.labelBillRemindDueDate = new System.Windows.Forms.Label();
            this.buttonBillRemind = new System.Windows.Forms.Button();
            this.checkBoxBillRemindCollect = new System.Windows.Forms.CheckBox();
            this.checkBoxBillRemindPaid = new System.Windows.Forms.CheckBox();
            this.columnHeader78 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader79 = new System.Windows.Forms.ColumnHeader();
            this.checkBoxBillSearchCollect = new System.Windows.Forms.CheckBox();
            this.checkBoxBillSearchNotTerminated = new System.Windows.Forms.CheckBox();
            this.checkBoxBillSearchTerminated = new System.Windows.Forms.CheckBox();
            this.checkBoxBillRemindTerminated = new System.Windows.Forms.CheckBox();
            this.checkBoxBillRemindSearchNotBilled = new System.Windows.Forms.CheckBox();
            this.checkBoxBillRemindSearchBilled = new System.Windows.Forms.CheckBox();
            this.checkBoxBillRemindSearchNotTerminated = new System.Windows.Forms.CheckBox();
            this.checkBoxBillRemindSearchTerminated = new System.Windows.Forms.CheckBox();
            this.groupBoxCreditBill = new System.Windows.Forms.GroupBox();
            this.textBoxCreditBillTotalPriceIncl = new System.Windows.Forms.TextBox();
            this.textBoxCreditBillTotalPriceExcl = new System.Windows.Forms.TextBox();
            this.labelCreditBillVat = new System.Windows.Forms.Label();
            this.labelCreditBillTotalPriceIncl = new System.Windows.Forms.Label();
            this.labelCreditBillTotalPriceExcl = new System.Windows.Forms.Label();
            this.textBoxCreditBillCustomerNumber = new System.Windows.Forms.TextBox();
            this.textBoxCreditBillCustomerName = new System.Windows.Forms.TextBox();
            this.textBoxCreditBillNumber = new System.Windows.Forms.TextBox();
            this.labelCreditBillCustomerNumber = new System.Windows.Forms.Label();
            this.labelCreditBillCustomerName = new System.Windows.Forms.Label();
            this.labelCreditBillNumber = new System.Windows.Forms.Label();
            this.textBoxCreditBillVat = new System.Windows.Forms.TextBox();
            this.buttonCreditBillCustomer = new System.Windows.Forms.Button();
            this.buttonCreditBillDelete = new System.Windows.Forms.Button();
            this.buttonCreditBillClear = new System.Windows.Forms.Button();
            this.buttonCreditBillSaveChanges = new System.Windows.Forms.Button();
            this.dateTimePickerCreditBillDate = new System.Windows.Forms.DateTimePicker();
            this.labelCreditBillDate = new System.Windows.Forms.Label();
            this.checkBoxCreditBillBilled = new System.Windows.Forms.CheckBox();
            this.listViewCreditBillPosts = new System.Windows.Forms.ListView();
            this.columnHeader57 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader80 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader81 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader82 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader83 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader84 = new System.Windows.Forms.ColumnHeader();
            this.checkBoxCreditBillTerminated = new System.Windows.Forms.CheckBox();
            this.groupBoxCreditBillSearch = new System.Windows.Forms.GroupBox();
            this.buttonCreditBillSearch = new System.Windows.Forms.Button();
            this.dateTimePickerCreditBillDateTo = new System.Windows.Forms.DateTimePicker();
            this.labelCreditBillSearchDate = new System.Windows.Forms.Label();
            this.dateTimePickerCreditBillDateFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxCreditBillSearchDate = new System.Windows.Forms.CheckBox();
            this.buttonCreditBill = new System.Windows.Forms.Button();
            this.columnHeader56 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader86 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader87 = new System.Windows.Forms.ColumnHeader();
            this.labelBillCreditPrice = new System.Windows.Forms.Label();
            this.textBoxBillTotalPriceCredit = new System.Windows.Forms.TextBox();
            this.checkBoxCustomerInactive = new System.Windows.Forms.CheckBox();
            this.checkBoxCustomerSearchInactive = new System.Windows.Forms.CheckBox();
            this.textBoxBillCurrency = new System.Windows.Forms.TextBox();
            this.labelBillCurrency = new System.Windows.Forms.Label();
            this.labelBillRound = new System.Windows.Forms.Label();
            this.textBoxBillRound = new System.Windows.Forms.TextBox();
            this.labelPaymentCurrency = new System.Windows.Forms.Label();
            this.comboBoxPaymentCurrency = new System.Windows.Forms.ComboBox();
            this.toolStripMenuItemAccounting = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemVerification = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.textBoxTemplateAgreementMonthlyPrice5 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateAgreementMonthlyPrice4 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateAgreementMonthlyPrice3 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateAgreementMonthlyPrice2 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateAgreementMonthlyPrice1 = new System.Windows.Forms.TextBox();
            this.labelTemplateAgreementAnnualPrice = new System.Windows.Forms.Label();
            this.labelTemplateAgreementMonthlyPrice = new System.Windows.Forms.Label();
            this.textBoxOrderAgreementMonthlyTotalPrice = new System.Windows.Forms.TextBox();
            this.textBoxOrderAgreementMonthlyPrice = new System.Windows.Forms.TextBox();
            this.labelOrderAgreementPerYear = new System.Windows.Forms.Label();
            this.textBoxCustomerBillName = new System.Windows.Forms.TextBox();
            this.labelCustomerBillName = new System.Windows.Forms.Label();
            this.labelOrderAgreementMonths = new System.Windows.Forms.Label();
            this.checkBoxOrderAgreementDec = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderAgreementNov = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderAgreementOct = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderAgreementSep = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderAgreementAug = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderAgreementJul = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderAgreementJun = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderAgreementMay = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderAgreementApr = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderAgreementMar = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderAgreementFeb = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderAgreementJan = new System.Windows.Forms.CheckBox();
            this.comboBoxOrderAgreementSupplier = new System.Windows.Forms.ComboBox();
            this.comboBoxOrderAgreementCampaign = new System.Windows.Forms.ComboBox();
            this.labelOrderAgreementSupplier = new System.Windows.Forms.Label();
            this.textBoxOrderAgreementReference = new System.Windows.Forms.TextBox();
            this.labelOrderAgreementReference = new System.Windows.Forms.Label();
            this.labelOrderAgreementCampaign = new System.Windows.Forms.Label();
            this.checkBoxOrderAgreementAllMonths = new System.Windows.Forms.CheckBox();
            this.labelOrderServiceReference = new System.Windows.Forms.Label();
            this.labelOrderServiceSupplier = new System.Windows.Forms.Label();
            this.labelOrderServiceCampaign = new System.Windows.Forms.Label();
            this.ToolStripMenuItemPerformMaintenance = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemAccounts = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.checkBoxBillAccounted = new System.Windows.Forms.CheckBox();
            this.checkBoxCreditBillAccounted = new System.Windows.Forms.CheckBox();
            this.checkBoxPaymentAccounted = new System.Windows.Forms.CheckBox();
            this.ToolStripMenuItemVerificationList = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.labelTemplateAgreementPeriodPrice = new System.Windows.Forms.Label();
            this.textBoxTemplateAgreementPeriodPrice5 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateAgreementPeriodPrice4 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateAgreementPeriodPrice3 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateAgreementPeriodPrice2 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateAgreementPeriodPrice1 = new System.Windows.Forms.TextBox();
            this.tabControlPayment = new System.Windows.Forms.TabControl();
            this.tabPagePaymentIn = new System.Windows.Forms.TabPage();
            this.tabPagePaymentImport = new System.Windows.Forms.TabPage();
            this.buttonPaymentOcr = new System.Windows.Forms.Button();
            this.buttonMainTicketSaveChanges = new System.Windows.Forms.Button();
            this.listViewImport = new System.Windows.Forms.ListView();
            this.groupBoxImportSearch = new System.Windows.Forms.GroupBox();
            this.buttonImportSearch = new System.Windows.Forms.Button();
            this.dateTimePickerImportTo = new System.Windows.Forms.DateTimePicker();
            this.labelImportSearchDate = new System.Windows.Forms.Label();
            this.dateTimePickerImportFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxImportSearchDate = new System.Windows.Forms.CheckBox();
            this.checkBoxBillLast = new System.Windows.Forms.CheckBox();
            this.comboBoxCustomerBillFee = new System.Windows.Forms.ComboBox();
            this.checkBoxCustomerBillFee = new System.Windows.Forms.CheckBox();
            this.checkBoxTemplateFeeBill = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderFeeBill = new System.Windows.Forms.CheckBox();
            this.columnHeaderTemplateAgreement4 = new System.Windows.Forms.ColumnHeader();
            this.textBoxTemplateFeeVat = new System.Windows.Forms.TextBox();
            this.labelTemplateFeeVatPercent = new System.Windows.Forms.Label();
            this.comboBoxTemplateFeeVat = new System.Windows.Forms.ComboBox();
            this.labelTemplateFeeVat = new System.Windows.Forms.Label();
            this.textBoxOrderFeeVat = new System.Windows.Forms.TextBox();
            this.labelOrderFeeVat = new System.Windows.Forms.Label();
            this.listViewBillRemindFee = new System.Windows.Forms.ListView();
            this.columnHeader88 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader89 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader90 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader93 = new System.Windows.Forms.ColumnHeader();
            this.listViewBillRemindOther = new System.Windows.Forms.ListView();
            this.columnHeader91 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader92 = new System.Windows.Forms.ColumnHeader();
            this.groupBoxBillRemind2 = new System.Windows.Forms.GroupBox();
            this.checkBoxBillRemindTerminated2 = new System.Windows.Forms.CheckBox();
            this.checkBoxBillRemindPaid2 = new System.Windows.Forms.CheckBox();
            this.textBoxBillLatestRemind = new System.Windows.Forms.TextBox();
            this.labelBillLatestRemind = new System.Windows.Forms.Label();
            this.labelBillTotalPriceFinal = new System.Windows.Forms.Label();
            this.textBoxBillTotalPriceFinal = new System.Windows.Forms.TextBox();
            this.textBoxBillTotalPriceFee = new System.Windows.Forms.TextBox();
            this.labelBillTotalPriceFee = new System.Windows.Forms.Label();
            this.textBoxBillRemindCount = new System.Windows.Forms.TextBox();
            this.labelBillRemindCount = new System.Windows.Forms.Label();
            this.dateTimePickerBillDueDate = new System.Windows.Forms.DateTimePicker();
            this.buttonOrderAgreementAdvancedSearch = new System.Windows.Forms.Button();
            this.toolStripMenuItemDatabase = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAgreement = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAgreementList = new System.Windows.Forms.ToolStripMenuItem();
            this.button1 = new System.Windows.Forms.Button();
            this.buttonBillDivide = new System.Windows.Forms.Button();
            this.buttonBillComment = new System.Windows.Forms.Button();
            this.buttonBillRemindComment = new System.Windows.Forms.Button();
            this.buttonCreditBillComment = new System.Windows.Forms.Button();
            this.buttonPaymentComment = new System.Windows.Forms.Button();
            this.comboBoxCustomerLateFee = new System.Windows.Forms.ComboBox();
            this.checkBoxCustomerLateFee = new System.Windows.Forms.CheckBox();
            this.labelCustomerInterest = new System.Windows.Forms.Label();
            this.comboBoxCustomerInterest = new System.Windows.Forms.ComboBox();
            this.checkBoxTemplateFeeInterest = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderFeeInterest = new System.Windows.Forms.CheckBox();
            this.textBoxBillInterest = new System.Windows.Forms.TextBox();
            this.labelBillInterest = new System.Windows.Forms.Label();
            this.buttonBillMerge = new System.Windows.Forms.Button();
            this.ToolStripMenuItemCustomerTransaction = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonOrderServiceSearchCustomer = new System.Windows.Forms.Button();
            this.buttonOrderAgreementSearchCustomer = new System.Windows.Forms.Button();
            this.buttonOrderFeeSearchCustomer = new System.Windows.Forms.Button();
            this.buttonTicketSearchCustomer = new System.Windows.Forms.Button();
            this.buttonCustomerSearchCustomer = new System.Windows.Forms.Button();
            this.dateTimePickerOrderAgreementBillStartDate = new System.Windows.Forms.DateTimePicker();
            this.labelOrderAgreementBillStartDate = new System.Windows.Forms.Label();
            this.toolStripMenuItemServer = new System.Windows.Forms.ToolStripMenuItem();
            this.columnHeader94 = new System.Windows.Forms.ColumnHeader();
            this.buttonOrderAgreementBillDateChange = new System.Windows.Forms.Button();
            this.buttonOrderAgreementDateChange = new System.Windows.Forms.Button();
            this.buttonChangePost = new System.Windows.Forms.Button();
            this.columnHeader52 = new System.Windows.Forms.ColumnHeader();
            this.toolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonOrderServiceTemplateSearch = new System.Windows.Forms.Button();
            this.buttonOrderAgreementSearchTemplate = new System.Windows.Forms.Button();
            this.buttonOrderFeeSearchTemplate = new System.Windows.Forms.Button();
            this.buttonTemplateServiceSearch = new System.Windows.Forms.Button();
            this.buttonTemplateAgreementSearch = new System.Windows.Forms.Button();
            this.buttonTemplateFeeSearch = new System.Windows.Forms.Button();
            this.ToolStripMenuItemOcr = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripListView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemClear = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemListViewExport = new System.Windows.Forms.ToolStripMenuItem();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.buttonCustomerBillCreate = new System.Windows.Forms.Button();
            this.buttonCustomerWeb = new System.Windows.Forms.Button();
            this.ToolStripMenuItemServerSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemServerOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCampaign = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSupplier = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemAdvanced = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDatabaseEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDatabaseRowInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemList = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonOrderFeeBill = new System.Windows.Forms.Button();
            this.ToolStripMenuItemCustomerGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.tabPageCustomerGroup = new System.Windows.Forms.TabPage();
            this.groupBoxCustomerGroupsOther = new System.Windows.Forms.GroupBox();
            this.textBoxCustomerGroups = new System.Windows.Forms.TextBox();
            this.groupBoxCustomerGroups = new System.Windows.Forms.GroupBox();
            this.listViewCustomerGroups = new System.Windows.Forms.ListView();
            this.buttonCustomerGroupAdd = new System.Windows.Forms.Button();
            this.columnHeader97 = new System.Windows.Forms.ColumnHeader();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.splitContainer5 = new System.Windows.Forms.SplitContainer();
            this.labelBillRemindOther = new System.Windows.Forms.Label();
            this.labelBillRemindFee = new System.Windows.Forms.Label();
            this.splitContainer6 = new System.Windows.Forms.SplitContainer();
            this.splitContainer7 = new System.Windows.Forms.SplitContainer();
            this.splitContainer9 = new System.Windows.Forms.SplitContainer();
            this.splitContainer8 = new System.Windows.Forms.SplitContainer();
            this.tabPageDocument = new System.Windows.Forms.TabPage();
            this.labelCustomerCampaign = new System.Windows.Forms.Label();
            this.comboBoxCustomerCampaign = new System.Windows.Forms.ComboBox();
            this.tabPageCustomerOther = new System.Windows.Forms.TabPage();
            this.checkBoxCustomerIgnore = new System.Windows.Forms.CheckBox();
            this.ToolStripMenuItemShow = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer10 = new System.Windows.Forms.SplitContainer();
            this.labelPaymentBillSearchResults = new System.Windows.Forms.Label();
            this.tabControlDocument = new System.Windows.Forms.TabControl();
            this.tabPageCancelConfirm = new System.Windows.Forms.TabPage();
            this.tabPageCustomerDocument = new System.Windows.Forms.TabPage();
            this.groupBoxCancelConfirm = new System.Windows.Forms.GroupBox();
            this.groupBoxCancelConfirmCustomer = new System.Windows.Forms.GroupBox();
            this.buttonCancelConfirmSearchCustomer = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxCancelConfirmYourReference = new System.Windows.Forms.ComboBox();
            this.labelCancelConfirmCustomerNumber = new System.Windows.Forms.Label();
            this.labelCancelConfirmCustomerName = new System.Windows.Forms.Label();
            this.comboBoxCancelConfirmCustomerNumber = new System.Windows.Forms.ComboBox();
            this.labelCancelConfirmOrganisationNumber = new System.Windows.Forms.Label();
            this.comboBoxCancelConfirmOrganisationNumber = new System.Windows.Forms.ComboBox();
            this.comboBoxCancelConfirmCustomerName = new System.Windows.Forms.ComboBox();
            this.buttonCancelConfirmClear = new System.Windows.Forms.Button();
            this.buttonCancelConfirmDelete = new System.Windows.Forms.Button();
            this.buttonCancelConfirmSaveChanges = new System.Windows.Forms.Button();
            this.buttonCancelConfirmSaveNew = new System.Windows.Forms.Button();
            this.splitContainer11 = new System.Windows.Forms.SplitContainer();
            this.listViewCancelConfirmAgreement = new System.Windows.Forms.ListView();
            this.columnHeader98 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader100 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader101 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader99 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader102 = new System.Windows.Forms.ColumnHeader();
            this.labelCancelConfirmAgreement = new System.Windows.Forms.Label();
            this.buttonCancelConfirmComment = new System.Windows.Forms.Button();
            this.buttonCancelConfirmAgreement = new System.Windows.Forms.Button();
            this.textBoxCancelConfirmDescription = new System.Windows.Forms.TextBox();
            this.labelCancelConfirmDescription = new System.Windows.Forms.Label();
            this.dateTimePickerCancelConfirm = new System.Windows.Forms.DateTimePicker();
            this.labelCancelConfirmDate = new System.Windows.Forms.Label();
            this.listViewCancelConfirm = new System.Windows.Forms.ListView();
            this.columnHeader103 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader104 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader105 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader106 = new System.Windows.Forms.ColumnHeader();
            this.groupBoxCancelConfirmSearch = new System.Windows.Forms.GroupBox();
            this.checkBoxCancelConfirmSearchDate = new System.Windows.Forms.CheckBox();
            this.dateTimePickerCancelConfirmSearchDateFrom = new System.Windows.Forms.DateTimePicker();
            this.buttonCancelConfirmSearch = new System.Windows.Forms.Button();
            this.labelCancelConfirmSearchDate = new System.Windows.Forms.Label();
            this.dateTimePickerCancelConfirmSearchDateTo = new System.Windows.Forms.DateTimePicker();
            this.checkBoxCancelConfirm = new System.Windows.Forms.CheckBox();
            this.labelCancelConfirmOurReference = new System.Windows.Forms.Label();
            this.comboBoxCancelConfirmOurReference = new System.Windows.Forms.ComboBox();
            this.checkBoxBillRemindAccounted = new System.Windows.Forms.CheckBox();
            this.labelBillOrganisationNumber = new System.Windows.Forms.Label();
            this.textBoxBillOrganisationNumber = new System.Windows.Forms.TextBox();
            this.labelBillRemindOrganisationNumber = new System.Windows.Forms.Label();
            this.textBoxBillRemindOrganisationNumber = new System.Windows.Forms.TextBox();
            this.labelCreditBillOrganisationNumber = new System.Windows.Forms.Label();
            this.textBoxCreditBillOrganisationNumber = new System.Windows.Forms.TextBox();
            this.buttonOrderAgreementInfo = new System.Windows.Forms.Button();
            this.buttonOrderAgreementNote = new System.Windows.Forms.Button();
            this.buttonOrderFeeNote = new System.Windows.Forms.Button();
            this.buttonBillNote = new System.Windows.Forms.Button();
            this.buttonBillRemindNote = new System.Windows.Forms.Button();
            this.buttonCreditBillNote = new System.Windows.Forms.Button();
            this.buttonCustomerNote = new System.Windows.Forms.Button();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemTableNote = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemTableNoteFollowUp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemLog = new System.Windows.Forms.ToolStripMenuItem();
            this.textBoxCancelConfirmNumber = new System.Windows.Forms.TextBox();
            this.labelCancelConfirmNumber = new System.Windows.Forms.Label();
            this.comboBoxCancelConfirmCurrency = new System.Windows.Forms.ComboBox();
            this.labelCancelConfirmCurrency = new System.Windows.Forms.Label();
            this.checkBoxCancelConfirmTerminated = new System.Windows.Forms.CheckBox();
            this.ToolStripMenuItemStatistics = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemStatisticsSQL = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer12 = new System.Windows.Forms.SplitContainer();
            this.textBoxDocumentDescription = new System.Windows.Forms.TextBox();
            this.labelDocumentDescription = new System.Windows.Forms.Label();
            this.groupBoxDocumentSearch = new System.Windows.Forms.GroupBox();
            this.checkBoxDocumentSearchDate = new System.Windows.Forms.CheckBox();
            this.dateTimePickerDocumentSearchFrom = new System.Windows.Forms.DateTimePicker();
            this.buttonDocumentSearch = new System.Windows.Forms.Button();
            this.labelDocumentSearchDateTo = new System.Windows.Forms.Label();
            this.dateTimePickerDocumentSearchTo = new System.Windows.Forms.DateTimePicker();
            this.listViewDocument = new System.Windows.Forms.ListView();
            this.columnHeader112 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader113 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader114 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader115 = new System.Windows.Forms.ColumnHeader();
            this.buttonDocumentComment = new System.Windows.Forms.Button();
            this.buttonDocumentClear = new System.Windows.Forms.Button();
            this.buttonDocumentDelete = new System.Windows.Forms.Button();
            this.buttonDocumentSaveChanges = new System.Windows.Forms.Button();
            this.buttonDocumentSaveNew = new System.Windows.Forms.Button();
            this.groupBoxDocumentCustomer = new System.Windows.Forms.GroupBox();
            this.buttonDocumentSearchCustomer = new System.Windows.Forms.Button();
            this.labelDocumentYourReference = new System.Windows.Forms.Label();
            this.comboBoxDocumentYourReference = new System.Windows.Forms.ComboBox();
            this.labelDocumentCustomerNumber = new System.Windows.Forms.Label();
            this.labelDocumentCustomerName = new System.Windows.Forms.Label();
            this.comboBoxDocumentCustomerNumber = new System.Windows.Forms.ComboBox();
            this.labelDocumentOrganisationNumber = new System.Windows.Forms.Label();
            this.comboBoxDocumentOrganisationNumber = new System.Windows.Forms.ComboBox();
            this.comboBoxDocumentCustomerName = new System.Windows.Forms.ComboBox();
            this.groupBoxDocument = new System.Windows.Forms.GroupBox();
            this.textBoxDocumentNumber = new System.Windows.Forms.TextBox();
            this.labelDocumentNumber = new System.Windows.Forms.Label();
            this.checkBoxDocumentTerminated = new System.Windows.Forms.CheckBox();
            this.labelDocumentOurReference = new System.Windows.Forms.Label();
            this.comboBoxDocumentOurReference = new System.Windows.Forms.ComboBox();
            this.checkBoxDocumentFinalised = new System.Windows.Forms.CheckBox();
            this.dateTimePickerDocument = new System.Windows.Forms.DateTimePicker();
            this.labelDocumentDate = new System.Windows.Forms.Label();
            this.textBoxDocumentTitle = new System.Windows.Forms.TextBox();
            this.labelDocumentTitle = new System.Windows.Forms.Label();
            this.tabPageAgreementDocument = new System.Windows.Forms.TabPage();
            this.buttonAgreementComment = new System.Windows.Forms.Button();
            this.buttonAgreement = new System.Windows.Forms.Button();
            this.buttonAgreementClear = new System.Windows.Forms.Button();
            this.buttonAgreementDelete = new System.Windows.Forms.Button();
            this.buttonAgreementSaveChanges = new System.Windows.Forms.Button();
            this.buttonAgreementSaveNew = new System.Windows.Forms.Button();
            this.groupBoxAgreementCustomer = new System.Windows.Forms.GroupBox();
            this.buttonAgreementSearchCustomer = new System.Windows.Forms.Button();
            this.labelAgreementYourReference = new System.Windows.Forms.Label();
            this.comboBoxAgreementYourReference = new System.Windows.Forms.ComboBox();
            this.labelAgreementCustomerNumber = new System.Windows.Forms.Label();
            this.labelAgreementCustomerName = new System.Windows.Forms.Label();
            this.comboBoxAgreementCustomerNumber = new System.Windows.Forms.ComboBox();
            this.labelAgreementOrganisationNumber = new System.Windows.Forms.Label();
            this.comboBoxAgreementOrganisationNumber = new System.Windows.Forms.ComboBox();
            this.comboBoxAgreementCustomerName = new System.Windows.Forms.ComboBox();
            this.groupBoxAgreement = new System.Windows.Forms.GroupBox();
            this.textBoxAgreementNumber = new System.Windows.Forms.TextBox();
            this.labelAgreementNumber = new System.Windows.Forms.Label();
            this.labelAgreementOurReference = new System.Windows.Forms.Label();
            this.comboBoxAgreementOurReference = new System.Windows.Forms.ComboBox();
            this.checkBoxAgreementFinalised = new System.Windows.Forms.CheckBox();
            this.textBoxAgreementTitle = new System.Windows.Forms.TextBox();
            this.labelAgreementTitle = new System.Windows.Forms.Label();
            this.dateTimePickerAgreement = new System.Windows.Forms.DateTimePicker();
            this.labelAgreementDate = new System.Windows.Forms.Label();
            this.splitContainer13 = new System.Windows.Forms.SplitContainer();
            this.labelCancelConfirmTitle = new System.Windows.Forms.Label();
            this.textBoxCancelConfirmTitle = new System.Windows.Forms.TextBox();
            this.comboBoxDocumentCurrency = new System.Windows.Forms.ComboBox();
            this.labelDocumentCurrency = new System.Windows.Forms.Label();
            this.splitContainer14 = new System.Windows.Forms.SplitContainer();
            this.splitContainer15 = new System.Windows.Forms.SplitContainer();
            this.textBoxAgreementDescription = new System.Windows.Forms.TextBox();
            this.labelAgreementDescription = new System.Windows.Forms.Label();
            this.labelAgreementPost = new System.Windows.Forms.Label();
            this.listViewAgreementDocumentPost = new System.Windows.Forms.ListView();
            this.columnHeader107 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader108 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader109 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader110 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader111 = new System.Windows.Forms.ColumnHeader();
            this.groupBoxAgreementDocumentSearch = new System.Windows.Forms.GroupBox();
            this.checkBoxAgreementDocumentSearchDate = new System.Windows.Forms.CheckBox();
            this.dateTimePickerAgreementDocumentSearchFrom = new System.Windows.Forms.DateTimePicker();
            this.buttonAgreementDocumentSearch = new System.Windows.Forms.Button();
            this.labelAgreementDocumentSearchDate = new System.Windows.Forms.Label();
            this.dateTimePickerAgreementDocumentSearchTo = new System.Windows.Forms.DateTimePicker();
            this.listViewAgreementDocument = new System.Windows.Forms.ListView();
            this.columnHeader116 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader117 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader118 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader119 = new System.Windows.Forms.ColumnHeader();
            this.comboBoxAgreementCurrency = new System.Windows.Forms.ComboBox();
            this.labelAgreementCurrency = new System.Windows.Forms.Label();
            this.checkBoxAgreementTerminated = new System.Windows.Forms.CheckBox();
            this.buttonOrderServiceAdvancedSearch = new System.Windows.Forms.Button();
            this.buttonOrderFeeAdvancedSearch = new System.Windows.Forms.Button();
            this.buttonBillAdvancedSearch = new System.Windows.Forms.Button();
            this.buttonBillRemindAdvancedSearch = new System.Windows.Forms.Button();
            this.buttonCreditBillAdvancedSearch = new System.Windows.Forms.Button();
            this.buttonDocumentAdvancedSearch = new System.Windows.Forms.Button();
            this.buttonAgreementAdvancedSearch = new System.Windows.Forms.Button();
            this.buttonCancelConfirmAdvancedSearch = new System.Windows.Forms.Button();
            this.comboBoxSearch = new System.Windows.Forms.ComboBox();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.ToolStripMenuItemMassUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.checkBoxPrintFileIgnore = new System.Windows.Forms.CheckBox();
            this.checkBoxPrintIgnore = new System.Windows.Forms.CheckBox();
            this.checkBoxBillRemindIgnore = new System.Windows.Forms.CheckBox();
            this.comboBoxCustomerSearchGroup = new System.Windows.Forms.ComboBox();
            this.labelCustomerSearchGroup = new System.Windows.Forms.Label();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemChangePassword = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonDocumentNote = new System.Windows.Forms.Button();
            this.buttonAgreementNote = new System.Windows.Forms.Button();
            this.buttonCancelConfirmNote = new System.Windows.Forms.Button();
            this.buttonPaymentNote = new System.Windows.Forms.Button();
            this.ToolStripMenuItemAddNote = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemLogText = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemLogTransaction = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemLogError = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemBackup = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDatabaseBackup = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemBackupFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemVerificationTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemVerify = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemVerificationYear = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundWorkerEmail = new System.ComponentModel.BackgroundWorker();
            this.button2 = new System.Windows.Forms.Button();
            this.ToolStripMenuItemEmail = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemMainEmail = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemEmailShow = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemEmailSend = new System.Windows.Forms.ToolStripMenuItem();
            this.timerEmail = new System.Windows.Forms.Timer(this.components);
            this.columnHeader120 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader121 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader122 = new System.Windows.Forms.ColumnHeader();
            this.toolStripMenuItemCurrent = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.columnHeader33 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader34 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader35 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader36 = new System.Windows.Forms.ColumnHeader();
            this.buttonPaymentInfo = new System.Windows.Forms.Button();
            this.textBoxPaymentOcr2 = new System.Windows.Forms.TextBox();
            this.labelPaymentOcr2 = new System.Windows.Forms.Label();
            this.ToolStripMenuItemDocument = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonPaymentAdvancedSearch = new System.Windows.Forms.Button();
            this.dateTimePickerMainTicketFollowUp = new System.Windows.Forms.DateTimePicker();
            this.checkBoxMainTicketFollowUp = new System.Windows.Forms.CheckBox();
            this.comboBoxMainTicketOurReference = new System.Windows.Forms.ComboBox();
            this.labelMainTicketOurReference = new System.Windows.Forms.Label();
            this.columnHeader62 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader68 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader72 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader37 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader38 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader39 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader95 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader96 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader123 = new System.Windows.Forms.ColumnHeader();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemTheme = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemThemeWindows = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemThemeText = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemThemeTextNormal = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemThemeTextLarger = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemThemeTextLargest = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonTicketSearchAdvanced = new System.Windows.Forms.Button();
            this.buttonTicketSearchMine = new System.Windows.Forms.Button();
            this.buttonBillCredit = new System.Windows.Forms.Button();
            this.toolStripMenuItemNumberOfRows = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSum = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemStatisticsDocuments = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemShortHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCurrentFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.timerUserLoggedIn = new System.Windows.Forms.Timer(this.components);
            this.ToolStripMenuItemLoggedInUsers = new System.Windows.Forms.ToolStripMenuItem();
            this.backgroundWorkerUserLoggedIn = new System.ComponentModel.BackgroundWorker();
            this.checkBoxOrderAgreementKeepBilling = new System.Windows.Forms.CheckBox();
            this.columnHeader85 = new System.Windows.Forms.ColumnHeader();
            this.toolStripMenuItemCreditBill = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.toolStripMenuItemShowToolTipListView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripComboBoxShowToolTipListView = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripMenuItemPrintDocuments = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPrintCurrent = new System.Windows.Forms.ToolStripMenuItem();
            this.checkBoxPaymentImported = new System.Windows.Forms.CheckBox();
            this.checkBoxPaymentDoNotAccount = new System.Windows.Forms.CheckBox();
            this.buttonBillCopyPost = new System.Windows.Forms.Button();
            this.buttonBillPostMove = new System.Windows.Forms.Button();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemRegister = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonCustomerTicketNew = new System.Windows.Forms.Button();
            this.buttonOrderAgreementOffer = new System.Windows.Forms.Button();
            this.tabPageOffer = new System.Windows.Forms.TabPage();
            this.buttonOfferNote = new System.Windows.Forms.Button();
            this.buttonOfferComment = new System.Windows.Forms.Button();
            this.buttonOfferClear = new System.Windows.Forms.Button();
            this.buttonOfferDelete = new System.Windows.Forms.Button();
            this.buttonOfferSaveChanges = new System.Windows.Forms.Button();
            this.buttonOfferSaveNew = new System.Windows.Forms.Button();
            this.groupBoxOfferInformation = new System.Windows.Forms.GroupBox();
            this.comboBoxOfferCurrency = new System.Windows.Forms.ComboBox();
            this.labelOfferCurrency = new System.Windows.Forms.Label();
            this.textBoxOfferTitle = new System.Windows.Forms.TextBox();
            this.labelOfferTitle = new System.Windows.Forms.Label();
            this.textBoxOfferNumber = new System.Windows.Forms.TextBox();
            this.labelOfferNumber = new System.Windows.Forms.Label();
            this.checkBoxOfferTerminated = new System.Windows.Forms.CheckBox();
            this.labelOfferOurReference = new System.Windows.Forms.Label();
            this.comboBoxOfferOurReference = new System.Windows.Forms.ComboBox();
            this.checkBoxOfferFinalised = new System.Windows.Forms.CheckBox();
            this.dateTimePickerOfferDate = new System.Windows.Forms.DateTimePicker();
            this.labelOfferDate = new System.Windows.Forms.Label();
            this.groupBoxOfferCustomer = new System.Windows.Forms.GroupBox();
            this.buttonOfferSearchCustomer = new System.Windows.Forms.Button();
            this.labelOfferYourReference = new System.Windows.Forms.Label();
            this.comboBoxOfferYourReference = new System.Windows.Forms.ComboBox();
            this.labelOfferCustomerNumber = new System.Windows.Forms.Label();
            this.labelOfferCustomerName = new System.Windows.Forms.Label();
            this.comboBoxOfferCustomerNumber = new System.Windows.Forms.ComboBox();
            this.labelOfferOrganisationNumber = new System.Windows.Forms.Label();
            this.comboBoxOfferOrganisationNumber = new System.Windows.Forms.ComboBox();
            this.comboBoxOfferCustomerName = new System.Windows.Forms.ComboBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.textBoxOfferText = new System.Windows.Forms.TextBox();
            this.labelOfferText = new System.Windows.Forms.Label();
            this.labelOfferPosts = new System.Windows.Forms.Label();
            this.listViewOfferPosts = new System.Windows.Forms.ListView();
            this.columnHeader124 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader127 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader125 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader126 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader128 = new System.Windows.Forms.ColumnHeader();
            this.groupBoxOfferSearch = new System.Windows.Forms.GroupBox();
            this.buttonOfferSearchAdvanced = new System.Windows.Forms.Button();
            this.checkBoxOfferSearchDate = new System.Windows.Forms.CheckBox();
            this.dateTimePickerOfferSearchDateFrom = new System.Windows.Forms.DateTimePicker();
            this.buttonOfferSearch = new System.Windows.Forms.Button();
            this.labelOfferSearch = new System.Windows.Forms.Label();
            this.dateTimePickerOfferSearchDateTo = new System.Windows.Forms.DateTimePicker();
            this.listViewOffer = new System.Windows.Forms.ListView();
            this.columnHeader129 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader130 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader131 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader132 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader133 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader134 = new System.Windows.Forms.ColumnHeader();
            this.buttonOfferOrder = new System.Windows.Forms.Button();
            this.columnHeader135 = new System.Windows.Forms.ColumnHeader();
            this.buttonOfferBill = new System.Windows.Forms.Button();
            this.dateTimePickerOfferDueDate = new System.Windows.Forms.DateTimePicker();
            this.labelOfferDueDate = new System.Windows.Forms.Label();
            this.buttonTicketReferenceGoTo = new System.Windows.Forms.Button();
            this.buttonTicketReferenceChange = new System.Windows.Forms.Button();
            this.textBoxTicketReferenceType = new System.Windows.Forms.TextBox();
            this.labelTicketReference = new System.Windows.Forms.Label();
            this.listViewTicketFiles = new System.Windows.Forms.ListView();
            this.columnHeader136 = new System.Windows.Forms.ColumnHeader();
            this.textBoxTicketReferenceNumber = new System.Windows.Forms.TextBox();
            this.ToolStripMenuItemBackupToFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCurrency = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTables = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTerms = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTitle = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUnit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDiscount = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTicketTitle = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCountry = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemInterest = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemDatabaseSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPrintSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.pageSetupDialog = new System.Windows.Forms.PageSetupDialog();
            this.columnHeader137 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader138 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader139 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader140 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader141 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader142 = new System.Windows.Forms.ColumnHeader();
            this.buttonCustomerTemplate = new System.Windows.Forms.Button();
            this.buttonAgreementTemplate = new System.Windows.Forms.Button();
            this.buttonCancelConfirmTemplate = new System.Windows.Forms.Button();
            this.toolStripMenuItemDocumentTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemThemeDate = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemThemeDateShort = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemThemeDateLong = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonCustomerTemplate2 = new System.Windows.Forms.Button();
            this.buttonCustomerDocument = new System.Windows.Forms.Button();
            this.toolStripMenuItemCustomerTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonOrderServiceCopy = new System.Windows.Forms.Button();
            this.buttonOrderAgreementCopy = new System.Windows.Forms.Button();
            this.buttonBillOCR = new System.Windows.Forms.Button();
            this.labelCustomerDeliveryTerms = new System.Windows.Forms.Label();
            this.comboBoxCustomerDeliveryTerms = new System.Windows.Forms.ComboBox();
            this.comboBoxTemplateServiceAccountVat = new System.Windows.Forms.ComboBox();
            this.labelTemplateServiceAccountVat = new System.Windows.Forms.Label();
            this.comboBoxTemplateServiceAccountPrice = new System.Windows.Forms.ComboBox();
            this.labelTemplateServiceAccountPrice = new System.Windows.Forms.Label();
            this.comboBoxTemplateAgreementAccountVat = new System.Windows.Forms.ComboBox();
            this.labelTemplateAgreementAccountVat = new System.Windows.Forms.Label();
            this.comboBoxTemplateAgreementAccountPrice = new System.Windows.Forms.ComboBox();
            this.labelTemplateAgreementAccountPrice = new System.Windows.Forms.Label();
            this.comboBoxTemplateFeeAccountVat = new System.Windows.Forms.ComboBox();
            this.labelTemplateFeeAccountVat = new System.Windows.Forms.Label();
            this.comboBoxTemplateFeeAccountPrice = new System.Windows.Forms.ComboBox();
            this.labelTemplateFeeAccountPrice = new System.Windows.Forms.Label();
            this.labelOfferDeliveryTerms = new System.Windows.Forms.Label();
            this.comboBoxOfferDeliveryTerms = new System.Windows.Forms.ComboBox();
            this.labelOfferTerms = new System.Windows.Forms.Label();
            this.comboBoxOfferTerms = new System.Windows.Forms.ComboBox();
            this.labelBillDeliveryTerms = new System.Windows.Forms.Label();
            this.comboBoxBillDeliveryTerms = new System.Windows.Forms.ComboBox();
            this.labelBillTerms = new System.Windows.Forms.Label();
            this.comboBoxBillTerms = new System.Windows.Forms.ComboBox();
            this.toolStripMenuItemTermDelivery = new System.Windows.Forms.ToolStripMenuItem();
            this.labelOfferDelivery = new System.Windows.Forms.Label();
            this.comboBoxOfferDelivery = new System.Windows.Forms.ComboBox();
            this.dateTimePickerOfferDeliveryDate = new System.Windows.Forms.DateTimePicker();
            this.labelOfferDeliveryDate = new System.Windows.Forms.Label();
            this.toolStripMenuItemDeliveryMethod = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonOfferBill2 = new System.Windows.Forms.Button();
            this.buttonBillOffer = new System.Windows.Forms.Button();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemManual = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemVat = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.tabPageCustomerOverview = new System.Windows.Forms.TabPage();
            this.listViewCustomerOverview = new System.Windows.Forms.ListView();
            this.columnHeader143 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader144 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader145 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader146 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader147 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader148 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader149 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader150 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader151 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader152 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader153 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader154 = new System.Windows.Forms.ColumnHeader();
            this.buttonBillCopy = new System.Windows.Forms.Button();
            this.columnHeader155 = new System.Windows.Forms.ColumnHeader();
            this.buttonBillRemindChangePost = new System.Windows.Forms.Button();
            this.toolStripStatusLabelProgressBar = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripMenuItemEmailSendNow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemImport = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemImportCustomer = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemImportTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemImportTemplateService = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemImportTemplateAgreement = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemImportTemplateFee = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            this.textBoxOrderAgreementDaysBeforeBill = new System.Windows.Forms.TextBox();
            this.labelOrderAgreementDaysBeforeBill = new System.Windows.Forms.Label();
            this.buttonCreditBillDeletePost = new System.Windows.Forms.Button();
            this.checkBoxCreditBillActualLoss = new System.Windows.Forms.CheckBox();
            this.checkBoxCreditBillSuspectedLoss = new System.Windows.Forms.CheckBox();
            this.columnHeader156 = new System.Windows.Forms.ColumnHeader();
            this.ToolStripMenuItemRegisterNew = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuRegisterCurrent = new System.Windows.Forms.ToolStripMenuItem();
            this.tabPageStock = new System.Windows.Forms.TabPage();
            this.splitContainer16 = new System.Windows.Forms.SplitContainer();
            this.comboBoxTemplateServiceSupplier = new System.Windows.Forms.ComboBox();
            this.labelTemplateServiceSupplier = new System.Windows.Forms.Label();
            this.comboBoxTemplateAgreementSupplier = new System.Windows.Forms.ComboBox();
            this.labelTemplateAgreementSupplier = new System.Windows.Forms.Label();
            this.buttonStockNote = new System.Windows.Forms.Button();
            this.buttonStockComment = new System.Windows.Forms.Button();
            this.groupBoxStockTransaction = new System.Windows.Forms.GroupBox();
            this.textBoxStockTransactionBalance = new System.Windows.Forms.TextBox();
            this.labelStockTransactionBalance = new System.Windows.Forms.Label();
            this.labelStockQuantity = new System.Windows.Forms.Label();
            this.comboBoxStockSupplier = new System.Windows.Forms.ComboBox();
            this.textBoxStockQuantity = new System.Windows.Forms.TextBox();
            this.labelStockSupplier = new System.Windows.Forms.Label();
            this.dateTimePickerStockDate = new System.Windows.Forms.DateTimePicker();
            this.labelStockDate = new System.Windows.Forms.Label();
            this.comboBoxStockDescription = new System.Windows.Forms.ComboBox();
            this.labelStockDescription = new System.Windows.Forms.Label();
            this.groupBoxStockTemplate = new System.Windows.Forms.GroupBox();
            this.labelStockValue = new System.Windows.Forms.Label();
            this.textBoxStockValue = new System.Windows.Forms.TextBox();
            this.labelStockUnit = new System.Windows.Forms.Label();
            this.textBoxStockUnit = new System.Windows.Forms.TextBox();
            this.labelStockBalance = new System.Windows.Forms.Label();
            this.textBoxStockBalance = new System.Windows.Forms.TextBox();
            this.textBoxStockTemplateName = new System.Windows.Forms.TextBox();
            this.labelStockTemplateNumber = new System.Windows.Forms.Label();
            this.labelStockTemplateName = new System.Windows.Forms.Label();
            this.textBoxStockTemplateNumber = new System.Windows.Forms.TextBox();
            this.buttonStockClear = new System.Windows.Forms.Button();
            this.buttonStockDelete = new System.Windows.Forms.Button();
            this.buttonStockSaveChanges = new System.Windows.Forms.Button();
            this.buttonStockSaveNew = new System.Windows.Forms.Button();
            this.listViewStockTransaction = new System.Windows.Forms.ListView();
            this.columnHeader160 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader161 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader162 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader163 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader164 = new System.Windows.Forms.ColumnHeader();
            this.listViewStockTemplate = new System.Windows.Forms.ListView();
            this.columnHeader157 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader158 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader159 = new System.Windows.Forms.ColumnHeader();
            this.buttonStockOrder = new System.Windows.Forms.Button();
            this.labelStockCurrency = new System.Windows.Forms.Label();
            this.textBoxStockCurrency = new System.Windows.Forms.TextBox();
            this.toolStripMenuItemStockTransaction = new System.Windows.Forms.ToolStripMenuItem();
            this.columnHeader165 = new System.Windows.Forms.ColumnHeader();
            this.buttonScript4 = new System.Windows.Forms.Button();
            this.buttonScript3 = new System.Windows.Forms.Button();
            this.buttonScript2 = new System.Windows.Forms.Button();
            this.buttonScript1 = new System.Windows.Forms.Button();
            this.ToolStripMenuItemImportOrder = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemImportOrderService = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemImportOrderAgreement = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemImportOrderFee = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemProcessButtons = new System.Windows.Forms.ToolStripMenuItem();
            this.columnHeader166 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader167 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader168 = new System.Windows.Forms.ColumnHeader();
            this.buttonOrderServiceStock = new System.Windows.Forms.Button();
            this.StripMenuItemOrder = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemOrderAddToCustomer = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemOrderAddToBill = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemOrderAddToBillRemind = new System.Windows.Forms.ToolStripMenuItem();
            this.labelStockLocation = new System.Windows.Forms.Label();
            this.textBoxStockLocation = new System.Windows.Forms.TextBox();
            this.labelStockWarehouse = new System.Windows.Forms.Label();
            this.textBoxStockWarehouse = new System.Windows.Forms.TextBox();
            this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemImportAutomatic = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripCustomerComboBox = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemCustomerRefresh = new System.Windows.Forms.ToolStripMenuItem();
            this.columnHeader169 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader170 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader171 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader172 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader173 = new System.Windows.Forms.ColumnHeader();
            this.toolStripMenuItemCustomerList = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTextDocument = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemTextDocumentCreate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTextDocumentMassCreate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPrintLabel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPrintCustomerLabels = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator26 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemStoredList = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemStoreCurrentList = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator27 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemCurrentTicket = new System.Windows.Forms.ToolStripMenuItem();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.contextMenuStripTicketFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemTicketSaveFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.columnHeader174 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader175 = new System.Windows.Forms.ColumnHeader();
            this.tabPageCustomerFiles = new System.Windows.Forms.TabPage();
            this.listViewCustomerFiles = new System.Windows.Forms.ListView();
            this.columnHeader176 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader177 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader178 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader179 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader180 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader181 = new System.Windows.Forms.ColumnHeader();
            this.ToolStripMenuItemTicketDeleteFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripCustomerFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemCustomerFileComment = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCustomerSaveFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCustomerDeleteFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemTicketFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCustomerFileReference = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCustomerFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.columnHeader182 = new System.Windows.Forms.ColumnHeader();
            this.toolStripSeparator29 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator30 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator28 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemFastBackupPerform = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFastBackupRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.comboBoxCustomerCity = new System.Windows.Forms.ComboBox();
            this.comboBoxCustomerBillCity = new System.Windows.Forms.ComboBox();
            this.bindingSourceCustomer = new System.Windows.Forms.BindingSource(this.components);
            this.tabControlCustomerList = new System.Windows.Forms.TabControl();
            this.tabPageCustomerListSimple = new System.Windows.Forms.TabPage();
            this.tabPageCustomerListAdvanced = new System.Windows.Forms.TabPage();
            this.dataGridViewCustomer = new System.Windows.Forms.DataGridView();
            this.toolStripMenuItemSale = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSaleColor = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripCustomerList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemCustomerListColor = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCustomerListMobile = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCustomerListEmail = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCustomerListMobileCall = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCustomerListMobileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripComboBoxColorCode = new System.Windows.Forms.ToolStripComboBox();
            this.buttonCustomerEmail = new System.Windows.Forms.Button();
            this.toolStripMenuItemCustomerListNumberOfRows = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCustomerListClear = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemColorCodeNone = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCustomerListSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCustomerListSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.tabPageCustomerSale = new System.Windows.Forms.TabPage();
            this.groupBoxCustomerListNote = new System.Windows.Forms.GroupBox();
            this.textBoxCustomerListNote = new System.Windows.Forms.TextBox();
            this.groupBoxCustomerMobile = new System.Windows.Forms.GroupBox();
            this.buttonCustomerMobileSms = new System.Windows.Forms.Button();
            this.buttonCustomerMobileOpen = new System.Windows.Forms.Button();
            this.buttonCustomerMobileEmail = new System.Windows.Forms.Button();
            this.buttonCustomerMobileCall = new System.Windows.Forms.Button();
            this.groupBoxCustomerCategory = new System.Windows.Forms.GroupBox();
            this.checkBoxCustomerListPriority = new System.Windows.Forms.CheckBox();
            this.checkBoxCustomerListReturn = new System.Windows.Forms.CheckBox();
            this.checkBoxCustomerListFinalised = new System.Windows.Forms.CheckBox();
            this.checkBoxCustomerListIgnore = new System.Windows.Forms.CheckBox();
            this.labelCustomerColorCode = new System.Windows.Forms.Label();
            this.comboBoxCustomerColorCode = new System.Windows.Forms.ComboBox();
            this.groupBoxCustomerDateTime = new System.Windows.Forms.GroupBox();
            this.checkBoxCustomerTimeTo = new System.Windows.Forms.CheckBox();
            this.dateTimePickerCustomerTimeTo = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerCustomerTimeFrom = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerCustomerDateTimeTo = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerCustomerDateTo = new System.Windows.Forms.DateTimePicker();
            this.checkBoxCustomerTimeFrom = new System.Windows.Forms.CheckBox();
            this.checkBoxCustomerDateTimeTo = new System.Windows.Forms.CheckBox();
            this.dateTimePickerCustomerDateTimeFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxCustomerDateTimeFrom = new System.Windows.Forms.CheckBox();
            this.dateTimePickerCustomerDateFrom = new System.Windows.Forms.DateTimePicker();
            this.labelCustomerAssignedReference = new System.Windows.Forms.Label();
            this.comboBoxCustomerAssignedReference = new System.Windows.Forms.ComboBox();
            this.comboBoxCustomerSearchAssignedReference = new System.Windows.Forms.ComboBox();
            this.labelCustomerSearchAssignedReference = new System.Windows.Forms.Label();
            this.labelCustomerAssignedReferenceDateTime = new System.Windows.Forms.Label();
            this.toolStripSeparator31 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemSalesTools = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCustomerListSettingsList = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCustomerListSettingsColors = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemListMobileSms = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator32 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemErrorReport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator33 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemLanguage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator34 = new System.Windows.Forms.ToolStripSeparator();
            this.labelPaymentDropFilesHere = new System.Windows.Forms.Label();
            this.ToolStripMenuItemUppdateNow = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemUpdateRemind = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonCustomerListGroups = new System.Windows.Forms.Button();
            this.buttonCustomerListSearchClear = new System.Windows.Forms.Button();
            this.toolStripMenuItemCustomerGroups = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCustomerListOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabPageMainStart = new System.Windows.Forms.TabPage();
            this.tabPageMainCustomer = new System.Windows.Forms.TabPage();
            this.tabControlCustomer = new System.Windows.Forms.TabControl();
            this.tabPageCustomer = new System.Windows.Forms.TabPage();
            this.tabPageCustomerList = new System.Windows.Forms.TabPage();
            this.labelCustomerAddress1 = new System.Windows.Forms.Label();
            this.labelCustomerName = new System.Windows.Forms.Label();
            this.labelCustomerOrganisationNumber = new System.Windows.Forms.Label();
            this.labelCustomerNumber = new System.Windows.Forms.Label();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.labelCustomerAddress2 = new System.Windows.Forms.Label();
            this.labelCustomerZipCode = new System.Windows.Forms.Label();
            this.labelCustomerCountry = new System.Windows.Forms.Label();
            this.labelCustomerCity = new System.Windows.Forms.Label();
            this.labelCustomerEmail = new System.Windows.Forms.Label();
            this.labelCustomerWeb = new System.Windows.Forms.Label();
            this.labelCustomerFax = new System.Windows.Forms.Label();
            this.labelCustomerPhone = new System.Windows.Forms.Label();
            this.textBoxCustomerEmail = new System.Windows.Forms.TextBox();
            this.textBoxCustomerWeb = new System.Windows.Forms.TextBox();
            this.textBoxCustomerFax = new System.Windows.Forms.TextBox();
            this.textBoxCustomerPhone = new System.Windows.Forms.TextBox();
            this.comboBoxCustomerCountry = new System.Windows.Forms.ComboBox();
            this.textBoxCustomerZipCode = new System.Windows.Forms.TextBox();
            this.textBoxCustomerAddress2 = new System.Windows.Forms.TextBox();
            this.textBoxCustomerAddress1 = new System.Windows.Forms.TextBox();
            this.labelCustomerPrice = new System.Windows.Forms.Label();
            this.labelCustomerTerms = new System.Windows.Forms.Label();
            this.textBoxCustomerOther = new System.Windows.Forms.TextBox();
            this.comboBoxCustomerPrice = new System.Windows.Forms.ComboBox();
            this.comboBoxCustomerTerms = new System.Windows.Forms.ComboBox();
            this.buttonCustomerSearch = new System.Windows.Forms.Button();
            this.buttonCustomerClear = new System.Windows.Forms.Button();
            this.buttonCustomerSaveChanges = new System.Windows.Forms.Button();
            this.buttonCustomerSaveNew = new System.Windows.Forms.Button();
            this.listViewCustomerList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.buttonCustomerListClear = new System.Windows.Forms.Button();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.backgroundWorkerCheckDates = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerUpdate = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerPendingCommand = new System.ComponentModel.BackgroundWorker();
            this.comboBoxCustomerSearch = new System.Windows.Forms.ComboBox();
            this.buttonCustomerDelete = new System.Windows.Forms.Button();
            this.comboBoxCustomerName = new System.Windows.Forms.ComboBox();
            this.comboBoxCustomerOrganisationNumber = new System.Windows.Forms.ComboBox();
            this.comboBoxCustomerNumber = new System.Windows.Forms.ComboBox();
            this.toolStripMenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonCustomerListSelect = new System.Windows.Forms.Button();
            this.tabPageTemplate = new System.Windows.Forms.TabPage();
            this.tabControlTemplate = new System.Windows.Forms.TabControl();
            this.tabPageTemplateService = new System.Windows.Forms.TabPage();
            this.tabPageTemplateAgreement = new System.Windows.Forms.TabPage();
            this.listViewTemplateService = new System.Windows.Forms.ListView();
            this.textBoxTemplateServiceName = new System.Windows.Forms.TextBox();
            this.textBoxTemplateServiceNumber = new System.Windows.Forms.TextBox();
            this.labelTemplateServiceName = new System.Windows.Forms.Label();
            this.labelTemplateServiceNumber = new System.Windows.Forms.Label();
            this.groupBoxTemplateServicePrice = new System.Windows.Forms.GroupBox();
            this.labelTemplateServiceNumber4 = new System.Windows.Forms.Label();
            this.labelTemplateServiceNumber3 = new System.Windows.Forms.Label();
            this.labellabelTemplateServiceNumber2 = new System.Windows.Forms.Label();
            this.labelTemplateServiceNumber1 = new System.Windows.Forms.Label();
            this.labelTemplateServicePriceNumber = new System.Windows.Forms.Label();
            this.labelTemplateServiceNumber5 = new System.Windows.Forms.Label();
            this.textBoxTemplateServicePriceName5 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateServicePriceName4 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateServicePriceName3 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateServicePriceName2 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateServicePriceName1 = new System.Windows.Forms.TextBox();
            this.labelTemplateServicePrice = new System.Windows.Forms.Label();
            this.labelTemplateServicePriceGroup = new System.Windows.Forms.Label();
            this.textBoxTemplateServicePrice5 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateServicePrice4 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateServicePrice3 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateServicePrice2 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateServicePrice1 = new System.Windows.Forms.TextBox();
            this.labelTemplateServiceUnit = new System.Windows.Forms.Label();
            this.comboBoxTemplateServiceUnit = new System.Windows.Forms.ComboBox();
            this.comboBoxTemplateServiceVat = new System.Windows.Forms.ComboBox();
            this.labelTemplateServiceVat = new System.Windows.Forms.Label();
            this.comboBoxTemplateServiceCurrency = new System.Windows.Forms.ComboBox();
            this.labelTemplateServiceCurrency = new System.Windows.Forms.Label();
            this.buttonTemplateServiceClear = new System.Windows.Forms.Button();
            this.buttonTemplateServiceDelete = new System.Windows.Forms.Button();
            this.buttonTemplateServiceSaveChanges = new System.Windows.Forms.Button();
            this.buttonTemplateServiceSaveNew = new System.Windows.Forms.Button();
            this.columnHeaderTemplateService1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTemplateService2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTemplateService3 = new System.Windows.Forms.ColumnHeader();
            this.textBoxTemplateAgreementNumber = new System.Windows.Forms.TextBox();
            this.labelTemplateAgreementNumber = new System.Windows.Forms.Label();
            this.listViewTemplateAgreement = new System.Windows.Forms.ListView();
            this.textBoxTemplateAgreementName = new System.Windows.Forms.TextBox();
            this.labelTemplateAgreementName = new System.Windows.Forms.Label();
            this.comboBoxTemplateAgreementUnit = new System.Windows.Forms.ComboBox();
            this.labelTemplateAgreementUnit = new System.Windows.Forms.Label();
            this.comboBoxTemplateAgreementVat = new System.Windows.Forms.ComboBox();
            this.labelTemplateAgreementVat = new System.Windows.Forms.Label();
            this.comboBoxTemplateAgreementCurrency = new System.Windows.Forms.ComboBox();
            this.labelTemplateAgreementCurrency = new System.Windows.Forms.Label();
            this.groupBoxTemplateAgreementPrice = new System.Windows.Forms.GroupBox();
            this.textBoxTemplateAgreementPrice5 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateAgreementPrice4 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateAgreementPrice3 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateAgreementPrice2 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateAgreementPrice1 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateAgreementPriceName5 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateAgreementPriceName4 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateAgreementPriceName3 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateAgreementPriceName2 = new System.Windows.Forms.TextBox();
            this.textBoxTemplateAgreementPriceName1 = new System.Windows.Forms.TextBox();
            this.labelTemplateAgreementPrice = new System.Windows.Forms.Label();
            this.labelTemplateAgreementPriceGroup = new System.Windows.Forms.Label();
            this.labelTemplateAgreementPrice5 = new System.Windows.Forms.Label();
            this.labelTemplateAgreementPrice4 = new System.Windows.Forms.Label();
            this.labelTemplateAgreementPrice3 = new System.Windows.Forms.Label();
            this.labelTemplateAgreementPrice2 = new System.Windows.Forms.Label();
            this.labelTemplateAgreementPrice1 = new System.Windows.Forms.Label();
            this.labelTemplateAgreementNr = new System.Windows.Forms.Label();
            this.buttonTemplateAgreementClear = new System.Windows.Forms.Button();
            this.buttonTemplateAgreementDelete = new System.Windows.Forms.Button();
            this.buttonTemplateAgreementSaveChanges = new System.Windows.Forms.Button();
            this.buttonTemplateAgreementSaveNew = new System.Windows.Forms.Button();
            this.comboBoxTemplateAgreementLength = new System.Windows.Forms.ComboBox();
            this.labelTemplateAgreementLength = new System.Windows.Forms.Label();
            this.tabPageOrder = new System.Windows.Forms.TabPage();
            this.tabControlOrder = new System.Windows.Forms.TabControl();
            this.tabPageOrderService = new System.Windows.Forms.TabPage();
            this.tabPageOrderAgreement = new System.Windows.Forms.TabPage();
            this.labelOrderServiceCustomerName = new System.Windows.Forms.Label();
            this.labelOrderServiceOrganisationNumber = new System.Windows.Forms.Label();
            this.labelorderServiceCustomerNumber = new System.Windows.Forms.Label();
            this.groupBoxOrderService = new System.Windows.Forms.GroupBox();
            this.labelOrderServiceNumber = new System.Windows.Forms.Label();
            this.groupBoxOrderServiceCustomer = new System.Windows.Forms.GroupBox();
            this.labelOrderServiceName = new System.Windows.Forms.Label();
            this.labelOrderServicePrice = new System.Windows.Forms.Label();
            this.labelOrderServiceAmount = new System.Windows.Forms.Label();
            this.labelOrderServiceDiscount = new System.Windows.Forms.Label();
            this.groupBoxOrderServiceOrder = new System.Windows.Forms.GroupBox();
            this.labelOrderServiceOrderNumber = new System.Windows.Forms.Label();
            this.labelOrderServiceDateTo = new System.Windows.Forms.Label();
            this.textBoxOrderServiceTotalPrice = new System.Windows.Forms.TextBox();
            this.labelOrderServiceToralPrice = new System.Windows.Forms.Label();
            this.buttonOrderServiceClear = new System.Windows.Forms.Button();
            this.columnHeaderOrderService1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderOrderService5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderOrderService6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderOrderService7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderOrderService8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderOrderService9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderOrderService3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderOrderService4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderOrderService2 = new System.Windows.Forms.ColumnHeader();
            this.buttonOrderServiceSearch = new System.Windows.Forms.Button();
            this.toolStripMenuItemTools = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMainPrinter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPrinter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTipListView = new System.Windows.Forms.ToolTip(this.components);
            this.statusStrip.SuspendLayout();
            this.groupBoxCustomerList.SuspendLayout();
            this.groupBoxCustomerSearch.SuspendLayout();
            this.groupBoxOrderAgreementOrder.SuspendLayout();
            this.groupBoxOrderAgreement.SuspendLayout();
            this.groupBoxOrderAgreementCustomer.SuspendLayout();
            this.tabPageMainBill.SuspendLayout();
            this.tabControlBill.SuspendLayout();
            this.tabPageBill.SuspendLayout();
            this.tabPageCreditBill.SuspendLayout();
            this.tabControlCustomerExpanded.SuspendLayout();
            this.tabPageCustomerYourReference.SuspendLayout();
            this.tabPageTicket.SuspendLayout();
            this.groupBoxCustomerBill.SuspendLayout();
            this.groupBoxOrderAgreementBill.SuspendLayout();
            this.groupBoxOrderAgreementSearch.SuspendLayout();
            this.groupBoxOrderServiceBillMonitor.SuspendLayout();
            this.groupBoxBill.SuspendLayout();
            this.groupBoxBillSearch.SuspendLayout();
            this.tabPagePayment.SuspendLayout();
            this.groupBoxPaymentInfo.SuspendLayout();
            this.groupBoxTemplateServiceSearch.SuspendLayout();
            this.groupBoxPaymentSerach.SuspendLayout();
            this.tabPageMainTicket.SuspendLayout();
            this.groupBoxMainTicket.SuspendLayout();
            this.groupBoxTicketNote.SuspendLayout();
            this.groupBoxTicketSearch.SuspendLayout();
            this.tabPageTemplateFee.SuspendLayout();
            this.tabPageOrderFee.SuspendLayout();
            this.groupBoxOrderFeeSearch.SuspendLayout();
            this.groupBoxOrderFeeFollowUp.SuspendLayout();
            this.groupBoxOrderFeeOrder.SuspendLayout();
            this.groupBoxOrderFee.SuspendLayout();
            this.groupBoxOrderFeeCustomer.SuspendLayout();
            this.tabPageBillRemind.SuspendLayout();
            this.groupBoxBillRemind1.SuspendLayout();
            this.groupBoxBillRemindSearch.SuspendLayout();
            this.groupBoxCreditBill.SuspendLayout();
            this.groupBoxCreditBillSearch.SuspendLayout();
            this.tabControlPayment.SuspendLayout();
            this.tabPagePaymentIn.SuspendLayout();
            this.tabPagePaymentImport.SuspendLayout();
            this.groupBoxImportSearch.SuspendLayout();
            this.groupBoxBillRemind2.SuspendLayout();
            this.contextMenuStripListView.SuspendLayout();
            this.tabPageCustomerGroup.SuspendLayout();
            this.groupBoxCustomerGroupsOther.SuspendLayout();
            this.groupBoxCustomerGroups.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            this.splitContainer5.Panel1.SuspendLayout();
            this.splitContainer5.Panel2.SuspendLayout();
            this.splitContainer5.SuspendLayout();
            this.splitContainer6.Panel1.SuspendLayout();
            this.splitContainer6.Panel2.SuspendLayout();
            this.splitContainer6.SuspendLayout();
            this.splitContainer7.Panel1.SuspendLayout();
            this.splitContainer7.Panel2.SuspendLayout();
            this.splitContainer7.SuspendLayout();
            this.splitContainer9.Panel1.SuspendLayout();
            this.splitContainer9.Panel2.SuspendLayout();
            this.splitContainer9.SuspendLayout();
            this.splitContainer8.Panel1.SuspendLayout();
            this.splitContainer8.Panel2.SuspendLayout();
            this.splitContainer8.SuspendLayout();
            this.tabPageDocument.SuspendLayout();
            this.tabPageCustomerOther.SuspendLayout();
            this.splitContainer10.Panel1.SuspendLayout();
            this.splitContainer10.Panel2.SuspendLayout();
            this.splitContainer10.SuspendLayout();
            this.tabControlDocument.SuspendLayout();
            this.tabPageCancelConfirm.SuspendLayout();
            this.tabPageCustomerDocument.SuspendLayout();
            this.groupBoxCancelConfirm.SuspendLayout();
            this.groupBoxCancelConfirmCustomer.SuspendLayout();
            this.splitContainer11.Panel1.SuspendLayout();
            this.splitContainer11.Panel2.SuspendLayout();
            this.splitContainer11.SuspendLayout();
            this.groupBoxCancelConfirmSearch.SuspendLayout();
            this.splitContainer12.Panel1.SuspendLayout();
            this.splitContainer12.Panel2.SuspendLayout();
            this.splitContainer12.SuspendLayout();
            this.groupBoxDocumentSearch.SuspendLayout();
            this.groupBoxDocumentCustomer.SuspendLayout();
            this.groupBoxDocument.SuspendLayout();
            this.tabPageAgreementDocument.SuspendLayout();
            this.groupBoxAgreementCustomer.SuspendLayout();
            this.groupBoxAgreement.SuspendLayout();
            this.splitContainer13.Panel1.SuspendLayout();
            this.splitContainer13.Panel2.SuspendLayout();
            this.splitContainer13.SuspendLayout();
            this.splitContainer14.Panel1.SuspendLayout();
            this.splitContainer14.Panel2.SuspendLayout();
            this.splitContainer14.SuspendLayout();
            this.splitContainer15.Panel1.SuspendLayout();
            this.splitContainer15.Panel2.SuspendLayout();
            this.splitContainer15.SuspendLayout();
            this.groupBoxAgreementDocumentSearch.SuspendLayout();
            this.tabPageOffer.SuspendLayout();
            this.groupBoxOfferInformation.SuspendLayout();
            this.groupBoxOfferCustomer.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.groupBoxOfferSearch.SuspendLayout();
            this.tabPageCustomerOverview.SuspendLayout();
            this.tabPageStock.SuspendLayout();
            this.splitContainer16.Panel1.SuspendLayout();
            this.splitContainer16.Panel2.SuspendLayout();
            this.splitContainer16.SuspendLayout();
            this.groupBoxStockTransaction.SuspendLayout();
            this.groupBoxStockTemplate.SuspendLayout();
            this.contextMenuStripCustomerComboBox.SuspendLayout();
            this.contextMenuStripTicketFile.SuspendLayout();
            this.tabPageCustomerFiles.SuspendLayout();
            this.contextMenuStripCustomerFile.SuspendLayout();
            this.tabControlCustomerList.SuspendLayout();
            this.tabPageCustomerListSimple.SuspendLayout();
            this.tabPageCustomerListAdvanced.SuspendLayout();
            this.contextMenuStripCustomerList.SuspendLayout();
            this.tabPageCustomerSale.SuspendLayout();
            this.groupBoxCustomerListNote.SuspendLayout();
            this.groupBoxCustomerMobile.SuspendLayout();
            this.groupBoxCustomerCategory.SuspendLayout();
            this.groupBoxCustomerDateTime.SuspendLayout();
            this.tabControlMain.SuspendLayout();
            this.tabPageMainStart.SuspendLayout();
            this.tabPageMainCustomer.SuspendLayout();
            this.tabControlCustomer.SuspendLayout();
            this.tabPageCustomer.SuspendLayout();
            this.tabPageCustomerList.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.tabPageTemplate.SuspendLayout();
            this.tabControlTemplate.SuspendLayout();
            this.tabPageTemplateService.SuspendLayout();
            this.tabPageTemplateAgreement.SuspendLayout();
            this.groupBoxTemplateServicePrice.SuspendLayout();
            this.groupBoxTemplateAgreementPrice.SuspendLayout();
            this.tabPageOrder.SuspendLayout();
            this.tabControlOrder.SuspendLayout();
            this.tabPageOrderService.SuspendLayout();
            this.tabPageOrderAgreement.SuspendLayout();
            this.groupBoxOrderService.SuspendLayout();
            this.groupBoxOrderServiceCustomer.SuspendLayout();
            this.groupBoxOrderServiceOrder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCustomer)).BeginInit();
            this.SuspendLayout();
            // 
            // comboBoxOrderServiceYourReference
            // 
            this.comboBoxOrderServiceYourReference.Location = new System.Drawing.Point(130, 97);
            this.comboBoxOrderServiceYourReference.Name = "comboBoxOrderServiceYourReference";
            this.comboBoxOrderServiceYourReference.Size = new System.Drawing.Size(342, 21);
            this.comboBoxOrderServiceYourReference.TabIndex = 0;
            this.comboBoxOrderServiceYourReference.TextChanged += new System.EventHandler(this.comboBoxOrderServiceYourReference_TextChanged);
            // 
            // checkBoxOrderServiceTerminated
            // 
            this.checkBoxOrderServiceTerminated.Location = new System.Drawing.Point(230, 47);
            this.checkBoxOrderServiceTerminated.Name = "checkBoxOrderServiceTerminated";
            this.checkBoxOrderServiceTerminated.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderServiceTerminated.TabIndex = 1;
            this.checkBoxOrderServiceTerminated.Text = "Terminated";
            this.checkBoxOrderServiceTerminated.AutoSize = true;
            this.checkBoxOrderServiceTerminated.CheckedChanged += new System.EventHandler(this.checkBoxOrderServiceTerminated_CheckedChanged);
            // 
            // checkBoxOrderServiceBilled
            // 
            this.checkBoxOrderServiceBilled.Location = new System.Drawing.Point(130, 47);
            this.checkBoxOrderServiceBilled.Name = "checkBoxOrderServiceBilled";
            this.checkBoxOrderServiceBilled.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderServiceBilled.TabIndex = 2;
            this.checkBoxOrderServiceBilled.Text = "Billed";
            this.checkBoxOrderServiceBilled.AutoSize = true;
            this.checkBoxOrderServiceBilled.CheckedChanged += new System.EventHandler(this.checkBoxOrderServiceBilled_CheckedChanged);
            this.checkBoxOrderServiceBilled.MouseClick += new System.Windows.Forms.MouseEventHandler(this.checkBoxOrderServiceBilled_MouseClick);
            // 
            // textBoxOrderServiceUnit
            // 
            this.textBoxOrderServiceUnit.Location = new System.Drawing.Point(186, 72);
            this.textBoxOrderServiceUnit.Name = "textBoxOrderServiceUnit";
            this.textBoxOrderServiceUnit.Size = new System.Drawing.Size(60, 20);
            this.textBoxOrderServiceUnit.TabIndex = 3;
            // 
            // comboBoxOrderServiceOurReference
            // 
            this.comboBoxOrderServiceOurReference.Location = new System.Drawing.Point(100, 99);
            this.comboBoxOrderServiceOurReference.Name = "comboBoxOrderServiceOurReference";
            this.comboBoxOrderServiceOurReference.Size = new System.Drawing.Size(344, 21);
            this.comboBoxOrderServiceOurReference.TabIndex = 4;
            this.comboBoxOrderServiceOurReference.TextChanged += new System.EventHandler(this.comboBoxOrderServiceOurReference_TextChanged);
            // 
            // textBoxOrderServiceOther
            // 
            this.textBoxOrderServiceOther.Location = new System.Drawing.Point(4, 18);
            this.textBoxOrderServiceOther.Name = "textBoxOrderServiceOther";
            this.textBoxOrderServiceOther.Size = new System.Drawing.Size(1195, 38);
            this.textBoxOrderServiceOther.TabIndex = 0;
            this.textBoxOrderServiceOther.TextChanged += new System.EventHandler(this.textBoxOrderServiceOther_TextChanged);
            // 
            // textBoxOrderServiceDescription
            // 
            this.textBoxOrderServiceDescription.Location = new System.Drawing.Point(100, 180);
            this.textBoxOrderServiceDescription.Name = "textBoxOrderServiceDescription";
            this.textBoxOrderServiceDescription.Size = new System.Drawing.Size(521, 20);
            this.textBoxOrderServiceDescription.TabIndex = 5;
            this.textBoxOrderServiceDescription.TextChanged += new System.EventHandler(this.textBoxOrderServiceDescription_TextChanged);
            // 
            // textBoxOrderServiceCurrency
            // 
            this.textBoxOrderServiceCurrency.Location = new System.Drawing.Point(530, 91);
            this.textBoxOrderServiceCurrency.Name = "textBoxOrderServiceCurrency";
            this.textBoxOrderServiceCurrency.Size = new System.Drawing.Size(85, 20);
            this.textBoxOrderServiceCurrency.TabIndex = 6;
            // 
            // labelOrderServiceCurrency
            // 
            this.labelOrderServiceCurrency.Location = new System.Drawing.Point(451, 91);
            this.labelOrderServiceCurrency.Name = "labelOrderServiceCurrency";
            this.labelOrderServiceCurrency.Size = new System.Drawing.Size(100, 13);
            this.labelOrderServiceCurrency.TabIndex = 7;
            this.labelOrderServiceCurrency.Text = "Currency";
            this.labelOrderServiceCurrency.AutoSize = true;
            // 
            // textBoxOrderServiceVat
            // 
            this.textBoxOrderServiceVat.Location = new System.Drawing.Point(530, 114);
            this.textBoxOrderServiceVat.Name = "textBoxOrderServiceVat";
            this.textBoxOrderServiceVat.Size = new System.Drawing.Size(85, 20);
            this.textBoxOrderServiceVat.TabIndex = 8;
            // 
            // labelOrderServiceVat
            // 
            this.labelOrderServiceVat.Location = new System.Drawing.Point(451, 117);
            this.labelOrderServiceVat.Name = "labelOrderServiceVat";
            this.labelOrderServiceVat.Size = new System.Drawing.Size(100, 13);
            this.labelOrderServiceVat.TabIndex = 9;
            this.labelOrderServiceVat.Text = "Vat";
            this.labelOrderServiceVat.AutoSize = true;
            // 
            // checkBoxOrderServiceSearchProduct
            // 
            this.checkBoxOrderServiceSearchProduct.Location = new System.Drawing.Point(720, 17);
            this.checkBoxOrderServiceSearchProduct.Name = "checkBoxOrderServiceSearchProduct";
            this.checkBoxOrderServiceSearchProduct.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderServiceSearchProduct.TabIndex = 10;
            this.checkBoxOrderServiceSearchProduct.Text = "Search Product";
            this.checkBoxOrderServiceSearchProduct.AutoSize = true;
            // 
            // checkBoxOrderServiceSearchCustomer
            // 
            this.checkBoxOrderServiceSearchCustomer.Location = new System.Drawing.Point(575, 17);
            this.checkBoxOrderServiceSearchCustomer.Name = "checkBoxOrderServiceSearchCustomer";
            this.checkBoxOrderServiceSearchCustomer.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderServiceSearchCustomer.TabIndex = 11;
            this.checkBoxOrderServiceSearchCustomer.Text = "Search Customer";
            this.checkBoxOrderServiceSearchCustomer.AutoSize = true;
            // 
            // checkBoxOrderServiceSearchDate
            // 
            this.checkBoxOrderServiceSearchDate.Location = new System.Drawing.Point(6, 17);
            this.checkBoxOrderServiceSearchDate.Name = "checkBoxOrderServiceSearchDate";
            this.checkBoxOrderServiceSearchDate.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderServiceSearchDate.TabIndex = 12;
            this.checkBoxOrderServiceSearchDate.Text = "Search Date";
            this.checkBoxOrderServiceSearchDate.AutoSize = true;
            // 
            // textBoxOrderServiceReference
            // 
            this.textBoxOrderServiceReference.Location = new System.Drawing.Point(529, 143);
            this.textBoxOrderServiceReference.Name = "textBoxOrderServiceReference";
            this.textBoxOrderServiceReference.Size = new System.Drawing.Size(85, 20);
            this.textBoxOrderServiceReference.TabIndex = 13;
            this.textBoxOrderServiceReference.TextChanged += new System.EventHandler(this.textBoxOrderServiceReference_TextChanged);
            // 
            // comboBoxOrderServiceSupplier
            // 
            this.comboBoxOrderServiceSupplier.Location = new System.Drawing.Point(100, 153);
            this.comboBoxOrderServiceSupplier.Name = "comboBoxOrderServiceSupplier";
            this.comboBoxOrderServiceSupplier.Size = new System.Drawing.Size(344, 21);
            this.comboBoxOrderServiceSupplier.TabIndex = 14;
            this.comboBoxOrderServiceSupplier.TextChanged += new System.EventHandler(this.comboBoxOrderServiceSupplier_TextChanged);
            // 
            // comboBoxOrderServiceCampaign
            // 
            this.comboBoxOrderServiceCampaign.Location = new System.Drawing.Point(100, 126);
            this.comboBoxOrderServiceCampaign.Name = "comboBoxOrderServiceCampaign";
            this.comboBoxOrderServiceCampaign.Size = new System.Drawing.Size(344, 21);
            this.comboBoxOrderServiceCampaign.TabIndex = 15;
            this.comboBoxOrderServiceCampaign.TextChanged += new System.EventHandler(this.comboBoxOrderServiceCampaign_TextChanged);
            // 
            // textBoxTemp
            // 
            this.textBoxTemp.Location = new System.Drawing.Point(6, 20);
            this.textBoxTemp.Name = "textBoxTemp";
            this.textBoxTemp.Size = new System.Drawing.Size(100, 20);
            this.textBoxTemp.TabIndex = 0;
            // 
            // buttonOrderServiceBill
            // 
            this.buttonOrderServiceBill.Location = new System.Drawing.Point(356, 18);
            this.buttonOrderServiceBill.Name = "buttonOrderServiceBill";
            this.buttonOrderServiceBill.Size = new System.Drawing.Size(75, 23);
            this.buttonOrderServiceBill.TabIndex = 16;
            this.buttonOrderServiceBill.Text = "Bill";
            this.buttonOrderServiceBill.Click += new System.EventHandler(this.buttonOrderServiceBill_Click);
            this.buttonOrderServiceBill.EnabledChanged += new System.EventHandler(this.buttonOrderServiceBill_EnabledChanged);
            // 
            // buttonOrderServiceNote
            // 
            this.buttonOrderServiceNote.Location = new System.Drawing.Point(1125, 122);
            this.buttonOrderServiceNote.Name = "buttonOrderServiceNote";
            this.buttonOrderServiceNote.Size = new System.Drawing.Size(89, 23);
            this.buttonOrderServiceNote.TabIndex = 0;
            this.buttonOrderServiceNote.Text = "Note";
            this.buttonOrderServiceNote.Click += new System.EventHandler(this.buttonOrderServiceNote_Click);
            this.buttonOrderServiceNote.EnabledChanged += new System.EventHandler(this.buttonOrderServiceNote_EnabledChanged);
            // 
            // webBrowserMain
            // 
            this.webBrowserMain.Location = new System.Drawing.Point(6, 6);
            this.webBrowserMain.Name = "webBrowserMain";
            this.webBrowserMain.TabIndex = 0;
            this.webBrowserMain.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowserMain_Navigating);
            // 
            // buttonOrderServiceOffer
            // 
            this.buttonOrderServiceOffer.Location = new System.Drawing.Point(1125, 151);
            this.buttonOrderServiceOffer.Name = "buttonOrderServiceOffer";
            this.buttonOrderServiceOffer.Size = new System.Drawing.Size(89, 23);
            this.buttonOrderServiceOffer.TabIndex = 1;
            this.buttonOrderServiceOffer.Text = "Offer";
            this.buttonOrderServiceOffer.EnabledChanged += new System.EventHandler(this.buttonOrderServiceOffer_EnabledChanged);
            this.buttonOrderServiceOffer.Click += new System.EventHandler(this.buttonOrderOffer_Click);
            // 
            // backgroundWorkerDownloadPages
            // 
            // 
            // comboBoxOrderServiceCustomerName
            // 
            this.comboBoxOrderServiceCustomerName.Location = new System.Drawing.Point(130, 71);
            this.comboBoxOrderServiceCustomerName.Name = "comboBoxOrderServiceCustomerName";
            this.comboBoxOrderServiceCustomerName.Size = new System.Drawing.Size(342, 21);
            this.comboBoxOrderServiceCustomerName.TabIndex = 0;
            this.comboBoxOrderServiceCustomerName.DropDownClosed += new System.EventHandler(this.comboBoxOrderServiceCustomer_DropDownClosed);
            this.comboBoxOrderServiceCustomerName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // comboBoxOrderServiceOrganisationNumber
            // 
            this.comboBoxOrderServiceOrganisationNumber.Location = new System.Drawing.Point(130, 45);
            this.comboBoxOrderServiceOrganisationNumber.Name = "comboBoxOrderServiceOrganisationNumber";
            this.comboBoxOrderServiceOrganisationNumber.Size = new System.Drawing.Size(270, 21);
            this.comboBoxOrderServiceOrganisationNumber.TabIndex = 17;
            this.comboBoxOrderServiceOrganisationNumber.DropDownClosed += new System.EventHandler(this.comboBoxOrderServiceCustomer_DropDownClosed);
            this.comboBoxOrderServiceOrganisationNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // comboBoxOrderServiceCustomerNumber
            // 
            this.comboBoxOrderServiceCustomerNumber.Location = new System.Drawing.Point(130, 19);
            this.comboBoxOrderServiceCustomerNumber.Name = "comboBoxOrderServiceCustomerNumber";
            this.comboBoxOrderServiceCustomerNumber.Size = new System.Drawing.Size(270, 21);
            this.comboBoxOrderServiceCustomerNumber.TabIndex = 1;
            this.comboBoxOrderServiceCustomerNumber.TextChanged += new System.EventHandler(this.comboBoxOrderServiceCustomerNumber_TextChanged);
            this.comboBoxOrderServiceCustomerNumber.DropDownClosed += new System.EventHandler(this.comboBoxOrderServiceCustomer_DropDownClosed);
            this.comboBoxOrderServiceCustomerNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // comboBoxOrderServiceName
            // 
            this.comboBoxOrderServiceName.Location = new System.Drawing.Point(100, 45);
            this.comboBoxOrderServiceName.Name = "comboBoxOrderServiceName";
            this.comboBoxOrderServiceName.Size = new System.Drawing.Size(325, 21);
            this.comboBoxOrderServiceName.TabIndex = 18;
            this.comboBoxOrderServiceName.DropDownClosed += new System.EventHandler(this.UpdateTemplateServiceComboBoxes_DropDownClosed);
            // 
            // comboBoxOrderServiceNumber
            // 
            this.comboBoxOrderServiceNumber.Location = new System.Drawing.Point(100, 18);
            this.comboBoxOrderServiceNumber.Name = "comboBoxOrderServiceNumber";
            this.comboBoxOrderServiceNumber.Size = new System.Drawing.Size(246, 21);
            this.comboBoxOrderServiceNumber.TabIndex = 19;
            this.comboBoxOrderServiceNumber.SelectedIndexChanged += new System.EventHandler(this.comboBoxOrderServiceNumber_SelectedIndexChanged);
            this.comboBoxOrderServiceNumber.DropDownClosed += new System.EventHandler(this.UpdateTemplateServiceComboBoxes_DropDownClosed);
            // 
            // comboBoxOrderServiceAmount
            // 
            this.comboBoxOrderServiceAmount.Location = new System.Drawing.Point(100, 72);
            this.comboBoxOrderServiceAmount.Name = "comboBoxOrderServiceAmount";
            this.comboBoxOrderServiceAmount.Size = new System.Drawing.Size(80, 21);
            this.comboBoxOrderServiceAmount.TabIndex = 20;
            this.comboBoxOrderServiceAmount.Enter += new System.EventHandler(this.comboBoxOrderServiceAmount_Enter);
            this.comboBoxOrderServiceAmount.Leave += new System.EventHandler(this.comboBoxOrderServiceAmount_Leave);
            this.comboBoxOrderServiceAmount.TextChanged += new System.EventHandler(this.textBoxOrder_UpdateTotalprice);
            // 
            // textBoxOrderServicePrice
            // 
            this.textBoxOrderServicePrice.Location = new System.Drawing.Point(531, 16);
            this.textBoxOrderServicePrice.Name = "textBoxOrderServicePrice";
            this.textBoxOrderServicePrice.Size = new System.Drawing.Size(85, 20);
            this.textBoxOrderServicePrice.TabIndex = 21;
            this.textBoxOrderServicePrice.Leave += new System.EventHandler(this.textBoxOrderServicePrice_Leave);
            this.textBoxOrderServicePrice.TextChanged += new System.EventHandler(this.textBoxOrder_UpdateTotalprice);
            // 
            // labelOrderServiceOrderDate
            // 
            this.labelOrderServiceOrderDate.Location = new System.Drawing.Point(230, 20);
            this.labelOrderServiceOrderDate.Name = "labelOrderServiceOrderDate";
            this.labelOrderServiceOrderDate.Size = new System.Drawing.Size(100, 13);
            this.labelOrderServiceOrderDate.TabIndex = 0;
            this.labelOrderServiceOrderDate.Text = "Order Date";
            this.labelOrderServiceOrderDate.AutoSize = true;
            // 
            // comboBoxOrderServiceDiscount
            // 
            this.comboBoxOrderServiceDiscount.Location = new System.Drawing.Point(530, 65);
            this.comboBoxOrderServiceDiscount.Name = "comboBoxOrderServiceDiscount";
            this.comboBoxOrderServiceDiscount.Size = new System.Drawing.Size(85, 21);
            this.comboBoxOrderServiceDiscount.TabIndex = 22;
            this.comboBoxOrderServiceDiscount.Enter += new System.EventHandler(this.comboBoxOrderServiceDiscount_Enter);
            this.comboBoxOrderServiceDiscount.Leave += new System.EventHandler(this.comboBoxOrderServiceDiscount_Leave);
            this.comboBoxOrderServiceDiscount.TextChanged += new System.EventHandler(this.textBoxOrder_UpdateTotalprice);
            // 
            // dateTimePickerOrderServiceOrderDate
            // 
            this.dateTimePickerOrderServiceOrderDate.Location = new System.Drawing.Point(310, 17);
            this.dateTimePickerOrderServiceOrderDate.Name = "dateTimePickerOrderServiceOrderDate";
            this.dateTimePickerOrderServiceOrderDate.Size = new System.Drawing.Size(220, 20);
            this.dateTimePickerOrderServiceOrderDate.TabIndex = 1;
            this.dateTimePickerOrderServiceOrderDate.ValueChanged += new System.EventHandler(this.dateTimePickerOrderServiceOrderDate_ValueChanged);
            // 
            // textBoxOrderServiceOrderNumber
            // 
            this.textBoxOrderServiceOrderNumber.Location = new System.Drawing.Point(110, 17);
            this.textBoxOrderServiceOrderNumber.Name = "textBoxOrderServiceOrderNumber";
            this.textBoxOrderServiceOrderNumber.Size = new System.Drawing.Size(100, 20);
            this.textBoxOrderServiceOrderNumber.TabIndex = 2;
            this.textBoxOrderServiceOrderNumber.TextChanged += new System.EventHandler(this.textBoxOrderServiceOrderNumber_TextChanged);
            // 
            // buttonOrderServiceDelete
            // 
            this.buttonOrderServiceDelete.Location = new System.Drawing.Point(1125, 64);
            this.buttonOrderServiceDelete.Name = "buttonOrderServiceDelete";
            this.buttonOrderServiceDelete.Size = new System.Drawing.Size(89, 23);
            this.buttonOrderServiceDelete.TabIndex = 2;
            this.buttonOrderServiceDelete.Text = "Delete";
            this.buttonOrderServiceDelete.Click += new System.EventHandler(this.buttonOrderServiceDelete_Click);
            this.buttonOrderServiceDelete.EnabledChanged += new System.EventHandler(this.buttonOrderServiceDelete_EnabledChanged);
            // 
            // buttonOrderServiceChange
            // 
            this.buttonOrderServiceChange.Location = new System.Drawing.Point(1125, 35);
            this.buttonOrderServiceChange.Name = "buttonOrderServiceChange";
            this.buttonOrderServiceChange.Size = new System.Drawing.Size(89, 23);
            this.buttonOrderServiceChange.TabIndex = 3;
            this.buttonOrderServiceChange.Text = "Change";
            this.buttonOrderServiceChange.Click += new System.EventHandler(this.buttonOrderServiceChange_Click);
            this.buttonOrderServiceChange.EnabledChanged += new System.EventHandler(this.buttonOrderServiceChange_EnabledChanged);
            // 
            // buttonOrderServiceAdd
            // 
            this.buttonOrderServiceAdd.Location = new System.Drawing.Point(1125, 6);
            this.buttonOrderServiceAdd.Name = "buttonOrderServiceAdd";
            this.buttonOrderServiceAdd.Size = new System.Drawing.Size(89, 23);
            this.buttonOrderServiceAdd.TabIndex = 4;
            this.buttonOrderServiceAdd.Text = "Add";
            this.buttonOrderServiceAdd.Click += new System.EventHandler(this.buttonOrderServiceAdd_Click);
            this.buttonOrderServiceAdd.EnabledChanged += new System.EventHandler(this.buttonOrderServiceAdd_EnabledChanged);
            // 
            // dateTimePickerOrderServiceDateTo
            // 
            this.dateTimePickerOrderServiceDateTo.Location = new System.Drawing.Point(340, 14);
            this.dateTimePickerOrderServiceDateTo.Name = "dateTimePickerOrderServiceDateTo";
            this.dateTimePickerOrderServiceDateTo.Size = new System.Drawing.Size(220, 20);
            this.dateTimePickerOrderServiceDateTo.TabIndex = 23;
            // 
            // dateTimePickerOrderServiceDateFrom
            // 
            this.dateTimePickerOrderServiceDateFrom.Location = new System.Drawing.Point(104, 14);
            this.dateTimePickerOrderServiceDateFrom.Name = "dateTimePickerOrderServiceDateFrom";
            this.dateTimePickerOrderServiceDateFrom.Size = new System.Drawing.Size(220, 20);
            this.dateTimePickerOrderServiceDateFrom.TabIndex = 24;
            this.dateTimePickerOrderServiceDateFrom.ValueChanged += new System.EventHandler(this.dateTimePickerOrderServiceDateFrom_ValueChanged);
            // 
            // listViewOrderService
            // 
            this.listViewOrderService.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderOrderService1,
            this.columnHeaderOrderService2,
            this.columnHeaderOrderService3,
            this.columnHeaderOrderService4,
            this.columnHeaderOrderService5,
            this.columnHeaderOrderService6,
            this.columnHeaderOrderService7,
            this.columnHeaderOrderService8,
            this.columnHeaderOrderService9});
            this.listViewOrderService.Location = new System.Drawing.Point(4, 47);
            this.listViewOrderService.Name = "listViewOrderService";
            this.listViewOrderService.Size = new System.Drawing.Size(1195, 439);
            this.listViewOrderService.TabIndex = 1;
            this.listViewOrderService.View = System.Windows.Forms.View.Details;
            this.listViewOrderService.FullRowSelect = true;
            this.listViewOrderService.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewOrderService_ColumnClick);
            this.listViewOrderService.ItemActivate += new System.EventHandler(this.listViewOrderService_ItemActivate);
            this.listViewOrderService.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewOrderService_MouseDown);
            // 
            // dateTimePickerOrderServiceBillDate
            // 
            this.dateTimePickerOrderServiceBillDate.Location = new System.Drawing.Point(130, 19);
            this.dateTimePickerOrderServiceBillDate.Name = "dateTimePickerOrderServiceBillDate";
            this.dateTimePickerOrderServiceBillDate.Size = new System.Drawing.Size(220, 20);
            this.dateTimePickerOrderServiceBillDate.TabIndex = 25;
            this.dateTimePickerOrderServiceBillDate.ValueChanged += new System.EventHandler(this.dateTimePickerOrderServiceBillDate_ValueChanged);
            // 
            // labelOrderServiceBillDate
            // 
            this.labelOrderServiceBillDate.Location = new System.Drawing.Point(6, 22);
            this.labelOrderServiceBillDate.Name = "labelOrderServiceBillDate";
            this.labelOrderServiceBillDate.Size = new System.Drawing.Size(100, 13);
            this.labelOrderServiceBillDate.TabIndex = 26;
            this.labelOrderServiceBillDate.Text = "Bill Date";
            this.labelOrderServiceBillDate.AutoSize = true;
            // 
            // ToolStripMenuItemCompany
            // 
            this.ToolStripMenuItemCompany.Name = "ToolStripMenuItemCompany";
            this.ToolStripMenuItemCompany.Text = "Company";
            this.ToolStripMenuItemCompany.Click += new System.EventHandler(this.företagToolStripMenuItem_Click);
            // 
            // comboBoxCustomerCompany
            // 
            this.comboBoxCustomerCompany.Location = new System.Drawing.Point(495, 6);
            this.comboBoxCustomerCompany.Name = "comboBoxCustomerCompany";
            this.comboBoxCustomerCompany.Size = new System.Drawing.Size(264, 21);
            this.comboBoxCustomerCompany.TabIndex = 0;
            this.comboBoxCustomerCompany.TextChanged += new System.EventHandler(this.comboBoxCustomerCompany_TextChanged);
            // 
            // labelCustomerCompany
            // 
            this.labelCustomerCompany.Location = new System.Drawing.Point(380, 9);
            this.labelCustomerCompany.Name = "labelCustomerCompany";
            this.labelCustomerCompany.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerCompany.TabIndex = 1;
            this.labelCustomerCompany.Text = "Company";
            this.labelCustomerCompany.AutoSize = true;
            // 
            // toolStripMenuItemSettings
            // 
            this.toolStripMenuItemSettings.Name = "toolStripMenuItemSettings";
            this.toolStripMenuItemSettings.Text = "Settings";
            this.toolStripMenuItemSettings.Click += new System.EventHandler(this.toolStripMenuItemSettings_Click);
            // 
            // toolStripMenuItemFileSettings
            // 
            this.toolStripMenuItemFileSettings.Name = "toolStripMenuItemFileSettings";
            this.toolStripMenuItemFileSettings.Text = "File Settings";
            this.toolStripMenuItemFileSettings.Click += new System.EventHandler(this.toolStripMenuItemFileSettings_Click);
            // 
            // toolStripMenuItemLogin
            // 
            this.toolStripMenuItemLogin.Name = "toolStripMenuItemLogin";
            this.toolStripMenuItemLogin.Text = "Login";
            this.toolStripMenuItemLogin.Click += new System.EventHandler(this.toolStripMenuItemLogin_Click);
            // 
            // toolStripMenuItemLogout
            // 
            this.toolStripMenuItemLogout.Name = "toolStripMenuItemLogout";
            this.toolStripMenuItemLogout.Text = "Logout";
            this.toolStripMenuItemLogout.Click += new System.EventHandler(this.toolStripMenuItemLogout_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelUser,
            this.toolStripStatusLabelUserName,
            this.toolStripSeparator5,
            this.toolStripStatusLabelProgressBar,
            this.toolStripProgressBar});
            this.statusStrip.Location = new System.Drawing.Point(136, 20);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.TabIndex = 1;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // toolStripStatusLabelUser
            // 
            this.toolStripStatusLabelUser.Name = "toolStripStatusLabelUser";
            this.toolStripStatusLabelUser.Text = "User";
            // 
            // toolStripStatusLabelUserName
            // 
            this.toolStripStatusLabelUserName.Name = "toolStripStatusLabelUserName";
            this.toolStripStatusLabelUserName.Text = "User Name";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // avslutaToolStripMenuItem
            // 
            this.avslutaToolStripMenuItem.Name = "avslutaToolStripMenuItem";
            this.avslutaToolStripMenuItem.Text = "Avsluta";
            this.avslutaToolStripMenuItem.Click += new System.EventHandler(this.avslutaToolStripMenuItem_Click);
            // 
            // groupBoxCustomerList
            // 
            this.groupBoxCustomerList.Controls.Add(this.checkBoxCustomerListPriority);
            this.groupBoxCustomerList.Controls.Add(this.checkBoxCustomerListReturn);
            this.groupBoxCustomerList.Controls.Add(this.checkBoxCustomerListFinalised);
            this.groupBoxCustomerList.Controls.Add(this.checkBoxCustomerListIgnore);
            this.groupBoxCustomerList.Controls.Add(this.buttonCustomerListClear);
            this.groupBoxCustomerList.Controls.Add(this.buttonCustomerListSelect);
            this.groupBoxCustomerList.Location = new System.Drawing.Point(6, 6);
            this.groupBoxCustomerList.Name = "groupBoxCustomerList";
            this.groupBoxCustomerList.Size = new System.Drawing.Size(300, 123);
            this.groupBoxCustomerList.TabIndex = 0;
            this.groupBoxCustomerList.Text = "Customer List";
            // 
            // groupBoxCustomerSearch
            // 
            this.groupBoxCustomerSearch.Controls.Add(this.labelCustomerSearchModifiedTo);
            this.groupBoxCustomerSearch.Controls.Add(this.dateTimePickerCustomerSearchModifiedTo);
            this.groupBoxCustomerSearch.Controls.Add(this.dateTimePickerCustomerSearchModifiedFrom);
            this.groupBoxCustomerSearch.Controls.Add(this.labelCustomerSearchCreatedTo);
            this.groupBoxCustomerSearch.Controls.Add(this.dateTimePickerCustomerSearchCreatedTo);
            this.groupBoxCustomerSearch.Controls.Add(this.dateTimePickerCustomerSearchCreatedFrom);
            this.groupBoxCustomerSearch.Controls.Add(this.textBoxCustomerSearchNumberFrom);
            this.groupBoxCustomerSearch.Controls.Add(this.checkBoxCustomerSearchNumber);
            this.groupBoxCustomerSearch.Controls.Add(this.checkBoxCustomerSearchModified);
            this.groupBoxCustomerSearch.Controls.Add(this.checkBoxCustomerSearchCreated);
            this.groupBoxCustomerSearch.Controls.Add(this.labelCustomerSearchNumber);
            this.groupBoxCustomerSearch.Controls.Add(this.textBoxCustomerSearchNumberTo);
            this.groupBoxCustomerSearch.Controls.Add(this.comboBoxCustomerSearchNameTo);
            this.groupBoxCustomerSearch.Controls.Add(this.labelCustomerSearchName);
            this.groupBoxCustomerSearch.Controls.Add(this.comboBoxCustomerSearchNameFrom);
            this.groupBoxCustomerSearch.Controls.Add(this.checkBoxCustomerSearchName);
            this.groupBoxCustomerSearch.Controls.Add(this.checkBoxCustomerSearchInactive);
            this.groupBoxCustomerSearch.Controls.Add(this.labelCustomerSearchGroup);
            this.groupBoxCustomerSearch.Controls.Add(this.labelCustomerSearchAssignedReference);
            this.groupBoxCustomerSearch.Controls.Add(this.comboBoxCustomerSearchGroup);
            this.groupBoxCustomerSearch.Controls.Add(this.buttonCustomerListGroups);
            this.groupBoxCustomerSearch.Controls.Add(this.comboBoxCustomerSearchAssignedReference);
            this.groupBoxCustomerSearch.Controls.Add(this.buttonCustomerListSearchClear);
            this.groupBoxCustomerSearch.Controls.Add(this.buttonCustomerListSearch);
            this.groupBoxCustomerSearch.Location = new System.Drawing.Point(312, 6);
            this.groupBoxCustomerSearch.Name = "groupBoxCustomerSearch";
            this.groupBoxCustomerSearch.Size = new System.Drawing.Size(898, 123);
            this.groupBoxCustomerSearch.TabIndex = 2;
            this.groupBoxCustomerSearch.Text = "Customer Search";
            // 
            // labelCustomerSearchModifiedTo
            // 
            this.labelCustomerSearchModifiedTo.Location = new System.Drawing.Point(215, 97);
            this.labelCustomerSearchModifiedTo.Name = "labelCustomerSearchModifiedTo";
            this.labelCustomerSearchModifiedTo.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerSearchModifiedTo.TabIndex = 0;
            this.labelCustomerSearchModifiedTo.Text = "-";
            this.labelCustomerSearchModifiedTo.AutoSize = true;
            // 
            // dateTimePickerCustomerSearchModifiedTo
            // 
            this.dateTimePickerCustomerSearchModifiedTo.Location = new System.Drawing.Point(230, 94);
            this.dateTimePickerCustomerSearchModifiedTo.Name = "dateTimePickerCustomerSearchModifiedTo";
            this.dateTimePickerCustomerSearchModifiedTo.Size = new System.Drawing.Size(110, 20);
            this.dateTimePickerCustomerSearchModifiedTo.TabIndex = 1;
            // 
            // dateTimePickerCustomerSearchModifiedFrom
            // 
            this.dateTimePickerCustomerSearchModifiedFrom.Location = new System.Drawing.Point(100, 94);
            this.dateTimePickerCustomerSearchModifiedFrom.Name = "dateTimePickerCustomerSearchModifiedFrom";
            this.dateTimePickerCustomerSearchModifiedFrom.Size = new System.Drawing.Size(110, 20);
            this.dateTimePickerCustomerSearchModifiedFrom.TabIndex = 2;
            this.dateTimePickerCustomerSearchModifiedFrom.ValueChanged += new System.EventHandler(this.dateTimePickerCustomerSearchModifiedFrom_ValueChanged);
            // 
            // labelCustomerSearchCreatedTo
            // 
            this.labelCustomerSearchCreatedTo.Location = new System.Drawing.Point(215, 71);
            this.labelCustomerSearchCreatedTo.Name = "labelCustomerSearchCreatedTo";
            this.labelCustomerSearchCreatedTo.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerSearchCreatedTo.TabIndex = 3;
            this.labelCustomerSearchCreatedTo.Text = "-";
            this.labelCustomerSearchCreatedTo.AutoSize = true;
            // 
            // dateTimePickerCustomerSearchCreatedTo
            // 
            this.dateTimePickerCustomerSearchCreatedTo.Location = new System.Drawing.Point(230, 68);
            this.dateTimePickerCustomerSearchCreatedTo.Name = "dateTimePickerCustomerSearchCreatedTo";
            this.dateTimePickerCustomerSearchCreatedTo.Size = new System.Drawing.Size(110, 20);
            this.dateTimePickerCustomerSearchCreatedTo.TabIndex = 4;
            // 
            // dateTimePickerCustomerSearchCreatedFrom
            // 
            this.dateTimePickerCustomerSearchCreatedFrom.Location = new System.Drawing.Point(100, 68);
            this.dateTimePickerCustomerSearchCreatedFrom.Name = "dateTimePickerCustomerSearchCreatedFrom";
            this.dateTimePickerCustomerSearchCreatedFrom.Size = new System.Drawing.Size(110, 20);
            this.dateTimePickerCustomerSearchCreatedFrom.TabIndex = 5;
            this.dateTimePickerCustomerSearchCreatedFrom.ValueChanged += new System.EventHandler(this.dateTimePickerCustomerSearchCreatedFrom_ValueChanged);
            // 
            // textBoxCustomerSearchNumberFrom
            // 
            this.textBoxCustomerSearchNumberFrom.Location = new System.Drawing.Point(100, 42);
            this.textBoxCustomerSearchNumberFrom.Name = "textBoxCustomerSearchNumberFrom";
            this.textBoxCustomerSearchNumberFrom.Size = new System.Drawing.Size(60, 20);
            this.textBoxCustomerSearchNumberFrom.TabIndex = 6;
            // 
            // checkBoxCustomerSearchNumber
            // 
            this.checkBoxCustomerSearchNumber.Location = new System.Drawing.Point(6, 44);
            this.checkBoxCustomerSearchNumber.Name = "checkBoxCustomerSearchNumber";
            this.checkBoxCustomerSearchNumber.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCustomerSearchNumber.TabIndex = 7;
            this.checkBoxCustomerSearchNumber.Text = "Number";
            this.checkBoxCustomerSearchNumber.AutoSize = true;
            // 
            // checkBoxCustomerSearchModified
            // 
            this.checkBoxCustomerSearchModified.Location = new System.Drawing.Point(6, 96);
            this.checkBoxCustomerSearchModified.Name = "checkBoxCustomerSearchModified";
            this.checkBoxCustomerSearchModified.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCustomerSearchModified.TabIndex = 8;
            this.checkBoxCustomerSearchModified.Text = "Modified";
            this.checkBoxCustomerSearchModified.AutoSize = true;
            // 
            // checkBoxCustomerSearchCreated
            // 
            this.checkBoxCustomerSearchCreated.Location = new System.Drawing.Point(6, 70);
            this.checkBoxCustomerSearchCreated.Name = "checkBoxCustomerSearchCreated";
            this.checkBoxCustomerSearchCreated.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCustomerSearchCreated.TabIndex = 9;
            this.checkBoxCustomerSearchCreated.Text = "Created";
            this.checkBoxCustomerSearchCreated.AutoSize = true;
            // 
            // labelCustomerSearchNumber
            // 
            this.labelCustomerSearchNumber.Location = new System.Drawing.Point(165, 45);
            this.labelCustomerSearchNumber.Name = "labelCustomerSearchNumber";
            this.labelCustomerSearchNumber.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerSearchNumber.TabIndex = 10;
            this.labelCustomerSearchNumber.Text = "-";
            this.labelCustomerSearchNumber.AutoSize = true;
            // 
            // textBoxCustomerSearchNumberTo
            // 
            this.textBoxCustomerSearchNumberTo.Location = new System.Drawing.Point(180, 42);
            this.textBoxCustomerSearchNumberTo.Name = "textBoxCustomerSearchNumberTo";
            this.textBoxCustomerSearchNumberTo.Size = new System.Drawing.Size(60, 20);
            this.textBoxCustomerSearchNumberTo.TabIndex = 11;
            // 
            // buttonCustomerListSearch
            // 
            this.buttonCustomerListSearch.Location = new System.Drawing.Point(803, 94);
            this.buttonCustomerListSearch.Name = "buttonCustomerListSearch";
            this.buttonCustomerListSearch.Size = new System.Drawing.Size(89, 23);
            this.buttonCustomerListSearch.TabIndex = 0;
            this.buttonCustomerListSearch.Text = "Search";
            this.buttonCustomerListSearch.Click += new System.EventHandler(this.buttonCustomerListSearch_Click);
            // 
            // comboBoxCustomerSearchNameTo
            // 
            this.comboBoxCustomerSearchNameTo.Location = new System.Drawing.Point(180, 16);
            this.comboBoxCustomerSearchNameTo.Name = "comboBoxCustomerSearchNameTo";
            this.comboBoxCustomerSearchNameTo.Size = new System.Drawing.Size(60, 21);
            this.comboBoxCustomerSearchNameTo.TabIndex = 12;
            // 
            // labelCustomerSearchName
            // 
            this.labelCustomerSearchName.Location = new System.Drawing.Point(165, 19);
            this.labelCustomerSearchName.Name = "labelCustomerSearchName";
            this.labelCustomerSearchName.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerSearchName.TabIndex = 13;
            this.labelCustomerSearchName.Text = "-";
            this.labelCustomerSearchName.AutoSize = true;
            // 
            // comboBoxCustomerSearchNameFrom
            // 
            this.comboBoxCustomerSearchNameFrom.Location = new System.Drawing.Point(100, 16);
            this.comboBoxCustomerSearchNameFrom.Name = "comboBoxCustomerSearchNameFrom";
            this.comboBoxCustomerSearchNameFrom.Size = new System.Drawing.Size(60, 21);
            this.comboBoxCustomerSearchNameFrom.TabIndex = 14;
            // 
            // checkBoxCustomerSearchName
            // 
            this.checkBoxCustomerSearchName.Location = new System.Drawing.Point(6, 18);
            this.checkBoxCustomerSearchName.Name = "checkBoxCustomerSearchName";
            this.checkBoxCustomerSearchName.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCustomerSearchName.TabIndex = 15;
            this.checkBoxCustomerSearchName.Text = "Name";
            this.checkBoxCustomerSearchName.AutoSize = true;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Name = "columnHeader4";
            this.columnHeader4.Text = "Import ID";
            // 
            // columnHeader5
            // 
            this.columnHeader5.Name = "columnHeader5";
            this.columnHeader5.Text = "Import Ocr Date";
            // 
            // comboBoxTemplateAgreementBillIntervall
            // 
            this.comboBoxTemplateAgreementBillIntervall.Location = new System.Drawing.Point(470, 32);
            this.comboBoxTemplateAgreementBillIntervall.Name = "comboBoxTemplateAgreementBillIntervall";
            this.comboBoxTemplateAgreementBillIntervall.Size = new System.Drawing.Size(80, 21);
            this.comboBoxTemplateAgreementBillIntervall.TabIndex = 0;
            this.comboBoxTemplateAgreementBillIntervall.Enter += new System.EventHandler(this.comboBoxTemplateAgreementBillIntervall_Enter);
            this.comboBoxTemplateAgreementBillIntervall.Leave += new System.EventHandler(this.comboBoxTemplateAgreementBillIntervall_Leave);
            this.comboBoxTemplateAgreementBillIntervall.TextChanged += new System.EventHandler(this.comboBoxTemplateAgreementBillIntervall_TextChanged);
            // 
            // checkBoxTemplateAgreementUpdatePrice
            // 
            this.checkBoxTemplateAgreementUpdatePrice.Location = new System.Drawing.Point(380, 109);
            this.checkBoxTemplateAgreementUpdatePrice.Name = "checkBoxTemplateAgreementUpdatePrice";
            this.checkBoxTemplateAgreementUpdatePrice.Size = new System.Drawing.Size(100, 17);
            this.checkBoxTemplateAgreementUpdatePrice.TabIndex = 1;
            this.checkBoxTemplateAgreementUpdatePrice.Text = "Update Price";
            this.checkBoxTemplateAgreementUpdatePrice.AutoSize = true;
            this.checkBoxTemplateAgreementUpdatePrice.CheckedChanged += new System.EventHandler(this.checkBoxTemplateAgreementUpdatePrice_CheckedChanged);
            // 
            // abelTemplateAgreementBillIntervall
            // 
            this.abelTemplateAgreementBillIntervall.Location = new System.Drawing.Point(380, 35);
            this.abelTemplateAgreementBillIntervall.Name = "abelTemplateAgreementBillIntervall";
            this.abelTemplateAgreementBillIntervall.Size = new System.Drawing.Size(100, 13);
            this.abelTemplateAgreementBillIntervall.TabIndex = 2;
            this.abelTemplateAgreementBillIntervall.Text = "Bill Intervall";
            this.abelTemplateAgreementBillIntervall.AutoSize = true;
            // 
            // checkBoxTemplateAgreementRenew
            // 
            this.checkBoxTemplateAgreementRenew.Location = new System.Drawing.Point(380, 86);
            this.checkBoxTemplateAgreementRenew.Name = "checkBoxTemplateAgreementRenew";
            this.checkBoxTemplateAgreementRenew.Size = new System.Drawing.Size(100, 17);
            this.checkBoxTemplateAgreementRenew.TabIndex = 3;
            this.checkBoxTemplateAgreementRenew.Text = "Renew";
            this.checkBoxTemplateAgreementRenew.AutoSize = true;
            this.checkBoxTemplateAgreementRenew.CheckedChanged += new System.EventHandler(this.checkBoxTemplateAgreementRenew_CheckedChanged);
            // 
            // textBoxTemplateServiceDescription
            // 
            this.textBoxTemplateServiceDescription.Location = new System.Drawing.Point(110, 58);
            this.textBoxTemplateServiceDescription.Name = "textBoxTemplateServiceDescription";
            this.textBoxTemplateServiceDescription.Size = new System.Drawing.Size(400, 20);
            this.textBoxTemplateServiceDescription.TabIndex = 0;
            this.textBoxTemplateServiceDescription.TextChanged += new System.EventHandler(this.textBoxTemplateServiceDescription_TextChanged);
            // 
            // labelTemplateServiceDescription
            // 
            this.labelTemplateServiceDescription.Location = new System.Drawing.Point(6, 61);
            this.labelTemplateServiceDescription.Name = "labelTemplateServiceDescription";
            this.labelTemplateServiceDescription.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateServiceDescription.TabIndex = 1;
            this.labelTemplateServiceDescription.Text = "Description";
            this.labelTemplateServiceDescription.AutoSize = true;
            // 
            // textBoxTemplateAgreementDescription
            // 
            this.textBoxTemplateAgreementDescription.Location = new System.Drawing.Point(110, 58);
            this.textBoxTemplateAgreementDescription.Name = "textBoxTemplateAgreementDescription";
            this.textBoxTemplateAgreementDescription.Size = new System.Drawing.Size(250, 20);
            this.textBoxTemplateAgreementDescription.TabIndex = 4;
            this.textBoxTemplateAgreementDescription.TextChanged += new System.EventHandler(this.textBoxTemplateAgreementDescription_TextChanged);
            // 
            // labelTemplateAgreementDescription
            // 
            this.labelTemplateAgreementDescription.Location = new System.Drawing.Point(6, 61);
            this.labelTemplateAgreementDescription.Name = "labelTemplateAgreementDescription";
            this.labelTemplateAgreementDescription.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateAgreementDescription.TabIndex = 5;
            this.labelTemplateAgreementDescription.Text = "Description";
            this.labelTemplateAgreementDescription.AutoSize = true;
            // 
            // columnHeaderTemplateAgreement1
            // 
            this.columnHeaderTemplateAgreement1.Name = "columnHeaderTemplateAgreement1";
            this.columnHeaderTemplateAgreement1.Text = "Template Agreement Number";
            // 
            // columnHeaderTemplateAgreement2
            // 
            this.columnHeaderTemplateAgreement2.Name = "columnHeaderTemplateAgreement2";
            this.columnHeaderTemplateAgreement2.Text = "Template Agreement Name";
            // 
            // columnHeaderTemplateAgreement3
            // 
            this.columnHeaderTemplateAgreement3.Name = "columnHeaderTemplateAgreement3";
            this.columnHeaderTemplateAgreement3.Text = "Template Agreement Length";
            // 
            // buttonOrderAgreementClear
            // 
            this.buttonOrderAgreementClear.Location = new System.Drawing.Point(1125, 93);
            this.buttonOrderAgreementClear.Name = "buttonOrderAgreementClear";
            this.buttonOrderAgreementClear.Size = new System.Drawing.Size(89, 23);
            this.buttonOrderAgreementClear.TabIndex = 0;
            this.buttonOrderAgreementClear.Text = "Clear";
            this.buttonOrderAgreementClear.Click += new System.EventHandler(this.buttonOrderAgreementClear_Click);
            // 
            // buttonOrderAgreementDelete
            // 
            this.buttonOrderAgreementDelete.Location = new System.Drawing.Point(1125, 64);
            this.buttonOrderAgreementDelete.Name = "buttonOrderAgreementDelete";
            this.buttonOrderAgreementDelete.Size = new System.Drawing.Size(89, 23);
            this.buttonOrderAgreementDelete.TabIndex = 1;
            this.buttonOrderAgreementDelete.Text = "Delete";
            this.buttonOrderAgreementDelete.Click += new System.EventHandler(this.buttonOrderAgreementDelete_Click);
            this.buttonOrderAgreementDelete.EnabledChanged += new System.EventHandler(this.buttonOrderAgreementDelete_EnabledChanged);
            // 
            // buttonOrderAgreementSaveChange
            // 
            this.buttonOrderAgreementSaveChange.Location = new System.Drawing.Point(1125, 35);
            this.buttonOrderAgreementSaveChange.Name = "buttonOrderAgreementSaveChange";
            this.buttonOrderAgreementSaveChange.Size = new System.Drawing.Size(89, 23);
            this.buttonOrderAgreementSaveChange.TabIndex = 2;
            this.buttonOrderAgreementSaveChange.Text = "Save Change";
            this.buttonOrderAgreementSaveChange.Click += new System.EventHandler(this.buttonOrderAgreementSaveChange_Click);
            this.buttonOrderAgreementSaveChange.EnabledChanged += new System.EventHandler(this.buttonOrderAgreementSaveChange_EnabledChanged);
            // 
            // buttonOrderAgreementAdd
            // 
            this.buttonOrderAgreementAdd.Location = new System.Drawing.Point(1125, 6);
            this.buttonOrderAgreementAdd.Name = "buttonOrderAgreementAdd";
            this.buttonOrderAgreementAdd.Size = new System.Drawing.Size(89, 23);
            this.buttonOrderAgreementAdd.TabIndex = 3;
            this.buttonOrderAgreementAdd.Text = "Add";
            this.buttonOrderAgreementAdd.Click += new System.EventHandler(this.buttonOrderAgreementAdd_Click);
            this.buttonOrderAgreementAdd.EnabledChanged += new System.EventHandler(this.buttonOrderAgreementAdd_EnabledChanged);
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(6, 20);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(100, 13);
            this.label19.TabIndex = 4;
            this.label19.Text = "";
            this.label19.AutoSize = true;
            // 
            // dateTimePickerOrderAgreementDateTo
            // 
            this.dateTimePickerOrderAgreementDateTo.Location = new System.Drawing.Point(340, 14);
            this.dateTimePickerOrderAgreementDateTo.Name = "dateTimePickerOrderAgreementDateTo";
            this.dateTimePickerOrderAgreementDateTo.Size = new System.Drawing.Size(220, 20);
            this.dateTimePickerOrderAgreementDateTo.TabIndex = 0;
            // 
            // dateTimePickerOrderAgreementDateFrom
            // 
            this.dateTimePickerOrderAgreementDateFrom.Location = new System.Drawing.Point(104, 14);
            this.dateTimePickerOrderAgreementDateFrom.Name = "dateTimePickerOrderAgreementDateFrom";
            this.dateTimePickerOrderAgreementDateFrom.Size = new System.Drawing.Size(220, 20);
            this.dateTimePickerOrderAgreementDateFrom.TabIndex = 1;
            this.dateTimePickerOrderAgreementDateFrom.ValueChanged += new System.EventHandler(this.dateTimePickerOrderAgreementDateFrom_ValueChanged);
            // 
            // listViewOrderAgreement
            // 
            this.listViewOrderAgreement.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader12,
            this.columnHeader13,
            this.columnHeader14});
            this.listViewOrderAgreement.Location = new System.Drawing.Point(4, 47);
            this.listViewOrderAgreement.Name = "listViewOrderAgreement";
            this.listViewOrderAgreement.Size = new System.Drawing.Size(1195, 347);
            this.listViewOrderAgreement.TabIndex = 0;
            this.listViewOrderAgreement.View = System.Windows.Forms.View.Details;
            this.listViewOrderAgreement.FullRowSelect = true;
            this.listViewOrderAgreement.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewOrderAgreement_ColumnClick);
            this.listViewOrderAgreement.ItemActivate += new System.EventHandler(this.listViewOrderAgreement_ItemActivate);
            this.listViewOrderAgreement.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewOrderAgreement_KeyDown);
            this.listViewOrderAgreement.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewOrderAgreement_MouseDown);
            // 
            // columnHeader6
            // 
            this.columnHeader6.Name = "columnHeader6";
            this.columnHeader6.Text = "Order Agreement Order Number";
            // 
            // columnHeader7
            // 
            this.columnHeader7.Name = "columnHeader7";
            this.columnHeader7.Text = "Order Agreement Date";
            // 
            // columnHeader8
            // 
            this.columnHeader8.Name = "columnHeader8";
            this.columnHeader8.Text = "Order Agreement Customer Number";
            // 
            // columnHeader9
            // 
            this.columnHeader9.Name = "columnHeader9";
            this.columnHeader9.Text = "Order Agreement Customer Name";
            // 
            // columnHeader10
            // 
            this.columnHeader10.Name = "columnHeader10";
            this.columnHeader10.Text = "Order Agreement Number";
            // 
            // columnHeader11
            // 
            this.columnHeader11.Name = "columnHeader11";
            this.columnHeader11.Text = "Order Agreement Name";
            // 
            // columnHeader12
            // 
            this.columnHeader12.Name = "columnHeader12";
            this.columnHeader12.Text = "Order Agreement Amount";
            // 
            // columnHeader13
            // 
            this.columnHeader13.Name = "columnHeader13";
            this.columnHeader13.Text = "Order Agreement Price";
            // 
            // columnHeader14
            // 
            this.columnHeader14.Name = "columnHeader14";
            this.columnHeader14.Text = "Order Agreement Total Price";
            // 
            // groupBoxOrderAgreementOrder
            // 
            this.groupBoxOrderAgreementOrder.Controls.Add(this.textBoxOrderAgreementOrderNumber);
            this.groupBoxOrderAgreementOrder.Controls.Add(this.dateTimePickerOrderAgreementOrderDate);
            this.groupBoxOrderAgreementOrder.Controls.Add(this.labelOrderAgreementOrderNumber);
            this.groupBoxOrderAgreementOrder.Controls.Add(this.labelOrderAgreementOrderDate);
            this.groupBoxOrderAgreementOrder.Controls.Add(this.labelOrderAgreementStartDate);
            this.groupBoxOrderAgreementOrder.Controls.Add(this.dateTimePickerOrderAgreementStartDate);
            this.groupBoxOrderAgreementOrder.Controls.Add(this.labelOrderAgreementBillStartDate);
            this.groupBoxOrderAgreementOrder.Controls.Add(this.dateTimePickerOrderAgreementBillStartDate);
            this.groupBoxOrderAgreementOrder.Location = new System.Drawing.Point(6, 3);
            this.groupBoxOrderAgreementOrder.Name = "groupBoxOrderAgreementOrder";
            this.groupBoxOrderAgreementOrder.Size = new System.Drawing.Size(1113, 46);
            this.groupBoxOrderAgreementOrder.TabIndex = 5;
            this.groupBoxOrderAgreementOrder.Text = "Order";
            // 
            // dateTimePickerOrderAgreementStartDate
            // 
            this.dateTimePickerOrderAgreementStartDate.Location = new System.Drawing.Point(570, 17);
            this.dateTimePickerOrderAgreementStartDate.Name = "dateTimePickerOrderAgreementStartDate";
            this.dateTimePickerOrderAgreementStartDate.Size = new System.Drawing.Size(210, 20);
            this.dateTimePickerOrderAgreementStartDate.TabIndex = 2;
            this.dateTimePickerOrderAgreementStartDate.EnabledChanged += new System.EventHandler(this.dateTimePickerOrderAgreementStartDate_EnabledChanged);
            this.dateTimePickerOrderAgreementStartDate.Leave += new System.EventHandler(this.dateTimePickerOrderAgreementStartDate_Leave);
            this.dateTimePickerOrderAgreementStartDate.ValueChanged += new System.EventHandler(this.dateTimePickerOrderAgreementStartDate_ValueChanged);
            // 
            // labelOrderAgreementStartDate
            // 
            this.labelOrderAgreementStartDate.Location = new System.Drawing.Point(512, 20);
            this.labelOrderAgreementStartDate.Name = "labelOrderAgreementStartDate";
            this.labelOrderAgreementStartDate.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementStartDate.TabIndex = 3;
            this.labelOrderAgreementStartDate.Text = "Start Date";
            this.labelOrderAgreementStartDate.AutoSize = true;
            // 
            // textBoxOrderAgreementOrderNumber
            // 
            this.textBoxOrderAgreementOrderNumber.Location = new System.Drawing.Point(110, 17);
            this.textBoxOrderAgreementOrderNumber.Name = "textBoxOrderAgreementOrderNumber";
            this.textBoxOrderAgreementOrderNumber.Size = new System.Drawing.Size(100, 20);
            this.textBoxOrderAgreementOrderNumber.TabIndex = 0;
            this.textBoxOrderAgreementOrderNumber.TextChanged += new System.EventHandler(this.textBoxOrderAgreementOrderNumber_TextChanged);
            // 
            // dateTimePickerOrderAgreementOrderDate
            // 
            this.dateTimePickerOrderAgreementOrderDate.Location = new System.Drawing.Point(290, 17);
            this.dateTimePickerOrderAgreementOrderDate.Name = "dateTimePickerOrderAgreementOrderDate";
            this.dateTimePickerOrderAgreementOrderDate.Size = new System.Drawing.Size(210, 20);
            this.dateTimePickerOrderAgreementOrderDate.TabIndex = 1;
            this.dateTimePickerOrderAgreementOrderDate.EnabledChanged += new System.EventHandler(this.dateTimePickerOrderAgreementOrderDate_EnabledChanged);
            this.dateTimePickerOrderAgreementOrderDate.Leave += new System.EventHandler(this.dateTimePickerOrderAgreementOrderDate_Leave);
            this.dateTimePickerOrderAgreementOrderDate.ValueChanged += new System.EventHandler(this.dateTimePickerOrderAgreementOrderDate_ValueChanged);
            // 
            // labelOrderAgreementOrderNumber
            // 
            this.labelOrderAgreementOrderNumber.Location = new System.Drawing.Point(6, 20);
            this.labelOrderAgreementOrderNumber.Name = "labelOrderAgreementOrderNumber";
            this.labelOrderAgreementOrderNumber.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementOrderNumber.TabIndex = 2;
            this.labelOrderAgreementOrderNumber.Text = "Order Number";
            this.labelOrderAgreementOrderNumber.AutoSize = true;
            // 
            // labelOrderAgreementOrderDate
            // 
            this.labelOrderAgreementOrderDate.Location = new System.Drawing.Point(222, 20);
            this.labelOrderAgreementOrderDate.Name = "labelOrderAgreementOrderDate";
            this.labelOrderAgreementOrderDate.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementOrderDate.TabIndex = 3;
            this.labelOrderAgreementOrderDate.Text = "Order Date";
            this.labelOrderAgreementOrderDate.AutoSize = true;
            // 
            // groupBoxOrderAgreement
            // 
            this.groupBoxOrderAgreement.Location = new System.Drawing.Point(490, 55);
            this.groupBoxOrderAgreement.Controls.Add(this.comboBoxOrderAgreementOurReference);
            this.groupBoxOrderAgreement.Controls.Add(this.labelOrderAgreementOurReference);
            this.groupBoxOrderAgreement.Controls.Add(this.labelOrderAgreementLength);
            this.groupBoxOrderAgreement.Controls.Add(this.labelOrderAgreementVat);
            this.groupBoxOrderAgreement.Controls.Add(this.labelOrderAgreementCurrency);
            this.groupBoxOrderAgreement.Controls.Add(this.textBoxOrderAgreementDescription);
            this.groupBoxOrderAgreement.Controls.Add(this.labelOrderAgreementDescription);
            this.groupBoxOrderAgreement.Controls.Add(this.checkBoxOrderAgreementRenew);
            this.groupBoxOrderAgreement.Controls.Add(this.checkBoxOrderAgreementUpdatePrice);
            this.groupBoxOrderAgreement.Controls.Add(this.comboBoxOrderAgreementLength);
            this.groupBoxOrderAgreement.Controls.Add(this.textBoxOrderAgreementTotalPrice);
            this.groupBoxOrderAgreement.Controls.Add(this.labelOrderAgreementTotalPrice);
            this.groupBoxOrderAgreement.Controls.Add(this.comboBoxOrderAgreementDiscount);
            this.groupBoxOrderAgreement.Controls.Add(this.labelOrderAgreementDiscount);
            this.groupBoxOrderAgreement.Controls.Add(this.textBoxOrderAgreementPrice);
            this.groupBoxOrderAgreement.Controls.Add(this.comboBoxOrderAgreementAmount);
            this.groupBoxOrderAgreement.Controls.Add(this.labelOrderAgreementAmount);
            this.groupBoxOrderAgreement.Controls.Add(this.comboBoxOrderAgreementName);
            this.groupBoxOrderAgreement.Controls.Add(this.labelOrderAgreementName);
            this.groupBoxOrderAgreement.Controls.Add(this.comboBoxOrderAgreementNumber);
            this.groupBoxOrderAgreement.Controls.Add(this.labelOrderAgreementNumber);
            this.groupBoxOrderAgreement.Controls.Add(this.labelOrderAgreementEndDate);
            this.groupBoxOrderAgreement.Controls.Add(this.labelOrderAgreementCancelTime);
            this.groupBoxOrderAgreement.Controls.Add(this.comboBoxOrderAgreementCancelTime);
            this.groupBoxOrderAgreement.Controls.Add(this.textBoxOrderAgreementVat);
            this.groupBoxOrderAgreement.Controls.Add(this.textBoxOrderAgreementCurrency);
            this.groupBoxOrderAgreement.Controls.Add(this.textBoxOrderAgreementUnit);
            this.groupBoxOrderAgreement.Controls.Add(this.textBoxOrderAgreementEnd);
            this.groupBoxOrderAgreement.Controls.Add(this.textBoxOrderAgreementStart);
            this.groupBoxOrderAgreement.Controls.Add(this.labelOrderAgreementPeriod);
            this.groupBoxOrderAgreement.Controls.Add(this.labelOrderAgreementPerPeriod);
            this.groupBoxOrderAgreement.Controls.Add(this.labelOrderAgreementPerMonth);
            this.groupBoxOrderAgreement.Controls.Add(this.textBoxOrderAgreementPeriodTotalPrice);
            this.groupBoxOrderAgreement.Controls.Add(this.textBoxOrderAgreementPeriodPrice);
            this.groupBoxOrderAgreement.Controls.Add(this.textBoxOrderAgreementMonthlyTotalPrice);
            this.groupBoxOrderAgreement.Controls.Add(this.textBoxOrderAgreementMonthlyPrice);
            this.groupBoxOrderAgreement.Controls.Add(this.labelOrderAgreementPerYear);
            this.groupBoxOrderAgreement.Controls.Add(this.comboBoxOrderAgreementSupplier);
            this.groupBoxOrderAgreement.Controls.Add(this.comboBoxOrderAgreementCampaign);
            this.groupBoxOrderAgreement.Controls.Add(this.labelOrderAgreementSupplier);
            this.groupBoxOrderAgreement.Controls.Add(this.textBoxOrderAgreementReference);
            this.groupBoxOrderAgreement.Controls.Add(this.labelOrderAgreementReference);
            this.groupBoxOrderAgreement.Controls.Add(this.labelOrderAgreementCampaign);
            this.groupBoxOrderAgreement.Controls.Add(this.buttonOrderAgreementDateChange);
            this.groupBoxOrderAgreement.Controls.Add(this.labelPrice);
            this.groupBoxOrderAgreement.Controls.Add(this.buttonOrderAgreementSearchTemplate);
            this.groupBoxOrderAgreement.Name = "groupBoxOrderAgreement";
            this.groupBoxOrderAgreement.Size = new System.Drawing.Size(628, 299);
            this.groupBoxOrderAgreement.TabIndex = 6;
            this.groupBoxOrderAgreement.Text = "Agreement";
            // 
            // comboBoxOrderAgreementOurReference
            // 
            this.comboBoxOrderAgreementOurReference.Location = new System.Drawing.Point(86, 124);
            this.comboBoxOrderAgreementOurReference.Name = "comboBoxOrderAgreementOurReference";
            this.comboBoxOrderAgreementOurReference.Size = new System.Drawing.Size(321, 21);
            this.comboBoxOrderAgreementOurReference.TabIndex = 4;
            this.comboBoxOrderAgreementOurReference.TextChanged += new System.EventHandler(this.comboBoxOrderAgreementOurReference_TextChanged);
            // 
            // labelOrderAgreementOurReference
            // 
            this.labelOrderAgreementOurReference.Location = new System.Drawing.Point(6, 127);
            this.labelOrderAgreementOurReference.Name = "labelOrderAgreementOurReference";
            this.labelOrderAgreementOurReference.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementOurReference.TabIndex = 5;
            this.labelOrderAgreementOurReference.Text = "Our Reference";
            this.labelOrderAgreementOurReference.AutoSize = true;
            // 
            // labelOrderAgreementBillIntervall
            // 
            this.labelOrderAgreementBillIntervall.Location = new System.Drawing.Point(6, 43);
            this.labelOrderAgreementBillIntervall.Name = "labelOrderAgreementBillIntervall";
            this.labelOrderAgreementBillIntervall.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementBillIntervall.TabIndex = 0;
            this.labelOrderAgreementBillIntervall.Text = "Bill Intervall";
            this.labelOrderAgreementBillIntervall.AutoSize = true;
            // 
            // labelOrderAgreementLength
            // 
            this.labelOrderAgreementLength.Location = new System.Drawing.Point(6, 154);
            this.labelOrderAgreementLength.Name = "labelOrderAgreementLength";
            this.labelOrderAgreementLength.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementLength.TabIndex = 6;
            this.labelOrderAgreementLength.Text = "Length";
            this.labelOrderAgreementLength.AutoSize = true;
            // 
            // labelOrderAgreementVat
            // 
            this.labelOrderAgreementVat.Location = new System.Drawing.Point(414, 147);
            this.labelOrderAgreementVat.Name = "labelOrderAgreementVat";
            this.labelOrderAgreementVat.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementVat.TabIndex = 7;
            this.labelOrderAgreementVat.Text = "Vat";
            this.labelOrderAgreementVat.AutoSize = true;
            // 
            // labelOrderAgreementCurrency
            // 
            this.labelOrderAgreementCurrency.Location = new System.Drawing.Point(414, 123);
            this.labelOrderAgreementCurrency.Name = "labelOrderAgreementCurrency";
            this.labelOrderAgreementCurrency.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementCurrency.TabIndex = 8;
            this.labelOrderAgreementCurrency.Text = "Currency";
            this.labelOrderAgreementCurrency.AutoSize = true;
            // 
            // textBoxOrderAgreementOther
            // 
            this.textBoxOrderAgreementOther.Location = new System.Drawing.Point(4, 18);
            this.textBoxOrderAgreementOther.Name = "textBoxOrderAgreementOther";
            this.textBoxOrderAgreementOther.Size = new System.Drawing.Size(1195, 38);
            this.textBoxOrderAgreementOther.TabIndex = 1;
            this.textBoxOrderAgreementOther.TextChanged += new System.EventHandler(this.textBoxOrderAgreementOther_TextChanged);
            // 
            // labelOrderAgreementOther
            // 
            this.labelOrderAgreementOther.Location = new System.Drawing.Point(3, 2);
            this.labelOrderAgreementOther.Name = "labelOrderAgreementOther";
            this.labelOrderAgreementOther.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementOther.TabIndex = 9;
            this.labelOrderAgreementOther.Text = "Other";
            this.labelOrderAgreementOther.AutoSize = true;
            // 
            // textBoxOrderAgreementDescription
            // 
            this.textBoxOrderAgreementDescription.Location = new System.Drawing.Point(86, 270);
            this.textBoxOrderAgreementDescription.Name = "textBoxOrderAgreementDescription";
            this.textBoxOrderAgreementDescription.Size = new System.Drawing.Size(538, 20);
            this.textBoxOrderAgreementDescription.TabIndex = 10;
            this.textBoxOrderAgreementDescription.TextChanged += new System.EventHandler(this.textBoxOrderAgreementDescription_TextChanged);
            // 
            // labelOrderAgreementDescription
            // 
            this.labelOrderAgreementDescription.Location = new System.Drawing.Point(6, 273);
            this.labelOrderAgreementDescription.Name = "labelOrderAgreementDescription";
            this.labelOrderAgreementDescription.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementDescription.TabIndex = 11;
            this.labelOrderAgreementDescription.Text = "Description";
            this.labelOrderAgreementDescription.AutoSize = true;
            // 
            // checkBoxOrderAgreementRenew
            // 
            this.checkBoxOrderAgreementRenew.Location = new System.Drawing.Point(417, 168);
            this.checkBoxOrderAgreementRenew.Name = "checkBoxOrderAgreementRenew";
            this.checkBoxOrderAgreementRenew.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderAgreementRenew.TabIndex = 12;
            this.checkBoxOrderAgreementRenew.Text = "Renew";
            this.checkBoxOrderAgreementRenew.AutoSize = true;
            this.checkBoxOrderAgreementRenew.CheckedChanged += new System.EventHandler(this.checkBoxOrderAgreementRenew_CheckedChanged);
            // 
            // comboBoxOrderAgreementBillIntervall
            // 
            this.comboBoxOrderAgreementBillIntervall.Location = new System.Drawing.Point(110, 40);
            this.comboBoxOrderAgreementBillIntervall.Name = "comboBoxOrderAgreementBillIntervall";
            this.comboBoxOrderAgreementBillIntervall.Size = new System.Drawing.Size(60, 21);
            this.comboBoxOrderAgreementBillIntervall.TabIndex = 1;
            this.comboBoxOrderAgreementBillIntervall.Enter += new System.EventHandler(this.comboBoxOrderAgreementBillIntervall_Enter);
            this.comboBoxOrderAgreementBillIntervall.Leave += new System.EventHandler(this.comboBoxOrderAgreementBillIntervall_Leave);
            this.comboBoxOrderAgreementBillIntervall.TextChanged += new System.EventHandler(this.comboBoxOrderAgreementBillIntervall_TextChanged);
            // 
            // checkBoxOrderAgreementUpdatePrice
            // 
            this.checkBoxOrderAgreementUpdatePrice.Location = new System.Drawing.Point(417, 191);
            this.checkBoxOrderAgreementUpdatePrice.Name = "checkBoxOrderAgreementUpdatePrice";
            this.checkBoxOrderAgreementUpdatePrice.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderAgreementUpdatePrice.TabIndex = 13;
            this.checkBoxOrderAgreementUpdatePrice.Text = "Update Price";
            this.checkBoxOrderAgreementUpdatePrice.AutoSize = true;
            this.checkBoxOrderAgreementUpdatePrice.CheckedChanged += new System.EventHandler(this.checkBoxOrderAgreementUpdatePrice_CheckedChanged);
            // 
            // comboBoxOrderAgreementLength
            // 
            this.comboBoxOrderAgreementLength.Location = new System.Drawing.Point(86, 151);
            this.comboBoxOrderAgreementLength.Name = "comboBoxOrderAgreementLength";
            this.comboBoxOrderAgreementLength.Size = new System.Drawing.Size(60, 21);
            this.comboBoxOrderAgreementLength.TabIndex = 14;
            this.comboBoxOrderAgreementLength.Leave += new System.EventHandler(this.comboBoxOrderAgreementLength_Leave);
            this.comboBoxOrderAgreementLength.TextChanged += new System.EventHandler(this.comboBoxOrderAgreementLength_TextChanged);
            this.comboBoxOrderAgreementLength.Enter += new System.EventHandler(this.comboBoxOrderAgreementLength_Enter);
            // 
            // textBoxOrderAgreementTotalPrice
            // 
            this.textBoxOrderAgreementTotalPrice.Location = new System.Drawing.Point(555, 49);
            this.textBoxOrderAgreementTotalPrice.Name = "textBoxOrderAgreementTotalPrice";
            this.textBoxOrderAgreementTotalPrice.Size = new System.Drawing.Size(67, 20);
            this.textBoxOrderAgreementTotalPrice.TabIndex = 15;
            // 
            // labelOrderAgreementTotalPrice
            // 
            this.labelOrderAgreementTotalPrice.Location = new System.Drawing.Point(552, 13);
            this.labelOrderAgreementTotalPrice.Name = "labelOrderAgreementTotalPrice";
            this.labelOrderAgreementTotalPrice.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementTotalPrice.TabIndex = 16;
            this.labelOrderAgreementTotalPrice.Text = "Total Price";
            this.labelOrderAgreementTotalPrice.AutoSize = true;
            // 
            // comboBoxOrderAgreementDiscount
            // 
            this.comboBoxOrderAgreementDiscount.Location = new System.Drawing.Point(481, 94);
            this.comboBoxOrderAgreementDiscount.Name = "comboBoxOrderAgreementDiscount";
            this.comboBoxOrderAgreementDiscount.Size = new System.Drawing.Size(70, 21);
            this.comboBoxOrderAgreementDiscount.TabIndex = 17;
            this.comboBoxOrderAgreementDiscount.Enter += new System.EventHandler(this.comboBoxOrderAgreementDiscount_Enter);
            this.comboBoxOrderAgreementDiscount.Leave += new System.EventHandler(this.comboBoxOrderAgreementDiscount_Leave);
            this.comboBoxOrderAgreementDiscount.TextChanged += new System.EventHandler(this.comboBoxOrderAgreementDiscount_TextChanged);
            // 
            // labelOrderAgreementDiscount
            // 
            this.labelOrderAgreementDiscount.Location = new System.Drawing.Point(414, 97);
            this.labelOrderAgreementDiscount.Name = "labelOrderAgreementDiscount";
            this.labelOrderAgreementDiscount.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementDiscount.TabIndex = 18;
            this.labelOrderAgreementDiscount.Text = "Discount";
            this.labelOrderAgreementDiscount.AutoSize = true;
            // 
            // textBoxOrderAgreementPrice
            // 
            this.textBoxOrderAgreementPrice.Location = new System.Drawing.Point(481, 49);
            this.textBoxOrderAgreementPrice.Name = "textBoxOrderAgreementPrice";
            this.textBoxOrderAgreementPrice.Size = new System.Drawing.Size(70, 20);
            this.textBoxOrderAgreementPrice.TabIndex = 19;
            this.textBoxOrderAgreementPrice.Leave += new System.EventHandler(this.textBoxOrderAgreementPrice_Leave);
            this.textBoxOrderAgreementPrice.TextChanged += new System.EventHandler(this.textBoxOrderAgreementPrice_TextChanged);
            // 
            // labelPrice
            // 
            this.labelPrice.Location = new System.Drawing.Point(478, 13);
            this.labelPrice.Name = "labelPrice";
            this.labelPrice.Size = new System.Drawing.Size(100, 13);
            this.labelPrice.TabIndex = 7;
            this.labelPrice.Text = "Price";
            this.labelPrice.AutoSize = true;
            // 
            // comboBoxOrderAgreementAmount
            // 
            this.comboBoxOrderAgreementAmount.Location = new System.Drawing.Point(86, 97);
            this.comboBoxOrderAgreementAmount.Name = "comboBoxOrderAgreementAmount";
            this.comboBoxOrderAgreementAmount.Size = new System.Drawing.Size(60, 21);
            this.comboBoxOrderAgreementAmount.TabIndex = 20;
            this.comboBoxOrderAgreementAmount.Enter += new System.EventHandler(this.comboBoxOrderAgreementAmount_Enter);
            this.comboBoxOrderAgreementAmount.Leave += new System.EventHandler(this.comboBoxOrderAgreementAmount_Leave);
            this.comboBoxOrderAgreementAmount.TextChanged += new System.EventHandler(this.comboBoxOrderAgreementAmount_TextChanged);
            // 
            // labelOrderAgreementAmount
            // 
            this.labelOrderAgreementAmount.Location = new System.Drawing.Point(6, 100);
            this.labelOrderAgreementAmount.Name = "labelOrderAgreementAmount";
            this.labelOrderAgreementAmount.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementAmount.TabIndex = 21;
            this.labelOrderAgreementAmount.Text = "Amount";
            this.labelOrderAgreementAmount.AutoSize = true;
            // 
            // comboBoxOrderAgreementName
            // 
            this.comboBoxOrderAgreementName.Location = new System.Drawing.Point(86, 70);
            this.comboBoxOrderAgreementName.Name = "comboBoxOrderAgreementName";
            this.comboBoxOrderAgreementName.Size = new System.Drawing.Size(321, 21);
            this.comboBoxOrderAgreementName.TabIndex = 22;
            this.comboBoxOrderAgreementName.DropDownClosed += new System.EventHandler(this.UpdateTemplateAgreementComboBoxes_DropDownClosed);
            // 
            // labelOrderAgreementName
            // 
            this.labelOrderAgreementName.Location = new System.Drawing.Point(6, 73);
            this.labelOrderAgreementName.Name = "labelOrderAgreementName";
            this.labelOrderAgreementName.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementName.TabIndex = 23;
            this.labelOrderAgreementName.Text = "Name";
            this.labelOrderAgreementName.AutoSize = true;
            // 
            // comboBoxOrderAgreementNumber
            // 
            this.comboBoxOrderAgreementNumber.Location = new System.Drawing.Point(86, 43);
            this.comboBoxOrderAgreementNumber.Name = "comboBoxOrderAgreementNumber";
            this.comboBoxOrderAgreementNumber.Size = new System.Drawing.Size(243, 21);
            this.comboBoxOrderAgreementNumber.TabIndex = 24;
            this.comboBoxOrderAgreementNumber.DropDownClosed += new System.EventHandler(this.UpdateTemplateAgreementComboBoxes_DropDownClosed);
            // 
            // labelOrderAgreementNumber
            // 
            this.labelOrderAgreementNumber.Location = new System.Drawing.Point(6, 46);
            this.labelOrderAgreementNumber.Name = "labelOrderAgreementNumber";
            this.labelOrderAgreementNumber.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementNumber.TabIndex = 25;
            this.labelOrderAgreementNumber.Text = "Number";
            this.labelOrderAgreementNumber.AutoSize = true;
            // 
            // groupBoxOrderAgreementCustomer
            // 
            this.groupBoxOrderAgreementCustomer.Controls.Add(this.labelOrderAgreementCustomerNumber);
            this.groupBoxOrderAgreementCustomer.Controls.Add(this.labelOrderAgreementCustomerName);
            this.groupBoxOrderAgreementCustomer.Controls.Add(this.comboBoxOrderAgreementCustomerNumber);
            this.groupBoxOrderAgreementCustomer.Controls.Add(this.comboBoxOrderAgreementCustomerName);
            this.groupBoxOrderAgreementCustomer.Controls.Add(this.buttonOrderAgreementSearchCustomer);
            this.groupBoxOrderAgreementCustomer.Controls.Add(this.labelOrderAgreementOrganisationNumber);
            this.groupBoxOrderAgreementCustomer.Controls.Add(this.comboBoxOrderAgreementOrganisationNumber);
            this.groupBoxOrderAgreementCustomer.Controls.Add(this.labelOrderAgreementYourReference);
            this.groupBoxOrderAgreementCustomer.Controls.Add(this.comboBoxOrderAgreementYourReference);
            this.groupBoxOrderAgreementCustomer.Location = new System.Drawing.Point(6, 55);
            this.groupBoxOrderAgreementCustomer.Name = "groupBoxOrderAgreementCustomer";
            this.groupBoxOrderAgreementCustomer.Size = new System.Drawing.Size(478, 126);
            this.groupBoxOrderAgreementCustomer.TabIndex = 8;
            this.groupBoxOrderAgreementCustomer.Text = "Customer";
            // 
            // comboBoxOrderAgreementYourReference
            // 
            this.comboBoxOrderAgreementYourReference.Location = new System.Drawing.Point(130, 97);
            this.comboBoxOrderAgreementYourReference.Name = "comboBoxOrderAgreementYourReference";
            this.comboBoxOrderAgreementYourReference.Size = new System.Drawing.Size(342, 21);
            this.comboBoxOrderAgreementYourReference.TabIndex = 26;
            this.comboBoxOrderAgreementYourReference.TextChanged += new System.EventHandler(this.comboBoxOrderAgreementYourReference_TextChanged);
            // 
            // labelOrderAgreementYourReference
            // 
            this.labelOrderAgreementYourReference.Location = new System.Drawing.Point(6, 100);
            this.labelOrderAgreementYourReference.Name = "labelOrderAgreementYourReference";
            this.labelOrderAgreementYourReference.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementYourReference.TabIndex = 27;
            this.labelOrderAgreementYourReference.Text = "Your Reference";
            this.labelOrderAgreementYourReference.AutoSize = true;
            // 
            // labelOrderAgreementCustomerNumber
            // 
            this.labelOrderAgreementCustomerNumber.Location = new System.Drawing.Point(6, 22);
            this.labelOrderAgreementCustomerNumber.Name = "labelOrderAgreementCustomerNumber";
            this.labelOrderAgreementCustomerNumber.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementCustomerNumber.TabIndex = 0;
            this.labelOrderAgreementCustomerNumber.Text = "Customer Number";
            this.labelOrderAgreementCustomerNumber.AutoSize = true;
            // 
            // labelOrderAgreementCustomerName
            // 
            this.labelOrderAgreementCustomerName.Location = new System.Drawing.Point(6, 74);
            this.labelOrderAgreementCustomerName.Name = "labelOrderAgreementCustomerName";
            this.labelOrderAgreementCustomerName.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementCustomerName.TabIndex = 1;
            this.labelOrderAgreementCustomerName.Text = "Customer Name";
            this.labelOrderAgreementCustomerName.AutoSize = true;
            // 
            // comboBoxOrderAgreementCustomerNumber
            // 
            this.comboBoxOrderAgreementCustomerNumber.Location = new System.Drawing.Point(130, 19);
            this.comboBoxOrderAgreementCustomerNumber.Name = "comboBoxOrderAgreementCustomerNumber";
            this.comboBoxOrderAgreementCustomerNumber.Size = new System.Drawing.Size(270, 21);
            this.comboBoxOrderAgreementCustomerNumber.TabIndex = 2;
            this.comboBoxOrderAgreementCustomerNumber.TextChanged += new System.EventHandler(this.comboBoxOrderAgreementCustomerNumber_TextChanged);
            this.comboBoxOrderAgreementCustomerNumber.DropDownClosed += new System.EventHandler(this.comboBoxOrderAgreementCustomer_DropDownClosed);
            this.comboBoxOrderAgreementCustomerNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // labelOrderAgreementOrganisationNumber
            // 
            this.labelOrderAgreementOrganisationNumber.Location = new System.Drawing.Point(6, 48);
            this.labelOrderAgreementOrganisationNumber.Name = "labelOrderAgreementOrganisationNumber";
            this.labelOrderAgreementOrganisationNumber.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementOrganisationNumber.TabIndex = 28;
            this.labelOrderAgreementOrganisationNumber.Text = "Organisation Number";
            this.labelOrderAgreementOrganisationNumber.AutoSize = true;
            // 
            // comboBoxOrderAgreementOrganisationNumber
            // 
            this.comboBoxOrderAgreementOrganisationNumber.Location = new System.Drawing.Point(130, 45);
            this.comboBoxOrderAgreementOrganisationNumber.Name = "comboBoxOrderAgreementOrganisationNumber";
            this.comboBoxOrderAgreementOrganisationNumber.Size = new System.Drawing.Size(270, 21);
            this.comboBoxOrderAgreementOrganisationNumber.TabIndex = 29;
            this.comboBoxOrderAgreementOrganisationNumber.DropDownClosed += new System.EventHandler(this.comboBoxOrderAgreementCustomer_DropDownClosed);
            this.comboBoxOrderAgreementOrganisationNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // comboBoxOrderAgreementCustomerName
            // 
            this.comboBoxOrderAgreementCustomerName.Location = new System.Drawing.Point(130, 71);
            this.comboBoxOrderAgreementCustomerName.Name = "comboBoxOrderAgreementCustomerName";
            this.comboBoxOrderAgreementCustomerName.Size = new System.Drawing.Size(342, 21);
            this.comboBoxOrderAgreementCustomerName.TabIndex = 3;
            this.comboBoxOrderAgreementCustomerName.DropDownClosed += new System.EventHandler(this.comboBoxOrderAgreementCustomer_DropDownClosed);
            this.comboBoxOrderAgreementCustomerName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // dateTimePickerOrderAgreementCanceledDate
            // 
            this.dateTimePickerOrderAgreementCanceledDate.Location = new System.Drawing.Point(110, 125);
            this.dateTimePickerOrderAgreementCanceledDate.Name = "dateTimePickerOrderAgreementCanceledDate";
            this.dateTimePickerOrderAgreementCanceledDate.Size = new System.Drawing.Size(190, 20);
            this.dateTimePickerOrderAgreementCanceledDate.TabIndex = 30;
            this.dateTimePickerOrderAgreementCanceledDate.ValueChanged += new System.EventHandler(this.dateTimePickerOrderAgreementCanceledDate_ValueChanged);
            // 
            // checkBoxOrderAgreementTerminated
            // 
            this.checkBoxOrderAgreementTerminated.Location = new System.Drawing.Point(306, 128);
            this.checkBoxOrderAgreementTerminated.Name = "checkBoxOrderAgreementTerminated";
            this.checkBoxOrderAgreementTerminated.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderAgreementTerminated.TabIndex = 31;
            this.checkBoxOrderAgreementTerminated.Text = "Terminated";
            this.checkBoxOrderAgreementTerminated.AutoSize = true;
            this.checkBoxOrderAgreementTerminated.CheckedChanged += new System.EventHandler(this.checkBoxOrderAgreementTerminated_CheckedChanged);
            // 
            // checkBoxOrderAgreementCanceled
            // 
            this.checkBoxOrderAgreementCanceled.Location = new System.Drawing.Point(6, 128);
            this.checkBoxOrderAgreementCanceled.Name = "checkBoxOrderAgreementCanceled";
            this.checkBoxOrderAgreementCanceled.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderAgreementCanceled.TabIndex = 32;
            this.checkBoxOrderAgreementCanceled.Text = "Canceled";
            this.checkBoxOrderAgreementCanceled.AutoSize = true;
            this.checkBoxOrderAgreementCanceled.CheckedChanged += new System.EventHandler(this.checkBoxOrderAgreementCanceled_CheckedChanged);
            // 
            // comboBoxTemplateAgreementCancelTime
            // 
            this.comboBoxTemplateAgreementCancelTime.Location = new System.Drawing.Point(470, 58);
            this.comboBoxTemplateAgreementCancelTime.Name = "comboBoxTemplateAgreementCancelTime";
            this.comboBoxTemplateAgreementCancelTime.Size = new System.Drawing.Size(80, 21);
            this.comboBoxTemplateAgreementCancelTime.TabIndex = 6;
            this.comboBoxTemplateAgreementCancelTime.Enter += new System.EventHandler(this.comboBoxTemplateAgreementCancelTime_Enter);
            this.comboBoxTemplateAgreementCancelTime.Leave += new System.EventHandler(this.comboBoxTemplateAgreementCancelTime_Leave);
            this.comboBoxTemplateAgreementCancelTime.TextChanged += new System.EventHandler(this.comboBoxTemplateAgreementCancelTime_TextChanged);
            // 
            // labelTemplateAgreementCancelTime
            // 
            this.labelTemplateAgreementCancelTime.Location = new System.Drawing.Point(380, 61);
            this.labelTemplateAgreementCancelTime.Name = "labelTemplateAgreementCancelTime";
            this.labelTemplateAgreementCancelTime.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateAgreementCancelTime.TabIndex = 7;
            this.labelTemplateAgreementCancelTime.Text = "Cancel Time";
            this.labelTemplateAgreementCancelTime.AutoSize = true;
            // 
            // labelOrderAgreementEndDate
            // 
            this.labelOrderAgreementEndDate.Location = new System.Drawing.Point(174, 21);
            this.labelOrderAgreementEndDate.Name = "labelOrderAgreementEndDate";
            this.labelOrderAgreementEndDate.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementEndDate.TabIndex = 33;
            this.labelOrderAgreementEndDate.Text = "-";
            this.labelOrderAgreementEndDate.AutoSize = true;
            // 
            // labelOrderAgreementCancelTime
            // 
            this.labelOrderAgreementCancelTime.Location = new System.Drawing.Point(6, 181);
            this.labelOrderAgreementCancelTime.Name = "labelOrderAgreementCancelTime";
            this.labelOrderAgreementCancelTime.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementCancelTime.TabIndex = 34;
            this.labelOrderAgreementCancelTime.Text = "Cancel Time";
            this.labelOrderAgreementCancelTime.AutoSize = true;
            // 
            // comboBoxOrderAgreementCancelTime
            // 
            this.comboBoxOrderAgreementCancelTime.Location = new System.Drawing.Point(86, 178);
            this.comboBoxOrderAgreementCancelTime.Name = "comboBoxOrderAgreementCancelTime";
            this.comboBoxOrderAgreementCancelTime.Size = new System.Drawing.Size(60, 21);
            this.comboBoxOrderAgreementCancelTime.TabIndex = 35;
            this.comboBoxOrderAgreementCancelTime.Enter += new System.EventHandler(this.comboBoxOrderAgreementCancelTime_Enter);
            this.comboBoxOrderAgreementCancelTime.Leave += new System.EventHandler(this.comboBoxOrderAgreementCancelTime_Leave);
            this.comboBoxOrderAgreementCancelTime.TextChanged += new System.EventHandler(this.comboBoxOrderAgreementCancelTime_TextChanged);
            // 
            // tabPageMainBill
            // 
            this.tabPageMainBill.Controls.Add(this.tabControlBill);
            this.tabPageMainBill.Name = "tabPageMainBill";
            this.tabPageMainBill.TabIndex = 0;
            this.tabPageMainBill.Text = "Bill";
            this.tabPageMainBill.UseVisualStyleBackColor = true;
            // 
            // tabControlBill
            // 
            this.tabControlBill.Controls.Add(this.tabPageBill);
            this.tabControlBill.Controls.Add(this.tabPageCreditBill);
            this.tabControlBill.Controls.Add(this.tabPageBillRemind);
            this.tabControlBill.Location = new System.Drawing.Point(6, 6);
            this.tabControlBill.Name = "tabControlBill";
            this.tabControlBill.TabIndex = 0;
            // 
            // tabPageBill
            // 
            this.tabPageBill.Controls.Add(this.groupBoxBill);
            this.splitContainer3.Panel2.Controls.Add(this.groupBoxBillSearch);
            this.groupBoxBill.Controls.Add(this.labelBoxBillTotalPriceExcl);
            this.tabPageBill.Controls.Add(this.buttonChangePost);
            this.tabPageBill.Controls.Add(this.splitContainer3);
            this.tabPageBill.Name = "tabPageBill";
            this.tabPageBill.TabIndex = 0;
            this.tabPageBill.Text = "Bill";
            this.tabPageBill.UseVisualStyleBackColor = true;
            // 
            // buttonBill
            // 
            this.buttonBill.Name = "buttonBill";
            this.buttonBill.Size = new System.Drawing.Size(88, 23);
            this.buttonBill.TabIndex = 0;
            this.buttonBill.Text = "Bill";
            this.buttonBill.Click += new System.EventHandler(this.buttonBill_Click);
            // 
            // listViewAgreementPost
            // 
            this.listViewAgreementPost.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderAgreementNumber,
            this.columnHeader26,
            this.columnHeader27,
            this.columnHeader28,
            this.columnHeaderTemplateName,
            this.columnHeader29,
            this.columnHeader30,
            this.columnHeader31,
            new System.Windows.Forms.ColumnHeader { Text = "Agreement Post Amount" },
            new System.Windows.Forms.ColumnHeader { Text = "Agreement Post Price" },
            new System.Windows.Forms.ColumnHeader { Text = "Agreement Post Discount" },
            new System.Windows.Forms.ColumnHeader { Text = "Agreement Post Total Price" },
            new System.Windows.Forms.ColumnHeader { Text = "Agreement Post Total Price Incl" }});
            this.listViewAgreementPost.Location = new System.Drawing.Point(4, 4);
            this.listViewAgreementPost.Name = "listViewAgreementPost";
            this.listViewAgreementPost.Size = new System.Drawing.Size(400, 150);
            this.listViewAgreementPost.TabIndex = 0;
            this.listViewAgreementPost.View = System.Windows.Forms.View.Details;
            this.listViewAgreementPost.FullRowSelect = true;
            this.listViewAgreementPost.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewAgreementPost_ColumnClick);
            this.listViewAgreementPost.ItemActivate += new System.EventHandler(this.listViewAgreementPost_ItemActivate);
            this.listViewAgreementPost.SelectedIndexChanged += new System.EventHandler(this.listViewAgreementPost_SelectedIndexChanged);
            // 
            // columnHeaderAgreementNumber
            // 
            this.columnHeaderAgreementNumber.Name = "columnHeaderAgreementNumber";
            this.columnHeaderAgreementNumber.Text = "Agreement Number";
            // 
            // columnHeaderTemplateName
            // 
            this.columnHeaderTemplateName.Name = "columnHeaderTemplateName";
            this.columnHeaderTemplateName.Text = "Template Name";
            // 
            // columnHeader26
            // 
            this.columnHeader26.Name = "columnHeader26";
            this.columnHeader26.Text = "Agreement Post Type";
            // 
            // columnHeader27
            // 
            this.columnHeader27.Name = "columnHeader27";
            this.columnHeader27.Text = "Agreement Post Number";
            // 
            // columnHeader28
            // 
            this.columnHeader28.Name = "columnHeader28";
            this.columnHeader28.Text = "Agreement Post Template Number";
            // 
            // columnHeader29
            // 
            this.columnHeader29.Name = "columnHeader29";
            this.columnHeader29.Text = "Agreement Post Bill Period";
            // 
            // columnHeader30
            // 
            this.columnHeader30.Name = "columnHeader30";
            this.columnHeader30.Text = "Agreement Post Agreement Period";
            // 
            // columnHeader31
            // 
            this.columnHeader31.Name = "columnHeader31";
            this.columnHeader31.Text = "Agreement Post Description";
            // 
            // listViewBill
            // 
            this.listViewBill.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader15,
            this.columnHeader16,
            this.columnHeader17,
            this.columnHeader18,
            this.columnHeader19,
            this.columnHeader20,
            this.columnHeader22,
            new System.Windows.Forms.ColumnHeader { Text = "Bill Terminated" },
            new System.Windows.Forms.ColumnHeader { Text = "Bill Paid" },
            new System.Windows.Forms.ColumnHeader { Text = "Bill Collect" }});
            this.listViewBill.Location = new System.Drawing.Point(4, 72);
            this.listViewBill.Name = "listViewBill";
            this.listViewBill.Size = new System.Drawing.Size(400, 150);
            this.listViewBill.TabIndex = 1;
            this.listViewBill.View = System.Windows.Forms.View.Details;
            this.listViewBill.FullRowSelect = true;
            this.listViewBill.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewBill_ColumnClick);
            this.listViewBill.ItemActivate += new System.EventHandler(this.listViewBill_ItemActivate);
            this.listViewBill.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewBill_MouseDown);
            this.listViewBill.SelectedIndexChanged += new System.EventHandler(this.listViewBill_SelectedIndexChanged);
            // 
            // columnHeader15
            // 
            this.columnHeader15.Name = "columnHeader15";
            this.columnHeader15.Text = "Bill Number";
            // 
            // columnHeader16
            // 
            this.columnHeader16.Name = "columnHeader16";
            this.columnHeader16.Text = "Bill Date";
            // 
            // columnHeader17
            // 
            this.columnHeader17.Name = "columnHeader17";
            this.columnHeader17.Text = "Bill Due Date";
            // 
            // columnHeader18
            // 
            this.columnHeader18.Name = "columnHeader18";
            this.columnHeader18.Text = "Bill Customer Number";
            // 
            // columnHeader19
            // 
            this.columnHeader19.Name = "columnHeader19";
            this.columnHeader19.Text = "Bill Customer Name";
            // 
            // columnHeader20
            // 
            this.columnHeader20.Name = "columnHeader20";
            this.columnHeader20.Text = "Bill Ocr";
            // 
            // columnHeader22
            // 
            this.columnHeader22.Name = "columnHeader22";
            this.columnHeader22.Text = "Bill Billed";
            // 
            // tabPageCreditBill
            // 
            this.tabPageCreditBill.Controls.Add(this.groupBoxCreditBill);
            this.splitContainer6.Panel2.Controls.Add(this.groupBoxCreditBillSearch);
            this.tabPageCreditBill.Controls.Add(this.splitContainer6);
            this.tabPageCreditBill.Name = "tabPageCreditBill";
            this.tabPageCreditBill.TabIndex = 1;
            this.tabPageCreditBill.Text = "Credit Bill";
            this.tabPageCreditBill.UseVisualStyleBackColor = true;
            // 
            // labelBillCustomerOCR
            // 
            this.labelBillCustomerOCR.Location = new System.Drawing.Point(6, 104);
            this.labelBillCustomerOCR.Name = "labelBillCustomerOCR";
            this.labelBillCustomerOCR.Size = new System.Drawing.Size(100, 13);
            this.labelBillCustomerOCR.TabIndex = 1;
            this.labelBillCustomerOCR.Text = "OCR";
            this.labelBillCustomerOCR.AutoSize = true;
            // 
            // labelBillCustomerBillNumber
            // 
            this.labelBillCustomerBillNumber.Location = new System.Drawing.Point(6, 16);
            this.labelBillCustomerBillNumber.Name = "labelBillCustomerBillNumber";
            this.labelBillCustomerBillNumber.Size = new System.Drawing.Size(100, 13);
            this.labelBillCustomerBillNumber.TabIndex = 2;
            this.labelBillCustomerBillNumber.Text = "Bill Number";
            this.labelBillCustomerBillNumber.AutoSize = true;
            // 
            // labelBillCustomerNumber
            // 
            this.labelBillCustomerNumber.Location = new System.Drawing.Point(6, 38);
            this.labelBillCustomerNumber.Name = "labelBillCustomerNumber";
            this.labelBillCustomerNumber.Size = new System.Drawing.Size(100, 13);
            this.labelBillCustomerNumber.TabIndex = 3;
            this.labelBillCustomerNumber.Text = "Customer No.";
            this.labelBillCustomerNumber.AutoSize = true;
            // 
            // labelBillCustomerName
            // 
            this.labelBillCustomerName.Location = new System.Drawing.Point(6, 60);
            this.labelBillCustomerName.Name = "labelBillCustomerName";
            this.labelBillCustomerName.Size = new System.Drawing.Size(100, 13);
            this.labelBillCustomerName.TabIndex = 4;
            this.labelBillCustomerName.Text = "Customer Name";
            this.labelBillCustomerName.AutoSize = true;
            // 
            // checkBoxBillBilled
            // 
            this.checkBoxBillBilled.Name = "checkBoxBillBilled";
            this.checkBoxBillBilled.Location = new System.Drawing.Point(488, 13);
            this.checkBoxBillBilled.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillBilled.TabIndex = 5;
            this.checkBoxBillBilled.Text = "Billed";
            this.checkBoxBillBilled.AutoSize = true;
            this.checkBoxBillBilled.CheckedChanged += new System.EventHandler(this.checkBoxBillBilled_CheckedChanged);
            this.checkBoxBillBilled.EnabledChanged += new System.EventHandler(this.checkBoxBillBilled_EnabledChanged);
            // 
            // textBoxBillCustomerNumber
            // 
            this.textBoxBillCustomerNumber.Location = new System.Drawing.Point(110, 35);
            this.textBoxBillCustomerNumber.Name = "textBoxBillCustomerNumber";
            this.textBoxBillCustomerNumber.Size = new System.Drawing.Size(156, 20);
            this.textBoxBillCustomerNumber.TabIndex = 6;
            // 
            // textBoxBillCustomerOCR
            // 
            this.textBoxBillCustomerOCR.Location = new System.Drawing.Point(110, 101);
            this.textBoxBillCustomerOCR.Name = "textBoxBillCustomerOCR";
            this.textBoxBillCustomerOCR.Size = new System.Drawing.Size(100, 20);
            this.textBoxBillCustomerOCR.TabIndex = 7;
            this.textBoxBillCustomerOCR.TextChanged += new System.EventHandler(this.textBoxBillCustomerOCR_TextChanged);
            // 
            // textBoxBillCustomerBillNumber
            // 
            this.textBoxBillCustomerBillNumber.Location = new System.Drawing.Point(110, 13);
            this.textBoxBillCustomerBillNumber.Name = "textBoxBillCustomerBillNumber";
            this.textBoxBillCustomerBillNumber.Size = new System.Drawing.Size(156, 20);
            this.textBoxBillCustomerBillNumber.TabIndex = 8;
            this.textBoxBillCustomerBillNumber.TextChanged += new System.EventHandler(this.textBoxBillCustomerBillNumber_TextChanged);
            // 
            // textBoxBillCustomerName
            // 
            this.textBoxBillCustomerName.Location = new System.Drawing.Point(110, 57);
            this.textBoxBillCustomerName.Name = "textBoxBillCustomerName";
            this.textBoxBillCustomerName.Size = new System.Drawing.Size(156, 20);
            this.textBoxBillCustomerName.TabIndex = 9;
            this.textBoxBillCustomerName.TextChanged += new System.EventHandler(this.textBoxBillCustomerName_TextChanged);
            // 
            // dateTimePickerBillDateTo
            // 
            this.dateTimePickerBillDateTo.Location = new System.Drawing.Point(264, 14);
            this.dateTimePickerBillDateTo.Name = "dateTimePickerBillDateTo";
            this.dateTimePickerBillDateTo.Size = new System.Drawing.Size(180, 20);
            this.dateTimePickerBillDateTo.TabIndex = 10;
            // 
            // dateTimePickerBillDateFrom
            // 
            this.dateTimePickerBillDateFrom.Location = new System.Drawing.Point(66, 14);
            this.dateTimePickerBillDateFrom.Name = "dateTimePickerBillDateFrom";
            this.dateTimePickerBillDateFrom.Size = new System.Drawing.Size(180, 20);
            this.dateTimePickerBillDateFrom.TabIndex = 11;
            this.dateTimePickerBillDateFrom.ValueChanged += new System.EventHandler(this.dateTimePickerBillDateFrom_ValueChanged);
            // 
            // dateTimePickerBillDate
            // 
            this.dateTimePickerBillDate.Name = "dateTimePickerBillDate";
            this.dateTimePickerBillDate.Location = new System.Drawing.Point(571, 31);
            this.dateTimePickerBillDate.Size = new System.Drawing.Size(165, 20);
            this.dateTimePickerBillDate.TabIndex = 12;
            this.dateTimePickerBillDate.EnabledChanged += new System.EventHandler(this.dateTimePickerBillDate_EnabledChanged);
            this.dateTimePickerBillDate.ValueChanged += new System.EventHandler(this.dateTimePickerBillDate_ValueChanged);
            // 
            // tabControlCustomerExpanded
            // 
            this.tabControlCustomerExpanded.Controls.Add(this.tabPageCustomerYourReference);
            this.tabControlCustomerExpanded.Controls.Add(this.tabPageCustomerGroup);
            this.tabControlCustomerExpanded.Controls.Add(this.tabPageCustomerOther);
            this.tabControlCustomerExpanded.Controls.Add(this.tabPageCustomerOverview);
            this.tabControlCustomerExpanded.Controls.Add(this.tabPageCustomerFiles);
            this.tabControlCustomerExpanded.Controls.Add(this.tabPageCustomerSale);
            this.tabControlCustomerExpanded.Location = new System.Drawing.Point(6, 390);
            this.tabControlCustomerExpanded.Name = "tabControlCustomerExpanded";
            this.tabControlCustomerExpanded.Size = new System.Drawing.Size(1199, 438);
            this.tabControlCustomerExpanded.TabIndex = 3;
            this.tabControlCustomerExpanded.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControlCustomerOverview_Selected);
            // 
            // tabPageCustomerYourReference
            // 
            this.tabPageCustomerYourReference.Controls.Add(this.comboBoxYourReferenceTitle);
            this.tabPageCustomerYourReference.Controls.Add(this.labelYourReferenceTitle);
            this.tabPageCustomerYourReference.Controls.Add(this.buttonYourReferenceDelete);
            this.tabPageCustomerYourReference.Controls.Add(this.buttonYourReferenceClear);
            this.tabPageCustomerYourReference.Controls.Add(this.buttonYourReferenceSaveChanges);
            this.tabPageCustomerYourReference.Controls.Add(this.buttonYourReferenceSaveNew);
            this.tabPageCustomerYourReference.Controls.Add(this.labelYourReferencePhone);
            this.tabPageCustomerYourReference.Controls.Add(this.textBoxYourReferencePhone);
            this.tabPageCustomerYourReference.Controls.Add(this.labelYourReferenceEmail);
            this.tabPageCustomerYourReference.Controls.Add(this.textBoxYourReferenceEmail);
            this.tabPageCustomerYourReference.Controls.Add(this.labelYourReferenceOther);
            this.tabPageCustomerYourReference.Controls.Add(this.textBoxYourReferenceOther);
            this.tabPageCustomerYourReference.Controls.Add(this.labelYourReferenceName);
            this.tabPageCustomerYourReference.Controls.Add(this.listViewYourReference);
            this.tabPageCustomerYourReference.Controls.Add(this.textBoxYourReferenceName);
            this.tabPageCustomerYourReference.Name = "tabPageCustomerYourReference";
            this.tabPageCustomerYourReference.TabIndex = 0;
            this.tabPageCustomerYourReference.Text = "Customer Your Reference";
            this.tabPageCustomerYourReference.UseVisualStyleBackColor = true;
            // 
            // comboBoxYourReferenceTitle
            // 
            this.comboBoxYourReferenceTitle.Location = new System.Drawing.Point(420, 32);
            this.comboBoxYourReferenceTitle.Name = "comboBoxYourReferenceTitle";
            this.comboBoxYourReferenceTitle.Size = new System.Drawing.Size(250, 20);
            this.comboBoxYourReferenceTitle.TabIndex = 0;
            this.comboBoxYourReferenceTitle.TextChanged += new System.EventHandler(this.comboBoxYourReferenceTitle_TextChanged);
            // 
            // labelYourReferenceTitle
            // 
            this.labelYourReferenceTitle.Location = new System.Drawing.Point(325, 35);
            this.labelYourReferenceTitle.Name = "labelYourReferenceTitle";
            this.labelYourReferenceTitle.Size = new System.Drawing.Size(100, 13);
            this.labelYourReferenceTitle.TabIndex = 1;
            this.labelYourReferenceTitle.Text = "Title";
            this.labelYourReferenceTitle.AutoSize = true;
            // 
            // buttonYourReferenceDelete
            // 
            this.buttonYourReferenceDelete.Location = new System.Drawing.Point(1101, 65);
            this.buttonYourReferenceDelete.Name = "buttonYourReferenceDelete";
            this.buttonYourReferenceDelete.Size = new System.Drawing.Size(89, 23);
            this.buttonYourReferenceDelete.TabIndex = 2;
            this.buttonYourReferenceDelete.Text = "Delete";
            this.buttonYourReferenceDelete.Click += new System.EventHandler(this.buttonYourReferenceDelete_Click);
            // 
            // buttonYourReferenceClear
            // 
            this.buttonYourReferenceClear.Location = new System.Drawing.Point(1101, 94);
            this.buttonYourReferenceClear.Name = "buttonYourReferenceClear";
            this.buttonYourReferenceClear.Size = new System.Drawing.Size(89, 23);
            this.buttonYourReferenceClear.TabIndex = 3;
            this.buttonYourReferenceClear.Text = "Clear";
            this.buttonYourReferenceClear.Click += new System.EventHandler(this.buttonYourReferenceClear_Click);
            // 
            // buttonYourReferenceSaveChanges
            // 
            this.buttonYourReferenceSaveChanges.Location = new System.Drawing.Point(1101, 36);
            this.buttonYourReferenceSaveChanges.Name = "buttonYourReferenceSaveChanges";
            this.buttonYourReferenceSaveChanges.Size = new System.Drawing.Size(89, 23);
            this.buttonYourReferenceSaveChanges.TabIndex = 4;
            this.buttonYourReferenceSaveChanges.Text = "Save Changes";
            this.buttonYourReferenceSaveChanges.Click += new System.EventHandler(this.buttonYourReferenceSaveChanges_Click);
            // 
            // buttonYourReferenceSaveNew
            // 
            this.buttonYourReferenceSaveNew.Location = new System.Drawing.Point(1101, 7);
            this.buttonYourReferenceSaveNew.Name = "buttonYourReferenceSaveNew";
            this.buttonYourReferenceSaveNew.Size = new System.Drawing.Size(89, 23);
            this.buttonYourReferenceSaveNew.TabIndex = 5;
            this.buttonYourReferenceSaveNew.Text = "Save New";
            this.buttonYourReferenceSaveNew.Click += new System.EventHandler(this.buttonYourReferenceSaveNew_Click);
            // 
            // labelYourReferencePhone
            // 
            this.labelYourReferencePhone.Location = new System.Drawing.Point(325, 61);
            this.labelYourReferencePhone.Name = "labelYourReferencePhone";
            this.labelYourReferencePhone.Size = new System.Drawing.Size(100, 13);
            this.labelYourReferencePhone.TabIndex = 6;
            this.labelYourReferencePhone.Text = "Phone";
            this.labelYourReferencePhone.AutoSize = true;
            // 
            // textBoxYourReferencePhone
            // 
            this.textBoxYourReferencePhone.Location = new System.Drawing.Point(420, 58);
            this.textBoxYourReferencePhone.Name = "textBoxYourReferencePhone";
            this.textBoxYourReferencePhone.Size = new System.Drawing.Size(250, 20);
            this.textBoxYourReferencePhone.TabIndex = 7;
            this.textBoxYourReferencePhone.TextChanged += new System.EventHandler(this.textBoxYourReferencePhone_TextChanged);
            // 
            // labelYourReferenceEmail
            // 
            this.labelYourReferenceEmail.Location = new System.Drawing.Point(680, 61);
            this.labelYourReferenceEmail.Name = "labelYourReferenceEmail";
            this.labelYourReferenceEmail.Size = new System.Drawing.Size(100, 13);
            this.labelYourReferenceEmail.TabIndex = 8;
            this.labelYourReferenceEmail.Text = "E-mail";
            this.labelYourReferenceEmail.AutoSize = true;
            // 
            // textBoxYourReferenceEmail
            // 
            this.textBoxYourReferenceEmail.Location = new System.Drawing.Point(740, 58);
            this.textBoxYourReferenceEmail.Name = "textBoxYourReferenceEmail";
            this.textBoxYourReferenceEmail.Size = new System.Drawing.Size(250, 20);
            this.textBoxYourReferenceEmail.TabIndex = 9;
            this.textBoxYourReferenceEmail.TextChanged += new System.EventHandler(this.textBoxYourReferenceEmail_TextChanged);
            // 
            // labelYourReferenceOther
            // 
            this.labelYourReferenceOther.Location = new System.Drawing.Point(325, 87);
            this.labelYourReferenceOther.Name = "labelYourReferenceOther";
            this.labelYourReferenceOther.Size = new System.Drawing.Size(100, 13);
            this.labelYourReferenceOther.TabIndex = 10;
            this.labelYourReferenceOther.Text = "Other";
            this.labelYourReferenceOther.AutoSize = true;
            // 
            // textBoxYourReferenceOther
            // 
            this.textBoxYourReferenceOther.Location = new System.Drawing.Point(420, 84);
            this.textBoxYourReferenceOther.Name = "textBoxYourReferenceOther";
            this.textBoxYourReferenceOther.Multiline = true;
            this.textBoxYourReferenceOther.Size = new System.Drawing.Size(667, 313);
            this.textBoxYourReferenceOther.TabIndex = 11;
            this.textBoxYourReferenceOther.TextChanged += new System.EventHandler(this.textBoxYourReferenceOther_TextChanged);
            // 
            // labelYourReferenceName
            // 
            this.labelYourReferenceName.Location = new System.Drawing.Point(325, 9);
            this.labelYourReferenceName.Name = "labelYourReferenceName";
            this.labelYourReferenceName.Size = new System.Drawing.Size(100, 13);
            this.labelYourReferenceName.TabIndex = 12;
            this.labelYourReferenceName.Text = "Name";
            this.labelYourReferenceName.AutoSize = true;
            // 
            // listViewYourReference
            // 
            this.listViewYourReference.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderYourReferenceName});
            this.listViewYourReference.Location = new System.Drawing.Point(6, 6);
            this.listViewYourReference.Name = "listViewYourReference";
            this.listViewYourReference.Size = new System.Drawing.Size(310, 406);
            this.listViewYourReference.TabIndex = 13;
            this.listViewYourReference.View = System.Windows.Forms.View.Details;
            this.listViewYourReference.FullRowSelect = true;
            this.listViewYourReference.ItemActivate += new System.EventHandler(this.listViewYourReference_ItemActivate);
            // 
            // columnHeaderYourReferenceName
            // 
            this.columnHeaderYourReferenceName.Name = "columnHeaderYourReferenceName";
            this.columnHeaderYourReferenceName.Text = "Your Reference Name";
            // 
            // textBoxYourReferenceName
            // 
            this.textBoxYourReferenceName.Location = new System.Drawing.Point(420, 6);
            this.textBoxYourReferenceName.Name = "textBoxYourReferenceName";
            this.textBoxYourReferenceName.Size = new System.Drawing.Size(250, 20);
            this.textBoxYourReferenceName.TabIndex = 14;
            this.textBoxYourReferenceName.TextChanged += new System.EventHandler(this.textBoxYourReferenceName_TextChanged);
            // 
            // tabPageTicket
            // 
            this.tabPageTicket.Controls.Add(this.buttonCustomerTicketNew);
            this.tabPageTicket.Controls.Add(this.buttonTicketDelete);
            this.tabPageTicket.Controls.Add(this.buttonTicketClear);
            this.tabPageTicket.Controls.Add(this.buttonTicketSaveChanges);
            this.tabPageTicket.Controls.Add(this.buttonTicketSaveNew);
            this.tabPageTicket.Controls.Add(this.comboBoxTicketTitle);
            this.tabPageTicket.Controls.Add(this.labelTicketTitle);
            this.tabPageTicket.Controls.Add(this.labelTicketYourReference);
            this.tabPageTicket.Controls.Add(this.labelTicketNumber);
            this.tabPageTicket.Controls.Add(this.textBoxTicketNumber);
            this.tabPageTicket.Controls.Add(this.dateTimePickerTicketDate);
            this.tabPageTicket.Controls.Add(this.dateTimePickerTicketFinalised);
            this.tabPageTicket.Controls.Add(this.checkBoxTicketFinalised);
            this.tabPageTicket.Controls.Add(this.labelTicketDate);
            this.tabPageTicket.Controls.Add(this.comboBoxTicketYourReference);
            this.tabPageTicket.Controls.Add(this.listViewTicket);
            this.tabPageTicket.Name = "tabPageTicket";
            this.tabPageTicket.TabIndex = 1;
            this.tabPageTicket.Text = "Ticket";
            this.tabPageTicket.UseVisualStyleBackColor = true;
            // 
            // buttonTicketDelete
            // 
            this.buttonTicketDelete.Location = new System.Drawing.Point(1101, 123);
            this.buttonTicketDelete.Name = "buttonTicketDelete";
            this.buttonTicketDelete.Size = new System.Drawing.Size(89, 23);
            this.buttonTicketDelete.TabIndex = 0;
            this.buttonTicketDelete.Text = "Delete";
            this.buttonTicketDelete.Click += new System.EventHandler(this.buttonTicketDelete_Click);
            // 
            // buttonTicketClear
            // 
            this.buttonTicketClear.Location = new System.Drawing.Point(1101, 94);
            this.buttonTicketClear.Name = "buttonTicketClear";
            this.buttonTicketClear.Size = new System.Drawing.Size(89, 23);
            this.buttonTicketClear.TabIndex = 1;
            this.buttonTicketClear.Text = "Clear";
            this.buttonTicketClear.Click += new System.EventHandler(this.buttonTicketClear_Click);
            // 
            // buttonTicketSaveChanges
            // 
            this.buttonTicketSaveChanges.Location = new System.Drawing.Point(1101, 65);
            this.buttonTicketSaveChanges.Name = "buttonTicketSaveChanges";
            this.buttonTicketSaveChanges.Size = new System.Drawing.Size(89, 23);
            this.buttonTicketSaveChanges.TabIndex = 2;
            this.buttonTicketSaveChanges.Text = "Save Changes";
            this.buttonTicketSaveChanges.Click += new System.EventHandler(this.buttonTicketSaveChanges_Click);
            // 
            // buttonTicketSaveNew
            // 
            this.buttonTicketSaveNew.Location = new System.Drawing.Point(1101, 36);
            this.buttonTicketSaveNew.Name = "buttonTicketSaveNew";
            this.buttonTicketSaveNew.Size = new System.Drawing.Size(89, 23);
            this.buttonTicketSaveNew.TabIndex = 3;
            this.buttonTicketSaveNew.Text = "Save New";
            this.buttonTicketSaveNew.Click += new System.EventHandler(this.buttonTicketSaveNew_Click);
            // 
            // comboBoxTicketTitle
            // 
            this.comboBoxTicketTitle.Location = new System.Drawing.Point(100, 32);
            this.comboBoxTicketTitle.Name = "comboBoxTicketTitle";
            this.comboBoxTicketTitle.Size = new System.Drawing.Size(500, 21);
            this.comboBoxTicketTitle.TabIndex = 4;
            this.comboBoxTicketTitle.TextChanged += new System.EventHandler(this.comboBoxTicketTitle_TextChanged);
            // 
            // labelTicketTitle
            // 
            this.labelTicketTitle.Location = new System.Drawing.Point(6, 35);
            this.labelTicketTitle.Name = "labelTicketTitle";
            this.labelTicketTitle.Size = new System.Drawing.Size(100, 13);
            this.labelTicketTitle.TabIndex = 5;
            this.labelTicketTitle.Text = "Title";
            this.labelTicketTitle.AutoSize = true;
            // 
            // labelTicketYourReference
            // 
            this.labelTicketYourReference.Location = new System.Drawing.Point(6, 61);
            this.labelTicketYourReference.Name = "labelTicketYourReference";
            this.labelTicketYourReference.Size = new System.Drawing.Size(100, 13);
            this.labelTicketYourReference.TabIndex = 6;
            this.labelTicketYourReference.Text = "Your reference";
            this.labelTicketYourReference.AutoSize = true;
            // 
            // labelTicketNumber
            // 
            this.labelTicketNumber.Location = new System.Drawing.Point(6, 9);
            this.labelTicketNumber.Name = "labelTicketNumber";
            this.labelTicketNumber.Size = new System.Drawing.Size(100, 13);
            this.labelTicketNumber.TabIndex = 7;
            this.labelTicketNumber.Text = "Number";
            this.labelTicketNumber.AutoSize = true;
            // 
            // listViewTicket
            // 
            this.listViewTicket.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderTicketNumber,
            this.columnHeaderTicketDate,
            this.columnHeaderTicketTitle});
            this.listViewTicket.Location = new System.Drawing.Point(6, 116);
            this.listViewTicket.Name = "listViewTicket";
            this.listViewTicket.Size = new System.Drawing.Size(1087, 406);
            this.listViewTicket.TabIndex = 4;
            this.listViewTicket.View = System.Windows.Forms.View.Details;
            this.listViewTicket.FullRowSelect = true;
            this.listViewTicket.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewTicket_ColumnClick);
            this.listViewTicket.ItemActivate += new System.EventHandler(this.listViewTicket_ItemActivate);
            // 
            // columnHeaderTicketNumber
            // 
            this.columnHeaderTicketNumber.Name = "columnHeaderTicketNumber";
            this.columnHeaderTicketNumber.Text = "Ticket Number";
            // 
            // columnHeaderTicketDate
            // 
            this.columnHeaderTicketDate.Name = "columnHeaderTicketDate";
            this.columnHeaderTicketDate.Text = "Ticket Date";
            // 
            // columnHeaderTicketTitle
            // 
            this.columnHeaderTicketTitle.Name = "columnHeaderTicketTitle";
            this.columnHeaderTicketTitle.Text = "Ticket Title";
            // 
            // textBoxTicketNumber
            // 
            this.textBoxTicketNumber.Location = new System.Drawing.Point(100, 6);
            this.textBoxTicketNumber.Name = "textBoxTicketNumber";
            this.textBoxTicketNumber.Size = new System.Drawing.Size(100, 20);
            this.textBoxTicketNumber.TabIndex = 8;
            // 
            // dateTimePickerTicketDate
            // 
            this.dateTimePickerTicketDate.Location = new System.Drawing.Point(270, 6);
            this.dateTimePickerTicketDate.Name = "dateTimePickerTicketDate";
            this.dateTimePickerTicketDate.Size = new System.Drawing.Size(165, 20);
            this.dateTimePickerTicketDate.TabIndex = 9;
            // 
            // dateTimePickerTicketFinalised
            // 
            this.dateTimePickerTicketFinalised.Location = new System.Drawing.Point(100, 85);
            this.dateTimePickerTicketFinalised.Name = "dateTimePickerTicketFinalised";
            this.dateTimePickerTicketFinalised.ValueChanged += new System.EventHandler(this.dateTimePickerTicketSolved_ValueChanged);
            this.dateTimePickerTicketFinalised.Size = new System.Drawing.Size(165, 20);
            this.dateTimePickerTicketFinalised.TabIndex = 10;
            // 
            // checkBoxTicketFinalised
            // 
            this.checkBoxTicketFinalised.Location = new System.Drawing.Point(6, 87);
            this.checkBoxTicketFinalised.Name = "checkBoxTicketFinalised";
            this.checkBoxTicketFinalised.CheckedChanged += new System.EventHandler(this.checkBoxTicketSolved_CheckedChanged);
            this.checkBoxTicketFinalised.Size = new System.Drawing.Size(100, 17);
            this.checkBoxTicketFinalised.TabIndex = 11;
            this.checkBoxTicketFinalised.Text = "Finalised";
            this.checkBoxTicketFinalised.AutoSize = true;
            // 
            // labelTicketDate
            // 
            this.labelTicketDate.Location = new System.Drawing.Point(220, 9);
            this.labelTicketDate.Name = "labelTicketDate";
            this.labelTicketDate.Size = new System.Drawing.Size(100, 13);
            this.labelTicketDate.TabIndex = 12;
            this.labelTicketDate.Text = "Date";
            this.labelTicketDate.AutoSize = true;
            // 
            // groupBoxCustomerBill
            // 
            this.groupBoxCustomerBill.Controls.Add(this.comboBoxCustomerBillCountry);
            this.groupBoxCustomerBill.Controls.Add(this.textBoxCustomerBillZipCode);
            this.groupBoxCustomerBill.Controls.Add(this.textBoxCustomerBillAddress2);
            this.groupBoxCustomerBill.Controls.Add(this.textBoxCustomerBillAddress1);
            this.groupBoxCustomerBill.Controls.Add(this.labelCustomerBillCountry);
            this.groupBoxCustomerBill.Controls.Add(this.label4);
            this.groupBoxCustomerBill.Controls.Add(this.label5);
            this.groupBoxCustomerBill.Controls.Add(this.label6);
            this.groupBoxCustomerBill.Controls.Add(this.label8);
            this.groupBoxCustomerBill.Controls.Add(this.checkBoxCustomerBillSameAddress);
            this.groupBoxCustomerBill.Controls.Add(this.dateTimePickerCustomerBillDate);
            this.groupBoxCustomerBill.Controls.Add(this.labelCustomerBillDate);
            this.groupBoxCustomerBill.Controls.Add(this.labelCustomerBillIntervall);
            this.groupBoxCustomerBill.Controls.Add(this.comboBoxCustomerBillIntervall);
            this.groupBoxCustomerBill.Controls.Add(this.checkBoxCustomerBillScheme);
            this.groupBoxCustomerBill.Controls.Add(this.textBoxCustomerBillName);
            this.groupBoxCustomerBill.Controls.Add(this.labelCustomerBillName);
            this.groupBoxCustomerBill.Controls.Add(this.comboBoxCustomerBillFee);
            this.groupBoxCustomerBill.Controls.Add(this.checkBoxCustomerBillFee);
            this.groupBoxCustomerBill.Controls.Add(this.comboBoxCustomerBillCity);
            this.groupBoxCustomerBill.Controls.Add(this.labelCustomerTerms);
            this.groupBoxCustomerBill.Controls.Add(this.comboBoxCustomerTerms);
            this.groupBoxCustomerBill.Controls.Add(this.labelCustomerDeliveryTerms);
            this.groupBoxCustomerBill.Controls.Add(this.comboBoxCustomerDeliveryTerms);
            this.groupBoxCustomerBill.Controls.Add(this.labelCustomerPrice);
            this.groupBoxCustomerBill.Controls.Add(this.comboBoxCustomerPrice);
            this.groupBoxCustomerBill.Controls.Add(this.labelCustomerYourReference);
            this.groupBoxCustomerBill.Controls.Add(this.comboBoxCustomerYourReference);
            this.groupBoxCustomerBill.Controls.Add(this.labelCustomerOurReference);
            this.groupBoxCustomerBill.Controls.Add(this.comboBoxCustomerOurReference);
            this.groupBoxCustomerBill.Controls.Add(this.checkBoxCustomerFee);
            this.groupBoxCustomerBill.Controls.Add(this.checkBoxCustomerLateFee);
            this.groupBoxCustomerBill.Controls.Add(this.checkBoxCustomerNoVat);
            this.groupBoxCustomerBill.Controls.Add(this.comboBoxCustomerFee);
            this.groupBoxCustomerBill.Controls.Add(this.comboBoxCustomerLateFee);
            this.groupBoxCustomerBill.Location = new System.Drawing.Point(6, 216);
            this.groupBoxCustomerBill.Name = "groupBoxCustomerBill";
            this.groupBoxCustomerBill.Size = new System.Drawing.Size(1201, 168);
            this.groupBoxCustomerBill.TabIndex = 5;
            this.groupBoxCustomerBill.Text = "Customer Bill";
            // 
            // comboBoxCustomerBillCountry
            // 
            this.comboBoxCustomerBillCountry.Location = new System.Drawing.Point(95, 112);
            this.comboBoxCustomerBillCountry.Name = "comboBoxCustomerBillCountry";
            this.comboBoxCustomerBillCountry.Size = new System.Drawing.Size(185, 21);
            this.comboBoxCustomerBillCountry.TabIndex = 0;
            this.comboBoxCustomerBillCountry.Leave += new System.EventHandler(this.comboBoxCustomerBillCountry_Leave);
            this.comboBoxCustomerBillCountry.TextChanged += new System.EventHandler(this.comboBoxCustomerBillCountry_TextChanged);
            // 
            // textBoxCustomerBillZipCode
            // 
            this.textBoxCustomerBillZipCode.Location = new System.Drawing.Point(95, 88);
            this.textBoxCustomerBillZipCode.Name = "textBoxCustomerBillZipCode";
            this.textBoxCustomerBillZipCode.Size = new System.Drawing.Size(55, 20);
            this.textBoxCustomerBillZipCode.TabIndex = 1;
            this.textBoxCustomerBillZipCode.Leave += new System.EventHandler(this.textBoxCustomerBillZipCode_Leave);
            this.textBoxCustomerBillZipCode.TextChanged += new System.EventHandler(this.textBoxCustomerBillZipCode_TextChanged);
            // 
            // textBoxCustomerBillAddress2
            // 
            this.textBoxCustomerBillAddress2.Location = new System.Drawing.Point(95, 64);
            this.textBoxCustomerBillAddress2.Name = "textBoxCustomerBillAddress2";
            this.textBoxCustomerBillAddress2.Size = new System.Drawing.Size(185, 20);
            this.textBoxCustomerBillAddress2.TabIndex = 2;
            this.textBoxCustomerBillAddress2.TextChanged += new System.EventHandler(this.textBoxCustomerBillAddress2_TextChanged);
            // 
            // textBoxCustomerBillAddress1
            // 
            this.textBoxCustomerBillAddress1.Location = new System.Drawing.Point(95, 40);
            this.textBoxCustomerBillAddress1.Name = "textBoxCustomerBillAddress1";
            this.textBoxCustomerBillAddress1.Size = new System.Drawing.Size(185, 20);
            this.textBoxCustomerBillAddress1.TabIndex = 3;
            this.textBoxCustomerBillAddress1.TextChanged += new System.EventHandler(this.textBoxCustomerBillAddress1_TextChanged);
            // 
            // labelCustomerBillCountry
            // 
            this.labelCustomerBillCountry.Location = new System.Drawing.Point(8, 115);
            this.labelCustomerBillCountry.Name = "labelCustomerBillCountry";
            this.labelCustomerBillCountry.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerBillCountry.TabIndex = 4;
            this.labelCustomerBillCountry.Text = "Country";
            this.labelCustomerBillCountry.AutoSize = true;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 43);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Address 1";
            this.label4.AutoSize = true;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 67);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "Address 2";
            this.label5.AutoSize = true;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 91);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 13);
            this.label6.TabIndex = 7;
            this.label6.Text = "Zip code";
            this.label6.AutoSize = true;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(155, 91);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(100, 13);
            this.label8.TabIndex = 8;
            this.label8.Text = "City";
            this.label8.AutoSize = true;
            // 
            // comboBoxCustomerYourReference
            // 
            this.comboBoxCustomerYourReference.Location = new System.Drawing.Point(400, 88);
            this.comboBoxCustomerYourReference.Name = "comboBoxCustomerYourReference";
            this.comboBoxCustomerYourReference.Size = new System.Drawing.Size(210, 21);
            this.comboBoxCustomerYourReference.TabIndex = 15;
            this.comboBoxCustomerYourReference.TextChanged += new System.EventHandler(this.comboBoxCustomerYourReference_TextChanged);
            // 
            // labelCustomerYourReference
            // 
            this.labelCustomerYourReference.Location = new System.Drawing.Point(290, 91);
            this.labelCustomerYourReference.Name = "labelCustomerYourReference";
            this.labelCustomerYourReference.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerYourReference.TabIndex = 16;
            this.labelCustomerYourReference.Text = "Your reference";
            this.labelCustomerYourReference.AutoSize = true;
            // 
            // checkBoxCustomerNoVat
            // 
            this.checkBoxCustomerNoVat.Location = new System.Drawing.Point(725, 139);
            this.checkBoxCustomerNoVat.Name = "checkBoxCustomerNoVat";
            this.checkBoxCustomerNoVat.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCustomerNoVat.TabIndex = 6;
            this.checkBoxCustomerNoVat.Text = "Customer No Vat";
            this.checkBoxCustomerNoVat.AutoSize = true;
            this.checkBoxCustomerNoVat.CheckedChanged += new System.EventHandler(this.checkBoxCustomerNoVat_CheckedChanged);
            // 
            // checkBoxCustomerBillSameAddress
            // 
            this.checkBoxCustomerBillSameAddress.Location = new System.Drawing.Point(8, 139);
            this.checkBoxCustomerBillSameAddress.Name = "checkBoxCustomerBillSameAddress";
            this.checkBoxCustomerBillSameAddress.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCustomerBillSameAddress.TabIndex = 9;
            this.checkBoxCustomerBillSameAddress.Text = "Customer Bill Same Address";
            this.checkBoxCustomerBillSameAddress.CheckedChanged += new System.EventHandler(this.checkBoxCustomerBillSameAddress_CheckedChanged);
            this.checkBoxCustomerBillSameAddress.AutoSize = true;
            // 
            // labelTemplateServiceVatPercent
            // 
            this.labelTemplateServiceVatPercent.Location = new System.Drawing.Point(220, 113);
            this.labelTemplateServiceVatPercent.Name = "labelTemplateServiceVatPercent";
            this.labelTemplateServiceVatPercent.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateServiceVatPercent.TabIndex = 2;
            this.labelTemplateServiceVatPercent.Text = "%";
            this.labelTemplateServiceVatPercent.AutoSize = true;
            // 
            // textBoxTemplateServiceVat
            // 
            this.textBoxTemplateServiceVat.Location = new System.Drawing.Point(176, 110);
            this.textBoxTemplateServiceVat.Name = "textBoxTemplateServiceVat";
            this.textBoxTemplateServiceVat.Size = new System.Drawing.Size(40, 20);
            this.textBoxTemplateServiceVat.TabIndex = 3;
            this.textBoxTemplateServiceVat.Leave += new System.EventHandler(this.textBoxTemplateServiceVat_Leave);
            this.textBoxTemplateServiceVat.TextChanged += new System.EventHandler(this.textBoxTemplateServiceVat_TextChanged);
            // 
            // textBoxTemplateAgreementVat
            // 
            this.textBoxTemplateAgreementVat.Location = new System.Drawing.Point(176, 110);
            this.textBoxTemplateAgreementVat.Name = "textBoxTemplateAgreementVat";
            this.textBoxTemplateAgreementVat.Size = new System.Drawing.Size(40, 20);
            this.textBoxTemplateAgreementVat.TabIndex = 8;
            this.textBoxTemplateAgreementVat.Leave += new System.EventHandler(this.textBoxTemplateAgreementVat_Leave);
            this.textBoxTemplateAgreementVat.TextChanged += new System.EventHandler(this.textBoxTemplateAgreementVat_TextChanged);
            // 
            // labelTemplateAgreementVatPercent
            // 
            this.labelTemplateAgreementVatPercent.Location = new System.Drawing.Point(220, 113);
            this.labelTemplateAgreementVatPercent.Name = "labelTemplateAgreementVatPercent";
            this.labelTemplateAgreementVatPercent.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateAgreementVatPercent.TabIndex = 9;
            this.labelTemplateAgreementVatPercent.Text = "%";
            this.labelTemplateAgreementVatPercent.AutoSize = true;
            // 
            // labelOrderServiceYourReference
            // 
            this.labelOrderServiceYourReference.Location = new System.Drawing.Point(6, 100);
            this.labelOrderServiceYourReference.Name = "labelOrderServiceYourReference";
            this.labelOrderServiceYourReference.Size = new System.Drawing.Size(100, 13);
            this.labelOrderServiceYourReference.TabIndex = 27;
            this.labelOrderServiceYourReference.Text = "Your Reference";
            this.labelOrderServiceYourReference.AutoSize = true;
            // 
            // textBoxOrderAgreementVat
            // 
            this.textBoxOrderAgreementVat.Location = new System.Drawing.Point(481, 144);
            this.textBoxOrderAgreementVat.Name = "textBoxOrderAgreementVat";
            this.textBoxOrderAgreementVat.Size = new System.Drawing.Size(70, 20);
            this.textBoxOrderAgreementVat.TabIndex = 36;
            // 
            // textBoxOrderAgreementCurrency
            // 
            this.textBoxOrderAgreementCurrency.Location = new System.Drawing.Point(481, 120);
            this.textBoxOrderAgreementCurrency.Name = "textBoxOrderAgreementCurrency";
            this.textBoxOrderAgreementCurrency.Size = new System.Drawing.Size(70, 20);
            this.textBoxOrderAgreementCurrency.TabIndex = 37;
            // 
            // textBoxOrderAgreementUnit
            // 
            this.textBoxOrderAgreementUnit.Location = new System.Drawing.Point(152, 97);
            this.textBoxOrderAgreementUnit.Name = "textBoxOrderAgreementUnit";
            this.textBoxOrderAgreementUnit.Size = new System.Drawing.Size(50, 20);
            this.textBoxOrderAgreementUnit.TabIndex = 38;
            // 
            // groupBoxOrderAgreementBill
            // 
            this.groupBoxOrderAgreementBill.Controls.Add(this.labelOrderAgreementBillIntervall);
            this.groupBoxOrderAgreementBill.Controls.Add(this.comboBoxOrderAgreementBillIntervall);
            this.groupBoxOrderAgreementBill.Controls.Add(this.labelOrderAgreementBillPeriod);
            this.groupBoxOrderAgreementBill.Controls.Add(this.textBoxOrderAgreementBillEnd);
            this.groupBoxOrderAgreementBill.Controls.Add(this.textBoxOrderAgreementBillStart);
            this.groupBoxOrderAgreementBill.Controls.Add(this.buttonOrderAgreementBills);
            this.groupBoxOrderAgreementBill.Controls.Add(this.buttonOrderAgreementBillDateChange);
            this.groupBoxOrderAgreementBill.Controls.Add(this.labelOrderAgreementPeriodEnd);
            this.groupBoxOrderAgreementBill.Controls.Add(this.labelOrderAgreementDaysBeforeBill);
            this.groupBoxOrderAgreementBill.Controls.Add(this.textBoxOrderAgreementDaysBeforeBill);
            this.groupBoxOrderAgreementBill.Controls.Add(this.checkBoxOrderAgreementKeepBilling);
            this.groupBoxOrderAgreementBill.Controls.Add(this.labelOrderAgreementMonths);
            this.groupBoxOrderAgreementBill.Controls.Add(this.checkBoxOrderAgreementAllMonths);
            this.groupBoxOrderAgreementBill.Controls.Add(this.checkBoxOrderAgreementJan);
            this.groupBoxOrderAgreementBill.Controls.Add(this.checkBoxOrderAgreementFeb);
            this.groupBoxOrderAgreementBill.Controls.Add(this.checkBoxOrderAgreementMar);
            this.groupBoxOrderAgreementBill.Controls.Add(this.checkBoxOrderAgreementApr);
            this.groupBoxOrderAgreementBill.Controls.Add(this.checkBoxOrderAgreementMay);
            this.groupBoxOrderAgreementBill.Controls.Add(this.checkBoxOrderAgreementJun);
            this.groupBoxOrderAgreementBill.Controls.Add(this.checkBoxOrderAgreementJul);
            this.groupBoxOrderAgreementBill.Controls.Add(this.checkBoxOrderAgreementAug);
            this.groupBoxOrderAgreementBill.Controls.Add(this.checkBoxOrderAgreementSep);
            this.groupBoxOrderAgreementBill.Controls.Add(this.checkBoxOrderAgreementOct);
            this.groupBoxOrderAgreementBill.Controls.Add(this.checkBoxOrderAgreementNov);
            this.groupBoxOrderAgreementBill.Controls.Add(this.checkBoxOrderAgreementDec);
            this.groupBoxOrderAgreementBill.Controls.Add(this.checkBoxOrderAgreementCanceled);
            this.groupBoxOrderAgreementBill.Controls.Add(this.dateTimePickerOrderAgreementCanceledDate);
            this.groupBoxOrderAgreementBill.Controls.Add(this.checkBoxOrderAgreementTerminated);
            this.groupBoxOrderAgreementBill.Controls.Add(this.buttonOrderAgreementInfo);
            this.groupBoxOrderAgreementBill.Location = new System.Drawing.Point(6, 187);
            this.groupBoxOrderAgreementBill.Name = "groupBoxOrderAgreementBill";
            this.groupBoxOrderAgreementBill.Size = new System.Drawing.Size(478, 165);
            this.groupBoxOrderAgreementBill.TabIndex = 9;
            this.groupBoxOrderAgreementBill.Text = "Bill";
            // 
            // labelOrderAgreementBillPeriod
            // 
            this.labelOrderAgreementBillPeriod.Location = new System.Drawing.Point(6, 19);
            this.labelOrderAgreementBillPeriod.Name = "labelOrderAgreementBillPeriod";
            this.labelOrderAgreementBillPeriod.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementBillPeriod.TabIndex = 2;
            this.labelOrderAgreementBillPeriod.Text = "Bill Period";
            this.labelOrderAgreementBillPeriod.AutoSize = true;
            // 
            // groupBoxOrderAgreementSearch
            // 
            this.groupBoxOrderAgreementSearch.Controls.Add(this.buttonOrderAgreementSearch);
            this.groupBoxOrderAgreementSearch.Controls.Add(this.checkBoxOrderAgreementSearchProduct);
            this.groupBoxOrderAgreementSearch.Controls.Add(this.checkBoxOrderAgreementSearchCustomer);
            this.groupBoxOrderAgreementSearch.Controls.Add(this.checkBoxOrderAgreementSearchDate);
            this.groupBoxOrderAgreementSearch.Controls.Add(this.dateTimePickerOrderAgreementDateFrom);
            this.groupBoxOrderAgreementSearch.Controls.Add(this.dateTimePickerOrderAgreementDateTo);
            this.groupBoxOrderAgreementSearch.Controls.Add(this.buttonOrderAgreementAdvancedSearch);
            this.groupBoxOrderAgreementSearch.Location = new System.Drawing.Point(4, 0);
            this.groupBoxOrderAgreementSearch.Name = "groupBoxOrderAgreementSearch";
            this.groupBoxOrderAgreementSearch.Size = new System.Drawing.Size(1193, 43);
            this.groupBoxOrderAgreementSearch.TabIndex = 10;
            this.groupBoxOrderAgreementSearch.Text = "Search";
            // 
            // labelOrderAgreementPeriodEnd
            // 
            this.labelOrderAgreementPeriodEnd.Location = new System.Drawing.Point(188, 19);
            this.labelOrderAgreementPeriodEnd.Name = "labelOrderAgreementPeriodEnd";
            this.labelOrderAgreementPeriodEnd.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementPeriodEnd.TabIndex = 39;
            this.labelOrderAgreementPeriodEnd.Text = "-";
            this.labelOrderAgreementPeriodEnd.AutoSize = true;
            // 
            // textBoxOrderAgreementBillEnd
            // 
            this.textBoxOrderAgreementBillEnd.Location = new System.Drawing.Point(198, 16);
            this.textBoxOrderAgreementBillEnd.Name = "textBoxOrderAgreementBillEnd";
            this.textBoxOrderAgreementBillEnd.Size = new System.Drawing.Size(76, 20);
            this.textBoxOrderAgreementBillEnd.TabIndex = 3;
            // 
            // textBoxOrderAgreementBillStart
            // 
            this.textBoxOrderAgreementBillStart.Location = new System.Drawing.Point(110, 16);
            this.textBoxOrderAgreementBillStart.Name = "textBoxOrderAgreementBillStart";
            this.textBoxOrderAgreementBillStart.Size = new System.Drawing.Size(76, 20);
            this.textBoxOrderAgreementBillStart.TabIndex = 4;
            this.textBoxOrderAgreementBillStart.TextChanged += new System.EventHandler(this.textBoxOrderAgreementBillStart_TextChanged);
            // 
            // textBoxOrderAgreementEnd
            // 
            this.textBoxOrderAgreementEnd.Location = new System.Drawing.Point(183, 18);
            this.textBoxOrderAgreementEnd.Name = "textBoxOrderAgreementEnd";
            this.textBoxOrderAgreementEnd.Size = new System.Drawing.Size(88, 20);
            this.textBoxOrderAgreementEnd.TabIndex = 40;
            // 
            // textBoxOrderAgreementStart
            // 
            this.textBoxOrderAgreementStart.Location = new System.Drawing.Point(86, 18);
            this.textBoxOrderAgreementStart.Name = "textBoxOrderAgreementStart";
            this.textBoxOrderAgreementStart.Size = new System.Drawing.Size(88, 20);
            this.textBoxOrderAgreementStart.TabIndex = 41;
            this.textBoxOrderAgreementStart.TextChanged += new System.EventHandler(this.textBoxOrderAgreementStart_TextChanged);
            // 
            // labelOrderAgreementPeriod
            // 
            this.labelOrderAgreementPeriod.Location = new System.Drawing.Point(6, 21);
            this.labelOrderAgreementPeriod.Name = "labelOrderAgreementPeriod";
            this.labelOrderAgreementPeriod.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementPeriod.TabIndex = 42;
            this.labelOrderAgreementPeriod.Text = "Period";
            this.labelOrderAgreementPeriod.AutoSize = true;
            // 
            // groupBoxOrderServiceBillMonitor
            // 
            this.groupBoxOrderServiceBillMonitor.Controls.Add(this.labelOrderServiceBillDate);
            this.groupBoxOrderServiceBillMonitor.Controls.Add(this.dateTimePickerOrderServiceBillDate);
            this.groupBoxOrderServiceBillMonitor.Controls.Add(this.buttonOrderServiceBill);
            this.groupBoxOrderServiceBillMonitor.Controls.Add(this.checkBoxOrderServiceBilled);
            this.groupBoxOrderServiceBillMonitor.Controls.Add(this.checkBoxOrderServiceTerminated);
            this.groupBoxOrderServiceBillMonitor.Location = new System.Drawing.Point(6, 187);
            this.groupBoxOrderServiceBillMonitor.Name = "groupBoxOrderServiceBillMonitor";
            this.groupBoxOrderServiceBillMonitor.Size = new System.Drawing.Size(478, 75);
            this.groupBoxOrderServiceBillMonitor.TabIndex = 5;
            this.groupBoxOrderServiceBillMonitor.Text = "Bill Monitor";
            // 
            // labelOrderServiceOurReference
            // 
            this.labelOrderServiceOurReference.Location = new System.Drawing.Point(6, 102);
            this.labelOrderServiceOurReference.Name = "labelOrderServiceOurReference";
            this.labelOrderServiceOurReference.Size = new System.Drawing.Size(100, 13);
            this.labelOrderServiceOurReference.TabIndex = 28;
            this.labelOrderServiceOurReference.Text = "Our Reference";
            this.labelOrderServiceOurReference.AutoSize = true;
            // 
            // labelOrderServiceOther
            // 
            this.labelOrderServiceOther.Location = new System.Drawing.Point(3, 2);
            this.labelOrderServiceOther.Name = "labelOrderServiceOther";
            this.labelOrderServiceOther.Size = new System.Drawing.Size(100, 13);
            this.labelOrderServiceOther.TabIndex = 29;
            this.labelOrderServiceOther.Text = "Other";
            this.labelOrderServiceOther.AutoSize = true;
            // 
            // labeOrderServiceDescription
            // 
            this.labeOrderServiceDescription.Location = new System.Drawing.Point(6, 183);
            this.labeOrderServiceDescription.Name = "labeOrderServiceDescription";
            this.labeOrderServiceDescription.Size = new System.Drawing.Size(100, 13);
            this.labeOrderServiceDescription.TabIndex = 30;
            this.labeOrderServiceDescription.Text = "Description";
            this.labeOrderServiceDescription.AutoSize = true;
            // 
            // labelOrderAgreementPerPeriod
            // 
            this.labelOrderAgreementPerPeriod.Location = new System.Drawing.Point(414, 73);
            this.labelOrderAgreementPerPeriod.Name = "labelOrderAgreementPerPeriod";
            this.labelOrderAgreementPerPeriod.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementPerPeriod.TabIndex = 43;
            this.labelOrderAgreementPerPeriod.Text = "Per Period";
            this.labelOrderAgreementPerPeriod.AutoSize = true;
            // 
            // labelOrderAgreementPerMonth
            // 
            this.labelOrderAgreementPerMonth.Location = new System.Drawing.Point(414, 32);
            this.labelOrderAgreementPerMonth.Name = "labelOrderAgreementPerMonth";
            this.labelOrderAgreementPerMonth.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementPerMonth.TabIndex = 44;
            this.labelOrderAgreementPerMonth.Text = "Per Month";
            this.labelOrderAgreementPerMonth.AutoSize = true;
            // 
            // textBoxOrderAgreementPeriodTotalPrice
            // 
            this.textBoxOrderAgreementPeriodTotalPrice.Location = new System.Drawing.Point(555, 69);
            this.textBoxOrderAgreementPeriodTotalPrice.Name = "textBoxOrderAgreementPeriodTotalPrice";
            this.textBoxOrderAgreementPeriodTotalPrice.Size = new System.Drawing.Size(67, 20);
            this.textBoxOrderAgreementPeriodTotalPrice.TabIndex = 45;
            // 
            // textBoxOrderAgreementPeriodPrice
            // 
            this.textBoxOrderAgreementPeriodPrice.Location = new System.Drawing.Point(481, 69);
            this.textBoxOrderAgreementPeriodPrice.Name = "textBoxOrderAgreementPeriodPrice";
            this.textBoxOrderAgreementPeriodPrice.Size = new System.Drawing.Size(70, 20);
            this.textBoxOrderAgreementPeriodPrice.TabIndex = 46;
            // 
            // dateTimePickerCustomerBillDate
            // 
            this.dateTimePickerCustomerBillDate.Location = new System.Drawing.Point(862, 41);
            this.dateTimePickerCustomerBillDate.Name = "dateTimePickerCustomerBillDate";
            this.dateTimePickerCustomerBillDate.Size = new System.Drawing.Size(200, 20);
            this.dateTimePickerCustomerBillDate.TabIndex = 10;
            this.dateTimePickerCustomerBillDate.ValueChanged += new System.EventHandler(this.dateTimePickerCustomerBillDate_ValueChanged);
            // 
            // labelCustomerBillDate
            // 
            this.labelCustomerBillDate.Location = new System.Drawing.Point(723, 45);
            this.labelCustomerBillDate.Name = "labelCustomerBillDate";
            this.labelCustomerBillDate.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerBillDate.TabIndex = 11;
            this.labelCustomerBillDate.Text = "Customer Bill Date";
            this.labelCustomerBillDate.AutoSize = true;
            // 
            // labelCustomerBillIntervall
            // 
            this.labelCustomerBillIntervall.Location = new System.Drawing.Point(971, 20);
            this.labelCustomerBillIntervall.Name = "labelCustomerBillIntervall";
            this.labelCustomerBillIntervall.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerBillIntervall.TabIndex = 12;
            this.labelCustomerBillIntervall.Text = "Customer Bill Intervall";
            this.labelCustomerBillIntervall.AutoSize = true;
            // 
            // comboBoxCustomerBillIntervall
            // 
            this.comboBoxCustomerBillIntervall.Location = new System.Drawing.Point(903, 17);
            this.comboBoxCustomerBillIntervall.Name = "comboBoxCustomerBillIntervall";
            this.comboBoxCustomerBillIntervall.Size = new System.Drawing.Size(67, 21);
            this.comboBoxCustomerBillIntervall.TabIndex = 13;
            this.comboBoxCustomerBillIntervall.Enter += new System.EventHandler(this.comboBoxCustomerBillIntervall_Enter);
            this.comboBoxCustomerBillIntervall.Leave += new System.EventHandler(this.comboBoxCustomerBillIntervall_Leave);
            this.comboBoxCustomerBillIntervall.TextChanged += new System.EventHandler(this.comboBoxCustomerBillIntervall_TextChanged);
            // 
            // checkBoxCustomerBillScheme
            // 
            this.checkBoxCustomerBillScheme.Location = new System.Drawing.Point(725, 19);
            this.checkBoxCustomerBillScheme.Name = "checkBoxCustomerBillScheme";
            this.checkBoxCustomerBillScheme.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCustomerBillScheme.TabIndex = 14;
            this.checkBoxCustomerBillScheme.Text = "Customer Bill Scheme";
            this.checkBoxCustomerBillScheme.CheckedChanged += new System.EventHandler(this.checkBoxCustomerBillScheme_CheckedChanged);
            this.checkBoxCustomerBillScheme.AutoSize = true;
            // 
            // labelBillSearchDate
            // 
            this.labelBillSearchDate.Location = new System.Drawing.Point(250, 17);
            this.labelBillSearchDate.Name = "labelBillSearchDate";
            this.labelBillSearchDate.Size = new System.Drawing.Size(100, 13);
            this.labelBillSearchDate.TabIndex = 0;
            this.labelBillSearchDate.Text = "-";
            this.labelBillSearchDate.AutoSize = true;
            // 
            // groupBoxBill
            // 
            this.Controls.Add(this.buttonBill);
            this.groupBoxBill.Controls.Add(this.labelBillCustomerOCR);
            this.groupBoxBill.Controls.Add(this.labelBillCustomerBillNumber);
            this.groupBoxBill.Controls.Add(this.labelBillCustomerNumber);
            this.groupBoxBill.Controls.Add(this.labelBillCustomerName);
            this.groupBoxBill.Controls.Add(this.checkBoxBillBilled);
            this.groupBoxBill.Controls.Add(this.textBoxBillCustomerNumber);
            this.groupBoxBill.Controls.Add(this.textBoxBillCustomerOCR);
            this.groupBoxBill.Controls.Add(this.textBoxBillCustomerBillNumber);
            this.groupBoxBill.Controls.Add(this.textBoxBillCustomerName);
            this.groupBoxBillSearch.Controls.Add(this.dateTimePickerBillDateTo);
            this.groupBoxBillSearch.Controls.Add(this.dateTimePickerBillDateFrom);
            this.groupBoxBill.Controls.Add(this.dateTimePickerBillDate);
            this.tabPageBill.Controls.Add(this.buttonBillLoadCustomer);
            this.tabPageBill.Controls.Add(this.buttonBillClear);
            this.tabPageBill.Controls.Add(this.buttonBillSaveChanges);
            this.groupBoxBill.Controls.Add(this.textBoxBillTotalPrice);
            this.groupBoxBill.Controls.Add(this.dateTimePickerBillPayDate);
            this.groupBoxBill.Controls.Add(this.checkBoxBillPaid);
            this.groupBoxBill.Controls.Add(this.labelBillDueDate);
            this.groupBoxBill.Controls.Add(this.textBoxBillAmountRemain);
            this.groupBoxBill.Controls.Add(this.labelBillAmountRemain);
            this.groupBoxBill.Controls.Add(this.textBoxBillAmountPaid);
            this.groupBoxBill.Controls.Add(this.labelBillAmountPaid);
            this.groupBoxBill.Controls.Add(this.labelBillTotalPriceIncl);
            this.groupBoxBill.Controls.Add(this.checkBoxBillTerminated);
            this.groupBoxBill.Controls.Add(this.textBoxBillTotalPriceIncl);
            this.groupBoxBill.Controls.Add(this.labelBillVat);
            this.groupBoxBill.Controls.Add(this.textBoxBillVat);
            this.tabPageBill.Controls.Add(this.buttonBillPayments);
            this.Controls.Add(this.buttonBillPrint);
            this.tabPageBill.Controls.Add(this.buttonBillDelete);
            this.groupBoxBill.Controls.Add(this.checkBoxBillCollect);
            this.groupBoxBill.Controls.Add(this.labelBillDate);
            this.groupBoxBill.Controls.Add(this.labelBillCreditPrice);
            this.groupBoxBill.Controls.Add(this.textBoxBillTotalPriceCredit);
            this.groupBoxBill.Controls.Add(this.textBoxBillCurrency);
            this.groupBoxBill.Controls.Add(this.labelBillCurrency);
            this.groupBoxBill.Controls.Add(this.labelBillRound);
            this.groupBoxBill.Controls.Add(this.textBoxBillRound);
            this.groupBoxBill.Controls.Add(this.checkBoxBillAccounted);
            this.groupBoxBill.Controls.Add(this.checkBoxBillLast);
            this.groupBoxBill.Controls.Add(this.textBoxBillLatestRemind);
            this.groupBoxBill.Controls.Add(this.labelBillLatestRemind);
            this.groupBoxBill.Controls.Add(this.labelBillTotalPriceFinal);
            this.groupBoxBill.Controls.Add(this.textBoxBillTotalPriceFinal);
            this.groupBoxBill.Controls.Add(this.textBoxBillTotalPriceFee);
            this.groupBoxBill.Controls.Add(this.labelBillTotalPriceFee);
            this.groupBoxBill.Controls.Add(this.dateTimePickerBillDueDate);
            this.tabPageBill.Controls.Add(this.buttonBillDivide);
            this.tabPageBill.Controls.Add(this.buttonBillComment);
            this.groupBoxBill.Controls.Add(this.textBoxBillInterest);
            this.groupBoxBill.Controls.Add(this.labelBillInterest);
            this.tabPageBill.Controls.Add(this.buttonBillMerge);
            this.groupBoxBill.Controls.Add(this.labelBillOrganisationNumber);
            this.groupBoxBill.Controls.Add(this.textBoxBillOrganisationNumber);
            this.tabPageBill.Controls.Add(this.buttonBillNote);
            this.groupBoxBillSearch.Controls.Add(this.buttonBillAdvancedSearch);
            this.tabPageBill.Controls.Add(this.buttonBillCredit);
            this.tabPageBill.Controls.Add(this.buttonBillCopyPost);
            this.tabPageBill.Controls.Add(this.buttonBillPostMove);
            this.groupBoxBill.Controls.Add(this.buttonBillOCR);
            this.groupBoxBill.Controls.Add(this.labelBillDeliveryTerms);
            this.groupBoxBill.Controls.Add(this.comboBoxBillDeliveryTerms);
            this.groupBoxBill.Controls.Add(this.labelBillTerms);
            this.groupBoxBill.Controls.Add(this.comboBoxBillTerms);
            this.tabPageBill.Controls.Add(this.buttonBillOffer);
            this.tabPageBill.Controls.Add(this.buttonBillCopy);
            this.groupBoxBill.Location = new System.Drawing.Point(6, 6);
            this.groupBoxBill.Name = "groupBoxBill";
            this.groupBoxBill.Size = new System.Drawing.Size(741, 224);
            this.groupBoxBill.TabIndex = 0;
            this.groupBoxBill.Text = "Bill";
            // 
            // buttonBillLoadCustomer
            // 
            this.buttonBillLoadCustomer.Name = "buttonBillLoadCustomer";
            this.buttonBillLoadCustomer.Size = new System.Drawing.Size(88, 23);
            this.buttonBillLoadCustomer.TabIndex = 13;
            this.buttonBillLoadCustomer.Text = "Customer";
            this.buttonBillLoadCustomer.Click += new System.EventHandler(this.buttonBillLoadCustomer_Click);
            this.buttonBillLoadCustomer.EnabledChanged += new System.EventHandler(this.buttonBillLoadCustomer_EnabledChanged);
            // 
            // buttonCustomerService
            // 
            this.buttonCustomerService.Location = new System.Drawing.Point(1034, 64);
            this.buttonCustomerService.Name = "buttonCustomerService";
            this.buttonCustomerService.Size = new System.Drawing.Size(89, 23);
            this.buttonCustomerService.TabIndex = 7;
            this.buttonCustomerService.Text = "Orders";
            this.buttonCustomerService.Click += new System.EventHandler(this.buttonCustomerService_Click);
            this.buttonCustomerService.EnabledChanged += new System.EventHandler(this.buttonCustomerService_EnabledChanged);
            // 
            // buttonCustomerBill
            // 
            this.buttonCustomerBill.Location = new System.Drawing.Point(1034, 35);
            this.buttonCustomerBill.Name = "buttonCustomerBill";
            this.buttonCustomerBill.Size = new System.Drawing.Size(89, 23);
            this.buttonCustomerBill.TabIndex = 8;
            this.buttonCustomerBill.Text = "Bills";
            this.buttonCustomerBill.Click += new System.EventHandler(this.buttonCustomerBill_Click);
            this.buttonCustomerBill.EnabledChanged += new System.EventHandler(this.buttonCustomerBill_EnabledChanged);
            // 
            // checkBoxBillSearchFinalised
            // 
            this.checkBoxBillSearchFinalised.Location = new System.Drawing.Point(460, 16);
            this.checkBoxBillSearchFinalised.Name = "checkBoxBillSearchFinalised";
            this.checkBoxBillSearchFinalised.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillSearchFinalised.TabIndex = 1;
            this.checkBoxBillSearchFinalised.Text = "Finalised";
            this.checkBoxBillSearchFinalised.AutoSize = true;
            this.checkBoxBillSearchFinalised.CheckedChanged += new System.EventHandler(this.checkBoxBillSearchFinalised_CheckedChanged);
            // 
            // checkBoxBillSearchDate
            // 
            this.checkBoxBillSearchDate.Location = new System.Drawing.Point(6, 16);
            this.checkBoxBillSearchDate.Name = "checkBoxBillSearchDate";
            this.checkBoxBillSearchDate.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillSearchDate.TabIndex = 2;
            this.checkBoxBillSearchDate.Text = "Date";
            this.checkBoxBillSearchDate.AutoSize = true;
            // 
            // groupBoxBillSearch
            // 
            this.groupBoxBillSearch.Controls.Add(this.labelBillSearchDate);
            this.groupBoxBillSearch.Controls.Add(this.checkBoxBillSearchFinalised);
            this.groupBoxBillSearch.Controls.Add(this.checkBoxBillSearchDate);
            this.groupBoxBillSearch.Controls.Add(this.buttonBillSearch);
            this.groupBoxBillSearch.Controls.Add(this.checkBoxBillSearchNotFinalised);
            this.groupBoxBillSearch.Controls.Add(this.checkBoxBillSearchNotPaid);
            this.groupBoxBillSearch.Controls.Add(this.checkBoxBillSearchPaid);
            this.groupBoxBillSearch.Controls.Add(this.checkBoxBillSearchDue);
            this.groupBoxBillSearch.Controls.Add(this.checkBoxBillSearchCollect);
            this.groupBoxBillSearch.Controls.Add(this.checkBoxBillSearchNotTerminated);
            this.groupBoxBillSearch.Controls.Add(this.checkBoxBillSearchTerminated);
            this.groupBoxBillSearch.Location = new System.Drawing.Point(4, 3);
            this.groupBoxBillSearch.Name = "groupBoxBillSearch";
            this.groupBoxBillSearch.Size = new System.Drawing.Size(916, 65);
            this.groupBoxBillSearch.TabIndex = 1;
            this.groupBoxBillSearch.Text = "Search";
            // 
            // buttonBillSearch
            // 
            this.buttonBillSearch.Name = "buttonBillSearch";
            this.buttonBillSearch.Size = new System.Drawing.Size(88, 23);
            this.buttonBillSearch.TabIndex = 3;
            this.buttonBillSearch.Text = "Search";
            this.buttonBillSearch.Click += new System.EventHandler(this.buttonBillSearch_Click);
            // 
            // checkBoxBillSearchNotFinalised
            // 
            this.checkBoxBillSearchNotFinalised.Location = new System.Drawing.Point(550, 16);
            this.checkBoxBillSearchNotFinalised.Name = "checkBoxBillSearchNotFinalised";
            this.checkBoxBillSearchNotFinalised.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillSearchNotFinalised.TabIndex = 4;
            this.checkBoxBillSearchNotFinalised.Text = "Not Finalised";
            this.checkBoxBillSearchNotFinalised.AutoSize = true;
            this.checkBoxBillSearchNotFinalised.CheckedChanged += new System.EventHandler(this.checkBoxBillSearchNotFinalised_CheckedChanged);
            // 
            // buttonBillClear
            // 
            this.buttonBillClear.Name = "buttonBillClear";
            this.buttonBillClear.Size = new System.Drawing.Size(88, 23);
            this.buttonBillClear.TabIndex = 14;
            this.buttonBillClear.Text = "Clear";
            this.buttonBillClear.Click += new System.EventHandler(this.buttonBillClear_Click);
            // 
            // buttonBillSaveChanges
            // 
            this.buttonBillSaveChanges.Name = "buttonBillSaveChanges";
            this.buttonBillSaveChanges.Size = new System.Drawing.Size(88, 23);
            this.buttonBillSaveChanges.TabIndex = 15;
            this.buttonBillSaveChanges.Text = "Save Changes";
            this.buttonBillSaveChanges.Click += new System.EventHandler(this.buttonBillSaveChanges_Click);
            this.buttonBillSaveChanges.EnabledChanged += new System.EventHandler(this.buttonBillSaveChanges_EnabledChanged);
            // 
            // textBoxBillTotalPrice
            // 
            this.textBoxBillTotalPrice.Name = "textBoxBillTotalPrice";
            this.textBoxBillTotalPrice.Size = new System.Drawing.Size(45, 20);
            this.textBoxBillTotalPrice.Location = new System.Drawing.Point(432, 13);
            this.textBoxBillTotalPrice.TabIndex = 16;
            // 
            // labelBoxBillTotalPriceExcl
            // 
            this.labelBoxBillTotalPriceExcl.Name = "labelBoxBillTotalPriceExcl";
            this.labelBoxBillTotalPriceExcl.Location = new System.Drawing.Point(269, 14);
            this.labelBoxBillTotalPriceExcl.Size = new System.Drawing.Size(100, 13);
            this.labelBoxBillTotalPriceExcl.TabIndex = 2;
            this.labelBoxBillTotalPriceExcl.Text = "Total Price Excl";
            this.labelBoxBillTotalPriceExcl.AutoSize = true;
            // 
            // buttonOrderAgreementSearch
            // 
            this.buttonOrderAgreementSearch.Location = new System.Drawing.Point(1099, 14);
            this.buttonOrderAgreementSearch.Name = "buttonOrderAgreementSearch";
            this.buttonOrderAgreementSearch.Size = new System.Drawing.Size(85, 23);
            this.buttonOrderAgreementSearch.TabIndex = 0;
            this.buttonOrderAgreementSearch.Text = "Search";
            this.buttonOrderAgreementSearch.Click += new System.EventHandler(this.buttonOrderAgreementSearch_Click);
            // 
            // dateTimePickerBillPayDate
            // 
            this.dateTimePickerBillPayDate.Name = "dateTimePickerBillPayDate";
            this.dateTimePickerBillPayDate.Location = new System.Drawing.Point(571, 131);
            this.dateTimePickerBillPayDate.Size = new System.Drawing.Size(165, 20);
            this.dateTimePickerBillPayDate.TabIndex = 17;
            this.dateTimePickerBillPayDate.EnabledChanged += new System.EventHandler(this.dateTimePickerBillPayDate_EnabledChanged);
            this.dateTimePickerBillPayDate.ValueChanged += new System.EventHandler(this.dateTimePickerBillPayDate_ValueChanged);
            // 
            // checkBoxBillPaid
            // 
            this.checkBoxBillPaid.Name = "checkBoxBillPaid";
            this.checkBoxBillPaid.Location = new System.Drawing.Point(488, 134);
            this.checkBoxBillPaid.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillPaid.TabIndex = 18;
            this.checkBoxBillPaid.Text = "Paid";
            this.checkBoxBillPaid.AutoSize = true;
            this.checkBoxBillPaid.CheckedChanged += new System.EventHandler(this.checkBoxBillPaid_CheckedChanged);
            // 
            // labelBillDueDate
            // 
            this.labelBillDueDate.Name = "labelBillDueDate";
            this.labelBillDueDate.Location = new System.Drawing.Point(485, 59);
            this.labelBillDueDate.Size = new System.Drawing.Size(100, 13);
            this.labelBillDueDate.TabIndex = 19;
            this.labelBillDueDate.Text = "Due Date";
            this.labelBillDueDate.AutoSize = true;
            // 
            // textBoxBillAmountRemain
            // 
            this.textBoxBillAmountRemain.Name = "textBoxBillAmountRemain";
            this.textBoxBillAmountRemain.Size = new System.Drawing.Size(45, 20);
            this.textBoxBillAmountRemain.Location = new System.Drawing.Point(432, 190);
            this.textBoxBillAmountRemain.TabIndex = 20;
            // 
            // labelBillAmountRemain
            // 
            this.labelBillAmountRemain.Name = "labelBillAmountRemain";
            this.labelBillAmountRemain.Location = new System.Drawing.Point(269, 191);
            this.labelBillAmountRemain.Size = new System.Drawing.Size(100, 13);
            this.labelBillAmountRemain.TabIndex = 21;
            this.labelBillAmountRemain.Text = "Amount Remain";
            this.labelBillAmountRemain.AutoSize = true;
            // 
            // textBoxBillAmountPaid
            // 
            this.textBoxBillAmountPaid.Name = "textBoxBillAmountPaid";
            this.textBoxBillAmountPaid.Size = new System.Drawing.Size(45, 20);
            this.textBoxBillAmountPaid.Location = new System.Drawing.Point(432, 168);
            this.textBoxBillAmountPaid.TabIndex = 22;
            // 
            // labelBillAmountPaid
            // 
            this.labelBillAmountPaid.Name = "labelBillAmountPaid";
            this.labelBillAmountPaid.Location = new System.Drawing.Point(269, 169);
            this.labelBillAmountPaid.Size = new System.Drawing.Size(100, 13);
            this.labelBillAmountPaid.TabIndex = 23;
            this.labelBillAmountPaid.Text = "Amount Paid";
            this.labelBillAmountPaid.AutoSize = true;
            // 
            // labelBillTotalPriceIncl
            // 
            this.labelBillTotalPriceIncl.Name = "labelBillTotalPriceIncl";
            this.labelBillTotalPriceIncl.Location = new System.Drawing.Point(269, 80);
            this.labelBillTotalPriceIncl.Size = new System.Drawing.Size(100, 13);
            this.labelBillTotalPriceIncl.TabIndex = 24;
            this.labelBillTotalPriceIncl.Text = "Total Price Incl";
            this.labelBillTotalPriceIncl.AutoSize = true;
            // 
            // checkBoxBillTerminated
            // 
            this.checkBoxBillTerminated.Name = "checkBoxBillTerminated";
            this.checkBoxBillTerminated.Location = new System.Drawing.Point(595, 180);
            this.checkBoxBillTerminated.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillTerminated.TabIndex = 25;
            this.checkBoxBillTerminated.Text = "Terminated";
            this.checkBoxBillTerminated.AutoSize = true;
            this.checkBoxBillTerminated.CheckedChanged += new System.EventHandler(this.checkBoxBillTerminated_CheckedChanged);
            // 
            // tabPagePayment
            // 
            this.tabPagePayment.Controls.Add(this.tabControlPayment);
            this.tabPagePayment.Name = "tabPagePayment";
            this.tabPagePayment.TabIndex = 2;
            this.tabPagePayment.Text = "Payment";
            this.tabPagePayment.UseVisualStyleBackColor = true;
            // 
            // listViewPayment
            // 
            this.listViewPayment.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader24,
            this.columnHeader25,
            this.columnHeader32,
            this.columnHeader40,
            this.columnHeader41,
            this.columnHeader42,
            this.columnHeader43});
            this.listViewPayment.Location = new System.Drawing.Point(4, 50);
            this.listViewPayment.Name = "listViewPayment";
            this.listViewPayment.Size = new System.Drawing.Size(400, 150);
            this.listViewPayment.TabIndex = 0;
            this.listViewPayment.View = System.Windows.Forms.View.Details;
            this.listViewPayment.FullRowSelect = true;
            this.listViewPayment.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewPayment_ColumnClick);
            this.listViewPayment.ItemActivate += new System.EventHandler(this.listViewPayment_ItemActivate);
            this.listViewPayment.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewPayment_MouseDown);
            // 
            // columnHeader24
            // 
            this.columnHeader24.Name = "columnHeader24";
            this.columnHeader24.Text = "Payment ID";
            // 
            // columnHeader25
            // 
            this.columnHeader25.Name = "columnHeader25";
            this.columnHeader25.Text = "Payment Date";
            // 
            // columnHeader32
            // 
            this.columnHeader32.Name = "columnHeader32";
            this.columnHeader32.Text = "Payment Bill Number";
            // 
            // columnHeader40
            // 
            this.columnHeader40.Name = "columnHeader40";
            this.columnHeader40.Text = "Payment Ocr";
            // 
            // columnHeader41
            // 
            this.columnHeader41.Name = "columnHeader41";
            this.columnHeader41.Text = "Payment Reference";
            // 
            // columnHeader42
            // 
            this.columnHeader42.Name = "columnHeader42";
            this.columnHeader42.Text = "Payment Amount";
            // 
            // columnHeader43
            // 
            this.columnHeader43.Name = "columnHeader43";
            this.columnHeader43.Text = "Payment Finalised";
            // 
            // buttonPaymentClear
            // 
            this.buttonPaymentClear.Name = "buttonPaymentClear";
            this.buttonPaymentClear.Size = new System.Drawing.Size(88, 23);
            this.buttonPaymentClear.TabIndex = 0;
            this.buttonPaymentClear.Text = "Clear";
            this.buttonPaymentClear.Click += new System.EventHandler(this.buttonPaymentClear_Click);
            // 
            // buttonPaymentDelete
            // 
            this.buttonPaymentDelete.Name = "buttonPaymentDelete";
            this.buttonPaymentDelete.Size = new System.Drawing.Size(88, 23);
            this.buttonPaymentDelete.TabIndex = 1;
            this.buttonPaymentDelete.Text = "Delete";
            this.buttonPaymentDelete.Click += new System.EventHandler(this.buttonPaymentDelete_Click);
            this.buttonPaymentDelete.EnabledChanged += new System.EventHandler(this.buttonPaymentDelete_EnabledChanged);
            // 
            // buttonPaymentSaveChanges
            // 
            this.buttonPaymentSaveChanges.Name = "buttonPaymentSaveChanges";
            this.buttonPaymentSaveChanges.Size = new System.Drawing.Size(88, 23);
            this.buttonPaymentSaveChanges.TabIndex = 2;
            this.buttonPaymentSaveChanges.Text = "Save Changes";
            this.buttonPaymentSaveChanges.Click += new System.EventHandler(this.buttonPaymentSaveChanges_Click);
            this.buttonPaymentSaveChanges.EnabledChanged += new System.EventHandler(this.buttonPaymentSaveChanges_EnabledChanged);
            // 
            // buttonPaymentSaveNew
            // 
            this.buttonPaymentSaveNew.Name = "buttonPaymentSaveNew";
            this.buttonPaymentSaveNew.Size = new System.Drawing.Size(88, 23);
            this.buttonPaymentSaveNew.TabIndex = 3;
            this.buttonPaymentSaveNew.Text = "Save New";
            this.buttonPaymentSaveNew.Click += new System.EventHandler(this.buttonPaymentSaveNew_Click);
            this.buttonPaymentSaveNew.EnabledChanged += new System.EventHandler(this.buttonPaymentSaveNew_EnabledChanged);
            // 
            // listViewPaymentBill
            // 
            this.listViewPaymentBill.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader44,
            this.columnHeader45,
            this.columnHeader46,
            this.columnHeader47,
            this.columnHeader48,
            this.columnHeader49,
            this.columnHeader50,
            this.columnHeader51,
            new System.Windows.Forms.ColumnHeader { Text = "Payment Bill Amount" }});
            this.listViewPaymentBill.Location = new System.Drawing.Point(4, 18);
            this.listViewPaymentBill.Name = "listViewPaymentBill";
            this.listViewPaymentBill.Size = new System.Drawing.Size(400, 150);
            this.listViewPaymentBill.TabIndex = 1;
            this.listViewPaymentBill.View = System.Windows.Forms.View.Details;
            this.listViewPaymentBill.FullRowSelect = true;
            this.listViewPaymentBill.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewPaymentBill_ColumnClick);
            this.listViewPaymentBill.ItemActivate += new System.EventHandler(this.listViewPaymentBill_ItemActivate);
            // 
            // columnHeader44
            // 
            this.columnHeader44.Name = "columnHeader44";
            this.columnHeader44.Text = "Payment Bill Number";
            // 
            // columnHeader45
            // 
            this.columnHeader45.Name = "columnHeader45";
            this.columnHeader45.Text = "Payment Bill Date";
            // 
            // columnHeader46
            // 
            this.columnHeader46.Name = "columnHeader46";
            this.columnHeader46.Text = "Payment Bill Customer Number";
            // 
            // columnHeader47
            // 
            this.columnHeader47.Name = "columnHeader47";
            this.columnHeader47.Text = "Payment Bill Customer Name";
            // 
            // columnHeader48
            // 
            this.columnHeader48.Name = "columnHeader48";
            this.columnHeader48.Text = "Payment Bill Ocr";
            // 
            // columnHeader49
            // 
            this.columnHeader49.Name = "columnHeader49";
            this.columnHeader49.Text = "Payment Bill Billed";
            // 
            // columnHeader50
            // 
            this.columnHeader50.Name = "columnHeader50";
            this.columnHeader50.Text = "Payment Bill Paid";
            // 
            // columnHeader51
            // 
            this.columnHeader51.Name = "columnHeader51";
            this.columnHeader51.Text = "Payment Bill Terminated";
            // 
            // groupBoxPaymentInfo
            // 
            this.tabPagePaymentIn.Controls.Add(this.buttonPaymentInfo);
            this.groupBoxPaymentInfo.Location = new System.Drawing.Point(6, 6);
            this.groupBoxPaymentInfo.Name = "groupBoxPaymentInfo";
            this.groupBoxPaymentInfo.Size = new System.Drawing.Size(741, 136);
            this.groupBoxPaymentInfo.TabIndex = 4;
            this.groupBoxPaymentInfo.Text = "Payment";
            // 
            // checkBoxPaymentFinalised
            // 
            this.checkBoxPaymentFinalised.Location = new System.Drawing.Point(580, 15);
            this.checkBoxPaymentFinalised.Name = "checkBoxPaymentFinalised";
            this.checkBoxPaymentFinalised.Size = new System.Drawing.Size(100, 17);
            this.checkBoxPaymentFinalised.TabIndex = 5;
            this.checkBoxPaymentFinalised.Text = "Finalised";
            this.checkBoxPaymentFinalised.AutoSize = true;
            this.checkBoxPaymentFinalised.CheckedChanged += new System.EventHandler(this.checkBoxPaymentFinalised_CheckedChanged);
            // 
            // labelPaymentDate
            // 
            this.labelPaymentDate.Location = new System.Drawing.Point(6, 18);
            this.labelPaymentDate.Name = "labelPaymentDate";
            this.labelPaymentDate.Size = new System.Drawing.Size(100, 13);
            this.labelPaymentDate.TabIndex = 6;
            this.labelPaymentDate.Text = "Date";
            this.labelPaymentDate.AutoSize = true;
            // 
            // textBoxPaymentOcr
            // 
            this.textBoxPaymentOcr.Location = new System.Drawing.Point(380, 38);
            this.textBoxPaymentOcr.Name = "textBoxPaymentOcr";
            this.textBoxPaymentOcr.Size = new System.Drawing.Size(150, 20);
            this.textBoxPaymentOcr.TabIndex = 7;
            this.textBoxPaymentOcr.TextChanged += new System.EventHandler(this.textBoxPaymentOcr_TextChanged);
            // 
            // labelPaymentOcr
            // 
            this.labelPaymentOcr.Location = new System.Drawing.Point(280, 41);
            this.labelPaymentOcr.Name = "labelPaymentOcr";
            this.labelPaymentOcr.Size = new System.Drawing.Size(100, 13);
            this.labelPaymentOcr.TabIndex = 8;
            this.labelPaymentOcr.Text = "Bill OCR";
            this.labelPaymentOcr.AutoSize = true;
            // 
            // textBoxPaymentAmount
            // 
            this.textBoxPaymentAmount.Location = new System.Drawing.Point(110, 38);
            this.textBoxPaymentAmount.Name = "textBoxPaymentAmount";
            this.textBoxPaymentAmount.Size = new System.Drawing.Size(100, 20);
            this.textBoxPaymentAmount.TabIndex = 9;
            this.textBoxPaymentAmount.EnabledChanged += new System.EventHandler(this.textBoxPaymentAmount_EnabledChanged);
            this.textBoxPaymentAmount.Enter += new System.EventHandler(this.textBoxPaymentAmount_Enter);
            this.textBoxPaymentAmount.Leave += new System.EventHandler(this.textBoxPaymentAmount_Leave);
            this.textBoxPaymentAmount.ReadOnlyChanged += new System.EventHandler(this.textBoxPaymentAmount_ReadOnlyChanged);
            this.textBoxPaymentAmount.TextChanged += new System.EventHandler(this.textBoxPaymentAmount_TextChanged);
            // 
            // labelPaymentBillNumber
            // 
            this.labelPaymentBillNumber.Location = new System.Drawing.Point(280, 18);
            this.labelPaymentBillNumber.Name = "labelPaymentBillNumber";
            this.labelPaymentBillNumber.Size = new System.Drawing.Size(100, 13);
            this.labelPaymentBillNumber.TabIndex = 10;
            this.labelPaymentBillNumber.Text = "Bill Number";
            this.labelPaymentBillNumber.AutoSize = true;
            // 
            // textBoxPaymentBillNumber
            // 
            this.textBoxPaymentBillNumber.Location = new System.Drawing.Point(380, 15);
            this.textBoxPaymentBillNumber.Name = "textBoxPaymentBillNumber";
            this.textBoxPaymentBillNumber.Size = new System.Drawing.Size(100, 20);
            this.textBoxPaymentBillNumber.TabIndex = 11;
            this.textBoxPaymentBillNumber.TextChanged += new System.EventHandler(this.textBoxPaymentBillNumber_TextChanged);
            // 
            // buttonPaymentSuggest
            // 
            this.buttonPaymentSuggest.Location = new System.Drawing.Point(484, 14);
            this.buttonPaymentSuggest.Name = "buttonPaymentSuggest";
            this.buttonPaymentSuggest.Size = new System.Drawing.Size(70, 23);
            this.buttonPaymentSuggest.TabIndex = 12;
            this.buttonPaymentSuggest.Text = "Suggest";
            this.buttonPaymentSuggest.Click += new System.EventHandler(this.buttonPaymentSuggest_Click);
            // 
            // dateTimePickerPaymentDate
            // 
            this.dateTimePickerPaymentDate.Location = new System.Drawing.Point(110, 15);
            this.dateTimePickerPaymentDate.Name = "dateTimePickerPaymentDate";
            this.dateTimePickerPaymentDate.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerPaymentDate.TabIndex = 13;
            this.dateTimePickerPaymentDate.EnabledChanged += new System.EventHandler(this.dateTimePickerPaymentDate_EnabledChanged);
            this.dateTimePickerPaymentDate.ValueChanged += new System.EventHandler(this.dateTimePickerPaymentDate_ValueChanged);
            // 
            // labelPaymentAmount
            // 
            this.labelPaymentAmount.Location = new System.Drawing.Point(6, 41);
            this.labelPaymentAmount.Name = "labelPaymentAmount";
            this.labelPaymentAmount.Size = new System.Drawing.Size(100, 13);
            this.labelPaymentAmount.TabIndex = 14;
            this.labelPaymentAmount.Text = "Amount";
            this.labelPaymentAmount.AutoSize = true;
            // 
            // labelPaymentReference
            // 
            this.labelPaymentReference.Location = new System.Drawing.Point(6, 87);
            this.labelPaymentReference.Name = "labelPaymentReference";
            this.labelPaymentReference.Size = new System.Drawing.Size(100, 13);
            this.labelPaymentReference.TabIndex = 15;
            this.labelPaymentReference.Text = "Reference";
            this.labelPaymentReference.AutoSize = true;
            // 
            // textBoxPaymentReference
            // 
            this.textBoxPaymentReference.Location = new System.Drawing.Point(110, 84);
            this.textBoxPaymentReference.Name = "textBoxPaymentReference";
            this.textBoxPaymentReference.Size = new System.Drawing.Size(150, 20);
            this.textBoxPaymentReference.TabIndex = 16;
            this.textBoxPaymentReference.TextChanged += new System.EventHandler(this.textBoxPaymentReference_TextChanged);
            this.textBoxPaymentReference.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxPaymentSearch_KeyDown);
            // 
            // textBoxBillTotalPriceIncl
            // 
            this.textBoxBillTotalPriceIncl.Name = "textBoxBillTotalPriceIncl";
            this.textBoxBillTotalPriceIncl.Size = new System.Drawing.Size(45, 20);
            this.textBoxBillTotalPriceIncl.Location = new System.Drawing.Point(432, 79);
            this.textBoxBillTotalPriceIncl.TabIndex = 26;
            // 
            // checkBoxPaymentSearchDate
            // 
            this.checkBoxPaymentSearchDate.Location = new System.Drawing.Point(6, 18);
            this.checkBoxPaymentSearchDate.Name = "checkBoxPaymentSearchDate";
            this.checkBoxPaymentSearchDate.Size = new System.Drawing.Size(100, 17);
            this.checkBoxPaymentSearchDate.TabIndex = 0;
            this.checkBoxPaymentSearchDate.Text = "Date";
            this.checkBoxPaymentSearchDate.AutoSize = true;
            // 
            // buttonPaymentSearch
            // 
            this.buttonPaymentSearch.Name = "buttonPaymentSearch";
            this.buttonPaymentSearch.Size = new System.Drawing.Size(88, 23);
            this.buttonPaymentSearch.TabIndex = 1;
            this.buttonPaymentSearch.Text = "Search";
            this.buttonPaymentSearch.Click += new System.EventHandler(this.buttonPaymentSearch_Click);
            // 
            // dateTimePickerPaymentDateFrom
            // 
            this.dateTimePickerPaymentDateFrom.Location = new System.Drawing.Point(66, 16);
            this.dateTimePickerPaymentDateFrom.Name = "dateTimePickerPaymentDateFrom";
            this.dateTimePickerPaymentDateFrom.Size = new System.Drawing.Size(180, 20);
            this.dateTimePickerPaymentDateFrom.TabIndex = 17;
            this.dateTimePickerPaymentDateFrom.ValueChanged += new System.EventHandler(this.dateTimePickerPaymentDateFrom_ValueChanged);
            // 
            // checkBoxPaymentSearchFinalised
            // 
            this.checkBoxPaymentSearchFinalised.Location = new System.Drawing.Point(460, 18);
            this.checkBoxPaymentSearchFinalised.Name = "checkBoxPaymentSearchFinalised";
            this.checkBoxPaymentSearchFinalised.Size = new System.Drawing.Size(100, 17);
            this.checkBoxPaymentSearchFinalised.TabIndex = 2;
            this.checkBoxPaymentSearchFinalised.Text = "Finalised";
            this.checkBoxPaymentSearchFinalised.AutoSize = true;
            this.checkBoxPaymentSearchFinalised.CheckedChanged += new System.EventHandler(this.checkBoxPaymentSearchFinalised_CheckedChanged);
            // 
            // labelPaymentSearchDate
            // 
            this.labelPaymentSearchDate.Location = new System.Drawing.Point(250, 19);
            this.labelPaymentSearchDate.Name = "labelPaymentSearchDate";
            this.labelPaymentSearchDate.Size = new System.Drawing.Size(100, 13);
            this.labelPaymentSearchDate.TabIndex = 3;
            this.labelPaymentSearchDate.Text = "-";
            this.labelPaymentSearchDate.AutoSize = true;
            // 
            // checkBoxPaymentSearchNotFinalised
            // 
            this.checkBoxPaymentSearchNotFinalised.Location = new System.Drawing.Point(550, 18);
            this.checkBoxPaymentSearchNotFinalised.Name = "checkBoxPaymentSearchNotFinalised";
            this.checkBoxPaymentSearchNotFinalised.Size = new System.Drawing.Size(100, 17);
            this.checkBoxPaymentSearchNotFinalised.TabIndex = 4;
            this.checkBoxPaymentSearchNotFinalised.Text = "Not Finalised";
            this.checkBoxPaymentSearchNotFinalised.AutoSize = true;
            this.checkBoxPaymentSearchNotFinalised.CheckedChanged += new System.EventHandler(this.checkBoxPaymentSearchNotFinalised_CheckedChanged);
            // 
            // dateTimePickerPaymentDateTo
            // 
            this.dateTimePickerPaymentDateTo.Location = new System.Drawing.Point(264, 16);
            this.dateTimePickerPaymentDateTo.Name = "dateTimePickerPaymentDateTo";
            this.dateTimePickerPaymentDateTo.Size = new System.Drawing.Size(180, 20);
            this.dateTimePickerPaymentDateTo.TabIndex = 18;
            // 
            // labelPaymentToAccount
            // 
            this.labelPaymentToAccount.Location = new System.Drawing.Point(280, 87);
            this.labelPaymentToAccount.Name = "labelPaymentToAccount";
            this.labelPaymentToAccount.Size = new System.Drawing.Size(100, 13);
            this.labelPaymentToAccount.TabIndex = 19;
            this.labelPaymentToAccount.Text = "To Account";
            this.labelPaymentToAccount.AutoSize = true;
            // 
            // textBoxPaymentToAccount
            // 
            this.textBoxPaymentToAccount.Location = new System.Drawing.Point(380, 84);
            this.textBoxPaymentToAccount.Name = "textBoxPaymentToAccount";
            this.textBoxPaymentToAccount.Size = new System.Drawing.Size(150, 20);
            this.textBoxPaymentToAccount.TabIndex = 20;
            this.textBoxPaymentToAccount.TextChanged += new System.EventHandler(this.textBoxPaymentToAccount_TextChanged);
            // 
            // textBoxPaymentFromAccount
            // 
            this.textBoxPaymentFromAccount.Location = new System.Drawing.Point(380, 61);
            this.textBoxPaymentFromAccount.Name = "textBoxPaymentFromAccount";
            this.textBoxPaymentFromAccount.Size = new System.Drawing.Size(150, 20);
            this.textBoxPaymentFromAccount.TabIndex = 21;
            this.textBoxPaymentFromAccount.TextChanged += new System.EventHandler(this.textBoxPaymentFromAccount_TextChanged);
            // 
            // labelPaymentFromAccount
            // 
            this.labelPaymentFromAccount.Location = new System.Drawing.Point(280, 64);
            this.labelPaymentFromAccount.Name = "labelPaymentFromAccount";
            this.labelPaymentFromAccount.Size = new System.Drawing.Size(100, 13);
            this.labelPaymentFromAccount.TabIndex = 22;
            this.labelPaymentFromAccount.Text = "From Account";
            this.labelPaymentFromAccount.AutoSize = true;
            // 
            // openFileDialog
            // 
            // 
            // labelBillVat
            // 
            this.labelBillVat.Name = "labelBillVat";
            this.labelBillVat.Location = new System.Drawing.Point(269, 36);
            this.labelBillVat.Size = new System.Drawing.Size(100, 13);
            this.labelBillVat.TabIndex = 27;
            this.labelBillVat.Text = "Vat";
            this.labelBillVat.AutoSize = true;
            // 
            // textBoxBillVat
            // 
            this.textBoxBillVat.Name = "textBoxBillVat";
            this.textBoxBillVat.Size = new System.Drawing.Size(45, 20);
            this.textBoxBillVat.Location = new System.Drawing.Point(432, 35);
            this.textBoxBillVat.TabIndex = 28;
            // 
            // buttonPaymentVerify
            // 
            this.buttonPaymentVerify.Name = "buttonPaymentVerify";
            this.buttonPaymentVerify.Size = new System.Drawing.Size(110, 23);
            this.buttonPaymentVerify.TabIndex = 23;
            this.buttonPaymentVerify.Text = "Verify Payments";
            this.buttonPaymentVerify.Click += new System.EventHandler(this.buttonPaymentVerify_Click);
            // 
            // columnHeaderTemplateAgreement5
            // 
            this.columnHeaderTemplateAgreement5.Name = "columnHeaderTemplateAgreement5";
            this.columnHeaderTemplateAgreement5.Text = "Template Agreement Description";
            // 
            // buttonBillPayments
            // 
            this.buttonBillPayments.Name = "buttonBillPayments";
            this.buttonBillPayments.Size = new System.Drawing.Size(88, 23);
            this.buttonBillPayments.TabIndex = 29;
            this.buttonBillPayments.Text = "Payments";
            this.buttonBillPayments.Click += new System.EventHandler(this.buttonBillPayments_Click);
            this.buttonBillPayments.EnabledChanged += new System.EventHandler(this.buttonBillPayments_EnabledChanged);
            // 
            // buttonBillPrint
            // 
            this.buttonBillPrint.Name = "buttonBillPrint";
            this.buttonBillPrint.Size = new System.Drawing.Size(88, 23);
            this.buttonBillPrint.TabIndex = 30;
            this.buttonBillPrint.Text = "Print Bills";
            this.buttonBillPrint.Click += new System.EventHandler(this.buttonBillPrint_Click);
            // 
            // printDialog
            // 
            // 
            // printDocument
            // 
            this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
            // 
            // labelCustomerOurReference
            // 
            this.labelCustomerOurReference.Location = new System.Drawing.Point(290, 115);
            this.labelCustomerOurReference.Name = "labelCustomerOurReference";
            this.labelCustomerOurReference.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerOurReference.TabIndex = 9;
            this.labelCustomerOurReference.Text = "Our reference";
            this.labelCustomerOurReference.AutoSize = true;
            // 
            // comboBoxCustomerOurReference
            // 
            this.comboBoxCustomerOurReference.Location = new System.Drawing.Point(400, 112);
            this.comboBoxCustomerOurReference.Name = "comboBoxCustomerOurReference";
            this.comboBoxCustomerOurReference.Size = new System.Drawing.Size(210, 21);
            this.comboBoxCustomerOurReference.TabIndex = 10;
            this.comboBoxCustomerOurReference.TextChanged += new System.EventHandler(this.comboBoxCustomerOurReference_TextChanged);
            // 
            // groupBoxTemplateServiceSearch
            // 
            this.groupBoxTemplateServiceSearch.Controls.Add(this.checkBoxOrderServiceSearchDate);
            this.groupBoxTemplateServiceSearch.Controls.Add(this.dateTimePickerOrderServiceDateFrom);
            this.groupBoxTemplateServiceSearch.Controls.Add(this.labelOrderServiceDateTo);
            this.groupBoxTemplateServiceSearch.Controls.Add(this.dateTimePickerOrderServiceDateTo);
            this.groupBoxTemplateServiceSearch.Controls.Add(this.checkBoxOrderServiceSearchCustomer);
            this.groupBoxTemplateServiceSearch.Controls.Add(this.checkBoxOrderServiceSearchProduct);
            this.groupBoxTemplateServiceSearch.Controls.Add(this.buttonOrderServiceAdvancedSearch);
            this.groupBoxTemplateServiceSearch.Controls.Add(this.buttonOrderServiceSearch);
            this.groupBoxTemplateServiceSearch.Location = new System.Drawing.Point(4, 0);
            this.groupBoxTemplateServiceSearch.Name = "groupBoxTemplateServiceSearch";
            this.groupBoxTemplateServiceSearch.Size = new System.Drawing.Size(1193, 43);
            this.groupBoxTemplateServiceSearch.TabIndex = 4;
            this.groupBoxTemplateServiceSearch.Text = "Search";
            // 
            // groupBoxPaymentSerach
            // 
            this.groupBoxPaymentSerach.Controls.Add(this.checkBoxPaymentSearchDate);
            this.groupBoxPaymentSerach.Controls.Add(this.buttonPaymentSearch);
            this.groupBoxPaymentSerach.Controls.Add(this.checkBoxPaymentSearchFinalised);
            this.groupBoxPaymentSerach.Controls.Add(this.labelPaymentSearchDate);
            this.groupBoxPaymentSerach.Controls.Add(this.checkBoxPaymentSearchNotFinalised);
            this.groupBoxPaymentSerach.Location = new System.Drawing.Point(4, 3);
            this.groupBoxPaymentSerach.Name = "groupBoxPaymentSerach";
            this.groupBoxPaymentSerach.Size = new System.Drawing.Size(916, 43);
            this.groupBoxPaymentSerach.TabIndex = 24;
            this.groupBoxPaymentSerach.Text = "Search";
            // 
            // checkBoxOrderAgreementSearchProduct
            // 
            this.checkBoxOrderAgreementSearchProduct.Location = new System.Drawing.Point(720, 17);
            this.checkBoxOrderAgreementSearchProduct.Name = "checkBoxOrderAgreementSearchProduct";
            this.checkBoxOrderAgreementSearchProduct.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderAgreementSearchProduct.TabIndex = 1;
            this.checkBoxOrderAgreementSearchProduct.Text = "Search Product";
            this.checkBoxOrderAgreementSearchProduct.AutoSize = true;
            // 
            // checkBoxOrderAgreementSearchCustomer
            // 
            this.checkBoxOrderAgreementSearchCustomer.Location = new System.Drawing.Point(575, 17);
            this.checkBoxOrderAgreementSearchCustomer.Name = "checkBoxOrderAgreementSearchCustomer";
            this.checkBoxOrderAgreementSearchCustomer.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderAgreementSearchCustomer.TabIndex = 2;
            this.checkBoxOrderAgreementSearchCustomer.Text = "Search Customer";
            this.checkBoxOrderAgreementSearchCustomer.AutoSize = true;
            // 
            // checkBoxOrderAgreementSearchDate
            // 
            this.checkBoxOrderAgreementSearchDate.Location = new System.Drawing.Point(6, 17);
            this.checkBoxOrderAgreementSearchDate.Name = "checkBoxOrderAgreementSearchDate";
            this.checkBoxOrderAgreementSearchDate.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderAgreementSearchDate.TabIndex = 3;
            this.checkBoxOrderAgreementSearchDate.Text = "Search Date";
            this.checkBoxOrderAgreementSearchDate.AutoSize = true;
            // 
            // checkBoxBillSearchNotPaid
            // 
            this.checkBoxBillSearchNotPaid.Location = new System.Drawing.Point(720, 16);
            this.checkBoxBillSearchNotPaid.Name = "checkBoxBillSearchNotPaid";
            this.checkBoxBillSearchNotPaid.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillSearchNotPaid.TabIndex = 5;
            this.checkBoxBillSearchNotPaid.Text = "Not Paid";
            this.checkBoxBillSearchNotPaid.AutoSize = true;
            this.checkBoxBillSearchNotPaid.CheckedChanged += new System.EventHandler(this.checkBoxBillSearchNotPaid_CheckedChanged);
            // 
            // checkBoxBillSearchPaid
            // 
            this.checkBoxBillSearchPaid.Location = new System.Drawing.Point(660, 16);
            this.checkBoxBillSearchPaid.Name = "checkBoxBillSearchPaid";
            this.checkBoxBillSearchPaid.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillSearchPaid.TabIndex = 6;
            this.checkBoxBillSearchPaid.Text = "Paid";
            this.checkBoxBillSearchPaid.AutoSize = true;
            this.checkBoxBillSearchPaid.CheckedChanged += new System.EventHandler(this.checkBoxBillSearchPaid_CheckedChanged);
            // 
            // checkBoxBillSearchDue
            // 
            this.checkBoxBillSearchDue.Location = new System.Drawing.Point(6, 40);
            this.checkBoxBillSearchDue.Name = "checkBoxBillSearchDue";
            this.checkBoxBillSearchDue.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillSearchDue.TabIndex = 7;
            this.checkBoxBillSearchDue.Text = "Due";
            this.checkBoxBillSearchDue.AutoSize = true;
            this.checkBoxBillSearchDue.CheckedChanged += new System.EventHandler(this.checkBoxBillSearchDue_CheckedChanged);
            // 
            // tabPageMainTicket
            // 
            this.tabPageMainTicket.Controls.Add(this.groupBoxMainTicket);
            this.tabPageMainTicket.Controls.Add(this.groupBoxTicketSearch);
            this.tabPageMainTicket.Controls.Add(this.listViewMainTicket);
            this.tabPageMainTicket.Name = "tabPageMainTicket";
            this.tabPageMainTicket.TabIndex = 3;
            this.tabPageMainTicket.Text = "Ticket";
            this.tabPageMainTicket.UseVisualStyleBackColor = true;
            // 
            // groupBoxMainTicket
            // 
            this.groupBoxMainTicket.Controls.Add(this.labelMainTicketTitle);
            this.groupBoxMainTicket.Controls.Add(this.labelMainTicketNumber);
            this.groupBoxMainTicket.Controls.Add(this.buttonMainTicketDelete);
            this.groupBoxMainTicket.Controls.Add(this.buttonMainTicketClear);
            this.groupBoxMainTicket.Controls.Add(this.labelMainTicketDate);
            this.groupBoxMainTicket.Controls.Add(this.buttonMainTicketSaveNew);
            this.groupBoxMainTicket.Controls.Add(this.dateTimePickerMainTicketDate);
            this.groupBoxMainTicket.Controls.Add(this.comboBoxMainTicketTitle);
            this.groupBoxMainTicket.Controls.Add(this.textBoxMainTicketNumber);
            this.groupBoxMainTicket.Controls.Add(this.dateTimePickerMainTicketFinalised);
            this.groupBoxMainTicket.Controls.Add(this.checkBoxMainTicketFinalised);
            this.groupBoxMainTicket.Controls.Add(this.buttonMainTicketSaveChanges);
            this.groupBoxMainTicket.Controls.Add(this.dateTimePickerMainTicketFollowUp);
            this.groupBoxMainTicket.Controls.Add(this.checkBoxMainTicketFollowUp);
            this.groupBoxMainTicket.Controls.Add(this.comboBoxMainTicketOurReference);
            this.groupBoxMainTicket.Controls.Add(this.labelMainTicketOurReference);
            this.groupBoxMainTicket.Controls.Add(this.labelTicketCustomerNumber);
            this.groupBoxMainTicket.Controls.Add(this.comboBoxTicketCustomerNumber);
            this.groupBoxMainTicket.Controls.Add(this.labelTicketOrganisationNumber);
            this.groupBoxMainTicket.Controls.Add(this.comboBoxTicketOrganisationNumber);
            this.groupBoxMainTicket.Controls.Add(this.labelTicketCustomerName);
            this.groupBoxMainTicket.Controls.Add(this.comboBoxTicketCustomerName);
            this.groupBoxMainTicket.Controls.Add(this.labelMainTicketYourReference);
            this.groupBoxMainTicket.Controls.Add(this.comboBoxMainTicketYourReference);
            this.groupBoxMainTicket.Controls.Add(this.buttonTicketSearchCustomer);
            this.groupBoxMainTicket.Controls.Add(this.labelTicketReference);
            this.groupBoxMainTicket.Controls.Add(this.textBoxTicketReferenceType);
            this.groupBoxMainTicket.Controls.Add(this.textBoxTicketReferenceNumber);
            this.groupBoxMainTicket.Controls.Add(this.buttonTicketReferenceChange);
            this.groupBoxMainTicket.Controls.Add(this.buttonTicketReferenceGoTo);
            this.groupBoxMainTicket.Controls.Add(this.groupBoxTicketNote);
            this.groupBoxMainTicket.Location = new System.Drawing.Point(3, 3);
            this.groupBoxMainTicket.Name = "groupBoxMainTicket";
            this.groupBoxMainTicket.Size = new System.Drawing.Size(1227, 400);
            this.groupBoxMainTicket.TabIndex = 0;
            this.groupBoxMainTicket.Text = "Main Ticket";
            // 
            // groupBoxTicketNote
            // 
            this.groupBoxTicketNote.Controls.Add(this.listViewTicketNote);
            this.groupBoxTicketNote.Controls.Add(this.labelNoteNumber);
            this.groupBoxTicketNote.Controls.Add(this.textBoxTicketNoteNumber);
            this.groupBoxTicketNote.Controls.Add(this.labelTicketNoteDate);
            this.groupBoxTicketNote.Controls.Add(this.dateTimePickerTicketNoteDate);
            this.groupBoxTicketNote.Controls.Add(this.labelTicketNoteTitle);
            this.groupBoxTicketNote.Controls.Add(this.comboBoxTicketNoteTitle);
            this.groupBoxTicketNote.Controls.Add(this.labelTicketNoteText);
            this.groupBoxTicketNote.Controls.Add(this.textBoxTicketNoteText);
            this.groupBoxTicketNote.Controls.Add(this.listViewTicketFiles);
            this.groupBoxTicketNote.Controls.Add(this.buttonTicketNoteSaveNew);
            this.groupBoxTicketNote.Controls.Add(this.buttonTicketNoteSaveChanges);
            this.groupBoxTicketNote.Controls.Add(this.buttonTicketNoteClear);
            this.groupBoxTicketNote.Controls.Add(this.buttonTicketNoteDelete);
            this.groupBoxTicketNote.Location = new System.Drawing.Point(6, 160);
            this.groupBoxTicketNote.Name = "groupBoxTicketNote";
            this.groupBoxTicketNote.Size = new System.Drawing.Size(1215, 470);
            this.groupBoxTicketNote.TabIndex = 13;
            this.groupBoxTicketNote.Text = "Ticket Note";
            // 
            // labelTicketNoteText
            // 
            this.labelTicketNoteText.Location = new System.Drawing.Point(415, 75);
            this.labelTicketNoteText.Name = "labelTicketNoteText";
            this.labelTicketNoteText.Size = new System.Drawing.Size(100, 13);
            this.labelTicketNoteText.TabIndex = 1;
            this.labelTicketNoteText.Text = "Text";
            this.labelTicketNoteText.AutoSize = true;
            // 
            // textBoxTicketNoteText
            // 
            this.textBoxTicketNoteText.Location = new System.Drawing.Point(490, 72);
            this.textBoxTicketNoteText.Name = "textBoxTicketNoteText";
            this.textBoxTicketNoteText.Multiline = true;
            this.textBoxTicketNoteText.Size = new System.Drawing.Size(293, 157);
            this.textBoxTicketNoteText.TabIndex = 2;
            this.textBoxTicketNoteText.TextChanged += new System.EventHandler(this.textBoxTicketNoteText_TextChanged);
            // 
            // labelTicketNoteTitle
            // 
            this.labelTicketNoteTitle.Location = new System.Drawing.Point(415, 48);
            this.labelTicketNoteTitle.Name = "labelTicketNoteTitle";
            this.labelTicketNoteTitle.Size = new System.Drawing.Size(100, 13);
            this.labelTicketNoteTitle.TabIndex = 3;
            this.labelTicketNoteTitle.Text = "Title";
            this.labelTicketNoteTitle.AutoSize = true;
            // 
            // labelTicketNoteDate
            // 
            this.labelTicketNoteDate.Location = new System.Drawing.Point(581, 21);
            this.labelTicketNoteDate.Name = "labelTicketNoteDate";
            this.labelTicketNoteDate.Size = new System.Drawing.Size(100, 13);
            this.labelTicketNoteDate.TabIndex = 4;
            this.labelTicketNoteDate.Text = "Date";
            this.labelTicketNoteDate.AutoSize = true;
            // 
            // dateTimePickerTicketNoteDate
            // 
            this.dateTimePickerTicketNoteDate.Location = new System.Drawing.Point(641, 19);
            this.dateTimePickerTicketNoteDate.Name = "dateTimePickerTicketNoteDate";
            this.dateTimePickerTicketNoteDate.Size = new System.Drawing.Size(165, 20);
            this.dateTimePickerTicketNoteDate.TabIndex = 5;
            this.dateTimePickerTicketNoteDate.ValueChanged += new System.EventHandler(this.dateTimePickerTicketNoteDate_ValueChanged);
            // 
            // comboBoxTicketNoteTitle
            // 
            this.comboBoxTicketNoteTitle.Location = new System.Drawing.Point(490, 45);
            this.comboBoxTicketNoteTitle.Name = "comboBoxTicketNoteTitle";
            this.comboBoxTicketNoteTitle.Size = new System.Drawing.Size(517, 21);
            this.comboBoxTicketNoteTitle.TabIndex = 6;
            this.comboBoxTicketNoteTitle.TextChanged += new System.EventHandler(this.comboBoxTicketNoteTitle_TextChanged);
            // 
            // buttonTicketNoteDelete
            // 
            this.buttonTicketNoteDelete.Location = new System.Drawing.Point(1121, 99);
            this.buttonTicketNoteDelete.Name = "buttonTicketNoteDelete";
            this.buttonTicketNoteDelete.Size = new System.Drawing.Size(89, 23);
            this.buttonTicketNoteDelete.TabIndex = 7;
            this.buttonTicketNoteDelete.Text = "Delete";
            this.buttonTicketNoteDelete.Click += new System.EventHandler(this.buttonTicketNoteDelete_Click);
            // 
            // buttonTicketNoteClear
            // 
            this.buttonTicketNoteClear.Location = new System.Drawing.Point(1121, 70);
            this.buttonTicketNoteClear.Name = "buttonTicketNoteClear";
            this.buttonTicketNoteClear.Size = new System.Drawing.Size(89, 23);
            this.buttonTicketNoteClear.TabIndex = 8;
            this.buttonTicketNoteClear.Text = "Clear";
            this.buttonTicketNoteClear.Click += new System.EventHandler(this.buttonTicketNoteClear_Click);
            // 
            // buttonTicketNoteSaveChanges
            // 
            this.buttonTicketNoteSaveChanges.Location = new System.Drawing.Point(1121, 41);
            this.buttonTicketNoteSaveChanges.Name = "buttonTicketNoteSaveChanges";
            this.buttonTicketNoteSaveChanges.Size = new System.Drawing.Size(89, 23);
            this.buttonTicketNoteSaveChanges.TabIndex = 9;
            this.buttonTicketNoteSaveChanges.Text = "Save Changes";
            this.buttonTicketNoteSaveChanges.Click += new System.EventHandler(this.buttonTicketNoteSaveChanges_Click);
            this.buttonTicketNoteSaveChanges.EnabledChanged += new System.EventHandler(this.buttonTicketNoteSaveChanges_EnabledChanged);
            // 
            // buttonTicketNoteSaveNew
            // 
            this.buttonTicketNoteSaveNew.Location = new System.Drawing.Point(1121, 12);
            this.buttonTicketNoteSaveNew.Name = "buttonTicketNoteSaveNew";
            this.buttonTicketNoteSaveNew.Size = new System.Drawing.Size(89, 23);
            this.buttonTicketNoteSaveNew.TabIndex = 10;
            this.buttonTicketNoteSaveNew.Text = "Save New";
            this.buttonTicketNoteSaveNew.Click += new System.EventHandler(this.buttonTicketNoteSaveNew_Click);
            this.buttonTicketNoteSaveNew.EnabledChanged += new System.EventHandler(this.buttonTicketNoteSaveNew_EnabledChanged);
            // 
            // listViewTicketNote
            // 
            this.listViewTicketNote.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderNoteNumber,
            this.columnHeaderTicketNoteDate,
            this.columnHeaderTicketNoteTitle});
            this.listViewTicketNote.Location = new System.Drawing.Point(6, 19);
            this.listViewTicketNote.Name = "listViewTicketNote";
            this.listViewTicketNote.Size = new System.Drawing.Size(392, 210);
            this.listViewTicketNote.TabIndex = 11;
            this.listViewTicketNote.View = System.Windows.Forms.View.Details;
            this.listViewTicketNote.FullRowSelect = true;
            this.listViewTicketNote.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewTicketNote_ColumnClick);
            this.listViewTicketNote.ItemActivate += new System.EventHandler(this.listViewTicketNote_ItemActivate);
            // 
            // columnHeaderTicketNoteDate
            // 
            this.columnHeaderTicketNoteDate.Name = "columnHeaderTicketNoteDate";
            this.columnHeaderTicketNoteDate.Text = "Ticket Note Date";
            // 
            // columnHeaderTicketNoteTitle
            // 
            this.columnHeaderTicketNoteTitle.Name = "columnHeaderTicketNoteTitle";
            this.columnHeaderTicketNoteTitle.Text = "Ticket Note Title";
            // 
            // labelMainTicketTitle
            // 
            this.labelMainTicketTitle.Location = new System.Drawing.Point(436, 48);
            this.labelMainTicketTitle.Name = "labelMainTicketTitle";
            this.labelMainTicketTitle.Size = new System.Drawing.Size(100, 13);
            this.labelMainTicketTitle.TabIndex = 0;
            this.labelMainTicketTitle.Text = "Title";
            this.labelMainTicketTitle.AutoSize = true;
            // 
            // labelMainTicketNumber
            // 
            this.labelMainTicketNumber.Location = new System.Drawing.Point(436, 22);
            this.labelMainTicketNumber.Name = "labelMainTicketNumber";
            this.labelMainTicketNumber.Size = new System.Drawing.Size(100, 13);
            this.labelMainTicketNumber.TabIndex = 1;
            this.labelMainTicketNumber.Text = "Number";
            this.labelMainTicketNumber.AutoSize = true;
            // 
            // buttonMainTicketDelete
            // 
            this.buttonMainTicketDelete.Location = new System.Drawing.Point(1133, 99);
            this.buttonMainTicketDelete.Name = "buttonMainTicketDelete";
            this.buttonMainTicketDelete.Size = new System.Drawing.Size(89, 23);
            this.buttonMainTicketDelete.TabIndex = 2;
            this.buttonMainTicketDelete.Text = "Delete";
            this.buttonMainTicketDelete.Click += new System.EventHandler(this.buttonMainTicketDelete_Click);
            this.buttonMainTicketDelete.EnabledChanged += new System.EventHandler(this.buttonMainTicketDelete_EnabledChanged);
            // 
            // labelMainTicketYourReference
            // 
            this.labelMainTicketYourReference.Location = new System.Drawing.Point(6, 108);
            this.labelMainTicketYourReference.Name = "labelMainTicketYourReference";
            this.labelMainTicketYourReference.Size = new System.Drawing.Size(100, 13);
            this.labelMainTicketYourReference.TabIndex = 3;
            this.labelMainTicketYourReference.Text = "Your reference";
            this.labelMainTicketYourReference.AutoSize = true;
            // 
            // buttonMainTicketClear
            // 
            this.buttonMainTicketClear.Location = new System.Drawing.Point(1133, 70);
            this.buttonMainTicketClear.Name = "buttonMainTicketClear";
            this.buttonMainTicketClear.Size = new System.Drawing.Size(89, 23);
            this.buttonMainTicketClear.TabIndex = 4;
            this.buttonMainTicketClear.Text = "Clear";
            this.buttonMainTicketClear.Click += new System.EventHandler(this.buttonMainTicketClear_Click);
            // 
            // comboBoxMainTicketYourReference
            // 
            this.comboBoxMainTicketYourReference.Location = new System.Drawing.Point(125, 105);
            this.comboBoxMainTicketYourReference.Name = "comboBoxMainTicketYourReference";
            this.comboBoxMainTicketYourReference.Size = new System.Drawing.Size(294, 21);
            this.comboBoxMainTicketYourReference.TabIndex = 5;
            this.comboBoxMainTicketYourReference.TextChanged += new System.EventHandler(this.comboBoxMainTicketYourReference_TextChanged);
            // 
            // labelMainTicketDate
            // 
            this.labelMainTicketDate.Location = new System.Drawing.Point(619, 22);
            this.labelMainTicketDate.Name = "labelMainTicketDate";
            this.labelMainTicketDate.Size = new System.Drawing.Size(100, 13);
            this.labelMainTicketDate.TabIndex = 6;
            this.labelMainTicketDate.Text = "Date";
            this.labelMainTicketDate.AutoSize = true;
            // 
            // buttonMainTicketSaveNew
            // 
            this.buttonMainTicketSaveNew.Location = new System.Drawing.Point(1133, 12);
            this.buttonMainTicketSaveNew.Name = "buttonMainTicketSaveNew";
            this.buttonMainTicketSaveNew.Size = new System.Drawing.Size(89, 23);
            this.buttonMainTicketSaveNew.TabIndex = 7;
            this.buttonMainTicketSaveNew.Text = "Save New";
            this.buttonMainTicketSaveNew.Click += new System.EventHandler(this.buttonMainTicketSaceNew_Click);
            this.buttonMainTicketSaveNew.EnabledChanged += new System.EventHandler(this.buttonMainTicketSaveNew_EnabledChanged);
            // 
            // dateTimePickerMainTicketDate
            // 
            this.dateTimePickerMainTicketDate.Location = new System.Drawing.Point(663, 18);
            this.dateTimePickerMainTicketDate.Name = "dateTimePickerMainTicketDate";
            this.dateTimePickerMainTicketDate.Size = new System.Drawing.Size(165, 20);
            this.dateTimePickerMainTicketDate.TabIndex = 8;
            this.dateTimePickerMainTicketDate.ValueChanged += new System.EventHandler(this.dateTimePickerMainTicketDate_ValueChanged);
            // 
            // comboBoxMainTicketTitle
            // 
            this.comboBoxMainTicketTitle.Location = new System.Drawing.Point(512, 45);
            this.comboBoxMainTicketTitle.Name = "comboBoxMainTicketTitle";
            this.comboBoxMainTicketTitle.Size = new System.Drawing.Size(516, 21);
            this.comboBoxMainTicketTitle.TabIndex = 9;
            this.comboBoxMainTicketTitle.TextChanged += new System.EventHandler(this.comboBoxMainTicketTitle_TextChanged);
            // 
            // labelTicketCustomerNumber
            // 
            this.labelTicketCustomerNumber.Location = new System.Drawing.Point(6, 27);
            this.labelTicketCustomerNumber.Name = "labelTicketCustomerNumber";
            this.labelTicketCustomerNumber.Size = new System.Drawing.Size(100, 13);
            this.labelTicketCustomerNumber.TabIndex = 14;
            this.labelTicketCustomerNumber.Text = "Customer number";
            this.labelTicketCustomerNumber.AutoSize = true;
            // 
            // labelTicketCustomerName
            // 
            this.labelTicketCustomerName.Location = new System.Drawing.Point(6, 81);
            this.labelTicketCustomerName.Name = "labelTicketCustomerName";
            this.labelTicketCustomerName.Size = new System.Drawing.Size(100, 13);
            this.labelTicketCustomerName.TabIndex = 15;
            this.labelTicketCustomerName.Text = "Name";
            this.labelTicketCustomerName.AutoSize = true;
            // 
            // textBoxMainTicketNumber
            // 
            this.textBoxMainTicketNumber.Location = new System.Drawing.Point(512, 19);
            this.textBoxMainTicketNumber.Name = "textBoxMainTicketNumber";
            this.textBoxMainTicketNumber.Size = new System.Drawing.Size(100, 20);
            this.textBoxMainTicketNumber.TabIndex = 10;
            this.textBoxMainTicketNumber.TextChanged += new System.EventHandler(this.textBoxMainTicketNumber_TextChanged);
            // 
            // comboBoxTicketCustomerNumber
            // 
            this.comboBoxTicketCustomerNumber.Location = new System.Drawing.Point(125, 24);
            this.comboBoxTicketCustomerNumber.Name = "comboBoxTicketCustomerNumber";
            this.comboBoxTicketCustomerNumber.Size = new System.Drawing.Size(222, 21);
            this.comboBoxTicketCustomerNumber.TabIndex = 12;
            this.comboBoxTicketCustomerNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTicketCustomerNumber_SelectionChangeCommitted);
            this.comboBoxTicketCustomerNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // labelTicketOrganisationNumber
            // 
            this.labelTicketOrganisationNumber.Location = new System.Drawing.Point(6, 54);
            this.labelTicketOrganisationNumber.Name = "labelTicketOrganisationNumber";
            this.labelTicketOrganisationNumber.Size = new System.Drawing.Size(100, 13);
            this.labelTicketOrganisationNumber.TabIndex = 16;
            this.labelTicketOrganisationNumber.Text = "Org. number";
            this.labelTicketOrganisationNumber.AutoSize = true;
            // 
            // comboBoxTicketOrganisationNumber
            // 
            this.comboBoxTicketOrganisationNumber.Location = new System.Drawing.Point(125, 51);
            this.comboBoxTicketOrganisationNumber.Name = "comboBoxTicketOrganisationNumber";
            this.comboBoxTicketOrganisationNumber.Size = new System.Drawing.Size(222, 21);
            this.comboBoxTicketOrganisationNumber.TabIndex = 13;
            this.comboBoxTicketOrganisationNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTicketOrganisationNumber_SelectionChangeCommitted);
            this.comboBoxTicketOrganisationNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // comboBoxTicketCustomerName
            // 
            this.comboBoxTicketCustomerName.Location = new System.Drawing.Point(125, 78);
            this.comboBoxTicketCustomerName.Name = "comboBoxTicketCustomerName";
            this.comboBoxTicketCustomerName.Size = new System.Drawing.Size(294, 21);
            this.comboBoxTicketCustomerName.TabIndex = 14;
            this.comboBoxTicketCustomerName.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTicketCustomerName_SelectionChangeCommitted);
            this.comboBoxTicketCustomerName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // groupBoxTicketSearch
            // 
            this.groupBoxTicketSearch.Controls.Add(this.labelTicketSearchDate);
            this.groupBoxTicketSearch.Controls.Add(this.dateTimePickerTicketSearchTo);
            this.groupBoxTicketSearch.Controls.Add(this.dateTimePickerTicketSearchFrom);
            this.groupBoxTicketSearch.Controls.Add(this.checkBoxTicketSearchDate);
            this.groupBoxTicketSearch.Controls.Add(this.buttonTicketSearchMine);
            this.groupBoxTicketSearch.Controls.Add(this.buttonTicketSearchAdvanced);
            this.groupBoxTicketSearch.Controls.Add(this.buttonTicketSearch);
            this.groupBoxTicketSearch.Location = new System.Drawing.Point(3, 409);
            this.groupBoxTicketSearch.Name = "groupBoxTicketSearch";
            this.groupBoxTicketSearch.Size = new System.Drawing.Size(1227, 43);
            this.groupBoxTicketSearch.TabIndex = 17;
            this.groupBoxTicketSearch.Text = "Ticket Search";
            // 
            // buttonTicketSearch
            // 
            this.buttonTicketSearch.Location = new System.Drawing.Point(1133, 14);
            this.buttonTicketSearch.Name = "buttonTicketSearch";
            this.buttonTicketSearch.Size = new System.Drawing.Size(89, 23);
            this.buttonTicketSearch.TabIndex = 15;
            this.buttonTicketSearch.Text = "Search";
            this.buttonTicketSearch.Click += new System.EventHandler(this.buttonTicketSearch_Click);
            // 
            // labelTicketSearchDate
            // 
            this.labelTicketSearchDate.Location = new System.Drawing.Point(265, 17);
            this.labelTicketSearchDate.Name = "labelTicketSearchDate";
            this.labelTicketSearchDate.Size = new System.Drawing.Size(100, 13);
            this.labelTicketSearchDate.TabIndex = 0;
            this.labelTicketSearchDate.Text = "-";
            this.labelTicketSearchDate.AutoSize = true;
            // 
            // dateTimePickerTicketSearchTo
            // 
            this.dateTimePickerTicketSearchTo.Location = new System.Drawing.Point(280, 14);
            this.dateTimePickerTicketSearchTo.Name = "dateTimePickerTicketSearchTo";
            this.dateTimePickerTicketSearchTo.Size = new System.Drawing.Size(180, 20);
            this.dateTimePickerTicketSearchTo.TabIndex = 1;
            // 
            // dateTimePickerTicketSearchFrom
            // 
            this.dateTimePickerTicketSearchFrom.Location = new System.Drawing.Point(80, 14);
            this.dateTimePickerTicketSearchFrom.Name = "dateTimePickerTicketSearchFrom";
            this.dateTimePickerTicketSearchFrom.Size = new System.Drawing.Size(180, 20);
            this.dateTimePickerTicketSearchFrom.TabIndex = 2;
            this.dateTimePickerTicketSearchFrom.ValueChanged += new System.EventHandler(this.dateTimePickerTicketSearchFrom_ValueChanged);
            // 
            // checkBoxTicketSearchDate
            // 
            this.checkBoxTicketSearchDate.Location = new System.Drawing.Point(6, 16);
            this.checkBoxTicketSearchDate.Name = "checkBoxTicketSearchDate";
            this.checkBoxTicketSearchDate.Size = new System.Drawing.Size(100, 17);
            this.checkBoxTicketSearchDate.TabIndex = 3;
            this.checkBoxTicketSearchDate.Text = "Date";
            this.checkBoxTicketSearchDate.AutoSize = true;
            // 
            // listViewMainTicket
            // 
            this.listViewMainTicket.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderMainTicketNumber,
            this.columnHeaderMainTicketDate,
            new System.Windows.Forms.ColumnHeader { Text = "Main Ticket Follow Up" },
            this.columnHeaderMainTicketFinalised,
            this.columnHeaderMainTicketCustomer,
            new System.Windows.Forms.ColumnHeader { Text = "Main Ticket Name" },
            new System.Windows.Forms.ColumnHeader { Text = "Main Ticket Organisation" },
            this.columnHeaderMainTicketTitle});
            this.listViewMainTicket.Location = new System.Drawing.Point(3, 458);
            this.listViewMainTicket.Name = "listViewMainTicket";
            this.listViewMainTicket.Size = new System.Drawing.Size(1227, 408);
            this.listViewMainTicket.TabIndex = 11;
            this.listViewMainTicket.View = System.Windows.Forms.View.Details;
            this.listViewMainTicket.FullRowSelect = true;
            this.listViewMainTicket.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewMainTicket_ColumnClick);
            this.listViewMainTicket.ItemActivate += new System.EventHandler(this.listViewMainTicket_ItemActivate);
            this.listViewMainTicket.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewMainTicket_MouseDown);
            // 
            // columnHeaderMainTicketDate
            // 
            this.columnHeaderMainTicketDate.Name = "columnHeaderMainTicketDate";
            this.columnHeaderMainTicketDate.Text = "Main Ticket Date";
            // 
            // columnHeaderMainTicketNumber
            // 
            this.columnHeaderMainTicketNumber.Name = "columnHeaderMainTicketNumber";
            this.columnHeaderMainTicketNumber.Text = "Main Ticket Number";
            // 
            // columnHeaderMainTicketCustomer
            // 
            this.columnHeaderMainTicketCustomer.Name = "columnHeaderMainTicketCustomer";
            this.columnHeaderMainTicketCustomer.Text = "Main Ticket Customer";
            // 
            // columnHeaderMainTicketTitle
            // 
            this.columnHeaderMainTicketTitle.Name = "columnHeaderMainTicketTitle";
            this.columnHeaderMainTicketTitle.Text = "Main Ticket Title";
            // 
            // comboBoxTicketYourReference
            // 
            this.comboBoxTicketYourReference.Location = new System.Drawing.Point(100, 58);
            this.comboBoxTicketYourReference.Name = "comboBoxTicketYourReference";
            this.comboBoxTicketYourReference.Size = new System.Drawing.Size(250, 21);
            this.comboBoxTicketYourReference.TabIndex = 18;
            this.comboBoxTicketYourReference.TextChanged += new System.EventHandler(this.comboBoxTicketYourReference_TextChanged);
            // 
            // dateTimePickerMainTicketFinalised
            // 
            this.dateTimePickerMainTicketFinalised.Location = new System.Drawing.Point(761, 99);
            this.dateTimePickerMainTicketFinalised.Name = "dateTimePickerMainTicketFinalised";
            this.dateTimePickerMainTicketFinalised.Size = new System.Drawing.Size(165, 20);
            this.dateTimePickerMainTicketFinalised.TabIndex = 12;
            this.dateTimePickerMainTicketFinalised.ValueChanged += new System.EventHandler(this.dateTimePickerMainTicketFinalised_ValueChanged);
            // 
            // checkBoxMainTicketFinalised
            // 
            this.checkBoxMainTicketFinalised.Location = new System.Drawing.Point(688, 101);
            this.checkBoxMainTicketFinalised.Name = "checkBoxMainTicketFinalised";
            this.checkBoxMainTicketFinalised.Size = new System.Drawing.Size(100, 17);
            this.checkBoxMainTicketFinalised.TabIndex = 13;
            this.checkBoxMainTicketFinalised.Text = "Finalised";
            this.checkBoxMainTicketFinalised.AutoSize = true;
            this.checkBoxMainTicketFinalised.CheckedChanged += new System.EventHandler(this.checkBoxMainTicketFinalised_CheckedChanged);
            // 
            // columnHeaderMainTicketFinalised
            // 
            this.columnHeaderMainTicketFinalised.Name = "columnHeaderMainTicketFinalised";
            this.columnHeaderMainTicketFinalised.Text = "Main Ticket Finalised";
            // 
            // columnHeaderNoteNumber
            // 
            this.columnHeaderNoteNumber.Name = "columnHeaderNoteNumber";
            this.columnHeaderNoteNumber.Text = "Note Number";
            // 
            // textBoxTicketNoteNumber
            // 
            this.textBoxTicketNoteNumber.Location = new System.Drawing.Point(490, 19);
            this.textBoxTicketNoteNumber.Name = "textBoxTicketNoteNumber";
            this.textBoxTicketNoteNumber.Size = new System.Drawing.Size(80, 20);
            this.textBoxTicketNoteNumber.TabIndex = 16;
            // 
            // labelNoteNumber
            // 
            this.labelNoteNumber.Location = new System.Drawing.Point(415, 22);
            this.labelNoteNumber.Name = "labelNoteNumber";
            this.labelNoteNumber.Size = new System.Drawing.Size(100, 13);
            this.labelNoteNumber.TabIndex = 17;
            this.labelNoteNumber.Text = "Number";
            this.labelNoteNumber.AutoSize = true;
            // 
            // buttonOrderAgreementBills
            // 
            this.buttonOrderAgreementBills.Location = new System.Drawing.Point(357, 15);
            this.buttonOrderAgreementBills.Name = "buttonOrderAgreementBills";
            this.buttonOrderAgreementBills.Size = new System.Drawing.Size(75, 23);
            this.buttonOrderAgreementBills.TabIndex = 5;
            this.buttonOrderAgreementBills.Text = "Bills";
            this.buttonOrderAgreementBills.Click += new System.EventHandler(this.buttonOrderAgreementBills_Click);
            this.buttonOrderAgreementBills.EnabledChanged += new System.EventHandler(this.buttonOrderAgreementBills_EnabledChanged);
            // 
            // buttonBillDelete
            // 
            this.buttonBillDelete.Name = "buttonBillDelete";
            this.buttonBillDelete.Size = new System.Drawing.Size(88, 23);
            this.buttonBillDelete.TabIndex = 31;
            this.buttonBillDelete.Text = "Delete";
            this.buttonBillDelete.Click += new System.EventHandler(this.buttonBillDelete_Click);
            this.buttonBillDelete.EnabledChanged += new System.EventHandler(this.buttonBillDelete_EnabledChanged);
            // 
            // tabPageTemplateFee
            // 
            this.tabPageTemplateFee.Controls.Add(this.listViewTemplateFee);
            this.tabPageTemplateFee.Controls.Add(this.textBoxTemplateFeePrice);
            this.tabPageTemplateFee.Controls.Add(this.labelTemplateFeePrice);
            this.tabPageTemplateFee.Controls.Add(this.comboBoxTemplateFeeCurrency);
            this.tabPageTemplateFee.Controls.Add(this.labelTemplateFeeCurrency);
            this.tabPageTemplateFee.Controls.Add(this.textBoxTemplateFeeDescription);
            this.tabPageTemplateFee.Controls.Add(this.labelTemplateFeeDescription);
            this.tabPageTemplateFee.Controls.Add(this.labelTemplateFeeName);
            this.tabPageTemplateFee.Controls.Add(this.textBoxTemplateFeeName);
            this.tabPageTemplateFee.Controls.Add(this.textBoxTemplateFeeNumber);
            this.tabPageTemplateFee.Controls.Add(this.labelTemplateFeeNumber);
            this.tabPageTemplateFee.Controls.Add(this.buttonTemplateFeeClear);
            this.tabPageTemplateFee.Controls.Add(this.buttonTemplateFeeDelete);
            this.tabPageTemplateFee.Controls.Add(this.buttonTemplateFeeSaveChanges);
            this.tabPageTemplateFee.Controls.Add(this.buttonTemplateFeeSaveNew);
            this.tabPageTemplateFee.Controls.Add(this.checkBoxTemplateFeeBill);
            this.tabPageTemplateFee.Controls.Add(this.textBoxTemplateFeeVat);
            this.tabPageTemplateFee.Controls.Add(this.labelTemplateFeeVatPercent);
            this.tabPageTemplateFee.Controls.Add(this.comboBoxTemplateFeeVat);
            this.tabPageTemplateFee.Controls.Add(this.labelTemplateFeeVat);
            this.tabPageTemplateFee.Controls.Add(this.checkBoxTemplateFeeInterest);
            this.tabPageTemplateFee.Controls.Add(this.buttonTemplateFeeSearch);
            this.tabPageTemplateFee.Controls.Add(this.comboBoxTemplateFeeAccountVat);
            this.tabPageTemplateFee.Controls.Add(this.labelTemplateFeeAccountVat);
            this.tabPageTemplateFee.Controls.Add(this.comboBoxTemplateFeeAccountPrice);
            this.tabPageTemplateFee.Controls.Add(this.labelTemplateFeeAccountPrice);
            this.tabPageTemplateFee.Name = "tabPageTemplateFee";
            this.tabPageTemplateFee.TabIndex = 0;
            this.tabPageTemplateFee.Text = "Template Fee";
            this.tabPageTemplateFee.UseVisualStyleBackColor = true;
            // 
            // listViewTemplateFee
            // 
            this.listViewTemplateFee.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader58,
            this.columnHeader59,
            this.columnHeader61});
            this.listViewTemplateFee.Location = new System.Drawing.Point(6, 194);
            this.listViewTemplateFee.Name = "listViewTemplateFee";
            this.listViewTemplateFee.Size = new System.Drawing.Size(1203, 634);
            this.listViewTemplateFee.TabIndex = 0;
            this.listViewTemplateFee.View = System.Windows.Forms.View.Details;
            this.listViewTemplateFee.FullRowSelect = true;
            this.listViewTemplateFee.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewTemplateFee_ColumnClick);
            this.listViewTemplateFee.ItemActivate += new System.EventHandler(this.listViewTemplateFee_ItemActivate);
            this.listViewTemplateFee.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewTemplateFee_MouseDown);
            // 
            // columnHeader58
            // 
            this.columnHeader58.Name = "columnHeader58";
            this.columnHeader58.Text = "Template Fee Number";
            // 
            // columnHeader59
            // 
            this.columnHeader59.Name = "columnHeader59";
            this.columnHeader59.Text = "Template Fee Name";
            // 
            // columnHeader61
            // 
            this.columnHeader61.Name = "columnHeader61";
            this.columnHeader61.Text = "Template Fee Description";
            // 
            // textBoxTemplateFeePrice
            // 
            this.textBoxTemplateFeePrice.Location = new System.Drawing.Point(110, 84);
            this.textBoxTemplateFeePrice.Name = "textBoxTemplateFeePrice";
            this.textBoxTemplateFeePrice.Size = new System.Drawing.Size(80, 20);
            this.textBoxTemplateFeePrice.TabIndex = 1;
            this.textBoxTemplateFeePrice.Leave += new System.EventHandler(this.textBoxTemplateFeePrice_Leave);
            this.textBoxTemplateFeePrice.TextChanged += new System.EventHandler(this.textBoxTemplateFeePrice_TextChanged);
            // 
            // labelTemplateFeePrice
            // 
            this.labelTemplateFeePrice.Location = new System.Drawing.Point(6, 87);
            this.labelTemplateFeePrice.Name = "labelTemplateFeePrice";
            this.labelTemplateFeePrice.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateFeePrice.TabIndex = 2;
            this.labelTemplateFeePrice.Text = "Price";
            this.labelTemplateFeePrice.AutoSize = true;
            // 
            // comboBoxTemplateFeeCurrency
            // 
            this.comboBoxTemplateFeeCurrency.Location = new System.Drawing.Point(260, 84);
            this.comboBoxTemplateFeeCurrency.Name = "comboBoxTemplateFeeCurrency";
            this.comboBoxTemplateFeeCurrency.Size = new System.Drawing.Size(70, 21);
            this.comboBoxTemplateFeeCurrency.TabIndex = 3;
            this.comboBoxTemplateFeeCurrency.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTemplateFeeCurrency_SelectionChangeCommitted);
            // 
            // labelTemplateFeeCurrency
            // 
            this.labelTemplateFeeCurrency.Location = new System.Drawing.Point(200, 87);
            this.labelTemplateFeeCurrency.Name = "labelTemplateFeeCurrency";
            this.labelTemplateFeeCurrency.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateFeeCurrency.TabIndex = 4;
            this.labelTemplateFeeCurrency.Text = "Currency";
            this.labelTemplateFeeCurrency.AutoSize = true;
            // 
            // textBoxTemplateFeeDescription
            // 
            this.textBoxTemplateFeeDescription.Location = new System.Drawing.Point(110, 58);
            this.textBoxTemplateFeeDescription.Name = "textBoxTemplateFeeDescription";
            this.textBoxTemplateFeeDescription.Size = new System.Drawing.Size(400, 20);
            this.textBoxTemplateFeeDescription.TabIndex = 5;
            this.textBoxTemplateFeeDescription.TextChanged += new System.EventHandler(this.textBoxTemplateFeeDescription_TextChanged);
            // 
            // labelTemplateFeeDescription
            // 
            this.labelTemplateFeeDescription.Location = new System.Drawing.Point(6, 61);
            this.labelTemplateFeeDescription.Name = "labelTemplateFeeDescription";
            this.labelTemplateFeeDescription.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateFeeDescription.TabIndex = 6;
            this.labelTemplateFeeDescription.Text = "Description";
            this.labelTemplateFeeDescription.AutoSize = true;
            // 
            // labelTemplateFeeName
            // 
            this.labelTemplateFeeName.Location = new System.Drawing.Point(6, 35);
            this.labelTemplateFeeName.Name = "labelTemplateFeeName";
            this.labelTemplateFeeName.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateFeeName.TabIndex = 7;
            this.labelTemplateFeeName.Text = "Name";
            this.labelTemplateFeeName.AutoSize = true;
            // 
            // textBoxTemplateFeeName
            // 
            this.textBoxTemplateFeeName.Location = new System.Drawing.Point(110, 32);
            this.textBoxTemplateFeeName.Name = "textBoxTemplateFeeName";
            this.textBoxTemplateFeeName.Size = new System.Drawing.Size(250, 20);
            this.textBoxTemplateFeeName.TabIndex = 8;
            this.textBoxTemplateFeeName.TextChanged += new System.EventHandler(this.textBoxTemplateFeeName_TextChanged);
            // 
            // textBoxTemplateFeeNumber
            // 
            this.textBoxTemplateFeeNumber.Location = new System.Drawing.Point(110, 6);
            this.textBoxTemplateFeeNumber.Name = "textBoxTemplateFeeNumber";
            this.textBoxTemplateFeeNumber.Size = new System.Drawing.Size(100, 20);
            this.textBoxTemplateFeeNumber.TabIndex = 9;
            this.textBoxTemplateFeeNumber.TextChanged += new System.EventHandler(this.textBoxTemplateFeeNumber_TextChanged);
            // 
            // labelTemplateFeeNumber
            // 
            this.labelTemplateFeeNumber.Location = new System.Drawing.Point(6, 9);
            this.labelTemplateFeeNumber.Name = "labelTemplateFeeNumber";
            this.labelTemplateFeeNumber.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateFeeNumber.TabIndex = 10;
            this.labelTemplateFeeNumber.Text = "Number";
            this.labelTemplateFeeNumber.AutoSize = true;
            // 
            // listViewCreditBill
            // 
            this.listViewCreditBill.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader21,
            this.columnHeader23,
            this.columnHeader53,
            this.columnHeader54,
            this.columnHeader55,
            new System.Windows.Forms.ColumnHeader { Text = "Credit Bill Terminated" }});
            this.listViewCreditBill.Location = new System.Drawing.Point(4, 50);
            this.listViewCreditBill.Name = "listViewCreditBill";
            this.listViewCreditBill.Size = new System.Drawing.Size(400, 150);
            this.listViewCreditBill.TabIndex = 0;
            this.listViewCreditBill.View = System.Windows.Forms.View.Details;
            this.listViewCreditBill.FullRowSelect = true;
            this.listViewCreditBill.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewCreditBill_ColumnClick);
            this.listViewCreditBill.ItemActivate += new System.EventHandler(this.listViewCreditBill_ItemActivate);
            this.listViewCreditBill.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewCreditBill_MouseDown);
            // 
            // columnHeader21
            // 
            this.columnHeader21.Name = "columnHeader21";
            this.columnHeader21.Text = "Credit Bill Number";
            // 
            // columnHeader23
            // 
            this.columnHeader23.Name = "columnHeader23";
            this.columnHeader23.Text = "Credit Bill Date";
            // 
            // columnHeader53
            // 
            this.columnHeader53.Name = "columnHeader53";
            this.columnHeader53.Text = "Credit Bill Customer Number";
            // 
            // columnHeader54
            // 
            this.columnHeader54.Name = "columnHeader54";
            this.columnHeader54.Text = "Credit Bill Customer Name";
            // 
            // columnHeader55
            // 
            this.columnHeader55.Name = "columnHeader55";
            this.columnHeader55.Text = "Credit Bill Billed";
            // 
            // buttonTemplateFeeClear
            // 
            this.buttonTemplateFeeClear.Location = new System.Drawing.Point(1125, 93);
            this.buttonTemplateFeeClear.Name = "buttonTemplateFeeClear";
            this.buttonTemplateFeeClear.Size = new System.Drawing.Size(89, 23);
            this.buttonTemplateFeeClear.TabIndex = 11;
            this.buttonTemplateFeeClear.Text = "Clear";
            this.buttonTemplateFeeClear.Click += new System.EventHandler(this.buttonTemplateFeeClear_Click);
            // 
            // buttonTemplateFeeDelete
            // 
            this.buttonTemplateFeeDelete.Location = new System.Drawing.Point(1125, 64);
            this.buttonTemplateFeeDelete.Name = "buttonTemplateFeeDelete";
            this.buttonTemplateFeeDelete.Size = new System.Drawing.Size(89, 23);
            this.buttonTemplateFeeDelete.TabIndex = 12;
            this.buttonTemplateFeeDelete.Text = "Delete";
            this.buttonTemplateFeeDelete.Click += new System.EventHandler(this.buttonTemplateFeeDelete_Click);
            this.buttonTemplateFeeDelete.EnabledChanged += new System.EventHandler(this.buttonTemplateFeeDelete_EnabledChanged);
            // 
            // buttonTemplateFeeSaveChanges
            // 
            this.buttonTemplateFeeSaveChanges.Location = new System.Drawing.Point(1125, 35);
            this.buttonTemplateFeeSaveChanges.Name = "buttonTemplateFeeSaveChanges";
            this.buttonTemplateFeeSaveChanges.Size = new System.Drawing.Size(89, 23);
            this.buttonTemplateFeeSaveChanges.TabIndex = 13;
            this.buttonTemplateFeeSaveChanges.Text = "Save Changes";
            this.buttonTemplateFeeSaveChanges.Click += new System.EventHandler(this.buttonTemplateFeeSaveChanges_Click);
            this.buttonTemplateFeeSaveChanges.EnabledChanged += new System.EventHandler(this.buttonTemplateFeeSaveChanges_EnabledChanged);
            // 
            // buttonTemplateFeeSaveNew
            // 
            this.buttonTemplateFeeSaveNew.Location = new System.Drawing.Point(1125, 6);
            this.buttonTemplateFeeSaveNew.Name = "buttonTemplateFeeSaveNew";
            this.buttonTemplateFeeSaveNew.Size = new System.Drawing.Size(89, 23);
            this.buttonTemplateFeeSaveNew.TabIndex = 14;
            this.buttonTemplateFeeSaveNew.Text = "Save New";
            this.buttonTemplateFeeSaveNew.Click += new System.EventHandler(this.buttonTemplateFeeSaveNew_Click);
            this.buttonTemplateFeeSaveNew.EnabledChanged += new System.EventHandler(this.buttonTemplateFeeSaveNew_EnabledChanged);
            // 
            // tabPageOrderFee
            // 
            this.tabPageOrderFee.Controls.Add(this.groupBoxOrderFeeFollowUp);
            this.tabPageOrderFee.Controls.Add(this.buttonOrderFeeClear);
            this.tabPageOrderFee.Controls.Add(this.groupBoxOrderFeeOrder);
            this.tabPageOrderFee.Controls.Add(this.buttonOrderFeeDelete);
            this.tabPageOrderFee.Controls.Add(this.buttonOrderFeeSaveChanges);
            this.tabPageOrderFee.Controls.Add(this.buttonOrderFeeSaveNew);
            this.tabPageOrderFee.Controls.Add(this.groupBoxOrderFee);
            this.tabPageOrderFee.Controls.Add(this.groupBoxOrderFeeCustomer);
            this.tabPageOrderFee.Controls.Add(this.splitContainer7);
            this.tabPageOrderFee.Controls.Add(this.buttonOrderFeeNote);
            this.tabPageOrderFee.Name = "tabPageOrderFee";
            this.tabPageOrderFee.TabIndex = 0;
            this.tabPageOrderFee.Text = "Order Fee";
            this.tabPageOrderFee.UseVisualStyleBackColor = true;
            // 
            // groupBoxOrderFeeSearch
            // 
            this.groupBoxOrderFeeSearch.Controls.Add(this.checkBoxOrderFeeSearchFee);
            this.groupBoxOrderFeeSearch.Controls.Add(this.checkBoxOrderFeeSearchCustomer);
            this.groupBoxOrderFeeSearch.Controls.Add(this.checkBoxOrderFeeSearchDate);
            this.groupBoxOrderFeeSearch.Controls.Add(this.buttonOrderFeeSearch);
            this.groupBoxOrderFeeSearch.Controls.Add(this.dateTimePickerOrderFeeDateFrom);
            this.groupBoxOrderFeeSearch.Controls.Add(this.labelOrderFeeDateTo);
            this.groupBoxOrderFeeSearch.Controls.Add(this.dateTimePickerOrderFeeDateTo);
            this.groupBoxOrderFeeSearch.Controls.Add(this.buttonOrderFeeAdvancedSearch);
            this.groupBoxOrderFeeSearch.Location = new System.Drawing.Point(4, 0);
            this.groupBoxOrderFeeSearch.Name = "groupBoxOrderFeeSearch";
            this.groupBoxOrderFeeSearch.Size = new System.Drawing.Size(1193, 43);
            this.groupBoxOrderFeeSearch.TabIndex = 0;
            this.groupBoxOrderFeeSearch.Text = "Search";
            // 
            // checkBoxOrderFeeSearchFee
            // 
            this.checkBoxOrderFeeSearchFee.Location = new System.Drawing.Point(720, 17);
            this.checkBoxOrderFeeSearchFee.Name = "checkBoxOrderFeeSearchFee";
            this.checkBoxOrderFeeSearchFee.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderFeeSearchFee.TabIndex = 0;
            this.checkBoxOrderFeeSearchFee.Text = "Search Fee";
            this.checkBoxOrderFeeSearchFee.AutoSize = true;
            // 
            // checkBoxOrderFeeSearchCustomer
            // 
            this.checkBoxOrderFeeSearchCustomer.Location = new System.Drawing.Point(575, 17);
            this.checkBoxOrderFeeSearchCustomer.Name = "checkBoxOrderFeeSearchCustomer";
            this.checkBoxOrderFeeSearchCustomer.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderFeeSearchCustomer.TabIndex = 1;
            this.checkBoxOrderFeeSearchCustomer.Text = "Search Customer";
            this.checkBoxOrderFeeSearchCustomer.AutoSize = true;
            // 
            // checkBoxOrderFeeSearchDate
            // 
            this.checkBoxOrderFeeSearchDate.Location = new System.Drawing.Point(6, 17);
            this.checkBoxOrderFeeSearchDate.Name = "checkBoxOrderFeeSearchDate";
            this.checkBoxOrderFeeSearchDate.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderFeeSearchDate.TabIndex = 2;
            this.checkBoxOrderFeeSearchDate.Text = "Search Date";
            this.checkBoxOrderFeeSearchDate.AutoSize = true;
            // 
            // dateTimePickerOrderFeeDateFrom
            // 
            this.dateTimePickerOrderFeeDateFrom.Location = new System.Drawing.Point(104, 14);
            this.dateTimePickerOrderFeeDateFrom.Name = "dateTimePickerOrderFeeDateFrom";
            this.dateTimePickerOrderFeeDateFrom.Size = new System.Drawing.Size(220, 20);
            this.dateTimePickerOrderFeeDateFrom.TabIndex = 0;
            this.dateTimePickerOrderFeeDateFrom.ValueChanged += new System.EventHandler(this.dateTimePickerOrderFeeDateFrom_ValueChanged);
            // 
            // buttonOrderFeeSearch
            // 
            this.buttonOrderFeeSearch.Location = new System.Drawing.Point(1099, 14);
            this.buttonOrderFeeSearch.Name = "buttonOrderFeeSearch";
            this.buttonOrderFeeSearch.Size = new System.Drawing.Size(85, 23);
            this.buttonOrderFeeSearch.TabIndex = 3;
            this.buttonOrderFeeSearch.Text = "Search";
            this.buttonOrderFeeSearch.Click += new System.EventHandler(this.buttonOrderFeeSearch_Click);
            // 
            // labelOrderFeeDateTo
            // 
            this.labelOrderFeeDateTo.Location = new System.Drawing.Point(328, 17);
            this.labelOrderFeeDateTo.Name = "labelOrderFeeDateTo";
            this.labelOrderFeeDateTo.Size = new System.Drawing.Size(100, 13);
            this.labelOrderFeeDateTo.TabIndex = 1;
            this.labelOrderFeeDateTo.Text = "-";
            this.labelOrderFeeDateTo.AutoSize = true;
            // 
            // dateTimePickerOrderFeeDateTo
            // 
            this.dateTimePickerOrderFeeDateTo.Location = new System.Drawing.Point(340, 14);
            this.dateTimePickerOrderFeeDateTo.Name = "dateTimePickerOrderFeeDateTo";
            this.dateTimePickerOrderFeeDateTo.Size = new System.Drawing.Size(220, 20);
            this.dateTimePickerOrderFeeDateTo.TabIndex = 2;
            // 
            // groupBoxOrderFeeFollowUp
            // 
            this.groupBoxOrderFeeFollowUp.Controls.Add(this.labelOrderFeeBillDate);
            this.groupBoxOrderFeeFollowUp.Controls.Add(this.dateTimePickerOrderFeeBillDate);
            this.groupBoxOrderFeeFollowUp.Controls.Add(this.checkBoxOrderFeeBilled);
            this.groupBoxOrderFeeFollowUp.Controls.Add(this.checkBoxOrderFeeTerminated);
            this.groupBoxOrderFeeFollowUp.Controls.Add(this.buttonOrderFeeBill);
            this.groupBoxOrderFeeFollowUp.Location = new System.Drawing.Point(6, 169);
            this.groupBoxOrderFeeFollowUp.Name = "groupBoxOrderFeeFollowUp";
            this.groupBoxOrderFeeFollowUp.Size = new System.Drawing.Size(1113, 51);
            this.groupBoxOrderFeeFollowUp.TabIndex = 1;
            this.groupBoxOrderFeeFollowUp.Text = "Follow Up";
            // 
            // dateTimePickerOrderFeeBillDate
            // 
            this.dateTimePickerOrderFeeBillDate.Location = new System.Drawing.Point(130, 19);
            this.dateTimePickerOrderFeeBillDate.Name = "dateTimePickerOrderFeeBillDate";
            this.dateTimePickerOrderFeeBillDate.Size = new System.Drawing.Size(220, 20);
            this.dateTimePickerOrderFeeBillDate.TabIndex = 3;
            this.dateTimePickerOrderFeeBillDate.ValueChanged += new System.EventHandler(this.dateTimePickerOrderFeeBillDate_ValueChanged);
            // 
            // labelOrderFeeBillDate
            // 
            this.labelOrderFeeBillDate.Location = new System.Drawing.Point(6, 22);
            this.labelOrderFeeBillDate.Name = "labelOrderFeeBillDate";
            this.labelOrderFeeBillDate.Size = new System.Drawing.Size(100, 13);
            this.labelOrderFeeBillDate.TabIndex = 4;
            this.labelOrderFeeBillDate.Text = "Bill Date";
            this.labelOrderFeeBillDate.AutoSize = true;
            // 
            // checkBoxOrderFeeTerminated
            // 
            this.checkBoxOrderFeeTerminated.Location = new System.Drawing.Point(460, 20);
            this.checkBoxOrderFeeTerminated.Name = "checkBoxOrderFeeTerminated";
            this.checkBoxOrderFeeTerminated.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderFeeTerminated.TabIndex = 5;
            this.checkBoxOrderFeeTerminated.Text = "Terminated";
            this.checkBoxOrderFeeTerminated.AutoSize = true;
            this.checkBoxOrderFeeTerminated.CheckedChanged += new System.EventHandler(this.checkBoxOrderFeeTerminated_CheckedChanged);
            // 
            // checkBoxOrderFeeBilled
            // 
            this.checkBoxOrderFeeBilled.Location = new System.Drawing.Point(370, 20);
            this.checkBoxOrderFeeBilled.Name = "checkBoxOrderFeeBilled";
            this.checkBoxOrderFeeBilled.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderFeeBilled.TabIndex = 6;
            this.checkBoxOrderFeeBilled.Text = "Billed";
            this.checkBoxOrderFeeBilled.AutoSize = true;
            this.checkBoxOrderFeeBilled.CheckedChanged += new System.EventHandler(this.checkBoxOrderFeeBilled_CheckedChanged);
            this.checkBoxOrderFeeBilled.MouseClick += new System.Windows.Forms.MouseEventHandler(this.checkBoxOrderFeeBilled_MouseClick);
            // 
            // listViewOrderFee
            // 
            this.listViewOrderFee.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader60,
            this.columnHeader63,
            this.columnHeader64,
            this.columnHeader65,
            this.columnHeader66,
            this.columnHeader67,
            this.columnHeader69});
            this.listViewOrderFee.Location = new System.Drawing.Point(4, 47);
            this.listViewOrderFee.Name = "listViewOrderFee";
            this.listViewOrderFee.Size = new System.Drawing.Size(1195, 481);
            this.listViewOrderFee.TabIndex = 0;
            this.listViewOrderFee.View = System.Windows.Forms.View.Details;
            this.listViewOrderFee.FullRowSelect = true;
            this.listViewOrderFee.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewOrderFee_ColumnClick);
            this.listViewOrderFee.ItemActivate += new System.EventHandler(this.listViewOrderFee_ItemActivate);
            this.listViewOrderFee.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewOrderFee_MouseDown);
            // 
            // columnHeader60
            // 
            this.columnHeader60.Name = "columnHeader60";
            this.columnHeader60.Text = "Order Fee Order Number";
            // 
            // columnHeader63
            // 
            this.columnHeader63.Name = "columnHeader63";
            this.columnHeader63.Text = "Order Fee Date";
            // 
            // columnHeader64
            // 
            this.columnHeader64.Name = "columnHeader64";
            this.columnHeader64.Text = "Order Fee Customer Number";
            // 
            // columnHeader65
            // 
            this.columnHeader65.Name = "columnHeader65";
            this.columnHeader65.Text = "Order Fee Customer Name";
            // 
            // columnHeader66
            // 
            this.columnHeader66.Name = "columnHeader66";
            this.columnHeader66.Text = "Order Fee Number";
            // 
            // columnHeader67
            // 
            this.columnHeader67.Name = "columnHeader67";
            this.columnHeader67.Text = "Order Fee Name";
            // 
            // columnHeader69
            // 
            this.columnHeader69.Name = "columnHeader69";
            this.columnHeader69.Text = "Order Fee Price";
            // 
            // buttonOrderFeeClear
            // 
            this.buttonOrderFeeClear.Location = new System.Drawing.Point(1125, 93);
            this.buttonOrderFeeClear.Name = "buttonOrderFeeClear";
            this.buttonOrderFeeClear.Size = new System.Drawing.Size(89, 23);
            this.buttonOrderFeeClear.TabIndex = 2;
            this.buttonOrderFeeClear.Text = "Clear";
            this.buttonOrderFeeClear.Click += new System.EventHandler(this.buttonOrderFeeClear_Click);
            // 
            // groupBoxOrderFeeOrder
            // 
            this.groupBoxOrderFeeOrder.Controls.Add(this.textBoxOrderFeeOrderNumber);
            this.groupBoxOrderFeeOrder.Controls.Add(this.dateTimePickerOrderFeeOrderDate);
            this.groupBoxOrderFeeOrder.Controls.Add(this.labelOrderFeeOrderNumber);
            this.groupBoxOrderFeeOrder.Controls.Add(this.labelOrderFeeOrderDate);
            this.groupBoxOrderFeeOrder.Location = new System.Drawing.Point(6, 3);
            this.groupBoxOrderFeeOrder.Name = "groupBoxOrderFeeOrder";
            this.groupBoxOrderFeeOrder.Size = new System.Drawing.Size(1113, 46);
            this.groupBoxOrderFeeOrder.TabIndex = 3;
            this.groupBoxOrderFeeOrder.Text = "Order";
            // 
            // textBoxOrderFeeOrderNumber
            // 
            this.textBoxOrderFeeOrderNumber.Location = new System.Drawing.Point(110, 17);
            this.textBoxOrderFeeOrderNumber.Name = "textBoxOrderFeeOrderNumber";
            this.textBoxOrderFeeOrderNumber.Size = new System.Drawing.Size(100, 20);
            this.textBoxOrderFeeOrderNumber.TabIndex = 0;
            this.textBoxOrderFeeOrderNumber.TextChanged += new System.EventHandler(this.textBoxOrderFeeOrderNumber_TextChanged);
            // 
            // dateTimePickerOrderFeeOrderDate
            // 
            this.dateTimePickerOrderFeeOrderDate.Location = new System.Drawing.Point(310, 17);
            this.dateTimePickerOrderFeeOrderDate.Name = "dateTimePickerOrderFeeOrderDate";
            this.dateTimePickerOrderFeeOrderDate.Size = new System.Drawing.Size(220, 20);
            this.dateTimePickerOrderFeeOrderDate.TabIndex = 1;
            this.dateTimePickerOrderFeeOrderDate.ValueChanged += new System.EventHandler(this.dateTimePickerOrderFeeOrderDate_ValueChanged);
            // 
            // labelOrderFeeOrderNumber
            // 
            this.labelOrderFeeOrderNumber.Location = new System.Drawing.Point(6, 20);
            this.labelOrderFeeOrderNumber.Name = "labelOrderFeeOrderNumber";
            this.labelOrderFeeOrderNumber.Size = new System.Drawing.Size(100, 13);
            this.labelOrderFeeOrderNumber.TabIndex = 2;
            this.labelOrderFeeOrderNumber.Text = "Order Number";
            this.labelOrderFeeOrderNumber.AutoSize = true;
            // 
            // labelOrderFeeOrderDate
            // 
            this.labelOrderFeeOrderDate.Location = new System.Drawing.Point(230, 20);
            this.labelOrderFeeOrderDate.Name = "labelOrderFeeOrderDate";
            this.labelOrderFeeOrderDate.Size = new System.Drawing.Size(100, 13);
            this.labelOrderFeeOrderDate.TabIndex = 3;
            this.labelOrderFeeOrderDate.Text = "Order Date";
            this.labelOrderFeeOrderDate.AutoSize = true;
            // 
            // buttonOrderFeeDelete
            // 
            this.buttonOrderFeeDelete.Location = new System.Drawing.Point(1125, 64);
            this.buttonOrderFeeDelete.Name = "buttonOrderFeeDelete";
            this.buttonOrderFeeDelete.Size = new System.Drawing.Size(89, 23);
            this.buttonOrderFeeDelete.TabIndex = 4;
            this.buttonOrderFeeDelete.Text = "Delete";
            this.buttonOrderFeeDelete.Click += new System.EventHandler(this.buttonOrderFeeDelete_Click);
            this.buttonOrderFeeDelete.EnabledChanged += new System.EventHandler(this.buttonOrderFeeDelete_EnabledChanged);
            // 
            // buttonOrderFeeSaveChanges
            // 
            this.buttonOrderFeeSaveChanges.Location = new System.Drawing.Point(1125, 35);
            this.buttonOrderFeeSaveChanges.Name = "buttonOrderFeeSaveChanges";
            this.buttonOrderFeeSaveChanges.Size = new System.Drawing.Size(89, 23);
            this.buttonOrderFeeSaveChanges.TabIndex = 5;
            this.buttonOrderFeeSaveChanges.Text = "Save Changes";
            this.buttonOrderFeeSaveChanges.Click += new System.EventHandler(this.buttonOrderFeeSaveChanges_Click);
            this.buttonOrderFeeSaveChanges.EnabledChanged += new System.EventHandler(this.buttonOrderFeeSaveChanges_EnabledChanged);
            // 
            // buttonOrderFeeSaveNew
            // 
            this.buttonOrderFeeSaveNew.Location = new System.Drawing.Point(1125, 6);
            this.buttonOrderFeeSaveNew.Name = "buttonOrderFeeSaveNew";
            this.buttonOrderFeeSaveNew.Size = new System.Drawing.Size(89, 23);
            this.buttonOrderFeeSaveNew.TabIndex = 6;
            this.buttonOrderFeeSaveNew.Text = "Save New";
            this.buttonOrderFeeSaveNew.Click += new System.EventHandler(this.buttonOrderFeeSaveNew_Click);
            this.buttonOrderFeeSaveNew.EnabledChanged += new System.EventHandler(this.buttonOrderFeeSaveNew_EnabledChanged);
            // 
            // groupBoxOrderFee
            // 
            this.groupBoxOrderFee.Location = new System.Drawing.Point(490, 55);
            this.groupBoxOrderFee.Controls.Add(this.textBoxOrderFeeCurrency);
            this.groupBoxOrderFee.Controls.Add(this.labelOrderFeeCurrency);
            this.groupBoxOrderFee.Controls.Add(this.textBoxOrderFeeDescription);
            this.groupBoxOrderFee.Controls.Add(this.labelOrderFeeDescription);
            this.groupBoxOrderFee.Controls.Add(this.textBoxOrderFeePrice);
            this.groupBoxOrderFee.Controls.Add(this.labelOrderFeePrice);
            this.groupBoxOrderFee.Controls.Add(this.comboBoxOrderFeeName);
            this.groupBoxOrderFee.Controls.Add(this.labelOrderFeeName);
            this.groupBoxOrderFee.Controls.Add(this.comboBoxOrderFeeNumber);
            this.groupBoxOrderFee.Controls.Add(this.labelOrderFeeNumber);
            this.groupBoxOrderFee.Controls.Add(this.checkBoxOrderFeeBill);
            this.groupBoxOrderFee.Controls.Add(this.textBoxOrderFeeVat);
            this.groupBoxOrderFee.Controls.Add(this.labelOrderFeeVat);
            this.groupBoxOrderFee.Controls.Add(this.checkBoxOrderFeeInterest);
            this.groupBoxOrderFee.Controls.Add(this.buttonOrderFeeSearchTemplate);
            this.groupBoxOrderFee.Name = "groupBoxOrderFee";
            this.groupBoxOrderFee.Size = new System.Drawing.Size(628, 108);
            this.groupBoxOrderFee.TabIndex = 7;
            this.groupBoxOrderFee.Text = "Fee";
            // 
            // textBoxOrderFeeCurrency
            // 
            this.textBoxOrderFeeCurrency.Location = new System.Drawing.Point(564, 34);
            this.textBoxOrderFeeCurrency.Name = "textBoxOrderFeeCurrency";
            this.textBoxOrderFeeCurrency.Size = new System.Drawing.Size(58, 20);
            this.textBoxOrderFeeCurrency.TabIndex = 7;
            // 
            // labelOrderFeeCurrency
            // 
            this.labelOrderFeeCurrency.Location = new System.Drawing.Point(514, 37);
            this.labelOrderFeeCurrency.Name = "labelOrderFeeCurrency";
            this.labelOrderFeeCurrency.Size = new System.Drawing.Size(100, 13);
            this.labelOrderFeeCurrency.TabIndex = 8;
            this.labelOrderFeeCurrency.Text = "Currency";
            this.labelOrderFeeCurrency.AutoSize = true;
            // 
            // textBoxOrderFeeOther
            // 
            this.textBoxOrderFeeOther.Location = new System.Drawing.Point(4, 18);
            this.textBoxOrderFeeOther.Name = "textBoxOrderFeeOther";
            this.textBoxOrderFeeOther.Size = new System.Drawing.Size(1195, 38);
            this.textBoxOrderFeeOther.TabIndex = 1;
            this.textBoxOrderFeeOther.TextChanged += new System.EventHandler(this.textBoxOrderFeeOther_TextChanged);
            // 
            // labelOrderFeeOther
            // 
            this.labelOrderFeeOther.Location = new System.Drawing.Point(3, 2);
            this.labelOrderFeeOther.Name = "labelOrderFeeOther";
            this.labelOrderFeeOther.Size = new System.Drawing.Size(100, 13);
            this.labelOrderFeeOther.TabIndex = 9;
            this.labelOrderFeeOther.Text = "Other";
            this.labelOrderFeeOther.AutoSize = true;
            // 
            // textBoxOrderFeeDescription
            // 
            this.textBoxOrderFeeDescription.Location = new System.Drawing.Point(100, 80);
            this.textBoxOrderFeeDescription.Name = "textBoxOrderFeeDescription";
            this.textBoxOrderFeeDescription.Size = new System.Drawing.Size(521, 20);
            this.textBoxOrderFeeDescription.TabIndex = 10;
            this.textBoxOrderFeeDescription.TextChanged += new System.EventHandler(this.textBoxOrderFeeDescription_TextChanged);
            // 
            // labelOrderFeeDescription
            // 
            this.labelOrderFeeDescription.Location = new System.Drawing.Point(6, 83);
            this.labelOrderFeeDescription.Name = "labelOrderFeeDescription";
            this.labelOrderFeeDescription.Size = new System.Drawing.Size(100, 13);
            this.labelOrderFeeDescription.TabIndex = 11;
            this.labelOrderFeeDescription.Text = "Description";
            this.labelOrderFeeDescription.AutoSize = true;
            // 
            // textBoxOrderFeePrice
            // 
            this.textBoxOrderFeePrice.Location = new System.Drawing.Point(564, 13);
            this.textBoxOrderFeePrice.Name = "textBoxOrderFeePrice";
            this.textBoxOrderFeePrice.Size = new System.Drawing.Size(58, 20);
            this.textBoxOrderFeePrice.TabIndex = 12;
            this.textBoxOrderFeePrice.Leave += new System.EventHandler(this.textBoxOrderFeePrice_Leave);
            this.textBoxOrderFeePrice.TextChanged += new System.EventHandler(this.textBoxOrderFeePrice_TextChanged);
            // 
            // labelOrderFeePrice
            // 
            this.labelOrderFeePrice.Location = new System.Drawing.Point(514, 16);
            this.labelOrderFeePrice.Name = "labelOrderFeePrice";
            this.labelOrderFeePrice.Size = new System.Drawing.Size(100, 13);
            this.labelOrderFeePrice.TabIndex = 13;
            this.labelOrderFeePrice.Text = "Price";
            this.labelOrderFeePrice.AutoSize = true;
            // 
            // comboBoxOrderFeeName
            // 
            this.comboBoxOrderFeeName.Location = new System.Drawing.Point(100, 45);
            this.comboBoxOrderFeeName.Name = "comboBoxOrderFeeName";
            this.comboBoxOrderFeeName.Size = new System.Drawing.Size(321, 21);
            this.comboBoxOrderFeeName.TabIndex = 14;
            this.comboBoxOrderFeeName.SelectionChangeCommitted += new System.EventHandler(this.comboBoxOrderFee_SelectionChangeCommitted);
            // 
            // labelOrderFeeName
            // 
            this.labelOrderFeeName.Location = new System.Drawing.Point(6, 48);
            this.labelOrderFeeName.Name = "labelOrderFeeName";
            this.labelOrderFeeName.Size = new System.Drawing.Size(100, 13);
            this.labelOrderFeeName.TabIndex = 15;
            this.labelOrderFeeName.Text = "Name";
            this.labelOrderFeeName.AutoSize = true;
            // 
            // comboBoxOrderFeeNumber
            // 
            this.comboBoxOrderFeeNumber.Location = new System.Drawing.Point(100, 18);
            this.comboBoxOrderFeeNumber.Name = "comboBoxOrderFeeNumber";
            this.comboBoxOrderFeeNumber.Size = new System.Drawing.Size(242, 21);
            this.comboBoxOrderFeeNumber.TabIndex = 16;
            this.comboBoxOrderFeeNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxOrderFee_SelectionChangeCommitted);
            // 
            // labelOrderFeeNumber
            // 
            this.labelOrderFeeNumber.Location = new System.Drawing.Point(6, 21);
            this.labelOrderFeeNumber.Name = "labelOrderFeeNumber";
            this.labelOrderFeeNumber.Size = new System.Drawing.Size(100, 13);
            this.labelOrderFeeNumber.TabIndex = 17;
            this.labelOrderFeeNumber.Text = "Number";
            this.labelOrderFeeNumber.AutoSize = true;
            // 
            // groupBoxOrderFeeCustomer
            // 
            this.groupBoxOrderFeeCustomer.Controls.Add(this.labelOrderFeeCustomerNumber);
            this.groupBoxOrderFeeCustomer.Controls.Add(this.labelOrderFeeCustomerName);
            this.groupBoxOrderFeeCustomer.Controls.Add(this.comboBoxOrderFeeCustomerNumber);
            this.groupBoxOrderFeeCustomer.Controls.Add(this.comboBoxOrderFeeCustomerName);
            this.groupBoxOrderFeeCustomer.Controls.Add(this.buttonOrderFeeSearchCustomer);
            this.groupBoxOrderFeeCustomer.Controls.Add(this.labelOrderFeeOrganisationNumber);
            this.groupBoxOrderFeeCustomer.Controls.Add(this.comboBoxOrderFeeOrganisationNumber);
            this.groupBoxOrderFeeCustomer.Location = new System.Drawing.Point(6, 55);
            this.groupBoxOrderFeeCustomer.Name = "groupBoxOrderFeeCustomer";
            this.groupBoxOrderFeeCustomer.Size = new System.Drawing.Size(478, 108);
            this.groupBoxOrderFeeCustomer.TabIndex = 8;
            this.groupBoxOrderFeeCustomer.Text = "Customer";
            // 
            // labelOrderFeeCustomerNumber
            // 
            this.labelOrderFeeCustomerNumber.Location = new System.Drawing.Point(6, 24);
            this.labelOrderFeeCustomerNumber.Name = "labelOrderFeeCustomerNumber";
            this.labelOrderFeeCustomerNumber.Size = new System.Drawing.Size(100, 13);
            this.labelOrderFeeCustomerNumber.TabIndex = 0;
            this.labelOrderFeeCustomerNumber.Text = "Customer Number";
            this.labelOrderFeeCustomerNumber.AutoSize = true;
            // 
            // labelOrderFeeCustomerName
            // 
            this.labelOrderFeeCustomerName.Location = new System.Drawing.Point(6, 78);
            this.labelOrderFeeCustomerName.Name = "labelOrderFeeCustomerName";
            this.labelOrderFeeCustomerName.Size = new System.Drawing.Size(100, 13);
            this.labelOrderFeeCustomerName.TabIndex = 1;
            this.labelOrderFeeCustomerName.Text = "Customer Name";
            this.labelOrderFeeCustomerName.AutoSize = true;
            // 
            // comboBoxOrderFeeCustomerNumber
            // 
            this.comboBoxOrderFeeCustomerNumber.Location = new System.Drawing.Point(130, 21);
            this.comboBoxOrderFeeCustomerNumber.Name = "comboBoxOrderFeeCustomerNumber";
            this.comboBoxOrderFeeCustomerNumber.Size = new System.Drawing.Size(270, 21);
            this.comboBoxOrderFeeCustomerNumber.TabIndex = 2;
            this.comboBoxOrderFeeCustomerNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxOrderFeeCustomer_SelectionChangeCommitted);
            this.comboBoxOrderFeeCustomerNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // labelOrderFeeOrganisationNumber
            // 
            this.labelOrderFeeOrganisationNumber.Location = new System.Drawing.Point(6, 51);
            this.labelOrderFeeOrganisationNumber.Name = "labelOrderFeeOrganisationNumber";
            this.labelOrderFeeOrganisationNumber.Size = new System.Drawing.Size(100, 13);
            this.labelOrderFeeOrganisationNumber.TabIndex = 18;
            this.labelOrderFeeOrganisationNumber.Text = "Organisation Number";
            this.labelOrderFeeOrganisationNumber.AutoSize = true;
            // 
            // comboBoxOrderFeeOrganisationNumber
            // 
            this.comboBoxOrderFeeOrganisationNumber.Location = new System.Drawing.Point(130, 48);
            this.comboBoxOrderFeeOrganisationNumber.Name = "comboBoxOrderFeeOrganisationNumber";
            this.comboBoxOrderFeeOrganisationNumber.Size = new System.Drawing.Size(270, 21);
            this.comboBoxOrderFeeOrganisationNumber.TabIndex = 19;
            this.comboBoxOrderFeeOrganisationNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxOrderFeeCustomer_SelectionChangeCommitted);
            this.comboBoxOrderFeeOrganisationNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // comboBoxOrderFeeCustomerName
            // 
            this.comboBoxOrderFeeCustomerName.Location = new System.Drawing.Point(130, 75);
            this.comboBoxOrderFeeCustomerName.Name = "comboBoxOrderFeeCustomerName";
            this.comboBoxOrderFeeCustomerName.Size = new System.Drawing.Size(342, 21);
            this.comboBoxOrderFeeCustomerName.TabIndex = 3;
            this.comboBoxOrderFeeCustomerName.SelectionChangeCommitted += new System.EventHandler(this.comboBoxOrderFeeCustomer_SelectionChangeCommitted);
            this.comboBoxOrderFeeCustomerName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // comboBoxCustomerFee
            // 
            this.comboBoxCustomerFee.Location = new System.Drawing.Point(886, 64);
            this.comboBoxCustomerFee.Name = "comboBoxCustomerFee";
            this.comboBoxCustomerFee.Size = new System.Drawing.Size(176, 21);
            this.comboBoxCustomerFee.TabIndex = 11;
            this.comboBoxCustomerFee.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCustomerFee_SelectionChangeCommitted);
            // 
            // checkBoxCustomerFee
            // 
            this.checkBoxCustomerFee.Location = new System.Drawing.Point(725, 66);
            this.checkBoxCustomerFee.Name = "checkBoxCustomerFee";
            this.checkBoxCustomerFee.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCustomerFee.TabIndex = 12;
            this.checkBoxCustomerFee.Text = "Customer Fee";
            this.checkBoxCustomerFee.AutoSize = true;
            this.checkBoxCustomerFee.CheckedChanged += new System.EventHandler(this.checkBoxCustomerFee_CheckedChanged);
            // 
            // tabPageBillRemind
            // 
            this.tabPageBillRemind.Controls.Add(this.groupBoxBillRemind1);
            this.splitContainer4.Panel2.Controls.Add(this.groupBoxBillRemindSearch);
            this.groupBoxBillRemindSearch.Controls.Add(this.dateTimePickerBillRemindDateFrom);
            this.groupBoxBillRemindSearch.Controls.Add(this.dateTimePickerBillRemindDateTo);
            this.tabPageBillRemind.Controls.Add(this.buttonBillRemindCustomer);
            this.tabPageBillRemind.Controls.Add(this.buttonBillRemindBill);
            this.tabPageBillRemind.Controls.Add(this.buttonBillRemindClear);
            this.tabPageBillRemind.Controls.Add(this.buttonBillRemindDelete);
            this.tabPageBillRemind.Controls.Add(this.buttonBillRemindSaveChanges);
            this.groupBoxBillRemind2.Controls.Add(this.dateTimePickerBillRemindDate);
            this.groupBoxBillRemind1.Controls.Add(this.textBoxBillRemindBillDate);
            this.groupBoxBillRemind1.Controls.Add(this.textBoxBillRemindCustomerNumber);
            this.groupBoxBillRemind1.Controls.Add(this.textBoxBillRemindCustomerName);
            this.groupBoxBillRemind1.Controls.Add(this.textBoxBillRemindBillNumber);
            this.groupBoxBillRemind1.Controls.Add(this.textBoxBillRemindNumber);
            this.groupBoxBillRemind2.Controls.Add(this.labelBillRemindDate);
            this.groupBoxBillRemind1.Controls.Add(this.labelBillRemindBillDate);
            this.groupBoxBillRemind1.Controls.Add(this.labelBillRemindCustomerName);
            this.groupBoxBillRemind1.Controls.Add(this.labelBillRemindCustomerNumber);
            this.groupBoxBillRemind1.Controls.Add(this.labelBillRemindBillNumber);
            this.groupBoxBillRemind1.Controls.Add(this.labelBillRemindNumber);
            this.groupBoxBillRemind2.Controls.Add(this.checkBoxBillRemindBilled);
            this.groupBoxBillRemind2.Controls.Add(this.dateTimePickerBillRemindDueDate);
            this.groupBoxBillRemind2.Controls.Add(this.labelBillRemindDueDate);
            this.tabPageBill.Controls.Add(this.buttonBillRemind);
            this.groupBoxBillRemind1.Controls.Add(this.checkBoxBillRemindCollect);
            this.groupBoxBillRemind1.Controls.Add(this.checkBoxBillRemindPaid);
            this.groupBoxBillRemind1.Controls.Add(this.checkBoxBillRemindTerminated);
            this.tabPageBillRemind.Controls.Add(this.groupBoxBillRemind2);
            this.groupBoxBillRemind2.Controls.Add(this.checkBoxBillRemindTerminated2);
            this.groupBoxBillRemind2.Controls.Add(this.checkBoxBillRemindPaid2);
            this.groupBoxBillRemind2.Controls.Add(this.textBoxBillRemindCount);
            this.groupBoxBillRemind2.Controls.Add(this.labelBillRemindCount);
            this.tabPageBillRemind.Controls.Add(this.buttonBillRemindComment);
            this.tabPageBillRemind.Controls.Add(this.splitContainer4);
            this.splitContainer5.Panel1.Controls.Add(this.labelBillRemindOther);
            this.splitContainer5.Panel2.Controls.Add(this.labelBillRemindFee);
            this.groupBoxBillRemind2.Controls.Add(this.checkBoxBillRemindAccounted);
            this.groupBoxBillRemind1.Controls.Add(this.labelBillRemindOrganisationNumber);
            this.groupBoxBillRemind1.Controls.Add(this.textBoxBillRemindOrganisationNumber);
            this.tabPageBillRemind.Controls.Add(this.buttonBillRemindNote);
            this.groupBoxBillRemindSearch.Controls.Add(this.buttonBillRemindAdvancedSearch);
            this.tabPageBillRemind.Controls.Add(this.buttonBillRemindChangePost);
            this.tabPageBillRemind.Name = "tabPageBillRemind";
            this.tabPageBillRemind.TabIndex = 2;
            this.tabPageBillRemind.Text = "Bill Remind";
            this.tabPageBillRemind.UseVisualStyleBackColor = true;
            // 
            // groupBoxBillRemind1
            // 
            this.groupBoxBillRemind1.Location = new System.Drawing.Point(6, 6);
            this.groupBoxBillRemind1.Name = "groupBoxBillRemind1";
            this.groupBoxBillRemind1.Size = new System.Drawing.Size(346, 157);
            this.groupBoxBillRemind1.TabIndex = 0;
            this.groupBoxBillRemind1.Text = "Bill";
            // 
            // listViewBillRemind
            // 
            this.listViewBillRemind.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader70,
            this.columnHeader71,
            this.columnHeader73,
            this.columnHeader74,
            this.columnHeader75,
            this.columnHeader76,
            this.columnHeader77,
            this.columnHeader78,
            this.columnHeader79});
            this.listViewBillRemind.Location = new System.Drawing.Point(4, 72);
            this.listViewBillRemind.Name = "listViewBillRemind";
            this.listViewBillRemind.Size = new System.Drawing.Size(400, 150);
            this.listViewBillRemind.TabIndex = 0;
            this.listViewBillRemind.View = System.Windows.Forms.View.Details;
            this.listViewBillRemind.FullRowSelect = true;
            this.listViewBillRemind.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewBillRemind_ColumnClick);
            this.listViewBillRemind.ItemActivate += new System.EventHandler(this.listViewBillRemind_ItemActivate);
            this.listViewBillRemind.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewBillRemind_MouseDown);
            // 
            // columnHeader70
            // 
            this.columnHeader70.Name = "columnHeader70";
            this.columnHeader70.Text = "Bill Remind Number";
            // 
            // columnHeader71
            // 
            this.columnHeader71.Name = "columnHeader71";
            this.columnHeader71.Text = "Bill Remind Date";
            // 
            // columnHeader73
            // 
            this.columnHeader73.Name = "columnHeader73";
            this.columnHeader73.Text = "Bill Remind Due Date";
            // 
            // columnHeader74
            // 
            this.columnHeader74.Name = "columnHeader74";
            this.columnHeader74.Text = "Bill Remind Bill Number";
            // 
            // columnHeader75
            // 
            this.columnHeader75.Name = "columnHeader75";
            this.columnHeader75.Text = "Bill Remind Bill Date";
            // 
            // columnHeader76
            // 
            this.columnHeader76.Name = "columnHeader76";
            this.columnHeader76.Text = "Bill Remind Bill Due Date";
            // 
            // columnHeader77
            // 
            this.columnHeader77.Name = "columnHeader77";
            this.columnHeader77.Text = "Bill Remind Customer Number";
            // 
            // groupBoxBillRemindSearch
            // 
            this.groupBoxBillRemindSearch.Controls.Add(this.checkBoxBillRemindSearchNotPaid);
            this.groupBoxBillRemindSearch.Controls.Add(this.checkBoxBillRemindSearchPaid);
            this.groupBoxBillRemindSearch.Controls.Add(this.checkBoxBillRemindSearchDate);
            this.groupBoxBillRemindSearch.Controls.Add(this.labelBillRemindSearchDate);
            this.groupBoxBillRemindSearch.Controls.Add(this.buttonBillRemindSearch);
            this.groupBoxBillRemindSearch.Controls.Add(this.checkBoxBillRemindSearchNotBilled);
            this.groupBoxBillRemindSearch.Controls.Add(this.checkBoxBillRemindSearchBilled);
            this.groupBoxBillRemindSearch.Controls.Add(this.checkBoxBillRemindSearchNotTerminated);
            this.groupBoxBillRemindSearch.Controls.Add(this.checkBoxBillRemindSearchTerminated);
            this.groupBoxBillRemindSearch.Location = new System.Drawing.Point(4, 3);
            this.groupBoxBillRemindSearch.Name = "groupBoxBillRemindSearch";
            this.groupBoxBillRemindSearch.Size = new System.Drawing.Size(916, 65);
            this.groupBoxBillRemindSearch.TabIndex = 1;
            this.groupBoxBillRemindSearch.Text = "Search";
            // 
            // checkBoxBillRemindSearchNotPaid
            // 
            this.checkBoxBillRemindSearchNotPaid.Location = new System.Drawing.Point(520, 16);
            this.checkBoxBillRemindSearchNotPaid.Name = "checkBoxBillRemindSearchNotPaid";
            this.checkBoxBillRemindSearchNotPaid.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillRemindSearchNotPaid.TabIndex = 0;
            this.checkBoxBillRemindSearchNotPaid.Text = "Not Paid";
            this.checkBoxBillRemindSearchNotPaid.AutoSize = true;
            this.checkBoxBillRemindSearchNotPaid.CheckedChanged += new System.EventHandler(this.checkBoxBillRemindSearchNotPaid_CheckedChanged);
            // 
            // checkBoxBillRemindSearchPaid
            // 
            this.checkBoxBillRemindSearchPaid.Location = new System.Drawing.Point(460, 16);
            this.checkBoxBillRemindSearchPaid.Name = "checkBoxBillRemindSearchPaid";
            this.checkBoxBillRemindSearchPaid.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillRemindSearchPaid.TabIndex = 1;
            this.checkBoxBillRemindSearchPaid.Text = "Paid";
            this.checkBoxBillRemindSearchPaid.AutoSize = true;
            this.checkBoxBillRemindSearchPaid.CheckedChanged += new System.EventHandler(this.checkBoxBillRemindSearchPaid_CheckedChanged);
            // 
            // checkBoxBillRemindSearchDate
            // 
            this.checkBoxBillRemindSearchDate.Location = new System.Drawing.Point(6, 16);
            this.checkBoxBillRemindSearchDate.Name = "checkBoxBillRemindSearchDate";
            this.checkBoxBillRemindSearchDate.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillRemindSearchDate.TabIndex = 2;
            this.checkBoxBillRemindSearchDate.Text = "Date";
            this.checkBoxBillRemindSearchDate.AutoSize = true;
            // 
            // dateTimePickerBillRemindDateFrom
            // 
            this.dateTimePickerBillRemindDateFrom.Location = new System.Drawing.Point(66, 14);
            this.dateTimePickerBillRemindDateFrom.Name = "dateTimePickerBillRemindDateFrom";
            this.dateTimePickerBillRemindDateFrom.Size = new System.Drawing.Size(180, 20);
            this.dateTimePickerBillRemindDateFrom.TabIndex = 2;
            this.dateTimePickerBillRemindDateFrom.ValueChanged += new System.EventHandler(this.dateTimePickerBillRemindDateFrom_ValueChanged);
            // 
            // labelBillRemindSearchDate
            // 
            this.labelBillRemindSearchDate.Location = new System.Drawing.Point(250, 17);
            this.labelBillRemindSearchDate.Name = "labelBillRemindSearchDate";
            this.labelBillRemindSearchDate.Size = new System.Drawing.Size(100, 13);
            this.labelBillRemindSearchDate.TabIndex = 3;
            this.labelBillRemindSearchDate.Text = "-";
            this.labelBillRemindSearchDate.AutoSize = true;
            // 
            // dateTimePickerBillRemindDateTo
            // 
            this.dateTimePickerBillRemindDateTo.Location = new System.Drawing.Point(264, 14);
            this.dateTimePickerBillRemindDateTo.Name = "dateTimePickerBillRemindDateTo";
            this.dateTimePickerBillRemindDateTo.Size = new System.Drawing.Size(180, 20);
            this.dateTimePickerBillRemindDateTo.TabIndex = 3;
            // 
            // buttonBillRemindCustomer
            // 
            this.buttonBillRemindCustomer.Name = "buttonBillRemindCustomer";
            this.buttonBillRemindCustomer.Size = new System.Drawing.Size(88, 23);
            this.buttonBillRemindCustomer.TabIndex = 4;
            this.buttonBillRemindCustomer.Text = "Customer";
            this.buttonBillRemindCustomer.Click += new System.EventHandler(this.buttonBillRemindCustomer_Click);
            this.buttonBillRemindCustomer.EnabledChanged += new System.EventHandler(this.buttonBillRemindCustomer_EnabledChanged);
            // 
            // buttonBillRemindBill
            // 
            this.buttonBillRemindBill.Name = "buttonBillRemindBill";
            this.buttonBillRemindBill.Size = new System.Drawing.Size(88, 23);
            this.buttonBillRemindBill.TabIndex = 5;
            this.buttonBillRemindBill.Text = "Bill";
            this.buttonBillRemindBill.Click += new System.EventHandler(this.buttonBillRemindBill_Click);
            this.buttonBillRemindBill.EnabledChanged += new System.EventHandler(this.buttonBillRemindBill_EnabledChanged);
            // 
            // buttonBillRemindClear
            // 
            this.buttonBillRemindClear.Name = "buttonBillRemindClear";
            this.buttonBillRemindClear.Size = new System.Drawing.Size(88, 23);
            this.buttonBillRemindClear.TabIndex = 6;
            this.buttonBillRemindClear.Text = "Clear";
            this.buttonBillRemindClear.Click += new System.EventHandler(this.buttonBillRemindClear_Click);
            // 
            // buttonBillRemindDelete
            // 
            this.buttonBillRemindDelete.Name = "buttonBillRemindDelete";
            this.buttonBillRemindDelete.Size = new System.Drawing.Size(88, 23);
            this.buttonBillRemindDelete.TabIndex = 7;
            this.buttonBillRemindDelete.Text = "Delete";
            this.buttonBillRemindDelete.Click += new System.EventHandler(this.buttonBillRemindDelete_Click);
            this.buttonBillRemindDelete.EnabledChanged += new System.EventHandler(this.buttonBillRemindDelete_EnabledChanged);
            // 
            // buttonBillRemindSaveChanges
            // 
            this.buttonBillRemindSaveChanges.Name = "buttonBillRemindSaveChanges";
            this.buttonBillRemindSaveChanges.Size = new System.Drawing.Size(88, 23);
            this.buttonBillRemindSaveChanges.TabIndex = 8;
            this.buttonBillRemindSaveChanges.Text = "Save Changes";
            this.buttonBillRemindSaveChanges.Click += new System.EventHandler(this.buttonBillRemindSaveChanges_Click);
            this.buttonBillRemindSaveChanges.EnabledChanged += new System.EventHandler(this.buttonBillRemindSaveChanges_EnabledChanged);
            // 
            // dateTimePickerBillRemindDate
            // 
            this.dateTimePickerBillRemindDate.Location = new System.Drawing.Point(100, 15);
            this.dateTimePickerBillRemindDate.Name = "dateTimePickerBillRemindDate";
            this.dateTimePickerBillRemindDate.Size = new System.Drawing.Size(155, 20);
            this.dateTimePickerBillRemindDate.TabIndex = 9;
            this.dateTimePickerBillRemindDate.ValueChanged += new System.EventHandler(this.dateTimePickerBillRemindDate_ValueChanged);
            // 
            // textBoxBillRemindBillDate
            // 
            this.textBoxBillRemindBillDate.Location = new System.Drawing.Point(107, 125);
            this.textBoxBillRemindBillDate.Name = "textBoxBillRemindBillDate";
            this.textBoxBillRemindBillDate.Size = new System.Drawing.Size(100, 20);
            this.textBoxBillRemindBillDate.TabIndex = 10;
            this.textBoxBillRemindBillDate.TextChanged += new System.EventHandler(this.textBoxBillRemindBillDate_TextChanged);
            // 
            // textBoxBillRemindCustomerNumber
            // 
            this.textBoxBillRemindCustomerNumber.Location = new System.Drawing.Point(107, 59);
            this.textBoxBillRemindCustomerNumber.Name = "textBoxBillRemindCustomerNumber";
            this.textBoxBillRemindCustomerNumber.Size = new System.Drawing.Size(126, 20);
            this.textBoxBillRemindCustomerNumber.TabIndex = 11;
            // 
            // textBoxBillRemindCustomerName
            // 
            this.textBoxBillRemindCustomerName.Location = new System.Drawing.Point(107, 81);
            this.textBoxBillRemindCustomerName.Name = "textBoxBillRemindCustomerName";
            this.textBoxBillRemindCustomerName.Size = new System.Drawing.Size(126, 20);
            this.textBoxBillRemindCustomerName.TabIndex = 12;
            this.textBoxBillRemindCustomerName.TextChanged += new System.EventHandler(this.textBoxBillRemindCustomerName_TextChanged);
            // 
            // textBoxBillRemindBillNumber
            // 
            this.textBoxBillRemindBillNumber.Location = new System.Drawing.Point(107, 37);
            this.textBoxBillRemindBillNumber.Name = "textBoxBillRemindBillNumber";
            this.textBoxBillRemindBillNumber.Size = new System.Drawing.Size(126, 20);
            this.textBoxBillRemindBillNumber.TabIndex = 13;
            // 
            // textBoxBillRemindNumber
            // 
            this.textBoxBillRemindNumber.Location = new System.Drawing.Point(107, 15);
            this.textBoxBillRemindNumber.Name = "textBoxBillRemindNumber";
            this.textBoxBillRemindNumber.Size = new System.Drawing.Size(126, 20);
            this.textBoxBillRemindNumber.TabIndex = 14;
            this.textBoxBillRemindNumber.TextChanged += new System.EventHandler(this.textBoxBillRemindNumber_TextChanged);
            // 
            // labelBillRemindDate
            // 
            this.labelBillRemindDate.Location = new System.Drawing.Point(6, 18);
            this.labelBillRemindDate.Name = "labelBillRemindDate";
            this.labelBillRemindDate.Size = new System.Drawing.Size(100, 13);
            this.labelBillRemindDate.TabIndex = 15;
            this.labelBillRemindDate.Text = "Date";
            this.labelBillRemindDate.AutoSize = true;
            // 
            // labelBillRemindBillDate
            // 
            this.labelBillRemindBillDate.Location = new System.Drawing.Point(6, 128);
            this.labelBillRemindBillDate.Name = "labelBillRemindBillDate";
            this.labelBillRemindBillDate.Size = new System.Drawing.Size(100, 13);
            this.labelBillRemindBillDate.TabIndex = 16;
            this.labelBillRemindBillDate.Text = "Bill Date";
            this.labelBillRemindBillDate.AutoSize = true;
            // 
            // labelBillRemindCustomerName
            // 
            this.labelBillRemindCustomerName.Location = new System.Drawing.Point(6, 84);
            this.labelBillRemindCustomerName.Name = "labelBillRemindCustomerName";
            this.labelBillRemindCustomerName.Size = new System.Drawing.Size(100, 13);
            this.labelBillRemindCustomerName.TabIndex = 17;
            this.labelBillRemindCustomerName.Text = "Customer Name";
            this.labelBillRemindCustomerName.AutoSize = true;
            // 
            // labelBillRemindCustomerNumber
            // 
            this.labelBillRemindCustomerNumber.Location = new System.Drawing.Point(6, 62);
            this.labelBillRemindCustomerNumber.Name = "labelBillRemindCustomerNumber";
            this.labelBillRemindCustomerNumber.Size = new System.Drawing.Size(100, 13);
            this.labelBillRemindCustomerNumber.TabIndex = 18;
            this.labelBillRemindCustomerNumber.Text = "Customer No.";
            this.labelBillRemindCustomerNumber.AutoSize = true;
            // 
            // labelBillRemindBillNumber
            // 
            this.labelBillRemindBillNumber.Location = new System.Drawing.Point(6, 40);
            this.labelBillRemindBillNumber.Name = "labelBillRemindBillNumber";
            this.labelBillRemindBillNumber.Size = new System.Drawing.Size(100, 13);
            this.labelBillRemindBillNumber.TabIndex = 19;
            this.labelBillRemindBillNumber.Text = "Bill Number";
            this.labelBillRemindBillNumber.AutoSize = true;
            // 
            // labelBillRemindNumber
            // 
            this.labelBillRemindNumber.Location = new System.Drawing.Point(6, 18);
            this.labelBillRemindNumber.Name = "labelBillRemindNumber";
            this.labelBillRemindNumber.Size = new System.Drawing.Size(100, 13);
            this.labelBillRemindNumber.TabIndex = 20;
            this.labelBillRemindNumber.Text = "Number";
            this.labelBillRemindNumber.AutoSize = true;
            // 
            // buttonBillRemindSearch
            // 
            this.buttonBillRemindSearch.Name = "buttonBillRemindSearch";
            this.buttonBillRemindSearch.Size = new System.Drawing.Size(88, 23);
            this.buttonBillRemindSearch.TabIndex = 4;
            this.buttonBillRemindSearch.Text = "Search";
            this.buttonBillRemindSearch.Click += new System.EventHandler(this.buttonBillRemindSearch_Click_1);
            // 
            // checkBoxBillCollect
            // 
            this.checkBoxBillCollect.Name = "checkBoxBillCollect";
            this.checkBoxBillCollect.Location = new System.Drawing.Point(488, 157);
            this.checkBoxBillCollect.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillCollect.TabIndex = 32;
            this.checkBoxBillCollect.Text = "Collect";
            this.checkBoxBillCollect.AutoSize = true;
            this.checkBoxBillCollect.CheckedChanged += new System.EventHandler(this.checkBoxBillCollect_CheckedChanged);
            // 
            // labelBillDate
            // 
            this.labelBillDate.Name = "labelBillDate";
            this.labelBillDate.Location = new System.Drawing.Point(485, 34);
            this.labelBillDate.Size = new System.Drawing.Size(100, 13);
            this.labelBillDate.TabIndex = 33;
            this.labelBillDate.Text = "Date";
            this.labelBillDate.AutoSize = true;
            // 
            // checkBoxBillRemindBilled
            // 
            this.checkBoxBillRemindBilled.Location = new System.Drawing.Point(262, 15);
            this.checkBoxBillRemindBilled.Name = "checkBoxBillRemindBilled";
            this.checkBoxBillRemindBilled.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillRemindBilled.TabIndex = 21;
            this.checkBoxBillRemindBilled.Text = "Billed";
            this.checkBoxBillRemindBilled.AutoSize = true;
            this.checkBoxBillRemindBilled.CheckedChanged += new System.EventHandler(this.checkBoxBillRemindBilled_CheckedChanged);
            // 
            // dateTimePickerBillRemindDueDate
            // 
            this.dateTimePickerBillRemindDueDate.Location = new System.Drawing.Point(100, 38);
            this.dateTimePickerBillRemindDueDate.Name = "dateTimePickerBillRemindDueDate";
            this.dateTimePickerBillRemindDueDate.Size = new System.Drawing.Size(155, 20);
            this.dateTimePickerBillRemindDueDate.TabIndex = 22;
            this.dateTimePickerBillRemindDueDate.ValueChanged += new System.EventHandler(this.dateTimePickerBillRemindDueDate_ValueChanged);
            // 
            // labelBillRemindDueDate
            // 
            this.labelBillRemindDueDate.Location = new System.Drawing.Point(6, 41);
            this.labelBillRemindDueDate.Name = "labelBillRemindDueDate";
            this.labelBillRemindDueDate.Size = new System.Drawing.Size(100, 13);
            this.labelBillRemindDueDate.TabIndex = 23;
            this.labelBillRemindDueDate.Text = "Due Date";
            this.labelBillRemindDueDate.AutoSize = true;
            // 
            // buttonBillRemind
            // 
            this.buttonBillRemind.Name = "buttonBillRemind";
            this.buttonBillRemind.Size = new System.Drawing.Size(88, 23);
            this.buttonBillRemind.TabIndex = 24;
            this.buttonBillRemind.Text = "Remind";
            this.buttonBillRemind.Click += new System.EventHandler(this.buttonBillRemind_Click);
            this.buttonBillRemind.EnabledChanged += new System.EventHandler(this.buttonBillRemind_EnabledChanged);
            // 
            // checkBoxBillRemindCollect
            // 
            this.checkBoxBillRemindCollect.Name = "checkBoxBillRemindCollect";
            this.checkBoxBillRemindCollect.Location = new System.Drawing.Point(239, 61);
            this.checkBoxBillRemindCollect.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillRemindCollect.TabIndex = 25;
            this.checkBoxBillRemindCollect.Text = "Collect";
            this.checkBoxBillRemindCollect.AutoSize = true;
            this.checkBoxBillRemindCollect.MouseClick += new System.Windows.Forms.MouseEventHandler(this.checkBoxBillRemindCollect_MouseClick);
            // 
            // checkBoxBillRemindPaid
            // 
            this.checkBoxBillRemindPaid.Name = "checkBoxBillRemindPaid";
            this.checkBoxBillRemindPaid.Location = new System.Drawing.Point(239, 15);
            this.checkBoxBillRemindPaid.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillRemindPaid.TabIndex = 26;
            this.checkBoxBillRemindPaid.Text = "Paid";
            this.checkBoxBillRemindPaid.AutoSize = true;
            this.checkBoxBillRemindPaid.CheckedChanged += new System.EventHandler(this.checkBoxBillRemindPaid_CheckedChanged);
            this.checkBoxBillRemindPaid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.checkBoxBillRemindPaid_MouseClick);
            // 
            // columnHeader78
            // 
            this.columnHeader78.Name = "columnHeader78";
            this.columnHeader78.Text = "Bill Remind Customer Name";
            // 
            // columnHeader79
            // 
            this.columnHeader79.Name = "columnHeader79";
            this.columnHeader79.Text = "Bill Remind Paid";
            // 
            // checkBoxBillSearchCollect
            // 
            this.checkBoxBillSearchCollect.Location = new System.Drawing.Point(66, 40);
            this.checkBoxBillSearchCollect.Name = "checkBoxBillSearchCollect";
            this.checkBoxBillSearchCollect.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillSearchCollect.TabIndex = 8;
            this.checkBoxBillSearchCollect.Text = "Collect";
            this.checkBoxBillSearchCollect.AutoSize = true;
            // 
            // checkBoxBillSearchNotTerminated
            // 
            this.checkBoxBillSearchNotTerminated.Location = new System.Drawing.Point(240, 40);
            this.checkBoxBillSearchNotTerminated.Name = "checkBoxBillSearchNotTerminated";
            this.checkBoxBillSearchNotTerminated.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillSearchNotTerminated.TabIndex = 9;
            this.checkBoxBillSearchNotTerminated.Text = "Not Terminated";
            this.checkBoxBillSearchNotTerminated.AutoSize = true;
            this.checkBoxBillSearchNotTerminated.CheckedChanged += new System.EventHandler(this.checkBoxBillSearchNotTerminated_CheckedChanged);
            // 
            // checkBoxBillSearchTerminated
            // 
            this.checkBoxBillSearchTerminated.Location = new System.Drawing.Point(140, 40);
            this.checkBoxBillSearchTerminated.Name = "checkBoxBillSearchTerminated";
            this.checkBoxBillSearchTerminated.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillSearchTerminated.TabIndex = 10;
            this.checkBoxBillSearchTerminated.Text = "Terminated";
            this.checkBoxBillSearchTerminated.AutoSize = true;
            this.checkBoxBillSearchTerminated.CheckedChanged += new System.EventHandler(this.checkBoxBillSearchTerminated_CheckedChanged);
            // 
            // checkBoxBillRemindTerminated
            // 
            this.checkBoxBillRemindTerminated.Name = "checkBoxBillRemindTerminated";
            this.checkBoxBillRemindTerminated.Location = new System.Drawing.Point(239, 38);
            this.checkBoxBillRemindTerminated.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillRemindTerminated.TabIndex = 27;
            this.checkBoxBillRemindTerminated.Text = "Terminated";
            this.checkBoxBillRemindTerminated.AutoSize = true;
            this.checkBoxBillRemindTerminated.CheckedChanged += new System.EventHandler(this.checkBoxBillRemindTerminated_CheckedChanged);
            // 
            // checkBoxBillRemindSearchNotBilled
            // 
            this.checkBoxBillRemindSearchNotBilled.Location = new System.Drawing.Point(670, 16);
            this.checkBoxBillRemindSearchNotBilled.Name = "checkBoxBillRemindSearchNotBilled";
            this.checkBoxBillRemindSearchNotBilled.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillRemindSearchNotBilled.TabIndex = 5;
            this.checkBoxBillRemindSearchNotBilled.Text = "Not Billed";
            this.checkBoxBillRemindSearchNotBilled.AutoSize = true;
            this.checkBoxBillRemindSearchNotBilled.CheckedChanged += new System.EventHandler(this.checkBoxBillRemindSearchNotBilled_CheckedChanged);
            // 
            // checkBoxBillRemindSearchBilled
            // 
            this.checkBoxBillRemindSearchBilled.Location = new System.Drawing.Point(600, 16);
            this.checkBoxBillRemindSearchBilled.Name = "checkBoxBillRemindSearchBilled";
            this.checkBoxBillRemindSearchBilled.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillRemindSearchBilled.TabIndex = 6;
            this.checkBoxBillRemindSearchBilled.Text = "Billed";
            this.checkBoxBillRemindSearchBilled.AutoSize = true;
            this.checkBoxBillRemindSearchBilled.CheckedChanged += new System.EventHandler(this.checkBoxBillRemindSearchBilled_CheckedChanged);
            // 
            // checkBoxBillRemindSearchNotTerminated
            // 
            this.checkBoxBillRemindSearchNotTerminated.Location = new System.Drawing.Point(106, 40);
            this.checkBoxBillRemindSearchNotTerminated.Name = "checkBoxBillRemindSearchNotTerminated";
            this.checkBoxBillRemindSearchNotTerminated.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillRemindSearchNotTerminated.TabIndex = 7;
            this.checkBoxBillRemindSearchNotTerminated.Text = "Not Terminated";
            this.checkBoxBillRemindSearchNotTerminated.AutoSize = true;
            this.checkBoxBillRemindSearchNotTerminated.CheckedChanged += new System.EventHandler(this.checkBoxBillRemindSearchNotTerminated_CheckedChanged);
            // 
            // checkBoxBillRemindSearchTerminated
            // 
            this.checkBoxBillRemindSearchTerminated.Location = new System.Drawing.Point(6, 40);
            this.checkBoxBillRemindSearchTerminated.Name = "checkBoxBillRemindSearchTerminated";
            this.checkBoxBillRemindSearchTerminated.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillRemindSearchTerminated.TabIndex = 8;
            this.checkBoxBillRemindSearchTerminated.Text = "Terminated";
            this.checkBoxBillRemindSearchTerminated.AutoSize = true;
            this.checkBoxBillRemindSearchTerminated.CheckedChanged += new System.EventHandler(this.checkBoxBillRemindSearchTerminated_CheckedChanged);
            // 
            // groupBoxCreditBill
            // 
            this.groupBoxCreditBill.Controls.Add(this.textBoxCreditBillTotalPriceIncl);
            this.groupBoxCreditBill.Controls.Add(this.textBoxCreditBillTotalPriceExcl);
            this.groupBoxCreditBill.Controls.Add(this.labelCreditBillVat);
            this.groupBoxCreditBill.Controls.Add(this.labelCreditBillTotalPriceIncl);
            this.groupBoxCreditBill.Controls.Add(this.labelCreditBillTotalPriceExcl);
            this.groupBoxCreditBill.Controls.Add(this.textBoxCreditBillCustomerNumber);
            this.groupBoxCreditBill.Controls.Add(this.textBoxCreditBillCustomerName);
            this.groupBoxCreditBill.Controls.Add(this.textBoxCreditBillNumber);
            this.groupBoxCreditBill.Controls.Add(this.labelCreditBillCustomerNumber);
            this.groupBoxCreditBill.Controls.Add(this.labelCreditBillCustomerName);
            this.groupBoxCreditBill.Controls.Add(this.labelCreditBillNumber);
            this.groupBoxCreditBill.Controls.Add(this.textBoxCreditBillVat);
            this.tabPageCreditBill.Controls.Add(this.buttonCreditBillCustomer);
            this.tabPageCreditBill.Controls.Add(this.buttonCreditBillDelete);
            this.tabPageCreditBill.Controls.Add(this.buttonCreditBillClear);
            this.tabPageCreditBill.Controls.Add(this.buttonCreditBillSaveChanges);
            this.groupBoxCreditBill.Controls.Add(this.dateTimePickerCreditBillDate);
            this.groupBoxCreditBill.Controls.Add(this.labelCreditBillDate);
            this.groupBoxCreditBill.Controls.Add(this.checkBoxCreditBillBilled);
            this.groupBoxCreditBill.Controls.Add(this.checkBoxCreditBillTerminated);
            this.groupBoxCreditBillSearch.Controls.Add(this.dateTimePickerCreditBillDateTo);
            this.groupBoxCreditBillSearch.Controls.Add(this.dateTimePickerCreditBillDateFrom);
            this.tabPageCreditBill.Controls.Add(this.buttonCreditBill);
            this.groupBoxCreditBill.Controls.Add(this.checkBoxCreditBillAccounted);
            this.tabPageCreditBill.Controls.Add(this.buttonCreditBillComment);
            this.groupBoxCreditBill.Controls.Add(this.labelCreditBillOrganisationNumber);
            this.groupBoxCreditBill.Controls.Add(this.textBoxCreditBillOrganisationNumber);
            this.tabPageCreditBill.Controls.Add(this.buttonCreditBillNote);
            this.groupBoxCreditBillSearch.Controls.Add(this.buttonCreditBillAdvancedSearch);
            this.tabPageCreditBill.Controls.Add(this.buttonCreditBillDeletePost);
            this.groupBoxCreditBill.Controls.Add(this.checkBoxCreditBillActualLoss);
            this.groupBoxCreditBill.Controls.Add(this.checkBoxCreditBillSuspectedLoss);
            this.groupBoxCreditBill.Location = new System.Drawing.Point(6, 6);
            this.groupBoxCreditBill.Name = "groupBoxCreditBill";
            this.groupBoxCreditBill.Size = new System.Drawing.Size(741, 159);
            this.groupBoxCreditBill.TabIndex = 0;
            this.groupBoxCreditBill.Text = "Credit Bill";
            // 
            // textBoxCreditBillTotalPriceIncl
            // 
            this.textBoxCreditBillTotalPriceIncl.Name = "textBoxCreditBillTotalPriceIncl";
            this.textBoxCreditBillTotalPriceIncl.Size = new System.Drawing.Size(45, 20);
            this.textBoxCreditBillTotalPriceIncl.Location = new System.Drawing.Point(426, 36);
            this.textBoxCreditBillTotalPriceIncl.TabIndex = 0;
            // 
            // textBoxCreditBillTotalPriceExcl
            // 
            this.textBoxCreditBillTotalPriceExcl.Name = "textBoxCreditBillTotalPriceExcl";
            this.textBoxCreditBillTotalPriceExcl.Size = new System.Drawing.Size(45, 20);
            this.textBoxCreditBillTotalPriceExcl.Location = new System.Drawing.Point(426, 15);
            this.textBoxCreditBillTotalPriceExcl.TabIndex = 1;
            // 
            // labelCreditBillVat
            // 
            this.labelCreditBillVat.Name = "labelCreditBillVat";
            this.labelCreditBillVat.Location = new System.Drawing.Point(293, 57);
            this.labelCreditBillVat.Size = new System.Drawing.Size(100, 13);
            this.labelCreditBillVat.TabIndex = 2;
            this.labelCreditBillVat.Text = "Vat";
            this.labelCreditBillVat.AutoSize = true;
            // 
            // labelCreditBillTotalPriceIncl
            // 
            this.labelCreditBillTotalPriceIncl.Name = "labelCreditBillTotalPriceIncl";
            this.labelCreditBillTotalPriceIncl.Location = new System.Drawing.Point(293, 38);
            this.labelCreditBillTotalPriceIncl.Size = new System.Drawing.Size(100, 13);
            this.labelCreditBillTotalPriceIncl.TabIndex = 3;
            this.labelCreditBillTotalPriceIncl.Text = "Total Price Incl";
            this.labelCreditBillTotalPriceIncl.AutoSize = true;
            // 
            // labelCreditBillTotalPriceExcl
            // 
            this.labelCreditBillTotalPriceExcl.Name = "labelCreditBillTotalPriceExcl";
            this.labelCreditBillTotalPriceExcl.Location = new System.Drawing.Point(293, 18);
            this.labelCreditBillTotalPriceExcl.Size = new System.Drawing.Size(100, 13);
            this.labelCreditBillTotalPriceExcl.TabIndex = 4;
            this.labelCreditBillTotalPriceExcl.Text = "Total Price Excl";
            this.labelCreditBillTotalPriceExcl.AutoSize = true;
            // 
            // textBoxCreditBillCustomerNumber
            // 
            this.textBoxCreditBillCustomerNumber.Location = new System.Drawing.Point(110, 37);
            this.textBoxCreditBillCustomerNumber.Name = "textBoxCreditBillCustomerNumber";
            this.textBoxCreditBillCustomerNumber.Size = new System.Drawing.Size(156, 20);
            this.textBoxCreditBillCustomerNumber.TabIndex = 5;
            // 
            // textBoxCreditBillCustomerName
            // 
            this.textBoxCreditBillCustomerName.Location = new System.Drawing.Point(110, 59);
            this.textBoxCreditBillCustomerName.Name = "textBoxCreditBillCustomerName";
            this.textBoxCreditBillCustomerName.Size = new System.Drawing.Size(156, 20);
            this.textBoxCreditBillCustomerName.TabIndex = 6;
            // 
            // textBoxCreditBillNumber
            // 
            this.textBoxCreditBillNumber.Location = new System.Drawing.Point(110, 15);
            this.textBoxCreditBillNumber.Name = "textBoxCreditBillNumber";
            this.textBoxCreditBillNumber.Size = new System.Drawing.Size(156, 20);
            this.textBoxCreditBillNumber.TabIndex = 7;
            this.textBoxCreditBillNumber.TextChanged += new System.EventHandler(this.textBoxCreditBillNumber_TextChanged);
            // 
            // labelCreditBillCustomerNumber
            // 
            this.labelCreditBillCustomerNumber.Location = new System.Drawing.Point(6, 40);
            this.labelCreditBillCustomerNumber.Name = "labelCreditBillCustomerNumber";
            this.labelCreditBillCustomerNumber.Size = new System.Drawing.Size(100, 13);
            this.labelCreditBillCustomerNumber.TabIndex = 8;
            this.labelCreditBillCustomerNumber.Text = "Customer No.";
            this.labelCreditBillCustomerNumber.AutoSize = true;
            // 
            // labelCreditBillCustomerName
            // 
            this.labelCreditBillCustomerName.Location = new System.Drawing.Point(6, 62);
            this.labelCreditBillCustomerName.Name = "labelCreditBillCustomerName";
            this.labelCreditBillCustomerName.Size = new System.Drawing.Size(100, 13);
            this.labelCreditBillCustomerName.TabIndex = 9;
            this.labelCreditBillCustomerName.Text = "Customer Name";
            this.labelCreditBillCustomerName.AutoSize = true;
            // 
            // labelCreditBillNumber
            // 
            this.labelCreditBillNumber.Location = new System.Drawing.Point(6, 18);
            this.labelCreditBillNumber.Name = "labelCreditBillNumber";
            this.labelCreditBillNumber.Size = new System.Drawing.Size(100, 13);
            this.labelCreditBillNumber.TabIndex = 10;
            this.labelCreditBillNumber.Text = "Bill Number";
            this.labelCreditBillNumber.AutoSize = true;
            // 
            // textBoxCreditBillVat
            // 
            this.textBoxCreditBillVat.Name = "textBoxCreditBillVat";
            this.textBoxCreditBillVat.Size = new System.Drawing.Size(45, 20);
            this.textBoxCreditBillVat.Location = new System.Drawing.Point(426, 57);
            this.textBoxCreditBillVat.TabIndex = 11;
            // 
            // buttonCreditBillCustomer
            // 
            this.buttonCreditBillCustomer.Name = "buttonCreditBillCustomer";
            this.buttonCreditBillCustomer.Size = new System.Drawing.Size(88, 23);
            this.buttonCreditBillCustomer.TabIndex = 12;
            this.buttonCreditBillCustomer.Text = "Customer";
            this.buttonCreditBillCustomer.Click += new System.EventHandler(this.buttonCreditBillCustomer_Click);
            this.buttonCreditBillCustomer.EnabledChanged += new System.EventHandler(this.buttonCreditBillCustomer_EnabledChanged);
            // 
            // buttonCreditBillDelete
            // 
            this.buttonCreditBillDelete.Name = "buttonCreditBillDelete";
            this.buttonCreditBillDelete.Size = new System.Drawing.Size(88, 23);
            this.buttonCreditBillDelete.TabIndex = 13;
            this.buttonCreditBillDelete.Text = "Delete";
            this.buttonCreditBillDelete.Click += new System.EventHandler(this.buttonCreditBillDelete_Click);
            this.buttonCreditBillDelete.EnabledChanged += new System.EventHandler(this.buttonCreditBillDelete_EnabledChanged);
            // 
            // buttonCreditBillClear
            // 
            this.buttonCreditBillClear.Name = "buttonCreditBillClear";
            this.buttonCreditBillClear.Size = new System.Drawing.Size(88, 23);
            this.buttonCreditBillClear.TabIndex = 14;
            this.buttonCreditBillClear.Text = "Clear";
            this.buttonCreditBillClear.Click += new System.EventHandler(this.buttonCreditBillClear_Click);
            // 
            // buttonCreditBillSaveChanges
            // 
            this.buttonCreditBillSaveChanges.Name = "buttonCreditBillSaveChanges";
            this.buttonCreditBillSaveChanges.Size = new System.Drawing.Size(88, 23);
            this.buttonCreditBillSaveChanges.TabIndex = 15;
            this.buttonCreditBillSaveChanges.Text = "Save Changes";
            this.buttonCreditBillSaveChanges.Click += new System.EventHandler(this.buttonCreditBillSaveChanges_Click);
            this.buttonCreditBillSaveChanges.EnabledChanged += new System.EventHandler(this.buttonCreditBillSaveChanges_EnabledChanged);
            // 
            // dateTimePickerCreditBillDate
            // 
            this.dateTimePickerCreditBillDate.Name = "dateTimePickerCreditBillDate";
            this.dateTimePickerCreditBillDate.Location = new System.Drawing.Point(569, 35);
            this.dateTimePickerCreditBillDate.Size = new System.Drawing.Size(165, 20);
            this.dateTimePickerCreditBillDate.TabIndex = 16;
            this.dateTimePickerCreditBillDate.ValueChanged += new System.EventHandler(this.dateTimePickerCreditBillDate_ValueChanged);
            // 
            // labelCreditBillDate
            // 
            this.labelCreditBillDate.Name = "labelCreditBillDate";
            this.labelCreditBillDate.Location = new System.Drawing.Point(491, 38);
            this.labelCreditBillDate.Size = new System.Drawing.Size(100, 13);
            this.labelCreditBillDate.TabIndex = 17;
            this.labelCreditBillDate.Text = "Date";
            this.labelCreditBillDate.AutoSize = true;
            // 
            // checkBoxCreditBillBilled
            // 
            this.checkBoxCreditBillBilled.Name = "checkBoxCreditBillBilled";
            this.checkBoxCreditBillBilled.Location = new System.Drawing.Point(494, 17);
            this.checkBoxCreditBillBilled.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCreditBillBilled.TabIndex = 18;
            this.checkBoxCreditBillBilled.Text = "Billed";
            this.checkBoxCreditBillBilled.AutoSize = true;
            this.checkBoxCreditBillBilled.CheckedChanged += new System.EventHandler(this.checkBoxCreditBillBilled_CheckedChanged);
            // 
            // listViewCreditBillPosts
            // 
            this.listViewCreditBillPosts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader57,
            this.columnHeader80,
            this.columnHeader81,
            this.columnHeader82,
            this.columnHeader83,
            this.columnHeader84,
            this.columnHeader56,
            this.columnHeader86,
            this.columnHeader87,
            new System.Windows.Forms.ColumnHeader { Text = "Credit Bill Posts Amount" },
            new System.Windows.Forms.ColumnHeader { Text = "Credit Bill Posts Total Price" }});
            this.listViewCreditBillPosts.Location = new System.Drawing.Point(4, 4);
            this.listViewCreditBillPosts.Name = "listViewCreditBillPosts";
            this.listViewCreditBillPosts.Size = new System.Drawing.Size(400, 150);
            this.listViewCreditBillPosts.TabIndex = 1;
            this.listViewCreditBillPosts.View = System.Windows.Forms.View.Details;
            this.listViewCreditBillPosts.FullRowSelect = true;
            this.listViewCreditBillPosts.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewCreditBillPosts_ColumnClick);
            this.listViewCreditBillPosts.ItemActivate += new System.EventHandler(this.listViewCreditBillPosts_ItemActivate);
            // 
            // columnHeader57
            // 
            this.columnHeader57.Name = "columnHeader57";
            this.columnHeader57.Text = "Credit Bill Posts Date";
            // 
            // columnHeader80
            // 
            this.columnHeader80.Name = "columnHeader80";
            this.columnHeader80.Text = "Credit Bill Posts Bill Number";
            // 
            // columnHeader81
            // 
            this.columnHeader81.Name = "columnHeader81";
            this.columnHeader81.Text = "Credit Bill Posts Bill Date";
            // 
            // columnHeader82
            // 
            this.columnHeader82.Name = "columnHeader82";
            this.columnHeader82.Text = "Credit Bill Posts Post Number";
            // 
            // columnHeader83
            // 
            this.columnHeader83.Name = "columnHeader83";
            this.columnHeader83.Text = "Credit Bill Posts Template Number";
            // 
            // columnHeader84
            // 
            this.columnHeader84.Name = "columnHeader84";
            this.columnHeader84.Text = "Credit Bill Posts Name";
            // 
            // checkBoxCreditBillTerminated
            // 
            this.checkBoxCreditBillTerminated.Name = "checkBoxCreditBillTerminated";
            this.checkBoxCreditBillTerminated.Location = new System.Drawing.Point(494, 61);
            this.checkBoxCreditBillTerminated.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCreditBillTerminated.TabIndex = 19;
            this.checkBoxCreditBillTerminated.Text = "Terminated";
            this.checkBoxCreditBillTerminated.AutoSize = true;
            this.checkBoxCreditBillTerminated.CheckedChanged += new System.EventHandler(this.checkBoxCreditBillTerminated_CheckedChanged);
            // 
            // groupBoxCreditBillSearch
            // 
            this.groupBoxCreditBillSearch.Controls.Add(this.buttonCreditBillSearch);
            this.groupBoxCreditBillSearch.Controls.Add(this.labelCreditBillSearchDate);
            this.groupBoxCreditBillSearch.Controls.Add(this.checkBoxCreditBillSearchDate);
            this.groupBoxCreditBillSearch.Location = new System.Drawing.Point(4, 3);
            this.groupBoxCreditBillSearch.Name = "groupBoxCreditBillSearch";
            this.groupBoxCreditBillSearch.Size = new System.Drawing.Size(916, 43);
            this.groupBoxCreditBillSearch.TabIndex = 1;
            this.groupBoxCreditBillSearch.Text = "Search";
            // 
            // buttonCreditBillSearch
            // 
            this.buttonCreditBillSearch.Name = "buttonCreditBillSearch";
            this.buttonCreditBillSearch.Size = new System.Drawing.Size(88, 23);
            this.buttonCreditBillSearch.TabIndex = 0;
            this.buttonCreditBillSearch.Text = "Search";
            this.buttonCreditBillSearch.Click += new System.EventHandler(this.buttonCreditBillSearch_Click);
            // 
            // dateTimePickerCreditBillDateTo
            // 
            this.dateTimePickerCreditBillDateTo.Location = new System.Drawing.Point(264, 16);
            this.dateTimePickerCreditBillDateTo.Name = "dateTimePickerCreditBillDateTo";
            this.dateTimePickerCreditBillDateTo.Size = new System.Drawing.Size(180, 20);
            this.dateTimePickerCreditBillDateTo.TabIndex = 20;
            // 
            // labelCreditBillSearchDate
            // 
            this.labelCreditBillSearchDate.Location = new System.Drawing.Point(250, 19);
            this.labelCreditBillSearchDate.Name = "labelCreditBillSearchDate";
            this.labelCreditBillSearchDate.Size = new System.Drawing.Size(100, 13);
            this.labelCreditBillSearchDate.TabIndex = 1;
            this.labelCreditBillSearchDate.Text = "-";
            this.labelCreditBillSearchDate.AutoSize = true;
            // 
            // dateTimePickerCreditBillDateFrom
            // 
            this.dateTimePickerCreditBillDateFrom.Location = new System.Drawing.Point(66, 16);
            this.dateTimePickerCreditBillDateFrom.Name = "dateTimePickerCreditBillDateFrom";
            this.dateTimePickerCreditBillDateFrom.Size = new System.Drawing.Size(180, 20);
            this.dateTimePickerCreditBillDateFrom.TabIndex = 21;
            this.dateTimePickerCreditBillDateFrom.ValueChanged += new System.EventHandler(this.dateTimePickerCreditBillDateFrom_ValueChanged);
            // 
            // checkBoxCreditBillSearchDate
            // 
            this.checkBoxCreditBillSearchDate.Location = new System.Drawing.Point(6, 18);
            this.checkBoxCreditBillSearchDate.Name = "checkBoxCreditBillSearchDate";
            this.checkBoxCreditBillSearchDate.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCreditBillSearchDate.TabIndex = 2;
            this.checkBoxCreditBillSearchDate.Text = "Date";
            this.checkBoxCreditBillSearchDate.AutoSize = true;
            // 
            // buttonCreditBill
            // 
            this.buttonCreditBill.Name = "buttonCreditBill";
            this.buttonCreditBill.Size = new System.Drawing.Size(88, 23);
            this.buttonCreditBill.TabIndex = 22;
            this.buttonCreditBill.Text = "Bill";
            this.buttonCreditBill.Click += new System.EventHandler(this.buttonCreditBill_Click);
            this.buttonCreditBill.EnabledChanged += new System.EventHandler(this.buttonCreditBill_EnabledChanged);
            // 
            // columnHeader56
            // 
            this.columnHeader56.Name = "columnHeader56";
            this.columnHeader56.Text = "Credit Bill Posts Order Number";
            // 
            // columnHeader86
            // 
            this.columnHeader86.Name = "columnHeader86";
            this.columnHeader86.Text = "Credit Bill Posts Description";
            // 
            // columnHeader87
            // 
            this.columnHeader87.Name = "columnHeader87";
            this.columnHeader87.Text = "Credit Bill Posts Price";
            // 
            // labelBillCreditPrice
            // 
            this.labelBillCreditPrice.Name = "labelBillCreditPrice";
            this.labelBillCreditPrice.Location = new System.Drawing.Point(269, 102);
            this.labelBillCreditPrice.Size = new System.Drawing.Size(100, 13);
            this.labelBillCreditPrice.TabIndex = 34;
            this.labelBillCreditPrice.Text = "Credit Price";
            this.labelBillCreditPrice.AutoSize = true;
            // 
            // textBoxBillTotalPriceCredit
            // 
            this.textBoxBillTotalPriceCredit.Name = "textBoxBillTotalPriceCredit";
            this.textBoxBillTotalPriceCredit.Size = new System.Drawing.Size(45, 20);
            this.textBoxBillTotalPriceCredit.Location = new System.Drawing.Point(432, 101);
            this.textBoxBillTotalPriceCredit.TabIndex = 35;
            // 
            // checkBoxCustomerInactive
            // 
            this.checkBoxCustomerInactive.Location = new System.Drawing.Point(6, 191);
            this.checkBoxCustomerInactive.Name = "checkBoxCustomerInactive";
            this.checkBoxCustomerInactive.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCustomerInactive.TabIndex = 13;
            this.checkBoxCustomerInactive.Text = "Customer Inactive";
            this.checkBoxCustomerInactive.AutoSize = true;
            this.checkBoxCustomerInactive.AutoCheck = false;
            this.checkBoxCustomerInactive.EnabledChanged += new System.EventHandler(this.checkBoxCustomerInactive_EnabledChanged);
            this.checkBoxCustomerInactive.MouseClick += new System.Windows.Forms.MouseEventHandler(this.checkBoxCustomerInactive_MouseClick);
            // 
            // checkBoxCustomerSearchInactive
            // 
            this.checkBoxCustomerSearchInactive.Location = new System.Drawing.Point(400, 70);
            this.checkBoxCustomerSearchInactive.Name = "checkBoxCustomerSearchInactive";
            this.checkBoxCustomerSearchInactive.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCustomerSearchInactive.TabIndex = 16;
            this.checkBoxCustomerSearchInactive.Text = "Inactive";
            this.checkBoxCustomerSearchInactive.AutoSize = true;
            // 
            // textBoxBillCurrency
            // 
            this.textBoxBillCurrency.Location = new System.Drawing.Point(110, 167);
            this.textBoxBillCurrency.Name = "textBoxBillCurrency";
            this.textBoxBillCurrency.Size = new System.Drawing.Size(100, 20);
            this.textBoxBillCurrency.TabIndex = 36;
            // 
            // labelBillCurrency
            // 
            this.labelBillCurrency.Location = new System.Drawing.Point(6, 170);
            this.labelBillCurrency.Name = "labelBillCurrency";
            this.labelBillCurrency.Size = new System.Drawing.Size(100, 13);
            this.labelBillCurrency.TabIndex = 37;
            this.labelBillCurrency.Text = "Currency";
            this.labelBillCurrency.AutoSize = true;
            // 
            // labelBillRound
            // 
            this.labelBillRound.Name = "labelBillRound";
            this.labelBillRound.Location = new System.Drawing.Point(269, 58);
            this.labelBillRound.Size = new System.Drawing.Size(100, 13);
            this.labelBillRound.TabIndex = 38;
            this.labelBillRound.Text = "Round";
            this.labelBillRound.AutoSize = true;
            // 
            // textBoxBillRound
            // 
            this.textBoxBillRound.Name = "textBoxBillRound";
            this.textBoxBillRound.Size = new System.Drawing.Size(45, 20);
            this.textBoxBillRound.Location = new System.Drawing.Point(432, 57);
            this.textBoxBillRound.TabIndex = 39;
            // 
            // labelPaymentCurrency
            // 
            this.labelPaymentCurrency.Location = new System.Drawing.Point(6, 64);
            this.labelPaymentCurrency.Name = "labelPaymentCurrency";
            this.labelPaymentCurrency.Size = new System.Drawing.Size(100, 13);
            this.labelPaymentCurrency.TabIndex = 25;
            this.labelPaymentCurrency.Text = "Currency";
            this.labelPaymentCurrency.AutoSize = true;
            // 
            // comboBoxPaymentCurrency
            // 
            this.comboBoxPaymentCurrency.Location = new System.Drawing.Point(110, 61);
            this.comboBoxPaymentCurrency.Name = "comboBoxPaymentCurrency";
            this.comboBoxPaymentCurrency.Size = new System.Drawing.Size(80, 21);
            this.comboBoxPaymentCurrency.TabIndex = 26;
            this.comboBoxPaymentCurrency.EnabledChanged += new System.EventHandler(this.comboBoxPaymentCurrency_EnabledChanged);
            // 
            // toolStripMenuItemAccounting
            // 
            this.toolStripMenuItemAccounting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemVerification,
            this.toolStripSeparator6,
            this.ToolStripMenuItemAccounts,
            this.toolStripSeparator7,
            this.ToolStripMenuItemExport,
            this.ToolStripMenuItemOcr,
            this.toolStripMenuItemVerify});
            this.toolStripMenuItemAccounting.Name = "toolStripMenuItemAccounting";
            this.toolStripMenuItemAccounting.Text = "Accounting";
            // 
            // ToolStripMenuItemVerification
            // 
            this.ToolStripMenuItemVerification.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemVerificationList,
            this.ToolStripMenuItemVerificationTemplate,
            this.toolStripMenuItemVerificationYear});
            this.ToolStripMenuItemVerification.Name = "ToolStripMenuItemVerification";
            this.ToolStripMenuItemVerification.Text = "Verification";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // 
            // textBoxTemplateAgreementMonthlyPrice5
            // 
            this.textBoxTemplateAgreementMonthlyPrice5.Location = new System.Drawing.Point(219, 152);
            this.textBoxTemplateAgreementMonthlyPrice5.Name = "textBoxTemplateAgreementMonthlyPrice5";
            this.textBoxTemplateAgreementMonthlyPrice5.Size = new System.Drawing.Size(80, 20);
            this.textBoxTemplateAgreementMonthlyPrice5.TabIndex = 10;
            this.textBoxTemplateAgreementMonthlyPrice5.TextChanged += new System.EventHandler(this.textBoxTemplateAgreementMonthlyPrice5_TextChanged);
            // 
            // textBoxTemplateAgreementMonthlyPrice4
            // 
            this.textBoxTemplateAgreementMonthlyPrice4.Location = new System.Drawing.Point(219, 126);
            this.textBoxTemplateAgreementMonthlyPrice4.Name = "textBoxTemplateAgreementMonthlyPrice4";
            this.textBoxTemplateAgreementMonthlyPrice4.Size = new System.Drawing.Size(80, 20);
            this.textBoxTemplateAgreementMonthlyPrice4.TabIndex = 11;
            this.textBoxTemplateAgreementMonthlyPrice4.TextChanged += new System.EventHandler(this.textBoxTemplateAgreementMonthlyPrice4_TextChanged);
            // 
            // textBoxTemplateAgreementMonthlyPrice3
            // 
            this.textBoxTemplateAgreementMonthlyPrice3.Location = new System.Drawing.Point(219, 100);
            this.textBoxTemplateAgreementMonthlyPrice3.Name = "textBoxTemplateAgreementMonthlyPrice3";
            this.textBoxTemplateAgreementMonthlyPrice3.Size = new System.Drawing.Size(80, 20);
            this.textBoxTemplateAgreementMonthlyPrice3.TabIndex = 12;
            this.textBoxTemplateAgreementMonthlyPrice3.TextChanged += new System.EventHandler(this.textBoxTemplateAgreementMonthlyPrice3_TextChanged);
            // 
            // textBoxTemplateAgreementMonthlyPrice2
            // 
            this.textBoxTemplateAgreementMonthlyPrice2.Location = new System.Drawing.Point(219, 74);
            this.textBoxTemplateAgreementMonthlyPrice2.Name = "textBoxTemplateAgreementMonthlyPrice2";
            this.textBoxTemplateAgreementMonthlyPrice2.Size = new System.Drawing.Size(80, 20);
            this.textBoxTemplateAgreementMonthlyPrice2.TabIndex = 13;
            this.textBoxTemplateAgreementMonthlyPrice2.TextChanged += new System.EventHandler(this.textBoxTemplateAgreementMonthlyPrice2_TextChanged);
            // 
            // textBoxTemplateAgreementMonthlyPrice1
            // 
            this.textBoxTemplateAgreementMonthlyPrice1.Location = new System.Drawing.Point(219, 48);
            this.textBoxTemplateAgreementMonthlyPrice1.Name = "textBoxTemplateAgreementMonthlyPrice1";
            this.textBoxTemplateAgreementMonthlyPrice1.Size = new System.Drawing.Size(80, 20);
            this.textBoxTemplateAgreementMonthlyPrice1.TabIndex = 14;
            this.textBoxTemplateAgreementMonthlyPrice1.TextChanged += new System.EventHandler(this.textBoxTemplateAgreementMonthlyPrice1_TextChanged);
            // 
            // labelTemplateAgreementAnnualPrice
            // 
            this.labelTemplateAgreementAnnualPrice.Location = new System.Drawing.Point(388, 32);
            this.labelTemplateAgreementAnnualPrice.Name = "labelTemplateAgreementAnnualPrice";
            this.labelTemplateAgreementAnnualPrice.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateAgreementAnnualPrice.TabIndex = 15;
            this.labelTemplateAgreementAnnualPrice.Text = "Annual Price";
            this.labelTemplateAgreementAnnualPrice.AutoSize = true;
            // 
            // labelTemplateAgreementMonthlyPrice
            // 
            this.labelTemplateAgreementMonthlyPrice.Location = new System.Drawing.Point(216, 32);
            this.labelTemplateAgreementMonthlyPrice.Name = "labelTemplateAgreementMonthlyPrice";
            this.labelTemplateAgreementMonthlyPrice.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateAgreementMonthlyPrice.TabIndex = 16;
            this.labelTemplateAgreementMonthlyPrice.Text = "Monthly Price";
            this.labelTemplateAgreementMonthlyPrice.AutoSize = true;
            // 
            // textBoxOrderAgreementMonthlyTotalPrice
            // 
            this.textBoxOrderAgreementMonthlyTotalPrice.Location = new System.Drawing.Point(555, 29);
            this.textBoxOrderAgreementMonthlyTotalPrice.Name = "textBoxOrderAgreementMonthlyTotalPrice";
            this.textBoxOrderAgreementMonthlyTotalPrice.Size = new System.Drawing.Size(67, 20);
            this.textBoxOrderAgreementMonthlyTotalPrice.TabIndex = 47;
            // 
            // textBoxOrderAgreementMonthlyPrice
            // 
            this.textBoxOrderAgreementMonthlyPrice.Location = new System.Drawing.Point(481, 29);
            this.textBoxOrderAgreementMonthlyPrice.Name = "textBoxOrderAgreementMonthlyPrice";
            this.textBoxOrderAgreementMonthlyPrice.Size = new System.Drawing.Size(70, 20);
            this.textBoxOrderAgreementMonthlyPrice.TabIndex = 48;
            this.textBoxOrderAgreementMonthlyPrice.Leave += new System.EventHandler(this.textBoxOrderAgreementMonthlyPrice_Leave);
            this.textBoxOrderAgreementMonthlyPrice.TextChanged += new System.EventHandler(this.textBoxOrderAgreementMonthlyPrice_TextChanged);
            // 
            // labelOrderAgreementPerYear
            // 
            this.labelOrderAgreementPerYear.Location = new System.Drawing.Point(414, 52);
            this.labelOrderAgreementPerYear.Name = "labelOrderAgreementPerYear";
            this.labelOrderAgreementPerYear.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementPerYear.TabIndex = 49;
            this.labelOrderAgreementPerYear.Text = "Per Year";
            this.labelOrderAgreementPerYear.AutoSize = true;
            // 
            // textBoxCustomerBillName
            // 
            this.textBoxCustomerBillName.Location = new System.Drawing.Point(95, 16);
            this.textBoxCustomerBillName.Name = "textBoxCustomerBillName";
            this.textBoxCustomerBillName.Size = new System.Drawing.Size(185, 20);
            this.textBoxCustomerBillName.TabIndex = 15;
            this.textBoxCustomerBillName.EnabledChanged += new System.EventHandler(this.textBoxCustomerBillName_EnabledChanged);
            this.textBoxCustomerBillName.TextChanged += new System.EventHandler(this.textBoxCustomerBillName_TextChanged);
            // 
            // labelCustomerBillName
            // 
            this.labelCustomerBillName.Location = new System.Drawing.Point(8, 19);
            this.labelCustomerBillName.Name = "labelCustomerBillName";
            this.labelCustomerBillName.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerBillName.TabIndex = 16;
            this.labelCustomerBillName.Text = "Name";
            this.labelCustomerBillName.AutoSize = true;
            // 
            // labelOrderAgreementMonths
            // 
            this.labelOrderAgreementMonths.Location = new System.Drawing.Point(6, 66);
            this.labelOrderAgreementMonths.Name = "labelOrderAgreementMonths";
            this.labelOrderAgreementMonths.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementMonths.TabIndex = 50;
            this.labelOrderAgreementMonths.Text = "Months";
            this.labelOrderAgreementMonths.AutoSize = true;
            // 
            // checkBoxOrderAgreementDec
            // 
            this.checkBoxOrderAgreementDec.Location = new System.Drawing.Point(410, 104);
            this.checkBoxOrderAgreementDec.Name = "checkBoxOrderAgreementDec";
            this.checkBoxOrderAgreementDec.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderAgreementDec.TabIndex = 51;
            this.checkBoxOrderAgreementDec.Text = "Dec";
            this.checkBoxOrderAgreementDec.AutoSize = true;
            this.checkBoxOrderAgreementDec.CheckedChanged += new System.EventHandler(this.checkBoxOrderAgreementDec_CheckedChanged);
            // 
            // checkBoxOrderAgreementNov
            // 
            this.checkBoxOrderAgreementNov.Location = new System.Drawing.Point(350, 104);
            this.checkBoxOrderAgreementNov.Name = "checkBoxOrderAgreementNov";
            this.checkBoxOrderAgreementNov.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderAgreementNov.TabIndex = 52;
            this.checkBoxOrderAgreementNov.Text = "Nov";
            this.checkBoxOrderAgreementNov.AutoSize = true;
            this.checkBoxOrderAgreementNov.CheckedChanged += new System.EventHandler(this.checkBoxOrderAgreementNov_CheckedChanged);
            // 
            // checkBoxOrderAgreementOct
            // 
            this.checkBoxOrderAgreementOct.Location = new System.Drawing.Point(290, 104);
            this.checkBoxOrderAgreementOct.Name = "checkBoxOrderAgreementOct";
            this.checkBoxOrderAgreementOct.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderAgreementOct.TabIndex = 53;
            this.checkBoxOrderAgreementOct.Text = "Oct";
            this.checkBoxOrderAgreementOct.AutoSize = true;
            this.checkBoxOrderAgreementOct.CheckedChanged += new System.EventHandler(this.checkBoxOrderAgreementOct_CheckedChanged);
            // 
            // checkBoxOrderAgreementSep
            // 
            this.checkBoxOrderAgreementSep.Location = new System.Drawing.Point(230, 104);
            this.checkBoxOrderAgreementSep.Name = "checkBoxOrderAgreementSep";
            this.checkBoxOrderAgreementSep.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderAgreementSep.TabIndex = 54;
            this.checkBoxOrderAgreementSep.Text = "Sep";
            this.checkBoxOrderAgreementSep.AutoSize = true;
            this.checkBoxOrderAgreementSep.CheckedChanged += new System.EventHandler(this.checkBoxOrderAgreementSep_CheckedChanged);
            // 
            // checkBoxOrderAgreementAug
            // 
            this.checkBoxOrderAgreementAug.Location = new System.Drawing.Point(170, 104);
            this.checkBoxOrderAgreementAug.Name = "checkBoxOrderAgreementAug";
            this.checkBoxOrderAgreementAug.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderAgreementAug.TabIndex = 55;
            this.checkBoxOrderAgreementAug.Text = "Aug";
            this.checkBoxOrderAgreementAug.AutoSize = true;
            this.checkBoxOrderAgreementAug.CheckedChanged += new System.EventHandler(this.checkBoxOrderAgreementAug_CheckedChanged);
            // 
            // checkBoxOrderAgreementJul
            // 
            this.checkBoxOrderAgreementJul.Location = new System.Drawing.Point(110, 104);
            this.checkBoxOrderAgreementJul.Name = "checkBoxOrderAgreementJul";
            this.checkBoxOrderAgreementJul.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderAgreementJul.TabIndex = 56;
            this.checkBoxOrderAgreementJul.Text = "Jul";
            this.checkBoxOrderAgreementJul.AutoSize = true;
            this.checkBoxOrderAgreementJul.CheckedChanged += new System.EventHandler(this.checkBoxOrderAgreementJul_CheckedChanged);
            // 
            // checkBoxOrderAgreementJun
            // 
            this.checkBoxOrderAgreementJun.Location = new System.Drawing.Point(410, 84);
            this.checkBoxOrderAgreementJun.Name = "checkBoxOrderAgreementJun";
            this.checkBoxOrderAgreementJun.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderAgreementJun.TabIndex = 57;
            this.checkBoxOrderAgreementJun.Text = "Jun";
            this.checkBoxOrderAgreementJun.AutoSize = true;
            this.checkBoxOrderAgreementJun.CheckedChanged += new System.EventHandler(this.checkBoxOrderAgreementJun_CheckedChanged);
            // 
            // checkBoxOrderAgreementMay
            // 
            this.checkBoxOrderAgreementMay.Location = new System.Drawing.Point(350, 84);
            this.checkBoxOrderAgreementMay.Name = "checkBoxOrderAgreementMay";
            this.checkBoxOrderAgreementMay.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderAgreementMay.TabIndex = 58;
            this.checkBoxOrderAgreementMay.Text = "May";
            this.checkBoxOrderAgreementMay.AutoSize = true;
            this.checkBoxOrderAgreementMay.CheckedChanged += new System.EventHandler(this.checkBoxOrderAgreementMay_CheckedChanged);
            // 
            // checkBoxOrderAgreementApr
            // 
            this.checkBoxOrderAgreementApr.Location = new System.Drawing.Point(290, 84);
            this.checkBoxOrderAgreementApr.Name = "checkBoxOrderAgreementApr";
            this.checkBoxOrderAgreementApr.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderAgreementApr.TabIndex = 59;
            this.checkBoxOrderAgreementApr.Text = "Apr";
            this.checkBoxOrderAgreementApr.AutoSize = true;
            this.checkBoxOrderAgreementApr.CheckedChanged += new System.EventHandler(this.checkBoxOrderAgreementApr_CheckedChanged);
            // 
            // checkBoxOrderAgreementMar
            // 
            this.checkBoxOrderAgreementMar.Location = new System.Drawing.Point(230, 84);
            this.checkBoxOrderAgreementMar.Name = "checkBoxOrderAgreementMar";
            this.checkBoxOrderAgreementMar.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderAgreementMar.TabIndex = 60;
            this.checkBoxOrderAgreementMar.Text = "Mar";
            this.checkBoxOrderAgreementMar.AutoSize = true;
            this.checkBoxOrderAgreementMar.CheckedChanged += new System.EventHandler(this.checkBoxOrderAgreementMar_CheckedChanged);
            // 
            // checkBoxOrderAgreementFeb
            // 
            this.checkBoxOrderAgreementFeb.Location = new System.Drawing.Point(170, 84);
            this.checkBoxOrderAgreementFeb.Name = "checkBoxOrderAgreementFeb";
            this.checkBoxOrderAgreementFeb.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderAgreementFeb.TabIndex = 61;
            this.checkBoxOrderAgreementFeb.Text = "Feb";
            this.checkBoxOrderAgreementFeb.AutoSize = true;
            this.checkBoxOrderAgreementFeb.CheckedChanged += new System.EventHandler(this.checkBoxOrderAgreementFeb_CheckedChanged);
            // 
            // checkBoxOrderAgreementJan
            // 
            this.checkBoxOrderAgreementJan.Location = new System.Drawing.Point(110, 84);
            this.checkBoxOrderAgreementJan.Name = "checkBoxOrderAgreementJan";
            this.checkBoxOrderAgreementJan.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderAgreementJan.TabIndex = 62;
            this.checkBoxOrderAgreementJan.Text = "Jan";
            this.checkBoxOrderAgreementJan.AutoSize = true;
            this.checkBoxOrderAgreementJan.CheckedChanged += new System.EventHandler(this.checkBoxOrderAgreementJan_CheckedChanged);
            // 
            // comboBoxOrderAgreementSupplier
            // 
            this.comboBoxOrderAgreementSupplier.Location = new System.Drawing.Point(86, 237);
            this.comboBoxOrderAgreementSupplier.Name = "comboBoxOrderAgreementSupplier";
            this.comboBoxOrderAgreementSupplier.Size = new System.Drawing.Size(344, 21);
            this.comboBoxOrderAgreementSupplier.TabIndex = 63;
            this.comboBoxOrderAgreementSupplier.TextChanged += new System.EventHandler(this.comboBoxOrderAgreementSupplier_TextChanged);
            // 
            // comboBoxOrderAgreementCampaign
            // 
            this.comboBoxOrderAgreementCampaign.Location = new System.Drawing.Point(86, 210);
            this.comboBoxOrderAgreementCampaign.Name = "comboBoxOrderAgreementCampaign";
            this.comboBoxOrderAgreementCampaign.Size = new System.Drawing.Size(344, 21);
            this.comboBoxOrderAgreementCampaign.TabIndex = 64;
            this.comboBoxOrderAgreementCampaign.TextChanged += new System.EventHandler(this.comboBoxOrderAgreementCampaign_TextChanged);
            // 
            // labelOrderAgreementSupplier
            // 
            this.labelOrderAgreementSupplier.Location = new System.Drawing.Point(6, 240);
            this.labelOrderAgreementSupplier.Name = "labelOrderAgreementSupplier";
            this.labelOrderAgreementSupplier.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementSupplier.TabIndex = 65;
            this.labelOrderAgreementSupplier.Text = "Supplier";
            this.labelOrderAgreementSupplier.AutoSize = true;
            // 
            // textBoxOrderAgreementReference
            // 
            this.textBoxOrderAgreementReference.Location = new System.Drawing.Point(514, 246);
            this.textBoxOrderAgreementReference.Name = "textBoxOrderAgreementReference";
            this.textBoxOrderAgreementReference.Size = new System.Drawing.Size(108, 20);
            this.textBoxOrderAgreementReference.TabIndex = 66;
            this.textBoxOrderAgreementReference.TextChanged += new System.EventHandler(this.textBoxOrderAgreementReference_TextChanged);
            // 
            // labelOrderAgreementReference
            // 
            this.labelOrderAgreementReference.Location = new System.Drawing.Point(432, 249);
            this.labelOrderAgreementReference.Name = "labelOrderAgreementReference";
            this.labelOrderAgreementReference.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementReference.TabIndex = 67;
            this.labelOrderAgreementReference.Text = "Reference";
            this.labelOrderAgreementReference.AutoSize = true;
            // 
            // labelOrderAgreementCampaign
            // 
            this.labelOrderAgreementCampaign.Location = new System.Drawing.Point(6, 213);
            this.labelOrderAgreementCampaign.Name = "labelOrderAgreementCampaign";
            this.labelOrderAgreementCampaign.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementCampaign.TabIndex = 68;
            this.labelOrderAgreementCampaign.Text = "Campaign";
            this.labelOrderAgreementCampaign.AutoSize = true;
            // 
            // checkBoxOrderAgreementAllMonths
            // 
            this.checkBoxOrderAgreementAllMonths.Location = new System.Drawing.Point(110, 64);
            this.checkBoxOrderAgreementAllMonths.Name = "checkBoxOrderAgreementAllMonths";
            this.checkBoxOrderAgreementAllMonths.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderAgreementAllMonths.TabIndex = 69;
            this.checkBoxOrderAgreementAllMonths.Text = "All Months";
            this.checkBoxOrderAgreementAllMonths.AutoSize = true;
            this.checkBoxOrderAgreementAllMonths.CheckedChanged += new System.EventHandler(this.checkBoxOrderAgreementAllMonths_CheckedChanged);
            // 
            // labelOrderServiceReference
            // 
            this.labelOrderServiceReference.Location = new System.Drawing.Point(449, 146);
            this.labelOrderServiceReference.Name = "labelOrderServiceReference";
            this.labelOrderServiceReference.Size = new System.Drawing.Size(100, 13);
            this.labelOrderServiceReference.TabIndex = 31;
            this.labelOrderServiceReference.Text = "Reference";
            this.labelOrderServiceReference.AutoSize = true;
            // 
            // labelOrderServiceSupplier
            // 
            this.labelOrderServiceSupplier.Location = new System.Drawing.Point(6, 156);
            this.labelOrderServiceSupplier.Name = "labelOrderServiceSupplier";
            this.labelOrderServiceSupplier.Size = new System.Drawing.Size(100, 13);
            this.labelOrderServiceSupplier.TabIndex = 32;
            this.labelOrderServiceSupplier.Text = "Supplier";
            this.labelOrderServiceSupplier.AutoSize = true;
            // 
            // labelOrderServiceCampaign
            // 
            this.labelOrderServiceCampaign.Location = new System.Drawing.Point(6, 129);
            this.labelOrderServiceCampaign.Name = "labelOrderServiceCampaign";
            this.labelOrderServiceCampaign.Size = new System.Drawing.Size(100, 13);
            this.labelOrderServiceCampaign.TabIndex = 33;
            this.labelOrderServiceCampaign.Text = "Campaign";
            this.labelOrderServiceCampaign.AutoSize = true;
            // 
            // ToolStripMenuItemPerformMaintenance
            // 
            this.ToolStripMenuItemPerformMaintenance.Name = "ToolStripMenuItemPerformMaintenance";
            this.ToolStripMenuItemPerformMaintenance.Text = "Perform Maintenance";
            this.ToolStripMenuItemPerformMaintenance.Click += new System.EventHandler(this.ToolStripMenuItemPerformMaintenance_Click);
            // 
            // ToolStripMenuItemAccounts
            // 
            this.ToolStripMenuItemAccounts.Name = "ToolStripMenuItemAccounts";
            this.ToolStripMenuItemAccounts.Text = "Accounts";
            this.ToolStripMenuItemAccounts.Click += new System.EventHandler(this.ToolStripMenuItemAccounts_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            // 
            // checkBoxBillAccounted
            // 
            this.checkBoxBillAccounted.Name = "checkBoxBillAccounted";
            this.checkBoxBillAccounted.Location = new System.Drawing.Point(488, 180);
            this.checkBoxBillAccounted.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillAccounted.TabIndex = 40;
            this.checkBoxBillAccounted.Text = "Accounted";
            this.checkBoxBillAccounted.AutoSize = true;
            // 
            // checkBoxCreditBillAccounted
            // 
            this.checkBoxCreditBillAccounted.Name = "checkBoxCreditBillAccounted";
            this.checkBoxCreditBillAccounted.Location = new System.Drawing.Point(494, 84);
            this.checkBoxCreditBillAccounted.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCreditBillAccounted.TabIndex = 23;
            this.checkBoxCreditBillAccounted.Text = "Accounted";
            this.checkBoxCreditBillAccounted.AutoSize = true;
            // 
            // checkBoxPaymentAccounted
            // 
            this.checkBoxPaymentAccounted.Location = new System.Drawing.Point(580, 38);
            this.checkBoxPaymentAccounted.Name = "checkBoxPaymentAccounted";
            this.checkBoxPaymentAccounted.Size = new System.Drawing.Size(100, 17);
            this.checkBoxPaymentAccounted.TabIndex = 27;
            this.checkBoxPaymentAccounted.Text = "Accounted";
            this.checkBoxPaymentAccounted.AutoSize = true;
            this.checkBoxPaymentAccounted.CheckedChanged += new System.EventHandler(this.checkBoxPaymentAccounted_CheckedChanged);
            // 
            // ToolStripMenuItemVerificationList
            // 
            this.ToolStripMenuItemVerificationList.Name = "ToolStripMenuItemVerificationList";
            this.ToolStripMenuItemVerificationList.Text = "Verification List";
            this.ToolStripMenuItemVerificationList.Click += new System.EventHandler(this.ToolStripMenuItemVerificationList_Click);
            // 
            // ToolStripMenuItemExport
            // 
            this.ToolStripMenuItemExport.Name = "ToolStripMenuItemExport";
            this.ToolStripMenuItemExport.Text = "Export";
            this.ToolStripMenuItemExport.Click += new System.EventHandler(this.ToolStripMenuItemExport_Click);
            // 
            // labelTemplateAgreementPeriodPrice
            // 
            this.labelTemplateAgreementPeriodPrice.Location = new System.Drawing.Point(302, 32);
            this.labelTemplateAgreementPeriodPrice.Name = "labelTemplateAgreementPeriodPrice";
            this.labelTemplateAgreementPeriodPrice.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateAgreementPeriodPrice.TabIndex = 17;
            this.labelTemplateAgreementPeriodPrice.Text = "Period Price";
            this.labelTemplateAgreementPeriodPrice.AutoSize = true;
            // 
            // textBoxTemplateAgreementPeriodPrice5
            // 
            this.textBoxTemplateAgreementPeriodPrice5.Location = new System.Drawing.Point(305, 152);
            this.textBoxTemplateAgreementPeriodPrice5.Name = "textBoxTemplateAgreementPeriodPrice5";
            this.textBoxTemplateAgreementPeriodPrice5.Size = new System.Drawing.Size(80, 20);
            this.textBoxTemplateAgreementPeriodPrice5.TabIndex = 18;
            this.textBoxTemplateAgreementPeriodPrice5.TextChanged += new System.EventHandler(this.textBoxTemplateAgreementPeriodPrice5_TextChanged);
            // 
            // textBoxTemplateAgreementPeriodPrice4
            // 
            this.textBoxTemplateAgreementPeriodPrice4.Location = new System.Drawing.Point(305, 126);
            this.textBoxTemplateAgreementPeriodPrice4.Name = "textBoxTemplateAgreementPeriodPrice4";
            this.textBoxTemplateAgreementPeriodPrice4.Size = new System.Drawing.Size(80, 20);
            this.textBoxTemplateAgreementPeriodPrice4.TabIndex = 19;
            this.textBoxTemplateAgreementPeriodPrice4.TextChanged += new System.EventHandler(this.textBoxTemplateAgreementPeriodPrice4_TextChanged);
            // 
            // textBoxTemplateAgreementPeriodPrice3
            // 
            this.textBoxTemplateAgreementPeriodPrice3.Location = new System.Drawing.Point(305, 100);
            this.textBoxTemplateAgreementPeriodPrice3.Name = "textBoxTemplateAgreementPeriodPrice3";
            this.textBoxTemplateAgreementPeriodPrice3.Size = new System.Drawing.Size(80, 20);
            this.textBoxTemplateAgreementPeriodPrice3.TabIndex = 20;
            this.textBoxTemplateAgreementPeriodPrice3.TextChanged += new System.EventHandler(this.textBoxTemplateAgreementPeriodPrice3_TextChanged);
            // 
            // textBoxTemplateAgreementPeriodPrice2
            // 
            this.textBoxTemplateAgreementPeriodPrice2.Location = new System.Drawing.Point(305, 74);
            this.textBoxTemplateAgreementPeriodPrice2.Name = "textBoxTemplateAgreementPeriodPrice2";
            this.textBoxTemplateAgreementPeriodPrice2.Size = new System.Drawing.Size(80, 20);
            this.textBoxTemplateAgreementPeriodPrice2.TabIndex = 21;
            this.textBoxTemplateAgreementPeriodPrice2.TextChanged += new System.EventHandler(this.textBoxTemplateAgreementPeriodPrice2_TextChanged);
            // 
            // textBoxTemplateAgreementPeriodPrice1
            // 
            this.textBoxTemplateAgreementPeriodPrice1.Location = new System.Drawing.Point(305, 48);
            this.textBoxTemplateAgreementPeriodPrice1.Name = "textBoxTemplateAgreementPeriodPrice1";
            this.textBoxTemplateAgreementPeriodPrice1.Size = new System.Drawing.Size(80, 20);
            this.textBoxTemplateAgreementPeriodPrice1.TabIndex = 22;
            this.textBoxTemplateAgreementPeriodPrice1.TextChanged += new System.EventHandler(this.textBoxTemplateAgreementPeriodPrice1_TextChanged);
            // 
            // tabControlPayment
            // 
            this.tabControlPayment.Controls.Add(this.tabPagePaymentIn);
            this.tabControlPayment.Controls.Add(this.tabPagePaymentImport);
            this.tabControlPayment.Location = new System.Drawing.Point(6, 6);
            this.tabControlPayment.Name = "tabControlPayment";
            this.tabControlPayment.TabIndex = 0;
            // 
            // tabPagePaymentIn
            // 
            this.tabPagePaymentIn.Controls.Add(this.buttonPaymentClear);
            this.tabPagePaymentIn.Controls.Add(this.buttonPaymentDelete);
            this.tabPagePaymentIn.Controls.Add(this.buttonPaymentSaveChanges);
            this.tabPagePaymentIn.Controls.Add(this.buttonPaymentSaveNew);
            this.tabPagePaymentIn.Controls.Add(this.groupBoxPaymentInfo);
            this.groupBoxPaymentInfo.Controls.Add(this.checkBoxPaymentFinalised);
            this.groupBoxPaymentInfo.Controls.Add(this.labelPaymentDate);
            this.groupBoxPaymentInfo.Controls.Add(this.textBoxPaymentOcr);
            this.groupBoxPaymentInfo.Controls.Add(this.labelPaymentOcr);
            this.groupBoxPaymentInfo.Controls.Add(this.textBoxPaymentAmount);
            this.groupBoxPaymentInfo.Controls.Add(this.labelPaymentBillNumber);
            this.groupBoxPaymentInfo.Controls.Add(this.textBoxPaymentBillNumber);
            this.groupBoxPaymentInfo.Controls.Add(this.buttonPaymentSuggest);
            this.groupBoxPaymentInfo.Controls.Add(this.dateTimePickerPaymentDate);
            this.groupBoxPaymentInfo.Controls.Add(this.labelPaymentAmount);
            this.groupBoxPaymentInfo.Controls.Add(this.labelPaymentReference);
            this.groupBoxPaymentInfo.Controls.Add(this.textBoxPaymentReference);
            this.groupBoxPaymentSerach.Controls.Add(this.dateTimePickerPaymentDateFrom);
            this.groupBoxPaymentSerach.Controls.Add(this.dateTimePickerPaymentDateTo);
            this.groupBoxPaymentInfo.Controls.Add(this.labelPaymentToAccount);
            this.groupBoxPaymentInfo.Controls.Add(this.textBoxPaymentToAccount);
            this.groupBoxPaymentInfo.Controls.Add(this.textBoxPaymentFromAccount);
            this.groupBoxPaymentInfo.Controls.Add(this.labelPaymentFromAccount);
            this.Controls.Add(this.buttonPaymentVerify);
            this.splitContainer10.Panel2.Controls.Add(this.groupBoxPaymentSerach);
            this.groupBoxPaymentInfo.Controls.Add(this.labelPaymentCurrency);
            this.groupBoxPaymentInfo.Controls.Add(this.comboBoxPaymentCurrency);
            this.groupBoxPaymentInfo.Controls.Add(this.checkBoxPaymentAccounted);
            this.tabPagePaymentIn.Controls.Add(this.buttonPaymentComment);
            this.tabPagePaymentIn.Controls.Add(this.splitContainer10);
            this.splitContainer10.Panel1.Controls.Add(this.labelPaymentBillSearchResults);
            this.tabPagePaymentIn.Controls.Add(this.buttonPaymentNote);
            this.groupBoxPaymentInfo.Controls.Add(this.textBoxPaymentOcr2);
            this.groupBoxPaymentInfo.Controls.Add(this.labelPaymentOcr2);
            this.groupBoxPaymentSerach.Controls.Add(this.buttonPaymentAdvancedSearch);
            this.groupBoxPaymentInfo.Controls.Add(this.checkBoxPaymentDoNotAccount);
            this.tabPagePaymentIn.Name = "tabPagePaymentIn";
            this.tabPagePaymentIn.TabIndex = 0;
            this.tabPagePaymentIn.Text = "Payment In";
            this.tabPagePaymentIn.UseVisualStyleBackColor = true;
            // 
            // tabPagePaymentImport
            // 
            this.tabPagePaymentImport.Controls.Add(this.buttonPaymentOcr);
            this.tabPagePaymentImport.Controls.Add(this.labelPaymentDropFilesHere);
            this.tabPagePaymentImport.Controls.Add(this.listViewImport);
            this.tabPagePaymentImport.Controls.Add(this.groupBoxImportSearch);
            this.groupBoxImportSearch.Controls.Add(this.dateTimePickerImportTo);
            this.groupBoxImportSearch.Controls.Add(this.dateTimePickerImportFrom);
            this.groupBoxPaymentInfo.Controls.Add(this.checkBoxPaymentImported);
            this.tabPagePaymentImport.Name = "tabPagePaymentImport";
            this.tabPagePaymentImport.TabIndex = 1;
            this.tabPagePaymentImport.Text = "Payment Import";
            this.tabPagePaymentImport.UseVisualStyleBackColor = true;
            // 
            // buttonPaymentOcr
            // 
            this.buttonPaymentOcr.Name = "buttonPaymentOcr";
            this.buttonPaymentOcr.Size = new System.Drawing.Size(85, 23);
            this.buttonPaymentOcr.TabIndex = 0;
            this.buttonPaymentOcr.Text = "Import OCR";
            this.buttonPaymentOcr.Click += new System.EventHandler(this.buttonPaymentOcr_Click);
            this.buttonPaymentOcr.Click += new System.EventHandler(this.buttonPaymentOcr_Click_1);
            // 
            // buttonMainTicketSaveChanges
            // 
            this.buttonMainTicketSaveChanges.Location = new System.Drawing.Point(1133, 41);
            this.buttonMainTicketSaveChanges.Name = "buttonMainTicketSaveChanges";
            this.buttonMainTicketSaveChanges.Size = new System.Drawing.Size(89, 23);
            this.buttonMainTicketSaveChanges.TabIndex = 14;
            this.buttonMainTicketSaveChanges.Text = "Save Changes";
            this.buttonMainTicketSaveChanges.Click += new System.EventHandler(this.buttonMainTicketSaveChanges_Click);
            this.buttonMainTicketSaveChanges.EnabledChanged += new System.EventHandler(this.buttonMainTicketSaveChanges_EnabledChanged);
            // 
            // listViewImport
            // 
            this.listViewImport.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5,
            new System.Windows.Forms.ColumnHeader { Text = "Import Date" },
            new System.Windows.Forms.ColumnHeader { Text = "Import Payments" }});
            this.listViewImport.Location = new System.Drawing.Point(6, 49);
            this.listViewImport.Name = "listViewImport";
            this.listViewImport.TabIndex = 1;
            this.listViewImport.View = System.Windows.Forms.View.Details;
            this.listViewImport.FullRowSelect = true;
            this.listViewImport.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewImport_DragDrop);
            this.listViewImport.DragEnter += new System.Windows.Forms.DragEventHandler(this.listViewImport_DragEnter);
            this.listViewImport.ItemActivate += new System.EventHandler(this.listViewImport_ItemActivate);
            this.listViewImport.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewImport_ColumnClick);
            this.listViewImport.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewImport_MouseDown);
            // 
            // groupBoxImportSearch
            // 
            this.groupBoxImportSearch.Controls.Add(this.buttonImportSearch);
            this.groupBoxImportSearch.Controls.Add(this.labelImportSearchDate);
            this.groupBoxImportSearch.Controls.Add(this.checkBoxImportSearchDate);
            this.groupBoxImportSearch.Location = new System.Drawing.Point(6, 3);
            this.groupBoxImportSearch.Name = "groupBoxImportSearch";
            this.groupBoxImportSearch.Size = new System.Drawing.Size(827, 43);
            this.groupBoxImportSearch.TabIndex = 2;
            this.groupBoxImportSearch.Text = "Search";
            // 
            // buttonImportSearch
            // 
            this.buttonImportSearch.Name = "buttonImportSearch";
            this.buttonImportSearch.Size = new System.Drawing.Size(88, 23);
            this.buttonImportSearch.TabIndex = 0;
            this.buttonImportSearch.Text = "Search";
            this.buttonImportSearch.Click += new System.EventHandler(this.buttonImportSearch_Click);
            // 
            // dateTimePickerImportTo
            // 
            this.dateTimePickerImportTo.Location = new System.Drawing.Point(264, 16);
            this.dateTimePickerImportTo.Name = "dateTimePickerImportTo";
            this.dateTimePickerImportTo.Size = new System.Drawing.Size(180, 20);
            this.dateTimePickerImportTo.TabIndex = 3;
            // 
            // labelImportSearchDate
            // 
            this.labelImportSearchDate.Location = new System.Drawing.Point(250, 19);
            this.labelImportSearchDate.Name = "labelImportSearchDate";
            this.labelImportSearchDate.Size = new System.Drawing.Size(100, 13);
            this.labelImportSearchDate.TabIndex = 1;
            this.labelImportSearchDate.Text = "-";
            this.labelImportSearchDate.AutoSize = true;
            // 
            // dateTimePickerImportFrom
            // 
            this.dateTimePickerImportFrom.Location = new System.Drawing.Point(66, 16);
            this.dateTimePickerImportFrom.Name = "dateTimePickerImportFrom";
            this.dateTimePickerImportFrom.Size = new System.Drawing.Size(180, 20);
            this.dateTimePickerImportFrom.TabIndex = 4;
            this.dateTimePickerImportFrom.ValueChanged += new System.EventHandler(this.dateTimePickerImportFrom_ValueChanged);
            // 
            // checkBoxImportSearchDate
            // 
            this.checkBoxImportSearchDate.Location = new System.Drawing.Point(6, 18);
            this.checkBoxImportSearchDate.Name = "checkBoxImportSearchDate";
            this.checkBoxImportSearchDate.Size = new System.Drawing.Size(100, 17);
            this.checkBoxImportSearchDate.TabIndex = 2;
            this.checkBoxImportSearchDate.Text = "Date";
            this.checkBoxImportSearchDate.AutoSize = true;
            // 
            // checkBoxBillLast
            // 
            this.checkBoxBillLast.Name = "checkBoxBillLast";
            this.checkBoxBillLast.Location = new System.Drawing.Point(595, 157);
            this.checkBoxBillLast.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillLast.TabIndex = 41;
            this.checkBoxBillLast.Text = "Last";
            this.checkBoxBillLast.AutoSize = true;
            this.checkBoxBillLast.CheckedChanged += new System.EventHandler(this.checkBoxBillLast_CheckedChanged);
            this.checkBoxBillLast.EnabledChanged += new System.EventHandler(this.checkBoxBillLast_EnabledChanged);
            // 
            // comboBoxCustomerBillFee
            // 
            this.comboBoxCustomerBillFee.Location = new System.Drawing.Point(886, 88);
            this.comboBoxCustomerBillFee.Name = "comboBoxCustomerBillFee";
            this.comboBoxCustomerBillFee.Size = new System.Drawing.Size(176, 21);
            this.comboBoxCustomerBillFee.TabIndex = 17;
            this.comboBoxCustomerBillFee.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCustomerBillFee_SelectionChangeCommitted);
            // 
            // checkBoxCustomerBillFee
            // 
            this.checkBoxCustomerBillFee.Location = new System.Drawing.Point(725, 90);
            this.checkBoxCustomerBillFee.Name = "checkBoxCustomerBillFee";
            this.checkBoxCustomerBillFee.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCustomerBillFee.TabIndex = 18;
            this.checkBoxCustomerBillFee.Text = "Customer Bill Fee";
            this.checkBoxCustomerBillFee.AutoSize = true;
            this.checkBoxCustomerBillFee.CheckedChanged += new System.EventHandler(this.checkBoxCustomerBillFee_CheckedChanged);
            // 
            // checkBoxTemplateFeeBill
            // 
            this.checkBoxTemplateFeeBill.Location = new System.Drawing.Point(110, 137);
            this.checkBoxTemplateFeeBill.Name = "checkBoxTemplateFeeBill";
            this.checkBoxTemplateFeeBill.Size = new System.Drawing.Size(100, 17);
            this.checkBoxTemplateFeeBill.TabIndex = 15;
            this.checkBoxTemplateFeeBill.Text = "Bill";
            this.checkBoxTemplateFeeBill.AutoSize = true;
            this.checkBoxTemplateFeeBill.CheckedChanged += new System.EventHandler(this.checkBoxTemplateFeeBill_CheckedChanged);
            // 
            // checkBoxOrderFeeBill
            // 
            this.checkBoxOrderFeeBill.Location = new System.Drawing.Point(435, 15);
            this.checkBoxOrderFeeBill.Name = "checkBoxOrderFeeBill";
            this.checkBoxOrderFeeBill.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderFeeBill.TabIndex = 20;
            this.checkBoxOrderFeeBill.Text = "Bill";
            this.checkBoxOrderFeeBill.AutoSize = true;
            this.checkBoxOrderFeeBill.CheckedChanged += new System.EventHandler(this.checkBoxOrderFeeBill_CheckedChanged);
            // 
            // columnHeaderTemplateAgreement4
            // 
            this.columnHeaderTemplateAgreement4.Name = "columnHeaderTemplateAgreement4";
            this.columnHeaderTemplateAgreement4.Text = "Template Agreement Bill Intervall";
            // 
            // textBoxTemplateFeeVat
            // 
            this.textBoxTemplateFeeVat.Location = new System.Drawing.Point(176, 110);
            this.textBoxTemplateFeeVat.Name = "textBoxTemplateFeeVat";
            this.textBoxTemplateFeeVat.Size = new System.Drawing.Size(40, 20);
            this.textBoxTemplateFeeVat.TabIndex = 16;
            this.textBoxTemplateFeeVat.Leave += new System.EventHandler(this.textBoxTemplateFeeVat_Leave);
            this.textBoxTemplateFeeVat.TextChanged += new System.EventHandler(this.textBoxTemplateFeeVat_TextChanged);
            // 
            // labelTemplateFeeVatPercent
            // 
            this.labelTemplateFeeVatPercent.Location = new System.Drawing.Point(220, 113);
            this.labelTemplateFeeVatPercent.Name = "labelTemplateFeeVatPercent";
            this.labelTemplateFeeVatPercent.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateFeeVatPercent.TabIndex = 17;
            this.labelTemplateFeeVatPercent.Text = "%";
            this.labelTemplateFeeVatPercent.AutoSize = true;
            // 
            // comboBoxTemplateFeeVat
            // 
            this.comboBoxTemplateFeeVat.Location = new System.Drawing.Point(110, 110);
            this.comboBoxTemplateFeeVat.Name = "comboBoxTemplateFeeVat";
            this.comboBoxTemplateFeeVat.Size = new System.Drawing.Size(60, 21);
            this.comboBoxTemplateFeeVat.TabIndex = 18;
            this.comboBoxTemplateFeeVat.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTemplateFeeVat_SelectionChangeCommitted);
            // 
            // labelTemplateFeeVat
            // 
            this.labelTemplateFeeVat.Location = new System.Drawing.Point(6, 113);
            this.labelTemplateFeeVat.Name = "labelTemplateFeeVat";
            this.labelTemplateFeeVat.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateFeeVat.TabIndex = 19;
            this.labelTemplateFeeVat.Text = "Vat";
            this.labelTemplateFeeVat.AutoSize = true;
            // 
            // textBoxOrderFeeVat
            // 
            this.textBoxOrderFeeVat.Location = new System.Drawing.Point(532, 57);
            this.textBoxOrderFeeVat.Name = "textBoxOrderFeeVat";
            this.textBoxOrderFeeVat.Size = new System.Drawing.Size(58, 20);
            this.textBoxOrderFeeVat.TabIndex = 21;
            // 
            // labelOrderFeeVat
            // 
            this.labelOrderFeeVat.Location = new System.Drawing.Point(488, 60);
            this.labelOrderFeeVat.Name = "labelOrderFeeVat";
            this.labelOrderFeeVat.Size = new System.Drawing.Size(100, 13);
            this.labelOrderFeeVat.TabIndex = 22;
            this.labelOrderFeeVat.Text = "Vat";
            this.labelOrderFeeVat.AutoSize = true;
            // 
            // listViewBillRemindFee
            // 
            this.listViewBillRemindFee.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader88,
            this.columnHeader89,
            this.columnHeader90,
            this.columnHeader93,
            new System.Windows.Forms.ColumnHeader { Text = "Bill Remind Fee Description" },
            new System.Windows.Forms.ColumnHeader { Text = "Bill Remind Fee Price Excl" },
            new System.Windows.Forms.ColumnHeader { Text = "Bill Remind Fee Price Incl" }});
            this.listViewBillRemindFee.Location = new System.Drawing.Point(4, 18);
            this.listViewBillRemindFee.Name = "listViewBillRemindFee";
            this.listViewBillRemindFee.Size = new System.Drawing.Size(400, 150);
            this.listViewBillRemindFee.TabIndex = 0;
            this.listViewBillRemindFee.View = System.Windows.Forms.View.Details;
            this.listViewBillRemindFee.FullRowSelect = true;
            this.listViewBillRemindFee.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewBillRemindFee_ColumnClick);
            this.listViewBillRemindFee.ItemActivate += new System.EventHandler(this.listViewBillRemindFee_ItemActivate);
            // 
            // columnHeader88
            // 
            this.columnHeader88.Name = "columnHeader88";
            this.columnHeader88.Text = "Bill Remind Fee Number";
            // 
            // columnHeader89
            // 
            this.columnHeader89.Name = "columnHeader89";
            this.columnHeader89.Text = "Bill Remind Fee Post Number";
            // 
            // columnHeader90
            // 
            this.columnHeader90.Name = "columnHeader90";
            this.columnHeader90.Text = "Bill Remind Fee Template Number";
            // 
            // columnHeader93
            // 
            this.columnHeader93.Name = "columnHeader93";
            this.columnHeader93.Text = "Bill Remind Fee Template Name";
            // 
            // listViewBillRemindOther
            // 
            this.listViewBillRemindOther.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader91,
            this.columnHeader92,
            this.columnHeader94});
            this.listViewBillRemindOther.Location = new System.Drawing.Point(4, 18);
            this.listViewBillRemindOther.Name = "listViewBillRemindOther";
            this.listViewBillRemindOther.Size = new System.Drawing.Size(400, 150);
            this.listViewBillRemindOther.TabIndex = 1;
            this.listViewBillRemindOther.View = System.Windows.Forms.View.Details;
            this.listViewBillRemindOther.FullRowSelect = true;
            this.listViewBillRemindOther.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewBillRemindOther_ColumnClick);
            this.listViewBillRemindOther.ItemActivate += new System.EventHandler(this.listViewBillRemindOther_ItemActivate);
            // 
            // columnHeader91
            // 
            this.columnHeader91.Name = "columnHeader91";
            this.columnHeader91.Text = "Bill Remind Other Number";
            // 
            // columnHeader92
            // 
            this.columnHeader92.Name = "columnHeader92";
            this.columnHeader92.Text = "Bill Remind Other Date";
            // 
            // groupBoxBillRemind2
            // 
            this.groupBoxBillRemind2.Name = "groupBoxBillRemind2";
            this.groupBoxBillRemind2.Location = new System.Drawing.Point(358, 6);
            this.groupBoxBillRemind2.Size = new System.Drawing.Size(390, 157);
            this.groupBoxBillRemind2.TabIndex = 28;
            this.groupBoxBillRemind2.Text = "Reminder";
            // 
            // checkBoxBillRemindTerminated2
            // 
            this.checkBoxBillRemindTerminated2.Location = new System.Drawing.Point(262, 61);
            this.checkBoxBillRemindTerminated2.Name = "checkBoxBillRemindTerminated2";
            this.checkBoxBillRemindTerminated2.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillRemindTerminated2.TabIndex = 29;
            this.checkBoxBillRemindTerminated2.Text = "Terminated";
            this.checkBoxBillRemindTerminated2.AutoSize = true;
            this.checkBoxBillRemindTerminated2.CheckedChanged += new System.EventHandler(this.checkBoxBillRemindTerminated2_CheckedChanged);
            // 
            // checkBoxBillRemindPaid2
            // 
            this.checkBoxBillRemindPaid2.Location = new System.Drawing.Point(262, 38);
            this.checkBoxBillRemindPaid2.Name = "checkBoxBillRemindPaid2";
            this.checkBoxBillRemindPaid2.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillRemindPaid2.TabIndex = 30;
            this.checkBoxBillRemindPaid2.Text = "Paid";
            this.checkBoxBillRemindPaid2.AutoSize = true;
            this.checkBoxBillRemindPaid2.CheckedChanged += new System.EventHandler(this.checkBoxBillRemindPaid2_CheckedChanged);
            // 
            // textBoxBillLatestRemind
            // 
            this.textBoxBillLatestRemind.Name = "textBoxBillLatestRemind";
            this.textBoxBillLatestRemind.Location = new System.Drawing.Point(587, 79);
            this.textBoxBillLatestRemind.Size = new System.Drawing.Size(134, 20);
            this.textBoxBillLatestRemind.TabIndex = 42;
            // 
            // labelBillLatestRemind
            // 
            this.labelBillLatestRemind.Name = "labelBillLatestRemind";
            this.labelBillLatestRemind.Location = new System.Drawing.Point(485, 82);
            this.labelBillLatestRemind.Size = new System.Drawing.Size(100, 13);
            this.labelBillLatestRemind.TabIndex = 43;
            this.labelBillLatestRemind.Text = "Latest Remind";
            this.labelBillLatestRemind.AutoSize = true;
            // 
            // labelBillTotalPriceFinal
            // 
            this.labelBillTotalPriceFinal.Name = "labelBillTotalPriceFinal";
            this.labelBillTotalPriceFinal.Location = new System.Drawing.Point(269, 146);
            this.labelBillTotalPriceFinal.Size = new System.Drawing.Size(100, 13);
            this.labelBillTotalPriceFinal.TabIndex = 44;
            this.labelBillTotalPriceFinal.Text = "Total Price Final";
            this.labelBillTotalPriceFinal.AutoSize = true;
            // 
            // textBoxBillTotalPriceFinal
            // 
            this.textBoxBillTotalPriceFinal.Name = "textBoxBillTotalPriceFinal";
            this.textBoxBillTotalPriceFinal.Size = new System.Drawing.Size(45, 20);
            this.textBoxBillTotalPriceFinal.Location = new System.Drawing.Point(432, 145);
            this.textBoxBillTotalPriceFinal.TabIndex = 45;
            // 
            // textBoxBillTotalPriceFee
            // 
            this.textBoxBillTotalPriceFee.Name = "textBoxBillTotalPriceFee";
            this.textBoxBillTotalPriceFee.Size = new System.Drawing.Size(45, 20);
            this.textBoxBillTotalPriceFee.Location = new System.Drawing.Point(432, 123);
            this.textBoxBillTotalPriceFee.TabIndex = 46;
            // 
            // labelBillTotalPriceFee
            // 
            this.labelBillTotalPriceFee.Name = "labelBillTotalPriceFee";
            this.labelBillTotalPriceFee.Location = new System.Drawing.Point(269, 124);
            this.labelBillTotalPriceFee.Size = new System.Drawing.Size(100, 13);
            this.labelBillTotalPriceFee.TabIndex = 47;
            this.labelBillTotalPriceFee.Text = "Total Price Fee";
            this.labelBillTotalPriceFee.AutoSize = true;
            // 
            // textBoxBillRemindCount
            // 
            this.textBoxBillRemindCount.Location = new System.Drawing.Point(100, 61);
            this.textBoxBillRemindCount.Name = "textBoxBillRemindCount";
            this.textBoxBillRemindCount.Size = new System.Drawing.Size(60, 20);
            this.textBoxBillRemindCount.TabIndex = 31;
            this.textBoxBillRemindCount.TextChanged += new System.EventHandler(this.textBoxBillRemindCount_TextChanged);
            // 
            // labelBillRemindCount
            // 
            this.labelBillRemindCount.Location = new System.Drawing.Point(6, 64);
            this.labelBillRemindCount.Name = "labelBillRemindCount";
            this.labelBillRemindCount.Size = new System.Drawing.Size(100, 13);
            this.labelBillRemindCount.TabIndex = 32;
            this.labelBillRemindCount.Text = "Count";
            this.labelBillRemindCount.AutoSize = true;
            // 
            // dateTimePickerBillDueDate
            // 
            this.dateTimePickerBillDueDate.Name = "dateTimePickerBillDueDate";
            this.dateTimePickerBillDueDate.Location = new System.Drawing.Point(571, 54);
            this.dateTimePickerBillDueDate.Size = new System.Drawing.Size(165, 20);
            this.dateTimePickerBillDueDate.TabIndex = 48;
            this.dateTimePickerBillDueDate.EnabledChanged += new System.EventHandler(this.dateTimePickerBillDueDate_EnabledChanged);
            this.dateTimePickerBillDueDate.ValueChanged += new System.EventHandler(this.dateTimePickerBillDueDate_ValueChanged);
            // 
            // buttonOrderAgreementAdvancedSearch
            // 
            this.buttonOrderAgreementAdvancedSearch.Location = new System.Drawing.Point(988, 14);
            this.buttonOrderAgreementAdvancedSearch.Name = "buttonOrderAgreementAdvancedSearch";
            this.buttonOrderAgreementAdvancedSearch.Size = new System.Drawing.Size(108, 23);
            this.buttonOrderAgreementAdvancedSearch.TabIndex = 70;
            this.buttonOrderAgreementAdvancedSearch.Text = "Advanced Search";
            this.buttonOrderAgreementAdvancedSearch.Click += new System.EventHandler(this.buttonOrderAgreementAdvancedSearch_Click);
            // 
            // toolStripMenuItemDatabase
            // 
            this.toolStripMenuItemDatabase.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemPerformMaintenance,
            this.ToolStripMenuItemAdvanced,
            this.ToolStripMenuItemDatabaseEdit,
            this.ToolStripMenuItemDatabaseRowInfo});
            this.toolStripMenuItemDatabase.Name = "toolStripMenuItemDatabase";
            this.toolStripMenuItemDatabase.Text = "Database";
            // 
            // toolStripMenuItemAgreement
            // 
            this.toolStripMenuItemAgreement.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAgreementList});
            this.toolStripMenuItemAgreement.Name = "toolStripMenuItemAgreement";
            this.toolStripMenuItemAgreement.Text = "Agreement";
            // 
            // toolStripMenuItemAgreementList
            // 
            this.toolStripMenuItemAgreementList.Name = "toolStripMenuItemAgreementList";
            this.toolStripMenuItemAgreementList.Text = "Agreement List";
            this.toolStripMenuItemAgreementList.Click += new System.EventHandler(this.toolStripMenuItemAgreementList_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(266, 20);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "Button1";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // buttonBillDivide
            // 
            this.buttonBillDivide.Name = "buttonBillDivide";
            this.buttonBillDivide.Size = new System.Drawing.Size(88, 23);
            this.buttonBillDivide.TabIndex = 49;
            this.buttonBillDivide.Text = "Divide";
            this.buttonBillDivide.Click += new System.EventHandler(this.buttonBillDivide_Click);
            this.buttonBillDivide.EnabledChanged += new System.EventHandler(this.buttonBillDivide_EnabledChanged);
            // 
            // buttonBillComment
            // 
            this.buttonBillComment.Name = "buttonBillComment";
            this.buttonBillComment.Size = new System.Drawing.Size(88, 23);
            this.buttonBillComment.TabIndex = 50;
            this.buttonBillComment.Text = "Comment";
            this.buttonBillComment.Click += new System.EventHandler(this.buttonBillComment_Click);
            this.buttonBillComment.EnabledChanged += new System.EventHandler(this.buttonBillComment_EnabledChanged);
            // 
            // buttonBillRemindComment
            // 
            this.buttonBillRemindComment.Name = "buttonBillRemindComment";
            this.buttonBillRemindComment.Size = new System.Drawing.Size(88, 23);
            this.buttonBillRemindComment.TabIndex = 33;
            this.buttonBillRemindComment.Text = "Comment";
            this.buttonBillRemindComment.Click += new System.EventHandler(this.buttonBillremindComment_Click);
            this.buttonBillRemindComment.EnabledChanged += new System.EventHandler(this.buttonBillRemindComment_EnabledChanged);
            // 
            // buttonCreditBillComment
            // 
            this.buttonCreditBillComment.Name = "buttonCreditBillComment";
            this.buttonCreditBillComment.Size = new System.Drawing.Size(88, 23);
            this.buttonCreditBillComment.TabIndex = 24;
            this.buttonCreditBillComment.Text = "Comment";
            this.buttonCreditBillComment.Click += new System.EventHandler(this.buttonCreditBillComment_Click);
            this.buttonCreditBillComment.EnabledChanged += new System.EventHandler(this.buttonCreditBillComment_EnabledChanged);
            // 
            // buttonPaymentComment
            // 
            this.buttonPaymentComment.Name = "buttonPaymentComment";
            this.buttonPaymentComment.Size = new System.Drawing.Size(88, 23);
            this.buttonPaymentComment.TabIndex = 28;
            this.buttonPaymentComment.Text = "Comment";
            this.buttonPaymentComment.Click += new System.EventHandler(this.buttonPaymentComment_Click);
            this.buttonPaymentComment.EnabledChanged += new System.EventHandler(this.buttonPaymentComment_EnabledChanged);
            // 
            // comboBoxCustomerLateFee
            // 
            this.comboBoxCustomerLateFee.Location = new System.Drawing.Point(886, 112);
            this.comboBoxCustomerLateFee.Name = "comboBoxCustomerLateFee";
            this.comboBoxCustomerLateFee.Size = new System.Drawing.Size(176, 21);
            this.comboBoxCustomerLateFee.TabIndex = 14;
            this.comboBoxCustomerLateFee.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCustomerLateFee_SelectionChangeCommitted);
            // 
            // checkBoxCustomerLateFee
            // 
            this.checkBoxCustomerLateFee.Location = new System.Drawing.Point(725, 115);
            this.checkBoxCustomerLateFee.Name = "checkBoxCustomerLateFee";
            this.checkBoxCustomerLateFee.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCustomerLateFee.TabIndex = 15;
            this.checkBoxCustomerLateFee.Text = "Customer Late Fee";
            this.checkBoxCustomerLateFee.AutoSize = true;
            this.checkBoxCustomerLateFee.CheckedChanged += new System.EventHandler(this.checkBoxCustomerLateFee_CheckedChanged);
            // 
            // labelCustomerInterest
            // 
            this.labelCustomerInterest.Location = new System.Drawing.Point(380, 61);
            this.labelCustomerInterest.Name = "labelCustomerInterest";
            this.labelCustomerInterest.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerInterest.TabIndex = 16;
            this.labelCustomerInterest.Text = "Interest";
            this.labelCustomerInterest.AutoSize = true;
            // 
            // comboBoxCustomerInterest
            // 
            this.comboBoxCustomerInterest.Location = new System.Drawing.Point(495, 58);
            this.comboBoxCustomerInterest.Name = "comboBoxCustomerInterest";
            this.comboBoxCustomerInterest.Size = new System.Drawing.Size(121, 21);
            this.comboBoxCustomerInterest.TabIndex = 17;
            this.comboBoxCustomerInterest.Leave += new System.EventHandler(this.comboBoxCustomerInterest_Leave);
            this.comboBoxCustomerInterest.TextChanged += new System.EventHandler(this.comboBoxCustomerInterest_TextChanged);
            // 
            // checkBoxTemplateFeeInterest
            // 
            this.checkBoxTemplateFeeInterest.Location = new System.Drawing.Point(200, 137);
            this.checkBoxTemplateFeeInterest.Name = "checkBoxTemplateFeeInterest";
            this.checkBoxTemplateFeeInterest.Size = new System.Drawing.Size(100, 17);
            this.checkBoxTemplateFeeInterest.TabIndex = 20;
            this.checkBoxTemplateFeeInterest.Text = "Interest";
            this.checkBoxTemplateFeeInterest.AutoSize = true;
            this.checkBoxTemplateFeeInterest.CheckedChanged += new System.EventHandler(this.checkBoxTemplateFeeInterest_CheckedChanged);
            // 
            // checkBoxOrderFeeInterest
            // 
            this.checkBoxOrderFeeInterest.Location = new System.Drawing.Point(435, 36);
            this.checkBoxOrderFeeInterest.Name = "checkBoxOrderFeeInterest";
            this.checkBoxOrderFeeInterest.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderFeeInterest.TabIndex = 23;
            this.checkBoxOrderFeeInterest.Text = "Interest";
            this.checkBoxOrderFeeInterest.AutoSize = true;
            // 
            // textBoxBillInterest
            // 
            this.textBoxBillInterest.Name = "textBoxBillInterest";
            this.textBoxBillInterest.Location = new System.Drawing.Point(587, 102);
            this.textBoxBillInterest.Size = new System.Drawing.Size(134, 20);
            this.textBoxBillInterest.TabIndex = 51;
            // 
            // labelBillInterest
            // 
            this.labelBillInterest.Name = "labelBillInterest";
            this.labelBillInterest.Location = new System.Drawing.Point(485, 105);
            this.labelBillInterest.Size = new System.Drawing.Size(100, 13);
            this.labelBillInterest.TabIndex = 52;
            this.labelBillInterest.Text = "Interest";
            this.labelBillInterest.AutoSize = true;
            // 
            // buttonBillMerge
            // 
            this.buttonBillMerge.Name = "buttonBillMerge";
            this.buttonBillMerge.Size = new System.Drawing.Size(88, 23);
            this.buttonBillMerge.TabIndex = 53;
            this.buttonBillMerge.Text = "Merge";
            this.buttonBillMerge.Click += new System.EventHandler(this.buttonBillMerge_Click);
            this.buttonBillMerge.EnabledChanged += new System.EventHandler(this.buttonBillMerge_EnabledChanged);
            // 
            // ToolStripMenuItemCustomerTransaction
            // 
            this.ToolStripMenuItemCustomerTransaction.Name = "ToolStripMenuItemCustomerTransaction";
            this.ToolStripMenuItemCustomerTransaction.Text = "Customer Transaction";
            this.ToolStripMenuItemCustomerTransaction.Click += new System.EventHandler(this.ToolStripMenuItemCustomerTransaction_Click);
            // 
            // buttonOrderServiceSearchCustomer
            // 
            this.buttonOrderServiceSearchCustomer.Location = new System.Drawing.Point(406, 18);
            this.buttonOrderServiceSearchCustomer.Name = "buttonOrderServiceSearchCustomer";
            this.buttonOrderServiceSearchCustomer.Size = new System.Drawing.Size(66, 23);
            this.buttonOrderServiceSearchCustomer.TabIndex = 34;
            this.buttonOrderServiceSearchCustomer.Text = "Search";
            this.buttonOrderServiceSearchCustomer.Click += new System.EventHandler(this.buttonOrderServiceSearchCustomer_Click);
            this.buttonOrderServiceSearchCustomer.EnabledChanged += new System.EventHandler(this.buttonOrderServiceSearchCustomer_EnabledChanged);
            // 
            // buttonOrderAgreementSearchCustomer
            // 
            this.buttonOrderAgreementSearchCustomer.Location = new System.Drawing.Point(406, 18);
            this.buttonOrderAgreementSearchCustomer.Name = "buttonOrderAgreementSearchCustomer";
            this.buttonOrderAgreementSearchCustomer.Size = new System.Drawing.Size(66, 23);
            this.buttonOrderAgreementSearchCustomer.TabIndex = 4;
            this.buttonOrderAgreementSearchCustomer.Text = "Search";
            this.buttonOrderAgreementSearchCustomer.Click += new System.EventHandler(this.buttonOrderAgreementSearchCustomer_Click);
            this.buttonOrderAgreementSearchCustomer.EnabledChanged += new System.EventHandler(this.buttonOrderAgreementSearchCustomer_EnabledChanged);
            // 
            // buttonOrderFeeSearchCustomer
            // 
            this.buttonOrderFeeSearchCustomer.Location = new System.Drawing.Point(406, 20);
            this.buttonOrderFeeSearchCustomer.Name = "buttonOrderFeeSearchCustomer";
            this.buttonOrderFeeSearchCustomer.Size = new System.Drawing.Size(66, 23);
            this.buttonOrderFeeSearchCustomer.TabIndex = 4;
            this.buttonOrderFeeSearchCustomer.Text = "Search";
            this.buttonOrderFeeSearchCustomer.Click += new System.EventHandler(this.buttonOrderFeeSearchCustomer_Click);
            this.buttonOrderFeeSearchCustomer.EnabledChanged += new System.EventHandler(this.buttonOrderFeeSearchCustomer_EnabledChanged);
            // 
            // buttonTicketSearchCustomer
            // 
            this.buttonTicketSearchCustomer.Location = new System.Drawing.Point(354, 23);
            this.buttonTicketSearchCustomer.Name = "buttonTicketSearchCustomer";
            this.buttonTicketSearchCustomer.Size = new System.Drawing.Size(75, 23);
            this.buttonTicketSearchCustomer.TabIndex = 18;
            this.buttonTicketSearchCustomer.Text = "Find...";
            this.buttonTicketSearchCustomer.Click += new System.EventHandler(this.buttonTicketSearchCustomer_Click);
            // 
            // buttonCustomerSearchCustomer
            // 
            this.buttonCustomerSearchCustomer.Location = new System.Drawing.Point(275, 5);
            this.buttonCustomerSearchCustomer.Name = "buttonCustomerSearchCustomer";
            this.buttonCustomerSearchCustomer.Size = new System.Drawing.Size(85, 23);
            this.buttonCustomerSearchCustomer.TabIndex = 18;
            this.buttonCustomerSearchCustomer.Text = "Find...";
            this.buttonCustomerSearchCustomer.Click += new System.EventHandler(this.buttonCustomerSearchCustomer_Click);
            // 
            // dateTimePickerOrderAgreementBillStartDate
            // 
            this.dateTimePickerOrderAgreementBillStartDate.Location = new System.Drawing.Point(875, 17);
            this.dateTimePickerOrderAgreementBillStartDate.Name = "dateTimePickerOrderAgreementBillStartDate";
            this.dateTimePickerOrderAgreementBillStartDate.Size = new System.Drawing.Size(210, 20);
            this.dateTimePickerOrderAgreementBillStartDate.TabIndex = 6;
            this.dateTimePickerOrderAgreementBillStartDate.EnabledChanged += new System.EventHandler(this.dateTimePickerOrderAgreementBillStartDate_EnabledChanged);
            this.dateTimePickerOrderAgreementBillStartDate.ValueChanged += new System.EventHandler(this.dateTimePickerOrderAgreementBillStartDate_ValueChanged);
            // 
            // labelOrderAgreementBillStartDate
            // 
            this.labelOrderAgreementBillStartDate.Location = new System.Drawing.Point(792, 20);
            this.labelOrderAgreementBillStartDate.Name = "labelOrderAgreementBillStartDate";
            this.labelOrderAgreementBillStartDate.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementBillStartDate.TabIndex = 7;
            this.labelOrderAgreementBillStartDate.Text = "Bill Start Date";
            this.labelOrderAgreementBillStartDate.AutoSize = true;
            // 
            // toolStripMenuItemServer
            // 
            this.toolStripMenuItemServer.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemServerSelect,
            this.ToolStripMenuItemServerOpen});
            this.toolStripMenuItemServer.Name = "toolStripMenuItemServer";
            this.toolStripMenuItemServer.Text = "Server";
            this.toolStripMenuItemServer.Click += new System.EventHandler(this.toolStripMenuItemServer_Click);
            // 
            // columnHeader94
            // 
            this.columnHeader94.Name = "columnHeader94";
            this.columnHeader94.Text = "Bill Remind Other Due Date";
            // 
            // buttonOrderAgreementBillDateChange
            // 
            this.buttonOrderAgreementBillDateChange.Location = new System.Drawing.Point(278, 15);
            this.buttonOrderAgreementBillDateChange.Name = "buttonOrderAgreementBillDateChange";
            this.buttonOrderAgreementBillDateChange.Size = new System.Drawing.Size(75, 23);
            this.buttonOrderAgreementBillDateChange.TabIndex = 8;
            this.buttonOrderAgreementBillDateChange.Text = "Change";
            this.buttonOrderAgreementBillDateChange.Click += new System.EventHandler(this.buttonOrderAgreementBillDateChange_Click);
            this.buttonOrderAgreementBillDateChange.EnabledChanged += new System.EventHandler(this.buttonOrderAgreementBillDateChange_EnabledChanged);
            // 
            // buttonOrderAgreementDateChange
            // 
            this.buttonOrderAgreementDateChange.Location = new System.Drawing.Point(275, 17);
            this.buttonOrderAgreementDateChange.Name = "buttonOrderAgreementDateChange";
            this.buttonOrderAgreementDateChange.Size = new System.Drawing.Size(75, 23);
            this.buttonOrderAgreementDateChange.TabIndex = 71;
            this.buttonOrderAgreementDateChange.Text = "Change";
            this.buttonOrderAgreementDateChange.Click += new System.EventHandler(this.buttonOrderAgreementDateChange_Click);
            this.buttonOrderAgreementDateChange.EnabledChanged += new System.EventHandler(this.buttonOrderAgreementDateChange_EnabledChanged);
            // 
            // buttonChangePost
            // 
            this.buttonChangePost.Name = "buttonChangePost";
            this.buttonChangePost.Size = new System.Drawing.Size(88, 23);
            this.buttonChangePost.TabIndex = 3;
            this.buttonChangePost.Text = "Change Post";
            this.buttonChangePost.Click += new System.EventHandler(this.buttonChangePost_Click);
            this.buttonChangePost.EnabledChanged += new System.EventHandler(this.buttonChangePost_EnabledChanged);
            // 
            // columnHeader52
            // 
            this.columnHeader52.Name = "columnHeader52";
            this.columnHeader52.Text = "Column Header52";
            // 
            // toolStripMenuItemHelp
            // 
            this.toolStripMenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAbout,
            this.toolStripSeparator20,
            this.toolStripMenuItemManual,
            this.toolStripMenuItemErrorReport,
            this.toolStripSeparator33,
            this.toolStripMenuItemUpdate,
            this.toolStripSeparator34});
            this.toolStripMenuItemHelp.Name = "toolStripMenuItemHelp";
            this.toolStripMenuItemHelp.Text = "Help";
            // 
            // toolStripMenuItemAbout
            // 
            this.toolStripMenuItemAbout.Name = "toolStripMenuItemAbout";
            this.toolStripMenuItemAbout.Text = "About";
            this.toolStripMenuItemAbout.Click += new System.EventHandler(this.toolStripMenuItemAbout_Click);
            // 
            // buttonOrderServiceTemplateSearch
            // 
            this.buttonOrderServiceTemplateSearch.Location = new System.Drawing.Point(351, 17);
            this.buttonOrderServiceTemplateSearch.Name = "buttonOrderServiceTemplateSearch";
            this.buttonOrderServiceTemplateSearch.Size = new System.Drawing.Size(75, 23);
            this.buttonOrderServiceTemplateSearch.TabIndex = 35;
            this.buttonOrderServiceTemplateSearch.Text = "Search";
            this.buttonOrderServiceTemplateSearch.Click += new System.EventHandler(this.buttonOrderServiceTemplateSearch_Click);
            this.buttonOrderServiceTemplateSearch.EnabledChanged += new System.EventHandler(this.buttonOrderServiceTemplateSearch_EnabledChanged);
            // 
            // buttonOrderAgreementSearchTemplate
            // 
            this.buttonOrderAgreementSearchTemplate.Location = new System.Drawing.Point(334, 42);
            this.buttonOrderAgreementSearchTemplate.Name = "buttonOrderAgreementSearchTemplate";
            this.buttonOrderAgreementSearchTemplate.Size = new System.Drawing.Size(75, 23);
            this.buttonOrderAgreementSearchTemplate.TabIndex = 5;
            this.buttonOrderAgreementSearchTemplate.Text = "Search";
            this.buttonOrderAgreementSearchTemplate.Click += new System.EventHandler(this.button2_Click);
            this.buttonOrderAgreementSearchTemplate.EnabledChanged += new System.EventHandler(this.buttonOrderAgreementSearchTemplate_EnabledChanged);
            // 
            // buttonOrderFeeSearchTemplate
            // 
            this.buttonOrderFeeSearchTemplate.Location = new System.Drawing.Point(347, 17);
            this.buttonOrderFeeSearchTemplate.Name = "buttonOrderFeeSearchTemplate";
            this.buttonOrderFeeSearchTemplate.Size = new System.Drawing.Size(75, 23);
            this.buttonOrderFeeSearchTemplate.TabIndex = 5;
            this.buttonOrderFeeSearchTemplate.Text = "Search";
            this.buttonOrderFeeSearchTemplate.Click += new System.EventHandler(this.button3_Click);
            this.buttonOrderFeeSearchTemplate.EnabledChanged += new System.EventHandler(this.buttonOrderFeeSearchTemplate_EnabledChanged);
            // 
            // buttonTemplateServiceSearch
            // 
            this.buttonTemplateServiceSearch.Location = new System.Drawing.Point(216, 5);
            this.buttonTemplateServiceSearch.Name = "buttonTemplateServiceSearch";
            this.buttonTemplateServiceSearch.Size = new System.Drawing.Size(75, 23);
            this.buttonTemplateServiceSearch.TabIndex = 5;
            this.buttonTemplateServiceSearch.Text = "Search";
            this.buttonTemplateServiceSearch.Click += new System.EventHandler(this.buttonTemplateServiceSearch_Click);
            // 
            // buttonTemplateAgreementSearch
            // 
            this.buttonTemplateAgreementSearch.Location = new System.Drawing.Point(216, 5);
            this.buttonTemplateAgreementSearch.Name = "buttonTemplateAgreementSearch";
            this.buttonTemplateAgreementSearch.Size = new System.Drawing.Size(75, 23);
            this.buttonTemplateAgreementSearch.TabIndex = 23;
            this.buttonTemplateAgreementSearch.Text = "Search";
            this.buttonTemplateAgreementSearch.Click += new System.EventHandler(this.buttonTemplateAgreementSearch_Click);
            // 
            // buttonTemplateFeeSearch
            // 
            this.buttonTemplateFeeSearch.Location = new System.Drawing.Point(216, 5);
            this.buttonTemplateFeeSearch.Name = "buttonTemplateFeeSearch";
            this.buttonTemplateFeeSearch.Size = new System.Drawing.Size(75, 23);
            this.buttonTemplateFeeSearch.TabIndex = 21;
            this.buttonTemplateFeeSearch.Text = "Search";
            this.buttonTemplateFeeSearch.Click += new System.EventHandler(this.buttonTemplateFeeSearch_Click);
            // 
            // ToolStripMenuItemOcr
            // 
            this.ToolStripMenuItemOcr.Name = "ToolStripMenuItemOcr";
            this.ToolStripMenuItemOcr.Text = "Ocr";
            this.ToolStripMenuItemOcr.Click += new System.EventHandler(this.ToolStripMenuItemOcr_Click);
            // 
            // contextMenuStripListView
            // 
            this.contextMenuStripListView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemClear,
            this.ToolStripMenuItemListViewExport,
            this.ToolStripMenuItemShow,
            this.ToolStripMenuItemSum,
            this.StripMenuItemOrder,
            this.toolStripComboBoxShowToolTipListView});
            this.contextMenuStripListView.Name = "contextMenuStripListView";
            this.contextMenuStripListView.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripListView_Opening);
            // 
            // ToolStripMenuItemClear
            // 
            this.ToolStripMenuItemClear.Name = "ToolStripMenuItemClear";
            this.ToolStripMenuItemClear.Text = "Clear";
            this.ToolStripMenuItemClear.Click += new System.EventHandler(this.rensaToolStripMenuItem_Click);
            // 
            // ToolStripMenuItemListViewExport
            // 
            this.ToolStripMenuItemListViewExport.Name = "ToolStripMenuItemListViewExport";
            this.ToolStripMenuItemListViewExport.Click += new System.EventHandler(this.exporteraToolStripMenuItem_Click);
            this.ToolStripMenuItemListViewExport.Text = "List View Export";
            this.ToolStripMenuItemListViewExport.EnabledChanged += new System.EventHandler(this.ToolStripMenuItemListViewExport_EnabledChanged);
            // 
            // saveFileDialog
            // 
            // 
            // buttonCustomerBillCreate
            // 
            this.buttonCustomerBillCreate.Location = new System.Drawing.Point(1034, 6);
            this.buttonCustomerBillCreate.Name = "buttonCustomerBillCreate";
            this.buttonCustomerBillCreate.Size = new System.Drawing.Size(89, 23);
            this.buttonCustomerBillCreate.TabIndex = 19;
            this.buttonCustomerBillCreate.Text = "New Bill";
            this.buttonCustomerBillCreate.Click += new System.EventHandler(this.buttonCustomerBillCreate_Click);
            this.buttonCustomerBillCreate.EnabledChanged += new System.EventHandler(this.buttonCustomerBillCreate_EnabledChanged);
            // 
            // buttonCustomerWeb
            // 
            this.buttonCustomerWeb.Location = new System.Drawing.Point(765, 139);
            this.buttonCustomerWeb.Name = "buttonCustomerWeb";
            this.buttonCustomerWeb.Size = new System.Drawing.Size(75, 23);
            this.buttonCustomerWeb.TabIndex = 20;
            this.buttonCustomerWeb.Text = "Web";
            this.buttonCustomerWeb.Click += new System.EventHandler(this.buttonCustomerWeb_Click);
            // 
            // ToolStripMenuItemServerSelect
            // 
            this.ToolStripMenuItemServerSelect.Name = "ToolStripMenuItemServerSelect";
            this.ToolStripMenuItemServerSelect.Text = "Server Select";
            this.ToolStripMenuItemServerSelect.EnabledChanged += new System.EventHandler(this.ToolStripMenuItemServerSelect_EnabledChanged);
            // 
            // ToolStripMenuItemServerOpen
            // 
            this.ToolStripMenuItemServerOpen.Name = "ToolStripMenuItemServerOpen";
            this.ToolStripMenuItemServerOpen.Text = "Server Open";
            this.ToolStripMenuItemServerOpen.Click += new System.EventHandler(this.toolStripMenuItemUserSettings_Click);
            // 
            // ToolStripMenuItemCampaign
            // 
            this.ToolStripMenuItemCampaign.Name = "ToolStripMenuItemCampaign";
            this.ToolStripMenuItemCampaign.Text = "Campaign";
            this.ToolStripMenuItemCampaign.Click += new System.EventHandler(this.ToolStripMenuItemCampaign_Click);
            // 
            // ToolStripMenuItemSupplier
            // 
            this.ToolStripMenuItemSupplier.Name = "ToolStripMenuItemSupplier";
            this.ToolStripMenuItemSupplier.Text = "Supplier";
            this.ToolStripMenuItemSupplier.Click += new System.EventHandler(this.ToolStripMenuItemSupplier_Click);
            // 
            // ToolStripMenuItemAdvanced
            // 
            this.ToolStripMenuItemAdvanced.Name = "ToolStripMenuItemAdvanced";
            this.ToolStripMenuItemAdvanced.Text = "Advanced";
            // 
            // ToolStripMenuItemDatabaseEdit
            // 
            this.ToolStripMenuItemDatabaseEdit.Name = "ToolStripMenuItemDatabaseEdit";
            this.ToolStripMenuItemDatabaseEdit.Text = "Database Edit";
            this.ToolStripMenuItemDatabaseEdit.Click += new System.EventHandler(this.ToolStripMenuItemDatabaseEdit_Click);
            this.ToolStripMenuItemDatabaseRowInfo.Name = "ToolStripMenuItemDatabaseRowInfo";
            this.ToolStripMenuItemDatabaseRowInfo.Text = "Database Row Info";
            this.ToolStripMenuItemDatabaseRowInfo.Click += new System.EventHandler(this.ToolStripMenuItemDatabaseRowInfo_Click);
            // 
            // ToolStripMenuItemList
            // 
            this.ToolStripMenuItemList.Name = "ToolStripMenuItemList";
            this.ToolStripMenuItemList.Text = "List";
            this.ToolStripMenuItemList.EnabledChanged += new System.EventHandler(this.ToolStripMenuItemList_EnabledChanged);
            this.ToolStripMenuItemList.Click += new System.EventHandler(this.ToolStripMenuItemList_Click);
            // 
            // buttonOrderFeeBill
            // 
            this.buttonOrderFeeBill.Location = new System.Drawing.Point(580, 17);
            this.buttonOrderFeeBill.Name = "buttonOrderFeeBill";
            this.buttonOrderFeeBill.Size = new System.Drawing.Size(75, 23);
            this.buttonOrderFeeBill.TabIndex = 24;
            this.buttonOrderFeeBill.Text = "Bill";
            this.buttonOrderFeeBill.Click += new System.EventHandler(this.buttonOrderFeeBill_Click);
            this.buttonOrderFeeBill.EnabledChanged += new System.EventHandler(this.buttonOrderFeeBill_EnabledChanged);
            // 
            // ToolStripMenuItemCustomerGroup
            // 
            this.ToolStripMenuItemCustomerGroup.Name = "ToolStripMenuItemCustomerGroup";
            this.ToolStripMenuItemCustomerGroup.Text = "Customer Group";
            this.ToolStripMenuItemCustomerGroup.Click += new System.EventHandler(this.ToolStripMenuItemCustomerGroup_Click);
            // 
            // tabPageCustomerGroup
            // 
            this.tabPageCustomerGroup.Controls.Add(this.groupBoxCustomerGroupsOther);
            this.tabPageCustomerGroup.Controls.Add(this.groupBoxCustomerGroups);
            this.tabPageCustomerGroup.Controls.Add(this.buttonCustomerGroupAdd);
            this.tabPageCustomerGroup.Name = "tabPageCustomerGroup";
            this.tabPageCustomerGroup.TabIndex = 1;
            this.tabPageCustomerGroup.Text = "Customer Group";
            this.tabPageCustomerGroup.UseVisualStyleBackColor = true;
            // 
            // groupBoxCustomerGroupsOther
            // 
            this.groupBoxCustomerGroupsOther.Controls.Add(this.textBoxCustomerGroups);
            this.groupBoxCustomerGroupsOther.Location = new System.Drawing.Point(576, 3);
            this.groupBoxCustomerGroupsOther.Name = "groupBoxCustomerGroupsOther";
            this.groupBoxCustomerGroupsOther.Size = new System.Drawing.Size(514, 406);
            this.groupBoxCustomerGroupsOther.TabIndex = 0;
            this.groupBoxCustomerGroupsOther.Text = "Customer Groups Other";
            // 
            // textBoxCustomerGroups
            // 
            this.textBoxCustomerGroups.Location = new System.Drawing.Point(6, 19);
            this.textBoxCustomerGroups.Name = "textBoxCustomerGroups";
            this.textBoxCustomerGroups.Multiline = true;
            this.textBoxCustomerGroups.Size = new System.Drawing.Size(502, 381);
            this.textBoxCustomerGroups.TabIndex = 0;
            // 
            // groupBoxCustomerGroups
            // 
            this.groupBoxCustomerGroups.Controls.Add(this.listViewCustomerGroups);
            this.groupBoxCustomerGroups.Location = new System.Drawing.Point(6, 3);
            this.groupBoxCustomerGroups.Name = "groupBoxCustomerGroups";
            this.groupBoxCustomerGroups.Size = new System.Drawing.Size(567, 406);
            this.groupBoxCustomerGroups.TabIndex = 1;
            this.groupBoxCustomerGroups.Text = "Customer Groups";
            // 
            // listViewCustomerGroups
            // 
            this.listViewCustomerGroups.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader97});
            this.listViewCustomerGroups.Location = new System.Drawing.Point(6, 19);
            this.listViewCustomerGroups.Name = "listViewCustomerGroups";
            this.listViewCustomerGroups.Size = new System.Drawing.Size(555, 381);
            this.listViewCustomerGroups.TabIndex = 1;
            this.listViewCustomerGroups.View = System.Windows.Forms.View.Details;
            this.listViewCustomerGroups.FullRowSelect = true;
            // 
            // buttonCustomerGroupAdd
            // 
            this.buttonCustomerGroupAdd.Location = new System.Drawing.Point(1101, 7);
            this.buttonCustomerGroupAdd.Name = "buttonCustomerGroupAdd";
            this.buttonCustomerGroupAdd.Size = new System.Drawing.Size(89, 23);
            this.buttonCustomerGroupAdd.TabIndex = 2;
            this.buttonCustomerGroupAdd.Text = "Add Group";
            this.buttonCustomerGroupAdd.Click += new System.EventHandler(this.buttonCustomerGroupAdd_Click);
            // 
            // columnHeader97
            // 
            this.columnHeader97.Name = "columnHeader97";
            this.columnHeader97.Text = "Customer Groups Name";
            // 
            // splitContainer3
            // 
            this.splitContainer3.Panel1.Controls.Add(this.listViewAgreementPost);
            this.splitContainer3.Panel2.Controls.Add(this.listViewBill);
            this.splitContainer3.Location = new System.Drawing.Point(6, 238);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer3.Size = new System.Drawing.Size(926, 295);
            this.splitContainer3.SplitterDistance = 100;
            this.splitContainer3.TabIndex = 4;
            this.splitContainer3.Panel1.Resize += new System.EventHandler(this.splitContainer3_Panel1_Resize);
            // 
            // splitContainer4
            // 
            this.splitContainer4.Panel1.Controls.Add(this.splitContainer5);
            this.splitContainer4.Panel2.Controls.Add(this.listViewBillRemind);
            this.splitContainer4.Location = new System.Drawing.Point(6, 170);
            this.splitContainer4.Name = "splitContainer4";
            this.splitContainer4.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer4.Size = new System.Drawing.Size(926, 363);
            this.splitContainer4.SplitterDistance = 150;
            this.splitContainer4.TabIndex = 34;
            // 
            // splitContainer5
            // 
            this.splitContainer5.Panel1.Controls.Add(this.listViewBillRemindOther);
            this.splitContainer5.Panel2.Controls.Add(this.listViewBillRemindFee);
            this.splitContainer5.Location = new System.Drawing.Point(6, 20);
            this.splitContainer5.Name = "splitContainer5";
            this.splitContainer5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer5.Size = new System.Drawing.Size(926, 150);
            this.splitContainer5.SplitterDistance = 400;
            this.splitContainer5.TabIndex = 1;
            this.splitContainer5.Panel2.SizeChanged += new System.EventHandler(this.splitContainer5_Panel2_SizeChanged);
            // 
            // labelBillRemindOther
            // 
            this.labelBillRemindOther.Location = new System.Drawing.Point(4, 3);
            this.labelBillRemindOther.Name = "labelBillRemindOther";
            this.labelBillRemindOther.Size = new System.Drawing.Size(100, 13);
            this.labelBillRemindOther.TabIndex = 35;
            this.labelBillRemindOther.Text = "Other";
            this.labelBillRemindOther.AutoSize = true;
            // 
            // labelBillRemindFee
            // 
            this.labelBillRemindFee.Location = new System.Drawing.Point(4, 3);
            this.labelBillRemindFee.Name = "labelBillRemindFee";
            this.labelBillRemindFee.Size = new System.Drawing.Size(100, 13);
            this.labelBillRemindFee.TabIndex = 36;
            this.labelBillRemindFee.Text = "Fee";
            this.labelBillRemindFee.AutoSize = true;
            // 
            // splitContainer6
            // 
            this.splitContainer6.Panel1.Controls.Add(this.listViewCreditBillPosts);
            this.splitContainer6.Panel2.Controls.Add(this.listViewCreditBill);
            this.splitContainer6.Location = new System.Drawing.Point(6, 172);
            this.splitContainer6.Name = "splitContainer6";
            this.splitContainer6.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer6.Size = new System.Drawing.Size(926, 361);
            this.splitContainer6.SplitterDistance = 120;
            this.splitContainer6.TabIndex = 2;
            this.splitContainer6.Panel1.SizeChanged += new System.EventHandler(this.splitContainer6_Panel1_SizeChanged);
            // 
            // splitContainer7
            // 
            this.splitContainer7.Panel1.Controls.Add(this.textBoxOrderFeeOther);
            this.splitContainer7.Panel1.Controls.Add(this.labelOrderFeeOther);
            this.splitContainer7.Panel2.Controls.Add(this.listViewOrderFee);
            this.splitContainer7.Panel2.Controls.Add(this.groupBoxOrderFeeSearch);
            this.splitContainer7.Location = new System.Drawing.Point(6, 226);
            this.splitContainer7.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer7.Name = "splitContainer7";
            this.splitContainer7.Size = new System.Drawing.Size(1203, 602);
            this.splitContainer7.SplitterDistance = 60;
            this.splitContainer7.TabIndex = 9;
            this.splitContainer7.Panel1.SizeChanged += new System.EventHandler(this.splitContainer7_Panel1_SizeChanged);
            // 
            // splitContainer9
            // 
            this.splitContainer9.Panel1.Controls.Add(this.textBoxOrderServiceOther);
            this.splitContainer9.Panel1.Controls.Add(this.labelOrderServiceOther);
            this.splitContainer9.Panel2.Controls.Add(this.listViewOrderService);
            this.splitContainer9.Panel2.Controls.Add(this.groupBoxTemplateServiceSearch);
            this.splitContainer9.Location = new System.Drawing.Point(6, 268);
            this.splitContainer9.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer9.Name = "splitContainer9";
            this.splitContainer9.Size = new System.Drawing.Size(1203, 560);
            this.splitContainer9.SplitterDistance = 60;
            this.splitContainer9.TabIndex = 6;
            this.splitContainer9.Panel1.SizeChanged += new System.EventHandler(this.splitContainer9_Panel1_SizeChanged);
            // 
            // splitContainer8
            // 
            this.splitContainer8.Panel1.Controls.Add(this.textBoxOrderAgreementOther);
            this.splitContainer8.Panel1.Controls.Add(this.labelOrderAgreementOther);
            this.splitContainer8.Panel2.Controls.Add(this.listViewOrderAgreement);
            this.splitContainer8.Panel2.Controls.Add(this.groupBoxOrderAgreementSearch);
            this.splitContainer8.Location = new System.Drawing.Point(6, 360);
            this.splitContainer8.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer8.Name = "splitContainer8";
            this.splitContainer8.Size = new System.Drawing.Size(1203, 468);
            this.splitContainer8.SplitterDistance = 60;
            this.splitContainer8.TabIndex = 11;
            this.splitContainer8.Panel1.SizeChanged += new System.EventHandler(this.splitContainer8_Panel1_SizeChanged);
            // 
            // tabPageDocument
            // 
            this.tabPageDocument.Controls.Add(this.tabControlDocument);
            this.tabPageDocument.Name = "tabPageDocument";
            this.tabPageDocument.TabIndex = 4;
            this.tabPageDocument.Text = "Document";
            this.tabPageDocument.UseVisualStyleBackColor = true;
            // 
            // labelCustomerCampaign
            // 
            this.labelCustomerCampaign.Location = new System.Drawing.Point(380, 35);
            this.labelCustomerCampaign.Name = "labelCustomerCampaign";
            this.labelCustomerCampaign.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerCampaign.TabIndex = 21;
            this.labelCustomerCampaign.Text = "Campaign";
            this.labelCustomerCampaign.AutoSize = true;
            // 
            // comboBoxCustomerCampaign
            // 
            this.comboBoxCustomerCampaign.Location = new System.Drawing.Point(495, 32);
            this.comboBoxCustomerCampaign.Name = "comboBoxCustomerCampaign";
            this.comboBoxCustomerCampaign.Size = new System.Drawing.Size(265, 21);
            this.comboBoxCustomerCampaign.TabIndex = 22;
            this.comboBoxCustomerCampaign.TextChanged += new System.EventHandler(this.comboBoxCustomerCampaign_TextChanged);
            // 
            // tabPageCustomerOther
            // 
            this.tabPageCustomerOther.Controls.Add(this.textBoxCustomerOther);
            this.tabPageCustomerOther.Name = "tabPageCustomerOther";
            this.tabPageCustomerOther.TabIndex = 2;
            this.tabPageCustomerOther.Text = "Customer Other";
            this.tabPageCustomerOther.UseVisualStyleBackColor = true;
            // 
            // checkBoxCustomerIgnore
            // 
            this.checkBoxCustomerIgnore.Location = new System.Drawing.Point(166, 191);
            this.checkBoxCustomerIgnore.Name = "checkBoxCustomerIgnore";
            this.checkBoxCustomerIgnore.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCustomerIgnore.TabIndex = 23;
            this.checkBoxCustomerIgnore.Text = "Customer Ignore";
            this.checkBoxCustomerIgnore.AutoSize = true;
            this.checkBoxCustomerIgnore.CheckedChanged += new System.EventHandler(this.checkBoxCustomerIgnore_CheckedChanged);
            this.checkBoxCustomerIgnore.CheckedChanged += new System.EventHandler(this.checkBoxCustomerIgnore_CheckedChanged_1);
            // 
            // ToolStripMenuItemShow
            // 
            this.ToolStripMenuItemShow.Name = "ToolStripMenuItemShow";
            this.ToolStripMenuItemShow.Text = "Show";
            this.ToolStripMenuItemShow.Click += new System.EventHandler(this.ToolStripMenuItemShow_Click);
            // 
            // splitContainer10
            // 
            this.splitContainer10.Panel1.Controls.Add(this.listViewPaymentBill);
            this.splitContainer10.Panel2.Controls.Add(this.listViewPayment);
            this.splitContainer10.Location = new System.Drawing.Point(6, 150);
            this.splitContainer10.Name = "splitContainer10";
            this.splitContainer10.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer10.Size = new System.Drawing.Size(926, 383);
            this.splitContainer10.SplitterDistance = 120;
            this.splitContainer10.TabIndex = 29;
            this.splitContainer10.Panel1.SizeChanged += new System.EventHandler(this.splitContainer10_Panel1_SizeChanged);
            // 
            // labelPaymentBillSearchResults
            // 
            this.labelPaymentBillSearchResults.Location = new System.Drawing.Point(4, 3);
            this.labelPaymentBillSearchResults.Name = "labelPaymentBillSearchResults";
            this.labelPaymentBillSearchResults.Size = new System.Drawing.Size(100, 13);
            this.labelPaymentBillSearchResults.TabIndex = 30;
            this.labelPaymentBillSearchResults.Text = "Bill Search Results";
            this.labelPaymentBillSearchResults.AutoSize = true;
            // 
            // tabControlDocument
            // 
            this.tabControlDocument.Controls.Add(this.tabPageCancelConfirm);
            this.tabControlDocument.Controls.Add(this.tabPageCustomerDocument);
            this.tabControlDocument.Controls.Add(this.tabPageAgreementDocument);
            this.tabControlDocument.Location = new System.Drawing.Point(6, 20);
            this.tabControlDocument.Name = "tabControlDocument";
            this.tabControlDocument.TabIndex = 0;
            // 
            // tabPageCancelConfirm
            // 
            this.tabPageCancelConfirm.Controls.Add(this.groupBoxCancelConfirm);
            this.tabPageCancelConfirm.Controls.Add(this.groupBoxCancelConfirmCustomer);
            this.tabPageCancelConfirm.Controls.Add(this.splitContainer11);
            this.tabPageCancelConfirm.Controls.Add(this.buttonCancelConfirmSaveNew);
            this.tabPageCancelConfirm.Controls.Add(this.buttonCancelConfirmSaveChanges);
            this.tabPageCancelConfirm.Controls.Add(this.buttonCancelConfirmDelete);
            this.tabPageCancelConfirm.Controls.Add(this.buttonCancelConfirmClear);
            this.tabPageCancelConfirm.Controls.Add(this.buttonCancelConfirmComment);
            this.tabPageCancelConfirm.Controls.Add(this.buttonCancelConfirmAgreement);
            this.tabPageCancelConfirm.Controls.Add(this.buttonCancelConfirmNote);
            this.tabPageCancelConfirm.Controls.Add(this.buttonCancelConfirmTemplate);
            this.tabPageCancelConfirm.Name = "tabPageCancelConfirm";
            this.tabPageCancelConfirm.TabIndex = 0;
            this.tabPageCancelConfirm.Text = "Cancel Confirm";
            this.tabPageCancelConfirm.UseVisualStyleBackColor = true;
            // 
            // tabPageCustomerDocument
            // 
            this.tabPageCustomerDocument.Controls.Add(this.splitContainer12);
            this.tabPageCustomerDocument.Controls.Add(this.groupBoxDocumentCustomer);
            this.tabPageCustomerDocument.Controls.Add(this.groupBoxDocument);
            this.tabPageCustomerDocument.Controls.Add(this.buttonCustomerTemplate);
            this.tabPageCustomerDocument.Controls.Add(this.buttonDocumentSaveNew);
            this.tabPageCustomerDocument.Controls.Add(this.buttonDocumentSaveChanges);
            this.tabPageCustomerDocument.Controls.Add(this.buttonDocumentDelete);
            this.tabPageCustomerDocument.Controls.Add(this.buttonDocumentClear);
            this.tabPageCustomerDocument.Controls.Add(this.buttonDocumentComment);
            this.tabPageCustomerDocument.Controls.Add(this.buttonDocumentNote);
            this.tabPageCustomerDocument.Name = "tabPageCustomerDocument";
            this.tabPageCustomerDocument.TabIndex = 1;
            this.tabPageCustomerDocument.Text = "Customer Document";
            this.tabPageCustomerDocument.UseVisualStyleBackColor = true;
            // 
            // groupBoxCancelConfirm
            // 
            this.groupBoxCancelConfirm.Controls.Add(this.labelCancelConfirmNumber);
            this.groupBoxCancelConfirm.Controls.Add(this.textBoxCancelConfirmNumber);
            this.groupBoxCancelConfirm.Controls.Add(this.labelCancelConfirmDate);
            this.groupBoxCancelConfirm.Controls.Add(this.dateTimePickerCancelConfirm);
            this.groupBoxCancelConfirm.Controls.Add(this.labelCancelConfirmOurReference);
            this.groupBoxCancelConfirm.Controls.Add(this.comboBoxCancelConfirmOurReference);
            this.groupBoxCancelConfirm.Controls.Add(this.labelCancelConfirmCurrency);
            this.groupBoxCancelConfirm.Controls.Add(this.comboBoxCancelConfirmCurrency);
            this.groupBoxCancelConfirm.Controls.Add(this.labelCancelConfirmTitle);
            this.groupBoxCancelConfirm.Controls.Add(this.textBoxCancelConfirmTitle);
            this.groupBoxCancelConfirm.Controls.Add(this.checkBoxCancelConfirm);
            this.groupBoxCancelConfirm.Controls.Add(this.checkBoxCancelConfirmTerminated);
            this.groupBoxCancelConfirm.Location = new System.Drawing.Point(352, 6);
            this.groupBoxCancelConfirm.Name = "groupBoxCancelConfirm";
            this.groupBoxCancelConfirm.Size = new System.Drawing.Size(400, 126);
            this.groupBoxCancelConfirm.TabIndex = 0;
            this.groupBoxCancelConfirm.Text = "Cancel Confirmation";
            // 
            // groupBoxCancelConfirmCustomer
            // 
            this.groupBoxCancelConfirmCustomer.Controls.Add(this.labelCancelConfirmCustomerNumber);
            this.groupBoxCancelConfirmCustomer.Controls.Add(this.comboBoxCancelConfirmCustomerNumber);
            this.groupBoxCancelConfirmCustomer.Controls.Add(this.buttonCancelConfirmSearchCustomer);
            this.groupBoxCancelConfirmCustomer.Controls.Add(this.labelCancelConfirmOrganisationNumber);
            this.groupBoxCancelConfirmCustomer.Controls.Add(this.comboBoxCancelConfirmOrganisationNumber);
            this.groupBoxCancelConfirmCustomer.Controls.Add(this.labelCancelConfirmCustomerName);
            this.groupBoxCancelConfirmCustomer.Controls.Add(this.comboBoxCancelConfirmCustomerName);
            this.groupBoxCancelConfirmCustomer.Controls.Add(this.label1);
            this.groupBoxCancelConfirmCustomer.Controls.Add(this.comboBoxCancelConfirmYourReference);
            this.groupBoxCancelConfirmCustomer.Location = new System.Drawing.Point(6, 6);
            this.groupBoxCancelConfirmCustomer.Name = "groupBoxCancelConfirmCustomer";
            this.groupBoxCancelConfirmCustomer.Size = new System.Drawing.Size(340, 126);
            this.groupBoxCancelConfirmCustomer.TabIndex = 1;
            this.groupBoxCancelConfirmCustomer.Text = "Customer";
            // 
            // buttonCancelConfirmSearchCustomer
            // 
            this.buttonCancelConfirmSearchCustomer.Location = new System.Drawing.Point(268, 21);
            this.buttonCancelConfirmSearchCustomer.Name = "buttonCancelConfirmSearchCustomer";
            this.buttonCancelConfirmSearchCustomer.Size = new System.Drawing.Size(66, 23);
            this.buttonCancelConfirmSearchCustomer.TabIndex = 0;
            this.buttonCancelConfirmSearchCustomer.Text = "Search";
            this.buttonCancelConfirmSearchCustomer.Click += new System.EventHandler(this.buttonCancelConfirmSearchCustomer_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 103);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Your Reference";
            this.label1.AutoSize = true;
            // 
            // comboBoxCancelConfirmYourReference
            // 
            this.comboBoxCancelConfirmYourReference.Location = new System.Drawing.Point(120, 100);
            this.comboBoxCancelConfirmYourReference.Name = "comboBoxCancelConfirmYourReference";
            this.comboBoxCancelConfirmYourReference.Size = new System.Drawing.Size(214, 21);
            this.comboBoxCancelConfirmYourReference.TabIndex = 0;
            this.comboBoxCancelConfirmYourReference.TextChanged += new System.EventHandler(this.comboBoxCancelConfirmYourReference_TextChanged);
            // 
            // labelCancelConfirmCustomerNumber
            // 
            this.labelCancelConfirmCustomerNumber.Location = new System.Drawing.Point(6, 25);
            this.labelCancelConfirmCustomerNumber.Name = "labelCancelConfirmCustomerNumber";
            this.labelCancelConfirmCustomerNumber.Size = new System.Drawing.Size(100, 13);
            this.labelCancelConfirmCustomerNumber.TabIndex = 0;
            this.labelCancelConfirmCustomerNumber.Text = "Customer Number";
            this.labelCancelConfirmCustomerNumber.AutoSize = true;
            // 
            // labelCancelConfirmCustomerName
            // 
            this.labelCancelConfirmCustomerName.Location = new System.Drawing.Point(6, 77);
            this.labelCancelConfirmCustomerName.Name = "labelCancelConfirmCustomerName";
            this.labelCancelConfirmCustomerName.Size = new System.Drawing.Size(100, 13);
            this.labelCancelConfirmCustomerName.TabIndex = 1;
            this.labelCancelConfirmCustomerName.Text = "Customer Name";
            this.labelCancelConfirmCustomerName.AutoSize = true;
            // 
            // comboBoxCancelConfirmCustomerNumber
            // 
            this.comboBoxCancelConfirmCustomerNumber.Location = new System.Drawing.Point(120, 22);
            this.comboBoxCancelConfirmCustomerNumber.Name = "comboBoxCancelConfirmCustomerNumber";
            this.comboBoxCancelConfirmCustomerNumber.Size = new System.Drawing.Size(142, 21);
            this.comboBoxCancelConfirmCustomerNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCancelConfirmCustomer_SelectionChangeCommitted);
            this.comboBoxCancelConfirmCustomerNumber.TabIndex = 2;
            this.comboBoxCancelConfirmCustomerNumber.TextChanged += new System.EventHandler(this.comboBoxCancelConfirmCustomerNumber_TextChanged);
            this.comboBoxCancelConfirmCustomerNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // labelCancelConfirmOrganisationNumber
            // 
            this.labelCancelConfirmOrganisationNumber.Location = new System.Drawing.Point(6, 51);
            this.labelCancelConfirmOrganisationNumber.Name = "labelCancelConfirmOrganisationNumber";
            this.labelCancelConfirmOrganisationNumber.Size = new System.Drawing.Size(100, 13);
            this.labelCancelConfirmOrganisationNumber.TabIndex = 1;
            this.labelCancelConfirmOrganisationNumber.Text = "Org. Number";
            this.labelCancelConfirmOrganisationNumber.AutoSize = true;
            // 
            // comboBoxCancelConfirmOrganisationNumber
            // 
            this.comboBoxCancelConfirmOrganisationNumber.Location = new System.Drawing.Point(120, 48);
            this.comboBoxCancelConfirmOrganisationNumber.Name = "comboBoxCancelConfirmOrganisationNumber";
            this.comboBoxCancelConfirmOrganisationNumber.Size = new System.Drawing.Size(142, 21);
            this.comboBoxCancelConfirmOrganisationNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCancelConfirmCustomer_SelectionChangeCommitted);
            this.comboBoxCancelConfirmOrganisationNumber.TabIndex = 2;
            this.comboBoxCancelConfirmOrganisationNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // comboBoxCancelConfirmCustomerName
            // 
            this.comboBoxCancelConfirmCustomerName.Location = new System.Drawing.Point(120, 74);
            this.comboBoxCancelConfirmCustomerName.Name = "comboBoxCancelConfirmCustomerName";
            this.comboBoxCancelConfirmCustomerName.Size = new System.Drawing.Size(214, 21);
            this.comboBoxCancelConfirmCustomerName.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCancelConfirmCustomer_SelectionChangeCommitted);
            this.comboBoxCancelConfirmCustomerName.TabIndex = 3;
            this.comboBoxCancelConfirmCustomerName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // buttonCancelConfirmClear
            // 
            this.buttonCancelConfirmClear.Location = new System.Drawing.Point(848, 93);
            this.buttonCancelConfirmClear.Name = "buttonCancelConfirmClear";
            this.buttonCancelConfirmClear.Size = new System.Drawing.Size(89, 23);
            this.buttonCancelConfirmClear.TabIndex = 3;
            this.buttonCancelConfirmClear.Text = "Clear";
            this.buttonCancelConfirmClear.Click += new System.EventHandler(this.buttonCancelConfirmClear_Click);
            // 
            // buttonCancelConfirmDelete
            // 
            this.buttonCancelConfirmDelete.Location = new System.Drawing.Point(848, 64);
            this.buttonCancelConfirmDelete.Name = "buttonCancelConfirmDelete";
            this.buttonCancelConfirmDelete.Size = new System.Drawing.Size(89, 23);
            this.buttonCancelConfirmDelete.TabIndex = 4;
            this.buttonCancelConfirmDelete.Text = "Delete";
            this.buttonCancelConfirmDelete.Click += new System.EventHandler(this.buttonCancelConfirmDelete_Click);
            this.buttonCancelConfirmDelete.EnabledChanged += new System.EventHandler(this.buttonCancelConfirmDelete_EnabledChanged);
            // 
            // buttonCancelConfirmSaveChanges
            // 
            this.buttonCancelConfirmSaveChanges.Location = new System.Drawing.Point(848, 35);
            this.buttonCancelConfirmSaveChanges.Name = "buttonCancelConfirmSaveChanges";
            this.buttonCancelConfirmSaveChanges.Size = new System.Drawing.Size(89, 23);
            this.buttonCancelConfirmSaveChanges.TabIndex = 5;
            this.buttonCancelConfirmSaveChanges.Text = "Save Changes";
            this.buttonCancelConfirmSaveChanges.Click += new System.EventHandler(this.buttonCancelConfirmSaveChanges_Click);
            this.buttonCancelConfirmSaveChanges.EnabledChanged += new System.EventHandler(this.buttonCancelConfirmSaveChanges_EnabledChanged);
            // 
            // buttonCancelConfirmSaveNew
            // 
            this.buttonCancelConfirmSaveNew.Location = new System.Drawing.Point(848, 6);
            this.buttonCancelConfirmSaveNew.Name = "buttonCancelConfirmSaveNew";
            this.buttonCancelConfirmSaveNew.Size = new System.Drawing.Size(89, 23);
            this.buttonCancelConfirmSaveNew.TabIndex = 6;
            this.buttonCancelConfirmSaveNew.Text = "Save New";
            this.buttonCancelConfirmSaveNew.Click += new System.EventHandler(this.buttonCancelConfirmSaveNew_Click);
            this.buttonCancelConfirmSaveNew.EnabledChanged += new System.EventHandler(this.buttonCancelConfirmSaveNew_EnabledChanged);
            // 
            // splitContainer11
            // 
            this.splitContainer11.Panel1.Controls.Add(this.splitContainer13);
            this.splitContainer11.Panel2.Controls.Add(this.groupBoxCancelConfirmSearch);
            this.splitContainer11.Panel2.Controls.Add(this.listViewCancelConfirm);
            this.splitContainer11.Location = new System.Drawing.Point(6, 138);
            this.splitContainer11.Name = "splitContainer11";
            this.splitContainer11.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer11.Size = new System.Drawing.Size(926, 395);
            this.splitContainer11.SplitterDistance = 150;
            this.splitContainer11.TabIndex = 2;
            // 
            // listViewCancelConfirmAgreement
            // 
            this.listViewCancelConfirmAgreement.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader98,
            this.columnHeader100,
            this.columnHeader101,
            this.columnHeader99,
            this.columnHeader102});
            this.listViewCancelConfirmAgreement.Location = new System.Drawing.Point(4, 18);
            this.listViewCancelConfirmAgreement.Name = "listViewCancelConfirmAgreement";
            this.listViewCancelConfirmAgreement.Size = new System.Drawing.Size(454, 128);
            this.listViewCancelConfirmAgreement.TabIndex = 0;
            this.listViewCancelConfirmAgreement.View = System.Windows.Forms.View.Details;
            this.listViewCancelConfirmAgreement.FullRowSelect = true;
            this.listViewCancelConfirmAgreement.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewCancelConfirmAgreement_ColumnClick);
            this.listViewCancelConfirmAgreement.ItemActivate += new System.EventHandler(this.listViewCancelConfirmAgreement_ItemActivate);
            this.listViewCancelConfirmAgreement.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewCancelConfirmAgreement_KeyDown);
            // 
            // columnHeader98
            // 
            this.columnHeader98.Name = "columnHeader98";
            this.columnHeader98.Text = "Cancel Confirm Agreement Order Number";
            // 
            // columnHeader100
            // 
            this.columnHeader100.Name = "columnHeader100";
            this.columnHeader100.Text = "Cancel Confirm Agreement Number";
            // 
            // columnHeader101
            // 
            this.columnHeader101.Name = "columnHeader101";
            this.columnHeader101.Text = "Cancel Confirm Agreement Name";
            // 
            // columnHeader99
            // 
            this.columnHeader99.Name = "columnHeader99";
            this.columnHeader99.Text = "Cancel Confirm Agreement Date";
            // 
            // columnHeader102
            // 
            this.columnHeader102.Name = "columnHeader102";
            this.columnHeader102.Text = "Cancel Confirm Agreement Description";
            // 
            // labelCancelConfirmAgreement
            // 
            this.labelCancelConfirmAgreement.Location = new System.Drawing.Point(3, 2);
            this.labelCancelConfirmAgreement.Name = "labelCancelConfirmAgreement";
            this.labelCancelConfirmAgreement.Size = new System.Drawing.Size(100, 13);
            this.labelCancelConfirmAgreement.TabIndex = 7;
            this.labelCancelConfirmAgreement.Text = "Agreements";
            this.labelCancelConfirmAgreement.AutoSize = true;
            // 
            // buttonCancelConfirmComment
            // 
            this.buttonCancelConfirmComment.Location = new System.Drawing.Point(757, 6);
            this.buttonCancelConfirmComment.Name = "buttonCancelConfirmComment";
            this.buttonCancelConfirmComment.Size = new System.Drawing.Size(85, 23);
            this.buttonCancelConfirmComment.TabIndex = 8;
            this.buttonCancelConfirmComment.Text = "Comment";
            this.buttonCancelConfirmComment.Click += new System.EventHandler(this.buttonCancelConfirmComment_Click);
            this.buttonCancelConfirmComment.EnabledChanged += new System.EventHandler(this.buttonCancelConfirmComment_EnabledChanged);
            // 
            // buttonCancelConfirmAgreement
            // 
            this.buttonCancelConfirmAgreement.Location = new System.Drawing.Point(757, 35);
            this.buttonCancelConfirmAgreement.Name = "buttonCancelConfirmAgreement";
            this.buttonCancelConfirmAgreement.Size = new System.Drawing.Size(85, 23);
            this.buttonCancelConfirmAgreement.TabIndex = 9;
            this.buttonCancelConfirmAgreement.Text = "Agreement";
            this.buttonCancelConfirmAgreement.Click += new System.EventHandler(this.buttonCancelConfirmAgreement_Click);
            this.buttonCancelConfirmAgreement.EnabledChanged += new System.EventHandler(this.buttonCancelConfirmAgreement_EnabledChanged);
            // 
            // textBoxCancelConfirmDescription
            // 
            this.textBoxCancelConfirmDescription.Location = new System.Drawing.Point(4, 18);
            this.textBoxCancelConfirmDescription.Name = "textBoxCancelConfirmDescription";
            this.textBoxCancelConfirmDescription.Size = new System.Drawing.Size(452, 128);
            this.textBoxCancelConfirmDescription.Multiline = true;
            this.textBoxCancelConfirmDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxCancelConfirmDescription.TabIndex = 1;
            this.textBoxCancelConfirmDescription.TextChanged += new System.EventHandler(this.textBoxCancelConfirmDescription_TextChanged);
            // 
            // labelCancelConfirmDescription
            // 
            this.labelCancelConfirmDescription.Location = new System.Drawing.Point(3, 2);
            this.labelCancelConfirmDescription.Name = "labelCancelConfirmDescription";
            this.labelCancelConfirmDescription.Size = new System.Drawing.Size(100, 13);
            this.labelCancelConfirmDescription.TabIndex = 10;
            this.labelCancelConfirmDescription.Text = "Description";
            this.labelCancelConfirmDescription.AutoSize = true;
            // 
            // dateTimePickerCancelConfirm
            // 
            this.dateTimePickerCancelConfirm.Location = new System.Drawing.Point(254, 19);
            this.dateTimePickerCancelConfirm.Name = "dateTimePickerCancelConfirm";
            this.dateTimePickerCancelConfirm.ValueChanged += new System.EventHandler(this.dateTimePickerCancelConfirmDate_ValueChanged);
            this.dateTimePickerCancelConfirm.Size = new System.Drawing.Size(165, 20);
            this.dateTimePickerCancelConfirm.TabIndex = 11;
            // 
            // labelCancelConfirmDate
            // 
            this.labelCancelConfirmDate.Location = new System.Drawing.Point(196, 22);
            this.labelCancelConfirmDate.Name = "labelCancelConfirmDate";
            this.labelCancelConfirmDate.Size = new System.Drawing.Size(100, 13);
            this.labelCancelConfirmDate.TabIndex = 12;
            this.labelCancelConfirmDate.Text = "Date";
            this.labelCancelConfirmDate.AutoSize = true;
            // 
            // listViewCancelConfirm
            // 
            this.listViewCancelConfirm.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader103,
            this.columnHeader104,
            this.columnHeader105,
            this.columnHeader106,
            new System.Windows.Forms.ColumnHeader { Text = "Cancel Confirm Organisation Number" },
            new System.Windows.Forms.ColumnHeader { Text = "Cancel Confirm Title" }});
            this.listViewCancelConfirm.Location = new System.Drawing.Point(4, 49);
            this.listViewCancelConfirm.Name = "listViewCancelConfirm";
            this.listViewCancelConfirm.Size = new System.Drawing.Size(918, 184);
            this.listViewCancelConfirm.TabIndex = 0;
            this.listViewCancelConfirm.View = System.Windows.Forms.View.Details;
            this.listViewCancelConfirm.FullRowSelect = true;
            this.listViewCancelConfirm.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewCancelConfirm_ColumnClick);
            this.listViewCancelConfirm.ItemActivate += new System.EventHandler(this.listViewCancelConfirm_ItemActivate);
            this.listViewCancelConfirm.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewCancelConfirm_KeyDown);
            this.listViewCancelConfirm.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewCancelConfirm_MouseDown);
            // 
            // columnHeader103
            // 
            this.columnHeader103.Name = "columnHeader103";
            this.columnHeader103.Text = "Cancel Confirm Number";
            // 
            // columnHeader104
            // 
            this.columnHeader104.Name = "columnHeader104";
            this.columnHeader104.Text = "Cancel Confirm Date";
            // 
            // columnHeader105
            // 
            this.columnHeader105.Name = "columnHeader105";
            this.columnHeader105.Text = "Cancel Confirm Customer Number";
            // 
            // columnHeader106
            // 
            this.columnHeader106.Name = "columnHeader106";
            this.columnHeader106.Text = "Cancel Confirm Name";
            // 
            // groupBoxCancelConfirmSearch
            // 
            this.groupBoxCancelConfirmSearch.Controls.Add(this.checkBoxCancelConfirmSearchDate);
            this.groupBoxCancelConfirmSearch.Controls.Add(this.dateTimePickerCancelConfirmSearchDateFrom);
            this.groupBoxCancelConfirmSearch.Controls.Add(this.labelCancelConfirmSearchDate);
            this.groupBoxCancelConfirmSearch.Controls.Add(this.dateTimePickerCancelConfirmSearchDateTo);
            this.groupBoxCancelConfirmSearch.Controls.Add(this.buttonCancelConfirmAdvancedSearch);
            this.groupBoxCancelConfirmSearch.Controls.Add(this.buttonCancelConfirmSearch);
            this.groupBoxCancelConfirmSearch.Location = new System.Drawing.Point(4, 3);
            this.groupBoxCancelConfirmSearch.Name = "groupBoxCancelConfirmSearch";
            this.groupBoxCancelConfirmSearch.Size = new System.Drawing.Size(916, 43);
            this.groupBoxCancelConfirmSearch.TabIndex = 3;
            this.groupBoxCancelConfirmSearch.Text = "Search";
            // 
            // checkBoxCancelConfirmSearchDate
            // 
            this.checkBoxCancelConfirmSearchDate.Location = new System.Drawing.Point(8, 17);
            this.checkBoxCancelConfirmSearchDate.Name = "checkBoxCancelConfirmSearchDate";
            this.checkBoxCancelConfirmSearchDate.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCancelConfirmSearchDate.TabIndex = 2;
            this.checkBoxCancelConfirmSearchDate.Text = "Date";
            this.checkBoxCancelConfirmSearchDate.AutoSize = true;
            // 
            // dateTimePickerCancelConfirmSearchDateFrom
            // 
            this.dateTimePickerCancelConfirmSearchDateFrom.Location = new System.Drawing.Point(70, 14);
            this.dateTimePickerCancelConfirmSearchDateFrom.Name = "dateTimePickerCancelConfirmSearchDateFrom";
            this.dateTimePickerCancelConfirmSearchDateFrom.Size = new System.Drawing.Size(200, 20);
            this.dateTimePickerCancelConfirmSearchDateFrom.TabIndex = 3;
            this.dateTimePickerCancelConfirmSearchDateFrom.ValueChanged += new System.EventHandler(this.dateTimePickerCancelConfirmSearchDateFrom_ValueChanged);
            // 
            // buttonCancelConfirmSearch
            // 
            this.buttonCancelConfirmSearch.Location = new System.Drawing.Point(822, 14);
            this.buttonCancelConfirmSearch.Name = "buttonCancelConfirmSearch";
            this.buttonCancelConfirmSearch.Size = new System.Drawing.Size(75, 23);
            this.buttonCancelConfirmSearch.TabIndex = 4;
            this.buttonCancelConfirmSearch.Text = "Search";
            this.buttonCancelConfirmSearch.Click += new System.EventHandler(this.buttonCancelConfirmSearch_Click);
            // 
            // labelCancelConfirmSearchDate
            // 
            this.labelCancelConfirmSearchDate.Location = new System.Drawing.Point(276, 17);
            this.labelCancelConfirmSearchDate.Name = "labelCancelConfirmSearchDate";
            this.labelCancelConfirmSearchDate.Size = new System.Drawing.Size(100, 13);
            this.labelCancelConfirmSearchDate.TabIndex = 5;
            this.labelCancelConfirmSearchDate.Text = "-";
            this.labelCancelConfirmSearchDate.AutoSize = true;
            // 
            // dateTimePickerCancelConfirmSearchDateTo
            // 
            this.dateTimePickerCancelConfirmSearchDateTo.Location = new System.Drawing.Point(290, 14);
            this.dateTimePickerCancelConfirmSearchDateTo.Name = "dateTimePickerCancelConfirmSearchDateTo";
            this.dateTimePickerCancelConfirmSearchDateTo.Size = new System.Drawing.Size(200, 20);
            this.dateTimePickerCancelConfirmSearchDateTo.TabIndex = 6;
            // 
            // checkBoxCancelConfirm
            // 
            this.checkBoxCancelConfirm.Location = new System.Drawing.Point(89, 98);
            this.checkBoxCancelConfirm.Name = "checkBoxCancelConfirm";
            this.checkBoxCancelConfirm.CheckedChanged += new System.EventHandler(this.checkBoxCancelConfirmFinalised_CheckedChanged);
            this.checkBoxCancelConfirm.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCancelConfirm.TabIndex = 13;
            this.checkBoxCancelConfirm.Text = "Finalised";
            this.checkBoxCancelConfirm.AutoSize = true;
            // 
            // labelCancelConfirmOurReference
            // 
            this.labelCancelConfirmOurReference.Location = new System.Drawing.Point(6, 48);
            this.labelCancelConfirmOurReference.Name = "labelCancelConfirmOurReference";
            this.labelCancelConfirmOurReference.Size = new System.Drawing.Size(100, 13);
            this.labelCancelConfirmOurReference.TabIndex = 14;
            this.labelCancelConfirmOurReference.Text = "Our Reference";
            this.labelCancelConfirmOurReference.AutoSize = true;
            // 
            // comboBoxCancelConfirmOurReference
            // 
            this.comboBoxCancelConfirmOurReference.Location = new System.Drawing.Point(89, 45);
            this.comboBoxCancelConfirmOurReference.Name = "comboBoxCancelConfirmOurReference";
            this.comboBoxCancelConfirmOurReference.Size = new System.Drawing.Size(100, 21);
            this.comboBoxCancelConfirmOurReference.TabIndex = 15;
            this.comboBoxCancelConfirmOurReference.TextChanged += new System.EventHandler(this.comboBoxCancelConfirmOurReference_TextChanged);
            // 
            // checkBoxBillRemindAccounted
            // 
            this.checkBoxBillRemindAccounted.Location = new System.Drawing.Point(262, 84);
            this.checkBoxBillRemindAccounted.Name = "checkBoxBillRemindAccounted";
            this.checkBoxBillRemindAccounted.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillRemindAccounted.TabIndex = 37;
            this.checkBoxBillRemindAccounted.Text = "Accounted";
            this.checkBoxBillRemindAccounted.AutoSize = true;
            // 
            // labelBillOrganisationNumber
            // 
            this.labelBillOrganisationNumber.Location = new System.Drawing.Point(6, 82);
            this.labelBillOrganisationNumber.Name = "labelBillOrganisationNumber";
            this.labelBillOrganisationNumber.Size = new System.Drawing.Size(100, 13);
            this.labelBillOrganisationNumber.TabIndex = 54;
            this.labelBillOrganisationNumber.Text = "Org. Number";
            this.labelBillOrganisationNumber.AutoSize = true;
            // 
            // textBoxBillOrganisationNumber
            // 
            this.textBoxBillOrganisationNumber.Location = new System.Drawing.Point(110, 79);
            this.textBoxBillOrganisationNumber.Name = "textBoxBillOrganisationNumber";
            this.textBoxBillOrganisationNumber.Size = new System.Drawing.Size(156, 20);
            this.textBoxBillOrganisationNumber.TabIndex = 55;
            // 
            // labelBillRemindOrganisationNumber
            // 
            this.labelBillRemindOrganisationNumber.Location = new System.Drawing.Point(6, 106);
            this.labelBillRemindOrganisationNumber.Name = "labelBillRemindOrganisationNumber";
            this.labelBillRemindOrganisationNumber.Size = new System.Drawing.Size(100, 13);
            this.labelBillRemindOrganisationNumber.TabIndex = 38;
            this.labelBillRemindOrganisationNumber.Text = "Org. Number";
            this.labelBillRemindOrganisationNumber.AutoSize = true;
            // 
            // textBoxBillRemindOrganisationNumber
            // 
            this.textBoxBillRemindOrganisationNumber.Location = new System.Drawing.Point(107, 103);
            this.textBoxBillRemindOrganisationNumber.Name = "textBoxBillRemindOrganisationNumber";
            this.textBoxBillRemindOrganisationNumber.Size = new System.Drawing.Size(126, 20);
            this.textBoxBillRemindOrganisationNumber.TabIndex = 39;
            // 
            // labelCreditBillOrganisationNumber
            // 
            this.labelCreditBillOrganisationNumber.Location = new System.Drawing.Point(6, 84);
            this.labelCreditBillOrganisationNumber.Name = "labelCreditBillOrganisationNumber";
            this.labelCreditBillOrganisationNumber.Size = new System.Drawing.Size(100, 13);
            this.labelCreditBillOrganisationNumber.TabIndex = 25;
            this.labelCreditBillOrganisationNumber.Text = "Org. Number";
            this.labelCreditBillOrganisationNumber.AutoSize = true;
            // 
            // textBoxCreditBillOrganisationNumber
            // 
            this.textBoxCreditBillOrganisationNumber.Location = new System.Drawing.Point(110, 81);
            this.textBoxCreditBillOrganisationNumber.Name = "textBoxCreditBillOrganisationNumber";
            this.textBoxCreditBillOrganisationNumber.Size = new System.Drawing.Size(156, 20);
            this.textBoxCreditBillOrganisationNumber.TabIndex = 26;
            // 
            // buttonOrderAgreementInfo
            // 
            this.buttonOrderAgreementInfo.Location = new System.Drawing.Point(398, 124);
            this.buttonOrderAgreementInfo.Name = "buttonOrderAgreementInfo";
            this.buttonOrderAgreementInfo.Size = new System.Drawing.Size(74, 23);
            this.buttonOrderAgreementInfo.TabIndex = 72;
            this.buttonOrderAgreementInfo.Text = "Info";
            this.buttonOrderAgreementInfo.Click += new System.EventHandler(this.buttonOrderAgreementInfo_Click);
            // 
            // buttonOrderAgreementNote
            // 
            this.buttonOrderAgreementNote.Location = new System.Drawing.Point(1125, 122);
            this.buttonOrderAgreementNote.Name = "buttonOrderAgreementNote";
            this.buttonOrderAgreementNote.Size = new System.Drawing.Size(89, 23);
            this.buttonOrderAgreementNote.TabIndex = 12;
            this.buttonOrderAgreementNote.Text = "Note";
            this.buttonOrderAgreementNote.Click += new System.EventHandler(this.buttonOrderAgreementNote_Click);
            this.buttonOrderAgreementNote.EnabledChanged += new System.EventHandler(this.buttonOrderAgreementNote_EnabledChanged);
            // 
            // buttonOrderFeeNote
            // 
            this.buttonOrderFeeNote.Location = new System.Drawing.Point(1125, 122);
            this.buttonOrderFeeNote.Name = "buttonOrderFeeNote";
            this.buttonOrderFeeNote.Size = new System.Drawing.Size(89, 23);
            this.buttonOrderFeeNote.TabIndex = 10;
            this.buttonOrderFeeNote.Text = "Note";
            this.buttonOrderFeeNote.Click += new System.EventHandler(this.buttonOrderFeeNote_Click);
            this.buttonOrderFeeNote.EnabledChanged += new System.EventHandler(this.buttonOrderFeeNote_EnabledChanged);
            // 
            // buttonBillNote
            // 
            this.buttonBillNote.Name = "buttonBillNote";
            this.buttonBillNote.Size = new System.Drawing.Size(88, 23);
            this.buttonBillNote.TabIndex = 56;
            this.buttonBillNote.Text = "Note";
            this.buttonBillNote.Click += new System.EventHandler(this.buttonBillNote_Click);
            this.buttonBillNote.EnabledChanged += new System.EventHandler(this.buttonBillNote_EnabledChanged);
            // 
            // buttonBillRemindNote
            // 
            this.buttonBillRemindNote.Name = "buttonBillRemindNote";
            this.buttonBillRemindNote.Size = new System.Drawing.Size(88, 23);
            this.buttonBillRemindNote.TabIndex = 40;
            this.buttonBillRemindNote.Text = "Note";
            this.buttonBillRemindNote.Click += new System.EventHandler(this.buttonBillRemindNote_Click);
            this.buttonBillRemindNote.EnabledChanged += new System.EventHandler(this.buttonBillRemindNote_EnabledChanged);
            // 
            // buttonCreditBillNote
            // 
            this.buttonCreditBillNote.Name = "buttonCreditBillNote";
            this.buttonCreditBillNote.Size = new System.Drawing.Size(88, 23);
            this.buttonCreditBillNote.TabIndex = 27;
            this.buttonCreditBillNote.Text = "Note";
            this.buttonCreditBillNote.Click += new System.EventHandler(this.buttonCreditBillNote_Click);
            this.buttonCreditBillNote.EnabledChanged += new System.EventHandler(this.buttonCreditBillNote_EnabledChanged);
            // 
            // buttonCustomerNote
            // 
            this.buttonCustomerNote.Location = new System.Drawing.Point(1034, 122);
            this.buttonCustomerNote.Name = "buttonCustomerNote";
            this.buttonCustomerNote.Size = new System.Drawing.Size(89, 23);
            this.buttonCustomerNote.TabIndex = 24;
            this.buttonCustomerNote.Text = "Note";
            this.buttonCustomerNote.Click += new System.EventHandler(this.buttonCustomerNote_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            // 
            // ToolStripMenuItemTableNote
            // 
            this.ToolStripMenuItemTableNote.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemTableNoteFollowUp,
            this.toolStripSeparator15});
            this.ToolStripMenuItemTableNote.Name = "ToolStripMenuItemTableNote";
            this.ToolStripMenuItemTableNote.Text = "Table Note";
            // 
            // ToolStripMenuItemTableNoteFollowUp
            // 
            this.ToolStripMenuItemTableNoteFollowUp.Name = "ToolStripMenuItemTableNoteFollowUp";
            this.ToolStripMenuItemTableNoteFollowUp.Text = "Table Note Follow Up";
            this.ToolStripMenuItemTableNoteFollowUp.Click += new System.EventHandler(this.ToolStripMenuItemTableNoteFollowUp_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            // 
            // ToolStripMenuItemLog
            // 
            this.ToolStripMenuItemLog.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemLogText,
            this.ToolStripMenuItemLogTransaction,
            this.ToolStripMenuItemLogError,
            this.toolStripSeparator17});
            this.ToolStripMenuItemLog.Name = "ToolStripMenuItemLog";
            this.ToolStripMenuItemLog.Text = "Log";
            // 
            // textBoxCancelConfirmNumber
            // 
            this.textBoxCancelConfirmNumber.Location = new System.Drawing.Point(89, 19);
            this.textBoxCancelConfirmNumber.Name = "textBoxCancelConfirmNumber";
            this.textBoxCancelConfirmNumber.Size = new System.Drawing.Size(100, 20);
            this.textBoxCancelConfirmNumber.TabIndex = 16;
            // 
            // labelCancelConfirmNumber
            // 
            this.labelCancelConfirmNumber.Location = new System.Drawing.Point(6, 22);
            this.labelCancelConfirmNumber.Name = "labelCancelConfirmNumber";
            this.labelCancelConfirmNumber.Size = new System.Drawing.Size(100, 13);
            this.labelCancelConfirmNumber.TabIndex = 17;
            this.labelCancelConfirmNumber.Text = "Number";
            this.labelCancelConfirmNumber.AutoSize = true;
            // 
            // comboBoxCancelConfirmCurrency
            // 
            this.comboBoxCancelConfirmCurrency.Location = new System.Drawing.Point(254, 45);
            this.comboBoxCancelConfirmCurrency.Name = "comboBoxCancelConfirmCurrency";
            this.comboBoxCancelConfirmCurrency.Size = new System.Drawing.Size(110, 21);
            this.comboBoxCancelConfirmCurrency.TabIndex = 18;
            this.comboBoxCancelConfirmCurrency.EnabledChanged += new System.EventHandler(this.comboBoxCancelConfirmCurrency_EnabledChanged);
            this.comboBoxCancelConfirmCurrency.TextChanged += new System.EventHandler(this.comboBoxCancelConfirmCurrency_TextChanged);
            // 
            // labelCancelConfirmCurrency
            // 
            this.labelCancelConfirmCurrency.Location = new System.Drawing.Point(196, 48);
            this.labelCancelConfirmCurrency.Name = "labelCancelConfirmCurrency";
            this.labelCancelConfirmCurrency.Size = new System.Drawing.Size(100, 13);
            this.labelCancelConfirmCurrency.TabIndex = 19;
            this.labelCancelConfirmCurrency.Text = "Currency";
            this.labelCancelConfirmCurrency.AutoSize = true;
            // 
            // checkBoxCancelConfirmTerminated
            // 
            this.checkBoxCancelConfirmTerminated.Location = new System.Drawing.Point(254, 98);
            this.checkBoxCancelConfirmTerminated.Name = "checkBoxCancelConfirmTerminated";
            this.checkBoxCancelConfirmTerminated.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCancelConfirmTerminated.TabIndex = 20;
            this.checkBoxCancelConfirmTerminated.Text = "Terminated";
            this.checkBoxCancelConfirmTerminated.AutoSize = true;
            this.checkBoxCancelConfirmTerminated.CheckedChanged += new System.EventHandler(this.checkBoxCancelConfirmTerminated_CheckedChanged);
            // 
            // ToolStripMenuItemStatistics
            // 
            this.ToolStripMenuItemStatistics.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemStatisticsSQL,
            this.ToolStripMenuItemStatisticsDocuments});
            this.ToolStripMenuItemStatistics.Name = "ToolStripMenuItemStatistics";
            this.ToolStripMenuItemStatistics.Text = "Statistics";
            // 
            // ToolStripMenuItemStatisticsSQL
            // 
            this.ToolStripMenuItemStatisticsSQL.Name = "ToolStripMenuItemStatisticsSQL";
            this.ToolStripMenuItemStatisticsSQL.Text = "Statistics SQL";
            this.ToolStripMenuItemStatisticsSQL.Click += new System.EventHandler(this.ToolStripMenuItemStatisticsSQL_Click);
            // 
            // splitContainer12
            // 
            this.splitContainer12.Panel1.Controls.Add(this.labelDocumentDescription);
            this.splitContainer12.Panel1.Controls.Add(this.textBoxDocumentDescription);
            this.splitContainer12.Panel2.Controls.Add(this.groupBoxDocumentSearch);
            this.splitContainer12.Panel2.Controls.Add(this.listViewDocument);
            this.splitContainer12.Location = new System.Drawing.Point(6, 138);
            this.splitContainer12.Name = "splitContainer12";
            this.splitContainer12.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer12.Size = new System.Drawing.Size(926, 395);
            this.splitContainer12.SplitterDistance = 150;
            this.splitContainer12.TabIndex = 0;
            this.splitContainer12.Panel1.SizeChanged += new System.EventHandler(this.splitContainer11_Panel1_SizeChanged);
            // 
            // textBoxDocumentDescription
            // 
            this.textBoxDocumentDescription.Location = new System.Drawing.Point(4, 18);
            this.textBoxDocumentDescription.Name = "textBoxDocumentDescription";
            this.textBoxDocumentDescription.Size = new System.Drawing.Size(918, 128);
            this.textBoxDocumentDescription.Multiline = true;
            this.textBoxDocumentDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxDocumentDescription.TabIndex = 0;
            this.textBoxDocumentDescription.TextChanged += new System.EventHandler(this.textBoxDocumentDescription_TextChanged);
            // 
            // labelDocumentDescription
            // 
            this.labelDocumentDescription.Location = new System.Drawing.Point(3, 2);
            this.labelDocumentDescription.Name = "labelDocumentDescription";
            this.labelDocumentDescription.Size = new System.Drawing.Size(100, 13);
            this.labelDocumentDescription.TabIndex = 0;
            this.labelDocumentDescription.Text = "Description";
            this.labelDocumentDescription.AutoSize = true;
            // 
            // groupBoxDocumentSearch
            // 
            this.groupBoxDocumentSearch.Controls.Add(this.checkBoxDocumentSearchDate);
            this.groupBoxDocumentSearch.Controls.Add(this.dateTimePickerDocumentSearchFrom);
            this.groupBoxDocumentSearch.Controls.Add(this.labelDocumentSearchDateTo);
            this.groupBoxDocumentSearch.Controls.Add(this.dateTimePickerDocumentSearchTo);
            this.groupBoxDocumentSearch.Controls.Add(this.buttonDocumentAdvancedSearch);
            this.groupBoxDocumentSearch.Controls.Add(this.buttonDocumentSearch);
            this.groupBoxDocumentSearch.Location = new System.Drawing.Point(4, 3);
            this.groupBoxDocumentSearch.Name = "groupBoxDocumentSearch";
            this.groupBoxDocumentSearch.Size = new System.Drawing.Size(916, 43);
            this.groupBoxDocumentSearch.TabIndex = 1;
            this.groupBoxDocumentSearch.Text = "Search";
            // 
            // checkBoxDocumentSearchDate
            // 
            this.checkBoxDocumentSearchDate.Location = new System.Drawing.Point(8, 17);
            this.checkBoxDocumentSearchDate.Name = "checkBoxDocumentSearchDate";
            this.checkBoxDocumentSearchDate.Size = new System.Drawing.Size(100, 17);
            this.checkBoxDocumentSearchDate.TabIndex = 0;
            this.checkBoxDocumentSearchDate.Text = "Date";
            this.checkBoxDocumentSearchDate.AutoSize = true;
            // 
            // dateTimePickerDocumentSearchFrom
            // 
            this.dateTimePickerDocumentSearchFrom.Location = new System.Drawing.Point(70, 14);
            this.dateTimePickerDocumentSearchFrom.Name = "dateTimePickerDocumentSearchFrom";
            this.dateTimePickerDocumentSearchFrom.Size = new System.Drawing.Size(200, 20);
            this.dateTimePickerDocumentSearchFrom.TabIndex = 1;
            this.dateTimePickerDocumentSearchFrom.ValueChanged += new System.EventHandler(this.dateTimePickerDocumentSearchFrom_ValueChanged);
            // 
            // buttonDocumentSearch
            // 
            this.buttonDocumentSearch.Location = new System.Drawing.Point(822, 14);
            this.buttonDocumentSearch.Name = "buttonDocumentSearch";
            this.buttonDocumentSearch.Size = new System.Drawing.Size(75, 23);
            this.buttonDocumentSearch.TabIndex = 2;
            this.buttonDocumentSearch.Text = "Search";
            this.buttonDocumentSearch.Click += new System.EventHandler(this.buttonDocumentSearch_Click);
            // 
            // labelDocumentSearchDateTo
            // 
            this.labelDocumentSearchDateTo.Location = new System.Drawing.Point(276, 17);
            this.labelDocumentSearchDateTo.Name = "labelDocumentSearchDateTo";
            this.labelDocumentSearchDateTo.Size = new System.Drawing.Size(100, 13);
            this.labelDocumentSearchDateTo.TabIndex = 3;
            this.labelDocumentSearchDateTo.Text = "-";
            this.labelDocumentSearchDateTo.AutoSize = true;
            // 
            // dateTimePickerDocumentSearchTo
            // 
            this.dateTimePickerDocumentSearchTo.Location = new System.Drawing.Point(290, 14);
            this.dateTimePickerDocumentSearchTo.Name = "dateTimePickerDocumentSearchTo";
            this.dateTimePickerDocumentSearchTo.Size = new System.Drawing.Size(200, 20);
            this.dateTimePickerDocumentSearchTo.TabIndex = 4;
            // 
            // listViewDocument
            // 
            this.listViewDocument.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader112,
            this.columnHeader113,
            this.columnHeader114,
            this.columnHeader115,
            new System.Windows.Forms.ColumnHeader { Text = "Document Organisation Number" },
            new System.Windows.Forms.ColumnHeader { Text = "Document Title" }});
            this.listViewDocument.Location = new System.Drawing.Point(4, 49);
            this.listViewDocument.Name = "listViewDocument";
            this.listViewDocument.Size = new System.Drawing.Size(918, 184);
            this.listViewDocument.TabIndex = 1;
            this.listViewDocument.View = System.Windows.Forms.View.Details;
            this.listViewDocument.FullRowSelect = true;
            this.listViewDocument.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewDocument_ColumnClick);
            this.listViewDocument.ItemActivate += new System.EventHandler(this.listViewDocument_ItemActivate);
            this.listViewDocument.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewDocument_KeyDown);
            this.listViewDocument.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewDocument_MouseDown);
            // 
            // columnHeader112
            // 
            this.columnHeader112.Name = "columnHeader112";
            this.columnHeader112.Text = "Document Number";
            // 
            // columnHeader113
            // 
            this.columnHeader113.Name = "columnHeader113";
            this.columnHeader113.Text = "Document Date";
            // 
            // columnHeader114
            // 
            this.columnHeader114.Name = "columnHeader114";
            this.columnHeader114.Text = "Document Customer Number";
            // 
            // columnHeader115
            // 
            this.columnHeader115.Name = "columnHeader115";
            this.columnHeader115.Text = "Document Name";
            // 
            // buttonDocumentComment
            // 
            this.buttonDocumentComment.Location = new System.Drawing.Point(757, 6);
            this.buttonDocumentComment.Name = "buttonDocumentComment";
            this.buttonDocumentComment.Size = new System.Drawing.Size(85, 23);
            this.buttonDocumentComment.TabIndex = 1;
            this.buttonDocumentComment.Text = "Comment";
            this.buttonDocumentComment.Click += new System.EventHandler(this.buttonDocumentComment_Click);
            this.buttonDocumentComment.EnabledChanged += new System.EventHandler(this.buttonDocumentComment_EnabledChanged);
            // 
            // buttonDocumentClear
            // 
            this.buttonDocumentClear.Location = new System.Drawing.Point(848, 93);
            this.buttonDocumentClear.Name = "buttonDocumentClear";
            this.buttonDocumentClear.Size = new System.Drawing.Size(89, 23);
            this.buttonDocumentClear.TabIndex = 2;
            this.buttonDocumentClear.Text = "Clear";
            this.buttonDocumentClear.Click += new System.EventHandler(this.buttonDocumentClear_Click);
            // 
            // buttonDocumentDelete
            // 
            this.buttonDocumentDelete.Location = new System.Drawing.Point(848, 64);
            this.buttonDocumentDelete.Name = "buttonDocumentDelete";
            this.buttonDocumentDelete.Size = new System.Drawing.Size(89, 23);
            this.buttonDocumentDelete.TabIndex = 3;
            this.buttonDocumentDelete.Text = "Delete";
            this.buttonDocumentDelete.Click += new System.EventHandler(this.buttonDocumentDelete_Click);
            this.buttonDocumentDelete.EnabledChanged += new System.EventHandler(this.buttonDocumentDelete_EnabledChanged);
            // 
            // buttonDocumentSaveChanges
            // 
            this.buttonDocumentSaveChanges.Location = new System.Drawing.Point(848, 35);
            this.buttonDocumentSaveChanges.Name = "buttonDocumentSaveChanges";
            this.buttonDocumentSaveChanges.Size = new System.Drawing.Size(89, 23);
            this.buttonDocumentSaveChanges.TabIndex = 4;
            this.buttonDocumentSaveChanges.Text = "Save Changes";
            this.buttonDocumentSaveChanges.Click += new System.EventHandler(this.buttonDocumentSaveChanges_Click);
            this.buttonDocumentSaveChanges.EnabledChanged += new System.EventHandler(this.buttonDocumentSaveChanges_EnabledChanged);
            // 
            // buttonDocumentSaveNew
            // 
            this.buttonDocumentSaveNew.Location = new System.Drawing.Point(848, 6);
            this.buttonDocumentSaveNew.Name = "buttonDocumentSaveNew";
            this.buttonDocumentSaveNew.Size = new System.Drawing.Size(89, 23);
            this.buttonDocumentSaveNew.TabIndex = 5;
            this.buttonDocumentSaveNew.Text = "Save New";
            this.buttonDocumentSaveNew.Click += new System.EventHandler(this.buttonDocumentSaveNew_Click);
            this.buttonDocumentSaveNew.EnabledChanged += new System.EventHandler(this.buttonDocumentSaveNew_EnabledChanged);
            // 
            // groupBoxDocumentCustomer
            // 
            this.groupBoxDocumentCustomer.Controls.Add(this.labelDocumentCustomerNumber);
            this.groupBoxDocumentCustomer.Controls.Add(this.comboBoxDocumentCustomerNumber);
            this.groupBoxDocumentCustomer.Controls.Add(this.buttonDocumentSearchCustomer);
            this.groupBoxDocumentCustomer.Controls.Add(this.labelDocumentOrganisationNumber);
            this.groupBoxDocumentCustomer.Controls.Add(this.comboBoxDocumentOrganisationNumber);
            this.groupBoxDocumentCustomer.Controls.Add(this.labelDocumentCustomerName);
            this.groupBoxDocumentCustomer.Controls.Add(this.comboBoxDocumentCustomerName);
            this.groupBoxDocumentCustomer.Controls.Add(this.labelDocumentYourReference);
            this.groupBoxDocumentCustomer.Controls.Add(this.comboBoxDocumentYourReference);
            this.groupBoxDocumentCustomer.Location = new System.Drawing.Point(6, 6);
            this.groupBoxDocumentCustomer.Name = "groupBoxDocumentCustomer";
            this.groupBoxDocumentCustomer.Size = new System.Drawing.Size(340, 126);
            this.groupBoxDocumentCustomer.TabIndex = 2;
            this.groupBoxDocumentCustomer.Text = "Customer";
            // 
            // buttonDocumentSearchCustomer
            // 
            this.buttonDocumentSearchCustomer.Location = new System.Drawing.Point(268, 21);
            this.buttonDocumentSearchCustomer.Name = "buttonDocumentSearchCustomer";
            this.buttonDocumentSearchCustomer.Size = new System.Drawing.Size(66, 23);
            this.buttonDocumentSearchCustomer.TabIndex = 5;
            this.buttonDocumentSearchCustomer.Text = "Search";
            this.buttonDocumentSearchCustomer.Click += new System.EventHandler(this.buttonDocumentSearchCustomer_Click);
            // 
            // labelDocumentYourReference
            // 
            this.labelDocumentYourReference.Location = new System.Drawing.Point(6, 103);
            this.labelDocumentYourReference.Name = "labelDocumentYourReference";
            this.labelDocumentYourReference.Size = new System.Drawing.Size(100, 13);
            this.labelDocumentYourReference.TabIndex = 6;
            this.labelDocumentYourReference.Text = "Your Reference";
            this.labelDocumentYourReference.AutoSize = true;
            // 
            // comboBoxDocumentYourReference
            // 
            this.comboBoxDocumentYourReference.Location = new System.Drawing.Point(120, 100);
            this.comboBoxDocumentYourReference.Name = "comboBoxDocumentYourReference";
            this.comboBoxDocumentYourReference.Size = new System.Drawing.Size(214, 21);
            this.comboBoxDocumentYourReference.TabIndex = 7;
            this.comboBoxDocumentYourReference.TextChanged += new System.EventHandler(this.comboBoxDocumentYourReference_TextChanged);
            // 
            // labelDocumentCustomerNumber
            // 
            this.labelDocumentCustomerNumber.Location = new System.Drawing.Point(6, 25);
            this.labelDocumentCustomerNumber.Name = "labelDocumentCustomerNumber";
            this.labelDocumentCustomerNumber.Size = new System.Drawing.Size(100, 13);
            this.labelDocumentCustomerNumber.TabIndex = 0;
            this.labelDocumentCustomerNumber.Text = "Customer Number";
            this.labelDocumentCustomerNumber.AutoSize = true;
            // 
            // labelDocumentCustomerName
            // 
            this.labelDocumentCustomerName.Location = new System.Drawing.Point(6, 77);
            this.labelDocumentCustomerName.Name = "labelDocumentCustomerName";
            this.labelDocumentCustomerName.Size = new System.Drawing.Size(100, 13);
            this.labelDocumentCustomerName.TabIndex = 1;
            this.labelDocumentCustomerName.Text = "Customer Name";
            this.labelDocumentCustomerName.AutoSize = true;
            // 
            // comboBoxDocumentCustomerNumber
            // 
            this.comboBoxDocumentCustomerNumber.Location = new System.Drawing.Point(120, 22);
            this.comboBoxDocumentCustomerNumber.Name = "comboBoxDocumentCustomerNumber";
            this.comboBoxDocumentCustomerNumber.Size = new System.Drawing.Size(142, 21);
            this.comboBoxDocumentCustomerNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDocumentCustomer_SelectionChangeCommitted);
            this.comboBoxDocumentCustomerNumber.TabIndex = 2;
            this.comboBoxDocumentCustomerNumber.TextChanged += new System.EventHandler(this.comboBoxDocumentCustomerNumber_TextChanged);
            this.comboBoxDocumentCustomerNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // labelDocumentOrganisationNumber
            // 
            this.labelDocumentOrganisationNumber.Location = new System.Drawing.Point(6, 51);
            this.labelDocumentOrganisationNumber.Name = "labelDocumentOrganisationNumber";
            this.labelDocumentOrganisationNumber.Size = new System.Drawing.Size(100, 13);
            this.labelDocumentOrganisationNumber.TabIndex = 8;
            this.labelDocumentOrganisationNumber.Text = "Org. Number";
            this.labelDocumentOrganisationNumber.AutoSize = true;
            // 
            // comboBoxDocumentOrganisationNumber
            // 
            this.comboBoxDocumentOrganisationNumber.Location = new System.Drawing.Point(120, 48);
            this.comboBoxDocumentOrganisationNumber.Name = "comboBoxDocumentOrganisationNumber";
            this.comboBoxDocumentOrganisationNumber.Size = new System.Drawing.Size(142, 21);
            this.comboBoxDocumentOrganisationNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDocumentCustomer_SelectionChangeCommitted);
            this.comboBoxDocumentOrganisationNumber.TabIndex = 9;
            this.comboBoxDocumentOrganisationNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // comboBoxDocumentCustomerName
            // 
            this.comboBoxDocumentCustomerName.Location = new System.Drawing.Point(120, 74);
            this.comboBoxDocumentCustomerName.Name = "comboBoxDocumentCustomerName";
            this.comboBoxDocumentCustomerName.Size = new System.Drawing.Size(214, 21);
            this.comboBoxDocumentCustomerName.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDocumentCustomer_SelectionChangeCommitted);
            this.comboBoxDocumentCustomerName.TabIndex = 3;
            this.comboBoxDocumentCustomerName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // groupBoxDocument
            // 
            this.groupBoxDocument.Controls.Add(this.labelDocumentNumber);
            this.groupBoxDocument.Controls.Add(this.textBoxDocumentNumber);
            this.groupBoxDocument.Controls.Add(this.labelDocumentDate);
            this.groupBoxDocument.Controls.Add(this.dateTimePickerDocument);
            this.groupBoxDocument.Controls.Add(this.labelDocumentOurReference);
            this.groupBoxDocument.Controls.Add(this.comboBoxDocumentOurReference);
            this.groupBoxDocument.Controls.Add(this.labelDocumentCurrency);
            this.groupBoxDocument.Controls.Add(this.comboBoxDocumentCurrency);
            this.groupBoxDocument.Controls.Add(this.labelDocumentTitle);
            this.groupBoxDocument.Controls.Add(this.textBoxDocumentTitle);
            this.groupBoxDocument.Controls.Add(this.checkBoxDocumentFinalised);
            this.groupBoxDocument.Controls.Add(this.checkBoxDocumentTerminated);
            this.groupBoxDocument.Location = new System.Drawing.Point(352, 6);
            this.groupBoxDocument.Name = "groupBoxDocument";
            this.groupBoxDocument.Size = new System.Drawing.Size(400, 126);
            this.groupBoxDocument.TabIndex = 3;
            this.groupBoxDocument.Text = "Document";
            // 
            // textBoxDocumentNumber
            // 
            this.textBoxDocumentNumber.Location = new System.Drawing.Point(89, 19);
            this.textBoxDocumentNumber.Name = "textBoxDocumentNumber";
            this.textBoxDocumentNumber.Size = new System.Drawing.Size(100, 20);
            this.textBoxDocumentNumber.TabIndex = 10;
            // 
            // labelDocumentNumber
            // 
            this.labelDocumentNumber.Location = new System.Drawing.Point(6, 22);
            this.labelDocumentNumber.Name = "labelDocumentNumber";
            this.labelDocumentNumber.Size = new System.Drawing.Size(100, 13);
            this.labelDocumentNumber.TabIndex = 11;
            this.labelDocumentNumber.Text = "Number";
            this.labelDocumentNumber.AutoSize = true;
            // 
            // checkBoxDocumentTerminated
            // 
            this.checkBoxDocumentTerminated.Location = new System.Drawing.Point(254, 98);
            this.checkBoxDocumentTerminated.Name = "checkBoxDocumentTerminated";
            this.checkBoxDocumentTerminated.Size = new System.Drawing.Size(100, 17);
            this.checkBoxDocumentTerminated.TabIndex = 12;
            this.checkBoxDocumentTerminated.Text = "Terminated";
            this.checkBoxDocumentTerminated.AutoSize = true;
            this.checkBoxDocumentTerminated.CheckedChanged += new System.EventHandler(this.checkBoxDocumentTerminated_CheckedChanged);
            // 
            // labelDocumentOurReference
            // 
            this.labelDocumentOurReference.Location = new System.Drawing.Point(6, 48);
            this.labelDocumentOurReference.Name = "labelDocumentOurReference";
            this.labelDocumentOurReference.Size = new System.Drawing.Size(100, 13);
            this.labelDocumentOurReference.TabIndex = 13;
            this.labelDocumentOurReference.Text = "Our Reference";
            this.labelDocumentOurReference.AutoSize = true;
            // 
            // comboBoxDocumentOurReference
            // 
            this.comboBoxDocumentOurReference.Location = new System.Drawing.Point(89, 45);
            this.comboBoxDocumentOurReference.Name = "comboBoxDocumentOurReference";
            this.comboBoxDocumentOurReference.Size = new System.Drawing.Size(100, 21);
            this.comboBoxDocumentOurReference.TabIndex = 14;
            this.comboBoxDocumentOurReference.TextChanged += new System.EventHandler(this.comboBoxDocumentOurReference_TextChanged);
            // 
            // checkBoxDocumentFinalised
            // 
            this.checkBoxDocumentFinalised.Location = new System.Drawing.Point(89, 98);
            this.checkBoxDocumentFinalised.Name = "checkBoxDocumentFinalised";
            this.checkBoxDocumentFinalised.Size = new System.Drawing.Size(100, 17);
            this.checkBoxDocumentFinalised.TabIndex = 15;
            this.checkBoxDocumentFinalised.Text = "Finalised";
            this.checkBoxDocumentFinalised.AutoSize = true;
            this.checkBoxDocumentFinalised.CheckedChanged += new System.EventHandler(this.checkBoxDocumentFinalised_CheckedChanged);
            // 
            // dateTimePickerDocument
            // 
            this.dateTimePickerDocument.Location = new System.Drawing.Point(254, 19);
            this.dateTimePickerDocument.Name = "dateTimePickerDocument";
            this.dateTimePickerDocument.ValueChanged += new System.EventHandler(this.dateTimePickerDocumentDate_ValueChanged);
            this.dateTimePickerDocument.Size = new System.Drawing.Size(165, 20);
            this.dateTimePickerDocument.TabIndex = 16;
            // 
            // labelDocumentDate
            // 
            this.labelDocumentDate.Location = new System.Drawing.Point(196, 22);
            this.labelDocumentDate.Name = "labelDocumentDate";
            this.labelDocumentDate.Size = new System.Drawing.Size(100, 13);
            this.labelDocumentDate.TabIndex = 17;
            this.labelDocumentDate.Text = "Date";
            this.labelDocumentDate.AutoSize = true;
            // 
            // textBoxDocumentTitle
            // 
            this.textBoxDocumentTitle.Location = new System.Drawing.Point(89, 71);
            this.textBoxDocumentTitle.Name = "textBoxDocumentTitle";
            this.textBoxDocumentTitle.Size = new System.Drawing.Size(305, 20);
            this.textBoxDocumentTitle.TabIndex = 18;
            this.textBoxDocumentTitle.TextChanged += new System.EventHandler(this.textBoxDocumentTitle_TextChanged);
            // 
            // labelDocumentTitle
            // 
            this.labelDocumentTitle.Location = new System.Drawing.Point(6, 74);
            this.labelDocumentTitle.Name = "labelDocumentTitle";
            this.labelDocumentTitle.Size = new System.Drawing.Size(100, 13);
            this.labelDocumentTitle.TabIndex = 19;
            this.labelDocumentTitle.Text = "Title";
            this.labelDocumentTitle.AutoSize = true;
            // 
            // tabPageAgreementDocument
            // 
            this.tabPageAgreementDocument.Controls.Add(this.groupBoxAgreementCustomer);
            this.tabPageAgreementDocument.Controls.Add(this.groupBoxAgreement);
            this.tabPageAgreementDocument.Controls.Add(this.splitContainer14);
            this.tabPageAgreementDocument.Controls.Add(this.buttonAgreementSaveNew);
            this.tabPageAgreementDocument.Controls.Add(this.buttonAgreementSaveChanges);
            this.tabPageAgreementDocument.Controls.Add(this.buttonAgreementDelete);
            this.tabPageAgreementDocument.Controls.Add(this.buttonAgreementClear);
            this.tabPageAgreementDocument.Controls.Add(this.buttonAgreementComment);
            this.tabPageAgreementDocument.Controls.Add(this.buttonAgreement);
            this.tabPageAgreementDocument.Controls.Add(this.buttonAgreementNote);
            this.tabPageAgreementDocument.Controls.Add(this.buttonAgreementTemplate);
            this.tabPageAgreementDocument.Name = "tabPageAgreementDocument";
            this.tabPageAgreementDocument.TabIndex = 2;
            this.tabPageAgreementDocument.Text = "Agreement Document";
            this.tabPageAgreementDocument.UseVisualStyleBackColor = true;
            this.tabPageAgreementDocument.Click += new System.EventHandler(this.tabPageAgreementDocument_Click);
            // 
            // buttonAgreementComment
            // 
            this.buttonAgreementComment.Location = new System.Drawing.Point(757, 6);
            this.buttonAgreementComment.Name = "buttonAgreementComment";
            this.buttonAgreementComment.Size = new System.Drawing.Size(85, 23);
            this.buttonAgreementComment.TabIndex = 0;
            this.buttonAgreementComment.Text = "Comment";
            this.buttonAgreementComment.Click += new System.EventHandler(this.buttonAgreementComment_Click);
            this.buttonAgreementComment.EnabledChanged += new System.EventHandler(this.buttonAgreementComment_EnabledChanged);
            // 
            // buttonAgreement
            // 
            this.buttonAgreement.Location = new System.Drawing.Point(757, 35);
            this.buttonAgreement.Name = "buttonAgreement";
            this.buttonAgreement.Size = new System.Drawing.Size(85, 23);
            this.buttonAgreement.TabIndex = 1;
            this.buttonAgreement.Text = "Agreement";
            this.buttonAgreement.EnabledChanged += new System.EventHandler(this.buttonAgreement_EnabledChanged);
            this.buttonAgreement.Click += new System.EventHandler(this.buttonAgreementPost_Click);
            // 
            // buttonAgreementClear
            // 
            this.buttonAgreementClear.Location = new System.Drawing.Point(848, 93);
            this.buttonAgreementClear.Name = "buttonAgreementClear";
            this.buttonAgreementClear.Size = new System.Drawing.Size(89, 23);
            this.buttonAgreementClear.TabIndex = 2;
            this.buttonAgreementClear.Text = "Clear";
            this.buttonAgreementClear.Click += new System.EventHandler(this.buttonAgreementClear_Click);
            // 
            // buttonAgreementDelete
            // 
            this.buttonAgreementDelete.Location = new System.Drawing.Point(848, 64);
            this.buttonAgreementDelete.Name = "buttonAgreementDelete";
            this.buttonAgreementDelete.Size = new System.Drawing.Size(89, 23);
            this.buttonAgreementDelete.TabIndex = 3;
            this.buttonAgreementDelete.Text = "Delete";
            this.buttonAgreementDelete.Click += new System.EventHandler(this.buttonAgreementDelete_Click);
            this.buttonAgreementDelete.EnabledChanged += new System.EventHandler(this.buttonAgreementDelete_EnabledChanged);
            // 
            // buttonAgreementSaveChanges
            // 
            this.buttonAgreementSaveChanges.Location = new System.Drawing.Point(848, 35);
            this.buttonAgreementSaveChanges.Name = "buttonAgreementSaveChanges";
            this.buttonAgreementSaveChanges.Size = new System.Drawing.Size(89, 23);
            this.buttonAgreementSaveChanges.TabIndex = 4;
            this.buttonAgreementSaveChanges.Text = "Save Changes";
            this.buttonAgreementSaveChanges.Click += new System.EventHandler(this.buttonAgreementSaveChanges_Click);
            this.buttonAgreementSaveChanges.EnabledChanged += new System.EventHandler(this.buttonAgreementSaveChanges_EnabledChanged);
            // 
            // buttonAgreementSaveNew
            // 
            this.buttonAgreementSaveNew.Location = new System.Drawing.Point(848, 6);
            this.buttonAgreementSaveNew.Name = "buttonAgreementSaveNew";
            this.buttonAgreementSaveNew.Size = new System.Drawing.Size(89, 23);
            this.buttonAgreementSaveNew.TabIndex = 5;
            this.buttonAgreementSaveNew.Text = "Save New";
            this.buttonAgreementSaveNew.Click += new System.EventHandler(this.buttonAgreementSaveNew_Click);
            this.buttonAgreementSaveNew.EnabledChanged += new System.EventHandler(this.buttonAgreementSaveNew_EnabledChanged);
            // 
            // groupBoxAgreementCustomer
            // 
            this.groupBoxAgreementCustomer.Controls.Add(this.labelAgreementCustomerNumber);
            this.groupBoxAgreementCustomer.Controls.Add(this.comboBoxAgreementCustomerNumber);
            this.groupBoxAgreementCustomer.Controls.Add(this.buttonAgreementSearchCustomer);
            this.groupBoxAgreementCustomer.Controls.Add(this.labelAgreementOrganisationNumber);
            this.groupBoxAgreementCustomer.Controls.Add(this.comboBoxAgreementOrganisationNumber);
            this.groupBoxAgreementCustomer.Controls.Add(this.labelAgreementCustomerName);
            this.groupBoxAgreementCustomer.Controls.Add(this.comboBoxAgreementCustomerName);
            this.groupBoxAgreementCustomer.Controls.Add(this.labelAgreementYourReference);
            this.groupBoxAgreementCustomer.Controls.Add(this.comboBoxAgreementYourReference);
            this.groupBoxAgreementCustomer.Location = new System.Drawing.Point(6, 6);
            this.groupBoxAgreementCustomer.Name = "groupBoxAgreementCustomer";
            this.groupBoxAgreementCustomer.Size = new System.Drawing.Size(340, 126);
            this.groupBoxAgreementCustomer.TabIndex = 0;
            this.groupBoxAgreementCustomer.Text = "Customer";
            // 
            // buttonAgreementSearchCustomer
            // 
            this.buttonAgreementSearchCustomer.Location = new System.Drawing.Point(268, 21);
            this.buttonAgreementSearchCustomer.Name = "buttonAgreementSearchCustomer";
            this.buttonAgreementSearchCustomer.Size = new System.Drawing.Size(66, 23);
            this.buttonAgreementSearchCustomer.TabIndex = 6;
            this.buttonAgreementSearchCustomer.Text = "Search";
            this.buttonAgreementSearchCustomer.Click += new System.EventHandler(this.buttonAgreementSearchCustomer_Click);
            // 
            // labelAgreementYourReference
            // 
            this.labelAgreementYourReference.Location = new System.Drawing.Point(6, 103);
            this.labelAgreementYourReference.Name = "labelAgreementYourReference";
            this.labelAgreementYourReference.Size = new System.Drawing.Size(100, 13);
            this.labelAgreementYourReference.TabIndex = 7;
            this.labelAgreementYourReference.Text = "Your Reference";
            this.labelAgreementYourReference.AutoSize = true;
            // 
            // comboBoxAgreementYourReference
            // 
            this.comboBoxAgreementYourReference.Location = new System.Drawing.Point(120, 100);
            this.comboBoxAgreementYourReference.Name = "comboBoxAgreementYourReference";
            this.comboBoxAgreementYourReference.Size = new System.Drawing.Size(214, 21);
            this.comboBoxAgreementYourReference.TabIndex = 8;
            this.comboBoxAgreementYourReference.TextChanged += new System.EventHandler(this.comboBoxAgreementYourReference_TextChanged);
            // 
            // labelAgreementCustomerNumber
            // 
            this.labelAgreementCustomerNumber.Location = new System.Drawing.Point(6, 25);
            this.labelAgreementCustomerNumber.Name = "labelAgreementCustomerNumber";
            this.labelAgreementCustomerNumber.Size = new System.Drawing.Size(100, 13);
            this.labelAgreementCustomerNumber.TabIndex = 0;
            this.labelAgreementCustomerNumber.Text = "Customer Number";
            this.labelAgreementCustomerNumber.AutoSize = true;
            // 
            // labelAgreementCustomerName
            // 
            this.labelAgreementCustomerName.Location = new System.Drawing.Point(6, 77);
            this.labelAgreementCustomerName.Name = "labelAgreementCustomerName";
            this.labelAgreementCustomerName.Size = new System.Drawing.Size(100, 13);
            this.labelAgreementCustomerName.TabIndex = 1;
            this.labelAgreementCustomerName.Text = "Customer Name";
            this.labelAgreementCustomerName.AutoSize = true;
            // 
            // comboBoxAgreementCustomerNumber
            // 
            this.comboBoxAgreementCustomerNumber.Location = new System.Drawing.Point(120, 22);
            this.comboBoxAgreementCustomerNumber.Name = "comboBoxAgreementCustomerNumber";
            this.comboBoxAgreementCustomerNumber.Size = new System.Drawing.Size(142, 21);
            this.comboBoxAgreementCustomerNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxAgreementCustomer_SelectionChangeCommitted);
            this.comboBoxAgreementCustomerNumber.TabIndex = 2;
            this.comboBoxAgreementCustomerNumber.TextChanged += new System.EventHandler(this.comboBoxAgreementCustomerNumber_TextChanged);
            this.comboBoxAgreementCustomerNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // labelAgreementOrganisationNumber
            // 
            this.labelAgreementOrganisationNumber.Location = new System.Drawing.Point(6, 51);
            this.labelAgreementOrganisationNumber.Name = "labelAgreementOrganisationNumber";
            this.labelAgreementOrganisationNumber.Size = new System.Drawing.Size(100, 13);
            this.labelAgreementOrganisationNumber.TabIndex = 9;
            this.labelAgreementOrganisationNumber.Text = "Org. Number";
            this.labelAgreementOrganisationNumber.AutoSize = true;
            // 
            // comboBoxAgreementOrganisationNumber
            // 
            this.comboBoxAgreementOrganisationNumber.Location = new System.Drawing.Point(120, 48);
            this.comboBoxAgreementOrganisationNumber.Name = "comboBoxAgreementOrganisationNumber";
            this.comboBoxAgreementOrganisationNumber.Size = new System.Drawing.Size(142, 21);
            this.comboBoxAgreementOrganisationNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxAgreementCustomer_SelectionChangeCommitted);
            this.comboBoxAgreementOrganisationNumber.TabIndex = 10;
            this.comboBoxAgreementOrganisationNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // comboBoxAgreementCustomerName
            // 
            this.comboBoxAgreementCustomerName.Location = new System.Drawing.Point(120, 74);
            this.comboBoxAgreementCustomerName.Name = "comboBoxAgreementCustomerName";
            this.comboBoxAgreementCustomerName.Size = new System.Drawing.Size(214, 21);
            this.comboBoxAgreementCustomerName.SelectionChangeCommitted += new System.EventHandler(this.comboBoxAgreementCustomer_SelectionChangeCommitted);
            this.comboBoxAgreementCustomerName.TabIndex = 3;
            this.comboBoxAgreementCustomerName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // groupBoxAgreement
            // 
            this.groupBoxAgreement.Controls.Add(this.labelAgreementNumber);
            this.groupBoxAgreement.Controls.Add(this.textBoxAgreementNumber);
            this.groupBoxAgreement.Controls.Add(this.labelAgreementDate);
            this.groupBoxAgreement.Controls.Add(this.dateTimePickerAgreement);
            this.groupBoxAgreement.Controls.Add(this.labelAgreementOurReference);
            this.groupBoxAgreement.Controls.Add(this.comboBoxAgreementOurReference);
            this.groupBoxAgreement.Controls.Add(this.labelAgreementCurrency);
            this.groupBoxAgreement.Controls.Add(this.comboBoxAgreementCurrency);
            this.groupBoxAgreement.Controls.Add(this.labelAgreementTitle);
            this.groupBoxAgreement.Controls.Add(this.textBoxAgreementTitle);
            this.groupBoxAgreement.Controls.Add(this.checkBoxAgreementFinalised);
            this.groupBoxAgreement.Controls.Add(this.checkBoxAgreementTerminated);
            this.groupBoxAgreement.Location = new System.Drawing.Point(352, 6);
            this.groupBoxAgreement.Name = "groupBoxAgreement";
            this.groupBoxAgreement.Size = new System.Drawing.Size(400, 126);
            this.groupBoxAgreement.TabIndex = 1;
            this.groupBoxAgreement.Text = "Agreement";
            // 
            // textBoxAgreementNumber
            // 
            this.textBoxAgreementNumber.Location = new System.Drawing.Point(89, 19);
            this.textBoxAgreementNumber.Name = "textBoxAgreementNumber";
            this.textBoxAgreementNumber.Size = new System.Drawing.Size(100, 20);
            this.textBoxAgreementNumber.TabIndex = 11;
            // 
            // labelAgreementNumber
            // 
            this.labelAgreementNumber.Location = new System.Drawing.Point(6, 22);
            this.labelAgreementNumber.Name = "labelAgreementNumber";
            this.labelAgreementNumber.Size = new System.Drawing.Size(100, 13);
            this.labelAgreementNumber.TabIndex = 12;
            this.labelAgreementNumber.Text = "Number";
            this.labelAgreementNumber.AutoSize = true;
            // 
            // labelAgreementOurReference
            // 
            this.labelAgreementOurReference.Location = new System.Drawing.Point(6, 48);
            this.labelAgreementOurReference.Name = "labelAgreementOurReference";
            this.labelAgreementOurReference.Size = new System.Drawing.Size(100, 13);
            this.labelAgreementOurReference.TabIndex = 13;
            this.labelAgreementOurReference.Text = "Our Reference";
            this.labelAgreementOurReference.AutoSize = true;
            // 
            // comboBoxAgreementOurReference
            // 
            this.comboBoxAgreementOurReference.Location = new System.Drawing.Point(89, 45);
            this.comboBoxAgreementOurReference.Name = "comboBoxAgreementOurReference";
            this.comboBoxAgreementOurReference.Size = new System.Drawing.Size(100, 21);
            this.comboBoxAgreementOurReference.TabIndex = 14;
            this.comboBoxAgreementOurReference.TextChanged += new System.EventHandler(this.comboBoxAgreementOurReference_TextChanged);
            // 
            // checkBoxAgreementFinalised
            // 
            this.checkBoxAgreementFinalised.Location = new System.Drawing.Point(89, 98);
            this.checkBoxAgreementFinalised.Name = "checkBoxAgreementFinalised";
            this.checkBoxAgreementFinalised.Size = new System.Drawing.Size(100, 17);
            this.checkBoxAgreementFinalised.TabIndex = 15;
            this.checkBoxAgreementFinalised.Text = "Finalised";
            this.checkBoxAgreementFinalised.AutoSize = true;
            this.checkBoxAgreementFinalised.CheckedChanged += new System.EventHandler(this.checkBoxAgreementFinalised_CheckedChanged);
            // 
            // textBoxAgreementTitle
            // 
            this.textBoxAgreementTitle.Location = new System.Drawing.Point(89, 71);
            this.textBoxAgreementTitle.Name = "textBoxAgreementTitle";
            this.textBoxAgreementTitle.Size = new System.Drawing.Size(305, 20);
            this.textBoxAgreementTitle.TabIndex = 16;
            this.textBoxAgreementTitle.TextChanged += new System.EventHandler(this.textBoxAgreementTitle_TextChanged);
            // 
            // labelAgreementTitle
            // 
            this.labelAgreementTitle.Location = new System.Drawing.Point(6, 74);
            this.labelAgreementTitle.Name = "labelAgreementTitle";
            this.labelAgreementTitle.Size = new System.Drawing.Size(100, 13);
            this.labelAgreementTitle.TabIndex = 17;
            this.labelAgreementTitle.Text = "Title";
            this.labelAgreementTitle.AutoSize = true;
            // 
            // dateTimePickerAgreement
            // 
            this.dateTimePickerAgreement.Location = new System.Drawing.Point(254, 19);
            this.dateTimePickerAgreement.Name = "dateTimePickerAgreement";
            this.dateTimePickerAgreement.ValueChanged += new System.EventHandler(this.dateTimePickerAgreementDate_ValueChanged);
            this.dateTimePickerAgreement.Size = new System.Drawing.Size(165, 20);
            this.dateTimePickerAgreement.TabIndex = 18;
            // 
            // labelAgreementDate
            // 
            this.labelAgreementDate.Location = new System.Drawing.Point(196, 22);
            this.labelAgreementDate.Name = "labelAgreementDate";
            this.labelAgreementDate.Size = new System.Drawing.Size(100, 13);
            this.labelAgreementDate.TabIndex = 19;
            this.labelAgreementDate.Text = "Date";
            this.labelAgreementDate.AutoSize = true;
            // 
            // splitContainer13
            // 
            this.splitContainer13.Panel1.Controls.Add(this.labelCancelConfirmDescription);
            this.splitContainer13.Panel1.Controls.Add(this.textBoxCancelConfirmDescription);
            this.splitContainer13.Panel2.Controls.Add(this.labelCancelConfirmAgreement);
            this.splitContainer13.Panel2.Controls.Add(this.listViewCancelConfirmAgreement);
            this.splitContainer13.Location = new System.Drawing.Point(0, 0);
            this.splitContainer13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer13.Name = "splitContainer13";
            this.splitContainer13.Size = new System.Drawing.Size(926, 150);
            this.splitContainer13.SplitterDistance = 460;
            this.splitContainer13.TabIndex = 1;
            this.splitContainer13.Panel1.SizeChanged += new System.EventHandler(this.splitContainer13_Panel1_SizeChanged);
            // 
            // labelCancelConfirmTitle
            // 
            this.labelCancelConfirmTitle.Location = new System.Drawing.Point(6, 74);
            this.labelCancelConfirmTitle.Name = "labelCancelConfirmTitle";
            this.labelCancelConfirmTitle.Size = new System.Drawing.Size(100, 13);
            this.labelCancelConfirmTitle.TabIndex = 21;
            this.labelCancelConfirmTitle.Text = "Title";
            this.labelCancelConfirmTitle.AutoSize = true;
            // 
            // textBoxCancelConfirmTitle
            // 
            this.textBoxCancelConfirmTitle.Location = new System.Drawing.Point(89, 71);
            this.textBoxCancelConfirmTitle.Name = "textBoxCancelConfirmTitle";
            this.textBoxCancelConfirmTitle.Size = new System.Drawing.Size(305, 20);
            this.textBoxCancelConfirmTitle.TabIndex = 22;
            this.textBoxCancelConfirmTitle.TextChanged += new System.EventHandler(this.textBoxCancelConfirmTitle_TextChanged);
            // 
            // comboBoxDocumentCurrency
            // 
            this.comboBoxDocumentCurrency.Location = new System.Drawing.Point(254, 45);
            this.comboBoxDocumentCurrency.Name = "comboBoxDocumentCurrency";
            this.comboBoxDocumentCurrency.Size = new System.Drawing.Size(110, 21);
            this.comboBoxDocumentCurrency.TabIndex = 20;
            // 
            // labelDocumentCurrency
            // 
            this.labelDocumentCurrency.Location = new System.Drawing.Point(196, 48);
            this.labelDocumentCurrency.Name = "labelDocumentCurrency";
            this.labelDocumentCurrency.Size = new System.Drawing.Size(100, 13);
            this.labelDocumentCurrency.TabIndex = 21;
            this.labelDocumentCurrency.Text = "Currency";
            this.labelDocumentCurrency.AutoSize = true;
            // 
            // splitContainer14
            // 
            this.splitContainer14.Panel1.Controls.Add(this.splitContainer15);
            this.splitContainer14.Panel2.Controls.Add(this.groupBoxAgreementDocumentSearch);
            this.splitContainer14.Panel2.Controls.Add(this.listViewAgreementDocument);
            this.splitContainer14.Location = new System.Drawing.Point(6, 138);
            this.splitContainer14.Name = "splitContainer14";
            this.splitContainer14.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer14.Size = new System.Drawing.Size(926, 395);
            this.splitContainer14.SplitterDistance = 150;
            this.splitContainer14.TabIndex = 2;
            // 
            // splitContainer15
            // 
            this.splitContainer15.Panel1.Controls.Add(this.labelAgreementDescription);
            this.splitContainer15.Panel1.Controls.Add(this.textBoxAgreementDescription);
            this.splitContainer15.Panel2.Controls.Add(this.labelAgreementPost);
            this.splitContainer15.Panel2.Controls.Add(this.listViewAgreementDocumentPost);
            this.splitContainer15.Location = new System.Drawing.Point(0, 0);
            this.splitContainer15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer15.Name = "splitContainer15";
            this.splitContainer15.Size = new System.Drawing.Size(926, 150);
            this.splitContainer15.SplitterDistance = 460;
            this.splitContainer15.TabIndex = 0;
            this.splitContainer15.Panel1.SizeChanged += new System.EventHandler(this.splitContainer15_Panel1_SizeChanged);
            // 
            // textBoxAgreementDescription
            // 
            this.textBoxAgreementDescription.Location = new System.Drawing.Point(4, 18);
            this.textBoxAgreementDescription.Name = "textBoxAgreementDescription";
            this.textBoxAgreementDescription.Size = new System.Drawing.Size(452, 128);
            this.textBoxAgreementDescription.Multiline = true;
            this.textBoxAgreementDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxAgreementDescription.TabIndex = 0;
            this.textBoxAgreementDescription.TextChanged += new System.EventHandler(this.textBoxAgreementDescription_TextChanged);
            // 
            // labelAgreementDescription
            // 
            this.labelAgreementDescription.Location = new System.Drawing.Point(3, 2);
            this.labelAgreementDescription.Name = "labelAgreementDescription";
            this.labelAgreementDescription.Size = new System.Drawing.Size(100, 13);
            this.labelAgreementDescription.TabIndex = 20;
            this.labelAgreementDescription.Text = "Description";
            this.labelAgreementDescription.AutoSize = true;
            // 
            // labelAgreementPost
            // 
            this.labelAgreementPost.Location = new System.Drawing.Point(3, 2);
            this.labelAgreementPost.Name = "labelAgreementPost";
            this.labelAgreementPost.Size = new System.Drawing.Size(100, 13);
            this.labelAgreementPost.TabIndex = 21;
            this.labelAgreementPost.Text = "Agreements";
            this.labelAgreementPost.AutoSize = true;
            // 
            // listViewAgreementDocumentPost
            // 
            this.listViewAgreementDocumentPost.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader107,
            this.columnHeader108,
            this.columnHeader109,
            this.columnHeader110,
            this.columnHeader111});
            this.listViewAgreementDocumentPost.Location = new System.Drawing.Point(4, 18);
            this.listViewAgreementDocumentPost.Name = "listViewAgreementDocumentPost";
            this.listViewAgreementDocumentPost.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewDocumentAgreementPost_ColumnClick);
            this.listViewAgreementDocumentPost.ItemActivate += new System.EventHandler(this.listViewDocumentAgreementPost_ItemActivate);
            this.listViewAgreementDocumentPost.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewAgreementPost_KeyDown);
            this.listViewAgreementDocumentPost.Size = new System.Drawing.Size(454, 128);
            this.listViewAgreementDocumentPost.TabIndex = 1;
            this.listViewAgreementDocumentPost.View = System.Windows.Forms.View.Details;
            this.listViewAgreementDocumentPost.FullRowSelect = true;
            // 
            // columnHeader107
            // 
            this.columnHeader107.Name = "columnHeader107";
            this.columnHeader107.Text = "Agreement Document Post Order Number";
            // 
            // columnHeader108
            // 
            this.columnHeader108.Name = "columnHeader108";
            this.columnHeader108.Text = "Agreement Document Post Number";
            // 
            // columnHeader109
            // 
            this.columnHeader109.Name = "columnHeader109";
            this.columnHeader109.Text = "Agreement Document Post Name";
            // 
            // columnHeader110
            // 
            this.columnHeader110.Name = "columnHeader110";
            this.columnHeader110.Text = "Agreement Document Post Date";
            // 
            // columnHeader111
            // 
            this.columnHeader111.Name = "columnHeader111";
            this.columnHeader111.Text = "Agreement Document Post Description";
            // 
            // groupBoxAgreementDocumentSearch
            // 
            this.groupBoxAgreementDocumentSearch.Controls.Add(this.checkBoxAgreementDocumentSearchDate);
            this.groupBoxAgreementDocumentSearch.Controls.Add(this.dateTimePickerAgreementDocumentSearchFrom);
            this.groupBoxAgreementDocumentSearch.Controls.Add(this.labelAgreementDocumentSearchDate);
            this.groupBoxAgreementDocumentSearch.Controls.Add(this.dateTimePickerAgreementDocumentSearchTo);
            this.groupBoxAgreementDocumentSearch.Controls.Add(this.buttonAgreementAdvancedSearch);
            this.groupBoxAgreementDocumentSearch.Controls.Add(this.buttonAgreementDocumentSearch);
            this.groupBoxAgreementDocumentSearch.Location = new System.Drawing.Point(4, 3);
            this.groupBoxAgreementDocumentSearch.Name = "groupBoxAgreementDocumentSearch";
            this.groupBoxAgreementDocumentSearch.Size = new System.Drawing.Size(916, 43);
            this.groupBoxAgreementDocumentSearch.TabIndex = 3;
            this.groupBoxAgreementDocumentSearch.Text = "Search";
            // 
            // checkBoxAgreementDocumentSearchDate
            // 
            this.checkBoxAgreementDocumentSearchDate.Location = new System.Drawing.Point(8, 17);
            this.checkBoxAgreementDocumentSearchDate.Name = "checkBoxAgreementDocumentSearchDate";
            this.checkBoxAgreementDocumentSearchDate.Size = new System.Drawing.Size(100, 17);
            this.checkBoxAgreementDocumentSearchDate.TabIndex = 0;
            this.checkBoxAgreementDocumentSearchDate.Text = "Date";
            this.checkBoxAgreementDocumentSearchDate.AutoSize = true;
            // 
            // dateTimePickerAgreementDocumentSearchFrom
            // 
            this.dateTimePickerAgreementDocumentSearchFrom.Location = new System.Drawing.Point(70, 14);
            this.dateTimePickerAgreementDocumentSearchFrom.Name = "dateTimePickerAgreementDocumentSearchFrom";
            this.dateTimePickerAgreementDocumentSearchFrom.ValueChanged += new System.EventHandler(this.dateTimePickerAgreementSearchDateFrom_ValueChanged);
            this.dateTimePickerAgreementDocumentSearchFrom.Size = new System.Drawing.Size(200, 20);
            this.dateTimePickerAgreementDocumentSearchFrom.TabIndex = 1;
            // 
            // buttonAgreementDocumentSearch
            // 
            this.buttonAgreementDocumentSearch.Location = new System.Drawing.Point(822, 14);
            this.buttonAgreementDocumentSearch.Name = "buttonAgreementDocumentSearch";
            this.buttonAgreementDocumentSearch.Click += new System.EventHandler(this.buttonAgreementSearch_Click);
            this.buttonAgreementDocumentSearch.Size = new System.Drawing.Size(75, 23);
            this.buttonAgreementDocumentSearch.TabIndex = 2;
            this.buttonAgreementDocumentSearch.Text = "Search";
            // 
            // labelAgreementDocumentSearchDate
            // 
            this.labelAgreementDocumentSearchDate.Location = new System.Drawing.Point(276, 17);
            this.labelAgreementDocumentSearchDate.Name = "labelAgreementDocumentSearchDate";
            this.labelAgreementDocumentSearchDate.Size = new System.Drawing.Size(100, 13);
            this.labelAgreementDocumentSearchDate.TabIndex = 3;
            this.labelAgreementDocumentSearchDate.Text = "-";
            this.labelAgreementDocumentSearchDate.AutoSize = true;
            // 
            // dateTimePickerAgreementDocumentSearchTo
            // 
            this.dateTimePickerAgreementDocumentSearchTo.Location = new System.Drawing.Point(290, 14);
            this.dateTimePickerAgreementDocumentSearchTo.Name = "dateTimePickerAgreementDocumentSearchTo";
            this.dateTimePickerAgreementDocumentSearchTo.Size = new System.Drawing.Size(200, 20);
            this.dateTimePickerAgreementDocumentSearchTo.TabIndex = 4;
            // 
            // listViewAgreementDocument
            // 
            this.listViewAgreementDocument.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader116,
            this.columnHeader117,
            this.columnHeader118,
            this.columnHeader119,
            this.columnHeader120,
            this.columnHeader121});
            this.listViewAgreementDocument.Location = new System.Drawing.Point(4, 49);
            this.listViewAgreementDocument.Name = "listViewAgreementDocument";
            this.listViewAgreementDocument.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewAgreement_ColumnClick);
            this.listViewAgreementDocument.ItemActivate += new System.EventHandler(this.listViewDocumentAgreement_ItemActivate);
            this.listViewAgreementDocument.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewAgreement_KeyDown);
            this.listViewAgreementDocument.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewAgreement_MouseDown);
            this.listViewAgreementDocument.Size = new System.Drawing.Size(918, 184);
            this.listViewAgreementDocument.TabIndex = 1;
            this.listViewAgreementDocument.View = System.Windows.Forms.View.Details;
            this.listViewAgreementDocument.FullRowSelect = true;
            // 
            // columnHeader116
            // 
            this.columnHeader116.Name = "columnHeader116";
            this.columnHeader116.Text = "Agreement Document Number";
            // 
            // columnHeader117
            // 
            this.columnHeader117.Name = "columnHeader117";
            this.columnHeader117.Text = "Agreement Document Date";
            // 
            // columnHeader118
            // 
            this.columnHeader118.Name = "columnHeader118";
            this.columnHeader118.Text = "Agreement Document Customer Number";
            // 
            // columnHeader119
            // 
            this.columnHeader119.Name = "columnHeader119";
            this.columnHeader119.Text = "Agreement Document Name";
            // 
            // comboBoxAgreementCurrency
            // 
            this.comboBoxAgreementCurrency.Location = new System.Drawing.Point(254, 45);
            this.comboBoxAgreementCurrency.Name = "comboBoxAgreementCurrency";
            this.comboBoxAgreementCurrency.Size = new System.Drawing.Size(110, 21);
            this.comboBoxAgreementCurrency.TabIndex = 22;
            this.comboBoxAgreementCurrency.EnabledChanged += new System.EventHandler(this.comboBoxAgreementCurrency_EnabledChanged);
            this.comboBoxAgreementCurrency.TextChanged += new System.EventHandler(this.comboBoxAgreementCurrency_TextChanged);
            // 
            // labelAgreementCurrency
            // 
            this.labelAgreementCurrency.Location = new System.Drawing.Point(196, 48);
            this.labelAgreementCurrency.Name = "labelAgreementCurrency";
            this.labelAgreementCurrency.Size = new System.Drawing.Size(100, 13);
            this.labelAgreementCurrency.TabIndex = 23;
            this.labelAgreementCurrency.Text = "Currency";
            this.labelAgreementCurrency.AutoSize = true;
            // 
            // checkBoxAgreementTerminated
            // 
            this.checkBoxAgreementTerminated.Location = new System.Drawing.Point(254, 98);
            this.checkBoxAgreementTerminated.Name = "checkBoxAgreementTerminated";
            this.checkBoxAgreementTerminated.Size = new System.Drawing.Size(100, 17);
            this.checkBoxAgreementTerminated.TabIndex = 24;
            this.checkBoxAgreementTerminated.Text = "Terminated";
            this.checkBoxAgreementTerminated.AutoSize = true;
            this.checkBoxAgreementTerminated.CheckedChanged += new System.EventHandler(this.checkBoxAgreementTerminated_CheckedChanged);
            // 
            // buttonOrderServiceAdvancedSearch
            // 
            this.buttonOrderServiceAdvancedSearch.Location = new System.Drawing.Point(988, 14);
            this.buttonOrderServiceAdvancedSearch.Name = "buttonOrderServiceAdvancedSearch";
            this.buttonOrderServiceAdvancedSearch.Size = new System.Drawing.Size(108, 23);
            this.buttonOrderServiceAdvancedSearch.TabIndex = 36;
            this.buttonOrderServiceAdvancedSearch.Text = "Advanced Search";
            this.buttonOrderServiceAdvancedSearch.Click += new System.EventHandler(this.buttonOrderServiceAdvancedSearch_Click);
            // 
            // buttonOrderFeeAdvancedSearch
            // 
            this.buttonOrderFeeAdvancedSearch.Location = new System.Drawing.Point(988, 14);
            this.buttonOrderFeeAdvancedSearch.Name = "buttonOrderFeeAdvancedSearch";
            this.buttonOrderFeeAdvancedSearch.Size = new System.Drawing.Size(108, 23);
            this.buttonOrderFeeAdvancedSearch.TabIndex = 25;
            this.buttonOrderFeeAdvancedSearch.Text = "Advanced Search";
            this.buttonOrderFeeAdvancedSearch.Click += new System.EventHandler(this.buttonOrderFeeAdvancedSearch_Click);
            // 
            // buttonBillAdvancedSearch
            // 
            this.buttonBillAdvancedSearch.Name = "buttonBillAdvancedSearch";
            this.buttonBillAdvancedSearch.Size = new System.Drawing.Size(108, 23);
            this.buttonBillAdvancedSearch.TabIndex = 57;
            this.buttonBillAdvancedSearch.Text = "Advanced Search";
            this.buttonBillAdvancedSearch.Click += new System.EventHandler(this.buttonBillAdvancedSearch_Click);
            // 
            // buttonBillRemindAdvancedSearch
            // 
            this.buttonBillRemindAdvancedSearch.Name = "buttonBillRemindAdvancedSearch";
            this.buttonBillRemindAdvancedSearch.Size = new System.Drawing.Size(108, 23);
            this.buttonBillRemindAdvancedSearch.TabIndex = 41;
            this.buttonBillRemindAdvancedSearch.Text = "Advanced Search";
            this.buttonBillRemindAdvancedSearch.Click += new System.EventHandler(this.buttonBillRemindAdvancedSearch_Click);
            // 
            // buttonCreditBillAdvancedSearch
            // 
            this.buttonCreditBillAdvancedSearch.Name = "buttonCreditBillAdvancedSearch";
            this.buttonCreditBillAdvancedSearch.Size = new System.Drawing.Size(108, 23);
            this.buttonCreditBillAdvancedSearch.TabIndex = 28;
            this.buttonCreditBillAdvancedSearch.Text = "Advanced Search";
            this.buttonCreditBillAdvancedSearch.Click += new System.EventHandler(this.buttonCreditBillAdvancedSearch_Click);
            // 
            // buttonDocumentAdvancedSearch
            // 
            this.buttonDocumentAdvancedSearch.Location = new System.Drawing.Point(711, 14);
            this.buttonDocumentAdvancedSearch.Name = "buttonDocumentAdvancedSearch";
            this.buttonDocumentAdvancedSearch.Size = new System.Drawing.Size(105, 23);
            this.buttonDocumentAdvancedSearch.TabIndex = 22;
            this.buttonDocumentAdvancedSearch.Text = "Advanced Search";
            this.buttonDocumentAdvancedSearch.Click += new System.EventHandler(this.buttonDocumentAdvancedSearch_Click);
            // 
            // buttonAgreementAdvancedSearch
            // 
            this.buttonAgreementAdvancedSearch.Location = new System.Drawing.Point(711, 14);
            this.buttonAgreementAdvancedSearch.Name = "buttonAgreementAdvancedSearch";
            this.buttonAgreementAdvancedSearch.Size = new System.Drawing.Size(105, 23);
            this.buttonAgreementAdvancedSearch.TabIndex = 25;
            this.buttonAgreementAdvancedSearch.Text = "Advanced Search";
            this.buttonAgreementAdvancedSearch.Click += new System.EventHandler(this.buttonAgreementAdvancedSearch_Click);
            // 
            // buttonCancelConfirmAdvancedSearch
            // 
            this.buttonCancelConfirmAdvancedSearch.Location = new System.Drawing.Point(711, 14);
            this.buttonCancelConfirmAdvancedSearch.Name = "buttonCancelConfirmAdvancedSearch";
            this.buttonCancelConfirmAdvancedSearch.Size = new System.Drawing.Size(105, 23);
            this.buttonCancelConfirmAdvancedSearch.TabIndex = 23;
            this.buttonCancelConfirmAdvancedSearch.Text = "Advanced Search";
            this.buttonCancelConfirmAdvancedSearch.Click += new System.EventHandler(this.buttonCancelConfirmAdvancedSearch_Click);
            // 
            // comboBoxSearch
            // 
            this.comboBoxSearch.Location = new System.Drawing.Point(794, 30);
            this.comboBoxSearch.Name = "comboBoxSearch";
            this.comboBoxSearch.TabIndex = 3;
            this.comboBoxSearch.Enter += new System.EventHandler(this.comboBoxSearch_Enter);
            this.comboBoxSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxSearch_KeyDown);
            this.comboBoxSearch.Leave += new System.EventHandler(this.comboBoxSearch_Leave);
            this.comboBoxSearch.SelectionChangeCommitted += new System.EventHandler(this.comboBoxSearch_SelectionChangeCommitted);
            this.comboBoxSearch.TextChanged += new System.EventHandler(this.comboBoxSearch_TextChanged);
            // 
            // buttonSearch
            // 
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(75, 23);
            this.buttonSearch.TabIndex = 4;
            this.buttonSearch.Text = "Search";
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // ToolStripMenuItemMassUpdate
            // 
            this.ToolStripMenuItemMassUpdate.Name = "ToolStripMenuItemMassUpdate";
            this.ToolStripMenuItemMassUpdate.Text = "Mass Update";
            this.ToolStripMenuItemMassUpdate.EnabledChanged += new System.EventHandler(this.ToolStripMenuItemMassUpdate_EnabledChanged);
            this.ToolStripMenuItemMassUpdate.Click += new System.EventHandler(this.ToolStripMenuItemMassUpdate_Click);
            // 
            // checkBoxPrintFileIgnore
            // 
            this.checkBoxPrintFileIgnore.Location = new System.Drawing.Point(486, 191);
            this.checkBoxPrintFileIgnore.Name = "checkBoxPrintFileIgnore";
            this.checkBoxPrintFileIgnore.Size = new System.Drawing.Size(100, 17);
            this.checkBoxPrintFileIgnore.TabIndex = 25;
            this.checkBoxPrintFileIgnore.Text = "Print File Ignore";
            this.checkBoxPrintFileIgnore.AutoSize = true;
            this.checkBoxPrintFileIgnore.CheckedChanged += new System.EventHandler(this.checkBoxPrintFileIgnore_CheckedChanged);
            // 
            // checkBoxPrintIgnore
            // 
            this.checkBoxPrintIgnore.Location = new System.Drawing.Point(326, 191);
            this.checkBoxPrintIgnore.Name = "checkBoxPrintIgnore";
            this.checkBoxPrintIgnore.Size = new System.Drawing.Size(100, 17);
            this.checkBoxPrintIgnore.TabIndex = 26;
            this.checkBoxPrintIgnore.Text = "Print Ignore";
            this.checkBoxPrintIgnore.AutoSize = true;
            this.checkBoxPrintIgnore.CheckedChanged += new System.EventHandler(this.checkBoxPrintIgnore_CheckedChanged);
            // 
            // checkBoxBillRemindIgnore
            // 
            this.checkBoxBillRemindIgnore.Location = new System.Drawing.Point(646, 191);
            this.checkBoxBillRemindIgnore.Name = "checkBoxBillRemindIgnore";
            this.checkBoxBillRemindIgnore.Size = new System.Drawing.Size(100, 17);
            this.checkBoxBillRemindIgnore.TabIndex = 27;
            this.checkBoxBillRemindIgnore.Text = "Bill Remind Ignore";
            this.checkBoxBillRemindIgnore.AutoSize = true;
            this.checkBoxBillRemindIgnore.CheckedChanged += new System.EventHandler(this.checkBoxBillRemindIgnore_CheckedChanged);
            // 
            // comboBoxCustomerSearchGroup
            // 
            this.comboBoxCustomerSearchGroup.Location = new System.Drawing.Point(520, 14);
            this.comboBoxCustomerSearchGroup.Name = "comboBoxCustomerSearchGroup";
            this.comboBoxCustomerSearchGroup.Size = new System.Drawing.Size(246, 21);
            this.comboBoxCustomerSearchGroup.TabIndex = 1;
            // 
            // labelCustomerSearchGroup
            // 
            this.labelCustomerSearchGroup.Location = new System.Drawing.Point(400, 19);
            this.labelCustomerSearchGroup.Name = "labelCustomerSearchGroup";
            this.labelCustomerSearchGroup.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerSearchGroup.TabIndex = 17;
            this.labelCustomerSearchGroup.Text = "Group";
            this.labelCustomerSearchGroup.AutoSize = true;
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            // 
            // ToolStripMenuItemChangePassword
            // 
            this.ToolStripMenuItemChangePassword.Name = "ToolStripMenuItemChangePassword";
            this.ToolStripMenuItemChangePassword.Text = "Change Password";
            this.ToolStripMenuItemChangePassword.Click += new System.EventHandler(this.ToolStripMenuItemChangePassword_Click);
            // 
            // buttonDocumentNote
            // 
            this.buttonDocumentNote.Location = new System.Drawing.Point(757, 35);
            this.buttonDocumentNote.Name = "buttonDocumentNote";
            this.buttonDocumentNote.Size = new System.Drawing.Size(85, 23);
            this.buttonDocumentNote.TabIndex = 23;
            this.buttonDocumentNote.Text = "Note";
            this.buttonDocumentNote.Click += new System.EventHandler(this.buttonDocumentNote_Click);
            this.buttonDocumentNote.EnabledChanged += new System.EventHandler(this.buttonDocumentNote_EnabledChanged);
            // 
            // buttonAgreementNote
            // 
            this.buttonAgreementNote.Location = new System.Drawing.Point(757, 64);
            this.buttonAgreementNote.Name = "buttonAgreementNote";
            this.buttonAgreementNote.Size = new System.Drawing.Size(85, 23);
            this.buttonAgreementNote.TabIndex = 26;
            this.buttonAgreementNote.Text = "Note";
            this.buttonAgreementNote.Click += new System.EventHandler(this.buttonAgreementNote_Click);
            this.buttonAgreementNote.EnabledChanged += new System.EventHandler(this.buttonAgreementNote_EnabledChanged);
            // 
            // buttonCancelConfirmNote
            // 
            this.buttonCancelConfirmNote.Location = new System.Drawing.Point(757, 64);
            this.buttonCancelConfirmNote.Name = "buttonCancelConfirmNote";
            this.buttonCancelConfirmNote.Size = new System.Drawing.Size(85, 23);
            this.buttonCancelConfirmNote.TabIndex = 24;
            this.buttonCancelConfirmNote.Text = "Note";
            this.buttonCancelConfirmNote.Click += new System.EventHandler(this.buttonCancelConfirmNote_Click);
            this.buttonCancelConfirmNote.EnabledChanged += new System.EventHandler(this.buttonCancelConfirmNote_EnabledChanged);
            // 
            // buttonPaymentNote
            // 
            this.buttonPaymentNote.Name = "buttonPaymentNote";
            this.buttonPaymentNote.Size = new System.Drawing.Size(88, 23);
            this.buttonPaymentNote.TabIndex = 31;
            this.buttonPaymentNote.Text = "Note";
            this.buttonPaymentNote.Click += new System.EventHandler(this.buttonPaymentNote_Click);
            this.buttonPaymentNote.EnabledChanged += new System.EventHandler(this.buttonPaymentNote_EnabledChanged);
            // 
            // ToolStripMenuItemAddNote
            // 
            this.ToolStripMenuItemAddNote.Name = "ToolStripMenuItemAddNote";
            this.ToolStripMenuItemAddNote.Text = "Add Note";
            this.ToolStripMenuItemAddNote.Click += new System.EventHandler(this.ToolStripMenuItemAddNote_Click);
            this.ToolStripMenuItemAddNote.EnabledChanged += new System.EventHandler(this.ToolStripMenuItemAddNote_EnabledChanged);
            // 
            // ToolStripMenuItemLogText
            // 
            this.ToolStripMenuItemLogText.Name = "ToolStripMenuItemLogText";
            this.ToolStripMenuItemLogText.Text = "Log Text";
            this.ToolStripMenuItemLogText.Click += new System.EventHandler(this.logToolStripMenuItem_Click);
            // 
            // ToolStripMenuItemLogTransaction
            // 
            this.ToolStripMenuItemLogTransaction.Name = "ToolStripMenuItemLogTransaction";
            this.ToolStripMenuItemLogTransaction.Text = "Log Transaction";
            this.ToolStripMenuItemLogTransaction.Click += new System.EventHandler(this.ToolStripMenuItemLogTransaction_Click);
            // 
            // ToolStripMenuItemLogError
            // 
            this.ToolStripMenuItemLogError.Name = "ToolStripMenuItemLogError";
            this.ToolStripMenuItemLogError.Text = "Log Error";
            this.ToolStripMenuItemLogError.Click += new System.EventHandler(this.ToolStripMenuItemLogError_Click);
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            // 
            // ToolStripMenuItemBackup
            // 
            this.ToolStripMenuItemBackup.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemDatabaseBackup,
            this.ToolStripMenuItemBackupFiles,
            this.ToolStripMenuItemBackupToFile,
            this.toolStripMenuItemFastBackupPerform,
            this.toolStripMenuItemFastBackupRestore});
            this.ToolStripMenuItemBackup.Name = "ToolStripMenuItemBackup";
            this.ToolStripMenuItemBackup.Text = "Backup";
            // 
            // ToolStripMenuItemDatabaseBackup
            // 
            this.ToolStripMenuItemDatabaseBackup.Name = "ToolStripMenuItemDatabaseBackup";
            this.ToolStripMenuItemDatabaseBackup.Text = "Database Backup";
            this.ToolStripMenuItemDatabaseBackup.Click += new System.EventHandler(this.ToolStripMenuItemDatabaseBackup_Click);
            // 
            // ToolStripMenuItemBackupFiles
            // 
            this.ToolStripMenuItemBackupFiles.Name = "ToolStripMenuItemBackupFiles";
            this.ToolStripMenuItemBackupFiles.Text = "Backup Files";
            this.ToolStripMenuItemBackupFiles.Click += new System.EventHandler(this.ToolStripMenuItemBackupFiles_Click);
            // 
            // ToolStripMenuItemVerificationTemplate
            // 
            this.ToolStripMenuItemVerificationTemplate.Name = "ToolStripMenuItemVerificationTemplate";
            this.ToolStripMenuItemVerificationTemplate.Text = "Verification Template";
            this.ToolStripMenuItemVerificationTemplate.Click += new System.EventHandler(this.mallarToolStripMenuItem_Click);
            // 
            // toolStripMenuItemVerify
            // 
            this.toolStripMenuItemVerify.Name = "toolStripMenuItemVerify";
            this.toolStripMenuItemVerify.Text = "Verify";
            this.toolStripMenuItemVerify.Click += new System.EventHandler(this.toolStripMenuItemVerify_Click);
            // 
            // toolStripMenuItemVerificationYear
            // 
            this.toolStripMenuItemVerificationYear.Name = "toolStripMenuItemVerificationYear";
            this.toolStripMenuItemVerificationYear.Text = "Verification Year";
            this.toolStripMenuItemVerificationYear.Click += new System.EventHandler(this.toolStripMenuItemVerificationYear_Click);
            // 
            // backgroundWorkerEmail
            // 
            this.backgroundWorkerEmail.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerEmail_DoWork);
            this.backgroundWorkerEmail.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerEmail_RunWorkerCompleted);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(526, 20);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 5;
            this.button2.Text = "Button2";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            this.button2.Click += new System.EventHandler(this.button2_Click_1);
            // 
            // ToolStripMenuItemEmail
            // 
            this.ToolStripMenuItemEmail.Name = "ToolStripMenuItemEmail";
            this.ToolStripMenuItemEmail.Text = "Email";
            this.ToolStripMenuItemEmail.Click += new System.EventHandler(this.ToolStripMenuItemEmail_Click);
            // 
            // ToolStripMenuItemMainEmail
            // 
            this.ToolStripMenuItemMainEmail.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemEmail,
            this.ToolStripMenuItemEmailShow,
            this.ToolStripMenuItemEmailSend,
            this.toolStripMenuItemEmailSendNow});
            this.ToolStripMenuItemMainEmail.Name = "ToolStripMenuItemMainEmail";
            this.ToolStripMenuItemMainEmail.Text = "Main Email";
            // 
            // ToolStripMenuItemEmailShow
            // 
            this.ToolStripMenuItemEmailShow.Name = "ToolStripMenuItemEmailShow";
            this.ToolStripMenuItemEmailShow.Text = "Email Show";
            this.ToolStripMenuItemEmailShow.Click += new System.EventHandler(this.ToolStripMenuItemEmailShow_Click);
            // 
            // ToolStripMenuItemEmailSend
            // 
            this.ToolStripMenuItemEmailSend.Name = "ToolStripMenuItemEmailSend";
            this.ToolStripMenuItemEmailSend.Text = "Email Send";
            this.ToolStripMenuItemEmailSend.Click += new System.EventHandler(this.ToolStripMenuItemEmailSend_Click);
            // 
            // timerEmail
            // 
            this.timerEmail.Tick += new System.EventHandler(this.timerEmail_Tick);
            // 
            // columnHeader120
            // 
            this.columnHeader120.Name = "columnHeader120";
            this.columnHeader120.Text = "Agreement Document Organisation Number";
            // 
            // columnHeader121
            // 
            this.columnHeader121.Name = "columnHeader121";
            this.columnHeader121.Text = "Agreement Document Title";
            // 
            // columnHeader122
            // 
            this.columnHeader122.Name = "columnHeader122";
            this.columnHeader122.Text = "Column Header122";
            // 
            // toolStripMenuItemCurrent
            // 
            this.toolStripMenuItemCurrent.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCurrentTicket});
            this.toolStripMenuItemCurrent.Name = "toolStripMenuItemCurrent";
            this.toolStripMenuItemCurrent.Text = "Current";
            this.toolStripMenuItemCurrent.DropDownOpening += new System.EventHandler(this.toolStripMenuItemCurrent_DropDownOpening);
            // 
            // ToolStripMenuItemHistory
            // 
            this.ToolStripMenuItemHistory.Name = "ToolStripMenuItemHistory";
            this.ToolStripMenuItemHistory.Text = "History";
            this.ToolStripMenuItemHistory.Click += new System.EventHandler(this.ToolStripMenuItemHistory_Click);
            // 
            // columnHeader33
            // 
            this.columnHeader33.Name = "columnHeader33";
            this.columnHeader33.Text = "Column Header33";
            // 
            // columnHeader34
            // 
            this.columnHeader34.Name = "columnHeader34";
            this.columnHeader34.Text = "Column Header34";
            // 
            // columnHeader35
            // 
            this.columnHeader35.Name = "columnHeader35";
            this.columnHeader35.Text = "Column Header35";
            // 
            // columnHeader36
            // 
            this.columnHeader36.Name = "columnHeader36";
            this.columnHeader36.Text = "Column Header36";
            // 
            // buttonPaymentInfo
            // 
            this.buttonPaymentInfo.Name = "buttonPaymentInfo";
            this.buttonPaymentInfo.Size = new System.Drawing.Size(88, 23);
            this.buttonPaymentInfo.TabIndex = 0;
            this.buttonPaymentInfo.Text = "Info";
            this.buttonPaymentInfo.Click += new System.EventHandler(this.buttonPaymentInfo_Click);
            // 
            // textBoxPaymentOcr2
            // 
            this.textBoxPaymentOcr2.Location = new System.Drawing.Point(110, 107);
            this.textBoxPaymentOcr2.Name = "textBoxPaymentOcr2";
            this.textBoxPaymentOcr2.Size = new System.Drawing.Size(150, 20);
            this.textBoxPaymentOcr2.TabIndex = 32;
            this.textBoxPaymentOcr2.TextChanged += new System.EventHandler(this.textBoxPaymentOcr2_TextChanged);
            // 
            // labelPaymentOcr2
            // 
            this.labelPaymentOcr2.Location = new System.Drawing.Point(6, 110);
            this.labelPaymentOcr2.Name = "labelPaymentOcr2";
            this.labelPaymentOcr2.Size = new System.Drawing.Size(100, 13);
            this.labelPaymentOcr2.TabIndex = 33;
            this.labelPaymentOcr2.Text = "OCR";
            this.labelPaymentOcr2.AutoSize = true;
            // 
            // ToolStripMenuItemDocument
            // 
            this.ToolStripMenuItemDocument.Name = "ToolStripMenuItemDocument";
            this.ToolStripMenuItemDocument.Text = "Document";
            this.ToolStripMenuItemDocument.Click += new System.EventHandler(this.ToolStripMenuItemDocument_Click);
            // 
            // buttonPaymentAdvancedSearch
            // 
            this.buttonPaymentAdvancedSearch.Name = "buttonPaymentAdvancedSearch";
            this.buttonPaymentAdvancedSearch.Size = new System.Drawing.Size(108, 23);
            this.buttonPaymentAdvancedSearch.TabIndex = 34;
            this.buttonPaymentAdvancedSearch.Text = "Advanced Search";
            this.buttonPaymentAdvancedSearch.Click += new System.EventHandler(this.buttonPaymentAdvancedSearch_Click);
            // 
            // dateTimePickerMainTicketFollowUp
            // 
            this.dateTimePickerMainTicketFollowUp.Location = new System.Drawing.Point(512, 99);
            this.dateTimePickerMainTicketFollowUp.Name = "dateTimePickerMainTicketFollowUp";
            this.dateTimePickerMainTicketFollowUp.Size = new System.Drawing.Size(165, 20);
            this.dateTimePickerMainTicketFollowUp.TabIndex = 15;
            this.dateTimePickerMainTicketFollowUp.ValueChanged += new System.EventHandler(this.dateTimePickerMainTicketFollowUp_ValueChanged);
            // 
            // checkBoxMainTicketFollowUp
            // 
            this.checkBoxMainTicketFollowUp.Location = new System.Drawing.Point(436, 101);
            this.checkBoxMainTicketFollowUp.Name = "checkBoxMainTicketFollowUp";
            this.checkBoxMainTicketFollowUp.Size = new System.Drawing.Size(100, 17);
            this.checkBoxMainTicketFollowUp.TabIndex = 16;
            this.checkBoxMainTicketFollowUp.Text = "Follow up";
            this.checkBoxMainTicketFollowUp.AutoSize = true;
            this.checkBoxMainTicketFollowUp.CheckedChanged += new System.EventHandler(this.checkBoxMainTicketFollowUp_CheckedChanged);
            // 
            // comboBoxMainTicketOurReference
            // 
            this.comboBoxMainTicketOurReference.Location = new System.Drawing.Point(512, 71);
            this.comboBoxMainTicketOurReference.Name = "comboBoxMainTicketOurReference";
            this.comboBoxMainTicketOurReference.Size = new System.Drawing.Size(121, 21);
            this.comboBoxMainTicketOurReference.TabIndex = 17;
            this.comboBoxMainTicketOurReference.SelectionChangeCommitted += new System.EventHandler(this.comboBoxMainTicketOurReference_SelectionChangeCommitted);
            // 
            // labelMainTicketOurReference
            // 
            this.labelMainTicketOurReference.Location = new System.Drawing.Point(436, 77);
            this.labelMainTicketOurReference.Name = "labelMainTicketOurReference";
            this.labelMainTicketOurReference.Size = new System.Drawing.Size(100, 13);
            this.labelMainTicketOurReference.TabIndex = 18;
            this.labelMainTicketOurReference.Text = "Our ref.";
            this.labelMainTicketOurReference.AutoSize = true;
            // 
            // columnHeader62
            // 
            this.columnHeader62.Name = "columnHeader62";
            this.columnHeader62.Text = "Column Header62";
            // 
            // columnHeader68
            // 
            this.columnHeader68.Name = "columnHeader68";
            this.columnHeader68.Text = "Column Header68";
            // 
            // columnHeader72
            // 
            this.columnHeader72.Name = "columnHeader72";
            this.columnHeader72.Text = "Column Header72";
            // 
            // columnHeader37
            // 
            this.columnHeader37.Name = "columnHeader37";
            this.columnHeader37.Text = "Column Header37";
            // 
            // columnHeader38
            // 
            this.columnHeader38.Name = "columnHeader38";
            this.columnHeader38.Text = "Column Header38";
            // 
            // columnHeader39
            // 
            this.columnHeader39.Name = "columnHeader39";
            this.columnHeader39.Text = "Column Header39";
            // 
            // columnHeader95
            // 
            this.columnHeader95.Name = "columnHeader95";
            this.columnHeader95.Text = "Column Header95";
            // 
            // columnHeader96
            // 
            this.columnHeader96.Name = "columnHeader96";
            this.columnHeader96.Text = "Column Header96";
            // 
            // columnHeader123
            // 
            this.columnHeader123.Name = "columnHeader123";
            this.columnHeader123.Text = "Column Header123";
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            // 
            // toolStripMenuItemTheme
            // 
            this.toolStripMenuItemTheme.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemThemeWindows,
            this.ToolStripMenuItemThemeText,
            this.toolStripMenuItemThemeDate});
            this.toolStripMenuItemTheme.Name = "toolStripMenuItemTheme";
            this.toolStripMenuItemTheme.Text = "Theme";
            // 
            // ToolStripMenuItemThemeWindows
            // 
            this.ToolStripMenuItemThemeWindows.Name = "ToolStripMenuItemThemeWindows";
            this.ToolStripMenuItemThemeWindows.Text = "Theme Windows";
            this.ToolStripMenuItemThemeWindows.Click += new System.EventHandler(this.ToolStripMenuItemThemeWindows_Click);
            // 
            // ToolStripMenuItemThemeText
            // 
            this.ToolStripMenuItemThemeText.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemThemeTextNormal,
            this.ToolStripMenuItemThemeTextLarger,
            this.ToolStripMenuItemThemeTextLargest});
            this.ToolStripMenuItemThemeText.Name = "ToolStripMenuItemThemeText";
            this.ToolStripMenuItemThemeText.Text = "Theme Text";
            // 
            // ToolStripMenuItemThemeTextNormal
            // 
            this.ToolStripMenuItemThemeTextNormal.Name = "ToolStripMenuItemThemeTextNormal";
            this.ToolStripMenuItemThemeTextNormal.Text = "Theme Text Normal";
            this.ToolStripMenuItemThemeTextNormal.Click += new System.EventHandler(this.ToolStripMenuItemThemeTextNormal_Click);
            // 
            // ToolStripMenuItemThemeTextLarger
            // 
            this.ToolStripMenuItemThemeTextLarger.Name = "ToolStripMenuItemThemeTextLarger";
            this.ToolStripMenuItemThemeTextLarger.Text = "Theme Text Larger";
            this.ToolStripMenuItemThemeTextLarger.Click += new System.EventHandler(this.ToolStripMenuItemThemeTextLarger_Click);
            // 
            // ToolStripMenuItemThemeTextLargest
            // 
            this.ToolStripMenuItemThemeTextLargest.Name = "ToolStripMenuItemThemeTextLargest";
            this.ToolStripMenuItemThemeTextLargest.Text = "Theme Text Largest";
            this.ToolStripMenuItemThemeTextLargest.Click += new System.EventHandler(this.ToolStripMenuItemThemeTextLargest_Click);
            // 
            // buttonTicketSearchAdvanced
            // 
            this.buttonTicketSearchAdvanced.Location = new System.Drawing.Point(1022, 14);
            this.buttonTicketSearchAdvanced.Name = "buttonTicketSearchAdvanced";
            this.buttonTicketSearchAdvanced.Size = new System.Drawing.Size(105, 23);
            this.buttonTicketSearchAdvanced.TabIndex = 19;
            this.buttonTicketSearchAdvanced.Text = "Advanced Search";
            this.buttonTicketSearchAdvanced.Click += new System.EventHandler(this.buttonTicketSearchAdvanced_Click);
            // 
            // buttonTicketSearchMine
            // 
            this.buttonTicketSearchMine.Location = new System.Drawing.Point(911, 14);
            this.buttonTicketSearchMine.Name = "buttonTicketSearchMine";
            this.buttonTicketSearchMine.Size = new System.Drawing.Size(105, 23);
            this.buttonTicketSearchMine.TabIndex = 20;
            this.buttonTicketSearchMine.Text = "Mine";
            this.buttonTicketSearchMine.Click += new System.EventHandler(this.buttonTicketSearchMine_Click);
            // 
            // buttonBillCredit
            // 
            this.buttonBillCredit.Name = "buttonBillCredit";
            this.buttonBillCredit.Size = new System.Drawing.Size(88, 23);
            this.buttonBillCredit.TabIndex = 58;
            this.buttonBillCredit.Text = "Credit";
            this.buttonBillCredit.Click += new System.EventHandler(this.buttonBillCredit_Click);
            this.buttonBillCredit.EnabledChanged += new System.EventHandler(this.buttonBillCredit_EnabledChanged);
            // 
            // toolStripMenuItemNumberOfRows
            // 
            this.toolStripMenuItemNumberOfRows.Name = "toolStripMenuItemNumberOfRows";
            this.toolStripMenuItemNumberOfRows.Text = "Number Of Rows";
            // 
            // ToolStripMenuItemSum
            // 
            this.ToolStripMenuItemSum.Name = "ToolStripMenuItemSum";
            this.ToolStripMenuItemSum.Text = "Sum";
            this.ToolStripMenuItemSum.Click += new System.EventHandler(this.ToolStripMenuItemSum_Click);
            // 
            // ToolStripMenuItemStatisticsDocuments
            // 
            this.ToolStripMenuItemStatisticsDocuments.Name = "ToolStripMenuItemStatisticsDocuments";
            this.ToolStripMenuItemStatisticsDocuments.Text = "Statistics Documents";
            this.ToolStripMenuItemStatisticsDocuments.Click += new System.EventHandler(this.ToolStripMenuItemStatisticsDocuments_Click);
            this.ToolStripMenuItemStatisticsDocuments.EnabledChanged += new System.EventHandler(this.ToolStripMenuItemStatisticsDocuments_EnabledChanged);
            // 
            // toolStripMenuItemShortHistory
            // 
            this.toolStripMenuItemShortHistory.Name = "toolStripMenuItemShortHistory";
            this.toolStripMenuItemShortHistory.Text = "Short History";
            // 
            // ToolStripMenuItemCurrentFiles
            // 
            this.ToolStripMenuItemCurrentFiles.Name = "ToolStripMenuItemCurrentFiles";
            this.ToolStripMenuItemCurrentFiles.Text = "Current Files";
            this.ToolStripMenuItemCurrentFiles.Click += new System.EventHandler(this.ToolStripMenuItemFileCurrent_Click);
            // 
            // timerUserLoggedIn
            // 
            this.timerUserLoggedIn.Interval = 60000;
            this.timerUserLoggedIn.Tick += new System.EventHandler(this.timerUserLoggedIn_Tick);
            // 
            // ToolStripMenuItemLoggedInUsers
            // 
            this.ToolStripMenuItemLoggedInUsers.Name = "ToolStripMenuItemLoggedInUsers";
            this.ToolStripMenuItemLoggedInUsers.Text = "Logged In Users";
            this.ToolStripMenuItemLoggedInUsers.Click += new System.EventHandler(this.ToolStripMenuItemLoggedInUsers_Click);
            this.ToolStripMenuItemLoggedInUsers.EnabledChanged += new System.EventHandler(this.ToolStripMenuItemLoggedInUsers_EnabledChanged);
            // 
            // backgroundWorkerUserLoggedIn
            // 
            this.backgroundWorkerUserLoggedIn.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerUserLoggedIn_DoWork);
            // 
            // checkBoxOrderAgreementKeepBilling
            // 
            this.checkBoxOrderAgreementKeepBilling.Location = new System.Drawing.Point(330, 42);
            this.checkBoxOrderAgreementKeepBilling.Name = "checkBoxOrderAgreementKeepBilling";
            this.checkBoxOrderAgreementKeepBilling.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOrderAgreementKeepBilling.TabIndex = 73;
            this.checkBoxOrderAgreementKeepBilling.Text = "Keep Billing";
            this.checkBoxOrderAgreementKeepBilling.AutoSize = true;
            this.checkBoxOrderAgreementKeepBilling.CheckedChanged += new System.EventHandler(this.checkBoxOrderAgreementKeepBilling_CheckedChanged);
            // 
            // columnHeader85
            // 
            this.columnHeader85.Name = "columnHeader85";
            this.columnHeader85.Text = "Column Header85";
            // 
            // toolStripMenuItemCreditBill
            // 
            this.toolStripMenuItemCreditBill.Name = "toolStripMenuItemCreditBill";
            this.toolStripMenuItemCreditBill.Text = "Credit Bill";
            this.toolStripMenuItemCreditBill.Click += new System.EventHandler(this.toolStripMenuItemCreditBill_Click);
            // 
            // toolTip
            // 
            // 
            // toolStripMenuItemShowToolTipListView
            // 
            this.toolStripMenuItemShowToolTipListView.Name = "toolStripMenuItemShowToolTipListView";
            this.toolStripMenuItemShowToolTipListView.Text = "Show Tool Tip List View";
            // 
            // toolStripComboBoxShowToolTipListView
            // 
            this.toolStripComboBoxShowToolTipListView.Name = "toolStripComboBoxShowToolTipListView";
            this.toolStripComboBoxShowToolTipListView.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxShowToolTipListView_SelectedIndexChanged);
            // 
            // toolStripMenuItemPrintDocuments
            // 
            this.toolStripMenuItemPrintDocuments.Name = "toolStripMenuItemPrintDocuments";
            this.toolStripMenuItemPrintDocuments.Text = "Print Documents";
            this.toolStripMenuItemPrintDocuments.Click += new System.EventHandler(this.toolStripMenuItemPrintDocuments_Click);
            // 
            // ToolStripMenuItemPrintCurrent
            // 
            this.ToolStripMenuItemPrintCurrent.Name = "ToolStripMenuItemPrintCurrent";
            this.ToolStripMenuItemPrintCurrent.Text = "Print Current";
            this.ToolStripMenuItemPrintCurrent.Click += new System.EventHandler(this.ToolStripMenuItemPrintCurrent_Click);
            // 
            // checkBoxPaymentImported
            // 
            this.checkBoxPaymentImported.Location = new System.Drawing.Point(580, 84);
            this.checkBoxPaymentImported.Name = "checkBoxPaymentImported";
            this.checkBoxPaymentImported.Size = new System.Drawing.Size(100, 17);
            this.checkBoxPaymentImported.TabIndex = 5;
            this.checkBoxPaymentImported.Text = "Imported";
            this.checkBoxPaymentImported.AutoSize = true;
            // 
            // checkBoxPaymentDoNotAccount
            // 
            this.checkBoxPaymentDoNotAccount.Location = new System.Drawing.Point(580, 61);
            this.checkBoxPaymentDoNotAccount.Name = "checkBoxPaymentDoNotAccount";
            this.checkBoxPaymentDoNotAccount.Size = new System.Drawing.Size(100, 17);
            this.checkBoxPaymentDoNotAccount.TabIndex = 35;
            this.checkBoxPaymentDoNotAccount.Text = "Do Not Account";
            this.checkBoxPaymentDoNotAccount.AutoSize = true;
            this.checkBoxPaymentDoNotAccount.EnabledChanged += new System.EventHandler(this.checkBoxPaymentDoNotAccount_EnabledChanged);
            // 
            // buttonBillCopyPost
            // 
            this.buttonBillCopyPost.Name = "buttonBillCopyPost";
            this.buttonBillCopyPost.Size = new System.Drawing.Size(88, 23);
            this.buttonBillCopyPost.TabIndex = 59;
            this.buttonBillCopyPost.Text = "Copy Post";
            this.buttonBillCopyPost.EnabledChanged += new System.EventHandler(this.buttonBillCopyPost_EnabledChanged);
            this.buttonBillCopyPost.Click += new System.EventHandler(this.buttonBillCopyPost_Click);
            // 
            // buttonBillPostMove
            // 
            this.buttonBillPostMove.Name = "buttonBillPostMove";
            this.buttonBillPostMove.Size = new System.Drawing.Size(88, 23);
            this.buttonBillPostMove.TabIndex = 60;
            this.buttonBillPostMove.Text = "Move Post";
            this.buttonBillPostMove.EnabledChanged += new System.EventHandler(this.buttonBillPostMove_EnabledChanged);
            this.buttonBillPostMove.Click += new System.EventHandler(this.buttonBillPostMove_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            // 
            // ToolStripMenuItemRegister
            // 
            this.ToolStripMenuItemRegister.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemRegisterNew,
            this.ToolStripMenuRegisterCurrent});
            this.ToolStripMenuItemRegister.Name = "ToolStripMenuItemRegister";
            this.ToolStripMenuItemRegister.Text = "Register";
            // 
            // buttonCustomerTicketNew
            // 
            this.buttonCustomerTicketNew.Location = new System.Drawing.Point(1101, 7);
            this.buttonCustomerTicketNew.Name = "buttonCustomerTicketNew";
            this.buttonCustomerTicketNew.Size = new System.Drawing.Size(89, 23);
            this.buttonCustomerTicketNew.TabIndex = 28;
            this.buttonCustomerTicketNew.Text = "New Ticket";
            this.buttonCustomerTicketNew.Click += new System.EventHandler(this.buttonCustomerTicketNew_Click);
            // 
            // buttonOrderAgreementOffer
            // 
            this.buttonOrderAgreementOffer.Location = new System.Drawing.Point(1125, 151);
            this.buttonOrderAgreementOffer.Name = "buttonOrderAgreementOffer";
            this.buttonOrderAgreementOffer.Size = new System.Drawing.Size(89, 23);
            this.buttonOrderAgreementOffer.TabIndex = 13;
            this.buttonOrderAgreementOffer.Text = "Offer";
            this.buttonOrderAgreementOffer.EnabledChanged += new System.EventHandler(this.buttonOrderAgreementOffer_EnabledChanged);
            this.buttonOrderAgreementOffer.Click += new System.EventHandler(this.buttonOrderOffer_Click);
            // 
            // tabPageOffer
            // 
            this.tabPageOffer.Controls.Add(this.buttonOfferNote);
            this.tabPageOffer.Controls.Add(this.buttonOfferComment);
            this.tabPageOffer.Controls.Add(this.buttonOfferClear);
            this.tabPageOffer.Controls.Add(this.buttonOfferDelete);
            this.tabPageOffer.Controls.Add(this.buttonOfferSaveChanges);
            this.tabPageOffer.Controls.Add(this.buttonOfferSaveNew);
            this.tabPageOffer.Controls.Add(this.groupBoxOfferInformation);
            this.groupBoxOfferInformation.Controls.Add(this.comboBoxOfferCurrency);
            this.groupBoxOfferInformation.Controls.Add(this.labelOfferCurrency);
            this.groupBoxOfferInformation.Controls.Add(this.textBoxOfferTitle);
            this.groupBoxOfferInformation.Controls.Add(this.labelOfferTitle);
            this.groupBoxOfferInformation.Controls.Add(this.textBoxOfferNumber);
            this.groupBoxOfferInformation.Controls.Add(this.labelOfferNumber);
            this.groupBoxOfferInformation.Controls.Add(this.checkBoxOfferTerminated);
            this.groupBoxOfferInformation.Controls.Add(this.labelOfferOurReference);
            this.groupBoxOfferInformation.Controls.Add(this.comboBoxOfferOurReference);
            this.groupBoxOfferInformation.Controls.Add(this.checkBoxOfferFinalised);
            this.groupBoxOfferInformation.Controls.Add(this.dateTimePickerOfferDate);
            this.groupBoxOfferInformation.Controls.Add(this.labelOfferDate);
            this.tabPageOffer.Controls.Add(this.groupBoxOfferCustomer);
            this.groupBoxOfferCustomer.Controls.Add(this.labelOfferYourReference);
            this.groupBoxOfferCustomer.Controls.Add(this.comboBoxOfferYourReference);
            this.groupBoxOfferCustomer.Controls.Add(this.labelOfferOrganisationNumber);
            this.groupBoxOfferCustomer.Controls.Add(this.comboBoxOfferOrganisationNumber);
            this.tabPageOffer.Controls.Add(this.splitContainer1);
            this.splitContainer2.Panel1.Controls.Add(this.labelOfferText);
            this.splitContainer2.Panel2.Controls.Add(this.labelOfferPosts);
            this.splitContainer1.Panel2.Controls.Add(this.groupBoxOfferSearch);
            this.tabPageOffer.Controls.Add(this.buttonOfferOrder);
            this.tabPageOffer.Controls.Add(this.buttonOfferBill);
            this.groupBoxOfferInformation.Controls.Add(this.dateTimePickerOfferDueDate);
            this.groupBoxOfferInformation.Controls.Add(this.labelOfferDueDate);
            this.groupBoxOfferCustomer.Controls.Add(this.labelOfferDeliveryTerms);
            this.groupBoxOfferCustomer.Controls.Add(this.comboBoxOfferDeliveryTerms);
            this.groupBoxOfferCustomer.Controls.Add(this.labelOfferTerms);
            this.groupBoxOfferCustomer.Controls.Add(this.comboBoxOfferTerms);
            this.groupBoxOfferCustomer.Controls.Add(this.labelOfferDelivery);
            this.groupBoxOfferCustomer.Controls.Add(this.comboBoxOfferDelivery);
            this.groupBoxOfferInformation.Controls.Add(this.dateTimePickerOfferDeliveryDate);
            this.groupBoxOfferInformation.Controls.Add(this.labelOfferDeliveryDate);
            this.tabPageOffer.Controls.Add(this.buttonOfferBill2);
            this.tabPageOffer.Name = "tabPageOffer";
            this.tabPageOffer.TabIndex = 5;
            this.tabPageOffer.Text = "Offer";
            this.tabPageOffer.UseVisualStyleBackColor = true;
            this.tabPageOffer.Click += new System.EventHandler(this.tabPageOffer_Click);
            // 
            // buttonOfferNote
            // 
            this.buttonOfferNote.Name = "buttonOfferNote";
            this.buttonOfferNote.Size = new System.Drawing.Size(88, 23);
            this.buttonOfferNote.TabIndex = 0;
            this.buttonOfferNote.Text = "Note";
            this.buttonOfferNote.EnabledChanged += new System.EventHandler(this.buttonOfferNote_EnabledChanged);
            this.buttonOfferNote.Click += new System.EventHandler(this.buttonOfferNote_Click);
            // 
            // buttonOfferComment
            // 
            this.buttonOfferComment.Name = "buttonOfferComment";
            this.buttonOfferComment.Size = new System.Drawing.Size(88, 23);
            this.buttonOfferComment.TabIndex = 1;
            this.buttonOfferComment.Text = "Comment";
            this.buttonOfferComment.EnabledChanged += new System.EventHandler(this.buttonOfferComment_EnabledChanged);
            this.buttonOfferComment.Click += new System.EventHandler(this.buttonOfferComment_Click);
            // 
            // buttonOfferClear
            // 
            this.buttonOfferClear.Name = "buttonOfferClear";
            this.buttonOfferClear.Size = new System.Drawing.Size(88, 23);
            this.buttonOfferClear.TabIndex = 2;
            this.buttonOfferClear.Text = "Clear";
            this.buttonOfferClear.Click += new System.EventHandler(this.buttonOfferClear_Click);
            // 
            // buttonOfferDelete
            // 
            this.buttonOfferDelete.Name = "buttonOfferDelete";
            this.buttonOfferDelete.Size = new System.Drawing.Size(88, 23);
            this.buttonOfferDelete.TabIndex = 3;
            this.buttonOfferDelete.Text = "Delete";
            this.buttonOfferDelete.Click += new System.EventHandler(this.buttonOfferDelete_Click);
            this.buttonOfferDelete.EnabledChanged += new System.EventHandler(this.buttonOfferDelete_EnabledChanged);
            // 
            // buttonOfferSaveChanges
            // 
            this.buttonOfferSaveChanges.Name = "buttonOfferSaveChanges";
            this.buttonOfferSaveChanges.Size = new System.Drawing.Size(88, 23);
            this.buttonOfferSaveChanges.TabIndex = 4;
            this.buttonOfferSaveChanges.Text = "Save Changes";
            this.buttonOfferSaveChanges.Click += new System.EventHandler(this.buttonOfferSaveChanges_Click);
            this.buttonOfferSaveChanges.EnabledChanged += new System.EventHandler(this.buttonOfferSaveChanges_EnabledChanged);
            // 
            // buttonOfferSaveNew
            // 
            this.buttonOfferSaveNew.Name = "buttonOfferSaveNew";
            this.buttonOfferSaveNew.Size = new System.Drawing.Size(88, 23);
            this.buttonOfferSaveNew.TabIndex = 5;
            this.buttonOfferSaveNew.Text = "Save New";
            this.buttonOfferSaveNew.Click += new System.EventHandler(this.buttonOfferSaveNew_Click);
            this.buttonOfferSaveNew.EnabledChanged += new System.EventHandler(this.buttonOfferSaveNew_EnabledChanged);
            // 
            // groupBoxOfferInformation
            // 
            this.groupBoxOfferInformation.Name = "groupBoxOfferInformation";
            this.groupBoxOfferInformation.Size = new System.Drawing.Size(400, 197);
            this.groupBoxOfferInformation.Location = new System.Drawing.Point(349, 3);
            this.groupBoxOfferInformation.TabIndex = 6;
            this.groupBoxOfferInformation.Text = "Offer";
            // 
            // comboBoxOfferCurrency
            // 
            this.comboBoxOfferCurrency.Location = new System.Drawing.Point(94, 165);
            this.comboBoxOfferCurrency.Name = "comboBoxOfferCurrency";
            this.comboBoxOfferCurrency.Size = new System.Drawing.Size(80, 21);
            this.comboBoxOfferCurrency.TabIndex = 7;
            // 
            // labelOfferCurrency
            // 
            this.labelOfferCurrency.Location = new System.Drawing.Point(6, 168);
            this.labelOfferCurrency.Name = "labelOfferCurrency";
            this.labelOfferCurrency.Size = new System.Drawing.Size(100, 13);
            this.labelOfferCurrency.TabIndex = 8;
            this.labelOfferCurrency.Text = "Currency";
            this.labelOfferCurrency.AutoSize = true;
            // 
            // textBoxOfferTitle
            // 
            this.textBoxOfferTitle.Location = new System.Drawing.Point(94, 21);
            this.textBoxOfferTitle.Name = "textBoxOfferTitle";
            this.textBoxOfferTitle.Size = new System.Drawing.Size(300, 20);
            this.textBoxOfferTitle.TabIndex = 9;
            // 
            // labelOfferTitle
            // 
            this.labelOfferTitle.Location = new System.Drawing.Point(6, 24);
            this.labelOfferTitle.Name = "labelOfferTitle";
            this.labelOfferTitle.Size = new System.Drawing.Size(100, 13);
            this.labelOfferTitle.TabIndex = 10;
            this.labelOfferTitle.Text = "Title";
            this.labelOfferTitle.AutoSize = true;
            // 
            // textBoxOfferNumber
            // 
            this.textBoxOfferNumber.Location = new System.Drawing.Point(94, 45);
            this.textBoxOfferNumber.Name = "textBoxOfferNumber";
            this.textBoxOfferNumber.Size = new System.Drawing.Size(130, 20);
            this.textBoxOfferNumber.TabIndex = 11;
            // 
            // labelOfferNumber
            // 
            this.labelOfferNumber.Location = new System.Drawing.Point(6, 48);
            this.labelOfferNumber.Name = "labelOfferNumber";
            this.labelOfferNumber.Size = new System.Drawing.Size(100, 13);
            this.labelOfferNumber.TabIndex = 12;
            this.labelOfferNumber.Text = "Number";
            this.labelOfferNumber.AutoSize = true;
            // 
            // checkBoxOfferTerminated
            // 
            this.checkBoxOfferTerminated.Location = new System.Drawing.Point(250, 69);
            this.checkBoxOfferTerminated.Name = "checkBoxOfferTerminated";
            this.checkBoxOfferTerminated.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOfferTerminated.TabIndex = 13;
            this.checkBoxOfferTerminated.Text = "Terminated";
            this.checkBoxOfferTerminated.AutoSize = true;
            // 
            // labelOfferOurReference
            // 
            this.labelOfferOurReference.Location = new System.Drawing.Point(6, 144);
            this.labelOfferOurReference.Name = "labelOfferOurReference";
            this.labelOfferOurReference.Size = new System.Drawing.Size(100, 13);
            this.labelOfferOurReference.TabIndex = 14;
            this.labelOfferOurReference.Text = "Our Reference";
            this.labelOfferOurReference.AutoSize = true;
            // 
            // comboBoxOfferOurReference
            // 
            this.comboBoxOfferOurReference.Location = new System.Drawing.Point(94, 141);
            this.comboBoxOfferOurReference.Name = "comboBoxOfferOurReference";
            this.comboBoxOfferOurReference.Size = new System.Drawing.Size(214, 21);
            this.comboBoxOfferOurReference.TabIndex = 15;
            // 
            // checkBoxOfferFinalised
            // 
            this.checkBoxOfferFinalised.Location = new System.Drawing.Point(250, 45);
            this.checkBoxOfferFinalised.Name = "checkBoxOfferFinalised";
            this.checkBoxOfferFinalised.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOfferFinalised.TabIndex = 16;
            this.checkBoxOfferFinalised.Text = "Finalised";
            this.checkBoxOfferFinalised.AutoSize = true;
            // 
            // dateTimePickerOfferDate
            // 
            this.dateTimePickerOfferDate.Location = new System.Drawing.Point(94, 69);
            this.dateTimePickerOfferDate.Name = "dateTimePickerOfferDate";
            this.dateTimePickerOfferDate.Size = new System.Drawing.Size(150, 20);
            this.dateTimePickerOfferDate.TabIndex = 17;
            // 
            // labelOfferDate
            // 
            this.labelOfferDate.Location = new System.Drawing.Point(6, 72);
            this.labelOfferDate.Name = "labelOfferDate";
            this.labelOfferDate.Size = new System.Drawing.Size(100, 13);
            this.labelOfferDate.TabIndex = 18;
            this.labelOfferDate.Text = "Date";
            this.labelOfferDate.AutoSize = true;
            // 
            // groupBoxOfferCustomer
            // 
            this.groupBoxOfferCustomer.Controls.Add(this.labelOfferCustomerNumber);
            this.groupBoxOfferCustomer.Controls.Add(this.labelOfferCustomerName);
            this.groupBoxOfferCustomer.Controls.Add(this.comboBoxOfferCustomerNumber);
            this.groupBoxOfferCustomer.Controls.Add(this.comboBoxOfferCustomerName);
            this.groupBoxOfferCustomer.Location = new System.Drawing.Point(6, 3);
            this.groupBoxOfferCustomer.Name = "groupBoxOfferCustomer";
            this.groupBoxOfferCustomer.Size = new System.Drawing.Size(340, 197);
            this.groupBoxOfferCustomer.TabIndex = 19;
            this.groupBoxOfferCustomer.Text = "Customer";
            // 
            // buttonOfferSearchCustomer
            // 
            this.buttonOfferSearchCustomer.Name = "buttonOfferSearchCustomer";
            this.buttonOfferSearchCustomer.Location = new System.Drawing.Point(268, 21);
            this.buttonOfferSearchCustomer.Size = new System.Drawing.Size(66, 21);
            this.buttonOfferSearchCustomer.TabIndex = 0;
            this.buttonOfferSearchCustomer.Text = "Search";
            this.buttonOfferSearchCustomer.Click += new System.EventHandler(this.buttonDocumentSearchCustomer_Click);
            // 
            // labelOfferYourReference
            // 
            this.labelOfferYourReference.Location = new System.Drawing.Point(6, 96);
            this.labelOfferYourReference.Name = "labelOfferYourReference";
            this.labelOfferYourReference.Size = new System.Drawing.Size(100, 13);
            this.labelOfferYourReference.TabIndex = 20;
            this.labelOfferYourReference.Text = "Your Reference";
            this.labelOfferYourReference.AutoSize = true;
            // 
            // comboBoxOfferYourReference
            // 
            this.comboBoxOfferYourReference.Location = new System.Drawing.Point(120, 93);
            this.comboBoxOfferYourReference.Name = "comboBoxOfferYourReference";
            this.comboBoxOfferYourReference.Size = new System.Drawing.Size(214, 21);
            this.comboBoxOfferYourReference.TabIndex = 21;
            // 
            // labelOfferCustomerNumber
            // 
            this.labelOfferCustomerNumber.Location = new System.Drawing.Point(6, 24);
            this.labelOfferCustomerNumber.Name = "labelOfferCustomerNumber";
            this.labelOfferCustomerNumber.Size = new System.Drawing.Size(100, 13);
            this.labelOfferCustomerNumber.TabIndex = 0;
            this.labelOfferCustomerNumber.Text = "Customer No.";
            this.labelOfferCustomerNumber.AutoSize = true;
            // 
            // labelOfferCustomerName
            // 
            this.labelOfferCustomerName.Location = new System.Drawing.Point(6, 72);
            this.labelOfferCustomerName.Name = "labelOfferCustomerName";
            this.labelOfferCustomerName.Size = new System.Drawing.Size(100, 13);
            this.labelOfferCustomerName.TabIndex = 1;
            this.labelOfferCustomerName.Text = "Customer Name";
            this.labelOfferCustomerName.AutoSize = true;
            // 
            // comboBoxOfferCustomerNumber
            // 
            this.comboBoxOfferCustomerNumber.Location = new System.Drawing.Point(120, 21);
            this.comboBoxOfferCustomerNumber.Name = "comboBoxOfferCustomerNumber";
            this.comboBoxOfferCustomerNumber.Size = new System.Drawing.Size(142, 21);
            this.comboBoxOfferCustomerNumber.TabIndex = 2;
            this.comboBoxOfferCustomerNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // labelOfferOrganisationNumber
            // 
            this.labelOfferOrganisationNumber.Location = new System.Drawing.Point(6, 48);
            this.labelOfferOrganisationNumber.Name = "labelOfferOrganisationNumber";
            this.labelOfferOrganisationNumber.Size = new System.Drawing.Size(100, 13);
            this.labelOfferOrganisationNumber.TabIndex = 22;
            this.labelOfferOrganisationNumber.Text = "Org. Number";
            this.labelOfferOrganisationNumber.AutoSize = true;
            // 
            // comboBoxOfferOrganisationNumber
            // 
            this.comboBoxOfferOrganisationNumber.Location = new System.Drawing.Point(120, 45);
            this.comboBoxOfferOrganisationNumber.Name = "comboBoxOfferOrganisationNumber";
            this.comboBoxOfferOrganisationNumber.Size = new System.Drawing.Size(142, 21);
            this.comboBoxOfferOrganisationNumber.TabIndex = 23;
            this.comboBoxOfferOrganisationNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // comboBoxOfferCustomerName
            // 
            this.comboBoxOfferCustomerName.Location = new System.Drawing.Point(120, 69);
            this.comboBoxOfferCustomerName.Name = "comboBoxOfferCustomerName";
            this.comboBoxOfferCustomerName.Size = new System.Drawing.Size(214, 21);
            this.comboBoxOfferCustomerName.TabIndex = 3;
            this.comboBoxOfferCustomerName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Controls.Add(this.listViewOffer);
            this.splitContainer1.Location = new System.Drawing.Point(6, 206);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Size = new System.Drawing.Size(944, 365);
            this.splitContainer1.SplitterDistance = 150;
            this.splitContainer1.TabIndex = 24;
            this.splitContainer1.Panel1.SizeChanged += new System.EventHandler(this.splitContainer1_Panel1_SizeChanged);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Panel1.Controls.Add(this.textBoxOfferText);
            this.splitContainer2.Panel2.Controls.Add(this.listViewOfferPosts);
            this.splitContainer2.Location = new System.Drawing.Point(6, 20);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Size = new System.Drawing.Size(944, 150);
            this.splitContainer2.SplitterDistance = 400;
            this.splitContainer2.TabIndex = 0;
            this.splitContainer2.Panel1.SizeChanged += new System.EventHandler(this.splitContainer2_Panel1_SizeChanged);
            this.splitContainer2.Panel2.SizeChanged += new System.EventHandler(this.splitContainer2_Panel2_SizeChanged);
            // 
            // textBoxOfferText
            // 
            this.textBoxOfferText.Location = new System.Drawing.Point(4, 18);
            this.textBoxOfferText.Name = "textBoxOfferText";
            this.textBoxOfferText.Multiline = true;
            this.textBoxOfferText.Size = new System.Drawing.Size(100, 20);
            this.textBoxOfferText.TabIndex = 0;
            // 
            // labelOfferText
            // 
            this.labelOfferText.Location = new System.Drawing.Point(4, 3);
            this.labelOfferText.Name = "labelOfferText";
            this.labelOfferText.Size = new System.Drawing.Size(100, 13);
            this.labelOfferText.TabIndex = 25;
            this.labelOfferText.Text = "Text";
            this.labelOfferText.AutoSize = true;
            // 
            // labelOfferPosts
            // 
            this.labelOfferPosts.Location = new System.Drawing.Point(4, 3);
            this.labelOfferPosts.Name = "labelOfferPosts";
            this.labelOfferPosts.Size = new System.Drawing.Size(100, 13);
            this.labelOfferPosts.TabIndex = 26;
            this.labelOfferPosts.Text = "Posts";
            this.labelOfferPosts.AutoSize = true;
            // 
            // listViewOfferPosts
            // 
            this.listViewOfferPosts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader124,
            this.columnHeader127,
            this.columnHeader125,
            this.columnHeader126,
            this.columnHeader128,
            new System.Windows.Forms.ColumnHeader { Text = "Offer Posts Description" }});
            this.listViewOfferPosts.Location = new System.Drawing.Point(4, 18);
            this.listViewOfferPosts.Name = "listViewOfferPosts";
            this.listViewOfferPosts.Size = new System.Drawing.Size(400, 150);
            this.listViewOfferPosts.TabIndex = 1;
            this.listViewOfferPosts.View = System.Windows.Forms.View.Details;
            this.listViewOfferPosts.FullRowSelect = true;
            this.listViewOfferPosts.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewOfferPost_KeyDown);
            // 
            // columnHeader124
            // 
            this.columnHeader124.Name = "columnHeader124";
            this.columnHeader124.Text = "Offer Posts Order Number";
            // 
            // columnHeader127
            // 
            this.columnHeader127.Name = "columnHeader127";
            this.columnHeader127.Text = "Offer Posts Date";
            // 
            // columnHeader125
            // 
            this.columnHeader125.Name = "columnHeader125";
            this.columnHeader125.Text = "Offer Posts Number";
            // 
            // columnHeader126
            // 
            this.columnHeader126.Name = "columnHeader126";
            this.columnHeader126.Text = "Offer Posts Name";
            // 
            // columnHeader128
            // 
            this.columnHeader128.Name = "columnHeader128";
            this.columnHeader128.Text = "Offer Posts Period";
            // 
            // groupBoxOfferSearch
            // 
            this.groupBoxOfferCustomer.Controls.Add(this.buttonOfferSearchCustomer);
            this.groupBoxOfferSearch.Controls.Add(this.buttonOfferSearchAdvanced);
            this.groupBoxOfferSearch.Controls.Add(this.checkBoxOfferSearchDate);
            this.groupBoxOfferSearch.Controls.Add(this.dateTimePickerOfferSearchDateFrom);
            this.groupBoxOfferSearch.Controls.Add(this.buttonOfferSearch);
            this.groupBoxOfferSearch.Controls.Add(this.labelOfferSearch);
            this.groupBoxOfferSearch.Controls.Add(this.dateTimePickerOfferSearchDateTo);
            this.groupBoxOfferSearch.Location = new System.Drawing.Point(4, 3);
            this.groupBoxOfferSearch.Name = "groupBoxOfferSearch";
            this.groupBoxOfferSearch.Size = new System.Drawing.Size(934, 43);
            this.groupBoxOfferSearch.TabIndex = 27;
            this.groupBoxOfferSearch.Text = "Search";
            // 
            // buttonOfferSearchAdvanced
            // 
            this.buttonOfferSearchAdvanced.Name = "buttonOfferSearchAdvanced";
            this.buttonOfferSearchAdvanced.Size = new System.Drawing.Size(108, 23);
            this.buttonOfferSearchAdvanced.TabIndex = 1;
            this.buttonOfferSearchAdvanced.Text = "Advanced Search";
            this.buttonOfferSearchAdvanced.Click += new System.EventHandler(this.buttonOfferSearchAdvanced_Click);
            // 
            // checkBoxOfferSearchDate
            // 
            this.checkBoxOfferSearchDate.Location = new System.Drawing.Point(6, 18);
            this.checkBoxOfferSearchDate.Name = "checkBoxOfferSearchDate";
            this.checkBoxOfferSearchDate.Size = new System.Drawing.Size(100, 17);
            this.checkBoxOfferSearchDate.TabIndex = 2;
            this.checkBoxOfferSearchDate.Text = "Date";
            this.checkBoxOfferSearchDate.AutoSize = true;
            // 
            // dateTimePickerOfferSearchDateFrom
            // 
            this.dateTimePickerOfferSearchDateFrom.Location = new System.Drawing.Point(66, 16);
            this.dateTimePickerOfferSearchDateFrom.Name = "dateTimePickerOfferSearchDateFrom";
            this.dateTimePickerOfferSearchDateFrom.Size = new System.Drawing.Size(180, 20);
            this.dateTimePickerOfferSearchDateFrom.TabIndex = 3;
            // 
            // buttonOfferSearch
            // 
            this.buttonOfferSearch.Name = "buttonOfferSearch";
            this.buttonOfferSearch.Size = new System.Drawing.Size(88, 23);
            this.buttonOfferSearch.TabIndex = 4;
            this.buttonOfferSearch.Text = "Search";
            this.buttonOfferSearch.Click += new System.EventHandler(this.buttonOfferSearch_Click);
            // 
            // labelOfferSearch
            // 
            this.labelOfferSearch.Location = new System.Drawing.Point(250, 19);
            this.labelOfferSearch.Name = "labelOfferSearch";
            this.labelOfferSearch.Size = new System.Drawing.Size(100, 13);
            this.labelOfferSearch.TabIndex = 5;
            this.labelOfferSearch.Text = "-";
            this.labelOfferSearch.AutoSize = true;
            // 
            // dateTimePickerOfferSearchDateTo
            // 
            this.dateTimePickerOfferSearchDateTo.Location = new System.Drawing.Point(264, 16);
            this.dateTimePickerOfferSearchDateTo.Name = "dateTimePickerOfferSearchDateTo";
            this.dateTimePickerOfferSearchDateTo.Size = new System.Drawing.Size(180, 20);
            this.dateTimePickerOfferSearchDateTo.TabIndex = 6;
            // 
            // listViewOffer
            // 
            this.listViewOffer.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader129,
            this.columnHeader130,
            this.columnHeader131,
            this.columnHeader132,
            this.columnHeader133,
            this.columnHeader134});
            this.listViewOffer.Location = new System.Drawing.Point(4, 50);
            this.listViewOffer.Name = "listViewOffer";
            this.listViewOffer.Size = new System.Drawing.Size(400, 150);
            this.listViewOffer.TabIndex = 1;
            this.listViewOffer.View = System.Windows.Forms.View.Details;
            this.listViewOffer.FullRowSelect = true;
            this.listViewOffer.ItemActivate += new System.EventHandler(this.listViewOffer_Extern_ItemActivate);
            this.listViewOffer.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewOffer_ColumnClick);
            this.listViewOffer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewOffer_MouseDown);
            // 
            // columnHeader129
            // 
            this.columnHeader129.Name = "columnHeader129";
            this.columnHeader129.Text = "Offer Number";
            // 
            // columnHeader130
            // 
            this.columnHeader130.Name = "columnHeader130";
            this.columnHeader130.Text = "Offer Date";
            // 
            // columnHeader131
            // 
            this.columnHeader131.Name = "columnHeader131";
            this.columnHeader131.Text = "Offer Customer Number";
            // 
            // columnHeader132
            // 
            this.columnHeader132.Name = "columnHeader132";
            this.columnHeader132.Text = "Offer Name";
            // 
            // columnHeader133
            // 
            this.columnHeader133.Name = "columnHeader133";
            this.columnHeader133.Text = "Offer Organisation Number";
            // 
            // columnHeader134
            // 
            this.columnHeader134.Name = "columnHeader134";
            this.columnHeader134.Text = "Offer Title";
            // 
            // buttonOfferOrder
            // 
            this.buttonOfferOrder.Name = "buttonOfferOrder";
            this.buttonOfferOrder.Size = new System.Drawing.Size(88, 23);
            this.buttonOfferOrder.TabIndex = 28;
            this.buttonOfferOrder.Text = "Order";
            this.buttonOfferOrder.Click += new System.EventHandler(this.buttonOfferOrder_Click);
            this.buttonOfferOrder.EnabledChanged += new System.EventHandler(this.buttonOfferOrder_EnabledChanged);
            // 
            // columnHeader135
            // 
            this.columnHeader135.Name = "columnHeader135";
            this.columnHeader135.Text = "Column Header135";
            // 
            // buttonOfferBill
            // 
            this.buttonOfferBill.Name = "buttonOfferBill";
            this.buttonOfferBill.Size = new System.Drawing.Size(88, 23);
            this.buttonOfferBill.TabIndex = 29;
            this.buttonOfferBill.Text = "Bill";
            this.buttonOfferBill.Click += new System.EventHandler(this.buttonOfferBill_Click);
            this.buttonOfferBill.EnabledChanged += new System.EventHandler(this.buttonOfferBill_EnabledChanged);
            // 
            // dateTimePickerOfferDueDate
            // 
            this.dateTimePickerOfferDueDate.Location = new System.Drawing.Point(94, 93);
            this.dateTimePickerOfferDueDate.Name = "dateTimePickerOfferDueDate";
            this.dateTimePickerOfferDueDate.Size = new System.Drawing.Size(150, 20);
            this.dateTimePickerOfferDueDate.TabIndex = 30;
            this.dateTimePickerOfferDueDate.ValueChanged += new System.EventHandler(this.dateTimePickerOfferDueDate_ValueChanged);
            // 
            // labelOfferDueDate
            // 
            this.labelOfferDueDate.Location = new System.Drawing.Point(6, 96);
            this.labelOfferDueDate.Name = "labelOfferDueDate";
            this.labelOfferDueDate.Size = new System.Drawing.Size(100, 13);
            this.labelOfferDueDate.TabIndex = 31;
            this.labelOfferDueDate.Text = "Due Date";
            this.labelOfferDueDate.AutoSize = true;
            // 
            // buttonTicketReferenceGoTo
            // 
            this.buttonTicketReferenceGoTo.Location = new System.Drawing.Point(811, 130);
            this.buttonTicketReferenceGoTo.Name = "buttonTicketReferenceGoTo";
            this.buttonTicketReferenceGoTo.Size = new System.Drawing.Size(75, 23);
            this.buttonTicketReferenceGoTo.TabIndex = 21;
            this.buttonTicketReferenceGoTo.Text = "Go To";
            this.buttonTicketReferenceGoTo.Click += new System.EventHandler(this.buttonTicketReferenceGoTo_Click);
            this.buttonTicketReferenceGoTo.EnabledChanged += new System.EventHandler(this.buttonTicketReferenceGoTo_EnabledChanged);
            // 
            // buttonTicketReferenceChange
            // 
            this.buttonTicketReferenceChange.Location = new System.Drawing.Point(730, 130);
            this.buttonTicketReferenceChange.Name = "buttonTicketReferenceChange";
            this.buttonTicketReferenceChange.Size = new System.Drawing.Size(75, 23);
            this.buttonTicketReferenceChange.TabIndex = 22;
            this.buttonTicketReferenceChange.Text = "Change";
            this.buttonTicketReferenceChange.Click += new System.EventHandler(this.buttonTicketReferenceChange_Click);
            this.buttonTicketReferenceChange.EnabledChanged += new System.EventHandler(this.buttonTicketReferenceChange_EnabledChanged);
            // 
            // textBoxTicketReferenceType
            // 
            this.textBoxTicketReferenceType.Location = new System.Drawing.Point(512, 132);
            this.textBoxTicketReferenceType.Name = "textBoxTicketReferenceType";
            this.textBoxTicketReferenceType.Size = new System.Drawing.Size(100, 20);
            this.textBoxTicketReferenceType.TabIndex = 23;
            // 
            // labelTicketReference
            // 
            this.labelTicketReference.Location = new System.Drawing.Point(436, 135);
            this.labelTicketReference.Name = "labelTicketReference";
            this.labelTicketReference.Size = new System.Drawing.Size(100, 13);
            this.labelTicketReference.TabIndex = 24;
            this.labelTicketReference.Text = "Reference";
            this.labelTicketReference.AutoSize = true;
            // 
            // listViewTicketFiles
            // 
            this.listViewTicketFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader136});
            this.listViewTicketFiles.Location = new System.Drawing.Point(789, 72);
            this.listViewTicketFiles.Name = "listViewTicketFiles";
            this.listViewTicketFiles.Size = new System.Drawing.Size(310, 157);
            this.listViewTicketFiles.TabIndex = 25;
            this.listViewTicketFiles.View = System.Windows.Forms.View.Details;
            this.listViewTicketFiles.FullRowSelect = true;
            this.listViewTicketFiles.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listViewTicketFiles_MouseUp);
            this.listViewTicketFiles.AllowDrop = true;
            this.listViewTicketFiles.DragEnter += new System.Windows.Forms.DragEventHandler(this.listViewTicketFile_DragEnter);
            this.listViewTicketFiles.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewTicketFile_DragDrop);
            this.listViewTicketFiles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewTicketFile_KeyDown);
            this.listViewTicketFiles.ItemActivate += new System.EventHandler(this.listViewTicketFile_ItemActivate);
            // 
            // columnHeader136
            // 
            this.columnHeader136.Name = "columnHeader136";
            this.columnHeader136.Text = "Ticket Files Name";
            // 
            // textBoxTicketReferenceNumber
            // 
            this.textBoxTicketReferenceNumber.Location = new System.Drawing.Point(621, 132);
            this.textBoxTicketReferenceNumber.Name = "textBoxTicketReferenceNumber";
            this.textBoxTicketReferenceNumber.Size = new System.Drawing.Size(100, 20);
            this.textBoxTicketReferenceNumber.TabIndex = 26;
            // 
            // ToolStripMenuItemBackupToFile
            // 
            this.ToolStripMenuItemBackupToFile.Name = "ToolStripMenuItemBackupToFile";
            this.ToolStripMenuItemBackupToFile.Text = "Backup To File";
            this.ToolStripMenuItemBackupToFile.Click += new System.EventHandler(this.ToolStripMenuItemBackupToFile_Click);
            // 
            // toolStripMenuItemCurrency
            // 
            this.toolStripMenuItemCurrency.Name = "toolStripMenuItemCurrency";
            this.toolStripMenuItemCurrency.Text = "Currency";
            this.toolStripMenuItemCurrency.Click += new System.EventHandler(this.toolStripMenuItemCurrency_Click);
            // 
            // toolStripMenuItemTables
            // 
            this.toolStripMenuItemTables.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemCampaign,
            this.ToolStripMenuItemSupplier,
            this.ToolStripMenuItemCustomerGroup,
            this.toolStripMenuItemCurrency,
            this.toolStripMenuItemTerms,
            this.toolStripMenuItemTitle,
            this.toolStripMenuItemUnit,
            this.toolStripMenuItemDiscount,
            this.toolStripMenuItemTicketTitle,
            this.toolStripMenuItemCountry,
            this.toolStripMenuItemInterest,
            this.toolStripSeparator9,
            this.toolStripMenuItemDocumentTemplate,
            this.toolStripMenuItemCustomerTemplate,
            this.toolStripMenuItemTermDelivery,
            this.toolStripMenuItemDeliveryMethod,
            this.toolStripMenuItemVat,
            this.toolStripSeparator14});
            this.toolStripMenuItemTables.Name = "toolStripMenuItemTables";
            this.toolStripMenuItemTables.Text = "Tables";
            // 
            // toolStripMenuItemTerms
            // 
            this.toolStripMenuItemTerms.Name = "toolStripMenuItemTerms";
            this.toolStripMenuItemTerms.Text = "Terms";
            this.toolStripMenuItemTerms.Click += new System.EventHandler(this.toolStripMenuItemTerms_Click);
            // 
            // toolStripMenuItemTitle
            // 
            this.toolStripMenuItemTitle.Name = "toolStripMenuItemTitle";
            this.toolStripMenuItemTitle.Text = "Title";
            this.toolStripMenuItemTitle.Click += new System.EventHandler(this.toolStripMenuItemTitle_Click);
            // 
            // toolStripMenuItemUnit
            // 
            this.toolStripMenuItemUnit.Name = "toolStripMenuItemUnit";
            this.toolStripMenuItemUnit.Text = "Unit";
            this.toolStripMenuItemUnit.Click += new System.EventHandler(this.toolStripMenuItemUnit_Click);
            // 
            // toolStripMenuItemDiscount
            // 
            this.toolStripMenuItemDiscount.Name = "toolStripMenuItemDiscount";
            this.toolStripMenuItemDiscount.Text = "Discount";
            this.toolStripMenuItemDiscount.Click += new System.EventHandler(this.toolStripMenuItemDiscount_Click);
            // 
            // toolStripMenuItemTicketTitle
            // 
            this.toolStripMenuItemTicketTitle.Name = "toolStripMenuItemTicketTitle";
            this.toolStripMenuItemTicketTitle.Text = "Ticket Title";
            this.toolStripMenuItemTicketTitle.Click += new System.EventHandler(this.toolStripMenuItemTicketTitle_Click);
            // 
            // toolStripMenuItemCountry
            // 
            this.toolStripMenuItemCountry.Name = "toolStripMenuItemCountry";
            this.toolStripMenuItemCountry.Text = "Country";
            this.toolStripMenuItemCountry.Click += new System.EventHandler(this.toolStripMenuItemCountry_Click);
            // 
            // toolStripMenuItemInterest
            // 
            this.toolStripMenuItemInterest.Name = "toolStripMenuItemInterest";
            this.toolStripMenuItemInterest.Text = "Interest";
            this.toolStripMenuItemInterest.Click += new System.EventHandler(this.toolStripMenuItemInterest_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            // 
            // toolStripMenuItemDatabaseSettings
            // 
            this.toolStripMenuItemDatabaseSettings.Name = "toolStripMenuItemDatabaseSettings";
            this.toolStripMenuItemDatabaseSettings.Text = "Database Settings";
            this.toolStripMenuItemDatabaseSettings.Click += new System.EventHandler(this.toolStripMenuItemDatabaseSettings_Click);
            // 
            // toolStripMenuItemPrintSetup
            // 
            this.toolStripMenuItemPrintSetup.Name = "toolStripMenuItemPrintSetup";
            this.toolStripMenuItemPrintSetup.Text = "Print Setup";
            this.toolStripMenuItemPrintSetup.Click += new System.EventHandler(this.toolStripMenuItemPrintSetup_Click);
            // 
            // toolStripSeparator19
            // 
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            // 
            // pageSetupDialog
            // 
            // 
            // columnHeader137
            // 
            this.columnHeader137.Name = "columnHeader137";
            this.columnHeader137.Text = "Column Header137";
            // 
            // columnHeader138
            // 
            this.columnHeader138.Name = "columnHeader138";
            this.columnHeader138.Text = "Column Header138";
            // 
            // columnHeader139
            // 
            this.columnHeader139.Name = "columnHeader139";
            this.columnHeader139.Text = "Column Header139";
            // 
            // columnHeader140
            // 
            this.columnHeader140.Name = "columnHeader140";
            this.columnHeader140.Text = "Column Header140";
            // 
            // columnHeader141
            // 
            this.columnHeader141.Name = "columnHeader141";
            this.columnHeader141.Text = "Column Header141";
            // 
            // columnHeader142
            // 
            this.columnHeader142.Name = "columnHeader142";
            this.columnHeader142.Text = "Column Header142";
            // 
            // buttonCustomerTemplate
            // 
            this.buttonCustomerTemplate.Location = new System.Drawing.Point(757, 64);
            this.buttonCustomerTemplate.Name = "buttonCustomerTemplate";
            this.buttonCustomerTemplate.Click += new System.EventHandler(this.buttonDocumentTemplate_Click);
            this.buttonCustomerTemplate.Size = new System.Drawing.Size(85, 23);
            this.buttonCustomerTemplate.TabIndex = 4;
            this.buttonCustomerTemplate.Text = "Template";
            // 
            // buttonAgreementTemplate
            // 
            this.buttonAgreementTemplate.Location = new System.Drawing.Point(757, 93);
            this.buttonAgreementTemplate.Name = "buttonAgreementTemplate";
            this.buttonAgreementTemplate.Click += new System.EventHandler(this.buttonDocumentTemplate_Click);
            this.buttonAgreementTemplate.Size = new System.Drawing.Size(85, 23);
            this.buttonAgreementTemplate.TabIndex = 27;
            this.buttonAgreementTemplate.Text = "Template";
            // 
            // buttonCancelConfirmTemplate
            // 
            this.buttonCancelConfirmTemplate.Location = new System.Drawing.Point(757, 93);
            this.buttonCancelConfirmTemplate.Name = "buttonCancelConfirmTemplate";
            this.buttonCancelConfirmTemplate.Click += new System.EventHandler(this.buttonDocumentTemplate_Click);
            this.buttonCancelConfirmTemplate.Size = new System.Drawing.Size(85, 23);
            this.buttonCancelConfirmTemplate.TabIndex = 25;
            this.buttonCancelConfirmTemplate.Text = "Template";
            // 
            // toolStripMenuItemDocumentTemplate
            // 
            this.toolStripMenuItemDocumentTemplate.Name = "toolStripMenuItemDocumentTemplate";
            this.toolStripMenuItemDocumentTemplate.Text = "Document Template";
            this.toolStripMenuItemDocumentTemplate.Click += new System.EventHandler(this.toolStripMenuItemDocumentTemplate_Click);
            // 
            // toolStripMenuItemThemeDate
            // 
            this.toolStripMenuItemThemeDate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemThemeDateShort,
            this.ToolStripMenuItemThemeDateLong});
            this.toolStripMenuItemThemeDate.Name = "toolStripMenuItemThemeDate";
            this.toolStripMenuItemThemeDate.Text = "Theme Date";
            // 
            // ToolStripMenuItemThemeDateShort
            // 
            this.ToolStripMenuItemThemeDateShort.Name = "ToolStripMenuItemThemeDateShort";
            this.ToolStripMenuItemThemeDateShort.Text = "Theme Date Short";
            this.ToolStripMenuItemThemeDateShort.Click += new System.EventHandler(this.ToolStripMenuItemThemeDateShort_Click);
            // 
            // ToolStripMenuItemThemeDateLong
            // 
            this.ToolStripMenuItemThemeDateLong.Name = "ToolStripMenuItemThemeDateLong";
            this.ToolStripMenuItemThemeDateLong.Text = "Theme Date Long";
            this.ToolStripMenuItemThemeDateLong.Click += new System.EventHandler(this.ToolStripMenuItemThemeDateLong_Click);
            // 
            // buttonCustomerTemplate2
            // 
            this.buttonCustomerTemplate2.Location = new System.Drawing.Point(1125, 122);
            this.buttonCustomerTemplate2.Name = "buttonCustomerTemplate2";
            this.buttonCustomerTemplate2.Size = new System.Drawing.Size(89, 23);
            this.buttonCustomerTemplate2.TabIndex = 29;
            this.buttonCustomerTemplate2.Text = "Template";
            this.buttonCustomerTemplate2.Click += new System.EventHandler(this.buttonCustomerTemplate2_Click);
            this.buttonCustomerTemplate2.EnabledChanged += new System.EventHandler(this.buttonCustomerTemplate2_EnabledChanged);
            // 
            // buttonCustomerDocument
            // 
            this.buttonCustomerDocument.Location = new System.Drawing.Point(1034, 93);
            this.buttonCustomerDocument.Name = "buttonCustomerDocument";
            this.buttonCustomerDocument.Size = new System.Drawing.Size(89, 23);
            this.buttonCustomerDocument.TabIndex = 30;
            this.buttonCustomerDocument.Text = "Documents";
            this.buttonCustomerDocument.Click += new System.EventHandler(this.buttonCustomerDocument_Click);
            this.buttonCustomerDocument.EnabledChanged += new System.EventHandler(this.buttonCustomerDocument_EnabledChanged);
            // 
            // toolStripMenuItemCustomerTemplate
            // 
            this.toolStripMenuItemCustomerTemplate.Name = "toolStripMenuItemCustomerTemplate";
            this.toolStripMenuItemCustomerTemplate.Text = "Customer Template";
            this.toolStripMenuItemCustomerTemplate.Click += new System.EventHandler(this.ToolStripMenuItemCustomerTemplate_Click);
            // 
            // buttonOrderServiceCopy
            // 
            this.buttonOrderServiceCopy.Location = new System.Drawing.Point(1125, 180);
            this.buttonOrderServiceCopy.Name = "buttonOrderServiceCopy";
            this.buttonOrderServiceCopy.Size = new System.Drawing.Size(89, 23);
            this.buttonOrderServiceCopy.TabIndex = 7;
            this.buttonOrderServiceCopy.Text = "Copy";
            this.buttonOrderServiceCopy.Click += new System.EventHandler(this.buttonOrderServiceCopy_Click);
            this.buttonOrderServiceCopy.EnabledChanged += new System.EventHandler(this.buttonOrderServiceCopy_EnabledChanged);
            // 
            // buttonOrderAgreementCopy
            // 
            this.buttonOrderAgreementCopy.Location = new System.Drawing.Point(1125, 180);
            this.buttonOrderAgreementCopy.Name = "buttonOrderAgreementCopy";
            this.buttonOrderAgreementCopy.Size = new System.Drawing.Size(89, 23);
            this.buttonOrderAgreementCopy.TabIndex = 14;
            this.buttonOrderAgreementCopy.Text = "Copy";
            this.buttonOrderAgreementCopy.Click += new System.EventHandler(this.buttonOrderAgreementCopy_Click);
            this.buttonOrderAgreementCopy.EnabledChanged += new System.EventHandler(this.buttonOrderAgreementCopy_EnabledChanged);
            // 
            // buttonBillOCR
            // 
            this.buttonBillOCR.Name = "buttonBillOCR";
            this.buttonBillOCR.Location = new System.Drawing.Point(213, 101);
            this.buttonBillOCR.Size = new System.Drawing.Size(53, 21);
            this.buttonBillOCR.TabIndex = 61;
            this.buttonBillOCR.Text = "OCR";
            this.buttonBillOCR.Click += new System.EventHandler(this.buttonBillOCR_Click);
            this.buttonBillOCR.EnabledChanged += new System.EventHandler(this.buttonBillOCR_EnabledChanged);
            // 
            // labelCustomerDeliveryTerms
            // 
            this.labelCustomerDeliveryTerms.Location = new System.Drawing.Point(290, 43);
            this.labelCustomerDeliveryTerms.Name = "labelCustomerDeliveryTerms";
            this.labelCustomerDeliveryTerms.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerDeliveryTerms.TabIndex = 31;
            this.labelCustomerDeliveryTerms.Text = "Delivery terms";
            this.labelCustomerDeliveryTerms.AutoSize = true;
            // 
            // comboBoxCustomerDeliveryTerms
            // 
            this.comboBoxCustomerDeliveryTerms.Location = new System.Drawing.Point(400, 40);
            this.comboBoxCustomerDeliveryTerms.Name = "comboBoxCustomerDeliveryTerms";
            this.comboBoxCustomerDeliveryTerms.Size = new System.Drawing.Size(210, 21);
            this.comboBoxCustomerDeliveryTerms.TabIndex = 32;
            this.comboBoxCustomerDeliveryTerms.TextChanged += new System.EventHandler(this.comboBoxCustomerDeliveryTerms_TextChanged);
            // 
            // comboBoxTemplateServiceAccountVat
            // 
            this.comboBoxTemplateServiceAccountVat.Location = new System.Drawing.Point(300, 162);
            this.comboBoxTemplateServiceAccountVat.Name = "comboBoxTemplateServiceAccountVat";
            this.comboBoxTemplateServiceAccountVat.Size = new System.Drawing.Size(100, 21);
            this.comboBoxTemplateServiceAccountVat.TabIndex = 6;
            this.comboBoxTemplateServiceAccountVat.TextChanged += new System.EventHandler(this.comboBoxTemplateServiceAccountVat_TextChanged);
            // 
            // labelTemplateServiceAccountVat
            // 
            this.labelTemplateServiceAccountVat.Location = new System.Drawing.Point(220, 165);
            this.labelTemplateServiceAccountVat.Name = "labelTemplateServiceAccountVat";
            this.labelTemplateServiceAccountVat.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateServiceAccountVat.TabIndex = 7;
            this.labelTemplateServiceAccountVat.Text = "Account Vat";
            this.labelTemplateServiceAccountVat.AutoSize = true;
            // 
            // comboBoxTemplateServiceAccountPrice
            // 
            this.comboBoxTemplateServiceAccountPrice.Location = new System.Drawing.Point(110, 162);
            this.comboBoxTemplateServiceAccountPrice.Name = "comboBoxTemplateServiceAccountPrice";
            this.comboBoxTemplateServiceAccountPrice.Size = new System.Drawing.Size(100, 21);
            this.comboBoxTemplateServiceAccountPrice.TabIndex = 8;
            this.comboBoxTemplateServiceAccountPrice.TextChanged += new System.EventHandler(this.comboBoxTemplateServiceAccountPrice_TextChanged);
            // 
            // labelTemplateServiceAccountPrice
            // 
            this.labelTemplateServiceAccountPrice.Location = new System.Drawing.Point(6, 165);
            this.labelTemplateServiceAccountPrice.Name = "labelTemplateServiceAccountPrice";
            this.labelTemplateServiceAccountPrice.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateServiceAccountPrice.TabIndex = 9;
            this.labelTemplateServiceAccountPrice.Text = "Account Price";
            this.labelTemplateServiceAccountPrice.AutoSize = true;
            // 
            // comboBoxTemplateAgreementAccountVat
            // 
            this.comboBoxTemplateAgreementAccountVat.Location = new System.Drawing.Point(290, 162);
            this.comboBoxTemplateAgreementAccountVat.Name = "comboBoxTemplateAgreementAccountVat";
            this.comboBoxTemplateAgreementAccountVat.Size = new System.Drawing.Size(70, 21);
            this.comboBoxTemplateAgreementAccountVat.TabIndex = 24;
            this.comboBoxTemplateAgreementAccountVat.TextChanged += new System.EventHandler(this.comboBoxTemplateAgreementAccountVat_TextChanged);
            // 
            // labelTemplateAgreementAccountVat
            // 
            this.labelTemplateAgreementAccountVat.Location = new System.Drawing.Point(220, 165);
            this.labelTemplateAgreementAccountVat.Name = "labelTemplateAgreementAccountVat";
            this.labelTemplateAgreementAccountVat.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateAgreementAccountVat.TabIndex = 25;
            this.labelTemplateAgreementAccountVat.Text = "Account Vat";
            this.labelTemplateAgreementAccountVat.AutoSize = true;
            // 
            // comboBoxTemplateAgreementAccountPrice
            // 
            this.comboBoxTemplateAgreementAccountPrice.Location = new System.Drawing.Point(110, 162);
            this.comboBoxTemplateAgreementAccountPrice.Name = "comboBoxTemplateAgreementAccountPrice";
            this.comboBoxTemplateAgreementAccountPrice.Size = new System.Drawing.Size(100, 21);
            this.comboBoxTemplateAgreementAccountPrice.TabIndex = 26;
            this.comboBoxTemplateAgreementAccountPrice.TextChanged += new System.EventHandler(this.comboBoxTemplateAgreementAccountPrice_TextChanged);
            // 
            // labelTemplateAgreementAccountPrice
            // 
            this.labelTemplateAgreementAccountPrice.Location = new System.Drawing.Point(6, 165);
            this.labelTemplateAgreementAccountPrice.Name = "labelTemplateAgreementAccountPrice";
            this.labelTemplateAgreementAccountPrice.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateAgreementAccountPrice.TabIndex = 27;
            this.labelTemplateAgreementAccountPrice.Text = "Account Price";
            this.labelTemplateAgreementAccountPrice.AutoSize = true;
            // 
            // comboBoxTemplateFeeAccountVat
            // 
            this.comboBoxTemplateFeeAccountVat.Location = new System.Drawing.Point(300, 162);
            this.comboBoxTemplateFeeAccountVat.Name = "comboBoxTemplateFeeAccountVat";
            this.comboBoxTemplateFeeAccountVat.Size = new System.Drawing.Size(100, 21);
            this.comboBoxTemplateFeeAccountVat.TabIndex = 22;
            this.comboBoxTemplateFeeAccountVat.TextChanged += new System.EventHandler(this.comboBoxTemplateFeeAccountVat_TextChanged);
            // 
            // labelTemplateFeeAccountVat
            // 
            this.labelTemplateFeeAccountVat.Location = new System.Drawing.Point(220, 165);
            this.labelTemplateFeeAccountVat.Name = "labelTemplateFeeAccountVat";
            this.labelTemplateFeeAccountVat.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateFeeAccountVat.TabIndex = 23;
            this.labelTemplateFeeAccountVat.Text = "Account Vat";
            this.labelTemplateFeeAccountVat.AutoSize = true;
            // 
            // comboBoxTemplateFeeAccountPrice
            // 
            this.comboBoxTemplateFeeAccountPrice.Location = new System.Drawing.Point(110, 162);
            this.comboBoxTemplateFeeAccountPrice.Name = "comboBoxTemplateFeeAccountPrice";
            this.comboBoxTemplateFeeAccountPrice.Size = new System.Drawing.Size(100, 21);
            this.comboBoxTemplateFeeAccountPrice.TabIndex = 24;
            this.comboBoxTemplateFeeAccountPrice.TextChanged += new System.EventHandler(this.comboBoxTemplateFeeAccountPrice_TextChanged);
            // 
            // labelTemplateFeeAccountPrice
            // 
            this.labelTemplateFeeAccountPrice.Location = new System.Drawing.Point(6, 165);
            this.labelTemplateFeeAccountPrice.Name = "labelTemplateFeeAccountPrice";
            this.labelTemplateFeeAccountPrice.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateFeeAccountPrice.TabIndex = 25;
            this.labelTemplateFeeAccountPrice.Text = "Account Price";
            this.labelTemplateFeeAccountPrice.AutoSize = true;
            // 
            // labelOfferDeliveryTerms
            // 
            this.labelOfferDeliveryTerms.Location = new System.Drawing.Point(6, 144);
            this.labelOfferDeliveryTerms.Name = "labelOfferDeliveryTerms";
            this.labelOfferDeliveryTerms.Size = new System.Drawing.Size(100, 13);
            this.labelOfferDeliveryTerms.TabIndex = 32;
            this.labelOfferDeliveryTerms.Text = "Delivery Terms";
            this.labelOfferDeliveryTerms.AutoSize = true;
            // 
            // comboBoxOfferDeliveryTerms
            // 
            this.comboBoxOfferDeliveryTerms.Location = new System.Drawing.Point(120, 141);
            this.comboBoxOfferDeliveryTerms.Name = "comboBoxOfferDeliveryTerms";
            this.comboBoxOfferDeliveryTerms.Size = new System.Drawing.Size(214, 21);
            this.comboBoxOfferDeliveryTerms.TabIndex = 33;
            this.comboBoxOfferDeliveryTerms.TextChanged += new System.EventHandler(this.comboBoxOfferDeliveryTerms_TextChanged);
            // 
            // labelOfferTerms
            // 
            this.labelOfferTerms.Location = new System.Drawing.Point(6, 120);
            this.labelOfferTerms.Name = "labelOfferTerms";
            this.labelOfferTerms.Size = new System.Drawing.Size(100, 13);
            this.labelOfferTerms.TabIndex = 34;
            this.labelOfferTerms.Text = "Terms";
            this.labelOfferTerms.AutoSize = true;
            // 
            // comboBoxOfferTerms
            // 
            this.comboBoxOfferTerms.Location = new System.Drawing.Point(120, 117);
            this.comboBoxOfferTerms.Name = "comboBoxOfferTerms";
            this.comboBoxOfferTerms.Size = new System.Drawing.Size(214, 21);
            this.comboBoxOfferTerms.TabIndex = 35;
            this.comboBoxOfferTerms.TextChanged += new System.EventHandler(this.comboBoxOfferTerms_TextChanged);
            // 
            // labelBillDeliveryTerms
            // 
            this.labelBillDeliveryTerms.Location = new System.Drawing.Point(6, 148);
            this.labelBillDeliveryTerms.Name = "labelBillDeliveryTerms";
            this.labelBillDeliveryTerms.Size = new System.Drawing.Size(100, 13);
            this.labelBillDeliveryTerms.TabIndex = 62;
            this.labelBillDeliveryTerms.Text = "Delivery Terms";
            this.labelBillDeliveryTerms.AutoSize = true;
            // 
            // comboBoxBillDeliveryTerms
            // 
            this.comboBoxBillDeliveryTerms.Location = new System.Drawing.Point(110, 145);
            this.comboBoxBillDeliveryTerms.Name = "comboBoxBillDeliveryTerms";
            this.comboBoxBillDeliveryTerms.Size = new System.Drawing.Size(142, 21);
            this.comboBoxBillDeliveryTerms.TabIndex = 63;
            this.comboBoxBillDeliveryTerms.TextChanged += new System.EventHandler(this.comboBoxBillDeliveryTerms_TextChanged);
            // 
            // labelBillTerms
            // 
            this.labelBillTerms.Location = new System.Drawing.Point(6, 126);
            this.labelBillTerms.Name = "labelBillTerms";
            this.labelBillTerms.Size = new System.Drawing.Size(100, 13);
            this.labelBillTerms.TabIndex = 64;
            this.labelBillTerms.Text = "Terms";
            this.labelBillTerms.AutoSize = true;
            // 
            // comboBoxBillTerms
            // 
            this.comboBoxBillTerms.Location = new System.Drawing.Point(110, 123);
            this.comboBoxBillTerms.Name = "comboBoxBillTerms";
            this.comboBoxBillTerms.Size = new System.Drawing.Size(142, 21);
            this.comboBoxBillTerms.TabIndex = 65;
            this.comboBoxBillTerms.TextChanged += new System.EventHandler(this.comboBoxBillTerms_TextChanged);
            // 
            // toolStripMenuItemTermDelivery
            // 
            this.toolStripMenuItemTermDelivery.Name = "toolStripMenuItemTermDelivery";
            this.toolStripMenuItemTermDelivery.Text = "Term Delivery";
            this.toolStripMenuItemTermDelivery.Click += new System.EventHandler(this.toolStripMenuItemTermDelivery_Click);
            // 
            // labelOfferDelivery
            // 
            this.labelOfferDelivery.Location = new System.Drawing.Point(6, 168);
            this.labelOfferDelivery.Name = "labelOfferDelivery";
            this.labelOfferDelivery.Size = new System.Drawing.Size(100, 13);
            this.labelOfferDelivery.TabIndex = 36;
            this.labelOfferDelivery.Text = "Delivery";
            this.labelOfferDelivery.AutoSize = true;
            // 
            // comboBoxOfferDelivery
            // 
            this.comboBoxOfferDelivery.Location = new System.Drawing.Point(120, 165);
            this.comboBoxOfferDelivery.Name = "comboBoxOfferDelivery";
            this.comboBoxOfferDelivery.Size = new System.Drawing.Size(142, 21);
            this.comboBoxOfferDelivery.TabIndex = 37;
            this.comboBoxOfferDelivery.TextChanged += new System.EventHandler(this.comboBoxOfferDelivery_TextChanged);
            // 
            // dateTimePickerOfferDeliveryDate
            // 
            this.dateTimePickerOfferDeliveryDate.Location = new System.Drawing.Point(94, 117);
            this.dateTimePickerOfferDeliveryDate.Name = "dateTimePickerOfferDeliveryDate";
            this.dateTimePickerOfferDeliveryDate.Size = new System.Drawing.Size(150, 20);
            this.dateTimePickerOfferDeliveryDate.TabIndex = 38;
            this.dateTimePickerOfferDeliveryDate.ValueChanged += new System.EventHandler(this.dateTimePickerOfferDeliveryDate_ValueChanged);
            // 
            // labelOfferDeliveryDate
            // 
            this.labelOfferDeliveryDate.Location = new System.Drawing.Point(6, 120);
            this.labelOfferDeliveryDate.Name = "labelOfferDeliveryDate";
            this.labelOfferDeliveryDate.Size = new System.Drawing.Size(100, 13);
            this.labelOfferDeliveryDate.TabIndex = 39;
            this.labelOfferDeliveryDate.Text = "Delivery Date";
            this.labelOfferDeliveryDate.AutoSize = true;
            // 
            // toolStripMenuItemDeliveryMethod
            // 
            this.toolStripMenuItemDeliveryMethod.Name = "toolStripMenuItemDeliveryMethod";
            this.toolStripMenuItemDeliveryMethod.Text = "Delivery Method";
            this.toolStripMenuItemDeliveryMethod.Click += new System.EventHandler(this.toolStripMenuItemDeliveryMethod_Click);
            // 
            // buttonOfferBill2
            // 
            this.buttonOfferBill2.Name = "buttonOfferBill2";
            this.buttonOfferBill2.Size = new System.Drawing.Size(88, 23);
            this.buttonOfferBill2.TabIndex = 40;
            this.buttonOfferBill2.Text = "Show Bill";
            this.buttonOfferBill2.Click += new System.EventHandler(this.buttonOfferBill2_Click);
            this.buttonOfferBill2.EnabledChanged += new System.EventHandler(this.buttonOfferBill2_EnabledChanged);
            // 
            // buttonBillOffer
            // 
            this.buttonBillOffer.Name = "buttonBillOffer";
            this.buttonBillOffer.Size = new System.Drawing.Size(88, 23);
            this.buttonBillOffer.TabIndex = 66;
            this.buttonBillOffer.Text = "Offer";
            this.buttonBillOffer.Click += new System.EventHandler(this.buttonBillOffer_Click);
            this.buttonBillOffer.EnabledChanged += new System.EventHandler(this.buttonBillOffer_EnabledChanged);
            // 
            // toolStripSeparator20
            // 
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            // 
            // toolStripMenuItemManual
            // 
            this.toolStripMenuItemManual.Name = "toolStripMenuItemManual";
            this.toolStripMenuItemManual.Text = "Manual";
            this.toolStripMenuItemManual.Click += new System.EventHandler(this.toolStripMenuItemManual_Click);
            // 
            // toolStripMenuItemVat
            // 
            this.toolStripMenuItemVat.Name = "toolStripMenuItemVat";
            this.toolStripMenuItemVat.Text = "Vat";
            this.toolStripMenuItemVat.Click += new System.EventHandler(this.toolStripMenuItemVat_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            // 
            // tabPageCustomerOverview
            // 
            this.tabPageCustomerOverview.Controls.Add(this.listViewCustomerOverview);
            this.tabPageCustomerOverview.Name = "tabPageCustomerOverview";
            this.tabPageCustomerOverview.TabIndex = 3;
            this.tabPageCustomerOverview.Text = "Customer Overview";
            this.tabPageCustomerOverview.UseVisualStyleBackColor = true;
            // 
            // listViewCustomerOverview
            // 
            this.listViewCustomerOverview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader143,
            this.columnHeader144,
            this.columnHeader145,
            this.columnHeader146,
            this.columnHeader147,
            this.columnHeader148,
            this.columnHeader149,
            this.columnHeader150,
            this.columnHeader151,
            this.columnHeader152,
            this.columnHeader153,
            this.columnHeader154});
            this.listViewCustomerOverview.Location = new System.Drawing.Point(3, 3);
            this.listViewCustomerOverview.Name = "listViewCustomerOverview";
            this.listViewCustomerOverview.Size = new System.Drawing.Size(1185, 406);
            this.listViewCustomerOverview.TabIndex = 0;
            this.listViewCustomerOverview.View = System.Windows.Forms.View.Details;
            this.listViewCustomerOverview.FullRowSelect = true;
            this.listViewCustomerOverview.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewCustomerOverview_ColumnClick);
            this.listViewCustomerOverview.ItemActivate += new System.EventHandler(this.listViewCustomerOverview_ItemActivate);
            this.listViewCustomerOverview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewCustomerOverview_MouseDown);
            // 
            // columnHeader143
            // 
            this.columnHeader143.Name = "columnHeader143";
            this.columnHeader143.Text = "Customer Overview Date";
            // 
            // columnHeader144
            // 
            this.columnHeader144.Name = "columnHeader144";
            this.columnHeader144.Text = "Customer Overview Currency";
            // 
            // columnHeader145
            // 
            this.columnHeader145.Name = "columnHeader145";
            this.columnHeader145.Text = "Customer Overview Number";
            // 
            // columnHeader146
            // 
            this.columnHeader146.Name = "columnHeader146";
            this.columnHeader146.Text = "Customer Overview Total Excl";
            // 
            // columnHeader147
            // 
            this.columnHeader147.Name = "columnHeader147";
            this.columnHeader147.Text = "Customer Overview Total Vat";
            // 
            // columnHeader148
            // 
            this.columnHeader148.Name = "columnHeader148";
            this.columnHeader148.Text = "Customer Overview Total Incl";
            // 
            // columnHeader149
            // 
            this.columnHeader149.Name = "columnHeader149";
            this.columnHeader149.Text = "Customer Overview Total Credit";
            // 
            // columnHeader150
            // 
            this.columnHeader150.Name = "columnHeader150";
            this.columnHeader150.Text = "Customer Overview Total Reminder";
            // 
            // columnHeader151
            // 
            this.columnHeader151.Name = "columnHeader151";
            this.columnHeader151.Text = "Customer Overview Total Remind Incl";
            // 
            // columnHeader152
            // 
            this.columnHeader152.Name = "columnHeader152";
            this.columnHeader152.Text = "Customer Overview Total To Be Paid";
            // 
            // columnHeader153
            // 
            this.columnHeader153.Name = "columnHeader153";
            this.columnHeader153.Text = "Customer Overview Total Paid";
            // 
            // columnHeader154
            // 
            this.columnHeader154.Name = "columnHeader154";
            this.columnHeader154.Text = "Customer Overview Total Left To Pay";
            // 
            // buttonBillCopy
            // 
            this.buttonBillCopy.Name = "buttonBillCopy";
            this.buttonBillCopy.Size = new System.Drawing.Size(88, 23);
            this.buttonBillCopy.TabIndex = 67;
            this.buttonBillCopy.Text = "Copy";
            this.buttonBillCopy.Click += new System.EventHandler(this.buttonBillCopy_Click);
            // 
            // columnHeader155
            // 
            this.columnHeader155.Name = "columnHeader155";
            this.columnHeader155.Text = "Column Header155";
            // 
            // buttonBillRemindChangePost
            // 
            this.buttonBillRemindChangePost.Name = "buttonBillRemindChangePost";
            this.buttonBillRemindChangePost.Size = new System.Drawing.Size(88, 23);
            this.buttonBillRemindChangePost.TabIndex = 42;
            this.buttonBillRemindChangePost.Text = "Change Post";
            this.buttonBillRemindChangePost.Click += new System.EventHandler(this.buttonBillRemindChangePost_Click);
            this.buttonBillRemindChangePost.EnabledChanged += new System.EventHandler(this.buttonBillRemindChangePost_EnabledChanged);
            // 
            // toolStripStatusLabelProgressBar
            // 
            this.toolStripStatusLabelProgressBar.Name = "toolStripStatusLabelProgressBar";
            this.toolStripStatusLabelProgressBar.Text = "Progress Bar";
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            // 
            // toolStripMenuItemEmailSendNow
            // 
            this.toolStripMenuItemEmailSendNow.Name = "toolStripMenuItemEmailSendNow";
            this.toolStripMenuItemEmailSendNow.Text = "Email Send Now";
            this.toolStripMenuItemEmailSendNow.Click += new System.EventHandler(this.toolStripMenuItemEmailSendNow_Click);
            // 
            // toolStripMenuItemImport
            // 
            this.toolStripMenuItemImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemImportCustomer,
            this.ToolStripMenuItemImportTemplate,
            this.ToolStripMenuItemImportOrder,
            this.toolStripSeparator23,
            this.ToolStripMenuItemImportAutomatic});
            this.toolStripMenuItemImport.Name = "toolStripMenuItemImport";
            this.toolStripMenuItemImport.Text = "Import";
            // 
            // ToolStripMenuItemImportCustomer
            // 
            this.ToolStripMenuItemImportCustomer.Name = "ToolStripMenuItemImportCustomer";
            this.ToolStripMenuItemImportCustomer.Text = "Import Customer";
            this.ToolStripMenuItemImportCustomer.Click += new System.EventHandler(this.toolStripMenuImportCustomer_Click);
            // 
            // ToolStripMenuItemImportTemplate
            // 
            this.ToolStripMenuItemImportTemplate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemImportTemplateService,
            this.ToolStripMenuItemImportTemplateAgreement,
            this.ToolStripMenuItemImportTemplateFee,
            this.toolStripSeparator21});
            this.ToolStripMenuItemImportTemplate.Name = "ToolStripMenuItemImportTemplate";
            this.ToolStripMenuItemImportTemplate.Text = "Import Template";
            // 
            // ToolStripMenuItemImportTemplateService
            // 
            this.ToolStripMenuItemImportTemplateService.Name = "ToolStripMenuItemImportTemplateService";
            this.ToolStripMenuItemImportTemplateService.Text = "Import Template Service";
            this.ToolStripMenuItemImportTemplateService.Click += new System.EventHandler(this.toolStripMenuImportTemplateService_Click);
            // 
            // ToolStripMenuItemImportTemplateAgreement
            // 
            this.ToolStripMenuItemImportTemplateAgreement.Name = "ToolStripMenuItemImportTemplateAgreement";
            this.ToolStripMenuItemImportTemplateAgreement.Text = "Import Template Agreement";
            this.ToolStripMenuItemImportTemplateAgreement.Click += new System.EventHandler(this.toolStripMenuImportTemplateAgreement_Click);
            // 
            // ToolStripMenuItemImportTemplateFee
            // 
            this.ToolStripMenuItemImportTemplateFee.Name = "ToolStripMenuItemImportTemplateFee";
            this.ToolStripMenuItemImportTemplateFee.Text = "Import Template Fee";
            this.ToolStripMenuItemImportTemplateFee.Click += new System.EventHandler(this.toolStripMenuImportTemplateFee_Click);
            // 
            // toolStripSeparator21
            // 
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            // 
            // textBoxOrderAgreementDaysBeforeBill
            // 
            this.textBoxOrderAgreementDaysBeforeBill.Location = new System.Drawing.Point(280, 40);
            this.textBoxOrderAgreementDaysBeforeBill.Name = "textBoxOrderAgreementDaysBeforeBill";
            this.textBoxOrderAgreementDaysBeforeBill.Size = new System.Drawing.Size(40, 20);
            this.textBoxOrderAgreementDaysBeforeBill.TabIndex = 74;
            this.textBoxOrderAgreementDaysBeforeBill.Leave += new System.EventHandler(this.textBoxOrderAgreementDaysBeforeBill_Leave);
            this.textBoxOrderAgreementDaysBeforeBill.TextChanged += new System.EventHandler(this.textBoxOrderAgreementDaysBeforeBill_TextChanged);
            // 
            // labelOrderAgreementDaysBeforeBill
            // 
            this.labelOrderAgreementDaysBeforeBill.Location = new System.Drawing.Point(180, 43);
            this.labelOrderAgreementDaysBeforeBill.Name = "labelOrderAgreementDaysBeforeBill";
            this.labelOrderAgreementDaysBeforeBill.Size = new System.Drawing.Size(100, 13);
            this.labelOrderAgreementDaysBeforeBill.TabIndex = 75;
            this.labelOrderAgreementDaysBeforeBill.Text = "Days Before Bill";
            this.labelOrderAgreementDaysBeforeBill.AutoSize = true;
            // 
            // buttonCreditBillDeletePost
            // 
            this.buttonCreditBillDeletePost.Name = "buttonCreditBillDeletePost";
            this.buttonCreditBillDeletePost.Size = new System.Drawing.Size(88, 23);
            this.buttonCreditBillDeletePost.TabIndex = 29;
            this.buttonCreditBillDeletePost.Text = "Delete Post";
            this.buttonCreditBillDeletePost.Click += new System.EventHandler(this.buttonCreditBillDeletePost_Click);
            this.buttonCreditBillDeletePost.EnabledChanged += new System.EventHandler(this.buttonCreditBillDeletePost_EnabledChanged);
            // 
            // checkBoxCreditBillActualLoss
            // 
            this.checkBoxCreditBillActualLoss.Name = "checkBoxCreditBillActualLoss";
            this.checkBoxCreditBillActualLoss.Location = new System.Drawing.Point(494, 130);
            this.checkBoxCreditBillActualLoss.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCreditBillActualLoss.TabIndex = 30;
            this.checkBoxCreditBillActualLoss.Text = "Actual Loss";
            this.checkBoxCreditBillActualLoss.AutoSize = true;
            this.checkBoxCreditBillActualLoss.CheckedChanged += new System.EventHandler(this.checkBoxCreditBillActualLoss_CheckedChanged);
            // 
            // checkBoxCreditBillSuspectedLoss
            // 
            this.checkBoxCreditBillSuspectedLoss.Name = "checkBoxCreditBillSuspectedLoss";
            this.checkBoxCreditBillSuspectedLoss.Location = new System.Drawing.Point(494, 107);
            this.checkBoxCreditBillSuspectedLoss.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCreditBillSuspectedLoss.TabIndex = 31;
            this.checkBoxCreditBillSuspectedLoss.Text = "Suspected Loss";
            this.checkBoxCreditBillSuspectedLoss.AutoSize = true;
            this.checkBoxCreditBillSuspectedLoss.CheckedChanged += new System.EventHandler(this.checkBoxCreditBillSuspectedLoss_CheckedChanged);
            // 
            // columnHeader156
            // 
            this.columnHeader156.Name = "columnHeader156";
            this.columnHeader156.Text = "Column Header156";
            // 
            // ToolStripMenuItemRegisterNew
            // 
            this.ToolStripMenuItemRegisterNew.Name = "ToolStripMenuItemRegisterNew";
            this.ToolStripMenuItemRegisterNew.Text = "Register New";
            // 
            // ToolStripMenuRegisterCurrent
            // 
            this.ToolStripMenuRegisterCurrent.Name = "ToolStripMenuRegisterCurrent";
            this.ToolStripMenuRegisterCurrent.Text = "Register Current";
            this.ToolStripMenuRegisterCurrent.Click += new System.EventHandler(this.ToolStripMenuRegisterCurrent_Click);
            // 
            // tabPageStock
            // 
            this.tabPageStock.Controls.Add(this.splitContainer16);
            this.tabPageStock.Controls.Add(this.buttonStockNote);
            this.tabPageStock.Controls.Add(this.buttonStockComment);
            this.tabPageStock.Controls.Add(this.groupBoxStockTransaction);
            this.tabPageStock.Controls.Add(this.groupBoxStockTemplate);
            this.tabPageStock.Controls.Add(this.buttonStockClear);
            this.tabPageStock.Controls.Add(this.buttonStockDelete);
            this.tabPageStock.Controls.Add(this.buttonStockSaveChanges);
            this.tabPageStock.Controls.Add(this.buttonStockSaveNew);
            this.tabPageStock.Name = "tabPageStock";
            this.tabPageStock.TabIndex = 6;
            this.tabPageStock.Text = "Stock";
            this.tabPageStock.UseVisualStyleBackColor = true;
            // 
            // splitContainer16
            // 
            this.splitContainer16.Panel1.Controls.Add(this.listViewStockTransaction);
            this.splitContainer16.Panel2.Controls.Add(this.listViewStockTemplate);
            this.splitContainer16.Location = new System.Drawing.Point(6, 138);
            this.splitContainer16.Name = "splitContainer16";
            this.splitContainer16.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer16.Size = new System.Drawing.Size(944, 433);
            this.splitContainer16.SplitterDistance = 200;
            this.splitContainer16.TabIndex = 0;
            this.splitContainer16.Panel2.SizeChanged += new System.EventHandler(this.splitContainer16_Panel2_SizeChanged);
            // 
            // comboBoxTemplateServiceSupplier
            // 
            this.comboBoxTemplateServiceSupplier.Location = new System.Drawing.Point(110, 136);
            this.comboBoxTemplateServiceSupplier.Name = "comboBoxTemplateServiceSupplier";
            this.comboBoxTemplateServiceSupplier.Size = new System.Drawing.Size(250, 21);
            this.comboBoxTemplateServiceSupplier.TabIndex = 10;
            this.comboBoxTemplateServiceSupplier.TextChanged += new System.EventHandler(this.comboBoxTemplateServiceSupplier_TextChanged);
            // 
            // labelTemplateServiceSupplier
            // 
            this.labelTemplateServiceSupplier.Location = new System.Drawing.Point(6, 139);
            this.labelTemplateServiceSupplier.Name = "labelTemplateServiceSupplier";
            this.labelTemplateServiceSupplier.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateServiceSupplier.TabIndex = 11;
            this.labelTemplateServiceSupplier.Text = "Supplier";
            this.labelTemplateServiceSupplier.AutoSize = true;
            // 
            // comboBoxTemplateAgreementSupplier
            // 
            this.comboBoxTemplateAgreementSupplier.Location = new System.Drawing.Point(110, 136);
            this.comboBoxTemplateAgreementSupplier.Name = "comboBoxTemplateAgreementSupplier";
            this.comboBoxTemplateAgreementSupplier.Size = new System.Drawing.Size(250, 21);
            this.comboBoxTemplateAgreementSupplier.TabIndex = 28;
            this.comboBoxTemplateAgreementSupplier.TextChanged += new System.EventHandler(this.comboBoxTemplateAgreementSupplier_TextChanged);
            // 
            // labelTemplateAgreementSupplier
            // 
            this.labelTemplateAgreementSupplier.Location = new System.Drawing.Point(6, 139);
            this.labelTemplateAgreementSupplier.Name = "labelTemplateAgreementSupplier";
            this.labelTemplateAgreementSupplier.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateAgreementSupplier.TabIndex = 29;
            this.labelTemplateAgreementSupplier.Text = "Supplier";
            this.labelTemplateAgreementSupplier.AutoSize = true;
            // 
            // buttonStockNote
            // 
            this.buttonStockNote.Location = new System.Drawing.Point(775, 35);
            this.buttonStockNote.Name = "buttonStockNote";
            this.buttonStockNote.Size = new System.Drawing.Size(85, 23);
            this.buttonStockNote.TabIndex = 1;
            this.buttonStockNote.Text = "Note";
            this.buttonStockNote.Click += new System.EventHandler(this.buttonStockNote_Click);
            // 
            // buttonStockComment
            // 
            this.buttonStockComment.Location = new System.Drawing.Point(775, 6);
            this.buttonStockComment.Name = "buttonStockComment";
            this.buttonStockComment.Size = new System.Drawing.Size(85, 23);
            this.buttonStockComment.TabIndex = 2;
            this.buttonStockComment.Text = "Comment";
            this.buttonStockComment.Click += new System.EventHandler(this.buttonStockComment_Click);
            // 
            // groupBoxStockTransaction
            // 
            this.groupBoxStockTransaction.Controls.Add(this.labelStockDate);
            this.groupBoxStockTransaction.Controls.Add(this.dateTimePickerStockDate);
            this.groupBoxStockTransaction.Controls.Add(this.labelStockQuantity);
            this.groupBoxStockTransaction.Controls.Add(this.textBoxStockQuantity);
            this.groupBoxStockTransaction.Controls.Add(this.labelStockSupplier);
            this.groupBoxStockTransaction.Controls.Add(this.comboBoxStockSupplier);
            this.groupBoxStockTransaction.Controls.Add(this.labelStockDescription);
            this.groupBoxStockTransaction.Controls.Add(this.comboBoxStockDescription);
            this.groupBoxStockTransaction.Controls.Add(this.labelStockTransactionBalance);
            this.groupBoxStockTransaction.Controls.Add(this.textBoxStockTransactionBalance);
            this.groupBoxStockTransaction.Controls.Add(this.buttonStockOrder);
            this.groupBoxStockTransaction.Location = new System.Drawing.Point(452, 6);
            this.groupBoxStockTransaction.Name = "groupBoxStockTransaction";
            this.groupBoxStockTransaction.Size = new System.Drawing.Size(440, 126);
            this.groupBoxStockTransaction.TabIndex = 3;
            this.groupBoxStockTransaction.Text = "Transaction";
            // 
            // textBoxStockTransactionBalance
            // 
            this.textBoxStockTransactionBalance.Location = new System.Drawing.Point(80, 97);
            this.textBoxStockTransactionBalance.Name = "textBoxStockTransactionBalance";
            this.textBoxStockTransactionBalance.Size = new System.Drawing.Size(130, 20);
            this.textBoxStockTransactionBalance.TabIndex = 0;
            // 
            // labelStockTransactionBalance
            // 
            this.labelStockTransactionBalance.Location = new System.Drawing.Point(6, 100);
            this.labelStockTransactionBalance.Name = "labelStockTransactionBalance";
            this.labelStockTransactionBalance.Size = new System.Drawing.Size(100, 13);
            this.labelStockTransactionBalance.TabIndex = 1;
            this.labelStockTransactionBalance.Text = "Balance";
            this.labelStockTransactionBalance.AutoSize = true;
            // 
            // labelStockQuantity
            // 
            this.labelStockQuantity.Location = new System.Drawing.Point(220, 22);
            this.labelStockQuantity.Name = "labelStockQuantity";
            this.labelStockQuantity.Size = new System.Drawing.Size(100, 13);
            this.labelStockQuantity.TabIndex = 4;
            this.labelStockQuantity.Text = "Quantity";
            this.labelStockQuantity.AutoSize = true;
            // 
            // comboBoxStockSupplier
            // 
            this.comboBoxStockSupplier.Location = new System.Drawing.Point(80, 45);
            this.comboBoxStockSupplier.Name = "comboBoxStockSupplier";
            this.comboBoxStockSupplier.Size = new System.Drawing.Size(344, 21);
            this.comboBoxStockSupplier.TabIndex = 5;
            this.comboBoxStockSupplier.TextChanged += new System.EventHandler(this.comboBoxStockSupplier_TextChanged);
            // 
            // textBoxStockQuantity
            // 
            this.textBoxStockQuantity.Location = new System.Drawing.Point(294, 19);
            this.textBoxStockQuantity.Name = "textBoxStockQuantity";
            this.textBoxStockQuantity.Size = new System.Drawing.Size(130, 20);
            this.textBoxStockQuantity.TabIndex = 6;
            this.textBoxStockQuantity.Leave += new System.EventHandler(this.textBoxStockQuantity_Leave);
            this.textBoxStockQuantity.TextChanged += new System.EventHandler(this.textBoxStockQuantity_TextChanged);
            // 
            // labelStockSupplier
            // 
            this.labelStockSupplier.Location = new System.Drawing.Point(6, 48);
            this.labelStockSupplier.Name = "labelStockSupplier";
            this.labelStockSupplier.Size = new System.Drawing.Size(100, 13);
            this.labelStockSupplier.TabIndex = 7;
            this.labelStockSupplier.Text = "Supplier";
            this.labelStockSupplier.AutoSize = true;
            // 
            // dateTimePickerStockDate
            // 
            this.dateTimePickerStockDate.Location = new System.Drawing.Point(80, 19);
            this.dateTimePickerStockDate.Name = "dateTimePickerStockDate";
            this.dateTimePickerStockDate.Size = new System.Drawing.Size(130, 20);
            this.dateTimePickerStockDate.TabIndex = 8;
            this.dateTimePickerStockDate.ValueChanged += new System.EventHandler(this.dateTimePickerStockDate_ValueChanged);
            // 
            // labelStockDate
            // 
            this.labelStockDate.Location = new System.Drawing.Point(6, 22);
            this.labelStockDate.Name = "labelStockDate";
            this.labelStockDate.Size = new System.Drawing.Size(100, 13);
            this.labelStockDate.TabIndex = 9;
            this.labelStockDate.Text = "Date";
            this.labelStockDate.AutoSize = true;
            // 
            // comboBoxStockDescription
            // 
            this.comboBoxStockDescription.Location = new System.Drawing.Point(80, 71);
            this.comboBoxStockDescription.Name = "comboBoxStockDescription";
            this.comboBoxStockDescription.Size = new System.Drawing.Size(344, 21);
            this.comboBoxStockDescription.TabIndex = 10;
            this.comboBoxStockDescription.TextChanged += new System.EventHandler(this.comboBoxStockDescription_TextChanged);
            // 
            // labelStockDescription
            // 
            this.labelStockDescription.Location = new System.Drawing.Point(6, 74);
            this.labelStockDescription.Name = "labelStockDescription";
            this.labelStockDescription.Size = new System.Drawing.Size(100, 13);
            this.labelStockDescription.TabIndex = 11;
            this.labelStockDescription.Text = "Description";
            this.labelStockDescription.AutoSize = true;
            // 
            // groupBoxStockTemplate
            // 
            this.groupBoxStockTemplate.Controls.Add(this.labelStockTemplateNumber);
            this.groupBoxStockTemplate.Controls.Add(this.textBoxStockTemplateNumber);
            this.groupBoxStockTemplate.Controls.Add(this.labelStockTemplateName);
            this.groupBoxStockTemplate.Controls.Add(this.textBoxStockTemplateName);
            this.groupBoxStockTemplate.Controls.Add(this.labelStockUnit);
            this.groupBoxStockTemplate.Controls.Add(this.textBoxStockUnit);
            this.groupBoxStockTemplate.Controls.Add(this.labelStockCurrency);
            this.groupBoxStockTemplate.Controls.Add(this.textBoxStockCurrency);
            this.groupBoxStockTemplate.Controls.Add(this.labelStockBalance);
            this.groupBoxStockTemplate.Controls.Add(this.textBoxStockBalance);
            this.groupBoxStockTemplate.Controls.Add(this.labelStockValue);
            this.groupBoxStockTemplate.Controls.Add(this.textBoxStockValue);
            this.groupBoxStockTemplate.Controls.Add(this.labelStockWarehouse);
            this.groupBoxStockTemplate.Controls.Add(this.textBoxStockWarehouse);
            this.groupBoxStockTemplate.Controls.Add(this.labelStockLocation);
            this.groupBoxStockTemplate.Controls.Add(this.textBoxStockLocation);
            this.groupBoxStockTemplate.Location = new System.Drawing.Point(6, 6);
            this.groupBoxStockTemplate.Name = "groupBoxStockTemplate";
            this.groupBoxStockTemplate.Size = new System.Drawing.Size(440, 126);
            this.groupBoxStockTemplate.TabIndex = 12;
            this.groupBoxStockTemplate.Text = "Product";
            // 
            // labelStockValue
            // 
            this.labelStockValue.Location = new System.Drawing.Point(220, 74);
            this.labelStockValue.Name = "labelStockValue";
            this.labelStockValue.Size = new System.Drawing.Size(100, 13);
            this.labelStockValue.TabIndex = 13;
            this.labelStockValue.Text = "Value";
            this.labelStockValue.AutoSize = true;
            // 
            // textBoxStockValue
            // 
            this.textBoxStockValue.Location = new System.Drawing.Point(294, 71);
            this.textBoxStockValue.Name = "textBoxStockValue";
            this.textBoxStockValue.Size = new System.Drawing.Size(130, 20);
            this.textBoxStockValue.TabIndex = 14;
            // 
            // labelStockUnit
            // 
            this.labelStockUnit.Location = new System.Drawing.Point(6, 48);
            this.labelStockUnit.Name = "labelStockUnit";
            this.labelStockUnit.Size = new System.Drawing.Size(100, 13);
            this.labelStockUnit.TabIndex = 15;
            this.labelStockUnit.Text = "Unit";
            this.labelStockUnit.AutoSize = true;
            // 
            // textBoxStockUnit
            // 
            this.textBoxStockUnit.Location = new System.Drawing.Point(80, 45);
            this.textBoxStockUnit.Name = "textBoxStockUnit";
            this.textBoxStockUnit.Size = new System.Drawing.Size(130, 20);
            this.textBoxStockUnit.TabIndex = 16;
            // 
            // labelStockBalance
            // 
            this.labelStockBalance.Location = new System.Drawing.Point(6, 74);
            this.labelStockBalance.Name = "labelStockBalance";
            this.labelStockBalance.Size = new System.Drawing.Size(100, 13);
            this.labelStockBalance.TabIndex = 17;
            this.labelStockBalance.Text = "Balance";
            this.labelStockBalance.AutoSize = true;
            // 
            // textBoxStockBalance
            // 
            this.textBoxStockBalance.Location = new System.Drawing.Point(80, 71);
            this.textBoxStockBalance.Name = "textBoxStockBalance";
            this.textBoxStockBalance.Size = new System.Drawing.Size(130, 20);
            this.textBoxStockBalance.TabIndex = 18;
            // 
            // textBoxStockTemplateName
            // 
            this.textBoxStockTemplateName.Location = new System.Drawing.Point(294, 19);
            this.textBoxStockTemplateName.Name = "textBoxStockTemplateName";
            this.textBoxStockTemplateName.Size = new System.Drawing.Size(130, 20);
            this.textBoxStockTemplateName.TabIndex = 0;
            // 
            // labelStockTemplateNumber
            // 
            this.labelStockTemplateNumber.Location = new System.Drawing.Point(6, 22);
            this.labelStockTemplateNumber.Name = "labelStockTemplateNumber";
            this.labelStockTemplateNumber.Size = new System.Drawing.Size(100, 13);
            this.labelStockTemplateNumber.TabIndex = 1;
            this.labelStockTemplateNumber.Text = "Number";
            this.labelStockTemplateNumber.AutoSize = true;
            // 
            // labelStockTemplateName
            // 
            this.labelStockTemplateName.Location = new System.Drawing.Point(220, 22);
            this.labelStockTemplateName.Name = "labelStockTemplateName";
            this.labelStockTemplateName.Size = new System.Drawing.Size(100, 13);
            this.labelStockTemplateName.TabIndex = 2;
            this.labelStockTemplateName.Text = "Name";
            this.labelStockTemplateName.AutoSize = true;
            // 
            // textBoxStockTemplateNumber
            // 
            this.textBoxStockTemplateNumber.Location = new System.Drawing.Point(80, 19);
            this.textBoxStockTemplateNumber.Name = "textBoxStockTemplateNumber";
            this.textBoxStockTemplateNumber.Size = new System.Drawing.Size(130, 20);
            this.textBoxStockTemplateNumber.TabIndex = 3;
            // 
            // buttonStockClear
            // 
            this.buttonStockClear.Location = new System.Drawing.Point(866, 93);
            this.buttonStockClear.Name = "buttonStockClear";
            this.buttonStockClear.Size = new System.Drawing.Size(89, 23);
            this.buttonStockClear.TabIndex = 19;
            this.buttonStockClear.Text = "Clear";
            this.buttonStockClear.Click += new System.EventHandler(this.buttonStockClear_Click);
            // 
            // buttonStockDelete
            // 
            this.buttonStockDelete.Location = new System.Drawing.Point(866, 64);
            this.buttonStockDelete.Name = "buttonStockDelete";
            this.buttonStockDelete.Size = new System.Drawing.Size(89, 23);
            this.buttonStockDelete.TabIndex = 20;
            this.buttonStockDelete.Text = "Delete";
            this.buttonStockDelete.Click += new System.EventHandler(this.buttonStockDelete_Click);
            this.buttonStockDelete.EnabledChanged += new System.EventHandler(this.buttonStockDelete_EnabledChanged);
            // 
            // buttonStockSaveChanges
            // 
            this.buttonStockSaveChanges.Location = new System.Drawing.Point(866, 35);
            this.buttonStockSaveChanges.Name = "buttonStockSaveChanges";
            this.buttonStockSaveChanges.Size = new System.Drawing.Size(89, 23);
            this.buttonStockSaveChanges.TabIndex = 21;
            this.buttonStockSaveChanges.Text = "Save Changes";
            this.buttonStockSaveChanges.Click += new System.EventHandler(this.buttonStockSaveChanges_Click);
            this.buttonStockSaveChanges.EnabledChanged += new System.EventHandler(this.buttonStockSaveChanges_EnabledChanged);
            // 
            // buttonStockSaveNew
            // 
            this.buttonStockSaveNew.Location = new System.Drawing.Point(866, 6);
            this.buttonStockSaveNew.Name = "buttonStockSaveNew";
            this.buttonStockSaveNew.Size = new System.Drawing.Size(89, 23);
            this.buttonStockSaveNew.TabIndex = 22;
            this.buttonStockSaveNew.Text = "Save New";
            this.buttonStockSaveNew.Click += new System.EventHandler(this.buttonStockSaveNew_Click);
            this.buttonStockSaveNew.EnabledChanged += new System.EventHandler(this.buttonStockSaveNew_EnabledChanged);
            // 
            // listViewStockTransaction
            // 
            this.listViewStockTransaction.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader160,
            this.columnHeader161,
            this.columnHeader162,
            this.columnHeader163,
            this.columnHeader164,
            new System.Windows.Forms.ColumnHeader { Text = "Stock Transaction Description" }});
            this.listViewStockTransaction.Location = new System.Drawing.Point(4, 4);
            this.listViewStockTransaction.Name = "listViewStockTransaction";
            this.listViewStockTransaction.Size = new System.Drawing.Size(936, 192);
            this.listViewStockTransaction.TabIndex = 0;
            this.listViewStockTransaction.View = System.Windows.Forms.View.Details;
            this.listViewStockTransaction.FullRowSelect = true;
            this.listViewStockTransaction.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewStockTransaction_ColumnClick);
            this.listViewStockTransaction.ItemActivate += new System.EventHandler(this.listViewStockTransaction_ItemActivate);
            this.listViewStockTransaction.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewStockTransaction_KeyDown);
            this.listViewStockTransaction.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewStockTransaction_MouseDown);
            // 
            // columnHeader160
            // 
            this.columnHeader160.Name = "columnHeader160";
            this.columnHeader160.Text = "Stock Transaction ID";
            // 
            // columnHeader161
            // 
            this.columnHeader161.Name = "columnHeader161";
            this.columnHeader161.Text = "Stock Transaction Date";
            // 
            // columnHeader162
            // 
            this.columnHeader162.Name = "columnHeader162";
            this.columnHeader162.Text = "Stock Transaction Quantity";
            // 
            // columnHeader163
            // 
            this.columnHeader163.Name = "columnHeader163";
            this.columnHeader163.Text = "Stock Transaction Status";
            // 
            // columnHeader164
            // 
            this.columnHeader164.Name = "columnHeader164";
            this.columnHeader164.Text = "Stock Transaction Supplier";
            // 
            // listViewStockTemplate
            // 
            this.listViewStockTemplate.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader157,
            this.columnHeader158,
            this.columnHeader159,
            this.columnHeader165,
            this.columnHeader166,
            this.columnHeader167});
            this.listViewStockTemplate.Location = new System.Drawing.Point(4, 4);
            this.listViewStockTemplate.Name = "listViewStockTemplate";
            this.listViewStockTemplate.Size = new System.Drawing.Size(936, 221);
            this.listViewStockTemplate.TabIndex = 1;
            this.listViewStockTemplate.View = System.Windows.Forms.View.Details;
            this.listViewStockTemplate.FullRowSelect = true;
            this.listViewStockTemplate.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewStockTemplate_ColumnClick);
            this.listViewStockTemplate.ItemActivate += new System.EventHandler(this.listViewStockTemplate_ItemActivate);
            this.listViewStockTemplate.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewStockTemplate_MouseDown);
            // 
            // columnHeader157
            // 
            this.columnHeader157.Name = "columnHeader157";
            this.columnHeader157.Text = "Stock Template Number";
            // 
            // columnHeader158
            // 
            this.columnHeader158.Name = "columnHeader158";
            this.columnHeader158.Text = "Stock Template Name";
            // 
            // columnHeader159
            // 
            this.columnHeader159.Name = "columnHeader159";
            this.columnHeader159.Text = "Stock Template Description";
            // 
            // buttonStockOrder
            // 
            this.buttonStockOrder.Location = new System.Drawing.Point(294, 96);
            this.buttonStockOrder.Name = "buttonStockOrder";
            this.buttonStockOrder.Size = new System.Drawing.Size(75, 23);
            this.buttonStockOrder.TabIndex = 23;
            this.buttonStockOrder.Text = "Order";
            this.buttonStockOrder.Click += new System.EventHandler(this.buttonStockOrder_Click);
            // 
            // labelStockCurrency
            // 
            this.labelStockCurrency.Location = new System.Drawing.Point(220, 48);
            this.labelStockCurrency.Name = "labelStockCurrency";
            this.labelStockCurrency.Size = new System.Drawing.Size(100, 13);
            this.labelStockCurrency.TabIndex = 24;
            this.labelStockCurrency.Text = "Currency";
            this.labelStockCurrency.AutoSize = true;
            // 
            // textBoxStockCurrency
            // 
            this.textBoxStockCurrency.Location = new System.Drawing.Point(294, 45);
            this.textBoxStockCurrency.Name = "textBoxStockCurrency";
            this.textBoxStockCurrency.Size = new System.Drawing.Size(130, 20);
            this.textBoxStockCurrency.TabIndex = 25;
            // 
            // toolStripMenuItemStockTransaction
            // 
            this.toolStripMenuItemStockTransaction.Name = "toolStripMenuItemStockTransaction";
            this.toolStripMenuItemStockTransaction.Text = "Stock Transaction";
            this.toolStripMenuItemStockTransaction.Click += new System.EventHandler(this.toolStripMenuItemStockDescription_Click);
            // 
            // columnHeader165
            // 
            this.columnHeader165.Name = "columnHeader165";
            this.columnHeader165.Text = "Stock Template Balance";
            // 
            // buttonScript4
            // 
            this.buttonScript4.Location = new System.Drawing.Point(923, 93);
            this.buttonScript4.Name = "buttonScript4";
            this.buttonScript4.Size = new System.Drawing.Size(106, 23);
            this.buttonScript4.TabIndex = 33;
            this.buttonScript4.Text = "Script4";
            this.buttonScript4.Click += new System.EventHandler(this.buttonScript_Click);
            // 
            // buttonScript3
            // 
            this.buttonScript3.Location = new System.Drawing.Point(923, 64);
            this.buttonScript3.Name = "buttonScript3";
            this.buttonScript3.Size = new System.Drawing.Size(106, 23);
            this.buttonScript3.TabIndex = 34;
            this.buttonScript3.Text = "Script3";
            this.buttonScript3.Click += new System.EventHandler(this.buttonScript_Click);
            // 
            // buttonScript2
            // 
            this.buttonScript2.Location = new System.Drawing.Point(923, 35);
            this.buttonScript2.Name = "buttonScript2";
            this.buttonScript2.Size = new System.Drawing.Size(106, 23);
            this.buttonScript2.TabIndex = 35;
            this.buttonScript2.Text = "Script2";
            this.buttonScript2.Click += new System.EventHandler(this.buttonScript_Click);
            // 
            // buttonScript1
            // 
            this.buttonScript1.Location = new System.Drawing.Point(923, 6);
            this.buttonScript1.Name = "buttonScript1";
            this.buttonScript1.Size = new System.Drawing.Size(106, 23);
            this.buttonScript1.TabIndex = 36;
            this.buttonScript1.Text = "Script1";
            this.buttonScript1.Click += new System.EventHandler(this.buttonScript_Click);
            // 
            // ToolStripMenuItemImportOrder
            // 
            this.ToolStripMenuItemImportOrder.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemImportOrderService,
            this.ToolStripMenuItemImportOrderAgreement,
            this.ToolStripMenuItemImportOrderFee,
            this.toolStripSeparator22});
            this.ToolStripMenuItemImportOrder.Name = "ToolStripMenuItemImportOrder";
            this.ToolStripMenuItemImportOrder.Text = "Import Order";
            // 
            // ToolStripMenuItemImportOrderService
            // 
            this.ToolStripMenuItemImportOrderService.Name = "ToolStripMenuItemImportOrderService";
            this.ToolStripMenuItemImportOrderService.Text = "Import Order Service";
            this.ToolStripMenuItemImportOrderService.Click += new System.EventHandler(this.ToolStripMenuItemImportOrderService_Click);
            // 
            // ToolStripMenuItemImportOrderAgreement
            // 
            this.ToolStripMenuItemImportOrderAgreement.Name = "ToolStripMenuItemImportOrderAgreement";
            this.ToolStripMenuItemImportOrderAgreement.Text = "Import Order Agreement";
            this.ToolStripMenuItemImportOrderAgreement.Click += new System.EventHandler(this.ToolStripMenuItemImportOrderAgreement_Click);
            // 
            // ToolStripMenuItemImportOrderFee
            // 
            this.ToolStripMenuItemImportOrderFee.Name = "ToolStripMenuItemImportOrderFee";
            this.ToolStripMenuItemImportOrderFee.Text = "Import Order Fee";
            this.ToolStripMenuItemImportOrderFee.Click += new System.EventHandler(this.ToolStripMenuItemImportOrderFee_Click);
            // 
            // toolStripSeparator22
            // 
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            // 
            // toolStripMenuItemProcessButtons
            // 
            this.toolStripMenuItemProcessButtons.Name = "toolStripMenuItemProcessButtons";
            this.toolStripMenuItemProcessButtons.Text = "Process Buttons";
            this.toolStripMenuItemProcessButtons.Click += new System.EventHandler(this.ToolStripMenuItemProcessButtons_Click);
            // 
            // columnHeader166
            // 
            this.columnHeader166.Name = "columnHeader166";
            this.columnHeader166.Text = "Stock Template Order Point";
            // 
            // columnHeader167
            // 
            this.columnHeader167.Name = "columnHeader167";
            this.columnHeader167.Text = "Stock Template Difference";
            // 
            // columnHeader168
            // 
            this.columnHeader168.Name = "columnHeader168";
            this.columnHeader168.Text = "Column Header168";
            // 
            // buttonOrderServiceStock
            // 
            this.buttonOrderServiceStock.Location = new System.Drawing.Point(1125, 122);
            this.buttonOrderServiceStock.Name = "buttonOrderServiceStock";
            this.buttonOrderServiceStock.Size = new System.Drawing.Size(89, 23);
            this.buttonOrderServiceStock.TabIndex = 12;
            this.buttonOrderServiceStock.Text = "Stock";
            this.buttonOrderServiceStock.Click += new System.EventHandler(this.buttonTemplateServiceStock_Click);
            // 
            // StripMenuItemOrder
            // 
            this.StripMenuItemOrder.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemOrderAddToCustomer,
            this.ToolStripMenuItemOrderAddToBill,
            this.ToolStripMenuItemOrderAddToBillRemind});
            this.StripMenuItemOrder.Name = "StripMenuItemOrder";
            this.StripMenuItemOrder.Text = "Order";
            // 
            // ToolStripMenuItemOrderAddToCustomer
            // 
            this.ToolStripMenuItemOrderAddToCustomer.Name = "ToolStripMenuItemOrderAddToCustomer";
            this.ToolStripMenuItemOrderAddToCustomer.Text = "Order Add To Customer";
            this.ToolStripMenuItemOrderAddToCustomer.Click += new System.EventHandler(this.ToolStripMenuItemAddOrderToCustomer_Click);
            // 
            // ToolStripMenuItemOrderAddToBill
            // 
            this.ToolStripMenuItemOrderAddToBill.Name = "ToolStripMenuItemOrderAddToBill";
            this.ToolStripMenuItemOrderAddToBill.Text = "Order Add To Bill";
            this.ToolStripMenuItemOrderAddToBill.Click += new System.EventHandler(this.ToolStripMenuItemAddOrderToBill_Click);
            // 
            // ToolStripMenuItemOrderAddToBillRemind
            // 
            this.ToolStripMenuItemOrderAddToBillRemind.Name = "ToolStripMenuItemOrderAddToBillRemind";
            this.ToolStripMenuItemOrderAddToBillRemind.Text = "Order Add To Bill Remind";
            this.ToolStripMenuItemOrderAddToBillRemind.Click += new System.EventHandler(this.ToolStripMenuItemAddOrderToBillRemind_Click);
            // 
            // labelStockLocation
            // 
            this.labelStockLocation.Location = new System.Drawing.Point(220, 100);
            this.labelStockLocation.Name = "labelStockLocation";
            this.labelStockLocation.Size = new System.Drawing.Size(100, 13);
            this.labelStockLocation.TabIndex = 26;
            this.labelStockLocation.Text = "Location";
            this.labelStockLocation.AutoSize = true;
            // 
            // textBoxStockLocation
            // 
            this.textBoxStockLocation.Location = new System.Drawing.Point(294, 97);
            this.textBoxStockLocation.Name = "textBoxStockLocation";
            this.textBoxStockLocation.Size = new System.Drawing.Size(130, 20);
            this.textBoxStockLocation.TabIndex = 27;
            // 
            // labelStockWarehouse
            // 
            this.labelStockWarehouse.Location = new System.Drawing.Point(6, 100);
            this.labelStockWarehouse.Name = "labelStockWarehouse";
            this.labelStockWarehouse.Size = new System.Drawing.Size(100, 13);
            this.labelStockWarehouse.TabIndex = 28;
            this.labelStockWarehouse.Text = "Warehouse";
            this.labelStockWarehouse.AutoSize = true;
            // 
            // textBoxStockWarehouse
            // 
            this.textBoxStockWarehouse.Location = new System.Drawing.Point(80, 97);
            this.textBoxStockWarehouse.Name = "textBoxStockWarehouse";
            this.textBoxStockWarehouse.Size = new System.Drawing.Size(130, 20);
            this.textBoxStockWarehouse.TabIndex = 29;
            // 
            // toolStripSeparator23
            // 
            this.toolStripSeparator23.Name = "toolStripSeparator23";
            // 
            // ToolStripMenuItemImportAutomatic
            // 
            this.ToolStripMenuItemImportAutomatic.Name = "ToolStripMenuItemImportAutomatic";
            this.ToolStripMenuItemImportAutomatic.Text = "Import Automatic";
            this.ToolStripMenuItemImportAutomatic.Click += new System.EventHandler(this.ToolStripMenuItemImportAutomatic_Click);
            // 
            // toolStripMenuItemRefresh
            // 
            this.toolStripMenuItemRefresh.Name = "toolStripMenuItemRefresh";
            this.toolStripMenuItemRefresh.Text = "Refresh";
            this.toolStripMenuItemRefresh.Click += new System.EventHandler(this.toolStripMenuItemRefresh_Click);
            // 
            // contextMenuStripCustomerComboBox
            // 
            this.contextMenuStripCustomerComboBox.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemCustomerRefresh});
            this.contextMenuStripCustomerComboBox.Name = "contextMenuStripCustomerComboBox";
            // 
            // ToolStripMenuItemCustomerRefresh
            // 
            this.ToolStripMenuItemCustomerRefresh.Name = "ToolStripMenuItemCustomerRefresh";
            this.ToolStripMenuItemCustomerRefresh.Text = "Customer Refresh";
            this.ToolStripMenuItemCustomerRefresh.Click += new System.EventHandler(this.ToolStripMenuItemCustomerRefresh_Click);
            // 
            // columnHeader169
            // 
            this.columnHeader169.Name = "columnHeader169";
            this.columnHeader169.Text = "Column Header169";
            // 
            // columnHeader170
            // 
            this.columnHeader170.Name = "columnHeader170";
            this.columnHeader170.Text = "Column Header170";
            // 
            // columnHeader171
            // 
            this.columnHeader171.Name = "columnHeader171";
            this.columnHeader171.Text = "Column Header171";
            // 
            // columnHeader172
            // 
            this.columnHeader172.Name = "columnHeader172";
            this.columnHeader172.Text = "Column Header172";
            // 
            // columnHeader173
            // 
            this.columnHeader173.Name = "columnHeader173";
            this.columnHeader173.Text = "Column Header173";
            // 
            // toolStripMenuItemCustomerList
            // 
            this.toolStripMenuItemCustomerList.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemCustomerListOpen});
            this.toolStripMenuItemCustomerList.Name = "toolStripMenuItemCustomerList";
            this.toolStripMenuItemCustomerList.Text = "Customer List";
            this.toolStripMenuItemCustomerList.Click += new System.EventHandler(this.ToolStripMenuItemCustomerList_Click);
            // 
            // toolStripMenuItemTextDocument
            // 
            this.toolStripMenuItemTextDocument.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemTextDocumentCreate,
            this.toolStripMenuItemTextDocumentMassCreate});
            this.toolStripMenuItemTextDocument.Name = "toolStripMenuItemTextDocument";
            this.toolStripMenuItemTextDocument.Text = "Text Document";
            this.toolStripMenuItemTextDocument.Click += new System.EventHandler(this.toolStripMenuItemTextDocument_Click);
            // 
            // toolStripSeparator24
            // 
            this.toolStripSeparator24.Name = "toolStripSeparator24";
            // 
            // toolStripSeparator25
            // 
            this.toolStripSeparator25.Name = "toolStripSeparator25";
            // 
            // ToolStripMenuItemTextDocumentCreate
            // 
            this.ToolStripMenuItemTextDocumentCreate.Name = "ToolStripMenuItemTextDocumentCreate";
            this.ToolStripMenuItemTextDocumentCreate.Text = "Text Document Create";
            this.ToolStripMenuItemTextDocumentCreate.Click += new System.EventHandler(this.toolStripMenuItemTextDocumentCreate_Click);
            // 
            // toolStripMenuItemTextDocumentMassCreate
            // 
            this.toolStripMenuItemTextDocumentMassCreate.Name = "toolStripMenuItemTextDocumentMassCreate";
            this.toolStripMenuItemTextDocumentMassCreate.Text = "Text Document Mass Create";
            this.toolStripMenuItemTextDocumentMassCreate.Click += new System.EventHandler(this.toolStripMenuItemTextDocumentMassCreate_Click);
            // 
            // toolStripMenuItemPrintLabel
            // 
            this.toolStripMenuItemPrintLabel.Name = "toolStripMenuItemPrintLabel";
            this.toolStripMenuItemPrintLabel.Click += new System.EventHandler(this.ToolStripMenuItemPrintLabelProfile_Click);
            this.toolStripMenuItemPrintLabel.Text = "Print Label";
            // 
            // toolStripMenuItemPrintCustomerLabels
            // 
            this.toolStripMenuItemPrintCustomerLabels.Name = "toolStripMenuItemPrintCustomerLabels";
            this.toolStripMenuItemPrintCustomerLabels.Click += new System.EventHandler(this.ToolStripMenuItemPrintCustomerLabelsProfile_Click);
            this.toolStripMenuItemPrintCustomerLabels.Text = "Print Customer Labels";
            // 
            // toolStripSeparator26
            // 
            this.toolStripSeparator26.Name = "toolStripSeparator26";
            // 
            // ToolStripMenuItemStoredList
            // 
            this.ToolStripMenuItemStoredList.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemStoreCurrentList,
            this.toolStripSeparator27});
            this.ToolStripMenuItemStoredList.Name = "ToolStripMenuItemStoredList";
            this.ToolStripMenuItemStoredList.Text = "Stored List";
            this.ToolStripMenuItemStoredList.Click += new System.EventHandler(this.ToolStripMenuItemStoredList_Click);
            // 
            // toolStripMenuItemStoreCurrentList
            // 
            this.toolStripMenuItemStoreCurrentList.Name = "toolStripMenuItemStoreCurrentList";
            this.toolStripMenuItemStoreCurrentList.Text = "Store Current List";
            this.toolStripMenuItemStoreCurrentList.Click += new System.EventHandler(this.ToolStripMenuItemStoreCurrentList_Click);
            // 
            // toolStripSeparator27
            // 
            this.toolStripSeparator27.Name = "toolStripSeparator27";
            // 
            // toolStripMenuItemCurrentTicket
            // 
            this.toolStripMenuItemCurrentTicket.Name = "toolStripMenuItemCurrentTicket";
            this.toolStripMenuItemCurrentTicket.Text = "Current Ticket";
            this.toolStripMenuItemCurrentTicket.Click += new System.EventHandler(this.ToolStripMenuItemCurrentTicket_Click);
            // 
            // folderBrowserDialog
            // 
            // 
            // contextMenuStripTicketFile
            // 
            this.contextMenuStripTicketFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemTicketSaveFiles,
            this.ToolStripMenuItemTicketDeleteFiles,
            this.ToolStripMenuItemTicketFileOpen});
            this.contextMenuStripTicketFile.Name = "contextMenuStripTicketFile";
            // 
            // ToolStripMenuItemTicketSaveFiles
            // 
            this.ToolStripMenuItemTicketSaveFiles.Name = "ToolStripMenuItemTicketSaveFiles";
            this.ToolStripMenuItemTicketSaveFiles.Text = "Ticket Save Files";
            this.ToolStripMenuItemTicketSaveFiles.Click += new System.EventHandler(this.ToolStripMenuItemTicketSaveFiles_Click);
            // 
            // columnHeader174
            // 
            this.columnHeader174.Name = "columnHeader174";
            this.columnHeader174.Text = "Column Header174";
            // 
            // columnHeader175
            // 
            this.columnHeader175.Name = "columnHeader175";
            this.columnHeader175.Text = "Column Header175";
            // 
            // tabPageCustomerFiles
            // 
            this.tabPageCustomerFiles.Controls.Add(this.listViewCustomerFiles);
            this.tabPageCustomerFiles.Name = "tabPageCustomerFiles";
            this.tabPageCustomerFiles.TabIndex = 4;
            this.tabPageCustomerFiles.Text = "Customer Files";
            this.tabPageCustomerFiles.UseVisualStyleBackColor = true;
            // 
            // listViewCustomerFiles
            // 
            this.listViewCustomerFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader176,
            this.columnHeader177,
            this.columnHeader178,
            this.columnHeader179,
            this.columnHeader180,
            this.columnHeader181,
            this.columnHeader182});
            this.listViewCustomerFiles.Location = new System.Drawing.Point(3, 3);
            this.listViewCustomerFiles.Name = "listViewCustomerFiles";
            this.listViewCustomerFiles.Size = new System.Drawing.Size(1185, 406);
            this.listViewCustomerFiles.AllowDrop = true;
            this.listViewCustomerFiles.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewCustomerFile_ColumnClick);
            this.listViewCustomerFiles.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewCustomerFile_DragDrop);
            this.listViewCustomerFiles.DragEnter += new System.Windows.Forms.DragEventHandler(this.listViewCustomerFile_DragEnter);
            this.listViewCustomerFiles.ItemActivate += new System.EventHandler(this.listViewCustomerFile_ItemActivate);
            this.listViewCustomerFiles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewCustomerFile_KeyDown);
            this.listViewCustomerFiles.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listViewCustomerFile_MouseUp);
            this.listViewCustomerFiles.TabIndex = 0;
            this.listViewCustomerFiles.View = System.Windows.Forms.View.Details;
            this.listViewCustomerFiles.FullRowSelect = true;
            // 
            // columnHeader176
            // 
            this.columnHeader176.Name = "columnHeader176";
            this.columnHeader176.Text = "Customer Files Date";
            // 
            // columnHeader177
            // 
            this.columnHeader177.Name = "columnHeader177";
            this.columnHeader177.Text = "Customer Files Source";
            // 
            // columnHeader178
            // 
            this.columnHeader178.Name = "columnHeader178";
            this.columnHeader178.Text = "Customer Files Table";
            // 
            // columnHeader179
            // 
            this.columnHeader179.Name = "columnHeader179";
            this.columnHeader179.Text = "Customer Files Number";
            // 
            // columnHeader180
            // 
            this.columnHeader180.Name = "columnHeader180";
            this.columnHeader180.Text = "Customer Files Name";
            // 
            // columnHeader181
            // 
            this.columnHeader181.Name = "columnHeader181";
            this.columnHeader181.Text = "Customer Files Folder";
            // 
            // ToolStripMenuItemTicketDeleteFiles
            // 
            this.ToolStripMenuItemTicketDeleteFiles.Name = "ToolStripMenuItemTicketDeleteFiles";
            this.ToolStripMenuItemTicketDeleteFiles.Text = "Ticket Delete Files";
            this.ToolStripMenuItemTicketDeleteFiles.Click += new System.EventHandler(this.ToolStripMenuItemTicketDeleteFiles_Click);
            // 
            // contextMenuStripCustomerFile
            // 
            this.contextMenuStripCustomerFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCustomerFileComment,
            this.toolStripMenuItemCustomerSaveFiles,
            this.ToolStripMenuItemCustomerDeleteFiles,
            this.toolStripMenuItemCustomerFileReference,
            this.ToolStripMenuItemCustomerFileOpen,
            this.toolStripSeparator29,
            this.toolStripSeparator30,
            this.toolStripSeparator28});
            this.contextMenuStripCustomerFile.Name = "contextMenuStripCustomerFile";
            // 
            // toolStripMenuItemCustomerFileComment
            // 
            this.toolStripMenuItemCustomerFileComment.Name = "toolStripMenuItemCustomerFileComment";
            this.toolStripMenuItemCustomerFileComment.Text = "Customer File Comment";
            this.toolStripMenuItemCustomerFileComment.Click += new System.EventHandler(this.ToolStripMenuItemCustomerFileComment_Click);
            // 
            // toolStripMenuItemCustomerSaveFiles
            // 
            this.toolStripMenuItemCustomerSaveFiles.Name = "toolStripMenuItemCustomerSaveFiles";
            this.toolStripMenuItemCustomerSaveFiles.Text = "Customer Save Files";
            this.toolStripMenuItemCustomerSaveFiles.Click += new System.EventHandler(this.ToolStripMenuItemCustomerSaveFiles_Click);
            // 
            // ToolStripMenuItemCustomerDeleteFiles
            // 
            this.ToolStripMenuItemCustomerDeleteFiles.Name = "ToolStripMenuItemCustomerDeleteFiles";
            this.ToolStripMenuItemCustomerDeleteFiles.Text = "Customer Delete Files";
            this.ToolStripMenuItemCustomerDeleteFiles.Click += new System.EventHandler(this.ToolStripMenuItemCustomerDeleteFiles_Click);
            // 
            // ToolStripMenuItemTicketFileOpen
            // 
            this.ToolStripMenuItemTicketFileOpen.Name = "ToolStripMenuItemTicketFileOpen";
            this.ToolStripMenuItemTicketFileOpen.Text = "Ticket File Open";
            this.ToolStripMenuItemTicketFileOpen.Click += new System.EventHandler(this.ToolStripMenuItemTicketFileOpen_Click);
            // 
            // toolStripMenuItemCustomerFileReference
            // 
            this.toolStripMenuItemCustomerFileReference.Name = "toolStripMenuItemCustomerFileReference";
            this.toolStripMenuItemCustomerFileReference.Text = "Customer File Reference";
            this.toolStripMenuItemCustomerFileReference.Click += new System.EventHandler(this.ToolStripMenuItemCustomerFileReference_Click);
            // 
            // ToolStripMenuItemCustomerFileOpen
            // 
            this.ToolStripMenuItemCustomerFileOpen.Name = "ToolStripMenuItemCustomerFileOpen";
            this.ToolStripMenuItemCustomerFileOpen.Text = "Customer File Open";
            this.ToolStripMenuItemCustomerFileOpen.Click += new System.EventHandler(this.ToolStripMenuItemCustomerFileOpen_Click);
            // 
            // columnHeader182
            // 
            this.columnHeader182.Name = "columnHeader182";
            this.columnHeader182.Text = "Customer Files Comment";
            // 
            // toolStripSeparator29
            // 
            this.toolStripSeparator29.Name = "toolStripSeparator29";
            // 
            // toolStripSeparator30
            // 
            this.toolStripSeparator30.Name = "toolStripSeparator30";
            // 
            // toolStripSeparator28
            // 
            this.toolStripSeparator28.Name = "toolStripSeparator28";
            // 
            // toolStripMenuItemFastBackupPerform
            // 
            this.toolStripMenuItemFastBackupPerform.Name = "toolStripMenuItemFastBackupPerform";
            this.toolStripMenuItemFastBackupPerform.Text = "Fast Backup Perform";
            this.toolStripMenuItemFastBackupPerform.Click += new System.EventHandler(this.ToolStripMenuItemFastBackupPerform_Click);
            // 
            // toolStripMenuItemFastBackupRestore
            // 
            this.toolStripMenuItemFastBackupRestore.Name = "toolStripMenuItemFastBackupRestore";
            this.toolStripMenuItemFastBackupRestore.Text = "Fast Backup Restore";
            this.toolStripMenuItemFastBackupRestore.Click += new System.EventHandler(this.ToolStripMenuItemFastBackupRestore_Click);
            // 
            // comboBoxCustomerCity
            // 
            this.comboBoxCustomerCity.Location = new System.Drawing.Point(215, 136);
            this.comboBoxCustomerCity.Name = "comboBoxCustomerCity";
            this.comboBoxCustomerCity.Size = new System.Drawing.Size(145, 21);
            this.comboBoxCustomerCity.TabIndex = 37;
            this.comboBoxCustomerCity.Leave += new System.EventHandler(this.comboBoxCustomerCity_Leave);
            this.comboBoxCustomerCity.TextChanged += new System.EventHandler(this.comboBoxCustomerCity_TextChanged);
            // 
            // comboBoxCustomerBillCity
            // 
            this.comboBoxCustomerBillCity.Location = new System.Drawing.Point(190, 88);
            this.comboBoxCustomerBillCity.Name = "comboBoxCustomerBillCity";
            this.comboBoxCustomerBillCity.Size = new System.Drawing.Size(90, 21);
            this.comboBoxCustomerBillCity.TabIndex = 19;
            this.comboBoxCustomerBillCity.Leave += new System.EventHandler(this.comboBoxCustomerBillCity_Leave);
            this.comboBoxCustomerBillCity.TextChanged += new System.EventHandler(this.comboBoxCustomerBillCity_TextChanged);
            // 
            // bindingSourceCustomer
            // 
            // 
            // tabControlCustomerList
            // 
            this.tabControlCustomerList.Controls.Add(this.tabPageCustomerListSimple);
            this.tabControlCustomerList.Controls.Add(this.tabPageCustomerListAdvanced);
            this.tabControlCustomerList.Location = new System.Drawing.Point(6, 135);
            this.tabControlCustomerList.Name = "tabControlCustomerList";
            this.tabControlCustomerList.Size = new System.Drawing.Size(1203, 693);
            this.tabControlCustomerList.TabIndex = 2;
            this.tabControlCustomerList.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControlCustomerList_Selected);
            // 
            // tabPageCustomerListSimple
            // 
            this.tabPageCustomerListSimple.Controls.Add(this.listViewCustomerList);
            this.tabPageCustomerListSimple.Name = "tabPageCustomerListSimple";
            this.tabPageCustomerListSimple.TabIndex = 0;
            this.tabPageCustomerListSimple.Text = "Customer List Simple";
            this.tabPageCustomerListSimple.UseVisualStyleBackColor = true;
            // 
            // tabPageCustomerListAdvanced
            // 
            this.tabPageCustomerListAdvanced.Controls.Add(this.dataGridViewCustomer);
            this.tabPageCustomerListAdvanced.Name = "tabPageCustomerListAdvanced";
            this.tabPageCustomerListAdvanced.TabIndex = 1;
            this.tabPageCustomerListAdvanced.Text = "Customer List Advanced";
            this.tabPageCustomerListAdvanced.UseVisualStyleBackColor = true;
            // 
            // dataGridViewCustomer
            // 
            this.dataGridViewCustomer.AllowUserToAddRows = false;
            this.dataGridViewCustomer.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewCustomer.Name = "dataGridViewCustomer";
            this.dataGridViewCustomer.Size = new System.Drawing.Size(1186, 661);
            this.dataGridViewCustomer.TabIndex = 3;
            this.dataGridViewCustomer.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCustomer_CellClick);
            this.dataGridViewCustomer.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCustomer_CellDoubleClick);
            this.dataGridViewCustomer.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCustomer_CellLeave);
            this.dataGridViewCustomer.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewCustomer_CellMouseClick);
            this.dataGridViewCustomer.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewCustomer_CellMouseDown);
            this.dataGridViewCustomer.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCustomer_CellValidated);
            this.dataGridViewCustomer.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewCustomer_CellValidating);
            this.dataGridViewCustomer.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCustomer_CellValueChanged);
            this.dataGridViewCustomer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridViewCustomer_MouseDown);
            this.dataGridViewCustomer.RowHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewCustomer_RowHeaderMouseClick);
            this.dataGridViewCustomer.RowLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCustomer_RowLeave);
            // 
            // toolStripMenuItemSale
            // 
            this.toolStripMenuItemSale.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemSaleColor});
            this.toolStripMenuItemSale.Name = "toolStripMenuItemSale";
            this.toolStripMenuItemSale.Text = "Sale";
            // 
            // toolStripMenuItemSaleColor
            // 
            this.toolStripMenuItemSaleColor.Name = "toolStripMenuItemSaleColor";
            this.toolStripMenuItemSaleColor.Text = "Sale Color";
            this.toolStripMenuItemSaleColor.Click += new System.EventHandler(this.toolStripMenuItemSaleColor_Click);
            // 
            // contextMenuStripCustomerList
            // 
            this.contextMenuStripCustomerList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemCustomerListColor,
            this.ToolStripMenuItemCustomerListMobile,
            this.ToolStripMenuItemCustomerListEmail,
            this.toolStripMenuItemCustomerListNumberOfRows,
            this.toolStripMenuItemCustomerListClear,
            this.toolStripMenuItemCustomerListSettings,
            this.toolStripMenuItemCustomerListSearch,
            this.ToolStripMenuItemCustomerListSettingsList,
            this.ToolStripMenuItemCustomerListSettingsColors,
            this.toolStripSeparator32});
            this.contextMenuStripCustomerList.Name = "contextMenuStripCustomerList";
            // 
            // ToolStripMenuItemCustomerListColor
            // 
            this.ToolStripMenuItemCustomerListColor.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripComboBoxColorCode,
            this.toolStripMenuItemColorCodeNone});
            this.ToolStripMenuItemCustomerListColor.Name = "ToolStripMenuItemCustomerListColor";
            this.ToolStripMenuItemCustomerListColor.Text = "Customer List Color";
            // 
            // ToolStripMenuItemCustomerListMobile
            // 
            this.ToolStripMenuItemCustomerListMobile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemCustomerListMobileCall,
            this.toolStripMenuItemListMobileSms,
            this.ToolStripMenuItemCustomerListMobileOpen});
            this.ToolStripMenuItemCustomerListMobile.Name = "ToolStripMenuItemCustomerListMobile";
            this.ToolStripMenuItemCustomerListMobile.Text = "Customer List Mobile";
            // 
            // ToolStripMenuItemCustomerListEmail
            // 
            this.ToolStripMenuItemCustomerListEmail.Name = "ToolStripMenuItemCustomerListEmail";
            this.ToolStripMenuItemCustomerListEmail.Text = "Customer List Email";
            this.ToolStripMenuItemCustomerListEmail.Click += new System.EventHandler(this.ToolStripMenuItemCustomerListEmail_Click);
            // 
            // ToolStripMenuItemCustomerListMobileCall
            // 
            this.ToolStripMenuItemCustomerListMobileCall.Name = "ToolStripMenuItemCustomerListMobileCall";
            this.ToolStripMenuItemCustomerListMobileCall.Text = "Customer List Mobile Call";
            this.ToolStripMenuItemCustomerListMobileCall.Click += new System.EventHandler(this.ToolStripMenuItemCustomerListMobileCall_Click);
            // 
            // ToolStripMenuItemCustomerListMobileOpen
            // 
            this.ToolStripMenuItemCustomerListMobileOpen.Name = "ToolStripMenuItemCustomerListMobileOpen";
            this.ToolStripMenuItemCustomerListMobileOpen.Text = "Customer List Mobile Open";
            this.ToolStripMenuItemCustomerListMobileOpen.Click += new System.EventHandler(this.ToolStripMenuItemCustomerListMobileOpen_Click);
            // 
            // toolStripComboBoxColorCode
            // 
            this.toolStripComboBoxColorCode.Name = "toolStripComboBoxColorCode";
            this.toolStripComboBoxColorCode.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxColorCode_SelectedIndexChanged);
            // 
            // buttonCustomerEmail
            // 
            this.buttonCustomerEmail.Location = new System.Drawing.Point(765, 165);
            this.buttonCustomerEmail.Name = "buttonCustomerEmail";
            this.buttonCustomerEmail.Size = new System.Drawing.Size(75, 23);
            this.buttonCustomerEmail.TabIndex = 38;
            this.buttonCustomerEmail.Text = "E-mail";
            this.buttonCustomerEmail.Click += new System.EventHandler(this.buttonCustomerEmail_Click);
            // 
            // toolStripMenuItemCustomerListNumberOfRows
            // 
            this.toolStripMenuItemCustomerListNumberOfRows.Name = "toolStripMenuItemCustomerListNumberOfRows";
            this.toolStripMenuItemCustomerListNumberOfRows.Text = "Customer List Number Of Rows";
            // 
            // toolStripMenuItemCustomerListClear
            // 
            this.toolStripMenuItemCustomerListClear.Name = "toolStripMenuItemCustomerListClear";
            this.toolStripMenuItemCustomerListClear.Text = "Customer List Clear";
            this.toolStripMenuItemCustomerListClear.Click += new System.EventHandler(this.toolStripMenuItemCustomerListClear_Click);
            // 
            // toolStripMenuItemColorCodeNone
            // 
            this.toolStripMenuItemColorCodeNone.Name = "toolStripMenuItemColorCodeNone";
            this.toolStripMenuItemColorCodeNone.Text = "Color Code None";
            this.toolStripMenuItemColorCodeNone.Click += new System.EventHandler(this.toolStripMenuItemColorCodeNone_Click);
            // 
            // toolStripMenuItemCustomerListSettings
            // 
            this.toolStripMenuItemCustomerListSettings.Name = "toolStripMenuItemCustomerListSettings";
            this.toolStripMenuItemCustomerListSettings.Text = "Customer List Settings";
            this.toolStripMenuItemCustomerListSettings.Click += new System.EventHandler(this.toolStripMenuItemCustomerListSettings_Click);
            // 
            // toolStripMenuItemCustomerListSearch
            // 
            this.toolStripMenuItemCustomerListSearch.Name = "toolStripMenuItemCustomerListSearch";
            this.toolStripMenuItemCustomerListSearch.Text = "Customer List Search";
            this.toolStripMenuItemCustomerListSearch.Click += new System.EventHandler(this.toolStripMenuItemCustomerListSearch_Click);
            // 
            // tabPageCustomerSale
            // 
            this.tabPageCustomerSale.Controls.Add(this.groupBoxCustomerMobile);
            this.tabPageCustomerSale.Controls.Add(this.groupBoxCustomerCategory);
            this.tabPageCustomerSale.Controls.Add(this.groupBoxCustomerDateTime);
            this.tabPageCustomerSale.Controls.Add(this.groupBoxCustomerListNote);
            this.tabPageCustomerSale.Name = "tabPageCustomerSale";
            this.tabPageCustomerSale.TabIndex = 5;
            this.tabPageCustomerSale.Text = "Customer Sale";
            this.tabPageCustomerSale.UseVisualStyleBackColor = true;
            // 
            // groupBoxCustomerListNote
            // 
            this.groupBoxCustomerListNote.Controls.Add(this.textBoxCustomerListNote);
            this.groupBoxCustomerListNote.Location = new System.Drawing.Point(925, 3);
            this.groupBoxCustomerListNote.Name = "groupBoxCustomerListNote";
            this.groupBoxCustomerListNote.Size = new System.Drawing.Size(262, 406);
            this.groupBoxCustomerListNote.TabIndex = 4;
            this.groupBoxCustomerListNote.Text = "Customer List Note";
            // 
            // textBoxCustomerListNote
            // 
            this.textBoxCustomerListNote.Location = new System.Drawing.Point(6, 19);
            this.textBoxCustomerListNote.Name = "textBoxCustomerListNote";
            this.textBoxCustomerListNote.Multiline = true;
            this.textBoxCustomerListNote.Size = new System.Drawing.Size(250, 381);
            this.textBoxCustomerListNote.TabIndex = 0;
            this.textBoxCustomerListNote.TextChanged += new System.EventHandler(this.textBoxCustomerListNote_TextChanged);
            // 
            // groupBoxCustomerMobile
            // 
            this.groupBoxCustomerMobile.Controls.Add(this.buttonCustomerMobileSms);
            this.groupBoxCustomerMobile.Controls.Add(this.buttonCustomerMobileOpen);
            this.groupBoxCustomerMobile.Controls.Add(this.buttonCustomerMobileEmail);
            this.groupBoxCustomerMobile.Controls.Add(this.buttonCustomerMobileCall);
            this.groupBoxCustomerMobile.Location = new System.Drawing.Point(3, 3);
            this.groupBoxCustomerMobile.Name = "groupBoxCustomerMobile";
            this.groupBoxCustomerMobile.Size = new System.Drawing.Size(168, 406);
            this.groupBoxCustomerMobile.TabIndex = 39;
            this.groupBoxCustomerMobile.Text = "Customer Mobile";
            // 
            // buttonCustomerMobileSms
            // 
            this.buttonCustomerMobileSms.Location = new System.Drawing.Point(6, 19);
            this.buttonCustomerMobileSms.Name = "buttonCustomerMobileSms";
            this.buttonCustomerMobileSms.Size = new System.Drawing.Size(156, 23);
            this.buttonCustomerMobileSms.TabIndex = 0;
            this.buttonCustomerMobileSms.Text = "SMS";
            this.buttonCustomerMobileSms.Click += new System.EventHandler(this.buttonCustomerMobileSms_Click);
            // 
            // buttonCustomerMobileOpen
            // 
            this.buttonCustomerMobileOpen.Location = new System.Drawing.Point(6, 48);
            this.buttonCustomerMobileOpen.Name = "buttonCustomerMobileOpen";
            this.buttonCustomerMobileOpen.Size = new System.Drawing.Size(156, 23);
            this.buttonCustomerMobileOpen.TabIndex = 1;
            this.buttonCustomerMobileOpen.Text = "Open";
            this.buttonCustomerMobileOpen.Click += new System.EventHandler(this.buttonCustomerMobileOpen_Click);
            // 
            // buttonCustomerMobileEmail
            // 
            this.buttonCustomerMobileEmail.Location = new System.Drawing.Point(6, 77);
            this.buttonCustomerMobileEmail.Name = "buttonCustomerMobileEmail";
            this.buttonCustomerMobileEmail.Size = new System.Drawing.Size(156, 23);
            this.buttonCustomerMobileEmail.TabIndex = 2;
            this.buttonCustomerMobileEmail.Text = "E-mail";
            this.buttonCustomerMobileEmail.Click += new System.EventHandler(this.buttonCustomerMobileEmail_Click);
            // 
            // buttonCustomerMobileCall
            // 
            this.buttonCustomerMobileCall.Location = new System.Drawing.Point(6, 106);
            this.buttonCustomerMobileCall.Name = "buttonCustomerMobileCall";
            this.buttonCustomerMobileCall.Size = new System.Drawing.Size(156, 23);
            this.buttonCustomerMobileCall.TabIndex = 3;
            this.buttonCustomerMobileCall.Text = "Call";
            this.buttonCustomerMobileCall.Click += new System.EventHandler(this.buttonCustomerMobilePhone_Click);
            // 
            // groupBoxCustomerCategory
            // 
            this.groupBoxCustomerCategory.Controls.Add(this.labelCustomerColorCode);
            this.groupBoxCustomerCategory.Controls.Add(this.comboBoxCustomerColorCode);
            this.groupBoxCustomerCategory.Controls.Add(this.labelCustomerAssignedReference);
            this.groupBoxCustomerCategory.Controls.Add(this.comboBoxCustomerAssignedReference);
            this.groupBoxCustomerCategory.Controls.Add(this.labelCustomerAssignedReferenceDateTime);
            this.groupBoxCustomerCategory.Location = new System.Drawing.Point(177, 3);
            this.groupBoxCustomerCategory.Name = "groupBoxCustomerCategory";
            this.groupBoxCustomerCategory.Size = new System.Drawing.Size(329, 406);
            this.groupBoxCustomerCategory.TabIndex = 40;
            this.groupBoxCustomerCategory.Text = "Customer Category";
            // 
            // checkBoxCustomerListPriority
            // 
            this.checkBoxCustomerListPriority.Location = new System.Drawing.Point(6, 19);
            this.checkBoxCustomerListPriority.Name = "checkBoxCustomerListPriority";
            this.checkBoxCustomerListPriority.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCustomerListPriority.TabIndex = 1;
            this.checkBoxCustomerListPriority.Text = "Customer List Priority";
            this.checkBoxCustomerListPriority.AutoSize = true;
            this.checkBoxCustomerListPriority.CheckedChanged += new System.EventHandler(this.checkBoxCustomerListPriority_CheckedChanged);
            // 
            // checkBoxCustomerListReturn
            // 
            this.checkBoxCustomerListReturn.Location = new System.Drawing.Point(150, 19);
            this.checkBoxCustomerListReturn.Name = "checkBoxCustomerListReturn";
            this.checkBoxCustomerListReturn.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCustomerListReturn.TabIndex = 2;
            this.checkBoxCustomerListReturn.Text = "Customer List Return";
            this.checkBoxCustomerListReturn.AutoSize = true;
            this.checkBoxCustomerListReturn.CheckedChanged += new System.EventHandler(this.checkBoxCustomerListReturn_CheckedChanged);
            // 
            // checkBoxCustomerListFinalised
            // 
            this.checkBoxCustomerListFinalised.Location = new System.Drawing.Point(6, 42);
            this.checkBoxCustomerListFinalised.Name = "checkBoxCustomerListFinalised";
            this.checkBoxCustomerListFinalised.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCustomerListFinalised.TabIndex = 3;
            this.checkBoxCustomerListFinalised.Text = "Customer List Finalised";
            this.checkBoxCustomerListFinalised.AutoSize = true;
            this.checkBoxCustomerListFinalised.CheckedChanged += new System.EventHandler(this.checkBoxCustomerListFinalised_CheckedChanged);
            // 
            // checkBoxCustomerListIgnore
            // 
            this.checkBoxCustomerListIgnore.Location = new System.Drawing.Point(150, 42);
            this.checkBoxCustomerListIgnore.Name = "checkBoxCustomerListIgnore";
            this.checkBoxCustomerListIgnore.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCustomerListIgnore.TabIndex = 4;
            this.checkBoxCustomerListIgnore.Text = "Customer List Ignore";
            this.checkBoxCustomerListIgnore.AutoSize = true;
            this.checkBoxCustomerListIgnore.CheckedChanged += new System.EventHandler(this.checkBoxCustomerListIgnore_CheckedChanged);
            // 
            // labelCustomerColorCode
            // 
            this.labelCustomerColorCode.Location = new System.Drawing.Point(6, 22);
            this.labelCustomerColorCode.Name = "labelCustomerColorCode";
            this.labelCustomerColorCode.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerColorCode.TabIndex = 41;
            this.labelCustomerColorCode.Text = "Color code";
            this.labelCustomerColorCode.AutoSize = true;
            // 
            // comboBoxCustomerColorCode
            // 
            this.comboBoxCustomerColorCode.Location = new System.Drawing.Point(84, 19);
            this.comboBoxCustomerColorCode.Name = "comboBoxCustomerColorCode";
            this.comboBoxCustomerColorCode.Size = new System.Drawing.Size(239, 21);
            this.comboBoxCustomerColorCode.TabIndex = 1;
            this.comboBoxCustomerColorCode.SelectedIndexChanged += new System.EventHandler(this.comboBoxCustomerColorCode_SelectedIndexChanged);
            // 
            // groupBoxCustomerDateTime
            // 
            this.groupBoxCustomerDateTime.Controls.Add(this.checkBoxCustomerDateTimeTo);
            this.groupBoxCustomerDateTime.Controls.Add(this.checkBoxCustomerDateTimeFrom);
            this.groupBoxCustomerDateTime.Controls.Add(this.dateTimePickerCustomerDateFrom);
            this.groupBoxCustomerDateTime.Controls.Add(this.dateTimePickerCustomerDateTimeFrom);
            this.groupBoxCustomerDateTime.Controls.Add(this.dateTimePickerCustomerDateTo);
            this.groupBoxCustomerDateTime.Controls.Add(this.dateTimePickerCustomerDateTimeTo);
            this.groupBoxCustomerDateTime.Controls.Add(this.checkBoxCustomerTimeFrom);
            this.groupBoxCustomerDateTime.Controls.Add(this.dateTimePickerCustomerTimeFrom);
            this.groupBoxCustomerDateTime.Controls.Add(this.checkBoxCustomerTimeTo);
            this.groupBoxCustomerDateTime.Controls.Add(this.dateTimePickerCustomerTimeTo);
            this.groupBoxCustomerDateTime.Location = new System.Drawing.Point(512, 3);
            this.groupBoxCustomerDateTime.Name = "groupBoxCustomerDateTime";
            this.groupBoxCustomerDateTime.Size = new System.Drawing.Size(407, 406);
            this.groupBoxCustomerDateTime.TabIndex = 42;
            this.groupBoxCustomerDateTime.Text = "Customer Date Time";
            // 
            // checkBoxCustomerTimeTo
            // 
            this.checkBoxCustomerTimeTo.Location = new System.Drawing.Point(6, 96);
            this.checkBoxCustomerTimeTo.Name = "checkBoxCustomerTimeTo";
            this.checkBoxCustomerTimeTo.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCustomerTimeTo.TabIndex = 43;
            this.checkBoxCustomerTimeTo.Text = "Time to";
            this.checkBoxCustomerTimeTo.AutoSize = true;
            this.checkBoxCustomerTimeTo.CheckedChanged += new System.EventHandler(this.checkBoxCustomerTimeTo_CheckedChanged);
            // 
            // dateTimePickerCustomerTimeTo
            // 
            this.dateTimePickerCustomerTimeTo.Location = new System.Drawing.Point(100, 94);
            this.dateTimePickerCustomerTimeTo.Name = "dateTimePickerCustomerTimeTo";
            this.dateTimePickerCustomerTimeTo.Size = new System.Drawing.Size(100, 20);
            this.dateTimePickerCustomerTimeTo.TabIndex = 44;
            this.dateTimePickerCustomerTimeTo.ValueChanged += new System.EventHandler(this.dateTimePickerCustomerTimeTo_ValueChanged);
            // 
            // dateTimePickerCustomerTimeFrom
            // 
            this.dateTimePickerCustomerTimeFrom.Location = new System.Drawing.Point(100, 68);
            this.dateTimePickerCustomerTimeFrom.Name = "dateTimePickerCustomerTimeFrom";
            this.dateTimePickerCustomerTimeFrom.Size = new System.Drawing.Size(100, 20);
            this.dateTimePickerCustomerTimeFrom.TabIndex = 45;
            this.dateTimePickerCustomerTimeFrom.ValueChanged += new System.EventHandler(this.dateTimePickerCustomerTimeFrom_ValueChanged);
            // 
            // dateTimePickerCustomerDateTimeTo
            // 
            this.dateTimePickerCustomerDateTimeTo.Location = new System.Drawing.Point(312, 42);
            this.dateTimePickerCustomerDateTimeTo.Name = "dateTimePickerCustomerDateTimeTo";
            this.dateTimePickerCustomerDateTimeTo.Size = new System.Drawing.Size(90, 20);
            this.dateTimePickerCustomerDateTimeTo.TabIndex = 2;
            this.dateTimePickerCustomerDateTimeTo.ValueChanged += new System.EventHandler(this.dateTimePickerCustomerDateTimeTo_ValueChanged);
            // 
            // dateTimePickerCustomerDateTo
            // 
            this.dateTimePickerCustomerDateTo.Location = new System.Drawing.Point(100, 42);
            this.dateTimePickerCustomerDateTo.Name = "dateTimePickerCustomerDateTo";
            this.dateTimePickerCustomerDateTo.Size = new System.Drawing.Size(205, 20);
            this.dateTimePickerCustomerDateTo.TabIndex = 3;
            this.dateTimePickerCustomerDateTo.ValueChanged += new System.EventHandler(this.dateTimePickerCustomerDateTo_ValueChanged);
            // 
            // checkBoxCustomerTimeFrom
            // 
            this.checkBoxCustomerTimeFrom.Location = new System.Drawing.Point(6, 70);
            this.checkBoxCustomerTimeFrom.Name = "checkBoxCustomerTimeFrom";
            this.checkBoxCustomerTimeFrom.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCustomerTimeFrom.TabIndex = 46;
            this.checkBoxCustomerTimeFrom.Text = "Time from";
            this.checkBoxCustomerTimeFrom.AutoSize = true;
            this.checkBoxCustomerTimeFrom.CheckedChanged += new System.EventHandler(this.checkBoxCustomerTimeFrom_CheckedChanged);
            // 
            // checkBoxCustomerDateTimeTo
            // 
            this.checkBoxCustomerDateTimeTo.Location = new System.Drawing.Point(6, 44);
            this.checkBoxCustomerDateTimeTo.Name = "checkBoxCustomerDateTimeTo";
            this.checkBoxCustomerDateTimeTo.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCustomerDateTimeTo.TabIndex = 0;
            this.checkBoxCustomerDateTimeTo.Text = "To";
            this.checkBoxCustomerDateTimeTo.AutoSize = true;
            this.checkBoxCustomerDateTimeTo.CheckedChanged += new System.EventHandler(this.checkBoxCustomerDateTimeTo_CheckedChanged);
            // 
            // dateTimePickerCustomerDateTimeFrom
            // 
            this.dateTimePickerCustomerDateTimeFrom.Location = new System.Drawing.Point(312, 16);
            this.dateTimePickerCustomerDateTimeFrom.Name = "dateTimePickerCustomerDateTimeFrom";
            this.dateTimePickerCustomerDateTimeFrom.Size = new System.Drawing.Size(90, 20);
            this.dateTimePickerCustomerDateTimeFrom.TabIndex = 4;
            this.dateTimePickerCustomerDateTimeFrom.ValueChanged += new System.EventHandler(this.dateTimePickerCustomerDateTimeFrom_ValueChanged);
            // 
            // checkBoxCustomerDateTimeFrom
            // 
            this.checkBoxCustomerDateTimeFrom.Location = new System.Drawing.Point(6, 18);
            this.checkBoxCustomerDateTimeFrom.Name = "checkBoxCustomerDateTimeFrom";
            this.checkBoxCustomerDateTimeFrom.Size = new System.Drawing.Size(100, 17);
            this.checkBoxCustomerDateTimeFrom.TabIndex = 1;
            this.checkBoxCustomerDateTimeFrom.Text = "From";
            this.checkBoxCustomerDateTimeFrom.AutoSize = true;
            this.checkBoxCustomerDateTimeFrom.CheckedChanged += new System.EventHandler(this.checkBoxCustomerDateTimeFrom_CheckedChanged);
            // 
            // dateTimePickerCustomerDateFrom
            // 
            this.dateTimePickerCustomerDateFrom.Location = new System.Drawing.Point(100, 16);
            this.dateTimePickerCustomerDateFrom.Name = "dateTimePickerCustomerDateFrom";
            this.dateTimePickerCustomerDateFrom.Size = new System.Drawing.Size(205, 20);
            this.dateTimePickerCustomerDateFrom.TabIndex = 5;
            this.dateTimePickerCustomerDateFrom.ValueChanged += new System.EventHandler(this.dateTimePickerCustomerDateFrom_ValueChanged);
            // 
            // labelCustomerAssignedReference
            // 
            this.labelCustomerAssignedReference.Location = new System.Drawing.Point(6, 48);
            this.labelCustomerAssignedReference.Name = "labelCustomerAssignedReference";
            this.labelCustomerAssignedReference.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerAssignedReference.TabIndex = 47;
            this.labelCustomerAssignedReference.Text = "Assigned";
            this.labelCustomerAssignedReference.AutoSize = true;
            // 
            // comboBoxCustomerAssignedReference
            // 
            this.comboBoxCustomerAssignedReference.Location = new System.Drawing.Point(84, 45);
            this.comboBoxCustomerAssignedReference.Name = "comboBoxCustomerAssignedReference";
            this.comboBoxCustomerAssignedReference.Size = new System.Drawing.Size(239, 21);
            this.comboBoxCustomerAssignedReference.TabIndex = 6;
            this.comboBoxCustomerAssignedReference.SelectedIndexChanged += new System.EventHandler(this.comboBoxCustomerAssignedReference_SelectedIndexChanged);
            // 
            // comboBoxCustomerSearchAssignedReference
            // 
            this.comboBoxCustomerSearchAssignedReference.Location = new System.Drawing.Point(520, 40);
            this.comboBoxCustomerSearchAssignedReference.Name = "comboBoxCustomerSearchAssignedReference";
            this.comboBoxCustomerSearchAssignedReference.Size = new System.Drawing.Size(246, 21);
            this.comboBoxCustomerSearchAssignedReference.TabIndex = 5;
            // 
            // labelCustomerSearchAssignedReference
            // 
            this.labelCustomerSearchAssignedReference.Location = new System.Drawing.Point(400, 45);
            this.labelCustomerSearchAssignedReference.Name = "labelCustomerSearchAssignedReference";
            this.labelCustomerSearchAssignedReference.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerSearchAssignedReference.TabIndex = 18;
            this.labelCustomerSearchAssignedReference.Text = "Assigned reference";
            this.labelCustomerSearchAssignedReference.AutoSize = true;
            // 
            // labelCustomerAssignedReferenceDateTime
            // 
            this.labelCustomerAssignedReferenceDateTime.Location = new System.Drawing.Point(84, 71);
            this.labelCustomerAssignedReferenceDateTime.Name = "labelCustomerAssignedReferenceDateTime";
            this.labelCustomerAssignedReferenceDateTime.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerAssignedReferenceDateTime.TabIndex = 48;
            this.labelCustomerAssignedReferenceDateTime.Text = "Customer Assigned Reference Date Time";
            this.labelCustomerAssignedReferenceDateTime.AutoSize = true;
            // 
            // toolStripSeparator31
            // 
            this.toolStripSeparator31.Name = "toolStripSeparator31";
            // 
            // toolStripMenuItemSalesTools
            // 
            this.toolStripMenuItemSalesTools.Name = "toolStripMenuItemSalesTools";
            this.toolStripMenuItemSalesTools.Text = "Sales Tools";
            this.toolStripMenuItemSalesTools.Click += new System.EventHandler(this.toolStripMenuItemSalesTools_Click);
            // 
            // ToolStripMenuItemCustomerListSettingsList
            // 
            this.ToolStripMenuItemCustomerListSettingsList.Name = "ToolStripMenuItemCustomerListSettingsList";
            this.ToolStripMenuItemCustomerListSettingsList.Text = "Customer List Settings List";
            // 
            // ToolStripMenuItemCustomerListSettingsColors
            // 
            this.ToolStripMenuItemCustomerListSettingsColors.Name = "ToolStripMenuItemCustomerListSettingsColors";
            this.ToolStripMenuItemCustomerListSettingsColors.Text = "Customer List Settings Colors";
            this.ToolStripMenuItemCustomerListSettingsColors.Click += new System.EventHandler(this.ToolStripMenuItemCustomerListSettingsColors_Click);
            // 
            // toolStripMenuItemListMobileSms
            // 
            this.toolStripMenuItemListMobileSms.Name = "toolStripMenuItemListMobileSms";
            this.toolStripMenuItemListMobileSms.Text = "List Mobile Sms";
            this.toolStripMenuItemListMobileSms.Click += new System.EventHandler(this.toolStripMenuItemListMobileSms_Click);
            // 
            // toolStripSeparator32
            // 
            this.toolStripSeparator32.Name = "toolStripSeparator32";
            // 
            // toolStripMenuItemErrorReport
            // 
            this.toolStripMenuItemErrorReport.Name = "toolStripMenuItemErrorReport";
            this.toolStripMenuItemErrorReport.Text = "Error Report";
            this.toolStripMenuItemErrorReport.Click += new System.EventHandler(this.toolStripMenuItemErrorReport_Click);
            // 
            // toolStripSeparator33
            // 
            this.toolStripSeparator33.Name = "toolStripSeparator33";
            // 
            // toolStripMenuItemLanguage
            // 
            this.toolStripMenuItemLanguage.Name = "toolStripMenuItemLanguage";
            this.toolStripMenuItemLanguage.Text = "Language";
            this.toolStripMenuItemLanguage.Click += new System.EventHandler(this.toolStripMenuItemLanguage_Click);
            // 
            // toolStripMenuItemUpdate
            // 
            this.toolStripMenuItemUpdate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemUppdateNow,
            this.ToolStripMenuItemUpdateRemind});
            this.toolStripMenuItemUpdate.Name = "toolStripMenuItemUpdate";
            this.toolStripMenuItemUpdate.Text = "Update";
            this.toolStripMenuItemUpdate.Click += new System.EventHandler(this.toolStripMenuItemUpdate_Click);
            // 
            // toolStripSeparator34
            // 
            this.toolStripSeparator34.Name = "toolStripSeparator34";
            // 
            // labelPaymentDropFilesHere
            // 
            this.labelPaymentDropFilesHere.Name = "labelPaymentDropFilesHere";
            this.labelPaymentDropFilesHere.Size = new System.Drawing.Size(100, 13);
            this.labelPaymentDropFilesHere.TabIndex = 6;
            this.labelPaymentDropFilesHere.Text = "Payment Drop Files Here";
            this.labelPaymentDropFilesHere.AutoSize = true;
            // 
            // ToolStripMenuItemUppdateNow
            // 
            this.ToolStripMenuItemUppdateNow.Name = "ToolStripMenuItemUppdateNow";
            this.ToolStripMenuItemUppdateNow.Text = "Uppdate Now";
            this.ToolStripMenuItemUppdateNow.Click += new System.EventHandler(this.toolStripMenuItemUpdate_Click);
            // 
            // ToolStripMenuItemUpdateRemind
            // 
            this.ToolStripMenuItemUpdateRemind.Name = "ToolStripMenuItemUpdateRemind";
            this.ToolStripMenuItemUpdateRemind.Text = "Update Remind";
            this.ToolStripMenuItemUpdateRemind.Click += new System.EventHandler(this.toolStripMenuItemUpdateRemind_Click);
            // 
            // buttonCustomerListGroups
            // 
            this.buttonCustomerListGroups.Location = new System.Drawing.Point(784, 12);
            this.buttonCustomerListGroups.Name = "buttonCustomerListGroups";
            this.buttonCustomerListGroups.Size = new System.Drawing.Size(105, 23);
            this.buttonCustomerListGroups.TabIndex = 5;
            this.buttonCustomerListGroups.Text = "Groups...";
            this.buttonCustomerListGroups.Click += new System.EventHandler(this.buttonCustomerListGroups_Click);
            // 
            // buttonCustomerListSearchClear
            // 
            this.buttonCustomerListSearchClear.Location = new System.Drawing.Point(712, 94);
            this.buttonCustomerListSearchClear.Name = "buttonCustomerListSearchClear";
            this.buttonCustomerListSearchClear.Size = new System.Drawing.Size(89, 23);
            this.buttonCustomerListSearchClear.TabIndex = 6;
            this.buttonCustomerListSearchClear.Text = "Clear";
            this.buttonCustomerListSearchClear.Click += new System.EventHandler(this.buttonCustomerListSearchClear_Click);
            // 
            // toolStripMenuItemCustomerGroups
            // 
            this.toolStripMenuItemCustomerGroups.Name = "toolStripMenuItemCustomerGroups";
            this.toolStripMenuItemCustomerGroups.Text = "Customer Groups";
            this.toolStripMenuItemCustomerGroups.Click += new System.EventHandler(this.toolStripMenuItemCustomerGroups_Click);
            // 
            // ToolStripMenuItemCustomerListOpen
            // 
            this.ToolStripMenuItemCustomerListOpen.Name = "ToolStripMenuItemCustomerListOpen";
            this.ToolStripMenuItemCustomerListOpen.Text = "Customer List Open";
            // 
            // tabControlMain
            // 
            this.tabControlMain.Controls.Add(this.tabPageMainBill);
            this.tabControlMain.Controls.Add(this.tabPageTicket);
            this.tabControlMain.Controls.Add(this.tabPagePayment);
            this.tabControlMain.Controls.Add(this.tabPageMainTicket);
            this.tabControlMain.Controls.Add(this.tabPageDocument);
            this.tabControlMain.Controls.Add(this.tabPageOffer);
            this.tabControlMain.Controls.Add(this.tabPageStock);
            this.tabControlMain.Controls.Add(this.tabPageMainStart);
            this.tabControlMain.Controls.Add(this.tabPageMainCustomer);
            this.tabControlMain.Controls.Add(this.tabPageTemplate);
            this.tabControlMain.Controls.Add(this.tabPageOrder);
            this.tabControlMain.Location = new System.Drawing.Point(0, 27);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.TabIndex = 6;
            this.tabControlMain.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControlMain_Selected);
            this.tabControlMain.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControlMain_Selecting);
            // 
            // tabPageMainStart
            // 
            this.tabPageMainStart.Controls.Add(this.webBrowserMain);
            this.tabPageMainStart.Name = "tabPageMainStart";
            this.tabPageMainStart.TabIndex = 7;
            this.tabPageMainStart.Text = "Start";
            this.tabPageMainStart.UseVisualStyleBackColor = true;
            // 
            // tabPageMainCustomer
            // 
            this.tabPageMainCustomer.Controls.Add(this.tabControlCustomer);
            this.tabPageMainCustomer.Name = "tabPageMainCustomer";
            this.tabPageMainCustomer.TabIndex = 8;
            this.tabPageMainCustomer.Text = "Customer";
            this.tabPageMainCustomer.UseVisualStyleBackColor = true;
            // 
            // tabControlCustomer
            // 
            this.tabControlCustomer.Controls.Add(this.tabPageCustomer);
            this.tabControlCustomer.Controls.Add(this.tabPageCustomerList);
            this.tabControlCustomer.Location = new System.Drawing.Point(6, 20);
            this.tabControlCustomer.Name = "tabControlCustomer";
            this.tabControlCustomer.TabIndex = 0;
            this.tabControlCustomer.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControlCustomer_Selected);
            // 
            // tabPageCustomer
            // 
            this.tabPageCustomer.Controls.Add(this.comboBoxCustomerCompany);
            this.tabPageCustomer.Controls.Add(this.labelCustomerCompany);
            this.tabPageCustomer.Controls.Add(this.tabControlCustomerExpanded);
            this.tabPageCustomer.Controls.Add(this.groupBoxCustomerBill);
            this.tabPageCustomer.Controls.Add(this.buttonCustomerService);
            this.tabPageCustomer.Controls.Add(this.buttonCustomerBill);
            this.tabPageCustomer.Controls.Add(this.checkBoxCustomerInactive);
            this.tabPageCustomer.Controls.Add(this.labelCustomerInterest);
            this.tabPageCustomer.Controls.Add(this.comboBoxCustomerInterest);
            this.tabPageCustomer.Controls.Add(this.buttonCustomerSearchCustomer);
            this.tabPageCustomer.Controls.Add(this.buttonCustomerBillCreate);
            this.tabPageCustomer.Controls.Add(this.buttonCustomerWeb);
            this.tabPageCustomer.Controls.Add(this.labelCustomerCampaign);
            this.tabPageCustomer.Controls.Add(this.comboBoxCustomerCampaign);
            this.tabPageCustomer.Controls.Add(this.checkBoxCustomerIgnore);
            this.tabPageCustomer.Controls.Add(this.buttonCustomerNote);
            this.tabPageCustomer.Controls.Add(this.checkBoxPrintFileIgnore);
            this.tabPageCustomer.Controls.Add(this.checkBoxPrintIgnore);
            this.tabPageCustomer.Controls.Add(this.checkBoxBillRemindIgnore);
            this.tabPageCustomer.Controls.Add(this.buttonCustomerTemplate2);
            this.tabPageCustomer.Controls.Add(this.buttonCustomerDocument);
            this.tabPageCustomer.Controls.Add(this.buttonScript4);
            this.tabPageCustomer.Controls.Add(this.buttonScript3);
            this.tabPageCustomer.Controls.Add(this.buttonScript2);
            this.tabPageCustomer.Controls.Add(this.buttonScript1);
            this.tabPageCustomer.Controls.Add(this.comboBoxCustomerCity);
            this.tabPageCustomer.Controls.Add(this.buttonCustomerEmail);
            this.tabPageCustomer.Controls.Add(this.labelCustomerAddress1);
            this.tabPageCustomer.Controls.Add(this.labelCustomerName);
            this.tabPageCustomer.Controls.Add(this.labelCustomerOrganisationNumber);
            this.tabPageCustomer.Controls.Add(this.labelCustomerNumber);
            this.tabPageCustomer.Controls.Add(this.labelCustomerAddress2);
            this.tabPageCustomer.Controls.Add(this.labelCustomerZipCode);
            this.tabPageCustomer.Controls.Add(this.labelCustomerCountry);
            this.tabPageCustomer.Controls.Add(this.labelCustomerCity);
            this.tabPageCustomer.Controls.Add(this.labelCustomerEmail);
            this.tabPageCustomer.Controls.Add(this.labelCustomerWeb);
            this.tabPageCustomer.Controls.Add(this.labelCustomerFax);
            this.tabPageCustomer.Controls.Add(this.labelCustomerPhone);
            this.tabPageCustomer.Controls.Add(this.textBoxCustomerEmail);
            this.tabPageCustomer.Controls.Add(this.textBoxCustomerWeb);
            this.tabPageCustomer.Controls.Add(this.textBoxCustomerFax);
            this.tabPageCustomer.Controls.Add(this.textBoxCustomerPhone);
            this.tabPageCustomer.Controls.Add(this.comboBoxCustomerCountry);
            this.tabPageCustomer.Controls.Add(this.textBoxCustomerZipCode);
            this.tabPageCustomer.Controls.Add(this.textBoxCustomerAddress2);
            this.tabPageCustomer.Controls.Add(this.textBoxCustomerAddress1);
            this.tabPageCustomer.Controls.Add(this.buttonCustomerSearch);
            this.tabPageCustomer.Controls.Add(this.buttonCustomerClear);
            this.tabPageCustomer.Controls.Add(this.buttonCustomerSaveChanges);
            this.tabPageCustomer.Controls.Add(this.buttonCustomerSaveNew);
            this.tabPageCustomer.Controls.Add(this.comboBoxCustomerSearch);
            this.tabPageCustomer.Controls.Add(this.buttonCustomerDelete);
            this.tabPageCustomer.Controls.Add(this.comboBoxCustomerName);
            this.tabPageCustomer.Controls.Add(this.comboBoxCustomerOrganisationNumber);
            this.tabPageCustomer.Controls.Add(this.comboBoxCustomerNumber);
            this.tabPageCustomer.Name = "tabPageCustomer";
            this.tabPageCustomer.TabIndex = 0;
            this.tabPageCustomer.Text = "Customer";
            this.tabPageCustomer.UseVisualStyleBackColor = true;
            // 
            // tabPageCustomerList
            // 
            this.tabPageCustomerList.Controls.Add(this.groupBoxCustomerSearch);
            this.tabPageCustomerList.Controls.Add(this.groupBoxCustomerList);
            this.tabPageCustomerList.Controls.Add(this.tabControlCustomerList);
            this.tabPageCustomerList.Name = "tabPageCustomerList";
            this.tabPageCustomerList.TabIndex = 1;
            this.tabPageCustomerList.Text = "Customer List";
            this.tabPageCustomerList.UseVisualStyleBackColor = true;
            // 
            // labelCustomerAddress1
            // 
            this.labelCustomerAddress1.Location = new System.Drawing.Point(6, 87);
            this.labelCustomerAddress1.Name = "labelCustomerAddress1";
            this.labelCustomerAddress1.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerAddress1.TabIndex = 49;
            this.labelCustomerAddress1.Text = "Address 1";
            this.labelCustomerAddress1.AutoSize = true;
            // 
            // labelCustomerName
            // 
            this.labelCustomerName.Location = new System.Drawing.Point(6, 61);
            this.labelCustomerName.Name = "labelCustomerName";
            this.labelCustomerName.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerName.TabIndex = 50;
            this.labelCustomerName.Text = "Name";
            this.labelCustomerName.AutoSize = true;
            this.labelCustomerName.Click += new System.EventHandler(this.labelCustomerName_Click);
            // 
            // labelCustomerOrganisationNumber
            // 
            this.labelCustomerOrganisationNumber.Location = new System.Drawing.Point(6, 35);
            this.labelCustomerOrganisationNumber.Name = "labelCustomerOrganisationNumber";
            this.labelCustomerOrganisationNumber.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerOrganisationNumber.TabIndex = 51;
            this.labelCustomerOrganisationNumber.Text = "Org. number";
            this.labelCustomerOrganisationNumber.AutoSize = true;
            this.labelCustomerOrganisationNumber.Click += new System.EventHandler(this.labelCustomerOrganisationNumber_Click);
            // 
            // labelCustomerNumber
            // 
            this.labelCustomerNumber.Location = new System.Drawing.Point(6, 9);
            this.labelCustomerNumber.Name = "labelCustomerNumber";
            this.labelCustomerNumber.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerNumber.TabIndex = 52;
            this.labelCustomerNumber.Text = "Number";
            this.labelCustomerNumber.AutoSize = true;
            this.labelCustomerNumber.Click += new System.EventHandler(this.labelCustomerNumber_Click);
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAccounting,
            this.toolStripMenuItemDatabase,
            this.toolStripMenuItemAgreement,
            this.toolStripMenuItemHelp,
            this.ToolStripMenuItemMainEmail,
            this.toolStripSeparator18,
            this.toolStripMenuItemTheme,
            this.toolStripMenuItemTables,
            this.toolStripMenuItemLanguage,
            this.toolStripMenuItemFile,
            this.toolStripMenuItemTools,
            this.toolStripMenuItemMainPrinter});
            this.menuStrip.Location = new System.Drawing.Point(6, 46);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.TabIndex = 7;
            this.menuStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip_ItemClicked);
            this.menuStrip.KeyDown += new System.Windows.Forms.KeyEventHandler(this.menuStrip_KeyDown);
            this.menuStrip.MenuActivate += new System.EventHandler(this.menuStrip_MenuActivate);
            // 
            // labelCustomerAddress2
            // 
            this.labelCustomerAddress2.Location = new System.Drawing.Point(6, 113);
            this.labelCustomerAddress2.Name = "labelCustomerAddress2";
            this.labelCustomerAddress2.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerAddress2.TabIndex = 53;
            this.labelCustomerAddress2.Text = "Address 2";
            this.labelCustomerAddress2.AutoSize = true;
            // 
            // labelCustomerZipCode
            // 
            this.labelCustomerZipCode.Location = new System.Drawing.Point(6, 139);
            this.labelCustomerZipCode.Name = "labelCustomerZipCode";
            this.labelCustomerZipCode.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerZipCode.TabIndex = 54;
            this.labelCustomerZipCode.Text = "Zip code";
            this.labelCustomerZipCode.AutoSize = true;
            // 
            // labelCustomerCountry
            // 
            this.labelCustomerCountry.Location = new System.Drawing.Point(6, 165);
            this.labelCustomerCountry.Name = "labelCustomerCountry";
            this.labelCustomerCountry.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerCountry.TabIndex = 55;
            this.labelCustomerCountry.Text = "Country";
            this.labelCustomerCountry.AutoSize = true;
            // 
            // labelCustomerCity
            // 
            this.labelCustomerCity.Location = new System.Drawing.Point(178, 139);
            this.labelCustomerCity.Name = "labelCustomerCity";
            this.labelCustomerCity.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerCity.TabIndex = 56;
            this.labelCustomerCity.Text = "City";
            this.labelCustomerCity.AutoSize = true;
            // 
            // labelCustomerEmail
            // 
            this.labelCustomerEmail.Location = new System.Drawing.Point(380, 165);
            this.labelCustomerEmail.Name = "labelCustomerEmail";
            this.labelCustomerEmail.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerEmail.TabIndex = 57;
            this.labelCustomerEmail.Text = "E-mail";
            this.labelCustomerEmail.AutoSize = true;
            // 
            // labelCustomerWeb
            // 
            this.labelCustomerWeb.Location = new System.Drawing.Point(380, 139);
            this.labelCustomerWeb.Name = "labelCustomerWeb";
            this.labelCustomerWeb.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerWeb.TabIndex = 58;
            this.labelCustomerWeb.Text = "Web";
            this.labelCustomerWeb.AutoSize = true;
            // 
            // labelCustomerFax
            // 
            this.labelCustomerFax.Location = new System.Drawing.Point(380, 113);
            this.labelCustomerFax.Name = "labelCustomerFax";
            this.labelCustomerFax.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerFax.TabIndex = 59;
            this.labelCustomerFax.Text = "Fax";
            this.labelCustomerFax.AutoSize = true;
            // 
            // labelCustomerPhone
            // 
            this.labelCustomerPhone.Location = new System.Drawing.Point(380, 87);
            this.labelCustomerPhone.Name = "labelCustomerPhone";
            this.labelCustomerPhone.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerPhone.TabIndex = 60;
            this.labelCustomerPhone.Text = "Phone";
            this.labelCustomerPhone.AutoSize = true;
            // 
            // textBoxCustomerEmail
            // 
            this.textBoxCustomerEmail.Location = new System.Drawing.Point(495, 162);
            this.textBoxCustomerEmail.Name = "textBoxCustomerEmail";
            this.textBoxCustomerEmail.Size = new System.Drawing.Size(264, 20);
            this.textBoxCustomerEmail.TabIndex = 61;
            this.textBoxCustomerEmail.TextChanged += new System.EventHandler(this.textBoxCustomerEmail_TextChanged);
            // 
            // textBoxCustomerWeb
            // 
            this.textBoxCustomerWeb.Location = new System.Drawing.Point(495, 136);
            this.textBoxCustomerWeb.Name = "textBoxCustomerWeb";
            this.textBoxCustomerWeb.Size = new System.Drawing.Size(264, 20);
            this.textBoxCustomerWeb.TabIndex = 62;
            this.textBoxCustomerWeb.TextChanged += new System.EventHandler(this.textBoxCustomerWeb_TextChanged);
            // 
            // textBoxCustomerFax
            // 
            this.textBoxCustomerFax.Location = new System.Drawing.Point(495, 110);
            this.textBoxCustomerFax.Name = "textBoxCustomerFax";
            this.textBoxCustomerFax.Size = new System.Drawing.Size(264, 20);
            this.textBoxCustomerFax.TabIndex = 63;
            this.textBoxCustomerFax.TextChanged += new System.EventHandler(this.textBoxCustomerFax_TextChanged);
            // 
            // textBoxCustomerPhone
            // 
            this.textBoxCustomerPhone.Location = new System.Drawing.Point(495, 84);
            this.textBoxCustomerPhone.Name = "textBoxCustomerPhone";
            this.textBoxCustomerPhone.Size = new System.Drawing.Size(264, 20);
            this.textBoxCustomerPhone.TabIndex = 64;
            this.textBoxCustomerPhone.TextChanged += new System.EventHandler(this.textBoxCustomerPhone_TextChanged);
            // 
            // comboBoxCustomerCountry
            // 
            this.comboBoxCustomerCountry.Location = new System.Drawing.Point(100, 162);
            this.comboBoxCustomerCountry.Name = "comboBoxCustomerCountry";
            this.comboBoxCustomerCountry.Size = new System.Drawing.Size(260, 21);
            this.comboBoxCustomerCountry.TabIndex = 65;
            this.comboBoxCustomerCountry.Leave += new System.EventHandler(this.comboBoxCustomerCountry_Leave);
            this.comboBoxCustomerCountry.TextChanged += new System.EventHandler(this.comboBoxCustomerCountry_TextChanged);
            // 
            // textBoxCustomerZipCode
            // 
            this.textBoxCustomerZipCode.Location = new System.Drawing.Point(100, 136);
            this.textBoxCustomerZipCode.Name = "textBoxCustomerZipCode";
            this.textBoxCustomerZipCode.Size = new System.Drawing.Size(70, 20);
            this.textBoxCustomerZipCode.TabIndex = 66;
            this.textBoxCustomerZipCode.Leave += new System.EventHandler(this.textBoxCustomerZipCode_Leave);
            this.textBoxCustomerZipCode.TextChanged += new System.EventHandler(this.textBoxCustomerZipCode_TextChanged);
            // 
            // textBoxCustomerAddress2
            // 
            this.textBoxCustomerAddress2.Location = new System.Drawing.Point(100, 110);
            this.textBoxCustomerAddress2.Name = "textBoxCustomerAddress2";
            this.textBoxCustomerAddress2.Size = new System.Drawing.Size(260, 20);
            this.textBoxCustomerAddress2.TabIndex = 67;
            this.textBoxCustomerAddress2.Leave += new System.EventHandler(this.textBoxCustomerAddress2_Leave);
            this.textBoxCustomerAddress2.TextChanged += new System.EventHandler(this.textBoxCustomerAddress2_TextChanged);
            // 
            // textBoxCustomerAddress1
            // 
            this.textBoxCustomerAddress1.Location = new System.Drawing.Point(100, 84);
            this.textBoxCustomerAddress1.Name = "textBoxCustomerAddress1";
            this.textBoxCustomerAddress1.Size = new System.Drawing.Size(260, 20);
            this.textBoxCustomerAddress1.TabIndex = 68;
            this.textBoxCustomerAddress1.Leave += new System.EventHandler(this.textBoxCustomerAddress1_Leave);
            this.textBoxCustomerAddress1.TextChanged += new System.EventHandler(this.textBoxCustomerAddress1_TextChanged);
            // 
            // labelCustomerPrice
            // 
            this.labelCustomerPrice.Location = new System.Drawing.Point(290, 67);
            this.labelCustomerPrice.Name = "labelCustomerPrice";
            this.labelCustomerPrice.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerPrice.TabIndex = 69;
            this.labelCustomerPrice.Text = "Price list";
            this.labelCustomerPrice.AutoSize = true;
            // 
            // labelCustomerTerms
            // 
            this.labelCustomerTerms.Location = new System.Drawing.Point(290, 19);
            this.labelCustomerTerms.Name = "labelCustomerTerms";
            this.labelCustomerTerms.Size = new System.Drawing.Size(100, 13);
            this.labelCustomerTerms.TabIndex = 70;
            this.labelCustomerTerms.Text = "Terms";
            this.labelCustomerTerms.AutoSize = true;
            // 
            // textBoxCustomerOther
            // 
            this.textBoxCustomerOther.Location = new System.Drawing.Point(3, 3);
            this.textBoxCustomerOther.Name = "textBoxCustomerOther";
            this.textBoxCustomerOther.Multiline = true;
            this.textBoxCustomerOther.Size = new System.Drawing.Size(1185, 406);
            this.textBoxCustomerOther.TabIndex = 0;
            this.textBoxCustomerOther.TextChanged += new System.EventHandler(this.textBoxCustomerOther_TextChanged);
            // 
            // comboBoxCustomerPrice
            // 
            this.comboBoxCustomerPrice.Location = new System.Drawing.Point(400, 64);
            this.comboBoxCustomerPrice.Name = "comboBoxCustomerPrice";
            this.comboBoxCustomerPrice.Size = new System.Drawing.Size(210, 21);
            this.comboBoxCustomerPrice.TabIndex = 71;
            this.comboBoxCustomerPrice.TextChanged += new System.EventHandler(this.comboBoxCustomerPrice_TextChanged);
            // 
            // comboBoxCustomerTerms
            // 
            this.comboBoxCustomerTerms.Location = new System.Drawing.Point(400, 16);
            this.comboBoxCustomerTerms.Name = "comboBoxCustomerTerms";
            this.comboBoxCustomerTerms.Size = new System.Drawing.Size(210, 21);
            this.comboBoxCustomerTerms.TabIndex = 72;
            this.comboBoxCustomerTerms.DropDownClosed += new System.EventHandler(this.comboBoxCustomerTerms_DropDownClosed);
            this.comboBoxCustomerTerms.TextChanged += new System.EventHandler(this.comboBoxCustomerTerms_TextChanged);
            // 
            // buttonCustomerSearch
            // 
            this.buttonCustomerSearch.Location = new System.Drawing.Point(1125, 151);
            this.buttonCustomerSearch.Name = "buttonCustomerSearch";
            this.buttonCustomerSearch.Size = new System.Drawing.Size(89, 23);
            this.buttonCustomerSearch.TabIndex = 73;
            this.buttonCustomerSearch.Text = "Search";
            this.buttonCustomerSearch.Click += new System.EventHandler(this.buttonCustomerSearch_Click);
            this.buttonCustomerSearch.EnabledChanged += new System.EventHandler(this.buttonCustomerSearch_EnabledChanged);
            // 
            // buttonCustomerClear
            // 
            this.buttonCustomerClear.Location = new System.Drawing.Point(1125, 64);
            this.buttonCustomerClear.Name = "buttonCustomerClear";
            this.buttonCustomerClear.Size = new System.Drawing.Size(89, 23);
            this.buttonCustomerClear.TabIndex = 74;
            this.buttonCustomerClear.Text = "Clear";
            this.buttonCustomerClear.Click += new System.EventHandler(this.buttonCustomerClear_Click);
            // 
            // buttonCustomerSaveChanges
            // 
            this.buttonCustomerSaveChanges.Location = new System.Drawing.Point(1125, 35);
            this.buttonCustomerSaveChanges.Name = "buttonCustomerSaveChanges";
            this.buttonCustomerSaveChanges.Size = new System.Drawing.Size(89, 23);
            this.buttonCustomerSaveChanges.TabIndex = 75;
            this.buttonCustomerSaveChanges.Text = "Save Changes";
            this.buttonCustomerSaveChanges.EnabledChanged += new System.EventHandler(this.buttonCustomerSaveChanges_EnabledChanged);
            this.buttonCustomerSaveChanges.Click += new System.EventHandler(this.buttonCustomerSaveChange_Click);
            // 
            // buttonCustomerSaveNew
            // 
            this.buttonCustomerSaveNew.Location = new System.Drawing.Point(1125, 6);
            this.buttonCustomerSaveNew.Name = "buttonCustomerSaveNew";
            this.buttonCustomerSaveNew.Size = new System.Drawing.Size(89, 23);
            this.buttonCustomerSaveNew.TabIndex = 76;
            this.buttonCustomerSaveNew.Text = "Save New";
            this.buttonCustomerSaveNew.EnabledChanged += new System.EventHandler(this.buttonCustomerSaveNew_EnabledChanged);
            this.buttonCustomerSaveNew.Click += new System.EventHandler(this.buttonCustomerSaveNew_Click);
            // 
            // listViewCustomerList
            // 
            this.listViewCustomerList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            new System.Windows.Forms.ColumnHeader { Text = "Customer List Date Created" },
            new System.Windows.Forms.ColumnHeader { Text = "Customer List Date Modified" },
            new System.Windows.Forms.ColumnHeader { Text = "Customer List Company" },
            new System.Windows.Forms.ColumnHeader { Text = "Customer List Zip Code" },
            new System.Windows.Forms.ColumnHeader { Text = "Customer List City" },
            new System.Windows.Forms.ColumnHeader { Text = "Customer List Country" },
            new System.Windows.Forms.ColumnHeader { Text = "Customer List Phone" }});
            this.listViewCustomerList.Location = new System.Drawing.Point(3, 3);
            this.listViewCustomerList.Name = "listViewCustomerList";
            this.listViewCustomerList.Size = new System.Drawing.Size(1186, 661);
            this.listViewCustomerList.TabIndex = 6;
            this.listViewCustomerList.View = System.Windows.Forms.View.Details;
            this.listViewCustomerList.FullRowSelect = true;
            this.listViewCustomerList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewCustomerList_ColumnClick);
            this.listViewCustomerList.DoubleClick += new System.EventHandler(this.listViewCustomerList_DoubleClick);
            this.listViewCustomerList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewCustomerList_MouseDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Name = "columnHeader1";
            this.columnHeader1.Text = "Customer List Number";
            // 
            // buttonCustomerListClear
            // 
            this.buttonCustomerListClear.Location = new System.Drawing.Point(6, 94);
            this.buttonCustomerListClear.Name = "buttonCustomerListClear";
            this.buttonCustomerListClear.Size = new System.Drawing.Size(89, 23);
            this.buttonCustomerListClear.TabIndex = 7;
            this.buttonCustomerListClear.Text = "Clear";
            this.buttonCustomerListClear.Click += new System.EventHandler(this.buttonCustomerListClear_Click);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Name = "columnHeader2";
            this.columnHeader2.Text = "Customer List Organisation Number";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Name = "columnHeader3";
            this.columnHeader3.Text = "Customer List Name";
            // 
            // backgroundWorkerCheckDates
            // 
            // 
            // backgroundWorkerUpdate
            // 
            // 
            // backgroundWorkerPendingCommand
            // 
            // 
            // comboBoxCustomerSearch
            // 
            this.comboBoxCustomerSearch.Location = new System.Drawing.Point(1008, 152);
            this.comboBoxCustomerSearch.Name = "comboBoxCustomerSearch";
            this.comboBoxCustomerSearch.Size = new System.Drawing.Size(112, 21);
            this.comboBoxCustomerSearch.TabIndex = 77;
            // 
            // buttonCustomerDelete
            // 
            this.buttonCustomerDelete.Location = new System.Drawing.Point(1125, 93);
            this.buttonCustomerDelete.Name = "buttonCustomerDelete";
            this.buttonCustomerDelete.Size = new System.Drawing.Size(89, 23);
            this.buttonCustomerDelete.TabIndex = 78;
            this.buttonCustomerDelete.Text = "Delete";
            this.buttonCustomerDelete.EnabledChanged += new System.EventHandler(this.buttonCustomerDelete_EnabledChanged);
            this.buttonCustomerDelete.Click += new System.EventHandler(this.buttonCustomerDelete_Click);
            // 
            // comboBoxCustomerName
            // 
            this.comboBoxCustomerName.Location = new System.Drawing.Point(100, 58);
            this.comboBoxCustomerName.Name = "comboBoxCustomerName";
            this.comboBoxCustomerName.Size = new System.Drawing.Size(260, 21);
            this.comboBoxCustomerName.TabIndex = 79;
            this.comboBoxCustomerName.DropDownClosed += new System.EventHandler(this.comboBoxCustomerName_DropDownClosed);
            this.comboBoxCustomerName.Leave += new System.EventHandler(this.comboBoxCustomerName_Leave);
            this.comboBoxCustomerName.SelectedValueChanged += new System.EventHandler(this.comboBoxCustomerName_SelectedValueChanged);
            this.comboBoxCustomerName.TextChanged += new System.EventHandler(this.comboBoxCustomerName_TextChanged);
            this.comboBoxCustomerName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // comboBoxCustomerOrganisationNumber
            // 
            this.comboBoxCustomerOrganisationNumber.Location = new System.Drawing.Point(100, 32);
            this.comboBoxCustomerOrganisationNumber.Name = "comboBoxCustomerOrganisationNumber";
            this.comboBoxCustomerOrganisationNumber.Size = new System.Drawing.Size(170, 21);
            this.comboBoxCustomerOrganisationNumber.TabIndex = 80;
            this.comboBoxCustomerOrganisationNumber.DropDownClosed += new System.EventHandler(this.comboBoxCustomerOrganisationNumber_DropDownClosed);
            this.comboBoxCustomerOrganisationNumber.SelectedValueChanged += new System.EventHandler(this.comboBoxCustomerOrganisationNumber_SelectedValueChanged);
            this.comboBoxCustomerOrganisationNumber.TextChanged += new System.EventHandler(this.comboBoxCustomerOrganisationNumber_TextChanged);
            this.comboBoxCustomerOrganisationNumber.Leave += new System.EventHandler(this.comboBoxCustomerOrganisationNumber_Leave);
            this.comboBoxCustomerOrganisationNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // comboBoxCustomerNumber
            // 
            this.comboBoxCustomerNumber.Location = new System.Drawing.Point(100, 6);
            this.comboBoxCustomerNumber.Name = "comboBoxCustomerNumber";
            this.comboBoxCustomerNumber.Size = new System.Drawing.Size(170, 21);
            this.comboBoxCustomerNumber.TabIndex = 81;
            this.comboBoxCustomerNumber.DropDownClosed += new System.EventHandler(this.comboBoxCustomerNumber_DropDownClosed);
            this.comboBoxCustomerNumber.SelectedValueChanged += new System.EventHandler(this.comboBoxCustomerNumber_SelectedValueChanged);
            this.comboBoxCustomerNumber.TextChanged += new System.EventHandler(this.comboBoxCustomerNumber_TextChanged);
            this.comboBoxCustomerNumber.Leave += new System.EventHandler(this.comboBoxCustomerNumber_Leave);
            this.comboBoxCustomerNumber.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxCustomerMenu_MouseDown);
            // 
            // toolStripMenuItemFile
            // 
            this.toolStripMenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemCompany,
            this.toolStripMenuItemSettings,
            this.toolStripMenuItemFileSettings,
            this.toolStripMenuItemLogin,
            this.toolStripMenuItemLogout,
            this.toolStripSeparator1,
            this.toolStripSeparator2,
            this.toolStripSeparator3,
            this.toolStripSeparator4,
            this.avslutaToolStripMenuItem,
            this.toolStripMenuItemServer,
            this.toolStripSeparator16,
            this.ToolStripMenuItemChangePassword,
            this.ToolStripMenuItemBackup,
            this.toolStripSeparator8,
            this.ToolStripMenuItemRegister,
            this.toolStripMenuItemDatabaseSettings});
            this.toolStripMenuItemFile.Name = "toolStripMenuItemFile";
            this.toolStripMenuItemFile.Text = "File";
            // 
            // buttonCustomerListSelect
            // 
            this.buttonCustomerListSelect.Location = new System.Drawing.Point(100, 94);
            this.buttonCustomerListSelect.Name = "buttonCustomerListSelect";
            this.buttonCustomerListSelect.Size = new System.Drawing.Size(89, 23);
            this.buttonCustomerListSelect.TabIndex = 8;
            this.buttonCustomerListSelect.Text = "Select";
            this.buttonCustomerListSelect.Click += new System.EventHandler(this.buttonCustomerListSelect_Click);
            // 
            // tabPageTemplate
            // 
            this.tabPageTemplate.Controls.Add(this.tabControlTemplate);
            this.tabPageTemplate.Name = "tabPageTemplate";
            this.tabPageTemplate.TabIndex = 9;
            this.tabPageTemplate.Text = "Template";
            this.tabPageTemplate.UseVisualStyleBackColor = true;
            // 
            // tabControlTemplate
            // 
            this.tabControlTemplate.Controls.Add(this.tabPageTemplateFee);
            this.tabControlTemplate.Controls.Add(this.tabPageTemplateService);
            this.tabControlTemplate.Controls.Add(this.tabPageTemplateAgreement);
            this.tabControlTemplate.Location = new System.Drawing.Point(6, 20);
            this.tabControlTemplate.Name = "tabControlTemplate";
            this.tabControlTemplate.TabIndex = 0;
            this.tabControlTemplate.Enter += new System.EventHandler(this.tabControlTemplate_Enter);
            // 
            // tabPageTemplateService
            // 
            this.tabPageTemplateService.Controls.Add(this.textBoxTemplateServiceDescription);
            this.tabPageTemplateService.Controls.Add(this.labelTemplateServiceDescription);
            this.tabPageTemplateService.Controls.Add(this.labelTemplateServiceVatPercent);
            this.tabPageTemplateService.Controls.Add(this.textBoxTemplateServiceVat);
            this.tabPageTemplateService.Controls.Add(this.buttonTemplateServiceSearch);
            this.tabPageTemplateService.Controls.Add(this.comboBoxTemplateServiceAccountVat);
            this.tabPageTemplateService.Controls.Add(this.labelTemplateServiceAccountVat);
            this.tabPageTemplateService.Controls.Add(this.comboBoxTemplateServiceAccountPrice);
            this.tabPageTemplateService.Controls.Add(this.labelTemplateServiceAccountPrice);
            this.tabPageTemplateService.Controls.Add(this.comboBoxTemplateServiceSupplier);
            this.tabPageTemplateService.Controls.Add(this.labelTemplateServiceSupplier);
            this.tabPageTemplateService.Controls.Add(this.buttonOrderServiceStock);
            this.tabPageTemplateService.Controls.Add(this.listViewTemplateService);
            this.tabPageTemplateService.Controls.Add(this.textBoxTemplateServiceName);
            this.tabPageTemplateService.Controls.Add(this.textBoxTemplateServiceNumber);
            this.tabPageTemplateService.Controls.Add(this.labelTemplateServiceName);
            this.tabPageTemplateService.Controls.Add(this.labelTemplateServiceNumber);
            this.tabPageTemplateService.Controls.Add(this.groupBoxTemplateServicePrice);
            this.tabPageTemplateService.Controls.Add(this.labelTemplateServiceUnit);
            this.tabPageTemplateService.Controls.Add(this.comboBoxTemplateServiceUnit);
            this.tabPageTemplateService.Controls.Add(this.comboBoxTemplateServiceVat);
            this.tabPageTemplateService.Controls.Add(this.labelTemplateServiceVat);
            this.tabPageTemplateService.Controls.Add(this.comboBoxTemplateServiceCurrency);
            this.tabPageTemplateService.Controls.Add(this.labelTemplateServiceCurrency);
            this.tabPageTemplateService.Controls.Add(this.buttonTemplateServiceClear);
            this.tabPageTemplateService.Controls.Add(this.buttonTemplateServiceDelete);
            this.tabPageTemplateService.Controls.Add(this.buttonTemplateServiceSaveChanges);
            this.tabPageTemplateService.Controls.Add(this.buttonTemplateServiceSaveNew);
            this.tabPageTemplateService.Name = "tabPageTemplateService";
            this.tabPageTemplateService.TabIndex = 1;
            this.tabPageTemplateService.Text = "Template Service";
            this.tabPageTemplateService.UseVisualStyleBackColor = true;
            this.tabPageTemplateService.Enter += new System.EventHandler(this.tabPageTemplateService_Enter);
            // 
            // tabPageTemplateAgreement
            // 
            this.tabPageTemplateAgreement.Controls.Add(this.comboBoxTemplateAgreementBillIntervall);
            this.tabPageTemplateAgreement.Controls.Add(this.checkBoxTemplateAgreementUpdatePrice);
            this.tabPageTemplateAgreement.Controls.Add(this.abelTemplateAgreementBillIntervall);
            this.tabPageTemplateAgreement.Controls.Add(this.checkBoxTemplateAgreementRenew);
            this.tabPageTemplateAgreement.Controls.Add(this.textBoxTemplateAgreementDescription);
            this.tabPageTemplateAgreement.Controls.Add(this.labelTemplateAgreementDescription);
            this.tabPageTemplateAgreement.Controls.Add(this.comboBoxTemplateAgreementCancelTime);
            this.tabPageTemplateAgreement.Controls.Add(this.labelTemplateAgreementCancelTime);
            this.tabPageTemplateAgreement.Controls.Add(this.textBoxTemplateAgreementVat);
            this.tabPageTemplateAgreement.Controls.Add(this.labelTemplateAgreementVatPercent);
            this.tabPageTemplateAgreement.Controls.Add(this.buttonTemplateAgreementSearch);
            this.tabPageTemplateAgreement.Controls.Add(this.comboBoxTemplateAgreementAccountVat);
            this.tabPageTemplateAgreement.Controls.Add(this.labelTemplateAgreementAccountVat);
            this.tabPageTemplateAgreement.Controls.Add(this.comboBoxTemplateAgreementAccountPrice);
            this.tabPageTemplateAgreement.Controls.Add(this.labelTemplateAgreementAccountPrice);
            this.tabPageTemplateAgreement.Controls.Add(this.comboBoxTemplateAgreementSupplier);
            this.tabPageTemplateAgreement.Controls.Add(this.labelTemplateAgreementSupplier);
            this.tabPageTemplateAgreement.Controls.Add(this.textBoxTemplateAgreementNumber);
            this.tabPageTemplateAgreement.Controls.Add(this.labelTemplateAgreementNumber);
            this.tabPageTemplateAgreement.Controls.Add(this.listViewTemplateAgreement);
            this.tabPageTemplateAgreement.Controls.Add(this.textBoxTemplateAgreementName);
            this.tabPageTemplateAgreement.Controls.Add(this.labelTemplateAgreementName);
            this.tabPageTemplateAgreement.Controls.Add(this.comboBoxTemplateAgreementUnit);
            this.tabPageTemplateAgreement.Controls.Add(this.labelTemplateAgreementUnit);
            this.tabPageTemplateAgreement.Controls.Add(this.comboBoxTemplateAgreementVat);
            this.tabPageTemplateAgreement.Controls.Add(this.labelTemplateAgreementVat);
            this.tabPageTemplateAgreement.Controls.Add(this.comboBoxTemplateAgreementCurrency);
            this.tabPageTemplateAgreement.Controls.Add(this.labelTemplateAgreementCurrency);
            this.tabPageTemplateAgreement.Controls.Add(this.groupBoxTemplateAgreementPrice);
            this.tabPageTemplateAgreement.Controls.Add(this.buttonTemplateAgreementClear);
            this.tabPageTemplateAgreement.Controls.Add(this.buttonTemplateAgreementDelete);
            this.tabPageTemplateAgreement.Controls.Add(this.buttonTemplateAgreementSaveChanges);
            this.tabPageTemplateAgreement.Controls.Add(this.buttonTemplateAgreementSaveNew);
            this.tabPageTemplateAgreement.Controls.Add(this.comboBoxTemplateAgreementLength);
            this.tabPageTemplateAgreement.Controls.Add(this.labelTemplateAgreementLength);
            this.tabPageTemplateAgreement.Name = "tabPageTemplateAgreement";
            this.tabPageTemplateAgreement.TabIndex = 2;
            this.tabPageTemplateAgreement.Text = "Template Agreement";
            this.tabPageTemplateAgreement.UseVisualStyleBackColor = true;
            // 
            // listViewTemplateService
            // 
            this.listViewTemplateService.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderTemplateService1,
            this.columnHeaderTemplateService2,
            this.columnHeaderTemplateService3});
            this.listViewTemplateService.Location = new System.Drawing.Point(6, 194);
            this.listViewTemplateService.Name = "listViewTemplateService";
            this.listViewTemplateService.Size = new System.Drawing.Size(1203, 634);
            this.listViewTemplateService.TabIndex = 13;
            this.listViewTemplateService.View = System.Windows.Forms.View.Details;
            this.listViewTemplateService.FullRowSelect = true;
            this.listViewTemplateService.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewTemplateService_ColumnClick);
            this.listViewTemplateService.ItemActivate += new System.EventHandler(this.listViewTemplateService_ItemActivate);
            this.listViewTemplateService.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewTemplateService_MouseDown);
            // 
            // textBoxTemplateServiceName
            // 
            this.textBoxTemplateServiceName.Location = new System.Drawing.Point(110, 32);
            this.textBoxTemplateServiceName.Name = "textBoxTemplateServiceName";
            this.textBoxTemplateServiceName.Size = new System.Drawing.Size(250, 20);
            this.textBoxTemplateServiceName.TabIndex = 14;
            this.textBoxTemplateServiceName.TextChanged += new System.EventHandler(this.textBoxTemplateServiceName_TextChanged);
            // 
            // textBoxTemplateServiceNumber
            // 
            this.textBoxTemplateServiceNumber.Location = new System.Drawing.Point(110, 6);
            this.textBoxTemplateServiceNumber.Name = "textBoxTemplateServiceNumber";
            this.textBoxTemplateServiceNumber.Size = new System.Drawing.Size(100, 20);
            this.textBoxTemplateServiceNumber.TabIndex = 15;
            this.textBoxTemplateServiceNumber.TextChanged += new System.EventHandler(this.textBoxTemplateServiceNumber_TextChanged);
            // 
            // labelTemplateServiceName
            // 
            this.labelTemplateServiceName.Location = new System.Drawing.Point(6, 35);
            this.labelTemplateServiceName.Name = "labelTemplateServiceName";
            this.labelTemplateServiceName.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateServiceName.TabIndex = 16;
            this.labelTemplateServiceName.Text = "Name";
            this.labelTemplateServiceName.AutoSize = true;
            // 
            // labelTemplateServiceNumber
            // 
            this.labelTemplateServiceNumber.Location = new System.Drawing.Point(6, 9);
            this.labelTemplateServiceNumber.Name = "labelTemplateServiceNumber";
            this.labelTemplateServiceNumber.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateServiceNumber.TabIndex = 17;
            this.labelTemplateServiceNumber.Text = "Number";
            this.labelTemplateServiceNumber.AutoSize = true;
            // 
            // groupBoxTemplateServicePrice
            // 
            this.groupBoxTemplateServicePrice.Controls.Add(this.labelTemplateServicePriceNumber);
            this.groupBoxTemplateServicePrice.Controls.Add(this.textBoxTemplateServicePriceName5);
            this.groupBoxTemplateServicePrice.Controls.Add(this.textBoxTemplateServicePriceName4);
            this.groupBoxTemplateServicePrice.Controls.Add(this.textBoxTemplateServicePriceName3);
            this.groupBoxTemplateServicePrice.Controls.Add(this.textBoxTemplateServicePriceName2);
            this.groupBoxTemplateServicePrice.Controls.Add(this.textBoxTemplateServicePriceName1);
            this.groupBoxTemplateServicePrice.Controls.Add(this.labelTemplateServicePrice);
            this.groupBoxTemplateServicePrice.Controls.Add(this.labelTemplateServicePriceGroup);
            this.groupBoxTemplateServicePrice.Controls.Add(this.labelTemplateServiceNumber1);
            this.groupBoxTemplateServicePrice.Controls.Add(this.labellabelTemplateServiceNumber2);
            this.groupBoxTemplateServicePrice.Controls.Add(this.labelTemplateServiceNumber3);
            this.groupBoxTemplateServicePrice.Controls.Add(this.labelTemplateServiceNumber4);
            this.groupBoxTemplateServicePrice.Controls.Add(this.labelTemplateServiceNumber5);
            this.groupBoxTemplateServicePrice.Controls.Add(this.textBoxTemplateServicePrice1);
            this.groupBoxTemplateServicePrice.Controls.Add(this.textBoxTemplateServicePrice2);
            this.groupBoxTemplateServicePrice.Controls.Add(this.textBoxTemplateServicePrice3);
            this.groupBoxTemplateServicePrice.Controls.Add(this.textBoxTemplateServicePrice4);
            this.groupBoxTemplateServicePrice.Controls.Add(this.textBoxTemplateServicePrice5);
            this.groupBoxTemplateServicePrice.Location = new System.Drawing.Point(560, 6);
            this.groupBoxTemplateServicePrice.Name = "groupBoxTemplateServicePrice";
            this.groupBoxTemplateServicePrice.Size = new System.Drawing.Size(270, 182);
            this.groupBoxTemplateServicePrice.TabIndex = 18;
            this.groupBoxTemplateServicePrice.Text = "Price";
            // 
            // labelTemplateServiceNumber4
            // 
            this.labelTemplateServiceNumber4.Location = new System.Drawing.Point(6, 129);
            this.labelTemplateServiceNumber4.Name = "labelTemplateServiceNumber4";
            this.labelTemplateServiceNumber4.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateServiceNumber4.TabIndex = 19;
            this.labelTemplateServiceNumber4.Text = "4";
            this.labelTemplateServiceNumber4.AutoSize = true;
            // 
            // labelTemplateServiceNumber3
            // 
            this.labelTemplateServiceNumber3.Location = new System.Drawing.Point(6, 103);
            this.labelTemplateServiceNumber3.Name = "labelTemplateServiceNumber3";
            this.labelTemplateServiceNumber3.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateServiceNumber3.TabIndex = 20;
            this.labelTemplateServiceNumber3.Text = "3";
            this.labelTemplateServiceNumber3.AutoSize = true;
            // 
            // labellabelTemplateServiceNumber2
            // 
            this.labellabelTemplateServiceNumber2.Location = new System.Drawing.Point(6, 77);
            this.labellabelTemplateServiceNumber2.Name = "labellabelTemplateServiceNumber2";
            this.labellabelTemplateServiceNumber2.Size = new System.Drawing.Size(100, 13);
            this.labellabelTemplateServiceNumber2.TabIndex = 21;
            this.labellabelTemplateServiceNumber2.Text = "2";
            this.labellabelTemplateServiceNumber2.AutoSize = true;
            // 
            // labelTemplateServiceNumber1
            // 
            this.labelTemplateServiceNumber1.Location = new System.Drawing.Point(6, 51);
            this.labelTemplateServiceNumber1.Name = "labelTemplateServiceNumber1";
            this.labelTemplateServiceNumber1.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateServiceNumber1.TabIndex = 22;
            this.labelTemplateServiceNumber1.Text = "1";
            this.labelTemplateServiceNumber1.AutoSize = true;
            // 
            // labelTemplateServicePriceNumber
            // 
            this.labelTemplateServicePriceNumber.Location = new System.Drawing.Point(6, 32);
            this.labelTemplateServicePriceNumber.Name = "labelTemplateServicePriceNumber";
            this.labelTemplateServicePriceNumber.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateServicePriceNumber.TabIndex = 0;
            this.labelTemplateServicePriceNumber.Text = "Nr";
            this.labelTemplateServicePriceNumber.AutoSize = true;
            // 
            // labelTemplateServiceNumber5
            // 
            this.labelTemplateServiceNumber5.Location = new System.Drawing.Point(6, 155);
            this.labelTemplateServiceNumber5.Name = "labelTemplateServiceNumber5";
            this.labelTemplateServiceNumber5.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateServiceNumber5.TabIndex = 23;
            this.labelTemplateServiceNumber5.Text = "5";
            this.labelTemplateServiceNumber5.AutoSize = true;
            // 
            // textBoxTemplateServicePriceName5
            // 
            this.textBoxTemplateServicePriceName5.Location = new System.Drawing.Point(26, 152);
            this.textBoxTemplateServicePriceName5.Name = "textBoxTemplateServicePriceName5";
            this.textBoxTemplateServicePriceName5.Size = new System.Drawing.Size(150, 20);
            this.textBoxTemplateServicePriceName5.TabIndex = 1;
            // 
            // textBoxTemplateServicePriceName4
            // 
            this.textBoxTemplateServicePriceName4.Location = new System.Drawing.Point(26, 126);
            this.textBoxTemplateServicePriceName4.Name = "textBoxTemplateServicePriceName4";
            this.textBoxTemplateServicePriceName4.Size = new System.Drawing.Size(150, 20);
            this.textBoxTemplateServicePriceName4.TabIndex = 2;
            // 
            // textBoxTemplateServicePriceName3
            // 
            this.textBoxTemplateServicePriceName3.Location = new System.Drawing.Point(26, 100);
            this.textBoxTemplateServicePriceName3.Name = "textBoxTemplateServicePriceName3";
            this.textBoxTemplateServicePriceName3.Size = new System.Drawing.Size(150, 20);
            this.textBoxTemplateServicePriceName3.TabIndex = 3;
            // 
            // textBoxTemplateServicePriceName2
            // 
            this.textBoxTemplateServicePriceName2.Location = new System.Drawing.Point(26, 74);
            this.textBoxTemplateServicePriceName2.Name = "textBoxTemplateServicePriceName2";
            this.textBoxTemplateServicePriceName2.Size = new System.Drawing.Size(150, 20);
            this.textBoxTemplateServicePriceName2.TabIndex = 4;
            // 
            // textBoxTemplateServicePriceName1
            // 
            this.textBoxTemplateServicePriceName1.Location = new System.Drawing.Point(26, 48);
            this.textBoxTemplateServicePriceName1.Name = "textBoxTemplateServicePriceName1";
            this.textBoxTemplateServicePriceName1.Size = new System.Drawing.Size(150, 20);
            this.textBoxTemplateServicePriceName1.TabIndex = 5;
            // 
            // labelTemplateServicePrice
            // 
            this.labelTemplateServicePrice.Location = new System.Drawing.Point(182, 32);
            this.labelTemplateServicePrice.Name = "labelTemplateServicePrice";
            this.labelTemplateServicePrice.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateServicePrice.TabIndex = 6;
            this.labelTemplateServicePrice.Text = "Price";
            this.labelTemplateServicePrice.AutoSize = true;
            // 
            // labelTemplateServicePriceGroup
            // 
            this.labelTemplateServicePriceGroup.Location = new System.Drawing.Point(26, 32);
            this.labelTemplateServicePriceGroup.Name = "labelTemplateServicePriceGroup";
            this.labelTemplateServicePriceGroup.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateServicePriceGroup.TabIndex = 7;
            this.labelTemplateServicePriceGroup.Text = "Price Group";
            this.labelTemplateServicePriceGroup.AutoSize = true;
            // 
            // textBoxTemplateServicePrice5
            // 
            this.textBoxTemplateServicePrice5.Location = new System.Drawing.Point(182, 152);
            this.textBoxTemplateServicePrice5.Name = "textBoxTemplateServicePrice5";
            this.textBoxTemplateServicePrice5.Size = new System.Drawing.Size(80, 20);
            this.textBoxTemplateServicePrice5.TabIndex = 30;
            this.textBoxTemplateServicePrice5.Leave += new System.EventHandler(this.textBoxTemplateServicePrice5_Leave);
            this.textBoxTemplateServicePrice5.TextChanged += new System.EventHandler(this.textBoxTemplateServicePrice5_TextChanged);
            // 
            // textBoxTemplateServicePrice4
            // 
            this.textBoxTemplateServicePrice4.Location = new System.Drawing.Point(182, 126);
            this.textBoxTemplateServicePrice4.Name = "textBoxTemplateServicePrice4";
            this.textBoxTemplateServicePrice4.Size = new System.Drawing.Size(80, 20);
            this.textBoxTemplateServicePrice4.TabIndex = 31;
            this.textBoxTemplateServicePrice4.Leave += new System.EventHandler(this.textBoxTemplateServicePrice4_Leave);
            this.textBoxTemplateServicePrice4.TextChanged += new System.EventHandler(this.textBoxTemplateServicePrice4_TextChanged);
            // 
            // textBoxTemplateServicePrice3
            // 
            this.textBoxTemplateServicePrice3.Location = new System.Drawing.Point(182, 100);
            this.textBoxTemplateServicePrice3.Name = "textBoxTemplateServicePrice3";
            this.textBoxTemplateServicePrice3.Size = new System.Drawing.Size(80, 20);
            this.textBoxTemplateServicePrice3.TabIndex = 32;
            this.textBoxTemplateServicePrice3.Leave += new System.EventHandler(this.textBoxTemplateServicePrice3_Leave);
            this.textBoxTemplateServicePrice3.TextChanged += new System.EventHandler(this.textBoxTemplateServicePrice3_TextChanged);
            // 
            // textBoxTemplateServicePrice2
            // 
            this.textBoxTemplateServicePrice2.Location = new System.Drawing.Point(182, 74);
            this.textBoxTemplateServicePrice2.Name = "textBoxTemplateServicePrice2";
            this.textBoxTemplateServicePrice2.Size = new System.Drawing.Size(80, 20);
            this.textBoxTemplateServicePrice2.TabIndex = 33;
            this.textBoxTemplateServicePrice2.Leave += new System.EventHandler(this.textBoxTemplateServicePrice2_Leave);
            this.textBoxTemplateServicePrice2.TextChanged += new System.EventHandler(this.textBoxTemplateServicePrice2_TextChanged);
            // 
            // textBoxTemplateServicePrice1
            // 
            this.textBoxTemplateServicePrice1.Location = new System.Drawing.Point(182, 48);
            this.textBoxTemplateServicePrice1.Name = "textBoxTemplateServicePrice1";
            this.textBoxTemplateServicePrice1.Size = new System.Drawing.Size(80, 20);
            this.textBoxTemplateServicePrice1.TabIndex = 34;
            this.textBoxTemplateServicePrice1.Leave += new System.EventHandler(this.textBoxTemplateServicePrice1_Leave);
            this.textBoxTemplateServicePrice1.TextChanged += new System.EventHandler(this.textBoxTemplateServicePrice1_TextChanged);
            // 
            // labelTemplateServiceUnit
            // 
            this.labelTemplateServiceUnit.Location = new System.Drawing.Point(6, 87);
            this.labelTemplateServiceUnit.Name = "labelTemplateServiceUnit";
            this.labelTemplateServiceUnit.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateServiceUnit.TabIndex = 24;
            this.labelTemplateServiceUnit.Text = "Unit";
            this.labelTemplateServiceUnit.AutoSize = true;
            // 
            // comboBoxTemplateServiceUnit
            // 
            this.comboBoxTemplateServiceUnit.Location = new System.Drawing.Point(110, 84);
            this.comboBoxTemplateServiceUnit.Name = "comboBoxTemplateServiceUnit";
            this.comboBoxTemplateServiceUnit.Size = new System.Drawing.Size(80, 21);
            this.comboBoxTemplateServiceUnit.TabIndex = 25;
            this.comboBoxTemplateServiceUnit.TextChanged += new System.EventHandler(this.comboBoxTemplateServiceUnit_TextChanged);
            // 
            // comboBoxTemplateServiceVat
            // 
            this.comboBoxTemplateServiceVat.Location = new System.Drawing.Point(110, 110);
            this.comboBoxTemplateServiceVat.Name = "comboBoxTemplateServiceVat";
            this.comboBoxTemplateServiceVat.Size = new System.Drawing.Size(60, 21);
            this.comboBoxTemplateServiceVat.TabIndex = 26;
            this.comboBoxTemplateServiceVat.DropDownClosed += new System.EventHandler(this.comboBoxTemplateServiceVat_DropDownClosed);
            this.comboBoxTemplateServiceVat.TextChanged += new System.EventHandler(this.comboBoxTemplateServiceVat_TextChanged);
            // 
            // labelTemplateServiceVat
            // 
            this.labelTemplateServiceVat.Location = new System.Drawing.Point(6, 113);
            this.labelTemplateServiceVat.Name = "labelTemplateServiceVat";
            this.labelTemplateServiceVat.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateServiceVat.TabIndex = 27;
            this.labelTemplateServiceVat.Text = "Vat";
            this.labelTemplateServiceVat.AutoSize = true;
            // 
            // comboBoxTemplateServiceCurrency
            // 
            this.comboBoxTemplateServiceCurrency.Location = new System.Drawing.Point(260, 84);
            this.comboBoxTemplateServiceCurrency.Name = "comboBoxTemplateServiceCurrency";
            this.comboBoxTemplateServiceCurrency.Size = new System.Drawing.Size(70, 21);
            this.comboBoxTemplateServiceCurrency.TabIndex = 28;
            this.comboBoxTemplateServiceCurrency.TextChanged += new System.EventHandler(this.comboBoxTemplateServiceCurrency_TextChanged);
            // 
            // labelTemplateServiceCurrency
            // 
            this.labelTemplateServiceCurrency.Location = new System.Drawing.Point(200, 87);
            this.labelTemplateServiceCurrency.Name = "labelTemplateServiceCurrency";
            this.labelTemplateServiceCurrency.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateServiceCurrency.TabIndex = 29;
            this.labelTemplateServiceCurrency.Text = "Currency";
            this.labelTemplateServiceCurrency.AutoSize = true;
            // 
            // buttonTemplateServiceClear
            // 
            this.buttonTemplateServiceClear.Location = new System.Drawing.Point(1125, 93);
            this.buttonTemplateServiceClear.Name = "buttonTemplateServiceClear";
            this.buttonTemplateServiceClear.Size = new System.Drawing.Size(89, 23);
            this.buttonTemplateServiceClear.TabIndex = 30;
            this.buttonTemplateServiceClear.Text = "Clear";
            this.buttonTemplateServiceClear.Click += new System.EventHandler(this.buttonTemplateServiceClear_Click);
            // 
            // buttonTemplateServiceDelete
            // 
            this.buttonTemplateServiceDelete.Location = new System.Drawing.Point(1125, 64);
            this.buttonTemplateServiceDelete.Name = "buttonTemplateServiceDelete";
            this.buttonTemplateServiceDelete.Size = new System.Drawing.Size(89, 23);
            this.buttonTemplateServiceDelete.TabIndex = 31;
            this.buttonTemplateServiceDelete.Text = "Delete";
            this.buttonTemplateServiceDelete.EnabledChanged += new System.EventHandler(this.buttonTemplateServiceDelete_EnabledChanged);
            this.buttonTemplateServiceDelete.Click += new System.EventHandler(this.buttonTemplateServiceDelete_Click);
            // 
            // buttonTemplateServiceSaveChanges
            // 
            this.buttonTemplateServiceSaveChanges.Location = new System.Drawing.Point(1125, 35);
            this.buttonTemplateServiceSaveChanges.Name = "buttonTemplateServiceSaveChanges";
            this.buttonTemplateServiceSaveChanges.Size = new System.Drawing.Size(89, 23);
            this.buttonTemplateServiceSaveChanges.TabIndex = 32;
            this.buttonTemplateServiceSaveChanges.Text = "Save Changes";
            this.buttonTemplateServiceSaveChanges.EnabledChanged += new System.EventHandler(this.buttonTemplateServiceSaveChanges_EnabledChanged);
            this.buttonTemplateServiceSaveChanges.Click += new System.EventHandler(this.buttonTemplateServiceSaveChanges_Click);
            // 
            // buttonTemplateServiceSaveNew
            // 
            this.buttonTemplateServiceSaveNew.Location = new System.Drawing.Point(1125, 6);
            this.buttonTemplateServiceSaveNew.Name = "buttonTemplateServiceSaveNew";
            this.buttonTemplateServiceSaveNew.Size = new System.Drawing.Size(89, 23);
            this.buttonTemplateServiceSaveNew.TabIndex = 33;
            this.buttonTemplateServiceSaveNew.Text = "Save New";
            this.buttonTemplateServiceSaveNew.EnabledChanged += new System.EventHandler(this.buttonTemplateServiceSaveNew_EnabledChanged);
            this.buttonTemplateServiceSaveNew.Click += new System.EventHandler(this.buttonTemplateServiceSaveNew_Click);
            // 
            // columnHeaderTemplateService1
            // 
            this.columnHeaderTemplateService1.Name = "columnHeaderTemplateService1";
            this.columnHeaderTemplateService1.Text = "Template Service Number";
            // 
            // columnHeaderTemplateService2
            // 
            this.columnHeaderTemplateService2.Name = "columnHeaderTemplateService2";
            this.columnHeaderTemplateService2.Text = "Template Service Name";
            // 
            // columnHeaderTemplateService3
            // 
            this.columnHeaderTemplateService3.Name = "columnHeaderTemplateService3";
            this.columnHeaderTemplateService3.Text = "Template Service Description";
            // 
            // textBoxTemplateAgreementNumber
            // 
            this.textBoxTemplateAgreementNumber.Location = new System.Drawing.Point(110, 6);
            this.textBoxTemplateAgreementNumber.Name = "textBoxTemplateAgreementNumber";
            this.textBoxTemplateAgreementNumber.Size = new System.Drawing.Size(100, 20);
            this.textBoxTemplateAgreementNumber.TabIndex = 35;
            this.textBoxTemplateAgreementNumber.TextChanged += new System.EventHandler(this.textBoxTemplateAgreementNumber_TextChanged);
            // 
            // labelTemplateAgreementNumber
            // 
            this.labelTemplateAgreementNumber.Location = new System.Drawing.Point(6, 9);
            this.labelTemplateAgreementNumber.Name = "labelTemplateAgreementNumber";
            this.labelTemplateAgreementNumber.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateAgreementNumber.TabIndex = 36;
            this.labelTemplateAgreementNumber.Text = "Number";
            this.labelTemplateAgreementNumber.AutoSize = true;
            // 
            // listViewTemplateAgreement
            // 
            this.listViewTemplateAgreement.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderTemplateAgreement1,
            this.columnHeaderTemplateAgreement2,
            this.columnHeaderTemplateAgreement3,
            this.columnHeaderTemplateAgreement4,
            this.columnHeaderTemplateAgreement5});
            this.listViewTemplateAgreement.Location = new System.Drawing.Point(6, 194);
            this.listViewTemplateAgreement.Name = "listViewTemplateAgreement";
            this.listViewTemplateAgreement.Size = new System.Drawing.Size(1203, 634);
            this.listViewTemplateAgreement.TabIndex = 37;
            this.listViewTemplateAgreement.View = System.Windows.Forms.View.Details;
            this.listViewTemplateAgreement.FullRowSelect = true;
            this.listViewTemplateAgreement.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewTemplateAgreement_ColumnClick);
            this.listViewTemplateAgreement.ItemActivate += new System.EventHandler(this.listViewTemplateAgreement_ItemActivate);
            this.listViewTemplateAgreement.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewTemplateAgreement_MouseDown);
            // 
            // textBoxTemplateAgreementName
            // 
            this.textBoxTemplateAgreementName.Location = new System.Drawing.Point(110, 32);
            this.textBoxTemplateAgreementName.Name = "textBoxTemplateAgreementName";
            this.textBoxTemplateAgreementName.Size = new System.Drawing.Size(250, 20);
            this.textBoxTemplateAgreementName.TabIndex = 38;
            this.textBoxTemplateAgreementName.TextChanged += new System.EventHandler(this.textBoxTemplateAgreementName_TextChanged);
            // 
            // labelTemplateAgreementName
            // 
            this.labelTemplateAgreementName.Location = new System.Drawing.Point(6, 35);
            this.labelTemplateAgreementName.Name = "labelTemplateAgreementName";
            this.labelTemplateAgreementName.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateAgreementName.TabIndex = 39;
            this.labelTemplateAgreementName.Text = "Name";
            this.labelTemplateAgreementName.AutoSize = true;
            // 
            // comboBoxTemplateAgreementUnit
            // 
            this.comboBoxTemplateAgreementUnit.Location = new System.Drawing.Point(110, 84);
            this.comboBoxTemplateAgreementUnit.Name = "comboBoxTemplateAgreementUnit";
            this.comboBoxTemplateAgreementUnit.Size = new System.Drawing.Size(80, 21);
            this.comboBoxTemplateAgreementUnit.TabIndex = 40;
            this.comboBoxTemplateAgreementUnit.TextChanged += new System.EventHandler(this.comboBoxTemplateAgreementUnit_TextChanged);
            // 
            // labelTemplateAgreementUnit
            // 
            this.labelTemplateAgreementUnit.Location = new System.Drawing.Point(6, 87);
            this.labelTemplateAgreementUnit.Name = "labelTemplateAgreementUnit";
            this.labelTemplateAgreementUnit.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateAgreementUnit.TabIndex = 41;
            this.labelTemplateAgreementUnit.Text = "Unit";
            this.labelTemplateAgreementUnit.AutoSize = true;
            // 
            // comboBoxTemplateAgreementVat
            // 
            this.comboBoxTemplateAgreementVat.Location = new System.Drawing.Point(110, 110);
            this.comboBoxTemplateAgreementVat.Name = "comboBoxTemplateAgreementVat";
            this.comboBoxTemplateAgreementVat.Size = new System.Drawing.Size(60, 21);
            this.comboBoxTemplateAgreementVat.TabIndex = 42;
            this.comboBoxTemplateAgreementVat.DropDownClosed += new System.EventHandler(this.comboBoxTemplateAgreementVat_DropDownClosed);
            this.comboBoxTemplateAgreementVat.TextChanged += new System.EventHandler(this.comboBoxTemplateAgreementVat_TextChanged);
            // 
            // labelTemplateAgreementVat
            // 
            this.labelTemplateAgreementVat.Location = new System.Drawing.Point(6, 113);
            this.labelTemplateAgreementVat.Name = "labelTemplateAgreementVat";
            this.labelTemplateAgreementVat.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateAgreementVat.TabIndex = 43;
            this.labelTemplateAgreementVat.Text = "Vat";
            this.labelTemplateAgreementVat.AutoSize = true;
            // 
            // comboBoxTemplateAgreementCurrency
            // 
            this.comboBoxTemplateAgreementCurrency.Location = new System.Drawing.Point(260, 84);
            this.comboBoxTemplateAgreementCurrency.Name = "comboBoxTemplateAgreementCurrency";
            this.comboBoxTemplateAgreementCurrency.Size = new System.Drawing.Size(70, 21);
            this.comboBoxTemplateAgreementCurrency.TabIndex = 44;
            this.comboBoxTemplateAgreementCurrency.TextChanged += new System.EventHandler(this.comboBoxTemplateAgreementCurrency_TextChanged);
            // 
            // labelTemplateAgreementCurrency
            // 
            this.labelTemplateAgreementCurrency.Location = new System.Drawing.Point(200, 87);
            this.labelTemplateAgreementCurrency.Name = "labelTemplateAgreementCurrency";
            this.labelTemplateAgreementCurrency.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateAgreementCurrency.TabIndex = 45;
            this.labelTemplateAgreementCurrency.Text = "Currency";
            this.labelTemplateAgreementCurrency.AutoSize = true;
            // 
            // groupBoxTemplateAgreementPrice
            // 
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.textBoxTemplateAgreementPrice5);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.textBoxTemplateAgreementPrice4);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.textBoxTemplateAgreementPrice3);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.textBoxTemplateAgreementPrice2);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.textBoxTemplateAgreementPrice1);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.textBoxTemplateAgreementPriceName5);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.textBoxTemplateAgreementPriceName4);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.textBoxTemplateAgreementPriceName3);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.textBoxTemplateAgreementPriceName2);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.textBoxTemplateAgreementPriceName1);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.labelTemplateAgreementPrice);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.labelTemplateAgreementPriceGroup);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.labelTemplateAgreementPrice5);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.labelTemplateAgreementPrice4);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.labelTemplateAgreementPrice3);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.labelTemplateAgreementPrice2);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.labelTemplateAgreementPrice1);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.labelTemplateAgreementNr);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.labelTemplateAgreementMonthlyPrice);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.labelTemplateAgreementPeriodPrice);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.labelTemplateAgreementAnnualPrice);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.textBoxTemplateAgreementMonthlyPrice1);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.textBoxTemplateAgreementMonthlyPrice2);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.textBoxTemplateAgreementMonthlyPrice3);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.textBoxTemplateAgreementMonthlyPrice4);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.textBoxTemplateAgreementMonthlyPrice5);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.textBoxTemplateAgreementPeriodPrice1);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.textBoxTemplateAgreementPeriodPrice2);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.textBoxTemplateAgreementPeriodPrice3);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.textBoxTemplateAgreementPeriodPrice4);
            this.groupBoxTemplateAgreementPrice.Controls.Add(this.textBoxTemplateAgreementPeriodPrice5);
            this.groupBoxTemplateAgreementPrice.Location = new System.Drawing.Point(560, 6);
            this.groupBoxTemplateAgreementPrice.Name = "groupBoxTemplateAgreementPrice";
            this.groupBoxTemplateAgreementPrice.Size = new System.Drawing.Size(477, 182);
            this.groupBoxTemplateAgreementPrice.TabIndex = 46;
            this.groupBoxTemplateAgreementPrice.Text = "Price";
            // 
            // textBoxTemplateAgreementPrice5
            // 
            this.textBoxTemplateAgreementPrice5.Location = new System.Drawing.Point(391, 152);
            this.textBoxTemplateAgreementPrice5.Name = "textBoxTemplateAgreementPrice5";
            this.textBoxTemplateAgreementPrice5.Size = new System.Drawing.Size(80, 20);
            this.textBoxTemplateAgreementPrice5.TabIndex = 0;
            this.textBoxTemplateAgreementPrice5.Leave += new System.EventHandler(this.textBoxTemplateAgreementPrice5_Leave);
            this.textBoxTemplateAgreementPrice5.TextChanged += new System.EventHandler(this.textBoxTemplateAgreementPrice5_TextChanged);
            // 
            // textBoxTemplateAgreementPrice4
            // 
            this.textBoxTemplateAgreementPrice4.Location = new System.Drawing.Point(391, 126);
            this.textBoxTemplateAgreementPrice4.Name = "textBoxTemplateAgreementPrice4";
            this.textBoxTemplateAgreementPrice4.Size = new System.Drawing.Size(80, 20);
            this.textBoxTemplateAgreementPrice4.TabIndex = 1;
            this.textBoxTemplateAgreementPrice4.Leave += new System.EventHandler(this.textBoxTemplateAgreementPrice4_Leave);
            this.textBoxTemplateAgreementPrice4.TextChanged += new System.EventHandler(this.textBoxTemplateAgreementPrice4_TextChanged);
            // 
            // textBoxTemplateAgreementPrice3
            // 
            this.textBoxTemplateAgreementPrice3.Location = new System.Drawing.Point(391, 100);
            this.textBoxTemplateAgreementPrice3.Name = "textBoxTemplateAgreementPrice3";
            this.textBoxTemplateAgreementPrice3.Size = new System.Drawing.Size(80, 20);
            this.textBoxTemplateAgreementPrice3.TabIndex = 2;
            this.textBoxTemplateAgreementPrice3.Leave += new System.EventHandler(this.textBoxTemplateAgreementPrice3_Leave);
            this.textBoxTemplateAgreementPrice3.TextChanged += new System.EventHandler(this.textBoxTemplateAgreementPrice3_TextChanged);
            // 
            // textBoxTemplateAgreementPrice2
            // 
            this.textBoxTemplateAgreementPrice2.Location = new System.Drawing.Point(391, 74);
            this.textBoxTemplateAgreementPrice2.Name = "textBoxTemplateAgreementPrice2";
            this.textBoxTemplateAgreementPrice2.Size = new System.Drawing.Size(80, 20);
            this.textBoxTemplateAgreementPrice2.TabIndex = 3;
            this.textBoxTemplateAgreementPrice2.Leave += new System.EventHandler(this.textBoxTemplateAgreementPrice2_Leave);
            this.textBoxTemplateAgreementPrice2.TextChanged += new System.EventHandler(this.textBoxTemplateAgreementPrice2_TextChanged);
            // 
            // textBoxTemplateAgreementPrice1
            // 
            this.textBoxTemplateAgreementPrice1.Location = new System.Drawing.Point(391, 48);
            this.textBoxTemplateAgreementPrice1.Name = "textBoxTemplateAgreementPrice1";
            this.textBoxTemplateAgreementPrice1.Size = new System.Drawing.Size(80, 20);
            this.textBoxTemplateAgreementPrice1.TabIndex = 4;
            this.textBoxTemplateAgreementPrice1.Leave += new System.EventHandler(this.textBoxTemplateAgreementPrice1_Leave);
            this.textBoxTemplateAgreementPrice1.TextChanged += new System.EventHandler(this.textBoxTemplateAgreementPrice1_TextChanged);
            // 
            // textBoxTemplateAgreementPriceName5
            // 
            this.textBoxTemplateAgreementPriceName5.Location = new System.Drawing.Point(26, 152);
            this.textBoxTemplateAgreementPriceName5.Name = "textBoxTemplateAgreementPriceName5";
            this.textBoxTemplateAgreementPriceName5.Size = new System.Drawing.Size(187, 20);
            this.textBoxTemplateAgreementPriceName5.TabIndex = 5;
            // 
            // textBoxTemplateAgreementPriceName4
            // 
            this.textBoxTemplateAgreementPriceName4.Location = new System.Drawing.Point(26, 126);
            this.textBoxTemplateAgreementPriceName4.Name = "textBoxTemplateAgreementPriceName4";
            this.textBoxTemplateAgreementPriceName4.Size = new System.Drawing.Size(187, 20);
            this.textBoxTemplateAgreementPriceName4.TabIndex = 6;
            // 
            // textBoxTemplateAgreementPriceName3
            // 
            this.textBoxTemplateAgreementPriceName3.Location = new System.Drawing.Point(26, 100);
            this.textBoxTemplateAgreementPriceName3.Name = "textBoxTemplateAgreementPriceName3";
            this.textBoxTemplateAgreementPriceName3.Size = new System.Drawing.Size(187, 20);
            this.textBoxTemplateAgreementPriceName3.TabIndex = 7;
            // 
            // textBoxTemplateAgreementPriceName2
            // 
            this.textBoxTemplateAgreementPriceName2.Location = new System.Drawing.Point(26, 74);
            this.textBoxTemplateAgreementPriceName2.Name = "textBoxTemplateAgreementPriceName2";
            this.textBoxTemplateAgreementPriceName2.Size = new System.Drawing.Size(187, 20);
            this.textBoxTemplateAgreementPriceName2.TabIndex = 8;
            // 
            // textBoxTemplateAgreementPriceName1
            // 
            this.textBoxTemplateAgreementPriceName1.Location = new System.Drawing.Point(26, 48);
            this.textBoxTemplateAgreementPriceName1.Name = "textBoxTemplateAgreementPriceName1";
            this.textBoxTemplateAgreementPriceName1.Size = new System.Drawing.Size(187, 20);
            this.textBoxTemplateAgreementPriceName1.TabIndex = 9;
            // 
            // labelTemplateAgreementPrice
            // 
            this.labelTemplateAgreementPrice.Location = new System.Drawing.Point(216, 16);
            this.labelTemplateAgreementPrice.Name = "labelTemplateAgreementPrice";
            this.labelTemplateAgreementPrice.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateAgreementPrice.TabIndex = 10;
            this.labelTemplateAgreementPrice.Text = "Price";
            this.labelTemplateAgreementPrice.AutoSize = true;
            // 
            // labelTemplateAgreementPriceGroup
            // 
            this.labelTemplateAgreementPriceGroup.Location = new System.Drawing.Point(26, 32);
            this.labelTemplateAgreementPriceGroup.Name = "labelTemplateAgreementPriceGroup";
            this.labelTemplateAgreementPriceGroup.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateAgreementPriceGroup.TabIndex = 11;
            this.labelTemplateAgreementPriceGroup.Text = "Price Group";
            this.labelTemplateAgreementPriceGroup.AutoSize = true;
            // 
            // labelTemplateAgreementPrice5
            // 
            this.labelTemplateAgreementPrice5.Location = new System.Drawing.Point(6, 155);
            this.labelTemplateAgreementPrice5.Name = "labelTemplateAgreementPrice5";
            this.labelTemplateAgreementPrice5.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateAgreementPrice5.TabIndex = 12;
            this.labelTemplateAgreementPrice5.Text = "5";
            this.labelTemplateAgreementPrice5.AutoSize = true;
            // 
            // labelTemplateAgreementPrice4
            // 
            this.labelTemplateAgreementPrice4.Location = new System.Drawing.Point(6, 129);
            this.labelTemplateAgreementPrice4.Name = "labelTemplateAgreementPrice4";
            this.labelTemplateAgreementPrice4.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateAgreementPrice4.TabIndex = 13;
            this.labelTemplateAgreementPrice4.Text = "4";
            this.labelTemplateAgreementPrice4.AutoSize = true;
            // 
            // labelTemplateAgreementPrice3
            // 
            this.labelTemplateAgreementPrice3.Location = new System.Drawing.Point(6, 103);
            this.labelTemplateAgreementPrice3.Name = "labelTemplateAgreementPrice3";
            this.labelTemplateAgreementPrice3.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateAgreementPrice3.TabIndex = 14;
            this.labelTemplateAgreementPrice3.Text = "3";
            this.labelTemplateAgreementPrice3.AutoSize = true;
            // 
            // labelTemplateAgreementPrice2
            // 
            this.labelTemplateAgreementPrice2.Location = new System.Drawing.Point(6, 77);
            this.labelTemplateAgreementPrice2.Name = "labelTemplateAgreementPrice2";
            this.labelTemplateAgreementPrice2.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateAgreementPrice2.TabIndex = 15;
            this.labelTemplateAgreementPrice2.Text = "2";
            this.labelTemplateAgreementPrice2.AutoSize = true;
            // 
            // labelTemplateAgreementPrice1
            // 
            this.labelTemplateAgreementPrice1.Location = new System.Drawing.Point(6, 51);
            this.labelTemplateAgreementPrice1.Name = "labelTemplateAgreementPrice1";
            this.labelTemplateAgreementPrice1.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateAgreementPrice1.TabIndex = 16;
            this.labelTemplateAgreementPrice1.Text = "1";
            this.labelTemplateAgreementPrice1.AutoSize = true;
            // 
            // labelTemplateAgreementNr
            // 
            this.labelTemplateAgreementNr.Location = new System.Drawing.Point(6, 32);
            this.labelTemplateAgreementNr.Name = "labelTemplateAgreementNr";
            this.labelTemplateAgreementNr.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateAgreementNr.TabIndex = 47;
            this.labelTemplateAgreementNr.Text = "Nr";
            this.labelTemplateAgreementNr.AutoSize = true;
            // 
            // buttonTemplateAgreementClear
            // 
            this.buttonTemplateAgreementClear.Location = new System.Drawing.Point(1125, 93);
            this.buttonTemplateAgreementClear.Name = "buttonTemplateAgreementClear";
            this.buttonTemplateAgreementClear.Size = new System.Drawing.Size(89, 23);
            this.buttonTemplateAgreementClear.TabIndex = 48;
            this.buttonTemplateAgreementClear.Text = "Clear";
            this.buttonTemplateAgreementClear.Click += new System.EventHandler(this.buttonTemplateAgreementClear_Click);
            // 
            // buttonTemplateAgreementDelete
            // 
            this.buttonTemplateAgreementDelete.Location = new System.Drawing.Point(1125, 64);
            this.buttonTemplateAgreementDelete.Name = "buttonTemplateAgreementDelete";
            this.buttonTemplateAgreementDelete.Size = new System.Drawing.Size(89, 23);
            this.buttonTemplateAgreementDelete.TabIndex = 49;
            this.buttonTemplateAgreementDelete.Text = "Delete";
            this.buttonTemplateAgreementDelete.Click += new System.EventHandler(this.buttonTemplateAgreementDelete_Click);
            this.buttonTemplateAgreementDelete.EnabledChanged += new System.EventHandler(this.buttonTemplateAgreementDelete_EnabledChanged);
            // 
            // buttonTemplateAgreementSaveChanges
            // 
            this.buttonTemplateAgreementSaveChanges.Location = new System.Drawing.Point(1125, 35);
            this.buttonTemplateAgreementSaveChanges.Name = "buttonTemplateAgreementSaveChanges";
            this.buttonTemplateAgreementSaveChanges.Size = new System.Drawing.Size(89, 23);
            this.buttonTemplateAgreementSaveChanges.TabIndex = 50;
            this.buttonTemplateAgreementSaveChanges.Text = "Save Changes";
            this.buttonTemplateAgreementSaveChanges.Click += new System.EventHandler(this.buttonTemplateAgreementSaveChanges_Click);
            this.buttonTemplateAgreementSaveChanges.EnabledChanged += new System.EventHandler(this.buttonTemplateAgreementSaveChanges_EnabledChanged);
            // 
            // buttonTemplateAgreementSaveNew
            // 
            this.buttonTemplateAgreementSaveNew.Location = new System.Drawing.Point(1125, 6);
            this.buttonTemplateAgreementSaveNew.Name = "buttonTemplateAgreementSaveNew";
            this.buttonTemplateAgreementSaveNew.Size = new System.Drawing.Size(89, 23);
            this.buttonTemplateAgreementSaveNew.TabIndex = 51;
            this.buttonTemplateAgreementSaveNew.Text = "Save New";
            this.buttonTemplateAgreementSaveNew.Click += new System.EventHandler(this.buttonTemplateAgreementSaveNew_Click);
            this.buttonTemplateAgreementSaveNew.EnabledChanged += new System.EventHandler(this.buttonTemplateAgreementSaveNew_EnabledChanged);
            // 
            // comboBoxTemplateAgreementLength
            // 
            this.comboBoxTemplateAgreementLength.Location = new System.Drawing.Point(470, 6);
            this.comboBoxTemplateAgreementLength.Name = "comboBoxTemplateAgreementLength";
            this.comboBoxTemplateAgreementLength.Size = new System.Drawing.Size(80, 21);
            this.comboBoxTemplateAgreementLength.TabIndex = 52;
            this.comboBoxTemplateAgreementLength.Enter += new System.EventHandler(this.comboBoxTemplateAgreementLength_Enter);
            this.comboBoxTemplateAgreementLength.Leave += new System.EventHandler(this.comboBoxTemplateAgreementLength_Leave);
            this.comboBoxTemplateAgreementLength.TextChanged += new System.EventHandler(this.comboBoxTemplateAgreementLength_TextChanged);
            // 
            // labelTemplateAgreementLength
            // 
            this.labelTemplateAgreementLength.Location = new System.Drawing.Point(380, 9);
            this.labelTemplateAgreementLength.Name = "labelTemplateAgreementLength";
            this.labelTemplateAgreementLength.Size = new System.Drawing.Size(100, 13);
            this.labelTemplateAgreementLength.TabIndex = 53;
            this.labelTemplateAgreementLength.Text = "Length";
            this.labelTemplateAgreementLength.AutoSize = true;
            // 
            // tabPageOrder
            // 
            this.tabPageOrder.Controls.Add(this.tabControlOrder);
            this.tabPageOrder.Name = "tabPageOrder";
            this.tabPageOrder.TabIndex = 10;
            this.tabPageOrder.Text = "Order";
            this.tabPageOrder.UseVisualStyleBackColor = true;
            // 
            // tabControlOrder
            // 
            this.tabControlOrder.Controls.Add(this.tabPageOrderFee);
            this.tabControlOrder.Controls.Add(this.tabPageOrderService);
            this.tabControlOrder.Controls.Add(this.tabPageOrderAgreement);
            this.tabControlOrder.Location = new System.Drawing.Point(6, 20);
            this.tabControlOrder.Name = "tabControlOrder";
            this.tabControlOrder.TabIndex = 0;
            // 
            // tabPageOrderService
            // 
            this.tabPageOrderService.Controls.Add(this.buttonOrderServiceNote);
            this.tabPageOrderService.Controls.Add(this.buttonOrderServiceOffer);
            this.tabPageOrderService.Controls.Add(this.buttonOrderServiceDelete);
            this.tabPageOrderService.Controls.Add(this.buttonOrderServiceChange);
            this.tabPageOrderService.Controls.Add(this.buttonOrderServiceAdd);
            this.tabPageOrderService.Controls.Add(this.groupBoxOrderServiceBillMonitor);
            this.tabPageOrderService.Controls.Add(this.splitContainer9);
            this.tabPageOrderService.Controls.Add(this.buttonOrderServiceCopy);
            this.tabPageOrderService.Controls.Add(this.groupBoxOrderService);
            this.tabPageOrderService.Controls.Add(this.groupBoxOrderServiceCustomer);
            this.tabPageOrderService.Controls.Add(this.groupBoxOrderServiceOrder);
            this.tabPageOrderService.Controls.Add(this.buttonOrderServiceClear);
            this.tabPageOrderService.Name = "tabPageOrderService";
            this.tabPageOrderService.TabIndex = 1;
            this.tabPageOrderService.Text = "Order Service";
            this.tabPageOrderService.UseVisualStyleBackColor = true;
            // 
            // tabPageOrderAgreement
            // 
            this.tabPageOrderAgreement.Controls.Add(this.buttonOrderAgreementClear);
            this.tabPageOrderAgreement.Controls.Add(this.buttonOrderAgreementDelete);
            this.tabPageOrderAgreement.Controls.Add(this.buttonOrderAgreementSaveChange);
            this.tabPageOrderAgreement.Controls.Add(this.buttonOrderAgreementAdd);
            this.tabPageOrderAgreement.Controls.Add(this.label19);
            this.tabPageOrderAgreement.Controls.Add(this.groupBoxOrderAgreementOrder);
            this.tabPageOrderAgreement.Controls.Add(this.groupBoxOrderAgreement);
            this.tabPageOrderAgreement.Controls.Add(this.groupBoxOrderAgreementCustomer);
            this.tabPageOrderAgreement.Controls.Add(this.groupBoxOrderAgreementBill);
            this.tabPageOrderAgreement.Controls.Add(this.splitContainer8);
            this.tabPageOrderAgreement.Controls.Add(this.buttonOrderAgreementNote);
            this.tabPageOrderAgreement.Controls.Add(this.buttonOrderAgreementOffer);
            this.tabPageOrderAgreement.Controls.Add(this.buttonOrderAgreementCopy);
            this.tabPageOrderAgreement.Name = "tabPageOrderAgreement";
            this.tabPageOrderAgreement.TabIndex = 2;
            this.tabPageOrderAgreement.Text = "Order Agreement";
            this.tabPageOrderAgreement.UseVisualStyleBackColor = true;
            // 
            // labelOrderServiceCustomerName
            // 
            this.labelOrderServiceCustomerName.Location = new System.Drawing.Point(6, 74);
            this.labelOrderServiceCustomerName.Name = "labelOrderServiceCustomerName";
            this.labelOrderServiceCustomerName.Size = new System.Drawing.Size(100, 13);
            this.labelOrderServiceCustomerName.TabIndex = 2;
            this.labelOrderServiceCustomerName.Text = "Customer Name";
            this.labelOrderServiceCustomerName.AutoSize = true;
            // 
            // labelOrderServiceOrganisationNumber
            // 
            this.labelOrderServiceOrganisationNumber.Location = new System.Drawing.Point(6, 48);
            this.labelOrderServiceOrganisationNumber.Name = "labelOrderServiceOrganisationNumber";
            this.labelOrderServiceOrganisationNumber.Size = new System.Drawing.Size(100, 13);
            this.labelOrderServiceOrganisationNumber.TabIndex = 37;
            this.labelOrderServiceOrganisationNumber.Text = "Organisation Number";
            this.labelOrderServiceOrganisationNumber.AutoSize = true;
            // 
            // labelorderServiceCustomerNumber
            // 
            this.labelorderServiceCustomerNumber.Location = new System.Drawing.Point(6, 22);
            this.labelorderServiceCustomerNumber.Name = "labelorderServiceCustomerNumber";
            this.labelorderServiceCustomerNumber.Size = new System.Drawing.Size(100, 13);
            this.labelorderServiceCustomerNumber.TabIndex = 3;
            this.labelorderServiceCustomerNumber.Text = "Customer Number";
            this.labelorderServiceCustomerNumber.AutoSize = true;
            // 
            // groupBoxOrderService
            // 
            this.groupBoxOrderService.Location = new System.Drawing.Point(490, 55);
            this.groupBoxOrderService.Controls.Add(this.textBoxOrderServiceUnit);
            this.groupBoxOrderService.Controls.Add(this.comboBoxOrderServiceOurReference);
            this.groupBoxOrderService.Controls.Add(this.textBoxOrderServiceDescription);
            this.groupBoxOrderService.Controls.Add(this.textBoxOrderServiceCurrency);
            this.groupBoxOrderService.Controls.Add(this.labelOrderServiceCurrency);
            this.groupBoxOrderService.Controls.Add(this.textBoxOrderServiceVat);
            this.groupBoxOrderService.Controls.Add(this.labelOrderServiceVat);
            this.groupBoxOrderService.Controls.Add(this.textBoxOrderServiceReference);
            this.groupBoxOrderService.Controls.Add(this.comboBoxOrderServiceSupplier);
            this.groupBoxOrderService.Controls.Add(this.comboBoxOrderServiceCampaign);
            this.groupBoxOrderService.Controls.Add(this.comboBoxOrderServiceName);
            this.groupBoxOrderService.Controls.Add(this.comboBoxOrderServiceNumber);
            this.groupBoxOrderService.Controls.Add(this.comboBoxOrderServiceAmount);
            this.groupBoxOrderService.Controls.Add(this.textBoxOrderServicePrice);
            this.groupBoxOrderService.Controls.Add(this.comboBoxOrderServiceDiscount);
            this.groupBoxOrderService.Controls.Add(this.labelOrderServiceOurReference);
            this.groupBoxOrderService.Controls.Add(this.labeOrderServiceDescription);
            this.groupBoxOrderService.Controls.Add(this.labelOrderServiceReference);
            this.groupBoxOrderService.Controls.Add(this.labelOrderServiceSupplier);
            this.groupBoxOrderService.Controls.Add(this.labelOrderServiceCampaign);
            this.groupBoxOrderService.Controls.Add(this.buttonOrderServiceTemplateSearch);
            this.groupBoxOrderService.Controls.Add(this.labelOrderServiceNumber);
            this.groupBoxOrderService.Controls.Add(this.labelOrderServiceName);
            this.groupBoxOrderService.Controls.Add(this.labelOrderServicePrice);
            this.groupBoxOrderService.Controls.Add(this.labelOrderServiceAmount);
            this.groupBoxOrderService.Controls.Add(this.labelOrderServiceDiscount);
            this.groupBoxOrderService.Controls.Add(this.textBoxOrderServiceTotalPrice);
            this.groupBoxOrderService.Controls.Add(this.labelOrderServiceToralPrice);
            this.groupBoxOrderService.Name = "groupBoxOrderService";
            this.groupBoxOrderService.Size = new System.Drawing.Size(628, 207);
            this.groupBoxOrderService.TabIndex = 8;
            this.groupBoxOrderService.Text = "Service";
            // 
            // labelOrderServiceNumber
            // 
            this.labelOrderServiceNumber.Location = new System.Drawing.Point(6, 21);
            this.labelOrderServiceNumber.Name = "labelOrderServiceNumber";
            this.labelOrderServiceNumber.Size = new System.Drawing.Size(100, 13);
            this.labelOrderServiceNumber.TabIndex = 38;
            this.labelOrderServiceNumber.Text = "Number";
            this.labelOrderServiceNumber.AutoSize = true;
            // 
            // groupBoxOrderServiceCustomer
            // 
            this.groupBoxOrderServiceCustomer.Controls.Add(this.comboBoxOrderServiceCustomerName);
            this.groupBoxOrderServiceCustomer.Controls.Add(this.comboBoxOrderServiceCustomerNumber);
            this.groupBoxOrderServiceCustomer.Controls.Add(this.labelOrderServiceCustomerName);
            this.groupBoxOrderServiceCustomer.Controls.Add(this.labelorderServiceCustomerNumber);
            this.groupBoxOrderServiceCustomer.Controls.Add(this.buttonOrderServiceSearchCustomer);
            this.groupBoxOrderServiceCustomer.Controls.Add(this.labelOrderServiceOrganisationNumber);
            this.groupBoxOrderServiceCustomer.Controls.Add(this.comboBoxOrderServiceOrganisationNumber);
            this.groupBoxOrderServiceCustomer.Controls.Add(this.labelOrderServiceYourReference);
            this.groupBoxOrderServiceCustomer.Controls.Add(this.comboBoxOrderServiceYourReference);
            this.groupBoxOrderServiceCustomer.Location = new System.Drawing.Point(6, 55);
            this.groupBoxOrderServiceCustomer.Name = "groupBoxOrderServiceCustomer";
            this.groupBoxOrderServiceCustomer.Size = new System.Drawing.Size(478, 126);
            this.groupBoxOrderServiceCustomer.TabIndex = 9;
            this.groupBoxOrderServiceCustomer.Text = "Customer";
            // 
            // labelOrderServiceName
            // 
            this.labelOrderServiceName.Location = new System.Drawing.Point(6, 48);
            this.labelOrderServiceName.Name = "labelOrderServiceName";
            this.labelOrderServiceName.Size = new System.Drawing.Size(100, 13);
            this.labelOrderServiceName.TabIndex = 39;
            this.labelOrderServiceName.Text = "Name";
            this.labelOrderServiceName.AutoSize = true;
            // 
            // labelOrderServicePrice
            // 
            this.labelOrderServicePrice.Location = new System.Drawing.Point(451, 19);
            this.labelOrderServicePrice.Name = "labelOrderServicePrice";
            this.labelOrderServicePrice.Size = new System.Drawing.Size(100, 13);
            this.labelOrderServicePrice.TabIndex = 40;
            this.labelOrderServicePrice.Text = "Price";
            this.labelOrderServicePrice.AutoSize = true;
            // 
            // labelOrderServiceAmount
            // 
            this.labelOrderServiceAmount.Location = new System.Drawing.Point(6, 75);
            this.labelOrderServiceAmount.Name = "labelOrderServiceAmount";
            this.labelOrderServiceAmount.Size = new System.Drawing.Size(100, 13);
            this.labelOrderServiceAmount.TabIndex = 41;
            this.labelOrderServiceAmount.Text = "Amount";
            this.labelOrderServiceAmount.AutoSize = true;
            // 
            // labelOrderServiceDiscount
            // 
            this.labelOrderServiceDiscount.Location = new System.Drawing.Point(451, 65);
            this.labelOrderServiceDiscount.Name = "labelOrderServiceDiscount";
            this.labelOrderServiceDiscount.Size = new System.Drawing.Size(100, 13);
            this.labelOrderServiceDiscount.TabIndex = 42;
            this.labelOrderServiceDiscount.Text = "Discount";
            this.labelOrderServiceDiscount.AutoSize = true;
            // 
            // groupBoxOrderServiceOrder
            // 
            this.groupBoxOrderServiceOrder.Controls.Add(this.labelOrderServiceOrderDate);
            this.groupBoxOrderServiceOrder.Controls.Add(this.dateTimePickerOrderServiceOrderDate);
            this.groupBoxOrderServiceOrder.Controls.Add(this.textBoxOrderServiceOrderNumber);
            this.groupBoxOrderServiceOrder.Controls.Add(this.labelOrderServiceOrderNumber);
            this.groupBoxOrderServiceOrder.Location = new System.Drawing.Point(6, 3);
            this.groupBoxOrderServiceOrder.Name = "groupBoxOrderServiceOrder";
            this.groupBoxOrderServiceOrder.Size = new System.Drawing.Size(1113, 46);
            this.groupBoxOrderServiceOrder.TabIndex = 10;
            this.groupBoxOrderServiceOrder.Text = "Order";
            // 
            // labelOrderServiceOrderNumber
            // 
            this.labelOrderServiceOrderNumber.Location = new System.Drawing.Point(6, 20);
            this.labelOrderServiceOrderNumber.Name = "labelOrderServiceOrderNumber";
            this.labelOrderServiceOrderNumber.Size = new System.Drawing.Size(100, 13);
            this.labelOrderServiceOrderNumber.TabIndex = 3;
            this.labelOrderServiceOrderNumber.Text = "Order Number";
            this.labelOrderServiceOrderNumber.AutoSize = true;
            // 
            // labelOrderServiceDateTo
            // 
            this.labelOrderServiceDateTo.Location = new System.Drawing.Point(328, 17);
            this.labelOrderServiceDateTo.Name = "labelOrderServiceDateTo";
            this.labelOrderServiceDateTo.Size = new System.Drawing.Size(100, 13);
            this.labelOrderServiceDateTo.TabIndex = 43;
            this.labelOrderServiceDateTo.Text = "-";
            this.labelOrderServiceDateTo.AutoSize = true;
            // 
            // textBoxOrderServiceTotalPrice
            // 
            this.textBoxOrderServiceTotalPrice.Location = new System.Drawing.Point(531, 39);
            this.textBoxOrderServiceTotalPrice.Name = "textBoxOrderServiceTotalPrice";
            this.textBoxOrderServiceTotalPrice.Size = new System.Drawing.Size(85, 20);
            this.textBoxOrderServiceTotalPrice.TabIndex = 44;
            // 
            // labelOrderServiceToralPrice
            // 
            this.labelOrderServiceToralPrice.Location = new System.Drawing.Point(451, 39);
            this.labelOrderServiceToralPrice.Name = "labelOrderServiceToralPrice";
            this.labelOrderServiceToralPrice.Size = new System.Drawing.Size(100, 13);
            this.labelOrderServiceToralPrice.TabIndex = 45;
            this.labelOrderServiceToralPrice.Text = "Total Price";
            this.labelOrderServiceToralPrice.AutoSize = true;
            // 
            // buttonOrderServiceClear
            // 
            this.buttonOrderServiceClear.Location = new System.Drawing.Point(1125, 93);
            this.buttonOrderServiceClear.Name = "buttonOrderServiceClear";
            this.buttonOrderServiceClear.Size = new System.Drawing.Size(89, 23);
            this.buttonOrderServiceClear.TabIndex = 11;
            this.buttonOrderServiceClear.Text = "Clear";
            this.buttonOrderServiceClear.Click += new System.EventHandler(this.buttonOrderServiceClear_Click);
            // 
            // columnHeaderOrderService1
            // 
            this.columnHeaderOrderService1.Name = "columnHeaderOrderService1";
            this.columnHeaderOrderService1.Text = "Order Service Order Number";
            // 
            // columnHeaderOrderService5
            // 
            this.columnHeaderOrderService5.Name = "columnHeaderOrderService5";
            this.columnHeaderOrderService5.Text = "Order Service Number";
            // 
            // columnHeaderOrderService6
            // 
            this.columnHeaderOrderService6.Name = "columnHeaderOrderService6";
            this.columnHeaderOrderService6.Text = "Order Service Name";
            // 
            // columnHeaderOrderService7
            // 
            this.columnHeaderOrderService7.Name = "columnHeaderOrderService7";
            this.columnHeaderOrderService7.Text = "Order Service Amount";
            // 
            // columnHeaderOrderService8
            // 
            this.columnHeaderOrderService8.Name = "columnHeaderOrderService8";
            this.columnHeaderOrderService8.Text = "Order Service Price";
            // 
            // columnHeaderOrderService9
            // 
            this.columnHeaderOrderService9.Name = "columnHeaderOrderService9";
            this.columnHeaderOrderService9.Text = "Order Service Total Price";
            // 
            // columnHeaderOrderService3
            // 
            this.columnHeaderOrderService3.Name = "columnHeaderOrderService3";
            this.columnHeaderOrderService3.Text = "Order Service Customer Number";
            // 
            // columnHeaderOrderService4
            // 
            this.columnHeaderOrderService4.Name = "columnHeaderOrderService4";
            this.columnHeaderOrderService4.Text = "Order Service Customer Name";
            // 
            // columnHeaderOrderService2
            // 
            this.columnHeaderOrderService2.Name = "columnHeaderOrderService2";
            this.columnHeaderOrderService2.Text = "Order Service Date";
            // 
            // buttonOrderServiceSearch
            // 
            this.buttonOrderServiceSearch.Location = new System.Drawing.Point(1099, 14);
            this.buttonOrderServiceSearch.Name = "buttonOrderServiceSearch";
            this.buttonOrderServiceSearch.Size = new System.Drawing.Size(85, 23);
            this.buttonOrderServiceSearch.TabIndex = 46;
            this.buttonOrderServiceSearch.Text = "Search";
            this.buttonOrderServiceSearch.Click += new System.EventHandler(this.buttonOrderServiceUpdate_Click);
            // 
            // toolStripMenuItemTools
            // 
            this.toolStripMenuItemTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemCustomerTransaction,
            this.ToolStripMenuItemList,
            this.toolStripSeparator13,
            this.toolStripSeparator12,
            this.toolStripSeparator11,
            this.toolStripSeparator10,
            this.ToolStripMenuItemTableNote,
            this.ToolStripMenuItemLog,
            this.ToolStripMenuItemStatistics,
            this.ToolStripMenuItemMassUpdate,
            this.ToolStripMenuItemAddNote,
            this.toolStripMenuItemCurrent,
            this.ToolStripMenuItemHistory,
            this.ToolStripMenuItemDocument,
            this.toolStripMenuItemNumberOfRows,
            this.toolStripMenuItemShortHistory,
            this.ToolStripMenuItemCurrentFiles,
            this.ToolStripMenuItemLoggedInUsers,
            this.toolStripMenuItemCreditBill,
            this.toolStripMenuItemShowToolTipListView,
            this.toolStripMenuItemImport,
            this.toolStripMenuItemStockTransaction,
            this.toolStripMenuItemProcessButtons,
            this.toolStripMenuItemRefresh,
            this.toolStripMenuItemCustomerList,
            this.toolStripMenuItemTextDocument,
            this.toolStripSeparator24,
            this.toolStripSeparator25,
            this.ToolStripMenuItemStoredList,
            this.toolStripMenuItemSale,
            this.toolStripSeparator31,
            this.toolStripMenuItemSalesTools,
            this.toolStripMenuItemCustomerGroups});
            this.toolStripMenuItemTools.Name = "toolStripMenuItemTools";
            this.toolStripMenuItemTools.Text = "Tools";
            // 
            // toolStripMenuItemMainPrinter
            // 
            this.toolStripMenuItemMainPrinter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemPrintDocuments,
            this.ToolStripMenuItemPrintCurrent,
            this.toolStripMenuItemPrintSetup,
            this.toolStripSeparator19,
            this.toolStripMenuItemPrintLabel,
            this.toolStripMenuItemPrintCustomerLabels,
            this.toolStripSeparator26,
            this.toolStripMenuItemPrinter});
            this.toolStripMenuItemMainPrinter.Name = "toolStripMenuItemMainPrinter";
            this.toolStripMenuItemMainPrinter.Text = "Printer";
            // 
            // toolStripMenuItemPrinter
            // 
            this.toolStripMenuItemPrinter.Name = "toolStripMenuItemPrinter";
            this.toolStripMenuItemPrinter.Text = "Print Templates";
            this.toolStripMenuItemPrinter.Click += new System.EventHandler(this.toolStripMenuItemPrinter_Click);
            // 
            // toolTipListView
            // 
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1003, 700);
            this.MinimumSize = new System.Drawing.Size(1003, 700);
            this.Controls.Add(this.textBoxTemp);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.comboBoxSearch);
            this.Controls.Add(this.buttonSearch);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.tabControlMain);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "Form1";
            this.Text = "Ekonomi";
            this.Activated += new System.EventHandler(this.Form1_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Move += new System.EventHandler(this.Form1_Move);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.ResizeEnd += new System.EventHandler(this.Form1_ResizeEnd);
            this.SizeChanged += new System.EventHandler(this.Form1_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCustomer)).EndInit();
            this.groupBoxOrderServiceOrder.ResumeLayout(false);
            this.groupBoxOrderServiceOrder.PerformLayout();
            this.groupBoxOrderServiceCustomer.ResumeLayout(false);
            this.groupBoxOrderServiceCustomer.PerformLayout();
            this.groupBoxOrderService.ResumeLayout(false);
            this.groupBoxOrderService.PerformLayout();
            this.tabPageOrderAgreement.ResumeLayout(false);
            this.tabPageOrderAgreement.PerformLayout();
            this.tabPageOrderService.ResumeLayout(false);
            this.tabPageOrderService.PerformLayout();
            this.tabControlOrder.ResumeLayout(false);
            this.tabPageOrder.ResumeLayout(false);
            this.tabPageOrder.PerformLayout();
            this.groupBoxTemplateAgreementPrice.ResumeLayout(false);
            this.groupBoxTemplateAgreementPrice.PerformLayout();
            this.groupBoxTemplateServicePrice.ResumeLayout(false);
            this.groupBoxTemplateServicePrice.PerformLayout();
            this.tabPageTemplateAgreement.ResumeLayout(false);
            this.tabPageTemplateAgreement.PerformLayout();
            this.tabPageTemplateService.ResumeLayout(false);
            this.tabPageTemplateService.PerformLayout();
            this.tabControlTemplate.ResumeLayout(false);
            this.tabPageTemplate.ResumeLayout(false);
            this.tabPageTemplate.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.tabPageCustomerList.ResumeLayout(false);
            this.tabPageCustomerList.PerformLayout();
            this.tabPageCustomer.ResumeLayout(false);
            this.tabPageCustomer.PerformLayout();
            this.tabControlCustomer.ResumeLayout(false);
            this.tabPageMainCustomer.ResumeLayout(false);
            this.tabPageMainCustomer.PerformLayout();
            this.tabPageMainStart.ResumeLayout(false);
            this.tabPageMainStart.PerformLayout();
            this.tabControlMain.ResumeLayout(false);
            this.groupBoxCustomerDateTime.ResumeLayout(false);
            this.groupBoxCustomerDateTime.PerformLayout();
            this.groupBoxCustomerCategory.ResumeLayout(false);
            this.groupBoxCustomerCategory.PerformLayout();
            this.groupBoxCustomerMobile.ResumeLayout(false);
            this.groupBoxCustomerMobile.PerformLayout();
            this.groupBoxCustomerListNote.ResumeLayout(false);
            this.groupBoxCustomerListNote.PerformLayout();
            this.tabPageCustomerSale.ResumeLayout(false);
            this.tabPageCustomerSale.PerformLayout();
            this.contextMenuStripCustomerList.ResumeLayout(false);
            this.contextMenuStripCustomerList.PerformLayout();
            this.tabPageCustomerListAdvanced.ResumeLayout(false);
            this.tabPageCustomerListAdvanced.PerformLayout();
            this.tabPageCustomerListSimple.ResumeLayout(false);
            this.tabPageCustomerListSimple.PerformLayout();
            this.tabControlCustomerList.ResumeLayout(false);
            this.contextMenuStripCustomerFile.ResumeLayout(false);
            this.contextMenuStripCustomerFile.PerformLayout();
            this.tabPageCustomerFiles.ResumeLayout(false);
            this.tabPageCustomerFiles.PerformLayout();
            this.contextMenuStripTicketFile.ResumeLayout(false);
            this.contextMenuStripTicketFile.PerformLayout();
            this.contextMenuStripCustomerComboBox.ResumeLayout(false);
            this.contextMenuStripCustomerComboBox.PerformLayout();
            this.groupBoxStockTemplate.ResumeLayout(false);
            this.groupBoxStockTemplate.PerformLayout();
            this.groupBoxStockTransaction.ResumeLayout(false);
            this.groupBoxStockTransaction.PerformLayout();
            this.splitContainer16.Panel1.ResumeLayout(false);
            this.splitContainer16.Panel1.PerformLayout();
            this.splitContainer16.Panel2.ResumeLayout(false);
            this.splitContainer16.Panel2.PerformLayout();
            this.splitContainer16.ResumeLayout(false);
            this.tabPageStock.ResumeLayout(false);
            this.tabPageStock.PerformLayout();
            this.tabPageCustomerOverview.ResumeLayout(false);
            this.tabPageCustomerOverview.PerformLayout();
            this.groupBoxOfferSearch.ResumeLayout(false);
            this.groupBoxOfferSearch.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.groupBoxOfferCustomer.ResumeLayout(false);
            this.groupBoxOfferCustomer.PerformLayout();
            this.groupBoxOfferInformation.ResumeLayout(false);
            this.groupBoxOfferInformation.PerformLayout();
            this.tabPageOffer.ResumeLayout(false);
            this.tabPageOffer.PerformLayout();
            this.groupBoxAgreementDocumentSearch.ResumeLayout(false);
            this.groupBoxAgreementDocumentSearch.PerformLayout();
            this.splitContainer15.Panel1.ResumeLayout(false);
            this.splitContainer15.Panel1.PerformLayout();
            this.splitContainer15.Panel2.ResumeLayout(false);
            this.splitContainer15.Panel2.PerformLayout();
            this.splitContainer15.ResumeLayout(false);
            this.splitContainer14.Panel1.ResumeLayout(false);
            this.splitContainer14.Panel1.PerformLayout();
            this.splitContainer14.Panel2.ResumeLayout(false);
            this.splitContainer14.Panel2.PerformLayout();
            this.splitContainer14.ResumeLayout(false);
            this.splitContainer13.Panel1.ResumeLayout(false);
            this.splitContainer13.Panel1.PerformLayout();
            this.splitContainer13.Panel2.ResumeLayout(false);
            this.splitContainer13.Panel2.PerformLayout();
            this.splitContainer13.ResumeLayout(false);
            this.groupBoxAgreement.ResumeLayout(false);
            this.groupBoxAgreement.PerformLayout();
            this.groupBoxAgreementCustomer.ResumeLayout(false);
            this.groupBoxAgreementCustomer.PerformLayout();
            this.tabPageAgreementDocument.ResumeLayout(false);
            this.tabPageAgreementDocument.PerformLayout();
            this.groupBoxDocument.ResumeLayout(false);
            this.groupBoxDocument.PerformLayout();
            this.groupBoxDocumentCustomer.ResumeLayout(false);
            this.groupBoxDocumentCustomer.PerformLayout();
            this.groupBoxDocumentSearch.ResumeLayout(false);
            this.groupBoxDocumentSearch.PerformLayout();
            this.splitContainer12.Panel1.ResumeLayout(false);
            this.splitContainer12.Panel1.PerformLayout();
            this.splitContainer12.Panel2.ResumeLayout(false);
            this.splitContainer12.Panel2.PerformLayout();
            this.splitContainer12.ResumeLayout(false);
            this.groupBoxCancelConfirmSearch.ResumeLayout(false);
            this.groupBoxCancelConfirmSearch.PerformLayout();
            this.splitContainer11.Panel1.ResumeLayout(false);
            this.splitContainer11.Panel1.PerformLayout();
            this.splitContainer11.Panel2.ResumeLayout(false);
            this.splitContainer11.Panel2.PerformLayout();
            this.splitContainer11.ResumeLayout(false);
            this.groupBoxCancelConfirmCustomer.ResumeLayout(false);
            this.groupBoxCancelConfirmCustomer.PerformLayout();
            this.groupBoxCancelConfirm.ResumeLayout(false);
            this.groupBoxCancelConfirm.PerformLayout();
            this.tabPageCustomerDocument.ResumeLayout(false);
            this.tabPageCustomerDocument.PerformLayout();
            this.tabPageCancelConfirm.ResumeLayout(false);
            this.tabPageCancelConfirm.PerformLayout();
            this.tabControlDocument.ResumeLayout(false);
            this.splitContainer10.Panel1.ResumeLayout(false);
            this.splitContainer10.Panel1.PerformLayout();
            this.splitContainer10.Panel2.ResumeLayout(false);
            this.splitContainer10.Panel2.PerformLayout();
            this.splitContainer10.ResumeLayout(false);
            this.tabPageCustomerOther.ResumeLayout(false);
            this.tabPageCustomerOther.PerformLayout();
            this.tabPageDocument.ResumeLayout(false);
            this.tabPageDocument.PerformLayout();
            this.splitContainer8.Panel1.ResumeLayout(false);
            this.splitContainer8.Panel1.PerformLayout();
            this.splitContainer8.Panel2.ResumeLayout(false);
            this.splitContainer8.Panel2.PerformLayout();
            this.splitContainer8.ResumeLayout(false);
            this.splitContainer9.Panel1.ResumeLayout(false);
            this.splitContainer9.Panel1.PerformLayout();
            this.splitContainer9.Panel2.ResumeLayout(false);
            this.splitContainer9.Panel2.PerformLayout();
            this.splitContainer9.ResumeLayout(false);
            this.splitContainer7.Panel1.ResumeLayout(false);
            this.splitContainer7.Panel1.PerformLayout();
            this.splitContainer7.Panel2.ResumeLayout(false);
            this.splitContainer7.Panel2.PerformLayout();
            this.splitContainer7.ResumeLayout(false);
            this.splitContainer6.Panel1.ResumeLayout(false);
            this.splitContainer6.Panel1.PerformLayout();
            this.splitContainer6.Panel2.ResumeLayout(false);
            this.splitContainer6.Panel2.PerformLayout();
            this.splitContainer6.ResumeLayout(false);
            this.splitContainer5.Panel1.ResumeLayout(false);
            this.splitContainer5.Panel1.PerformLayout();
            this.splitContainer5.Panel2.ResumeLayout(false);
            this.splitContainer5.Panel2.PerformLayout();
            this.splitContainer5.ResumeLayout(false);
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel1.PerformLayout();
            this.splitContainer4.Panel2.ResumeLayout(false);
            this.splitContainer4.Panel2.PerformLayout();
            this.splitContainer4.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel1.PerformLayout();
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.Panel2.PerformLayout();
            this.splitContainer3.ResumeLayout(false);
            this.groupBoxCustomerGroups.ResumeLayout(false);
            this.groupBoxCustomerGroups.PerformLayout();
            this.groupBoxCustomerGroupsOther.ResumeLayout(false);
            this.groupBoxCustomerGroupsOther.PerformLayout();
            this.tabPageCustomerGroup.ResumeLayout(false);
            this.tabPageCustomerGroup.PerformLayout();
            this.contextMenuStripListView.ResumeLayout(false);
            this.contextMenuStripListView.PerformLayout();
            this.groupBoxBillRemind2.ResumeLayout(false);
            this.groupBoxBillRemind2.PerformLayout();
            this.groupBoxImportSearch.ResumeLayout(false);
            this.groupBoxImportSearch.PerformLayout();
            this.tabPagePaymentImport.ResumeLayout(false);
            this.tabPagePaymentImport.PerformLayout();
            this.tabPagePaymentIn.ResumeLayout(false);
            this.tabPagePaymentIn.PerformLayout();
            this.tabControlPayment.ResumeLayout(false);
            this.groupBoxCreditBillSearch.ResumeLayout(false);
            this.groupBoxCreditBillSearch.PerformLayout();
            this.groupBoxCreditBill.ResumeLayout(false);
            this.groupBoxCreditBill.PerformLayout();
            this.groupBoxBillRemindSearch.ResumeLayout(false);
            this.groupBoxBillRemindSearch.PerformLayout();
            this.groupBoxBillRemind1.ResumeLayout(false);
            this.groupBoxBillRemind1.PerformLayout();
            this.tabPageBillRemind.ResumeLayout(false);
            this.tabPageBillRemind.PerformLayout();
            this.groupBoxOrderFeeCustomer.ResumeLayout(false);
            this.groupBoxOrderFeeCustomer.PerformLayout();
            this.groupBoxOrderFee.ResumeLayout(false);
            this.groupBoxOrderFee.PerformLayout();
            this.groupBoxOrderFeeOrder.ResumeLayout(false);
            this.groupBoxOrderFeeOrder.PerformLayout();
            this.groupBoxOrderFeeFollowUp.ResumeLayout(false);
            this.groupBoxOrderFeeFollowUp.PerformLayout();
            this.groupBoxOrderFeeSearch.ResumeLayout(false);
            this.groupBoxOrderFeeSearch.PerformLayout();
            this.tabPageOrderFee.ResumeLayout(false);
            this.tabPageOrderFee.PerformLayout();
            this.tabPageTemplateFee.ResumeLayout(false);
            this.tabPageTemplateFee.PerformLayout();
            this.groupBoxTicketSearch.ResumeLayout(false);
            this.groupBoxTicketSearch.PerformLayout();
            this.groupBoxTicketNote.ResumeLayout(false);
            this.groupBoxTicketNote.PerformLayout();
            this.groupBoxMainTicket.ResumeLayout(false);
            this.groupBoxMainTicket.PerformLayout();
            this.tabPageMainTicket.ResumeLayout(false);
            this.tabPageMainTicket.PerformLayout();
            this.groupBoxPaymentSerach.ResumeLayout(false);
            this.groupBoxPaymentSerach.PerformLayout();
            this.groupBoxTemplateServiceSearch.ResumeLayout(false);
            this.groupBoxTemplateServiceSearch.PerformLayout();
            this.groupBoxPaymentInfo.ResumeLayout(false);
            this.groupBoxPaymentInfo.PerformLayout();
            this.tabPagePayment.ResumeLayout(false);
            this.tabPagePayment.PerformLayout();
            this.groupBoxBillSearch.ResumeLayout(false);
            this.groupBoxBillSearch.PerformLayout();
            this.groupBoxBill.ResumeLayout(false);
            this.groupBoxBill.PerformLayout();
            this.groupBoxOrderServiceBillMonitor.ResumeLayout(false);
            this.groupBoxOrderServiceBillMonitor.PerformLayout();
            this.groupBoxOrderAgreementSearch.ResumeLayout(false);
            this.groupBoxOrderAgreementSearch.PerformLayout();
            this.groupBoxOrderAgreementBill.ResumeLayout(false);
            this.groupBoxOrderAgreementBill.PerformLayout();
            this.groupBoxCustomerBill.ResumeLayout(false);
            this.groupBoxCustomerBill.PerformLayout();
            this.tabPageTicket.ResumeLayout(false);
            this.tabPageTicket.PerformLayout();
            this.tabPageCustomerYourReference.ResumeLayout(false);
            this.tabPageCustomerYourReference.PerformLayout();
            this.tabControlCustomerExpanded.ResumeLayout(false);
            this.tabPageCreditBill.ResumeLayout(false);
            this.tabPageCreditBill.PerformLayout();
            this.tabPageBill.ResumeLayout(false);
            this.tabPageBill.PerformLayout();
            this.tabControlBill.ResumeLayout(false);
            this.tabPageMainBill.ResumeLayout(false);
            this.tabPageMainBill.PerformLayout();
            this.groupBoxOrderAgreementCustomer.ResumeLayout(false);
            this.groupBoxOrderAgreementCustomer.PerformLayout();
            this.groupBoxOrderAgreement.ResumeLayout(false);
            this.groupBoxOrderAgreement.PerformLayout();
            this.groupBoxOrderAgreementOrder.ResumeLayout(false);
            this.groupBoxOrderAgreementOrder.PerformLayout();
            this.groupBoxCustomerSearch.ResumeLayout(false);
            this.groupBoxCustomerSearch.PerformLayout();
            this.groupBoxCustomerList.ResumeLayout(false);
            this.groupBoxCustomerList.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
