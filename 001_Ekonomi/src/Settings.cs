/*
 * Lays out the fixed-size settings dialog's eight tabs and connects most input controls to change
 * handlers.
 */
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing;

namespace Ekonomi
{
    /// <summary>
    /// Formulär för ändra standardinställningar
    /// </summary>
    public partial class Settings : Form
    {
        /// <summary>
        /// Layout stays suspended until every control is configured, then resumes in one pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControlMain = new TabControl();
            this.tabPageCommon = new TabPage();
            this.buttonEncoding = new Button();
            this.labelEncoding = new Label();
            this.comboBoxEncoding = new ComboBox();
            this.labelCulture = new Label();
            this.comboBoxCulture = new ComboBox();
            this.checkBoxOptimizePerformance = new CheckBox();
            this.tabPageSearch = new TabPage();
            this.numericUpDownUpdateCurrentListMax = new NumericUpDown();
            this.labelUpdateCurrentListMax = new Label();
            this.checkBoxOrderAsc = new CheckBox();
            this.checkBoxOrderDesc = new CheckBox();
            this.checkBoxSearchAllSubstrings = new CheckBox();
            this.numericUpDownCustomerSearchHistory = new NumericUpDown();
            this.labelCustomerSearchHistory = new Label();
            this.numericUpDownMaxDropDown = new NumericUpDown();
            this.checkBoxFillComboBoxes = new CheckBox();
            this.labelComboBoxMaxDropDown = new Label();
            this.groupBoxAdvancedSearch = new GroupBox();
            this.labelUnmarkNewDays = new Label();
            this.comboBoxUnmarkNewDays = new ComboBox();
            this.checkBoxUnmarkNewDays = new CheckBox();
            this.checkBoxUnmarkNewAuto = new CheckBox();
            this.checkBoxAdvancedSearchOpenForm = new CheckBox();
            this.checkBoxAdvancedSearchAuto = new CheckBox();
            this.comboBoxSearchMaxResults = new ComboBox();
            this.labelSearchMaxResults = new Label();
            this.tabPageMessage = new TabPage();
            this.checkBoxMessageHelp = new CheckBox();
            this.checkBoxMessageDelete = new CheckBox();
            this.checkBoxMessageValidate = new CheckBox();
            this.tabPagePrint = new TabPage();
            this.labelPrintPixelPerCm = new Label();
            this.maskedTextBoxPrintPixelPerCm = new MaskedTextBox();
            this.groupBoxPaperFormat = new GroupBox();
            this.maskedTextBoxPaperFormatHeight = new MaskedTextBox();
            this.maskedTextBoxPaperFormatWidth = new MaskedTextBox();
            this.labelPaperFormatHeightCm = new Label();
            this.labelPaperFormatWidthCm = new Label();
            this.textBoxPaperFormatHeightCm = new TextBox();
            this.textBoxPaperFormatWidthCm = new TextBox();
            this.textBoxPaperFormatName = new TextBox();
            this.labelPaperFormatHeight = new Label();
            this.labelPaperFormatWidth = new Label();
            this.labelPaperFormatName = new Label();
            this.buttonPaperFormatDelete = new Button();
            this.buttonPaperFormatNew = new Button();
            this.listViewPaperFormat = new ListView();
            this.tabPageOrder = new TabPage();
            this.checkBoxCustomerSuggestCountry = new CheckBox();
            this.checkBoxCustomerSuggestCity = new CheckBox();
            this.checkBoxCustomerAddCitiesCapital = new CheckBox();
            this.checkBoxCustomerAddCities = new CheckBox();
            this.comboBoxInsertDocumentCancel = new ComboBox();
            this.labelInsertDocumentCancel = new Label();
            this.comboBoxInsertDocumentAgreement = new ComboBox();
            this.labelInsertDocumentAgreement = new Label();
            this.tabPageSaveFile = new TabPage();
            this.groupBoxPdf = new GroupBox();
            this.buttonPdfAdvanced = new Button();
            this.textBoxPdfKeywords = new TextBox();
            this.labelPdfKeywords = new Label();
            this.textBoxPdfSubject = new TextBox();
            this.labelPdfSubject = new Label();
            this.textBoxPdfAuthor = new TextBox();
            this.labelPdfAuthor = new Label();
            this.textBoxPdfTitle = new TextBox();
            this.labelPdfTitle = new Label();
            this.groupBoxSaveFileFormat = new GroupBox();
            this.checkBoxSaveFileTransparent = new CheckBox();
            this.comboBoxSaveFileResolution = new ComboBox();
            this.comboBoxSaveFileBit = new ComboBox();
            this.comboBoxSaveFileFormat = new ComboBox();
            this.labelSaveFileFormat = new Label();
            this.labelSaveFileResolution = new Label();
            this.labelSaveFileBit = new Label();
            this.checkBoxSaveFileAuto = new CheckBox();
            this.groupBoxSaveFilePath = new GroupBox();
            this.checkBoxSaveFileOfferDocument = new CheckBox();
            this.checkBoxSaveFileOfferPrint = new CheckBox();
            this.textBoxSaveFileNameOffer = new TextBox();
            this.buttonSaveFileOffer = new Button();
            this.labelSaveFileOffer = new Label();
            this.textBoxSaveFileOffer = new TextBox();
            this.checkBoxSaveFileDocumentCancelDocument = new CheckBox();
            this.checkBoxSaveFileDocumentCancelPrint = new CheckBox();
            this.checkBoxSaveFileDocumentAgreementDocument = new CheckBox();
            this.checkBoxSaveFileDocumentAgreementPrint = new CheckBox();
            this.checkBoxSaveFileDocumentCustomerDocument = new CheckBox();
            this.checkBoxSaveFileDocumentCustomerPrint = new CheckBox();
            this.checkBoxSaveFileCreditBillDocument = new CheckBox();
            this.checkBoxSaveFileCreditBillPrint = new CheckBox();
            this.checkBoxSaveFileBillRemindDocument = new CheckBox();
            this.checkBoxSaveFileBillRemindPrint = new CheckBox();
            this.labelSaveFilePathSubDocument = new Label();
            this.checkBoxSaveFileBillDocument = new CheckBox();
            this.labelSaveFilePathSubPrint = new Label();
            this.labelSaveFilePathSub = new Label();
            this.checkBoxSaveFileBillPrint = new CheckBox();
            this.textBoxSaveFileNameDocumentCancel = new TextBox();
            this.textBoxSaveFileNameDocumentAgreement = new TextBox();
            this.textBoxSaveFileNameDocumentCustomer = new TextBox();
            this.buttonSaveFileDocumentCancel = new Button();
            this.buttonSaveFileDocumentAgreement = new Button();
            this.buttonSaveFileDocumentCustomer = new Button();
            this.labelSaveFileDocumentCancel = new Label();
            this.labelSaveFileNameDocumentAgreement = new Label();
            this.labelSaveFileNameDocumentCustomer = new Label();
            this.textBoxSaveFileDocumentCancel = new TextBox();
            this.textBoxSaveFileDocumentAgreement = new TextBox();
            this.textBoxSaveFileDocumentCustomer = new TextBox();
            this.labelSaveFilePath = new Label();
            this.textBoxSaveFileNameCreditBill = new TextBox();
            this.textBoxSaveFileNameBillRemind = new TextBox();
            this.textBoxSaveFileNameBill = new TextBox();
            this.labelSaveFileName = new Label();
            this.buttonSaveFileCreditBill = new Button();
            this.buttonSaveFileBillRemind = new Button();
            this.buttonSaveFileBill = new Button();
            this.labelSaveFileCreditBill = new Label();
            this.labelSaveFileBillRemind = new Label();
            this.labelSaveFileBill = new Label();
            this.textBoxSaveFileCreditBill = new TextBox();
            this.textBoxSaveFileBillRemind = new TextBox();
            this.textBoxSaveFileBill = new TextBox();
            this.tabPageTextDocument = new TabPage();
            this.checkBoxTextDocumentDate = new CheckBox();
            this.buttonTextDocumentPath = new Button();
            this.textBoxTextDocumentName = new TextBox();
            this.textBoxTextDocumentPath = new TextBox();
            this.labelTextDocumentPath = new Label();
            this.labelTextDocumentName = new Label();
            this.tabPageEmail = new TabPage();
            this.checkBoxEmailSsl = new CheckBox();
            this.checkBoxEmailPassword = new CheckBox();
            this.textBoxEmailPassword = new TextBox();
            this.labelEmailPassword = new Label();
            this.textBoxEmailUsername = new TextBox();
            this.labelEmailUsename = new Label();
            this.checkBoxEmailPreventSleep = new CheckBox();
            this.numericUpDownEmailMax = new NumericUpDown();
            this.labelEmailMax = new Label();
            this.numericUpDownEmailWait = new NumericUpDown();
            this.labelEmailWait = new Label();
            this.textBoxEmailPort = new TextBox();
            this.labelEmailPort = new Label();
            this.textBoxEmailFileName = new TextBox();
            this.labelEmailFileName = new Label();
            this.checkBoxEmailSpecifiedPickupDirectory = new CheckBox();
            this.numericUpDownEmailTimeOut = new NumericUpDown();
            this.buttonEmailPickupDirectoryLocation = new Button();
            this.labelEmailTimeOut = new Label();
            this.textBoxEmailPickupDirectoryLocation = new TextBox();
            this.textBoxEmailSmptServer = new TextBox();
            this.labelEmailSmptServer = new Label();
            this.textBoxTemp = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.openFileDialog = new OpenFileDialog();
            this.saveFileDialog = new SaveFileDialog();
            this.folderBrowserDialog = new FolderBrowserDialog();
            this.button1 = new Button();
            this.tabControlMain.SuspendLayout();
            this.tabPageCommon.SuspendLayout();
            this.tabPageSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUpdateCurrentListMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCustomerSearchHistory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxDropDown)).BeginInit();
            this.groupBoxAdvancedSearch.SuspendLayout();
            this.tabPageMessage.SuspendLayout();
            this.tabPagePrint.SuspendLayout();
            this.groupBoxPaperFormat.SuspendLayout();
            this.tabPageOrder.SuspendLayout();
            this.tabPageSaveFile.SuspendLayout();
            this.groupBoxPdf.SuspendLayout();
            this.groupBoxSaveFileFormat.SuspendLayout();
            this.groupBoxSaveFilePath.SuspendLayout();
            this.tabPageTextDocument.SuspendLayout();
            this.tabPageEmail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEmailMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEmailWait)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEmailTimeOut)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlMain
            // 
            this.tabControlMain.Controls.Add(this.tabPageCommon);
            this.tabControlMain.Controls.Add(this.tabPageSearch);
            this.tabControlMain.Controls.Add(this.tabPageMessage);
            this.tabControlMain.Controls.Add(this.tabPagePrint);
            this.tabControlMain.Controls.Add(this.tabPageOrder);
            this.tabControlMain.Controls.Add(this.tabPageSaveFile);
            this.tabControlMain.Controls.Add(this.tabPageTextDocument);
            this.tabControlMain.Controls.Add(this.tabPageEmail);            
            this.tabControlMain.Location = new System.Drawing.Point(12, 12);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(728, 459);
            this.tabControlMain.TabIndex = 0;
            // 
            // tabPageCommon
            // 
            this.tabPageCommon.Controls.Add(this.buttonEncoding);
            this.tabPageCommon.Controls.Add(this.labelEncoding);
            this.tabPageCommon.Controls.Add(this.comboBoxEncoding);
            this.tabPageCommon.Controls.Add(this.labelCulture);
            this.tabPageCommon.Controls.Add(this.comboBoxCulture);
            this.tabPageCommon.Controls.Add(this.checkBoxOptimizePerformance);
            this.tabPageCommon.Location = new System.Drawing.Point(4, 22);
            this.tabPageCommon.Name = "tabPageCommon";
            this.tabPageCommon.Size = new System.Drawing.Size(720, 433);
            this.tabPageCommon.TabIndex = 13;
            this.tabPageCommon.Text = "Allmänt";
            this.tabPageCommon.UseVisualStyleBackColor = true;
            // 
            // checkBoxOptimizePerformance
            // 
            this.checkBoxOptimizePerformance.AutoSize = true;
            this.checkBoxOptimizePerformance.Location = new System.Drawing.Point(273, 179);
            this.checkBoxOptimizePerformance.Name = "checkBoxOptimizePerformance";
            this.checkBoxOptimizePerformance.Size = new System.Drawing.Size(152, 17);
            this.checkBoxOptimizePerformance.TabIndex = 0;
            this.checkBoxOptimizePerformance.Text = "Optimera resursförbrukning";
            this.checkBoxOptimizePerformance.UseVisualStyleBackColor = true;
            this.checkBoxOptimizePerformance.CheckedChanged += new System.EventHandler(this.checkBoxOptimizePerformance_CheckedChanged);
            // 
            // buttonEncoding
            // 
            this.buttonEncoding.Location = new System.Drawing.Point(454, 253);
            this.buttonEncoding.Name = "buttonEncoding";
            this.buttonEncoding.Size = new System.Drawing.Size(137, 23);
            this.buttonEncoding.TabIndex = 5;
            this.buttonEncoding.Text = "Använd Standard";
            this.buttonEncoding.UseVisualStyleBackColor = true;
            this.buttonEncoding.Click += new System.EventHandler(this.buttonEncoding_Click);
            // 
            // labelEncoding
            // 
            this.labelEncoding.AutoSize = true;
            this.labelEncoding.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelEncoding.Location = new System.Drawing.Point(132, 257);
            this.labelEncoding.Name = "labelEncoding";
            this.labelEncoding.Size = new System.Drawing.Size(46, 13);
            this.labelEncoding.TabIndex = 3;
            this.labelEncoding.Text = "Filformat";
            // 
            // comboBoxEncoding
            // 
            this.comboBoxEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEncoding.FormattingEnabled = true;
            this.comboBoxEncoding.Location = new System.Drawing.Point(206, 254);
            this.comboBoxEncoding.Name = "comboBoxEncoding";
            this.comboBoxEncoding.Size = new System.Drawing.Size(242, 21);
            this.comboBoxEncoding.TabIndex = 4;
            this.comboBoxEncoding.SelectionChangeCommitted += new System.EventHandler(this.comboBoxEncoding_SelectionChangeCommitted);
            // 
            // labelCulture
            // 
            this.labelCulture.AutoSize = true;
            this.labelCulture.Location = new System.Drawing.Point(132, 230);
            this.labelCulture.Name = "labelCulture";
            this.labelCulture.Size = new System.Drawing.Size(39, 13);
            this.labelCulture.TabIndex = 1;
            this.labelCulture.Text = "Format";
            // 
            // comboBoxCulture
            // 
            this.comboBoxCulture.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCulture.FormattingEnabled = true;
            this.comboBoxCulture.Location = new System.Drawing.Point(206, 227);
            this.comboBoxCulture.Name = "comboBoxCulture";
            this.comboBoxCulture.Size = new System.Drawing.Size(242, 21);
            this.comboBoxCulture.TabIndex = 2;
            this.comboBoxCulture.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCulture_SelectionChangeCommitted);
            // 
            // tabPageSearch
            // 
            this.tabPageSearch.Controls.Add(this.numericUpDownUpdateCurrentListMax);
            this.tabPageSearch.Controls.Add(this.labelUpdateCurrentListMax);
            this.tabPageSearch.Controls.Add(this.checkBoxOrderAsc);
            this.tabPageSearch.Controls.Add(this.checkBoxOrderDesc);
            this.tabPageSearch.Controls.Add(this.checkBoxSearchAllSubstrings);
            this.tabPageSearch.Controls.Add(this.numericUpDownCustomerSearchHistory);
            this.tabPageSearch.Controls.Add(this.labelCustomerSearchHistory);
            this.tabPageSearch.Controls.Add(this.numericUpDownMaxDropDown);
            this.tabPageSearch.Controls.Add(this.checkBoxFillComboBoxes);
            this.tabPageSearch.Controls.Add(this.labelComboBoxMaxDropDown);
            this.tabPageSearch.Controls.Add(this.groupBoxAdvancedSearch);
            this.tabPageSearch.Controls.Add(this.comboBoxSearchMaxResults);
            this.tabPageSearch.Controls.Add(this.labelSearchMaxResults);
            this.tabPageSearch.Location = new System.Drawing.Point(4, 22);
            this.tabPageSearch.Name = "tabPageSearch";
            this.tabPageSearch.Size = new System.Drawing.Size(720, 433);
            this.tabPageSearch.TabIndex = 10;
            this.tabPageSearch.Text = "Sök";
            this.tabPageSearch.UseVisualStyleBackColor = true;
            // 
            // numericUpDownUpdateCurrentListMax
            // 
            this.numericUpDownUpdateCurrentListMax.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownUpdateCurrentListMax.Location = new System.Drawing.Point(346, 179);
            this.numericUpDownUpdateCurrentListMax.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            this.numericUpDownUpdateCurrentListMax.Name = "numericUpDownUpdateCurrentListMax";
            this.numericUpDownUpdateCurrentListMax.Size = new System.Drawing.Size(65, 20);
            this.numericUpDownUpdateCurrentListMax.TabIndex = 6;
            this.numericUpDownUpdateCurrentListMax.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownUpdateCurrentListMax.ValueChanged += new System.EventHandler(this.numericUpDownUpdateCurrentListMax_ValueChanged);
            // 
            // labelUpdateCurrentListMax
            // 
            this.labelUpdateCurrentListMax.AutoSize = true;
            this.labelUpdateCurrentListMax.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelUpdateCurrentListMax.Location = new System.Drawing.Point(71, 181);
            this.labelUpdateCurrentListMax.Name = "labelUpdateCurrentListMax";
            this.labelUpdateCurrentListMax.Size = new System.Drawing.Size(220, 13);
            this.labelUpdateCurrentListMax.TabIndex = 5;
            this.labelUpdateCurrentListMax.Text = "Uppdatera listor som har maximalt antal rader:";
            // 
            // checkBoxOrderAsc
            // 
            this.checkBoxOrderAsc.AutoSize = true;
            this.checkBoxOrderAsc.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxOrderAsc.Location = new System.Drawing.Point(393, 90);
            this.checkBoxOrderAsc.Name = "checkBoxOrderAsc";
            this.checkBoxOrderAsc.Size = new System.Drawing.Size(157, 17);
            this.checkBoxOrderAsc.TabIndex = 9;
            this.checkBoxOrderAsc.Text = "Sortera sökresultat stigande";
            this.checkBoxOrderAsc.UseVisualStyleBackColor = true;
            this.checkBoxOrderAsc.CheckedChanged += new System.EventHandler(this.checkBoxOrderAsc_CheckedChanged);
            // 
            // checkBoxOrderDesc
            // 
            this.checkBoxOrderDesc.AutoSize = true;
            this.checkBoxOrderDesc.Location = new System.Drawing.Point(393, 113);
            this.checkBoxOrderDesc.Name = "checkBoxOrderDesc";
            this.checkBoxOrderDesc.Size = new System.Drawing.Size(154, 17);
            this.checkBoxOrderDesc.TabIndex = 10;
            this.checkBoxOrderDesc.Text = "Sortera sökresultat fallande";
            this.checkBoxOrderDesc.UseVisualStyleBackColor = true;
            this.checkBoxOrderDesc.CheckedChanged += new System.EventHandler(this.checkBoxOrderDesc_CheckedChanged);
            // 
            // checkBoxSearchAllSubstrings
            // 
            this.checkBoxSearchAllSubstrings.AutoSize = true;
            this.checkBoxSearchAllSubstrings.Location = new System.Drawing.Point(393, 136);
            this.checkBoxSearchAllSubstrings.Name = "checkBoxSearchAllSubstrings";
            this.checkBoxSearchAllSubstrings.Size = new System.Drawing.Size(136, 17);
            this.checkBoxSearchAllSubstrings.TabIndex = 11;
            this.checkBoxSearchAllSubstrings.Text = "Sök alla ord i söksträng";
            this.checkBoxSearchAllSubstrings.UseVisualStyleBackColor = true;
            this.checkBoxSearchAllSubstrings.CheckedChanged += new System.EventHandler(this.checkBoxSearchAllSubstrings_CheckedChanged);
            // 
            // numericUpDownCustomerSearchHistory
            // 
            this.numericUpDownCustomerSearchHistory.Location = new System.Drawing.Point(206, 132);
            this.numericUpDownCustomerSearchHistory.Name = "numericUpDownCustomerSearchHistory";
            this.numericUpDownCustomerSearchHistory.Size = new System.Drawing.Size(54, 20);
            this.numericUpDownCustomerSearchHistory.TabIndex = 4;
            this.numericUpDownCustomerSearchHistory.ValueChanged += new System.EventHandler(this.numericUpDownCustomerSearchHistory_ValueChanged);
            // 
            // labelCustomerSearchHistory
            // 
            this.labelCustomerSearchHistory.AutoSize = true;
            this.labelCustomerSearchHistory.Location = new System.Drawing.Point(44, 134);
            this.labelCustomerSearchHistory.Name = "labelCustomerSearchHistory";
            this.labelCustomerSearchHistory.Size = new System.Drawing.Size(130, 13);
            this.labelCustomerSearchHistory.TabIndex = 3;
            this.labelCustomerSearchHistory.Text = "Spara historia för kundsök";
            // 
            // numericUpDownMaxDropDown
            // 
            this.numericUpDownMaxDropDown.Location = new System.Drawing.Point(273, 62);
            this.numericUpDownMaxDropDown.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.numericUpDownMaxDropDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownMaxDropDown.Name = "numericUpDownMaxDropDown";
            this.numericUpDownMaxDropDown.Size = new System.Drawing.Size(54, 20);
            this.numericUpDownMaxDropDown.TabIndex = 1;
            this.numericUpDownMaxDropDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownMaxDropDown.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // checkBoxFillComboBoxes
            // 
            this.checkBoxFillComboBoxes.AutoSize = true;
            this.checkBoxFillComboBoxes.Location = new System.Drawing.Point(47, 88);
            this.checkBoxFillComboBoxes.Name = "checkBoxFillComboBoxes";
            this.checkBoxFillComboBoxes.Size = new System.Drawing.Size(238, 17);
            this.checkBoxFillComboBoxes.TabIndex = 2;
            this.checkBoxFillComboBoxes.Text = "Uppdatera rullgardinsmenyer med alla kunder";
            this.checkBoxFillComboBoxes.UseVisualStyleBackColor = true;
            this.checkBoxFillComboBoxes.CheckedChanged += new System.EventHandler(this.checkBoxFillComboBoxes_CheckedChanged);
            // 
            // labelComboBoxMaxDropDown
            // 
            this.labelComboBoxMaxDropDown.AutoSize = true;
            this.labelComboBoxMaxDropDown.Location = new System.Drawing.Point(44, 65);
            this.labelComboBoxMaxDropDown.Name = "labelComboBoxMaxDropDown";
            this.labelComboBoxMaxDropDown.Size = new System.Drawing.Size(190, 13);
            this.labelComboBoxMaxDropDown.TabIndex = 0;
            this.labelComboBoxMaxDropDown.Text = "Maximalt antal rader i rullgardinsmenyer";
            // 
            // groupBoxAdvancedSearch
            // 
            this.groupBoxAdvancedSearch.Controls.Add(this.labelUnmarkNewDays);
            this.groupBoxAdvancedSearch.Controls.Add(this.comboBoxUnmarkNewDays);
            this.groupBoxAdvancedSearch.Controls.Add(this.checkBoxUnmarkNewDays);
            this.groupBoxAdvancedSearch.Controls.Add(this.checkBoxUnmarkNewAuto);
            this.groupBoxAdvancedSearch.Controls.Add(this.checkBoxAdvancedSearchOpenForm);
            this.groupBoxAdvancedSearch.Controls.Add(this.checkBoxAdvancedSearchAuto);
            this.groupBoxAdvancedSearch.Location = new System.Drawing.Point(182, 228);
            this.groupBoxAdvancedSearch.Name = "groupBoxAdvancedSearch";
            this.groupBoxAdvancedSearch.Size = new System.Drawing.Size(335, 133);
            this.groupBoxAdvancedSearch.TabIndex = 12;
            this.groupBoxAdvancedSearch.TabStop = false;
            this.groupBoxAdvancedSearch.Text = "Avancerade sökinställningar";
            // 
            // labelUnmarkNewDays
            // 
            this.labelUnmarkNewDays.AutoSize = true;
            this.labelUnmarkNewDays.Location = new System.Drawing.Point(287, 99);
            this.labelUnmarkNewDays.Name = "labelUnmarkNewDays";
            this.labelUnmarkNewDays.Size = new System.Drawing.Size(34, 13);
            this.labelUnmarkNewDays.TabIndex = 5;
            this.labelUnmarkNewDays.Text = "dagar";
            // 
            // comboBoxUnmarkNewDays
            // 
            this.comboBoxUnmarkNewDays.FormattingEnabled = true;
            this.comboBoxUnmarkNewDays.Location = new System.Drawing.Point(223, 96);
            this.comboBoxUnmarkNewDays.Name = "comboBoxUnmarkNewDays";
            this.comboBoxUnmarkNewDays.Size = new System.Drawing.Size(58, 21);
            this.comboBoxUnmarkNewDays.TabIndex = 4;
            this.comboBoxUnmarkNewDays.Leave += new System.EventHandler(this.comboBoxUnmarkNewDays_Leave);
            // 
            // checkBoxUnmarkNewDays
            // 
            this.checkBoxUnmarkNewDays.AutoSize = true;
            this.checkBoxUnmarkNewDays.Location = new System.Drawing.Point(6, 98);
            this.checkBoxUnmarkNewDays.Name = "checkBoxUnmarkNewDays";
            this.checkBoxUnmarkNewDays.Size = new System.Drawing.Size(177, 17);
            this.checkBoxUnmarkNewDays.TabIndex = 3;
            this.checkBoxUnmarkNewDays.Text = "Avmarkera resultat som ny efter ";
            this.checkBoxUnmarkNewDays.UseVisualStyleBackColor = true;
            this.checkBoxUnmarkNewDays.CheckedChanged += new System.EventHandler(this.checkBoxUnmarkNewDays_CheckedChanged);
            // 
            // checkBoxUnmarkNewAuto
            // 
            this.checkBoxUnmarkNewAuto.AutoSize = true;
            this.checkBoxUnmarkNewAuto.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxUnmarkNewAuto.Location = new System.Drawing.Point(6, 75);
            this.checkBoxUnmarkNewAuto.Name = "checkBoxUnmarkNewAuto";
            this.checkBoxUnmarkNewAuto.Size = new System.Drawing.Size(265, 17);
            this.checkBoxUnmarkNewAuto.TabIndex = 2;
            this.checkBoxUnmarkNewAuto.Text = "Avmarkera resultat som ny efter att resultatet visats";
            this.checkBoxUnmarkNewAuto.UseVisualStyleBackColor = true;
            this.checkBoxUnmarkNewAuto.CheckedChanged += new System.EventHandler(this.checkBoxUnmarkNewAuto_CheckedChanged);
            // 
            // checkBoxAdvancedSearchOpenForm
            // 
            this.checkBoxAdvancedSearchOpenForm.AutoSize = true;
            this.checkBoxAdvancedSearchOpenForm.Location = new System.Drawing.Point(6, 52);
            this.checkBoxAdvancedSearchOpenForm.Name = "checkBoxAdvancedSearchOpenForm";
            this.checkBoxAdvancedSearchOpenForm.Size = new System.Drawing.Size(157, 17);
            this.checkBoxAdvancedSearchOpenForm.TabIndex = 1;
            this.checkBoxAdvancedSearchOpenForm.Text = "Visa sökresultat automatiskt";
            this.checkBoxAdvancedSearchOpenForm.UseVisualStyleBackColor = true;
            this.checkBoxAdvancedSearchOpenForm.CheckedChanged += new System.EventHandler(this.checkBoxAdvancedSearchOpenForm_CheckedChanged);
            // 
            // checkBoxAdvancedSearchAuto
            // 
            this.checkBoxAdvancedSearchAuto.AutoSize = true;
            this.checkBoxAdvancedSearchAuto.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxAdvancedSearchAuto.Location = new System.Drawing.Point(6, 29);
            this.checkBoxAdvancedSearchAuto.Name = "checkBoxAdvancedSearchAuto";
            this.checkBoxAdvancedSearchAuto.Size = new System.Drawing.Size(181, 17);
            this.checkBoxAdvancedSearchAuto.TabIndex = 0;
            this.checkBoxAdvancedSearchAuto.Text = "Sök automatiskt enligt sökprofiler";
            this.checkBoxAdvancedSearchAuto.UseVisualStyleBackColor = true;
            this.checkBoxAdvancedSearchAuto.CheckedChanged += new System.EventHandler(this.checkBoxAdvancedSearchAuto_CheckedChanged);
            // 
            // comboBoxSearchMaxResults
            // 
            this.comboBoxSearchMaxResults.FormattingEnabled = true;
            this.comboBoxSearchMaxResults.Location = new System.Drawing.Point(599, 62);
            this.comboBoxSearchMaxResults.Name = "comboBoxSearchMaxResults";
            this.comboBoxSearchMaxResults.Size = new System.Drawing.Size(70, 21);
            this.comboBoxSearchMaxResults.TabIndex = 8;
            this.comboBoxSearchMaxResults.Enter += new System.EventHandler(this.comboBoxSearchMaxResults_Enter);
            this.comboBoxSearchMaxResults.Leave += new System.EventHandler(this.comboBoxSearchMaxResults_Leave);
            // 
            // labelSearchMaxResults
            // 
            this.labelSearchMaxResults.AutoSize = true;
            this.labelSearchMaxResults.Location = new System.Drawing.Point(390, 65);
            this.labelSearchMaxResults.Name = "labelSearchMaxResults";
            this.labelSearchMaxResults.Size = new System.Drawing.Size(173, 13);
            this.labelSearchMaxResults.TabIndex = 7;
            this.labelSearchMaxResults.Text = "Maximalt antal resultat från databas";
            // 
            // tabPageMessage
            // 
            this.tabPageMessage.Controls.Add(this.checkBoxMessageHelp);
            this.tabPageMessage.Controls.Add(this.checkBoxMessageDelete);
            this.tabPageMessage.Controls.Add(this.checkBoxMessageValidate);
            this.tabPageMessage.Location = new System.Drawing.Point(4, 22);
            this.tabPageMessage.Name = "tabPageMessage";
            this.tabPageMessage.Size = new System.Drawing.Size(720, 433);
            this.tabPageMessage.TabIndex = 9;
            this.tabPageMessage.Text = "Meddelanden";
            this.tabPageMessage.UseVisualStyleBackColor = true;
            // 
            // checkBoxMessageHelp
            // 
            this.checkBoxMessageHelp.AutoSize = true;
            this.checkBoxMessageHelp.Location = new System.Drawing.Point(261, 170);
            this.checkBoxMessageHelp.Name = "checkBoxMessageHelp";
            this.checkBoxMessageHelp.Size = new System.Drawing.Size(152, 17);
            this.checkBoxMessageHelp.TabIndex = 0;
            this.checkBoxMessageHelp.Text = "Visa allmäna meddelanden";
            this.checkBoxMessageHelp.UseVisualStyleBackColor = true;
            this.checkBoxMessageHelp.CheckedChanged += new System.EventHandler(this.checkBoxMessageHelp_CheckedChanged);
            // 
            // checkBoxMessageDelete
            // 
            this.checkBoxMessageDelete.AutoSize = true;
            this.checkBoxMessageDelete.Location = new System.Drawing.Point(261, 252);
            this.checkBoxMessageDelete.Name = "checkBoxMessageDelete";
            this.checkBoxMessageDelete.Size = new System.Drawing.Size(107, 17);
            this.checkBoxMessageDelete.TabIndex = 2;
            this.checkBoxMessageDelete.Text = "Fråga före ta bort";
            this.checkBoxMessageDelete.UseVisualStyleBackColor = true;
            this.checkBoxMessageDelete.CheckedChanged += new System.EventHandler(this.checkBoxMessageDelete_CheckedChanged);
            // 
            // checkBoxMessageValidate
            // 
            this.checkBoxMessageValidate.AutoSize = true;
            this.checkBoxMessageValidate.Location = new System.Drawing.Point(261, 212);
            this.checkBoxMessageValidate.Name = "checkBoxMessageValidate";
            this.checkBoxMessageValidate.Size = new System.Drawing.Size(190, 17);
            this.checkBoxMessageValidate.TabIndex = 1;
            this.checkBoxMessageValidate.Text = "Visa meddelande vid fel värde i fält";
            this.checkBoxMessageValidate.UseVisualStyleBackColor = true;
            this.checkBoxMessageValidate.CheckedChanged += new System.EventHandler(this.checkBoxMessageValidate_CheckedChanged);
            // 
            // tabPagePrint
            // 
            this.tabPagePrint.Controls.Add(this.labelPrintPixelPerCm);
            this.tabPagePrint.Controls.Add(this.maskedTextBoxPrintPixelPerCm);
            this.tabPagePrint.Controls.Add(this.groupBoxPaperFormat);
            this.tabPagePrint.Location = new System.Drawing.Point(4, 22);
            this.tabPagePrint.Name = "tabPagePrint";
            this.tabPagePrint.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePrint.Size = new System.Drawing.Size(720, 433);
            this.tabPagePrint.TabIndex = 1;
            this.tabPagePrint.Text = "Utskrift";
            this.tabPagePrint.UseVisualStyleBackColor = true;
            // 
            // labelPrintPixelPerCm
            // 
            this.labelPrintPixelPerCm.AutoSize = true;
            this.labelPrintPixelPerCm.Location = new System.Drawing.Point(300, 68);
            this.labelPrintPixelPerCm.Name = "labelPrintPixelPerCm";
            this.labelPrintPixelPerCm.Size = new System.Drawing.Size(54, 13);
            this.labelPrintPixelPerCm.TabIndex = 0;
            this.labelPrintPixelPerCm.Text = "Pixel / cm";
            // 
            // maskedTextBoxPrintPixelPerCm
            // 
            this.maskedTextBoxPrintPixelPerCm.Location = new System.Drawing.Point(370, 65);
            this.maskedTextBoxPrintPixelPerCm.Mask = "00";
            this.maskedTextBoxPrintPixelPerCm.Name = "maskedTextBoxPrintPixelPerCm";
            this.maskedTextBoxPrintPixelPerCm.Size = new System.Drawing.Size(26, 20);
            this.maskedTextBoxPrintPixelPerCm.TabIndex = 1;
            this.maskedTextBoxPrintPixelPerCm.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.maskedTextBoxPrintPixelPerCm.Leave += new System.EventHandler(this.maskedTextBoxPrintPixelPerCm_Leave);
            // 
            // groupBoxPaperFormat
            // 
            this.groupBoxPaperFormat.Controls.Add(this.maskedTextBoxPaperFormatHeight);
            this.groupBoxPaperFormat.Controls.Add(this.maskedTextBoxPaperFormatWidth);
            this.groupBoxPaperFormat.Controls.Add(this.labelPaperFormatHeightCm);
            this.groupBoxPaperFormat.Controls.Add(this.labelPaperFormatWidthCm);
            this.groupBoxPaperFormat.Controls.Add(this.textBoxPaperFormatHeightCm);
            this.groupBoxPaperFormat.Controls.Add(this.textBoxPaperFormatWidthCm);
            this.groupBoxPaperFormat.Controls.Add(this.textBoxPaperFormatName);
            this.groupBoxPaperFormat.Controls.Add(this.labelPaperFormatHeight);
            this.groupBoxPaperFormat.Controls.Add(this.labelPaperFormatWidth);
            this.groupBoxPaperFormat.Controls.Add(this.labelPaperFormatName);
            this.groupBoxPaperFormat.Controls.Add(this.buttonPaperFormatDelete);
            this.groupBoxPaperFormat.Controls.Add(this.buttonPaperFormatNew);
            this.groupBoxPaperFormat.Controls.Add(this.listViewPaperFormat);
            this.groupBoxPaperFormat.Location = new System.Drawing.Point(177, 101);
            this.groupBoxPaperFormat.Name = "groupBoxPaperFormat";
            this.groupBoxPaperFormat.Size = new System.Drawing.Size(347, 272);
            this.groupBoxPaperFormat.TabIndex = 2;
            this.groupBoxPaperFormat.TabStop = false;
            this.groupBoxPaperFormat.Text = "Pappersformat";
            // 
            // maskedTextBoxPaperFormatHeight
            // 
            this.maskedTextBoxPaperFormatHeight.Location = new System.Drawing.Point(250, 151);
            this.maskedTextBoxPaperFormatHeight.Mask = "0000";
            this.maskedTextBoxPaperFormatHeight.Name = "maskedTextBoxPaperFormatHeight";
            this.maskedTextBoxPaperFormatHeight.Size = new System.Drawing.Size(44, 20);
            this.maskedTextBoxPaperFormatHeight.TabIndex = 8;
            this.maskedTextBoxPaperFormatHeight.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.maskedTextBoxPaperFormatHeight.Leave += new System.EventHandler(this.maskedTextBoxPaperFormatHeight_Leave);
            // 
            // maskedTextBoxPaperFormatWidth
            // 
            this.maskedTextBoxPaperFormatWidth.Location = new System.Drawing.Point(250, 125);
            this.maskedTextBoxPaperFormatWidth.Mask = "0000";
            this.maskedTextBoxPaperFormatWidth.Name = "maskedTextBoxPaperFormatWidth";
            this.maskedTextBoxPaperFormatWidth.Size = new System.Drawing.Size(44, 20);
            this.maskedTextBoxPaperFormatWidth.TabIndex = 6;
            this.maskedTextBoxPaperFormatWidth.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.maskedTextBoxPaperFormatWidth.Leave += new System.EventHandler(this.maskedTextBoxPaperFormatWidth_Leave);
            // 
            // labelPaperFormatHeightCm
            // 
            this.labelPaperFormatHeightCm.AutoSize = true;
            this.labelPaperFormatHeightCm.Location = new System.Drawing.Point(157, 206);
            this.labelPaperFormatHeightCm.Name = "labelPaperFormatHeightCm";
            this.labelPaperFormatHeightCm.Size = new System.Drawing.Size(59, 13);
            this.labelPaperFormatHeightCm.TabIndex = 11;
            this.labelPaperFormatHeightCm.Text = "Höjd (pixel)";
            // 
            // labelPaperFormatWidthCm
            // 
            this.labelPaperFormatWidthCm.AutoSize = true;
            this.labelPaperFormatWidthCm.Location = new System.Drawing.Point(157, 180);
            this.labelPaperFormatWidthCm.Name = "labelPaperFormatWidthCm";
            this.labelPaperFormatWidthCm.Size = new System.Drawing.Size(65, 13);
            this.labelPaperFormatWidthCm.TabIndex = 9;
            this.labelPaperFormatWidthCm.Text = "Bredd (pixel)";
            // 
            // textBoxPaperFormatHeightCm
            // 
            this.textBoxPaperFormatHeightCm.Location = new System.Drawing.Point(250, 203);
            this.textBoxPaperFormatHeightCm.Name = "textBoxPaperFormatHeightCm";
            this.textBoxPaperFormatHeightCm.Size = new System.Drawing.Size(44, 20);
            this.textBoxPaperFormatHeightCm.TabIndex = 12;
            this.textBoxPaperFormatHeightCm.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxPaperFormatHeightCm.Leave += new System.EventHandler(this.textBoxPaperFormatHeightCm_Leave);
            // 
            // textBoxPaperFormatWidthCm
            // 
            this.textBoxPaperFormatWidthCm.Location = new System.Drawing.Point(250, 177);
            this.textBoxPaperFormatWidthCm.Name = "textBoxPaperFormatWidthCm";
            this.textBoxPaperFormatWidthCm.Size = new System.Drawing.Size(44, 20);
            this.textBoxPaperFormatWidthCm.TabIndex = 10;
            this.textBoxPaperFormatWidthCm.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxPaperFormatWidthCm.Leave += new System.EventHandler(this.textBoxPaperFormatWidthCm_Leave);
            // 
            // textBoxPaperFormatName
            // 
            this.textBoxPaperFormatName.Location = new System.Drawing.Point(250, 99);
            this.textBoxPaperFormatName.MaxLength = 30;
            this.textBoxPaperFormatName.Name = "textBoxPaperFormatName";
            this.textBoxPaperFormatName.Size = new System.Drawing.Size(87, 20);
            this.textBoxPaperFormatName.TabIndex = 4;
            this.textBoxPaperFormatName.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxPaperFormatName.Leave += new System.EventHandler(this.textBoxPaperFormatName_Leave);
            // 
            // labelPaperFormatHeight
            // 
            this.labelPaperFormatHeight.AutoSize = true;
            this.labelPaperFormatHeight.Location = new System.Drawing.Point(157, 154);
            this.labelPaperFormatHeight.Name = "labelPaperFormatHeight";
            this.labelPaperFormatHeight.Size = new System.Drawing.Size(59, 13);
            this.labelPaperFormatHeight.TabIndex = 7;
            this.labelPaperFormatHeight.Text = "Höjd (pixel)";
            // 
            // labelPaperFormatWidth
            // 
            this.labelPaperFormatWidth.AutoSize = true;
            this.labelPaperFormatWidth.Location = new System.Drawing.Point(157, 128);
            this.labelPaperFormatWidth.Name = "labelPaperFormatWidth";
            this.labelPaperFormatWidth.Size = new System.Drawing.Size(65, 13);
            this.labelPaperFormatWidth.TabIndex = 5;
            this.labelPaperFormatWidth.Text = "Bredd (pixel)";
            // 
            // labelPaperFormatName
            // 
            this.labelPaperFormatName.AutoSize = true;
            this.labelPaperFormatName.Location = new System.Drawing.Point(157, 102);
            this.labelPaperFormatName.Name = "labelPaperFormatName";
            this.labelPaperFormatName.Size = new System.Drawing.Size(39, 13);
            this.labelPaperFormatName.TabIndex = 3;
            this.labelPaperFormatName.Text = "Format";
            // 
            // buttonPaperFormatDelete
            // 
            this.buttonPaperFormatDelete.Location = new System.Drawing.Point(157, 45);
            this.buttonPaperFormatDelete.Name = "buttonPaperFormatDelete";
            this.buttonPaperFormatDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonPaperFormatDelete.TabIndex = 2;
            this.buttonPaperFormatDelete.Text = "Ta Bort";
            this.buttonPaperFormatDelete.UseVisualStyleBackColor = true;
            this.buttonPaperFormatDelete.Click += new System.EventHandler(this.buttonPaperFormatDelete_Click);
            // 
            // buttonPaperFormatNew
            // 
            this.buttonPaperFormatNew.Location = new System.Drawing.Point(157, 16);
            this.buttonPaperFormatNew.Name = "buttonPaperFormatNew";
            this.buttonPaperFormatNew.Size = new System.Drawing.Size(75, 23);
            this.buttonPaperFormatNew.TabIndex = 1;
            this.buttonPaperFormatNew.Text = "Ny";
            this.buttonPaperFormatNew.UseVisualStyleBackColor = true;
            this.buttonPaperFormatNew.Click += new System.EventHandler(this.buttonPaperFormatNew_Click);
            // 
            // listViewPaperFormat
            // 
            this.listViewPaperFormat.Location = new System.Drawing.Point(12, 16);
            this.listViewPaperFormat.MultiSelect = false;
            this.listViewPaperFormat.Name = "listViewPaperFormat";
            this.listViewPaperFormat.Size = new System.Drawing.Size(139, 245);
            this.listViewPaperFormat.TabIndex = 0;
            this.listViewPaperFormat.UseCompatibleStateImageBehavior = false;
            this.listViewPaperFormat.View = System.Windows.Forms.View.List;
            this.listViewPaperFormat.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewPaperFormat_MouseClick);
            // 
            // tabPageOrder
            // 
            this.tabPageOrder.Controls.Add(this.checkBoxCustomerSuggestCountry);
            this.tabPageOrder.Controls.Add(this.checkBoxCustomerSuggestCity);
            this.tabPageOrder.Controls.Add(this.checkBoxCustomerAddCitiesCapital);
            this.tabPageOrder.Controls.Add(this.checkBoxCustomerAddCities);
            this.tabPageOrder.Controls.Add(this.comboBoxInsertDocumentCancel);
            this.tabPageOrder.Controls.Add(this.labelInsertDocumentCancel);
            this.tabPageOrder.Controls.Add(this.comboBoxInsertDocumentAgreement);
            this.tabPageOrder.Controls.Add(this.labelInsertDocumentAgreement);
            this.tabPageOrder.Location = new System.Drawing.Point(4, 22);
            this.tabPageOrder.Name = "tabPageOrder";
            this.tabPageOrder.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageOrder.Size = new System.Drawing.Size(720, 433);
            this.tabPageOrder.TabIndex = 5;
            this.tabPageOrder.Text = "Kund & Order";
            this.tabPageOrder.UseVisualStyleBackColor = true;
            // 
            // checkBoxCustomerSuggestCountry
            // 
            this.checkBoxCustomerSuggestCountry.AutoSize = true;
            this.checkBoxCustomerSuggestCountry.Location = new System.Drawing.Point(248, 171);
            this.checkBoxCustomerSuggestCountry.Name = "checkBoxCustomerSuggestCountry";
            this.checkBoxCustomerSuggestCountry.Size = new System.Drawing.Size(130, 17);
            this.checkBoxCustomerSuggestCountry.TabIndex = 7;
            this.checkBoxCustomerSuggestCountry.Text = "Föreslå land utifrån ort";
            this.checkBoxCustomerSuggestCountry.UseVisualStyleBackColor = true;
            this.checkBoxCustomerSuggestCountry.CheckedChanged += new System.EventHandler(this.checkBoxCustomerSuggestCountry_CheckedChanged);
            // 
            // checkBoxCustomerSuggestCity
            // 
            this.checkBoxCustomerSuggestCity.AutoSize = true;
            this.checkBoxCustomerSuggestCity.Location = new System.Drawing.Point(248, 148);
            this.checkBoxCustomerSuggestCity.Name = "checkBoxCustomerSuggestCity";
            this.checkBoxCustomerSuggestCity.Size = new System.Drawing.Size(167, 17);
            this.checkBoxCustomerSuggestCity.TabIndex = 6;
            this.checkBoxCustomerSuggestCity.Text = "Föreslå ort utifrån postnummer";
            this.checkBoxCustomerSuggestCity.UseVisualStyleBackColor = true;
            this.checkBoxCustomerSuggestCity.CheckedChanged += new System.EventHandler(this.checkBoxCustomerSuggestCity_CheckedChanged);
            // 
            // checkBoxCustomerAddCitiesCapital
            // 
            this.checkBoxCustomerAddCitiesCapital.AutoSize = true;
            this.checkBoxCustomerAddCitiesCapital.Location = new System.Drawing.Point(281, 109);
            this.checkBoxCustomerAddCitiesCapital.Name = "checkBoxCustomerAddCitiesCapital";
            this.checkBoxCustomerAddCitiesCapital.Size = new System.Drawing.Size(137, 17);
            this.checkBoxCustomerAddCitiesCapital.TabIndex = 5;
            this.checkBoxCustomerAddCitiesCapital.Text = "Skriv orter med versaler";
            this.checkBoxCustomerAddCitiesCapital.UseVisualStyleBackColor = true;
            this.checkBoxCustomerAddCitiesCapital.CheckedChanged += new System.EventHandler(this.checkBoxCustomerAddCitiesCapital_CheckedChanged);
            // 
            // checkBoxCustomerAddCities
            // 
            this.checkBoxCustomerAddCities.AutoSize = true;
            this.checkBoxCustomerAddCities.Location = new System.Drawing.Point(248, 88);
            this.checkBoxCustomerAddCities.Name = "checkBoxCustomerAddCities";
            this.checkBoxCustomerAddCities.Size = new System.Drawing.Size(174, 17);
            this.checkBoxCustomerAddCities.TabIndex = 4;
            this.checkBoxCustomerAddCities.Text = "Föreslå ort för kunders adresser";
            this.checkBoxCustomerAddCities.UseVisualStyleBackColor = true;
            this.checkBoxCustomerAddCities.CheckedChanged += new System.EventHandler(this.checkBoxCustomerAddCities_CheckedChanged);
            // 
            // comboBoxInsertDocumentCancel
            // 
            this.comboBoxInsertDocumentCancel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInsertDocumentCancel.FormattingEnabled = true;
            this.comboBoxInsertDocumentCancel.Location = new System.Drawing.Point(392, 276);
            this.comboBoxInsertDocumentCancel.Name = "comboBoxInsertDocumentCancel";
            this.comboBoxInsertDocumentCancel.Size = new System.Drawing.Size(88, 21);
            this.comboBoxInsertDocumentCancel.TabIndex = 3;
            this.comboBoxInsertDocumentCancel.SelectedIndexChanged += new System.EventHandler(this.comboBoxInsertDocumentCancel_SelectedIndexChanged);
            // 
            // labelInsertDocumentCancel
            // 
            this.labelInsertDocumentCancel.AutoSize = true;
            this.labelInsertDocumentCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelInsertDocumentCancel.Location = new System.Drawing.Point(206, 279);
            this.labelInsertDocumentCancel.Name = "labelInsertDocumentCancel";
            this.labelInsertDocumentCancel.Size = new System.Drawing.Size(153, 13);
            this.labelInsertDocumentCancel.TabIndex = 2;
            this.labelInsertDocumentCancel.Text = "Skapa uppsägningsbekräftelse";
            // 
            // comboBoxInsertDocumentAgreement
            // 
            this.comboBoxInsertDocumentAgreement.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInsertDocumentAgreement.FormattingEnabled = true;
            this.comboBoxInsertDocumentAgreement.Location = new System.Drawing.Point(392, 249);
            this.comboBoxInsertDocumentAgreement.Name = "comboBoxInsertDocumentAgreement";
            this.comboBoxInsertDocumentAgreement.Size = new System.Drawing.Size(88, 21);
            this.comboBoxInsertDocumentAgreement.TabIndex = 1;
            this.comboBoxInsertDocumentAgreement.SelectedIndexChanged += new System.EventHandler(this.comboBoxInsertDocumentAgreement_SelectedIndexChanged);
            // 
            // labelInsertDocumentAgreement
            // 
            this.labelInsertDocumentAgreement.AutoSize = true;
            this.labelInsertDocumentAgreement.Location = new System.Drawing.Point(206, 252);
            this.labelInsertDocumentAgreement.Name = "labelInsertDocumentAgreement";
            this.labelInsertDocumentAgreement.Size = new System.Drawing.Size(116, 13);
            this.labelInsertDocumentAgreement.TabIndex = 0;
            this.labelInsertDocumentAgreement.Text = "Skapa avtalsdokument";
            // 
            // tabPageSaveFile
            // 
            this.tabPageSaveFile.Controls.Add(this.groupBoxPdf);
            this.tabPageSaveFile.Controls.Add(this.groupBoxSaveFileFormat);
            this.tabPageSaveFile.Controls.Add(this.checkBoxSaveFileAuto);
            this.tabPageSaveFile.Controls.Add(this.groupBoxSaveFilePath);
            this.tabPageSaveFile.Location = new System.Drawing.Point(4, 22);
            this.tabPageSaveFile.Name = "tabPageSaveFile";
            this.tabPageSaveFile.Size = new System.Drawing.Size(720, 433);
            this.tabPageSaveFile.TabIndex = 12;
            this.tabPageSaveFile.Text = "Filutskrift";
            this.tabPageSaveFile.UseVisualStyleBackColor = true;
            // 
            // groupBoxPdf
            // 
            this.groupBoxPdf.Controls.Add(this.buttonPdfAdvanced);
            this.groupBoxPdf.Controls.Add(this.textBoxPdfKeywords);
            this.groupBoxPdf.Controls.Add(this.labelPdfKeywords);
            this.groupBoxPdf.Controls.Add(this.textBoxPdfSubject);
            this.groupBoxPdf.Controls.Add(this.labelPdfSubject);
            this.groupBoxPdf.Controls.Add(this.textBoxPdfAuthor);
            this.groupBoxPdf.Controls.Add(this.labelPdfAuthor);
            this.groupBoxPdf.Controls.Add(this.textBoxPdfTitle);
            this.groupBoxPdf.Controls.Add(this.labelPdfTitle);
            this.groupBoxPdf.Location = new System.Drawing.Point(399, 6);
            this.groupBoxPdf.Name = "groupBoxPdf";
            this.groupBoxPdf.Size = new System.Drawing.Size(260, 157);
            this.groupBoxPdf.TabIndex = 2;
            this.groupBoxPdf.TabStop = false;
            this.groupBoxPdf.Text = "Pdf dokument";
            // 
            // buttonPdfAdvanced
            // 
            this.buttonPdfAdvanced.Location = new System.Drawing.Point(178, 123);
            this.buttonPdfAdvanced.Name = "buttonPdfAdvanced";
            this.buttonPdfAdvanced.Size = new System.Drawing.Size(75, 23);
            this.buttonPdfAdvanced.TabIndex = 8;
            this.buttonPdfAdvanced.Text = "Avancerat";
            this.buttonPdfAdvanced.UseVisualStyleBackColor = true;
            this.buttonPdfAdvanced.Click += new System.EventHandler(this.buttonPdfAdvanced_Click);
            // 
            // textBoxPdfKeywords
            // 
            this.textBoxPdfKeywords.Location = new System.Drawing.Point(95, 97);
            this.textBoxPdfKeywords.MaxLength = 300;
            this.textBoxPdfKeywords.Name = "textBoxPdfKeywords";
            this.textBoxPdfKeywords.Size = new System.Drawing.Size(159, 20);
            this.textBoxPdfKeywords.TabIndex = 7;
            this.textBoxPdfKeywords.Leave += new System.EventHandler(this.textBoxPdfKeywords_Leave);
            // 
            // labelPdfKeywords
            // 
            this.labelPdfKeywords.AutoSize = true;
            this.labelPdfKeywords.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelPdfKeywords.Location = new System.Drawing.Point(6, 100);
            this.labelPdfKeywords.Name = "labelPdfKeywords";
            this.labelPdfKeywords.Size = new System.Drawing.Size(55, 13);
            this.labelPdfKeywords.TabIndex = 6;
            this.labelPdfKeywords.Text = "Nyckelord";
            // 
            // textBoxPdfSubject
            // 
            this.textBoxPdfSubject.Location = new System.Drawing.Point(95, 71);
            this.textBoxPdfSubject.MaxLength = 300;
            this.textBoxPdfSubject.Name = "textBoxPdfSubject";
            this.textBoxPdfSubject.Size = new System.Drawing.Size(159, 20);
            this.textBoxPdfSubject.TabIndex = 5;
            this.textBoxPdfSubject.Leave += new System.EventHandler(this.textBoxPdfSubject_Leave);
            // 
            // labelPdfSubject
            // 
            this.labelPdfSubject.AutoSize = true;
            this.labelPdfSubject.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelPdfSubject.Location = new System.Drawing.Point(6, 74);
            this.labelPdfSubject.Name = "labelPdfSubject";
            this.labelPdfSubject.Size = new System.Drawing.Size(34, 13);
            this.labelPdfSubject.TabIndex = 4;
            this.labelPdfSubject.Text = "Ämne";
            // 
            // textBoxPdfAuthor
            // 
            this.textBoxPdfAuthor.Location = new System.Drawing.Point(95, 45);
            this.textBoxPdfAuthor.MaxLength = 300;
            this.textBoxPdfAuthor.Name = "textBoxPdfAuthor";
            this.textBoxPdfAuthor.Size = new System.Drawing.Size(159, 20);
            this.textBoxPdfAuthor.TabIndex = 3;
            this.textBoxPdfAuthor.Leave += new System.EventHandler(this.textBoxPdfAuthor_Leave);
            // 
            // labelPdfAuthor
            // 
            this.labelPdfAuthor.AutoSize = true;
            this.labelPdfAuthor.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelPdfAuthor.Location = new System.Drawing.Point(6, 48);
            this.labelPdfAuthor.Name = "labelPdfAuthor";
            this.labelPdfAuthor.Size = new System.Drawing.Size(52, 13);
            this.labelPdfAuthor.TabIndex = 2;
            this.labelPdfAuthor.Text = "Författare";
            // 
            // textBoxPdfTitle
            // 
            this.textBoxPdfTitle.Location = new System.Drawing.Point(95, 19);
            this.textBoxPdfTitle.MaxLength = 300;
            this.textBoxPdfTitle.Name = "textBoxPdfTitle";
            this.textBoxPdfTitle.Size = new System.Drawing.Size(159, 20);
            this.textBoxPdfTitle.TabIndex = 1;
            this.textBoxPdfTitle.Leave += new System.EventHandler(this.textBoxPdfTitle_Leave);
            // 
            // labelPdfTitle
            // 
            this.labelPdfTitle.AutoSize = true;
            this.labelPdfTitle.Location = new System.Drawing.Point(6, 22);
            this.labelPdfTitle.Name = "labelPdfTitle";
            this.labelPdfTitle.Size = new System.Drawing.Size(27, 13);
            this.labelPdfTitle.TabIndex = 0;
            this.labelPdfTitle.Text = "Titel";
            // 
            // groupBoxSaveFileFormat
            // 
            this.groupBoxSaveFileFormat.Controls.Add(this.checkBoxSaveFileTransparent);
            this.groupBoxSaveFileFormat.Controls.Add(this.comboBoxSaveFileResolution);
            this.groupBoxSaveFileFormat.Controls.Add(this.comboBoxSaveFileBit);
            this.groupBoxSaveFileFormat.Controls.Add(this.comboBoxSaveFileFormat);
            this.groupBoxSaveFileFormat.Controls.Add(this.labelSaveFileFormat);
            this.groupBoxSaveFileFormat.Controls.Add(this.labelSaveFileResolution);
            this.groupBoxSaveFileFormat.Controls.Add(this.labelSaveFileBit);
            this.groupBoxSaveFileFormat.Location = new System.Drawing.Point(56, 54);
            this.groupBoxSaveFileFormat.Name = "groupBoxSaveFileFormat";
            this.groupBoxSaveFileFormat.Size = new System.Drawing.Size(337, 108);
            this.groupBoxSaveFileFormat.TabIndex = 1;
            this.groupBoxSaveFileFormat.TabStop = false;
            this.groupBoxSaveFileFormat.Text = "Filformat";
            // 
            // checkBoxSaveFileTransparent
            // 
            this.checkBoxSaveFileTransparent.AutoSize = true;
            this.checkBoxSaveFileTransparent.Location = new System.Drawing.Point(162, 25);
            this.checkBoxSaveFileTransparent.Name = "checkBoxSaveFileTransparent";
            this.checkBoxSaveFileTransparent.Size = new System.Drawing.Size(131, 17);
            this.checkBoxSaveFileTransparent.TabIndex = 2;
            this.checkBoxSaveFileTransparent.Text = "Transparent bakgrund";
            this.checkBoxSaveFileTransparent.UseVisualStyleBackColor = true;
            this.checkBoxSaveFileTransparent.CheckedChanged += new System.EventHandler(this.checkBoxSaveFileTransparent_CheckedChanged);
            // 
            // comboBoxSaveFileResolution
            // 
            this.comboBoxSaveFileResolution.FormattingEnabled = true;
            this.comboBoxSaveFileResolution.Location = new System.Drawing.Point(89, 23);
            this.comboBoxSaveFileResolution.Name = "comboBoxSaveFileResolution";
            this.comboBoxSaveFileResolution.Size = new System.Drawing.Size(55, 21);
            this.comboBoxSaveFileResolution.TabIndex = 1;
            this.comboBoxSaveFileResolution.Leave += new System.EventHandler(this.comboBoxSaveFileResolution_Leave);
            // 
            // comboBoxSaveFileBit
            // 
            this.comboBoxSaveFileBit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSaveFileBit.FormattingEnabled = true;
            this.comboBoxSaveFileBit.Location = new System.Drawing.Point(89, 50);
            this.comboBoxSaveFileBit.Name = "comboBoxSaveFileBit";
            this.comboBoxSaveFileBit.Size = new System.Drawing.Size(55, 21);
            this.comboBoxSaveFileBit.TabIndex = 4;
            this.comboBoxSaveFileBit.SelectionChangeCommitted += new System.EventHandler(this.comboBoxSaveFileBit_SelectionChangeCommitted);
            // 
            // comboBoxSaveFileFormat
            // 
            this.comboBoxSaveFileFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSaveFileFormat.FormattingEnabled = true;
            this.comboBoxSaveFileFormat.Location = new System.Drawing.Point(89, 77);
            this.comboBoxSaveFileFormat.Name = "comboBoxSaveFileFormat";
            this.comboBoxSaveFileFormat.Size = new System.Drawing.Size(55, 21);
            this.comboBoxSaveFileFormat.TabIndex = 6;
            this.comboBoxSaveFileFormat.SelectionChangeCommitted += new System.EventHandler(this.comboBoxSaveFileFormat_SelectionChangeCommitted);
            // 
            // labelSaveFileFormat
            // 
            this.labelSaveFileFormat.AutoSize = true;
            this.labelSaveFileFormat.Location = new System.Drawing.Point(6, 80);
            this.labelSaveFileFormat.Name = "labelSaveFileFormat";
            this.labelSaveFileFormat.Size = new System.Drawing.Size(39, 13);
            this.labelSaveFileFormat.TabIndex = 5;
            this.labelSaveFileFormat.Text = "Format";
            // 
            // labelSaveFileResolution
            // 
            this.labelSaveFileResolution.AutoSize = true;
            this.labelSaveFileResolution.Location = new System.Drawing.Point(6, 26);
            this.labelSaveFileResolution.Name = "labelSaveFileResolution";
            this.labelSaveFileResolution.Size = new System.Drawing.Size(60, 13);
            this.labelSaveFileResolution.TabIndex = 0;
            this.labelSaveFileResolution.Text = "Upplösning";
            // 
            // labelSaveFileBit
            // 
            this.labelSaveFileBit.AutoSize = true;
            this.labelSaveFileBit.Location = new System.Drawing.Point(6, 53);
            this.labelSaveFileBit.Name = "labelSaveFileBit";
            this.labelSaveFileBit.Size = new System.Drawing.Size(19, 13);
            this.labelSaveFileBit.TabIndex = 3;
            this.labelSaveFileBit.Text = "Bit";
            // 
            // checkBoxSaveFileAuto
            // 
            this.checkBoxSaveFileAuto.AutoSize = true;
            this.checkBoxSaveFileAuto.Location = new System.Drawing.Point(80, 21);
            this.checkBoxSaveFileAuto.Name = "checkBoxSaveFileAuto";
            this.checkBoxSaveFileAuto.Size = new System.Drawing.Size(206, 17);
            this.checkBoxSaveFileAuto.TabIndex = 0;
            this.checkBoxSaveFileAuto.Text = "Skriv automatiskt alla utskrifter till en fil";
            this.checkBoxSaveFileAuto.UseVisualStyleBackColor = true;
            this.checkBoxSaveFileAuto.CheckedChanged += new System.EventHandler(this.checkBoxSaveFileAuto_CheckedChanged);
            // 
            // groupBoxSaveFilePath
            // 
            this.groupBoxSaveFilePath.Controls.Add(this.checkBoxSaveFileOfferDocument);
            this.groupBoxSaveFilePath.Controls.Add(this.checkBoxSaveFileOfferPrint);
            this.groupBoxSaveFilePath.Controls.Add(this.textBoxSaveFileNameOffer);
            this.groupBoxSaveFilePath.Controls.Add(this.buttonSaveFileOffer);
            this.groupBoxSaveFilePath.Controls.Add(this.labelSaveFileOffer);
            this.groupBoxSaveFilePath.Controls.Add(this.textBoxSaveFileOffer);
            this.groupBoxSaveFilePath.Controls.Add(this.checkBoxSaveFileDocumentCancelDocument);
            this.groupBoxSaveFilePath.Controls.Add(this.checkBoxSaveFileDocumentCancelPrint);
            this.groupBoxSaveFilePath.Controls.Add(this.checkBoxSaveFileDocumentAgreementDocument);
            this.groupBoxSaveFilePath.Controls.Add(this.checkBoxSaveFileDocumentAgreementPrint);
            this.groupBoxSaveFilePath.Controls.Add(this.checkBoxSaveFileDocumentCustomerDocument);
            this.groupBoxSaveFilePath.Controls.Add(this.checkBoxSaveFileDocumentCustomerPrint);
            this.groupBoxSaveFilePath.Controls.Add(this.checkBoxSaveFileCreditBillDocument);
            this.groupBoxSaveFilePath.Controls.Add(this.checkBoxSaveFileCreditBillPrint);
            this.groupBoxSaveFilePath.Controls.Add(this.checkBoxSaveFileBillRemindDocument);
            this.groupBoxSaveFilePath.Controls.Add(this.checkBoxSaveFileBillRemindPrint);
            this.groupBoxSaveFilePath.Controls.Add(this.labelSaveFilePathSubDocument);
            this.groupBoxSaveFilePath.Controls.Add(this.checkBoxSaveFileBillDocument);
            this.groupBoxSaveFilePath.Controls.Add(this.labelSaveFilePathSubPrint);
            this.groupBoxSaveFilePath.Controls.Add(this.labelSaveFilePathSub);
            this.groupBoxSaveFilePath.Controls.Add(this.checkBoxSaveFileBillPrint);
            this.groupBoxSaveFilePath.Controls.Add(this.textBoxSaveFileNameDocumentCancel);
            this.groupBoxSaveFilePath.Controls.Add(this.textBoxSaveFileNameDocumentAgreement);
            this.groupBoxSaveFilePath.Controls.Add(this.textBoxSaveFileNameDocumentCustomer);
            this.groupBoxSaveFilePath.Controls.Add(this.buttonSaveFileDocumentCancel);
            this.groupBoxSaveFilePath.Controls.Add(this.buttonSaveFileDocumentAgreement);
            this.groupBoxSaveFilePath.Controls.Add(this.buttonSaveFileDocumentCustomer);
            this.groupBoxSaveFilePath.Controls.Add(this.labelSaveFileDocumentCancel);
            this.groupBoxSaveFilePath.Controls.Add(this.labelSaveFileNameDocumentAgreement);
            this.groupBoxSaveFilePath.Controls.Add(this.labelSaveFileNameDocumentCustomer);
            this.groupBoxSaveFilePath.Controls.Add(this.textBoxSaveFileDocumentCancel);
            this.groupBoxSaveFilePath.Controls.Add(this.textBoxSaveFileDocumentAgreement);
            this.groupBoxSaveFilePath.Controls.Add(this.textBoxSaveFileDocumentCustomer);
            this.groupBoxSaveFilePath.Controls.Add(this.labelSaveFilePath);
            this.groupBoxSaveFilePath.Controls.Add(this.textBoxSaveFileNameCreditBill);
            this.groupBoxSaveFilePath.Controls.Add(this.textBoxSaveFileNameBillRemind);
            this.groupBoxSaveFilePath.Controls.Add(this.textBoxSaveFileNameBill);
            this.groupBoxSaveFilePath.Controls.Add(this.labelSaveFileName);
            this.groupBoxSaveFilePath.Controls.Add(this.buttonSaveFileCreditBill);
            this.groupBoxSaveFilePath.Controls.Add(this.buttonSaveFileBillRemind);
            this.groupBoxSaveFilePath.Controls.Add(this.buttonSaveFileBill);
            this.groupBoxSaveFilePath.Controls.Add(this.labelSaveFileCreditBill);
            this.groupBoxSaveFilePath.Controls.Add(this.labelSaveFileBillRemind);
            this.groupBoxSaveFilePath.Controls.Add(this.labelSaveFileBill);
            this.groupBoxSaveFilePath.Controls.Add(this.textBoxSaveFileCreditBill);
            this.groupBoxSaveFilePath.Controls.Add(this.textBoxSaveFileBillRemind);
            this.groupBoxSaveFilePath.Controls.Add(this.textBoxSaveFileBill);
            this.groupBoxSaveFilePath.Location = new System.Drawing.Point(3, 169);
            this.groupBoxSaveFilePath.Name = "groupBoxSaveFilePath";
            this.groupBoxSaveFilePath.Size = new System.Drawing.Size(714, 240);
            this.groupBoxSaveFilePath.TabIndex = 3;
            this.groupBoxSaveFilePath.TabStop = false;
            this.groupBoxSaveFilePath.Text = "Filer och kataloger";
            // 
            // checkBoxSaveFileOfferDocument
            // 
            this.checkBoxSaveFileOfferDocument.AutoSize = true;
            this.checkBoxSaveFileOfferDocument.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxSaveFileOfferDocument.Location = new System.Drawing.Point(580, 54);
            this.checkBoxSaveFileOfferDocument.Name = "checkBoxSaveFileOfferDocument";
            this.checkBoxSaveFileOfferDocument.Size = new System.Drawing.Size(15, 14);
            this.checkBoxSaveFileOfferDocument.TabIndex = 9;
            this.checkBoxSaveFileOfferDocument.UseVisualStyleBackColor = true;
            this.checkBoxSaveFileOfferDocument.CheckedChanged += new System.EventHandler(this.checkBoxSaveFileOfferDocument_CheckedChanged);
            // 
            // checkBoxSaveFileOfferPrint
            // 
            this.checkBoxSaveFileOfferPrint.AutoSize = true;
            this.checkBoxSaveFileOfferPrint.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxSaveFileOfferPrint.Location = new System.Drawing.Point(520, 54);
            this.checkBoxSaveFileOfferPrint.Name = "checkBoxSaveFileOfferPrint";
            this.checkBoxSaveFileOfferPrint.Size = new System.Drawing.Size(15, 14);
            this.checkBoxSaveFileOfferPrint.TabIndex = 8;
            this.checkBoxSaveFileOfferPrint.UseVisualStyleBackColor = true;
            this.checkBoxSaveFileOfferPrint.CheckedChanged += new System.EventHandler(this.checkBoxSaveFileOfferPrint_CheckedChanged);
            // 
            // textBoxSaveFileNameOffer
            // 
            this.textBoxSaveFileNameOffer.Location = new System.Drawing.Point(166, 51);
            this.textBoxSaveFileNameOffer.MaxLength = 100;
            this.textBoxSaveFileNameOffer.Name = "textBoxSaveFileNameOffer";
            this.textBoxSaveFileNameOffer.Size = new System.Drawing.Size(117, 20);
            this.textBoxSaveFileNameOffer.TabIndex = 6;
            this.textBoxSaveFileNameOffer.Leave += new System.EventHandler(this.textBoxSaveFileNameOffer_Leave);
            // 
            // buttonSaveFileOffer
            // 
            this.buttonSaveFileOffer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonSaveFileOffer.Location = new System.Drawing.Point(631, 49);
            this.buttonSaveFileOffer.Name = "buttonSaveFileOffer";
            this.buttonSaveFileOffer.Size = new System.Drawing.Size(75, 23);
            this.buttonSaveFileOffer.TabIndex = 10;
            this.buttonSaveFileOffer.Text = "Bläddra";
            this.buttonSaveFileOffer.UseVisualStyleBackColor = true;
            this.buttonSaveFileOffer.Click += new System.EventHandler(this.buttonSaveFileOffer_Click);
            // 
            // labelSaveFileOffer
            // 
            this.labelSaveFileOffer.AutoSize = true;
            this.labelSaveFileOffer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSaveFileOffer.Location = new System.Drawing.Point(6, 54);
            this.labelSaveFileOffer.Name = "labelSaveFileOffer";
            this.labelSaveFileOffer.Size = new System.Drawing.Size(33, 13);
            this.labelSaveFileOffer.TabIndex = 5;
            this.labelSaveFileOffer.Text = "Offert";
            // 
            // textBoxSaveFileOffer
            // 
            this.textBoxSaveFileOffer.Location = new System.Drawing.Point(289, 51);
            this.textBoxSaveFileOffer.MaxLength = 300;
            this.textBoxSaveFileOffer.Name = "textBoxSaveFileOffer";
            this.textBoxSaveFileOffer.Size = new System.Drawing.Size(223, 20);
            this.textBoxSaveFileOffer.TabIndex = 7;
            this.textBoxSaveFileOffer.Leave += new System.EventHandler(this.textBoxSaveFileOffer_Leave);
            // 
            // checkBoxSaveFileDocumentCancelDocument
            // 
            this.checkBoxSaveFileDocumentCancelDocument.AutoSize = true;
            this.checkBoxSaveFileDocumentCancelDocument.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxSaveFileDocumentCancelDocument.Location = new System.Drawing.Point(580, 210);
            this.checkBoxSaveFileDocumentCancelDocument.Name = "checkBoxSaveFileDocumentCancelDocument";
            this.checkBoxSaveFileDocumentCancelDocument.Size = new System.Drawing.Size(15, 14);
            this.checkBoxSaveFileDocumentCancelDocument.TabIndex = 45;
            this.checkBoxSaveFileDocumentCancelDocument.UseVisualStyleBackColor = true;
            this.checkBoxSaveFileDocumentCancelDocument.CheckedChanged += new System.EventHandler(this.checkBoxSaveFileDocumentCancelDocument_CheckedChanged);
            // 
            // checkBoxSaveFileDocumentCancelPrint
            // 
            this.checkBoxSaveFileDocumentCancelPrint.AutoSize = true;
            this.checkBoxSaveFileDocumentCancelPrint.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxSaveFileDocumentCancelPrint.Location = new System.Drawing.Point(520, 210);
            this.checkBoxSaveFileDocumentCancelPrint.Name = "checkBoxSaveFileDocumentCancelPrint";
            this.checkBoxSaveFileDocumentCancelPrint.Size = new System.Drawing.Size(15, 14);
            this.checkBoxSaveFileDocumentCancelPrint.TabIndex = 44;
            this.checkBoxSaveFileDocumentCancelPrint.UseVisualStyleBackColor = true;
            this.checkBoxSaveFileDocumentCancelPrint.CheckedChanged += new System.EventHandler(this.checkBoxSaveFileDocumentCancelPrint_CheckedChanged);
            // 
            // checkBoxSaveFileDocumentAgreementDocument
            // 
            this.checkBoxSaveFileDocumentAgreementDocument.AutoSize = true;
            this.checkBoxSaveFileDocumentAgreementDocument.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxSaveFileDocumentAgreementDocument.Location = new System.Drawing.Point(580, 184);
            this.checkBoxSaveFileDocumentAgreementDocument.Name = "checkBoxSaveFileDocumentAgreementDocument";
            this.checkBoxSaveFileDocumentAgreementDocument.Size = new System.Drawing.Size(15, 14);
            this.checkBoxSaveFileDocumentAgreementDocument.TabIndex = 39;
            this.checkBoxSaveFileDocumentAgreementDocument.UseVisualStyleBackColor = true;
            this.checkBoxSaveFileDocumentAgreementDocument.CheckedChanged += new System.EventHandler(this.checkBoxSaveFileDocumentAgreementDocument_CheckedChanged);
            // 
            // checkBoxSaveFileDocumentAgreementPrint
            // 
            this.checkBoxSaveFileDocumentAgreementPrint.AutoSize = true;
            this.checkBoxSaveFileDocumentAgreementPrint.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxSaveFileDocumentAgreementPrint.Location = new System.Drawing.Point(520, 184);
            this.checkBoxSaveFileDocumentAgreementPrint.Name = "checkBoxSaveFileDocumentAgreementPrint";
            this.checkBoxSaveFileDocumentAgreementPrint.Size = new System.Drawing.Size(15, 14);
            this.checkBoxSaveFileDocumentAgreementPrint.TabIndex = 38;
            this.checkBoxSaveFileDocumentAgreementPrint.UseVisualStyleBackColor = true;
            this.checkBoxSaveFileDocumentAgreementPrint.CheckedChanged += new System.EventHandler(this.checkBoxSaveFileDocumentAgreementPrint_CheckedChanged);
            // 
            // checkBoxSaveFileDocumentCustomerDocument
            // 
            this.checkBoxSaveFileDocumentCustomerDocument.AutoSize = true;
            this.checkBoxSaveFileDocumentCustomerDocument.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxSaveFileDocumentCustomerDocument.Location = new System.Drawing.Point(580, 158);
            this.checkBoxSaveFileDocumentCustomerDocument.Name = "checkBoxSaveFileDocumentCustomerDocument";
            this.checkBoxSaveFileDocumentCustomerDocument.Size = new System.Drawing.Size(15, 14);
            this.checkBoxSaveFileDocumentCustomerDocument.TabIndex = 33;
            this.checkBoxSaveFileDocumentCustomerDocument.UseVisualStyleBackColor = true;
            this.checkBoxSaveFileDocumentCustomerDocument.CheckedChanged += new System.EventHandler(this.checkBoxSaveFileDocumentCustomerDocument_CheckedChanged);
            // 
            // checkBoxSaveFileDocumentCustomerPrint
            // 
            this.checkBoxSaveFileDocumentCustomerPrint.AutoSize = true;
            this.checkBoxSaveFileDocumentCustomerPrint.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxSaveFileDocumentCustomerPrint.Location = new System.Drawing.Point(520, 158);
            this.checkBoxSaveFileDocumentCustomerPrint.Name = "checkBoxSaveFileDocumentCustomerPrint";
            this.checkBoxSaveFileDocumentCustomerPrint.Size = new System.Drawing.Size(15, 14);
            this.checkBoxSaveFileDocumentCustomerPrint.TabIndex = 32;
            this.checkBoxSaveFileDocumentCustomerPrint.UseVisualStyleBackColor = true;
            this.checkBoxSaveFileDocumentCustomerPrint.CheckedChanged += new System.EventHandler(this.checkBoxSaveFileDocumentCustomerPrint_CheckedChanged);
            // 
            // checkBoxSaveFileCreditBillDocument
            // 
            this.checkBoxSaveFileCreditBillDocument.AutoSize = true;
            this.checkBoxSaveFileCreditBillDocument.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxSaveFileCreditBillDocument.Location = new System.Drawing.Point(580, 132);
            this.checkBoxSaveFileCreditBillDocument.Name = "checkBoxSaveFileCreditBillDocument";
            this.checkBoxSaveFileCreditBillDocument.Size = new System.Drawing.Size(15, 14);
            this.checkBoxSaveFileCreditBillDocument.TabIndex = 27;
            this.checkBoxSaveFileCreditBillDocument.UseVisualStyleBackColor = true;
            this.checkBoxSaveFileCreditBillDocument.CheckedChanged += new System.EventHandler(this.checkBoxSaveFileCreditBillDocument_CheckedChanged);
            // 
            // checkBoxSaveFileCreditBillPrint
            // 
            this.checkBoxSaveFileCreditBillPrint.AutoSize = true;
            this.checkBoxSaveFileCreditBillPrint.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxSaveFileCreditBillPrint.Location = new System.Drawing.Point(520, 132);
            this.checkBoxSaveFileCreditBillPrint.Name = "checkBoxSaveFileCreditBillPrint";
            this.checkBoxSaveFileCreditBillPrint.Size = new System.Drawing.Size(15, 14);
            this.checkBoxSaveFileCreditBillPrint.TabIndex = 26;
            this.checkBoxSaveFileCreditBillPrint.UseVisualStyleBackColor = true;
            this.checkBoxSaveFileCreditBillPrint.CheckedChanged += new System.EventHandler(this.checkBoxSaveFileCreditBillPrint_CheckedChanged);
            // 
            // checkBoxSaveFileBillRemindDocument
            // 
            this.checkBoxSaveFileBillRemindDocument.AutoSize = true;
            this.checkBoxSaveFileBillRemindDocument.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxSaveFileBillRemindDocument.Location = new System.Drawing.Point(580, 106);
            this.checkBoxSaveFileBillRemindDocument.Name = "checkBoxSaveFileBillRemindDocument";
            this.checkBoxSaveFileBillRemindDocument.Size = new System.Drawing.Size(15, 14);
            this.checkBoxSaveFileBillRemindDocument.TabIndex = 21;
            this.checkBoxSaveFileBillRemindDocument.UseVisualStyleBackColor = true;
            this.checkBoxSaveFileBillRemindDocument.CheckedChanged += new System.EventHandler(this.checkBoxSaveFileBillRemindDocument_CheckedChanged);
            // 
            // checkBoxSaveFileBillRemindPrint
            // 
            this.checkBoxSaveFileBillRemindPrint.AutoSize = true;
            this.checkBoxSaveFileBillRemindPrint.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxSaveFileBillRemindPrint.Location = new System.Drawing.Point(520, 106);
            this.checkBoxSaveFileBillRemindPrint.Name = "checkBoxSaveFileBillRemindPrint";
            this.checkBoxSaveFileBillRemindPrint.Size = new System.Drawing.Size(15, 14);
            this.checkBoxSaveFileBillRemindPrint.TabIndex = 20;
            this.checkBoxSaveFileBillRemindPrint.UseVisualStyleBackColor = true;
            this.checkBoxSaveFileBillRemindPrint.CheckedChanged += new System.EventHandler(this.checkBoxSaveFileBillRemindPrint_CheckedChanged);
            // 
            // labelSaveFilePathSubDocument
            // 
            this.labelSaveFilePathSubDocument.AutoSize = true;
            this.labelSaveFilePathSubDocument.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSaveFilePathSubDocument.Location = new System.Drawing.Point(577, 30);
            this.labelSaveFilePathSubDocument.Name = "labelSaveFilePathSubDocument";
            this.labelSaveFilePathSubDocument.Size = new System.Drawing.Size(56, 13);
            this.labelSaveFilePathSubDocument.TabIndex = 4;
            this.labelSaveFilePathSubDocument.Text = "Dokument";
            // 
            // checkBoxSaveFileBillDocument
            // 
            this.checkBoxSaveFileBillDocument.AutoSize = true;
            this.checkBoxSaveFileBillDocument.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxSaveFileBillDocument.Location = new System.Drawing.Point(580, 80);
            this.checkBoxSaveFileBillDocument.Name = "checkBoxSaveFileBillDocument";
            this.checkBoxSaveFileBillDocument.Size = new System.Drawing.Size(15, 14);
            this.checkBoxSaveFileBillDocument.TabIndex = 15;
            this.checkBoxSaveFileBillDocument.UseVisualStyleBackColor = true;
            this.checkBoxSaveFileBillDocument.CheckedChanged += new System.EventHandler(this.checkBoxSaveFileBillDocument_CheckedChanged);
            // 
            // labelSaveFilePathSubPrint
            // 
            this.labelSaveFilePathSubPrint.AutoSize = true;
            this.labelSaveFilePathSubPrint.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSaveFilePathSubPrint.Location = new System.Drawing.Point(517, 30);
            this.labelSaveFilePathSubPrint.Name = "labelSaveFilePathSubPrint";
            this.labelSaveFilePathSubPrint.Size = new System.Drawing.Size(40, 13);
            this.labelSaveFilePathSubPrint.TabIndex = 3;
            this.labelSaveFilePathSubPrint.Text = "Utskrift";
            // 
            // labelSaveFilePathSub
            // 
            this.labelSaveFilePathSub.AutoSize = true;
            this.labelSaveFilePathSub.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSaveFilePathSub.Location = new System.Drawing.Point(517, 13);
            this.labelSaveFilePathSub.Name = "labelSaveFilePathSub";
            this.labelSaveFilePathSub.Size = new System.Drawing.Size(118, 13);
            this.labelSaveFilePathSub.TabIndex = 2;
            this.labelSaveFilePathSub.Text = "Datum för underkatalog";
            // 
            // checkBoxSaveFileBillPrint
            // 
            this.checkBoxSaveFileBillPrint.AutoSize = true;
            this.checkBoxSaveFileBillPrint.Location = new System.Drawing.Point(520, 80);
            this.checkBoxSaveFileBillPrint.Name = "checkBoxSaveFileBillPrint";
            this.checkBoxSaveFileBillPrint.Size = new System.Drawing.Size(15, 14);
            this.checkBoxSaveFileBillPrint.TabIndex = 14;
            this.checkBoxSaveFileBillPrint.UseVisualStyleBackColor = true;
            this.checkBoxSaveFileBillPrint.CheckedChanged += new System.EventHandler(this.checkBoxSaveFileBillPrint_CheckedChanged);
            // 
            // textBoxSaveFileNameDocumentCancel
            // 
            this.textBoxSaveFileNameDocumentCancel.Location = new System.Drawing.Point(166, 207);
            this.textBoxSaveFileNameDocumentCancel.MaxLength = 100;
            this.textBoxSaveFileNameDocumentCancel.Name = "textBoxSaveFileNameDocumentCancel";
            this.textBoxSaveFileNameDocumentCancel.Size = new System.Drawing.Size(117, 20);
            this.textBoxSaveFileNameDocumentCancel.TabIndex = 42;
            this.textBoxSaveFileNameDocumentCancel.Leave += new System.EventHandler(this.textBoxSaveFileNameDocumentCancel_Leave);
            // 
            // textBoxSaveFileNameDocumentAgreement
            // 
            this.textBoxSaveFileNameDocumentAgreement.Location = new System.Drawing.Point(166, 181);
            this.textBoxSaveFileNameDocumentAgreement.MaxLength = 100;
            this.textBoxSaveFileNameDocumentAgreement.Name = "textBoxSaveFileNameDocumentAgreement";
            this.textBoxSaveFileNameDocumentAgreement.Size = new System.Drawing.Size(117, 20);
            this.textBoxSaveFileNameDocumentAgreement.TabIndex = 36;
            this.textBoxSaveFileNameDocumentAgreement.Leave += new System.EventHandler(this.textBoxSaveFileNameDocumentAgreement_Leave);
            // 
            // textBoxSaveFileNameDocumentCustomer
            // 
            this.textBoxSaveFileNameDocumentCustomer.Location = new System.Drawing.Point(166, 155);
            this.textBoxSaveFileNameDocumentCustomer.MaxLength = 100;
            this.textBoxSaveFileNameDocumentCustomer.Name = "textBoxSaveFileNameDocumentCustomer";
            this.textBoxSaveFileNameDocumentCustomer.Size = new System.Drawing.Size(117, 20);
            this.textBoxSaveFileNameDocumentCustomer.TabIndex = 30;
            this.textBoxSaveFileNameDocumentCustomer.Leave += new System.EventHandler(this.textBoxSaveFileNameDocumentCustomer_Leave);
            // 
            // buttonSaveFileDocumentCancel
            // 
            this.buttonSaveFileDocumentCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonSaveFileDocumentCancel.Location = new System.Drawing.Point(631, 205);
            this.buttonSaveFileDocumentCancel.Name = "buttonSaveFileDocumentCancel";
            this.buttonSaveFileDocumentCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonSaveFileDocumentCancel.TabIndex = 46;
            this.buttonSaveFileDocumentCancel.Text = "Bläddra";
            this.buttonSaveFileDocumentCancel.UseVisualStyleBackColor = true;
            this.buttonSaveFileDocumentCancel.Click += new System.EventHandler(this.buttonSaveFileDocumentCancel_Click);
            // 
            // buttonSaveFileDocumentAgreement
            // 
            this.buttonSaveFileDocumentAgreement.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonSaveFileDocumentAgreement.Location = new System.Drawing.Point(631, 179);
            this.buttonSaveFileDocumentAgreement.Name = "buttonSaveFileDocumentAgreement";
            this.buttonSaveFileDocumentAgreement.Size = new System.Drawing.Size(75, 23);
            this.buttonSaveFileDocumentAgreement.TabIndex = 40;
            this.buttonSaveFileDocumentAgreement.Text = "Bläddra";
            this.buttonSaveFileDocumentAgreement.UseVisualStyleBackColor = true;
            this.buttonSaveFileDocumentAgreement.Click += new System.EventHandler(this.buttonSaveFileDocumentAgreement_Click);
            // 
            // buttonSaveFileDocumentCustomer
            // 
            this.buttonSaveFileDocumentCustomer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonSaveFileDocumentCustomer.Location = new System.Drawing.Point(631, 153);
            this.buttonSaveFileDocumentCustomer.Name = "buttonSaveFileDocumentCustomer";
            this.buttonSaveFileDocumentCustomer.Size = new System.Drawing.Size(75, 23);
            this.buttonSaveFileDocumentCustomer.TabIndex = 34;
            this.buttonSaveFileDocumentCustomer.Text = "Bläddra";
            this.buttonSaveFileDocumentCustomer.UseVisualStyleBackColor = true;
            this.buttonSaveFileDocumentCustomer.Click += new System.EventHandler(this.buttonSaveFileDocumentCustomer_Click);
            // 
            // labelSaveFileDocumentCancel
            // 
            this.labelSaveFileDocumentCancel.AutoSize = true;
            this.labelSaveFileDocumentCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSaveFileDocumentCancel.Location = new System.Drawing.Point(6, 210);
            this.labelSaveFileDocumentCancel.Name = "labelSaveFileDocumentCancel";
            this.labelSaveFileDocumentCancel.Size = new System.Drawing.Size(124, 13);
            this.labelSaveFileDocumentCancel.TabIndex = 41;
            this.labelSaveFileDocumentCancel.Text = "Uppsägningsbekräftelser";
            // 
            // labelSaveFileNameDocumentAgreement
            // 
            this.labelSaveFileNameDocumentAgreement.AutoSize = true;
            this.labelSaveFileNameDocumentAgreement.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSaveFileNameDocumentAgreement.Location = new System.Drawing.Point(6, 184);
            this.labelSaveFileNameDocumentAgreement.Name = "labelSaveFileNameDocumentAgreement";
            this.labelSaveFileNameDocumentAgreement.Size = new System.Drawing.Size(83, 13);
            this.labelSaveFileNameDocumentAgreement.TabIndex = 35;
            this.labelSaveFileNameDocumentAgreement.Text = "Avtalsdokument";
            // 
            // labelSaveFileNameDocumentCustomer
            // 
            this.labelSaveFileNameDocumentCustomer.AutoSize = true;
            this.labelSaveFileNameDocumentCustomer.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSaveFileNameDocumentCustomer.Location = new System.Drawing.Point(6, 158);
            this.labelSaveFileNameDocumentCustomer.Name = "labelSaveFileNameDocumentCustomer";
            this.labelSaveFileNameDocumentCustomer.Size = new System.Drawing.Size(79, 13);
            this.labelSaveFileNameDocumentCustomer.TabIndex = 29;
            this.labelSaveFileNameDocumentCustomer.Text = "Kunddokument";
            // 
            // textBoxSaveFileDocumentCancel
            // 
            this.textBoxSaveFileDocumentCancel.Location = new System.Drawing.Point(289, 207);
            this.textBoxSaveFileDocumentCancel.MaxLength = 300;
            this.textBoxSaveFileDocumentCancel.Name = "textBoxSaveFileDocumentCancel";
            this.textBoxSaveFileDocumentCancel.Size = new System.Drawing.Size(223, 20);
            this.textBoxSaveFileDocumentCancel.TabIndex = 43;
            this.textBoxSaveFileDocumentCancel.Leave += new System.EventHandler(this.textBoxSaveFileDocumentCancel_Leave);
            // 
            // textBoxSaveFileDocumentAgreement
            // 
            this.textBoxSaveFileDocumentAgreement.Location = new System.Drawing.Point(289, 181);
            this.textBoxSaveFileDocumentAgreement.MaxLength = 300;
            this.textBoxSaveFileDocumentAgreement.Name = "textBoxSaveFileDocumentAgreement";
            this.textBoxSaveFileDocumentAgreement.Size = new System.Drawing.Size(223, 20);
            this.textBoxSaveFileDocumentAgreement.TabIndex = 37;
            this.textBoxSaveFileDocumentAgreement.Leave += new System.EventHandler(this.textBoxSaveFileDocumentAgreement_Leave);
            // 
            // textBoxSaveFileDocumentCustomer
            // 
            this.textBoxSaveFileDocumentCustomer.Location = new System.Drawing.Point(289, 155);
            this.textBoxSaveFileDocumentCustomer.MaxLength = 300;
            this.textBoxSaveFileDocumentCustomer.Name = "textBoxSaveFileDocumentCustomer";
            this.textBoxSaveFileDocumentCustomer.Size = new System.Drawing.Size(223, 20);
            this.textBoxSaveFileDocumentCustomer.TabIndex = 31;
            this.textBoxSaveFileDocumentCustomer.Leave += new System.EventHandler(this.textBoxSaveFileDocumentCustomer_Leave);
            // 
            // labelSaveFilePath
            // 
            this.labelSaveFilePath.AutoSize = true;
            this.labelSaveFilePath.Location = new System.Drawing.Point(300, 30);
            this.labelSaveFilePath.Name = "labelSaveFilePath";
            this.labelSaveFilePath.Size = new System.Drawing.Size(46, 13);
            this.labelSaveFilePath.TabIndex = 1;
            this.labelSaveFilePath.Text = "Katalog:";
            // 
            // textBoxSaveFileNameCreditBill
            // 
            this.textBoxSaveFileNameCreditBill.Location = new System.Drawing.Point(166, 129);
            this.textBoxSaveFileNameCreditBill.MaxLength = 100;
            this.textBoxSaveFileNameCreditBill.Name = "textBoxSaveFileNameCreditBill";
            this.textBoxSaveFileNameCreditBill.Size = new System.Drawing.Size(117, 20);
            this.textBoxSaveFileNameCreditBill.TabIndex = 24;
            this.textBoxSaveFileNameCreditBill.Leave += new System.EventHandler(this.textBoxSaveFileNameCreditBill_Leave);
            // 
            // textBoxSaveFileNameBillRemind
            // 
            this.textBoxSaveFileNameBillRemind.Location = new System.Drawing.Point(166, 103);
            this.textBoxSaveFileNameBillRemind.MaxLength = 100;
            this.textBoxSaveFileNameBillRemind.Name = "textBoxSaveFileNameBillRemind";
            this.textBoxSaveFileNameBillRemind.Size = new System.Drawing.Size(117, 20);
            this.textBoxSaveFileNameBillRemind.TabIndex = 18;
            this.textBoxSaveFileNameBillRemind.Leave += new System.EventHandler(this.textBoxSaveFileNameBillRemind_Leave);
            // 
            // textBoxSaveFileNameBill
            // 
            this.textBoxSaveFileNameBill.Location = new System.Drawing.Point(166, 77);
            this.textBoxSaveFileNameBill.MaxLength = 100;
            this.textBoxSaveFileNameBill.Name = "textBoxSaveFileNameBill";
            this.textBoxSaveFileNameBill.Size = new System.Drawing.Size(117, 20);
            this.textBoxSaveFileNameBill.TabIndex = 12;
            this.textBoxSaveFileNameBill.Leave += new System.EventHandler(this.textBoxSaveFileNameBill_Leave);
            // 
            // labelSaveFileName
            // 
            this.labelSaveFileName.AutoSize = true;
            this.labelSaveFileName.Location = new System.Drawing.Point(163, 30);
            this.labelSaveFileName.Name = "labelSaveFileName";
            this.labelSaveFileName.Size = new System.Drawing.Size(46, 13);
            this.labelSaveFileName.TabIndex = 0;
            this.labelSaveFileName.Text = "Filnamn:";
            // 
            // buttonSaveFileCreditBill
            // 
            this.buttonSaveFileCreditBill.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonSaveFileCreditBill.Location = new System.Drawing.Point(631, 127);
            this.buttonSaveFileCreditBill.Name = "buttonSaveFileCreditBill";
            this.buttonSaveFileCreditBill.Size = new System.Drawing.Size(75, 23);
            this.buttonSaveFileCreditBill.TabIndex = 28;
            this.buttonSaveFileCreditBill.Text = "Bläddra";
            this.buttonSaveFileCreditBill.UseVisualStyleBackColor = true;
            this.buttonSaveFileCreditBill.Click += new System.EventHandler(this.buttonSaveFileCreditBill_Click);
            // 
            // buttonSaveFileBillRemind
            // 
            this.buttonSaveFileBillRemind.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonSaveFileBillRemind.Location = new System.Drawing.Point(631, 101);
            this.buttonSaveFileBillRemind.Name = "buttonSaveFileBillRemind";
            this.buttonSaveFileBillRemind.Size = new System.Drawing.Size(75, 23);
            this.buttonSaveFileBillRemind.TabIndex = 22;
            this.buttonSaveFileBillRemind.Text = "Bläddra";
            this.buttonSaveFileBillRemind.UseVisualStyleBackColor = true;
            this.buttonSaveFileBillRemind.Click += new System.EventHandler(this.buttonSaveFileBillRemind_Click);
            // 
            // buttonSaveFileBill
            // 
            this.buttonSaveFileBill.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonSaveFileBill.Location = new System.Drawing.Point(631, 75);
            this.buttonSaveFileBill.Name = "buttonSaveFileBill";
            this.buttonSaveFileBill.Size = new System.Drawing.Size(75, 23);
            this.buttonSaveFileBill.TabIndex = 16;
            this.buttonSaveFileBill.Text = "Bläddra";
            this.buttonSaveFileBill.UseVisualStyleBackColor = true;
            this.buttonSaveFileBill.Click += new System.EventHandler(this.buttonSaveFileBill_Click);
            // 
            // labelSaveFileCreditBill
            // 
            this.labelSaveFileCreditBill.AutoSize = true;
            this.labelSaveFileCreditBill.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSaveFileCreditBill.Location = new System.Drawing.Point(6, 132);
            this.labelSaveFileCreditBill.Name = "labelSaveFileCreditBill";
            this.labelSaveFileCreditBill.Size = new System.Drawing.Size(70, 13);
            this.labelSaveFileCreditBill.TabIndex = 23;
            this.labelSaveFileCreditBill.Text = "Kreditfakturor";
            // 
            // labelSaveFileBillRemind
            // 
            this.labelSaveFileBillRemind.AutoSize = true;
            this.labelSaveFileBillRemind.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSaveFileBillRemind.Location = new System.Drawing.Point(6, 106);
            this.labelSaveFileBillRemind.Name = "labelSaveFileBillRemind";
            this.labelSaveFileBillRemind.Size = new System.Drawing.Size(64, 13);
            this.labelSaveFileBillRemind.TabIndex = 17;
            this.labelSaveFileBillRemind.Text = "Påminnelser";
            // 
            // labelSaveFileBill
            // 
            this.labelSaveFileBill.AutoSize = true;
            this.labelSaveFileBill.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelSaveFileBill.Location = new System.Drawing.Point(6, 80);
            this.labelSaveFileBill.Name = "labelSaveFileBill";
            this.labelSaveFileBill.Size = new System.Drawing.Size(46, 13);
            this.labelSaveFileBill.TabIndex = 11;
            this.labelSaveFileBill.Text = "Fakturor";
            // 
            // textBoxSaveFileCreditBill
            // 
            this.textBoxSaveFileCreditBill.Location = new System.Drawing.Point(289, 129);
            this.textBoxSaveFileCreditBill.MaxLength = 300;
            this.textBoxSaveFileCreditBill.Name = "textBoxSaveFileCreditBill";
            this.textBoxSaveFileCreditBill.Size = new System.Drawing.Size(223, 20);
            this.textBoxSaveFileCreditBill.TabIndex = 25;
            this.textBoxSaveFileCreditBill.Leave += new System.EventHandler(this.textBoxSaveFileCreditBill_Leave);
            // 
            // textBoxSaveFileBillRemind
            // 
            this.textBoxSaveFileBillRemind.Location = new System.Drawing.Point(289, 103);
            this.textBoxSaveFileBillRemind.MaxLength = 300;
            this.textBoxSaveFileBillRemind.Name = "textBoxSaveFileBillRemind";
            this.textBoxSaveFileBillRemind.Size = new System.Drawing.Size(223, 20);
            this.textBoxSaveFileBillRemind.TabIndex = 19;
            this.textBoxSaveFileBillRemind.Leave += new System.EventHandler(this.textBoxSaveFileBillRemind_Leave);
            // 
            // textBoxSaveFileBill
            // 
            this.textBoxSaveFileBill.Location = new System.Drawing.Point(289, 77);
            this.textBoxSaveFileBill.MaxLength = 300;
            this.textBoxSaveFileBill.Name = "textBoxSaveFileBill";
            this.textBoxSaveFileBill.Size = new System.Drawing.Size(223, 20);
            this.textBoxSaveFileBill.TabIndex = 13;
            this.textBoxSaveFileBill.Leave += new System.EventHandler(this.textBoxSaveFileBill_Leave);
            // 
            // tabPageTextDocument
            // 
            this.tabPageTextDocument.Controls.Add(this.checkBoxTextDocumentDate);
            this.tabPageTextDocument.Controls.Add(this.buttonTextDocumentPath);
            this.tabPageTextDocument.Controls.Add(this.textBoxTextDocumentName);
            this.tabPageTextDocument.Controls.Add(this.textBoxTextDocumentPath);
            this.tabPageTextDocument.Controls.Add(this.labelTextDocumentPath);
            this.tabPageTextDocument.Controls.Add(this.labelTextDocumentName);
            this.tabPageTextDocument.Location = new System.Drawing.Point(4, 22);
            this.tabPageTextDocument.Name = "tabPageTextDocument";
            this.tabPageTextDocument.Size = new System.Drawing.Size(720, 433);
            this.tabPageTextDocument.TabIndex = 15;
            this.tabPageTextDocument.Text = "Textdokument";
            this.tabPageTextDocument.UseVisualStyleBackColor = true;
            // 
            // checkBoxTextDocumentDate
            // 
            this.checkBoxTextDocumentDate.AutoSize = true;
            this.checkBoxTextDocumentDate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxTextDocumentDate.Location = new System.Drawing.Point(224, 226);
            this.checkBoxTextDocumentDate.Name = "checkBoxTextDocumentDate";
            this.checkBoxTextDocumentDate.Size = new System.Drawing.Size(186, 17);
            this.checkBoxTextDocumentDate.TabIndex = 12;
            this.checkBoxTextDocumentDate.Text = "Lägg i katalog med dagens datum";
            this.checkBoxTextDocumentDate.UseVisualStyleBackColor = true;
            this.checkBoxTextDocumentDate.CheckedChanged += new System.EventHandler(this.checkBoxTextDocumentDate_CheckedChanged);
            // 
            // buttonTextDocumentPath
            // 
            this.buttonTextDocumentPath.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonTextDocumentPath.Location = new System.Drawing.Point(559, 198);
            this.buttonTextDocumentPath.Name = "buttonTextDocumentPath";
            this.buttonTextDocumentPath.Size = new System.Drawing.Size(75, 23);
            this.buttonTextDocumentPath.TabIndex = 13;
            this.buttonTextDocumentPath.Text = "Bläddra";
            this.buttonTextDocumentPath.UseVisualStyleBackColor = true;
            this.buttonTextDocumentPath.Click += new System.EventHandler(this.buttonTextDocumentPath_Click);
            // 
            // textBoxTextDocumentName
            // 
            this.textBoxTextDocumentName.Location = new System.Drawing.Point(224, 174);
            this.textBoxTextDocumentName.MaxLength = 100;
            this.textBoxTextDocumentName.Name = "textBoxTextDocumentName";
            this.textBoxTextDocumentName.Size = new System.Drawing.Size(329, 20);
            this.textBoxTextDocumentName.TabIndex = 10;
            this.textBoxTextDocumentName.Leave += new System.EventHandler(this.textBoxTextDocumentName_Leave);
            // 
            // textBoxTextDocumentPath
            // 
            this.textBoxTextDocumentPath.Location = new System.Drawing.Point(224, 200);
            this.textBoxTextDocumentPath.MaxLength = 300;
            this.textBoxTextDocumentPath.Name = "textBoxTextDocumentPath";
            this.textBoxTextDocumentPath.Size = new System.Drawing.Size(329, 20);
            this.textBoxTextDocumentPath.TabIndex = 11;
            this.textBoxTextDocumentPath.Leave += new System.EventHandler(this.textBoxTextDocumentPath_Leave);
            // 
            // labelTextDocumentPath
            // 
            this.labelTextDocumentPath.AutoSize = true;
            this.labelTextDocumentPath.Location = new System.Drawing.Point(140, 203);
            this.labelTextDocumentPath.Name = "labelTextDocumentPath";
            this.labelTextDocumentPath.Size = new System.Drawing.Size(43, 13);
            this.labelTextDocumentPath.TabIndex = 9;
            this.labelTextDocumentPath.Text = "Katalog";
            // 
            // labelTextDocumentName
            // 
            this.labelTextDocumentName.AutoSize = true;
            this.labelTextDocumentName.Location = new System.Drawing.Point(140, 177);
            this.labelTextDocumentName.Name = "labelTextDocumentName";
            this.labelTextDocumentName.Size = new System.Drawing.Size(43, 13);
            this.labelTextDocumentName.TabIndex = 8;
            this.labelTextDocumentName.Text = "Filnamn";
            // 
            // tabPageEmail
            // 
            this.tabPageEmail.Controls.Add(this.checkBoxEmailSsl);
            this.tabPageEmail.Controls.Add(this.checkBoxEmailPassword);
            this.tabPageEmail.Controls.Add(this.textBoxEmailPassword);
            this.tabPageEmail.Controls.Add(this.labelEmailPassword);
            this.tabPageEmail.Controls.Add(this.textBoxEmailUsername);
            this.tabPageEmail.Controls.Add(this.labelEmailUsename);
            this.tabPageEmail.Controls.Add(this.checkBoxEmailPreventSleep);
            this.tabPageEmail.Controls.Add(this.numericUpDownEmailMax);
            this.tabPageEmail.Controls.Add(this.labelEmailMax);
            this.tabPageEmail.Controls.Add(this.numericUpDownEmailWait);
            this.tabPageEmail.Controls.Add(this.labelEmailWait);
            this.tabPageEmail.Controls.Add(this.textBoxEmailPort);
            this.tabPageEmail.Controls.Add(this.labelEmailPort);
            this.tabPageEmail.Controls.Add(this.textBoxEmailFileName);
            this.tabPageEmail.Controls.Add(this.labelEmailFileName);
            this.tabPageEmail.Controls.Add(this.checkBoxEmailSpecifiedPickupDirectory);
            this.tabPageEmail.Controls.Add(this.numericUpDownEmailTimeOut);
            this.tabPageEmail.Controls.Add(this.buttonEmailPickupDirectoryLocation);
            this.tabPageEmail.Controls.Add(this.labelEmailTimeOut);
            this.tabPageEmail.Controls.Add(this.textBoxEmailPickupDirectoryLocation);
            this.tabPageEmail.Controls.Add(this.textBoxEmailSmptServer);
            this.tabPageEmail.Controls.Add(this.labelEmailSmptServer);
            this.tabPageEmail.Location = new System.Drawing.Point(4, 22);
            this.tabPageEmail.Name = "tabPageEmail";
            this.tabPageEmail.Size = new System.Drawing.Size(720, 433);
            this.tabPageEmail.TabIndex = 14;
            this.tabPageEmail.Text = "E-post";
            this.tabPageEmail.UseVisualStyleBackColor = true;
            // 
            // checkBoxEmailSsl
            // 
            this.checkBoxEmailSsl.AutoSize = true;
            this.checkBoxEmailSsl.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxEmailSsl.Location = new System.Drawing.Point(248, 151);
            this.checkBoxEmailSsl.Name = "checkBoxEmailSsl";
            this.checkBoxEmailSsl.Size = new System.Drawing.Size(46, 17);
            this.checkBoxEmailSsl.TabIndex = 5;
            this.checkBoxEmailSsl.Text = "SSL";
            this.checkBoxEmailSsl.UseVisualStyleBackColor = true;
            this.checkBoxEmailSsl.CheckedChanged += new System.EventHandler(this.checkBoxEmailSsl_CheckedChanged);
            // 
            // checkBoxEmailPassword
            // 
            this.checkBoxEmailPassword.AutoSize = true;
            this.checkBoxEmailPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxEmailPassword.Location = new System.Drawing.Point(425, 127);
            this.checkBoxEmailPassword.Name = "checkBoxEmailPassword";
            this.checkBoxEmailPassword.Size = new System.Drawing.Size(46, 17);
            this.checkBoxEmailPassword.TabIndex = 4;
            this.checkBoxEmailPassword.Text = "Visa";
            this.checkBoxEmailPassword.UseVisualStyleBackColor = true;
            this.checkBoxEmailPassword.CheckedChanged += new System.EventHandler(this.checkBoxEmailPassword_CheckedChanged);
            // 
            // textBoxEmailPassword
            // 
            this.textBoxEmailPassword.Location = new System.Drawing.Point(248, 125);
            this.textBoxEmailPassword.MaxLength = 100;
            this.textBoxEmailPassword.Name = "textBoxEmailPassword";
            this.textBoxEmailPassword.Size = new System.Drawing.Size(171, 20);
            this.textBoxEmailPassword.TabIndex = 3;
            this.textBoxEmailPassword.UseSystemPasswordChar = true;
            this.textBoxEmailPassword.Leave += new System.EventHandler(this.textBoxEmailPassword_Leave);
            // 
            // labelEmailPassword
            // 
            this.labelEmailPassword.AutoSize = true;
            this.labelEmailPassword.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelEmailPassword.Location = new System.Drawing.Point(84, 128);
            this.labelEmailPassword.Name = "labelEmailPassword";
            this.labelEmailPassword.Size = new System.Drawing.Size(51, 13);
            this.labelEmailPassword.TabIndex = 21;
            this.labelEmailPassword.Text = "Lösenord";
            // 
            // textBoxEmailUsername
            // 
            this.textBoxEmailUsername.Location = new System.Drawing.Point(248, 99);
            this.textBoxEmailUsername.MaxLength = 100;
            this.textBoxEmailUsername.Name = "textBoxEmailUsername";
            this.textBoxEmailUsername.Size = new System.Drawing.Size(171, 20);
            this.textBoxEmailUsername.TabIndex = 2;
            this.textBoxEmailUsername.Leave += new System.EventHandler(this.textBoxEmailUsername_Leave);
            // 
            // labelEmailUsename
            // 
            this.labelEmailUsename.AutoSize = true;
            this.labelEmailUsename.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelEmailUsename.Location = new System.Drawing.Point(84, 102);
            this.labelEmailUsename.Name = "labelEmailUsename";
            this.labelEmailUsename.Size = new System.Drawing.Size(79, 13);
            this.labelEmailUsename.TabIndex = 20;
            this.labelEmailUsename.Text = "Användarnamn";
            // 
            // checkBoxEmailPreventSleep
            // 
            this.checkBoxEmailPreventSleep.AutoSize = true;
            this.checkBoxEmailPreventSleep.Location = new System.Drawing.Point(87, 370);
            this.checkBoxEmailPreventSleep.Name = "checkBoxEmailPreventSleep";
            this.checkBoxEmailPreventSleep.Size = new System.Drawing.Size(227, 17);
            this.checkBoxEmailPreventSleep.TabIndex = 17;
            this.checkBoxEmailPreventSleep.Text = "Förhindra sovläge om e-poster ska skickas";
            this.checkBoxEmailPreventSleep.UseVisualStyleBackColor = true;
            this.checkBoxEmailPreventSleep.CheckedChanged += new System.EventHandler(this.checkBoxEmailPreventSleep_CheckedChanged);
            // 
            // numericUpDownEmailMax
            // 
            this.numericUpDownEmailMax.Location = new System.Drawing.Point(327, 319);
            this.numericUpDownEmailMax.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDownEmailMax.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownEmailMax.Name = "numericUpDownEmailMax";
            this.numericUpDownEmailMax.Size = new System.Drawing.Size(62, 20);
            this.numericUpDownEmailMax.TabIndex = 16;
            this.numericUpDownEmailMax.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownEmailMax.ValueChanged += new System.EventHandler(this.numericUpDownEmailMax_ValueChanged);
            // 
            // labelEmailMax
            // 
            this.labelEmailMax.AutoSize = true;
            this.labelEmailMax.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelEmailMax.Location = new System.Drawing.Point(84, 321);
            this.labelEmailMax.Name = "labelEmailMax";
            this.labelEmailMax.Size = new System.Drawing.Size(107, 13);
            this.labelEmailMax.TabIndex = 15;
            this.labelEmailMax.Text = "Sänd maximalt (antal)";
            // 
            // numericUpDownEmailWait
            // 
            this.numericUpDownEmailWait.Location = new System.Drawing.Point(327, 293);
            this.numericUpDownEmailWait.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDownEmailWait.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownEmailWait.Name = "numericUpDownEmailWait";
            this.numericUpDownEmailWait.Size = new System.Drawing.Size(62, 20);
            this.numericUpDownEmailWait.TabIndex = 14;
            this.numericUpDownEmailWait.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownEmailWait.ValueChanged += new System.EventHandler(this.numericUpDownEmailWait_ValueChanged);
            // 
            // labelEmailWait
            // 
            this.labelEmailWait.AutoSize = true;
            this.labelEmailWait.Location = new System.Drawing.Point(84, 295);
            this.labelEmailWait.Name = "labelEmailWait";
            this.labelEmailWait.Size = new System.Drawing.Size(194, 13);
            this.labelEmailWait.TabIndex = 13;
            this.labelEmailWait.Text = "Väntetid mellan varje sändning (minuter)";
            // 
            // textBoxEmailPort
            // 
            this.textBoxEmailPort.Location = new System.Drawing.Point(248, 73);
            this.textBoxEmailPort.MaxLength = 12;
            this.textBoxEmailPort.Name = "textBoxEmailPort";
            this.textBoxEmailPort.Size = new System.Drawing.Size(81, 20);
            this.textBoxEmailPort.TabIndex = 1;
            this.textBoxEmailPort.Leave += new System.EventHandler(this.textBoxEmailPort_Leave);
            // 
            // labelEmailPort
            // 
            this.labelEmailPort.AutoSize = true;
            this.labelEmailPort.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelEmailPort.Location = new System.Drawing.Point(84, 76);
            this.labelEmailPort.Name = "labelEmailPort";
            this.labelEmailPort.Size = new System.Drawing.Size(26, 13);
            this.labelEmailPort.TabIndex = 19;
            this.labelEmailPort.Text = "Port";
            // 
            // textBoxEmailFileName
            // 
            this.textBoxEmailFileName.Location = new System.Drawing.Point(248, 241);
            this.textBoxEmailFileName.MaxLength = 300;
            this.textBoxEmailFileName.Name = "textBoxEmailFileName";
            this.textBoxEmailFileName.Size = new System.Drawing.Size(343, 20);
            this.textBoxEmailFileName.TabIndex = 12;
            this.textBoxEmailFileName.Leave += new System.EventHandler(this.textBoxEmailFileName_Leave);
            // 
            // labelEmailFileName
            // 
            this.labelEmailFileName.AutoSize = true;
            this.labelEmailFileName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelEmailFileName.Location = new System.Drawing.Point(84, 244);
            this.labelEmailFileName.Name = "labelEmailFileName";
            this.labelEmailFileName.Size = new System.Drawing.Size(43, 13);
            this.labelEmailFileName.TabIndex = 11;
            this.labelEmailFileName.Text = "Filnamn";
            // 
            // checkBoxEmailSpecifiedPickupDirectory
            // 
            this.checkBoxEmailSpecifiedPickupDirectory.AutoSize = true;
            this.checkBoxEmailSpecifiedPickupDirectory.Location = new System.Drawing.Point(87, 219);
            this.checkBoxEmailSpecifiedPickupDirectory.Name = "checkBoxEmailSpecifiedPickupDirectory";
            this.checkBoxEmailSpecifiedPickupDirectory.Size = new System.Drawing.Size(118, 17);
            this.checkBoxEmailSpecifiedPickupDirectory.TabIndex = 8;
            this.checkBoxEmailSpecifiedPickupDirectory.Text = "Spara e-post som fil";
            this.checkBoxEmailSpecifiedPickupDirectory.UseVisualStyleBackColor = true;
            this.checkBoxEmailSpecifiedPickupDirectory.CheckedChanged += new System.EventHandler(this.checkBoxEmailSpecifiedPickupDirectory_CheckedChanged);
            // 
            // numericUpDownEmailTimeOut
            // 
            this.numericUpDownEmailTimeOut.Location = new System.Drawing.Point(248, 189);
            this.numericUpDownEmailTimeOut.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.numericUpDownEmailTimeOut.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownEmailTimeOut.Name = "numericUpDownEmailTimeOut";
            this.numericUpDownEmailTimeOut.Size = new System.Drawing.Size(51, 20);
            this.numericUpDownEmailTimeOut.TabIndex = 7;
            this.numericUpDownEmailTimeOut.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownEmailTimeOut.ValueChanged += new System.EventHandler(this.numericUpDownEmailTimeOut_ValueChanged);
            // 
            // buttonEmailPickupDirectoryLocation
            // 
            this.buttonEmailPickupDirectoryLocation.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonEmailPickupDirectoryLocation.Location = new System.Drawing.Point(597, 213);
            this.buttonEmailPickupDirectoryLocation.Name = "buttonEmailPickupDirectoryLocation";
            this.buttonEmailPickupDirectoryLocation.Size = new System.Drawing.Size(75, 23);
            this.buttonEmailPickupDirectoryLocation.TabIndex = 10;
            this.buttonEmailPickupDirectoryLocation.Text = "Bläddra";
            this.buttonEmailPickupDirectoryLocation.UseVisualStyleBackColor = true;
            this.buttonEmailPickupDirectoryLocation.Click += new System.EventHandler(this.buttonEmailPickupDirectoryLocation_Click);
            // 
            // labelEmailTimeOut
            // 
            this.labelEmailTimeOut.AutoSize = true;
            this.labelEmailTimeOut.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelEmailTimeOut.Location = new System.Drawing.Point(84, 191);
            this.labelEmailTimeOut.Name = "labelEmailTimeOut";
            this.labelEmailTimeOut.Size = new System.Drawing.Size(106, 13);
            this.labelEmailTimeOut.TabIndex = 6;
            this.labelEmailTimeOut.Text = "Tidsgräns (sekunder)";
            // 
            // textBoxEmailPickupDirectoryLocation
            // 
            this.textBoxEmailPickupDirectoryLocation.Location = new System.Drawing.Point(248, 215);
            this.textBoxEmailPickupDirectoryLocation.MaxLength = 300;
            this.textBoxEmailPickupDirectoryLocation.Name = "textBoxEmailPickupDirectoryLocation";
            this.textBoxEmailPickupDirectoryLocation.Size = new System.Drawing.Size(343, 20);
            this.textBoxEmailPickupDirectoryLocation.TabIndex = 9;
            this.textBoxEmailPickupDirectoryLocation.Leave += new System.EventHandler(this.textBoxEmailPickupDirectoryLocation_Leave);
            // 
            // textBoxEmailSmptServer
            // 
            this.textBoxEmailSmptServer.Location = new System.Drawing.Point(248, 47);
            this.textBoxEmailSmptServer.MaxLength = 300;
            this.textBoxEmailSmptServer.Name = "textBoxEmailSmptServer";
            this.textBoxEmailSmptServer.Size = new System.Drawing.Size(343, 20);
            this.textBoxEmailSmptServer.TabIndex = 0;
            this.textBoxEmailSmptServer.Leave += new System.EventHandler(this.textBoxEmailSmptServer_Leave);
            // 
            // labelEmailSmptServer
            // 
            this.labelEmailSmptServer.AutoSize = true;
            this.labelEmailSmptServer.Location = new System.Drawing.Point(84, 50);
            this.labelEmailSmptServer.Name = "labelEmailSmptServer";
            this.labelEmailSmptServer.Size = new System.Drawing.Size(86, 13);
            this.labelEmailSmptServer.TabIndex = 18;
            this.labelEmailSmptServer.Text = "Utgående server";
            // 
            // textBoxTemp
            // 
            this.textBoxTemp.Location = new System.Drawing.Point(59, -4);
            this.textBoxTemp.Name = "textBoxTemp";
            this.textBoxTemp.Size = new System.Drawing.Size(569, 20);
            this.textBoxTemp.TabIndex = 1;
            this.textBoxTemp.Visible = false;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(581, 477);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 24);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(662, 477);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Avbryt";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(662, -4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // Settings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(749, 515);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxTemp);
            this.Controls.Add(this.tabControlMain);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(765, 553);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(765, 553);
            this.Name = "Settings";
            this.ShowIcon = false;
            this.Text = "Inställningar";
            this.Activated += new System.EventHandler(this.Settings_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Settings_FormClosing);
            this.Load += new System.EventHandler(this.Settings_Load);
            this.tabControlMain.ResumeLayout(false);
            this.tabPageCommon.ResumeLayout(false);
            this.tabPageCommon.PerformLayout();
            this.tabPageSearch.ResumeLayout(false);
            this.tabPageSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUpdateCurrentListMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCustomerSearchHistory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMaxDropDown)).EndInit();
            this.groupBoxAdvancedSearch.ResumeLayout(false);
            this.groupBoxAdvancedSearch.PerformLayout();
            this.tabPageMessage.ResumeLayout(false);
            this.tabPageMessage.PerformLayout();
            this.tabPagePrint.ResumeLayout(false);
            this.tabPagePrint.PerformLayout();
            this.groupBoxPaperFormat.ResumeLayout(false);
            this.groupBoxPaperFormat.PerformLayout();
            this.tabPageOrder.ResumeLayout(false);
            this.tabPageOrder.PerformLayout();
            this.tabPageSaveFile.ResumeLayout(false);
            this.tabPageSaveFile.PerformLayout();
            this.groupBoxPdf.ResumeLayout(false);
            this.groupBoxPdf.PerformLayout();
            this.groupBoxSaveFileFormat.ResumeLayout(false);
            this.groupBoxSaveFileFormat.PerformLayout();
            this.groupBoxSaveFilePath.ResumeLayout(false);
            this.groupBoxSaveFilePath.PerformLayout();
            this.tabPageTextDocument.ResumeLayout(false);
            this.tabPageTextDocument.PerformLayout();
            this.tabPageEmail.ResumeLayout(false);
            this.tabPageEmail.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEmailMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEmailWait)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEmailTimeOut)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
