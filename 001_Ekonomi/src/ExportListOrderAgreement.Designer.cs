namespace Ekonomi
{
    public partial class ExportListOrderAgreement
    {
        private void InitializeComponent()
        {
            this.checkBoxOrderNumber = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderDate = new System.Windows.Forms.CheckBox();
            this.checkBoxFirstBillStart = new System.Windows.Forms.CheckBox();
            this.checkBoxFirstStart = new System.Windows.Forms.CheckBox();
            this.checkBoxCustomerNumber = new System.Windows.Forms.CheckBox();
            this.checkBoxPriceYear = new System.Windows.Forms.CheckBox();
            this.checkBoxEnd = new System.Windows.Forms.CheckBox();
            this.checkBoxPriceMonth = new System.Windows.Forms.CheckBox();
            this.checkBoxBillEnd = new System.Windows.Forms.CheckBox();
            this.checkBoxBillStart = new System.Windows.Forms.CheckBox();
            this.checkBoxStart = new System.Windows.Forms.CheckBox();
            this.checkBoxTemplateName = new System.Windows.Forms.CheckBox();
            this.checkBoxTemplateNumber = new System.Windows.Forms.CheckBox();
            this.checkBoxCustomerName = new System.Windows.Forms.CheckBox();
            this.checkBoxOurReference = new System.Windows.Forms.CheckBox();
            this.checkBoxSupplier = new System.Windows.Forms.CheckBox();
            this.checkBoxCampaign = new System.Windows.Forms.CheckBox();
            this.checkBoxCancelTime = new System.Windows.Forms.CheckBox();
            this.checkBoxBillIntervall = new System.Windows.Forms.CheckBox();
            this.checkBoxLength = new System.Windows.Forms.CheckBox();
            this.checkBoxAmount = new System.Windows.Forms.CheckBox();
            this.checkBoxTotalpriceBill = new System.Windows.Forms.CheckBox();
            this.checkBoxTotalpriceYear = new System.Windows.Forms.CheckBox();
            this.checkBoxTotalpriceMonth = new System.Windows.Forms.CheckBox();
            this.checkBoxPriceBill = new System.Windows.Forms.CheckBox();
            this.checkBoxRenew = new System.Windows.Forms.CheckBox();
            this.checkBoxUpdatePrice = new System.Windows.Forms.CheckBox();
            this.checkBoxOther = new System.Windows.Forms.CheckBox();
            this.checkBoxAgreementReference = new System.Windows.Forms.CheckBox();
            this.checkBoxDescription = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.checkBoxCustomerOrganisationNumber = new System.Windows.Forms.CheckBox();
            this.comboBoxOrderNumber = new System.Windows.Forms.ComboBox();
            this.comboBoxCustomerOrganisationNumber = new System.Windows.Forms.ComboBox();
            this.comboBoxCustomerName = new System.Windows.Forms.ComboBox();
            this.comboBoxCustomerNumber = new System.Windows.Forms.ComboBox();
            this.comboBoxFirstStart = new System.Windows.Forms.ComboBox();
            this.comboBoxFirstBillStart = new System.Windows.Forms.ComboBox();
            this.comboBoxOrderDate = new System.Windows.Forms.ComboBox();
            this.comboBoxTemplateName = new System.Windows.Forms.ComboBox();
            this.comboBoxStart = new System.Windows.Forms.ComboBox();
            this.comboBoxEnd = new System.Windows.Forms.ComboBox();
            this.comboBoxBillStart = new System.Windows.Forms.ComboBox();
            this.comboBoxBillEnd = new System.Windows.Forms.ComboBox();
            this.comboBoxPriceMonth = new System.Windows.Forms.ComboBox();
            this.comboBoxTemplateNumber = new System.Windows.Forms.ComboBox();
            this.comboBoxCancelTime = new System.Windows.Forms.ComboBox();
            this.comboBoxUpdatePrice = new System.Windows.Forms.ComboBox();
            this.comboBoxBillIntervall = new System.Windows.Forms.ComboBox();
            this.comboBoxPriceBill = new System.Windows.Forms.ComboBox();
            this.comboBoxTotalpriceMonth = new System.Windows.Forms.ComboBox();
            this.comboBoxTotalpriceYear = new System.Windows.Forms.ComboBox();
            this.comboBoxTotalpriceBill = new System.Windows.Forms.ComboBox();
            this.comboBoxAmount = new System.Windows.Forms.ComboBox();
            this.comboBoxLength = new System.Windows.Forms.ComboBox();
            this.comboBoxPriceYear = new System.Windows.Forms.ComboBox();
            this.comboBoxRenew = new System.Windows.Forms.ComboBox();
            this.comboBoxSupplier = new System.Windows.Forms.ComboBox();
            this.comboBoxDescription = new System.Windows.Forms.ComboBox();
            this.comboBoxAgreementReference = new System.Windows.Forms.ComboBox();
            this.comboBoxOther = new System.Windows.Forms.ComboBox();
            this.comboBoxCampaign = new System.Windows.Forms.ComboBox();
            this.comboBoxOurReference = new System.Windows.Forms.ComboBox();
            this.groupBoxFile = new System.Windows.Forms.GroupBox();
            this.comboBoxTextType = new System.Windows.Forms.ComboBox();
            this.labelTextType = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxFileType = new System.Windows.Forms.ComboBox();
            this.labelDataType = new System.Windows.Forms.Label();
            this.comboBoxDataType = new System.Windows.Forms.ComboBox();
            this.groupBoxFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxOrderNumber
            // 
            this.checkBoxOrderNumber.AutoSize = true;
            this.checkBoxOrderNumber.Location = new System.Drawing.Point(62, 96);
            this.checkBoxOrderNumber.Name = "checkBoxOrderNumber";
            this.checkBoxOrderNumber.Size = new System.Drawing.Size(89, 17);
            this.checkBoxOrderNumber.TabIndex = 2;
            this.checkBoxOrderNumber.Text = "Ordernummer";
            this.checkBoxOrderNumber.UseVisualStyleBackColor = true;
            this.checkBoxOrderNumber.CheckedChanged += new System.EventHandler(this.checkBoxOrderNumber_CheckedChanged);
            // 
            // checkBoxOrderDate
            // 
            this.checkBoxOrderDate.AutoSize = true;
            this.checkBoxOrderDate.Location = new System.Drawing.Point(62, 121);
            this.checkBoxOrderDate.Name = "checkBoxOrderDate";
            this.checkBoxOrderDate.Size = new System.Drawing.Size(81, 17);
            this.checkBoxOrderDate.TabIndex = 4;
            this.checkBoxOrderDate.Text = "Orderdatum";
            this.checkBoxOrderDate.UseVisualStyleBackColor = true;
            this.checkBoxOrderDate.CheckedChanged += new System.EventHandler(this.checkBoxOrderDate_CheckedChanged);
            // 
            // checkBoxFirstBillStart
            // 
            this.checkBoxFirstBillStart.AutoSize = true;
            this.checkBoxFirstBillStart.Location = new System.Drawing.Point(62, 148);
            this.checkBoxFirstBillStart.Name = "checkBoxFirstBillStart";
            this.checkBoxFirstBillStart.Size = new System.Drawing.Size(120, 17);
            this.checkBoxFirstBillStart.TabIndex = 6;
            this.checkBoxFirstBillStart.Text = "Första fakturadatum";
            this.checkBoxFirstBillStart.UseVisualStyleBackColor = true;
            this.checkBoxFirstBillStart.CheckedChanged += new System.EventHandler(this.checkBoxFirstBillStart_CheckedChanged);
            // 
            // checkBoxFirstStart
            // 
            this.checkBoxFirstStart.AutoSize = true;
            this.checkBoxFirstStart.Location = new System.Drawing.Point(62, 175);
            this.checkBoxFirstStart.Name = "checkBoxFirstStart";
            this.checkBoxFirstStart.Size = new System.Drawing.Size(84, 17);
            this.checkBoxFirstStart.TabIndex = 8;
            this.checkBoxFirstStart.Text = "Avtalsdatum";
            this.checkBoxFirstStart.UseVisualStyleBackColor = true;
            this.checkBoxFirstStart.CheckedChanged += new System.EventHandler(this.checkBoxFirstStart_CheckedChanged);
            // 
            // checkBoxCustomerNumber
            // 
            this.checkBoxCustomerNumber.AutoSize = true;
            this.checkBoxCustomerNumber.Location = new System.Drawing.Point(63, 202);
            this.checkBoxCustomerNumber.Name = "checkBoxCustomerNumber";
            this.checkBoxCustomerNumber.Size = new System.Drawing.Size(88, 17);
            this.checkBoxCustomerNumber.TabIndex = 10;
            this.checkBoxCustomerNumber.Text = "Kundnummer";
            this.checkBoxCustomerNumber.UseVisualStyleBackColor = true;
            this.checkBoxCustomerNumber.CheckedChanged += new System.EventHandler(this.checkBoxCustomerNumber_CheckedChanged);
            // 
            // checkBoxPriceYear
            // 
            this.checkBoxPriceYear.AutoSize = true;
            this.checkBoxPriceYear.Location = new System.Drawing.Point(312, 121);
            this.checkBoxPriceYear.Name = "checkBoxPriceYear";
            this.checkBoxPriceYear.Size = new System.Drawing.Size(55, 17);
            this.checkBoxPriceYear.TabIndex = 36;
            this.checkBoxPriceYear.Text = "Pris år";
            this.checkBoxPriceYear.UseVisualStyleBackColor = true;
            this.checkBoxPriceYear.CheckedChanged += new System.EventHandler(this.checkBoxPriceYear_CheckedChanged);
            // 
            // checkBoxEnd
            // 
            this.checkBoxEnd.AutoSize = true;
            this.checkBoxEnd.Location = new System.Drawing.Point(62, 364);
            this.checkBoxEnd.Name = "checkBoxEnd";
            this.checkBoxEnd.Size = new System.Drawing.Size(103, 17);
            this.checkBoxEnd.TabIndex = 22;
            this.checkBoxEnd.Text = "Avtalsdatum slut";
            this.checkBoxEnd.UseVisualStyleBackColor = true;
            this.checkBoxEnd.CheckedChanged += new System.EventHandler(this.checkBoxEnd_CheckedChanged);
            // 
            // checkBoxPriceMonth
            // 
            this.checkBoxPriceMonth.AutoSize = true;
            this.checkBoxPriceMonth.Location = new System.Drawing.Point(312, 96);
            this.checkBoxPriceMonth.Name = "checkBoxPriceMonth";
            this.checkBoxPriceMonth.Size = new System.Drawing.Size(78, 17);
            this.checkBoxPriceMonth.TabIndex = 34;
            this.checkBoxPriceMonth.Text = "Pris månad";
            this.checkBoxPriceMonth.UseVisualStyleBackColor = true;
            this.checkBoxPriceMonth.CheckedChanged += new System.EventHandler(this.checkBoxPriceMonth_CheckedChanged);
            // 
            // checkBoxBillEnd
            // 
            this.checkBoxBillEnd.AutoSize = true;
            this.checkBoxBillEnd.Location = new System.Drawing.Point(62, 418);
            this.checkBoxBillEnd.Name = "checkBoxBillEnd";
            this.checkBoxBillEnd.Size = new System.Drawing.Size(109, 17);
            this.checkBoxBillEnd.TabIndex = 26;
            this.checkBoxBillEnd.Text = "Nästa faktura slut";
            this.checkBoxBillEnd.UseVisualStyleBackColor = true;
            this.checkBoxBillEnd.CheckedChanged += new System.EventHandler(this.checkBoxBillEnd_CheckedChanged);
            // 
            // checkBoxBillStart
            // 
            this.checkBoxBillStart.AutoSize = true;
            this.checkBoxBillStart.Location = new System.Drawing.Point(62, 391);
            this.checkBoxBillStart.Name = "checkBoxBillStart";
            this.checkBoxBillStart.Size = new System.Drawing.Size(113, 17);
            this.checkBoxBillStart.TabIndex = 24;
            this.checkBoxBillStart.Text = "Nästa faktura start";
            this.checkBoxBillStart.UseVisualStyleBackColor = true;
            this.checkBoxBillStart.CheckedChanged += new System.EventHandler(this.checkBoxBillStart_CheckedChanged);
            // 
            // checkBoxStart
            // 
            this.checkBoxStart.AutoSize = true;
            this.checkBoxStart.Location = new System.Drawing.Point(62, 337);
            this.checkBoxStart.Name = "checkBoxStart";
            this.checkBoxStart.Size = new System.Drawing.Size(107, 17);
            this.checkBoxStart.TabIndex = 20;
            this.checkBoxStart.Text = "Avtalsdatum start";
            this.checkBoxStart.UseVisualStyleBackColor = true;
            this.checkBoxStart.CheckedChanged += new System.EventHandler(this.checkBoxStart_CheckedChanged);
            // 
            // checkBoxTemplateName
            // 
            this.checkBoxTemplateName.AutoSize = true;
            this.checkBoxTemplateName.Location = new System.Drawing.Point(62, 310);
            this.checkBoxTemplateName.Name = "checkBoxTemplateName";
            this.checkBoxTemplateName.Size = new System.Drawing.Size(89, 17);
            this.checkBoxTemplateName.TabIndex = 18;
            this.checkBoxTemplateName.Text = "Produktnamn";
            this.checkBoxTemplateName.UseVisualStyleBackColor = true;
            this.checkBoxTemplateName.CheckedChanged += new System.EventHandler(this.checkBoxTemplateName_CheckedChanged);
            // 
            // checkBoxTemplateNumber
            // 
            this.checkBoxTemplateNumber.AutoSize = true;
            this.checkBoxTemplateNumber.Location = new System.Drawing.Point(62, 283);
            this.checkBoxTemplateNumber.Name = "checkBoxTemplateNumber";
            this.checkBoxTemplateNumber.Size = new System.Drawing.Size(100, 17);
            this.checkBoxTemplateNumber.TabIndex = 16;
            this.checkBoxTemplateNumber.Text = "Produktnummer";
            this.checkBoxTemplateNumber.UseVisualStyleBackColor = true;
            this.checkBoxTemplateNumber.CheckedChanged += new System.EventHandler(this.checkBoxTemplateNumber_CheckedChanged);
            // 
            // checkBoxCustomerName
            // 
            this.checkBoxCustomerName.AutoSize = true;
            this.checkBoxCustomerName.Location = new System.Drawing.Point(62, 229);
            this.checkBoxCustomerName.Name = "checkBoxCustomerName";
            this.checkBoxCustomerName.Size = new System.Drawing.Size(77, 17);
            this.checkBoxCustomerName.TabIndex = 12;
            this.checkBoxCustomerName.Text = "Kundnamn";
            this.checkBoxCustomerName.UseVisualStyleBackColor = true;
            this.checkBoxCustomerName.CheckedChanged += new System.EventHandler(this.checkBoxCustomerName_CheckedChanged);
            // 
            // checkBoxOurReference
            // 
            this.checkBoxOurReference.AutoSize = true;
            this.checkBoxOurReference.Location = new System.Drawing.Point(312, 337);
            this.checkBoxOurReference.Name = "checkBoxOurReference";
            this.checkBoxOurReference.Size = new System.Drawing.Size(83, 17);
            this.checkBoxOurReference.TabIndex = 52;
            this.checkBoxOurReference.Text = "Vår referens";
            this.checkBoxOurReference.UseVisualStyleBackColor = true;
            this.checkBoxOurReference.CheckedChanged += new System.EventHandler(this.checkBoxOurReference_CheckedChanged);
            // 
            // checkBoxSupplier
            // 
            this.checkBoxSupplier.AutoSize = true;
            this.checkBoxSupplier.Location = new System.Drawing.Point(312, 391);
            this.checkBoxSupplier.Name = "checkBoxSupplier";
            this.checkBoxSupplier.Size = new System.Drawing.Size(77, 17);
            this.checkBoxSupplier.TabIndex = 56;
            this.checkBoxSupplier.Text = "Leverantör";
            this.checkBoxSupplier.UseVisualStyleBackColor = true;
            this.checkBoxSupplier.CheckedChanged += new System.EventHandler(this.checkBoxSupplier_CheckedChanged);
            // 
            // checkBoxCampaign
            // 
            this.checkBoxCampaign.AutoSize = true;
            this.checkBoxCampaign.Location = new System.Drawing.Point(312, 364);
            this.checkBoxCampaign.Name = "checkBoxCampaign";
            this.checkBoxCampaign.Size = new System.Drawing.Size(67, 17);
            this.checkBoxCampaign.TabIndex = 54;
            this.checkBoxCampaign.Text = "Kampanj";
            this.checkBoxCampaign.UseVisualStyleBackColor = true;
            this.checkBoxCampaign.CheckedChanged += new System.EventHandler(this.checkBoxCampaign_CheckedChanged);
            // 
            // checkBoxCancelTime
            // 
            this.checkBoxCancelTime.AutoSize = true;
            this.checkBoxCancelTime.Location = new System.Drawing.Point(62, 499);
            this.checkBoxCancelTime.Name = "checkBoxCancelTime";
            this.checkBoxCancelTime.Size = new System.Drawing.Size(99, 17);
            this.checkBoxCancelTime.TabIndex = 32;
            this.checkBoxCancelTime.Text = "Uppsägningstid";
            this.checkBoxCancelTime.UseVisualStyleBackColor = true;
            this.checkBoxCancelTime.CheckedChanged += new System.EventHandler(this.checkBoxCancelTime_CheckedChanged);
            // 
            // checkBoxBillIntervall
            // 
            this.checkBoxBillIntervall.AutoSize = true;
            this.checkBoxBillIntervall.Location = new System.Drawing.Point(62, 472);
            this.checkBoxBillIntervall.Name = "checkBoxBillIntervall";
            this.checkBoxBillIntervall.Size = new System.Drawing.Size(114, 17);
            this.checkBoxBillIntervall.TabIndex = 30;
            this.checkBoxBillIntervall.Text = "Fakturerinsintervall";
            this.checkBoxBillIntervall.UseVisualStyleBackColor = true;
            this.checkBoxBillIntervall.CheckedChanged += new System.EventHandler(this.checkBoxBillIntervall_CheckedChanged);
            // 
            // checkBoxLength
            // 
            this.checkBoxLength.AutoSize = true;
            this.checkBoxLength.Location = new System.Drawing.Point(62, 445);
            this.checkBoxLength.Name = "checkBoxLength";
            this.checkBoxLength.Size = new System.Drawing.Size(66, 17);
            this.checkBoxLength.TabIndex = 28;
            this.checkBoxLength.Text = "Avtalstid";
            this.checkBoxLength.UseVisualStyleBackColor = true;
            this.checkBoxLength.CheckedChanged += new System.EventHandler(this.checkBoxLength_CheckedChanged);
            // 
            // checkBoxAmount
            // 
            this.checkBoxAmount.AutoSize = true;
            this.checkBoxAmount.Location = new System.Drawing.Point(312, 256);
            this.checkBoxAmount.Name = "checkBoxAmount";
            this.checkBoxAmount.Size = new System.Drawing.Size(50, 17);
            this.checkBoxAmount.TabIndex = 46;
            this.checkBoxAmount.Text = "Antal";
            this.checkBoxAmount.UseVisualStyleBackColor = true;
            this.checkBoxAmount.CheckedChanged += new System.EventHandler(this.checkBoxAmount_CheckedChanged);
            // 
            // checkBoxTotalpriceBill
            // 
            this.checkBoxTotalpriceBill.AutoSize = true;
            this.checkBoxTotalpriceBill.Location = new System.Drawing.Point(312, 229);
            this.checkBoxTotalpriceBill.Name = "checkBoxTotalpriceBill";
            this.checkBoxTotalpriceBill.Size = new System.Drawing.Size(131, 17);
            this.checkBoxTotalpriceBill.TabIndex = 44;
            this.checkBoxTotalpriceBill.Text = "Totalpris fakturaperiod";
            this.checkBoxTotalpriceBill.UseVisualStyleBackColor = true;
            this.checkBoxTotalpriceBill.CheckedChanged += new System.EventHandler(this.checkBoxTotalpriceBill_CheckedChanged);
            // 
            // checkBoxTotalpriceYear
            // 
            this.checkBoxTotalpriceYear.AutoSize = true;
            this.checkBoxTotalpriceYear.Location = new System.Drawing.Point(312, 202);
            this.checkBoxTotalpriceYear.Name = "checkBoxTotalpriceYear";
            this.checkBoxTotalpriceYear.Size = new System.Drawing.Size(78, 17);
            this.checkBoxTotalpriceYear.TabIndex = 42;
            this.checkBoxTotalpriceYear.Text = "Totalpris år";
            this.checkBoxTotalpriceYear.UseVisualStyleBackColor = true;
            this.checkBoxTotalpriceYear.CheckedChanged += new System.EventHandler(this.checkBoxTotalpriceYear_CheckedChanged);
            // 
            // checkBoxTotalpriceMonth
            // 
            this.checkBoxTotalpriceMonth.AutoSize = true;
            this.checkBoxTotalpriceMonth.Location = new System.Drawing.Point(312, 175);
            this.checkBoxTotalpriceMonth.Name = "checkBoxTotalpriceMonth";
            this.checkBoxTotalpriceMonth.Size = new System.Drawing.Size(101, 17);
            this.checkBoxTotalpriceMonth.TabIndex = 40;
            this.checkBoxTotalpriceMonth.Text = "Totalpris månad";
            this.checkBoxTotalpriceMonth.UseVisualStyleBackColor = true;
            this.checkBoxTotalpriceMonth.CheckedChanged += new System.EventHandler(this.checkBoxTotalpriceMonth_CheckedChanged);
            // 
            // checkBoxPriceBill
            // 
            this.checkBoxPriceBill.AutoSize = true;
            this.checkBoxPriceBill.Location = new System.Drawing.Point(312, 148);
            this.checkBoxPriceBill.Name = "checkBoxPriceBill";
            this.checkBoxPriceBill.Size = new System.Drawing.Size(108, 17);
            this.checkBoxPriceBill.TabIndex = 38;
            this.checkBoxPriceBill.Text = "Pris fakturaperiod";
            this.checkBoxPriceBill.UseVisualStyleBackColor = true;
            this.checkBoxPriceBill.CheckedChanged += new System.EventHandler(this.checkBoxPriceBill_CheckedChanged);
            // 
            // checkBoxRenew
            // 
            this.checkBoxRenew.AutoSize = true;
            this.checkBoxRenew.Location = new System.Drawing.Point(312, 310);
            this.checkBoxRenew.Name = "checkBoxRenew";
            this.checkBoxRenew.Size = new System.Drawing.Size(115, 17);
            this.checkBoxRenew.TabIndex = 50;
            this.checkBoxRenew.Text = "Förnya automatiskt";
            this.checkBoxRenew.UseVisualStyleBackColor = true;
            this.checkBoxRenew.CheckedChanged += new System.EventHandler(this.checkBoxRenew_CheckedChanged);
            // 
            // checkBoxUpdatePrice
            // 
            this.checkBoxUpdatePrice.AutoSize = true;
            this.checkBoxUpdatePrice.Location = new System.Drawing.Point(312, 283);
            this.checkBoxUpdatePrice.Name = "checkBoxUpdatePrice";
            this.checkBoxUpdatePrice.Size = new System.Drawing.Size(157, 17);
            this.checkBoxUpdatePrice.TabIndex = 48;
            this.checkBoxUpdatePrice.Text = "Uppdatera pris vid förnyelse";
            this.checkBoxUpdatePrice.UseVisualStyleBackColor = true;
            this.checkBoxUpdatePrice.CheckedChanged += new System.EventHandler(this.checkBoxUpdatePrice_CheckedChanged);
            // 
            // checkBoxOther
            // 
            this.checkBoxOther.AutoSize = true;
            this.checkBoxOther.Location = new System.Drawing.Point(312, 472);
            this.checkBoxOther.Name = "checkBoxOther";
            this.checkBoxOther.Size = new System.Drawing.Size(54, 17);
            this.checkBoxOther.TabIndex = 62;
            this.checkBoxOther.Text = "Övrigt";
            this.checkBoxOther.UseVisualStyleBackColor = true;
            this.checkBoxOther.CheckedChanged += new System.EventHandler(this.checkBoxOther_CheckedChanged);
            // 
            // checkBoxAgreementReference
            // 
            this.checkBoxAgreementReference.AutoSize = true;
            this.checkBoxAgreementReference.Location = new System.Drawing.Point(312, 445);
            this.checkBoxAgreementReference.Name = "checkBoxAgreementReference";
            this.checkBoxAgreementReference.Size = new System.Drawing.Size(93, 17);
            this.checkBoxAgreementReference.TabIndex = 60;
            this.checkBoxAgreementReference.Text = "Avtalsreferens";
            this.checkBoxAgreementReference.UseVisualStyleBackColor = true;
            this.checkBoxAgreementReference.CheckedChanged += new System.EventHandler(this.checkBoxAgreementReference_CheckedChanged);
            // 
            // checkBoxDescription
            // 
            this.checkBoxDescription.AutoSize = true;
            this.checkBoxDescription.Location = new System.Drawing.Point(312, 418);
            this.checkBoxDescription.Name = "checkBoxDescription";
            this.checkBoxDescription.Size = new System.Drawing.Size(81, 17);
            this.checkBoxDescription.TabIndex = 58;
            this.checkBoxDescription.Text = "Beskrivning";
            this.checkBoxDescription.UseVisualStyleBackColor = true;
            this.checkBoxDescription.CheckedChanged += new System.EventHandler(this.checkBoxDescription_CheckedChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(378, 524);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 63;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(459, 524);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 64;
            this.buttonCancel.Text = "Avbryt";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // checkBoxCustomerOrganisationNumber
            // 
            this.checkBoxCustomerOrganisationNumber.AutoSize = true;
            this.checkBoxCustomerOrganisationNumber.Location = new System.Drawing.Point(62, 256);
            this.checkBoxCustomerOrganisationNumber.Name = "checkBoxCustomerOrganisationNumber";
            this.checkBoxCustomerOrganisationNumber.Size = new System.Drawing.Size(150, 17);
            this.checkBoxCustomerOrganisationNumber.TabIndex = 14;
            this.checkBoxCustomerOrganisationNumber.Text = "Kundorganisationsnummer";
            this.checkBoxCustomerOrganisationNumber.UseVisualStyleBackColor = true;
            this.checkBoxCustomerOrganisationNumber.CheckedChanged += new System.EventHandler(this.checkBoxCustomerOrganisationNumber_CheckedChanged);
            // 
            // comboBoxOrderNumber
            // 
            this.comboBoxOrderNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOrderNumber.FormattingEnabled = true;
            this.comboBoxOrderNumber.Location = new System.Drawing.Point(12, 92);
            this.comboBoxOrderNumber.Name = "comboBoxOrderNumber";
            this.comboBoxOrderNumber.Size = new System.Drawing.Size(44, 21);
            this.comboBoxOrderNumber.TabIndex = 1;
            this.comboBoxOrderNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxOrderNumber_SelectionChangeCommitted);
            // 
            // comboBoxCustomerOrganisationNumber
            // 
            this.comboBoxCustomerOrganisationNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCustomerOrganisationNumber.FormattingEnabled = true;
            this.comboBoxCustomerOrganisationNumber.Location = new System.Drawing.Point(12, 254);
            this.comboBoxCustomerOrganisationNumber.Name = "comboBoxCustomerOrganisationNumber";
            this.comboBoxCustomerOrganisationNumber.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCustomerOrganisationNumber.TabIndex = 13;
            this.comboBoxCustomerOrganisationNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCustomerOrganisationNumber_SelectionChangeCommitted);
            // 
            // comboBoxCustomerName
            // 
            this.comboBoxCustomerName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCustomerName.FormattingEnabled = true;
            this.comboBoxCustomerName.Location = new System.Drawing.Point(12, 227);
            this.comboBoxCustomerName.Name = "comboBoxCustomerName";
            this.comboBoxCustomerName.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCustomerName.TabIndex = 11;
            this.comboBoxCustomerName.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCustomerName_SelectionChangeCommitted);
            // 
            // comboBoxCustomerNumber
            // 
            this.comboBoxCustomerNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCustomerNumber.FormattingEnabled = true;
            this.comboBoxCustomerNumber.Location = new System.Drawing.Point(12, 200);
            this.comboBoxCustomerNumber.Name = "comboBoxCustomerNumber";
            this.comboBoxCustomerNumber.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCustomerNumber.TabIndex = 9;
            this.comboBoxCustomerNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCustomerNumber_SelectionChangeCommitted);
            // 
            // comboBoxFirstStart
            // 
            this.comboBoxFirstStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFirstStart.FormattingEnabled = true;
            this.comboBoxFirstStart.Location = new System.Drawing.Point(12, 173);
            this.comboBoxFirstStart.Name = "comboBoxFirstStart";
            this.comboBoxFirstStart.Size = new System.Drawing.Size(44, 21);
            this.comboBoxFirstStart.TabIndex = 7;
            this.comboBoxFirstStart.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFirstStart_SelectionChangeCommitted);
            // 
            // comboBoxFirstBillStart
            // 
            this.comboBoxFirstBillStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFirstBillStart.FormattingEnabled = true;
            this.comboBoxFirstBillStart.Location = new System.Drawing.Point(12, 146);
            this.comboBoxFirstBillStart.Name = "comboBoxFirstBillStart";
            this.comboBoxFirstBillStart.Size = new System.Drawing.Size(44, 21);
            this.comboBoxFirstBillStart.TabIndex = 5;
            this.comboBoxFirstBillStart.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFirstBillStart_SelectionChangeCommitted);
            // 
            // comboBoxOrderDate
            // 
            this.comboBoxOrderDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOrderDate.FormattingEnabled = true;
            this.comboBoxOrderDate.Location = new System.Drawing.Point(12, 119);
            this.comboBoxOrderDate.Name = "comboBoxOrderDate";
            this.comboBoxOrderDate.Size = new System.Drawing.Size(44, 21);
            this.comboBoxOrderDate.TabIndex = 3;
            this.comboBoxOrderDate.SelectionChangeCommitted += new System.EventHandler(this.comboBoxOrderDate_SelectionChangeCommitted);
            // 
            // comboBoxTemplateName
            // 
            this.comboBoxTemplateName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTemplateName.FormattingEnabled = true;
            this.comboBoxTemplateName.Location = new System.Drawing.Point(12, 308);
            this.comboBoxTemplateName.Name = "comboBoxTemplateName";
            this.comboBoxTemplateName.Size = new System.Drawing.Size(44, 21);
            this.comboBoxTemplateName.TabIndex = 17;
            this.comboBoxTemplateName.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTemplateName_SelectionChangeCommitted);
            // 
            // comboBoxStart
            // 
            this.comboBoxStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStart.FormattingEnabled = true;
            this.comboBoxStart.Location = new System.Drawing.Point(12, 335);
            this.comboBoxStart.Name = "comboBoxStart";
            this.comboBoxStart.Size = new System.Drawing.Size(44, 21);
            this.comboBoxStart.TabIndex = 19;
            this.comboBoxStart.SelectionChangeCommitted += new System.EventHandler(this.comboBoxStart_SelectionChangeCommitted);
            // 
            // comboBoxEnd
            // 
            this.comboBoxEnd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEnd.FormattingEnabled = true;
            this.comboBoxEnd.Location = new System.Drawing.Point(12, 362);
            this.comboBoxEnd.Name = "comboBoxEnd";
            this.comboBoxEnd.Size = new System.Drawing.Size(44, 21);
            this.comboBoxEnd.TabIndex = 21;
            this.comboBoxEnd.SelectionChangeCommitted += new System.EventHandler(this.comboBoxEnd_SelectionChangeCommitted);
            // 
            // comboBoxBillStart
            // 
            this.comboBoxBillStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBillStart.FormattingEnabled = true;
            this.comboBoxBillStart.Location = new System.Drawing.Point(12, 389);
            this.comboBoxBillStart.Name = "comboBoxBillStart";
            this.comboBoxBillStart.Size = new System.Drawing.Size(44, 21);
            this.comboBoxBillStart.TabIndex = 23;
            this.comboBoxBillStart.SelectionChangeCommitted += new System.EventHandler(this.comboBoxBillStart_SelectionChangeCommitted);
            // 
            // comboBoxBillEnd
            // 
            this.comboBoxBillEnd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBillEnd.FormattingEnabled = true;
            this.comboBoxBillEnd.Location = new System.Drawing.Point(12, 416);
            this.comboBoxBillEnd.Name = "comboBoxBillEnd";
            this.comboBoxBillEnd.Size = new System.Drawing.Size(44, 21);
            this.comboBoxBillEnd.TabIndex = 25;
            this.comboBoxBillEnd.SelectionChangeCommitted += new System.EventHandler(this.comboBoxBillEnd_SelectionChangeCommitted);
            // 
            // comboBoxPriceMonth
            // 
            this.comboBoxPriceMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPriceMonth.FormattingEnabled = true;
            this.comboBoxPriceMonth.Location = new System.Drawing.Point(262, 92);
            this.comboBoxPriceMonth.Name = "comboBoxPriceMonth";
            this.comboBoxPriceMonth.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPriceMonth.TabIndex = 33;
            this.comboBoxPriceMonth.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPriceMonth_SelectionChangeCommitted);
            // 
            // comboBoxTemplateNumber
            // 
            this.comboBoxTemplateNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTemplateNumber.FormattingEnabled = true;
            this.comboBoxTemplateNumber.Location = new System.Drawing.Point(12, 281);
            this.comboBoxTemplateNumber.Name = "comboBoxTemplateNumber";
            this.comboBoxTemplateNumber.Size = new System.Drawing.Size(44, 21);
            this.comboBoxTemplateNumber.TabIndex = 15;
            this.comboBoxTemplateNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTemplateNumber_SelectionChangeCommitted);
            // 
            // comboBoxCancelTime
            // 
            this.comboBoxCancelTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCancelTime.FormattingEnabled = true;
            this.comboBoxCancelTime.Location = new System.Drawing.Point(12, 497);
            this.comboBoxCancelTime.Name = "comboBoxCancelTime";
            this.comboBoxCancelTime.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCancelTime.TabIndex = 31;
            this.comboBoxCancelTime.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCancelTime_SelectionChangeCommitted);
            // 
            // comboBoxUpdatePrice
            // 
            this.comboBoxUpdatePrice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUpdatePrice.FormattingEnabled = true;
            this.comboBoxUpdatePrice.Location = new System.Drawing.Point(262, 281);
            this.comboBoxUpdatePrice.Name = "comboBoxUpdatePrice";
            this.comboBoxUpdatePrice.Size = new System.Drawing.Size(44, 21);
            this.comboBoxUpdatePrice.TabIndex = 47;
            this.comboBoxUpdatePrice.SelectionChangeCommitted += new System.EventHandler(this.comboBoxUpdatePrice_SelectionChangeCommitted);
            // 
            // comboBoxBillIntervall
            // 
            this.comboBoxBillIntervall.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBillIntervall.FormattingEnabled = true;
            this.comboBoxBillIntervall.Location = new System.Drawing.Point(12, 470);
            this.comboBoxBillIntervall.Name = "comboBoxBillIntervall";
            this.comboBoxBillIntervall.Size = new System.Drawing.Size(44, 21);
            this.comboBoxBillIntervall.TabIndex = 29;
            this.comboBoxBillIntervall.SelectionChangeCommitted += new System.EventHandler(this.comboBoxBillIntervall_SelectionChangeCommitted);
            // 
            // comboBoxPriceBill
            // 
            this.comboBoxPriceBill.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPriceBill.FormattingEnabled = true;
            this.comboBoxPriceBill.Location = new System.Drawing.Point(262, 146);
            this.comboBoxPriceBill.Name = "comboBoxPriceBill";
            this.comboBoxPriceBill.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPriceBill.TabIndex = 37;
            this.comboBoxPriceBill.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPriceBill_SelectionChangeCommitted);
            // 
            // comboBoxTotalpriceMonth
            // 
            this.comboBoxTotalpriceMonth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTotalpriceMonth.FormattingEnabled = true;
            this.comboBoxTotalpriceMonth.Location = new System.Drawing.Point(262, 173);
            this.comboBoxTotalpriceMonth.Name = "comboBoxTotalpriceMonth";
            this.comboBoxTotalpriceMonth.Size = new System.Drawing.Size(44, 21);
            this.comboBoxTotalpriceMonth.TabIndex = 39;
            this.comboBoxTotalpriceMonth.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTotalpriceMonth_SelectionChangeCommitted);
            // 
            // comboBoxTotalpriceYear
            // 
            this.comboBoxTotalpriceYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTotalpriceYear.FormattingEnabled = true;
            this.comboBoxTotalpriceYear.Location = new System.Drawing.Point(262, 200);
            this.comboBoxTotalpriceYear.Name = "comboBoxTotalpriceYear";
            this.comboBoxTotalpriceYear.Size = new System.Drawing.Size(44, 21);
            this.comboBoxTotalpriceYear.TabIndex = 41;
            this.comboBoxTotalpriceYear.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTotalpriceYear_SelectionChangeCommitted);
            // 
            // comboBoxTotalpriceBill
            // 
            this.comboBoxTotalpriceBill.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTotalpriceBill.FormattingEnabled = true;
            this.comboBoxTotalpriceBill.Location = new System.Drawing.Point(262, 227);
            this.comboBoxTotalpriceBill.Name = "comboBoxTotalpriceBill";
            this.comboBoxTotalpriceBill.Size = new System.Drawing.Size(44, 21);
            this.comboBoxTotalpriceBill.TabIndex = 43;
            this.comboBoxTotalpriceBill.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTotalpriceBill_SelectionChangeCommitted);
            // 
            // comboBoxAmount
            // 
            this.comboBoxAmount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAmount.FormattingEnabled = true;
            this.comboBoxAmount.Location = new System.Drawing.Point(262, 254);
            this.comboBoxAmount.Name = "comboBoxAmount";
            this.comboBoxAmount.Size = new System.Drawing.Size(44, 21);
            this.comboBoxAmount.TabIndex = 45;
            this.comboBoxAmount.SelectionChangeCommitted += new System.EventHandler(this.comboBoxAmount_SelectionChangeCommitted);
            // 
            // comboBoxLength
            // 
            this.comboBoxLength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLength.FormattingEnabled = true;
            this.comboBoxLength.Location = new System.Drawing.Point(12, 443);
            this.comboBoxLength.Name = "comboBoxLength";
            this.comboBoxLength.Size = new System.Drawing.Size(44, 21);
            this.comboBoxLength.TabIndex = 27;
            this.comboBoxLength.SelectionChangeCommitted += new System.EventHandler(this.comboBoxLength_SelectionChangeCommitted);
            // 
            // comboBoxPriceYear
            // 
            this.comboBoxPriceYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPriceYear.FormattingEnabled = true;
            this.comboBoxPriceYear.Location = new System.Drawing.Point(262, 119);
            this.comboBoxPriceYear.Name = "comboBoxPriceYear";
            this.comboBoxPriceYear.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPriceYear.TabIndex = 35;
            this.comboBoxPriceYear.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPriceYear_SelectionChangeCommitted);
            // 
            // comboBoxRenew
            // 
            this.comboBoxRenew.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRenew.FormattingEnabled = true;
            this.comboBoxRenew.Location = new System.Drawing.Point(262, 308);
            this.comboBoxRenew.Name = "comboBoxRenew";
            this.comboBoxRenew.Size = new System.Drawing.Size(44, 21);
            this.comboBoxRenew.TabIndex = 49;
            this.comboBoxRenew.SelectionChangeCommitted += new System.EventHandler(this.comboBoxRenew_SelectionChangeCommitted);
            // 
            // comboBoxSupplier
            // 
            this.comboBoxSupplier.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSupplier.FormattingEnabled = true;
            this.comboBoxSupplier.Location = new System.Drawing.Point(262, 389);
            this.comboBoxSupplier.Name = "comboBoxSupplier";
            this.comboBoxSupplier.Size = new System.Drawing.Size(44, 21);
            this.comboBoxSupplier.TabIndex = 55;
            this.comboBoxSupplier.SelectionChangeCommitted += new System.EventHandler(this.comboBoxSupplier_SelectionChangeCommitted);
            // 
            // comboBoxDescription
            // 
            this.comboBoxDescription.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDescription.FormattingEnabled = true;
            this.comboBoxDescription.Location = new System.Drawing.Point(262, 416);
            this.comboBoxDescription.Name = "comboBoxDescription";
            this.comboBoxDescription.Size = new System.Drawing.Size(44, 21);
            this.comboBoxDescription.TabIndex = 57;
            this.comboBoxDescription.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDescription_SelectionChangeCommitted);
            // 
            // comboBoxAgreementReference
            // 
            this.comboBoxAgreementReference.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAgreementReference.FormattingEnabled = true;
            this.comboBoxAgreementReference.Location = new System.Drawing.Point(262, 443);
            this.comboBoxAgreementReference.Name = "comboBoxAgreementReference";
            this.comboBoxAgreementReference.Size = new System.Drawing.Size(44, 21);
            this.comboBoxAgreementReference.TabIndex = 59;
            this.comboBoxAgreementReference.SelectionChangeCommitted += new System.EventHandler(this.comboBoxAgreementReference_SelectionChangeCommitted);
            // 
            // comboBoxOther
            // 
            this.comboBoxOther.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOther.FormattingEnabled = true;
            this.comboBoxOther.Location = new System.Drawing.Point(262, 470);
            this.comboBoxOther.Name = "comboBoxOther";
            this.comboBoxOther.Size = new System.Drawing.Size(44, 21);
            this.comboBoxOther.TabIndex = 61;
            this.comboBoxOther.SelectionChangeCommitted += new System.EventHandler(this.comboBoxOther_SelectionChangeCommitted);
            // 
            // comboBoxCampaign
            // 
            this.comboBoxCampaign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCampaign.FormattingEnabled = true;
            this.comboBoxCampaign.Location = new System.Drawing.Point(262, 362);
            this.comboBoxCampaign.Name = "comboBoxCampaign";
            this.comboBoxCampaign.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCampaign.TabIndex = 53;
            this.comboBoxCampaign.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCampaign_SelectionChangeCommitted);
            // 
            // comboBoxOurReference
            // 
            this.comboBoxOurReference.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOurReference.FormattingEnabled = true;
            this.comboBoxOurReference.Location = new System.Drawing.Point(262, 335);
            this.comboBoxOurReference.Name = "comboBoxOurReference";
            this.comboBoxOurReference.Size = new System.Drawing.Size(44, 21);
            this.comboBoxOurReference.TabIndex = 51;
            this.comboBoxOurReference.SelectionChangeCommitted += new System.EventHandler(this.comboBoxOurReference_SelectionChangeCommitted);
            // 
            // groupBoxFile
            // 
            this.groupBoxFile.Controls.Add(this.comboBoxTextType);
            this.groupBoxFile.Controls.Add(this.labelTextType);
            this.groupBoxFile.Controls.Add(this.label1);
            this.groupBoxFile.Controls.Add(this.comboBoxFileType);
            this.groupBoxFile.Controls.Add(this.labelDataType);
            this.groupBoxFile.Controls.Add(this.comboBoxDataType);
            this.groupBoxFile.Location = new System.Drawing.Point(12, 12);
            this.groupBoxFile.Name = "groupBoxFile";
            this.groupBoxFile.Size = new System.Drawing.Size(522, 74);
            this.groupBoxFile.TabIndex = 0;
            this.groupBoxFile.TabStop = false;
            this.groupBoxFile.Text = "Filformat";
            // 
            // comboBoxTextType
            // 
            this.comboBoxTextType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTextType.FormattingEnabled = true;
            this.comboBoxTextType.Location = new System.Drawing.Point(67, 46);
            this.comboBoxTextType.Name = "comboBoxTextType";
            this.comboBoxTextType.Size = new System.Drawing.Size(164, 21);
            this.comboBoxTextType.TabIndex = 2;
            this.comboBoxTextType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTextType_SelectionChangeCommitted);
            // 
            // labelTextType
            // 
            this.labelTextType.AutoSize = true;
            this.labelTextType.Location = new System.Drawing.Point(9, 49);
            this.labelTextType.Name = "labelTextType";
            this.labelTextType.Size = new System.Drawing.Size(52, 13);
            this.labelTextType.TabIndex = 4;
            this.labelTextType.Text = "Avgränsa";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(242, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Filtyp";
            // 
            // comboBoxFileType
            // 
            this.comboBoxFileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFileType.FormattingEnabled = true;
            this.comboBoxFileType.Location = new System.Drawing.Point(279, 19);
            this.comboBoxFileType.Name = "comboBoxFileType";
            this.comboBoxFileType.Size = new System.Drawing.Size(58, 21);
            this.comboBoxFileType.TabIndex = 1;
            this.comboBoxFileType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFileType_SelectionChangeCommitted);
            // 
            // labelDataType
            // 
            this.labelDataType.AutoSize = true;
            this.labelDataType.Location = new System.Drawing.Point(9, 22);
            this.labelDataType.Name = "labelDataType";
            this.labelDataType.Size = new System.Drawing.Size(25, 13);
            this.labelDataType.TabIndex = 1;
            this.labelDataType.Text = "Typ";
            // 
            // comboBoxDataType
            // 
            this.comboBoxDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDataType.FormattingEnabled = true;
            this.comboBoxDataType.Location = new System.Drawing.Point(67, 19);
            this.comboBoxDataType.Name = "comboBoxDataType";
            this.comboBoxDataType.Size = new System.Drawing.Size(164, 21);
            this.comboBoxDataType.TabIndex = 0;
            this.comboBoxDataType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDataType_SelectionChangeCommitted);
            // 
            // ExportListOrderAgreement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(546, 559);
            this.Controls.Add(this.groupBoxFile);
            this.Controls.Add(this.comboBoxSupplier);
            this.Controls.Add(this.comboBoxDescription);
            this.Controls.Add(this.comboBoxAgreementReference);
            this.Controls.Add(this.comboBoxOther);
            this.Controls.Add(this.comboBoxCampaign);
            this.Controls.Add(this.comboBoxOurReference);
            this.Controls.Add(this.comboBoxRenew);
            this.Controls.Add(this.comboBoxCancelTime);
            this.Controls.Add(this.comboBoxUpdatePrice);
            this.Controls.Add(this.comboBoxBillIntervall);
            this.Controls.Add(this.comboBoxPriceBill);
            this.Controls.Add(this.comboBoxTotalpriceMonth);
            this.Controls.Add(this.comboBoxTotalpriceYear);
            this.Controls.Add(this.comboBoxTotalpriceBill);
            this.Controls.Add(this.comboBoxAmount);
            this.Controls.Add(this.comboBoxLength);
            this.Controls.Add(this.comboBoxPriceYear);
            this.Controls.Add(this.comboBoxTemplateName);
            this.Controls.Add(this.comboBoxStart);
            this.Controls.Add(this.comboBoxEnd);
            this.Controls.Add(this.comboBoxBillStart);
            this.Controls.Add(this.comboBoxBillEnd);
            this.Controls.Add(this.comboBoxPriceMonth);
            this.Controls.Add(this.comboBoxTemplateNumber);
            this.Controls.Add(this.comboBoxOrderDate);
            this.Controls.Add(this.comboBoxFirstBillStart);
            this.Controls.Add(this.comboBoxFirstStart);
            this.Controls.Add(this.comboBoxCustomerNumber);
            this.Controls.Add(this.comboBoxCustomerName);
            this.Controls.Add(this.comboBoxCustomerOrganisationNumber);
            this.Controls.Add(this.comboBoxOrderNumber);
            this.Controls.Add(this.checkBoxCustomerOrganisationNumber);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkBoxDescription);
            this.Controls.Add(this.checkBoxAgreementReference);
            this.Controls.Add(this.checkBoxOther);
            this.Controls.Add(this.checkBoxRenew);
            this.Controls.Add(this.checkBoxUpdatePrice);
            this.Controls.Add(this.checkBoxPriceBill);
            this.Controls.Add(this.checkBoxTotalpriceMonth);
            this.Controls.Add(this.checkBoxTotalpriceYear);
            this.Controls.Add(this.checkBoxTotalpriceBill);
            this.Controls.Add(this.checkBoxAmount);
            this.Controls.Add(this.checkBoxLength);
            this.Controls.Add(this.checkBoxBillIntervall);
            this.Controls.Add(this.checkBoxCancelTime);
            this.Controls.Add(this.checkBoxCampaign);
            this.Controls.Add(this.checkBoxSupplier);
            this.Controls.Add(this.checkBoxOurReference);
            this.Controls.Add(this.checkBoxCustomerName);
            this.Controls.Add(this.checkBoxTemplateNumber);
            this.Controls.Add(this.checkBoxTemplateName);
            this.Controls.Add(this.checkBoxStart);
            this.Controls.Add(this.checkBoxBillStart);
            this.Controls.Add(this.checkBoxBillEnd);
            this.Controls.Add(this.checkBoxPriceMonth);
            this.Controls.Add(this.checkBoxEnd);
            this.Controls.Add(this.checkBoxPriceYear);
            this.Controls.Add(this.checkBoxCustomerNumber);
            this.Controls.Add(this.checkBoxFirstStart);
            this.Controls.Add(this.checkBoxFirstBillStart);
            this.Controls.Add(this.checkBoxOrderDate);
            this.Controls.Add(this.checkBoxOrderNumber);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(562, 597);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(562, 597);
            this.Name = "ExportListOrderAgreement";
            this.ShowIcon = false;
            this.Text = "Exportera lista";
            this.Activated += new System.EventHandler(this.ExportListOrderAgreement_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportListOrderAgreement_FormClosing);
            this.Load += new System.EventHandler(this.ExportListOrderAgreement_Load);
            this.groupBoxFile.ResumeLayout(false);
            this.groupBoxFile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
