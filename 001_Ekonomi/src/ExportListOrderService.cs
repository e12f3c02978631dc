/*
 * Lays out a fixed-size dialog pairing each order field's combo box with a checkbox.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing.Imaging;

namespace Ekonomi
{
    public partial class ExportListOrderService : Form
    {
            /// <summary>
            /// Layout stays suspended until every control is configured, then resumes once.
            /// </summary>
            private void InitializeComponent()
        {
            this.groupBoxFile = new System.Windows.Forms.GroupBox();
            this.comboBoxTextType = new System.Windows.Forms.ComboBox();
            this.labelTextType = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxFileType = new System.Windows.Forms.ComboBox();
            this.labelDataType = new System.Windows.Forms.Label();
            this.comboBoxDataType = new System.Windows.Forms.ComboBox();
            this.comboBoxTemplateName = new System.Windows.Forms.ComboBox();
            this.comboBoxTemplateNumber = new System.Windows.Forms.ComboBox();
            this.comboBoxOrderDate = new System.Windows.Forms.ComboBox();
            this.comboBoxCustomerNumber = new System.Windows.Forms.ComboBox();
            this.comboBoxCustomerName = new System.Windows.Forms.ComboBox();
            this.comboBoxCustomerOrganisationNumber = new System.Windows.Forms.ComboBox();
            this.comboBoxOrderNumber = new System.Windows.Forms.ComboBox();
            this.checkBoxCustomerOrganisationNumber = new System.Windows.Forms.CheckBox();
            this.checkBoxCustomerName = new System.Windows.Forms.CheckBox();
            this.checkBoxTemplateNumber = new System.Windows.Forms.CheckBox();
            this.checkBoxTemplateName = new System.Windows.Forms.CheckBox();
            this.checkBoxCustomerNumber = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderDate = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderNumber = new System.Windows.Forms.CheckBox();
            this.comboBoxSupplier = new System.Windows.Forms.ComboBox();
            this.comboBoxDescription = new System.Windows.Forms.ComboBox();
            this.comboBoxAgreementReference = new System.Windows.Forms.ComboBox();
            this.comboBoxOther = new System.Windows.Forms.ComboBox();
            this.comboBoxCampaign = new System.Windows.Forms.ComboBox();
            this.comboBoxOurReference = new System.Windows.Forms.ComboBox();
            this.comboBoxTotalprice = new System.Windows.Forms.ComboBox();
            this.comboBoxAmount = new System.Windows.Forms.ComboBox();
            this.comboBoxPrice = new System.Windows.Forms.ComboBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.checkBoxDescription = new System.Windows.Forms.CheckBox();
            this.checkBoxAgreementReference = new System.Windows.Forms.CheckBox();
            this.checkBoxOther = new System.Windows.Forms.CheckBox();
            this.checkBoxTotalprice = new System.Windows.Forms.CheckBox();
            this.checkBoxAmount = new System.Windows.Forms.CheckBox();
            this.checkBoxCampaign = new System.Windows.Forms.CheckBox();
            this.checkBoxSupplier = new System.Windows.Forms.CheckBox();
            this.checkBoxOurReference = new System.Windows.Forms.CheckBox();
            this.checkBoxPrice = new System.Windows.Forms.CheckBox();
            this.groupBoxFile.SuspendLayout();
            this.SuspendLayout();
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
            this.groupBoxFile.Size = new System.Drawing.Size(497, 74);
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
            this.label1.TabIndex = 5;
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
            this.labelDataType.TabIndex = 3;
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
            // comboBoxTemplateName
            // 
            this.comboBoxTemplateName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTemplateName.FormattingEnabled = true;
            this.comboBoxTemplateName.Location = new System.Drawing.Point(12, 254);
            this.comboBoxTemplateName.Name = "comboBoxTemplateName";
            this.comboBoxTemplateName.Size = new System.Drawing.Size(44, 21);
            this.comboBoxTemplateName.TabIndex = 13;
            this.comboBoxTemplateName.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTemplateName_SelectionChangeCommitted);
            // 
            // comboBoxTemplateNumber
            // 
            this.comboBoxTemplateNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTemplateNumber.FormattingEnabled = true;
            this.comboBoxTemplateNumber.Location = new System.Drawing.Point(12, 227);
            this.comboBoxTemplateNumber.Name = "comboBoxTemplateNumber";
            this.comboBoxTemplateNumber.Size = new System.Drawing.Size(44, 21);
            this.comboBoxTemplateNumber.TabIndex = 11;
            this.comboBoxTemplateNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTemplateNumber_SelectionChangeCommitted);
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
            // comboBoxCustomerNumber
            // 
            this.comboBoxCustomerNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCustomerNumber.FormattingEnabled = true;
            this.comboBoxCustomerNumber.Location = new System.Drawing.Point(12, 146);
            this.comboBoxCustomerNumber.Name = "comboBoxCustomerNumber";
            this.comboBoxCustomerNumber.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCustomerNumber.TabIndex = 5;
            this.comboBoxCustomerNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCustomerNumber_SelectionChangeCommitted);
            // 
            // comboBoxCustomerName
            // 
            this.comboBoxCustomerName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCustomerName.FormattingEnabled = true;
            this.comboBoxCustomerName.Location = new System.Drawing.Point(12, 173);
            this.comboBoxCustomerName.Name = "comboBoxCustomerName";
            this.comboBoxCustomerName.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCustomerName.TabIndex = 7;
            this.comboBoxCustomerName.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCustomerName_SelectionChangeCommitted);
            // 
            // comboBoxCustomerOrganisationNumber
            // 
            this.comboBoxCustomerOrganisationNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCustomerOrganisationNumber.FormattingEnabled = true;
            this.comboBoxCustomerOrganisationNumber.Location = new System.Drawing.Point(12, 200);
            this.comboBoxCustomerOrganisationNumber.Name = "comboBoxCustomerOrganisationNumber";
            this.comboBoxCustomerOrganisationNumber.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCustomerOrganisationNumber.TabIndex = 9;
            this.comboBoxCustomerOrganisationNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCustomerOrganisationNumber_SelectionChangeCommitted);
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
            // checkBoxCustomerOrganisationNumber
            // 
            this.checkBoxCustomerOrganisationNumber.AutoSize = true;
            this.checkBoxCustomerOrganisationNumber.Location = new System.Drawing.Point(62, 202);
            this.checkBoxCustomerOrganisationNumber.Name = "checkBoxCustomerOrganisationNumber";
            this.checkBoxCustomerOrganisationNumber.Size = new System.Drawing.Size(150, 17);
            this.checkBoxCustomerOrganisationNumber.TabIndex = 10;
            this.checkBoxCustomerOrganisationNumber.Text = "Kundorganisationsnummer";
            this.checkBoxCustomerOrganisationNumber.UseVisualStyleBackColor = true;
            this.checkBoxCustomerOrganisationNumber.CheckedChanged += new System.EventHandler(this.checkBoxCustomerOrganisationNumber_CheckedChanged);
            // 
            // checkBoxCustomerName
            // 
            this.checkBoxCustomerName.AutoSize = true;
            this.checkBoxCustomerName.Location = new System.Drawing.Point(62, 175);
            this.checkBoxCustomerName.Name = "checkBoxCustomerName";
            this.checkBoxCustomerName.Size = new System.Drawing.Size(77, 17);
            this.checkBoxCustomerName.TabIndex = 8;
            this.checkBoxCustomerName.Text = "Kundnamn";
            this.checkBoxCustomerName.UseVisualStyleBackColor = true;
            this.checkBoxCustomerName.CheckedChanged += new System.EventHandler(this.checkBoxCustomerName_CheckedChanged);
            // 
            // checkBoxTemplateNumber
            // 
            this.checkBoxTemplateNumber.AutoSize = true;
            this.checkBoxTemplateNumber.Location = new System.Drawing.Point(62, 229);
            this.checkBoxTemplateNumber.Name = "checkBoxTemplateNumber";
            this.checkBoxTemplateNumber.Size = new System.Drawing.Size(100, 17);
            this.checkBoxTemplateNumber.TabIndex = 12;
            this.checkBoxTemplateNumber.Text = "Produktnummer";
            this.checkBoxTemplateNumber.UseVisualStyleBackColor = true;
            this.checkBoxTemplateNumber.CheckedChanged += new System.EventHandler(this.checkBoxTemplateNumber_CheckedChanged);
            // 
            // checkBoxTemplateName
            // 
            this.checkBoxTemplateName.AutoSize = true;
            this.checkBoxTemplateName.Location = new System.Drawing.Point(62, 256);
            this.checkBoxTemplateName.Name = "checkBoxTemplateName";
            this.checkBoxTemplateName.Size = new System.Drawing.Size(89, 17);
            this.checkBoxTemplateName.TabIndex = 14;
            this.checkBoxTemplateName.Text = "Produktnamn";
            this.checkBoxTemplateName.UseVisualStyleBackColor = true;
            this.checkBoxTemplateName.CheckedChanged += new System.EventHandler(this.checkBoxTemplateName_CheckedChanged);
            // 
            // checkBoxCustomerNumber
            // 
            this.checkBoxCustomerNumber.AutoSize = true;
            this.checkBoxCustomerNumber.Location = new System.Drawing.Point(63, 148);
            this.checkBoxCustomerNumber.Name = "checkBoxCustomerNumber";
            this.checkBoxCustomerNumber.Size = new System.Drawing.Size(88, 17);
            this.checkBoxCustomerNumber.TabIndex = 6;
            this.checkBoxCustomerNumber.Text = "Kundnummer";
            this.checkBoxCustomerNumber.UseVisualStyleBackColor = true;
            this.checkBoxCustomerNumber.CheckedChanged += new System.EventHandler(this.checkBoxCustomerNumber_CheckedChanged);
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
            // comboBoxSupplier
            // 
            this.comboBoxSupplier.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSupplier.FormattingEnabled = true;
            this.comboBoxSupplier.Location = new System.Drawing.Point(264, 227);
            this.comboBoxSupplier.Name = "comboBoxSupplier";
            this.comboBoxSupplier.Size = new System.Drawing.Size(44, 21);
            this.comboBoxSupplier.TabIndex = 27;
            this.comboBoxSupplier.SelectionChangeCommitted += new System.EventHandler(this.comboBoxSupplier_SelectionChangeCommitted);
            // 
            // comboBoxDescription
            // 
            this.comboBoxDescription.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDescription.FormattingEnabled = true;
            this.comboBoxDescription.Location = new System.Drawing.Point(264, 254);
            this.comboBoxDescription.Name = "comboBoxDescription";
            this.comboBoxDescription.Size = new System.Drawing.Size(44, 21);
            this.comboBoxDescription.TabIndex = 29;
            this.comboBoxDescription.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDescription_SelectionChangeCommitted);
            // 
            // comboBoxAgreementReference
            // 
            this.comboBoxAgreementReference.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAgreementReference.FormattingEnabled = true;
            this.comboBoxAgreementReference.Location = new System.Drawing.Point(12, 281);
            this.comboBoxAgreementReference.Name = "comboBoxAgreementReference";
            this.comboBoxAgreementReference.Size = new System.Drawing.Size(44, 21);
            this.comboBoxAgreementReference.TabIndex = 15;
            this.comboBoxAgreementReference.SelectionChangeCommitted += new System.EventHandler(this.comboBoxAgreementReference_SelectionChangeCommitted);
            // 
            // comboBoxOther
            // 
            this.comboBoxOther.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOther.FormattingEnabled = true;
            this.comboBoxOther.Location = new System.Drawing.Point(264, 281);
            this.comboBoxOther.Name = "comboBoxOther";
            this.comboBoxOther.Size = new System.Drawing.Size(44, 21);
            this.comboBoxOther.TabIndex = 31;
            this.comboBoxOther.SelectionChangeCommitted += new System.EventHandler(this.comboBoxOther_SelectionChangeCommitted);
            // 
            // comboBoxCampaign
            // 
            this.comboBoxCampaign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCampaign.FormattingEnabled = true;
            this.comboBoxCampaign.Location = new System.Drawing.Point(264, 200);
            this.comboBoxCampaign.Name = "comboBoxCampaign";
            this.comboBoxCampaign.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCampaign.TabIndex = 25;
            this.comboBoxCampaign.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCampaign_SelectionChangeCommitted);
            // 
            // comboBoxOurReference
            // 
            this.comboBoxOurReference.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOurReference.FormattingEnabled = true;
            this.comboBoxOurReference.Location = new System.Drawing.Point(264, 173);
            this.comboBoxOurReference.Name = "comboBoxOurReference";
            this.comboBoxOurReference.Size = new System.Drawing.Size(44, 21);
            this.comboBoxOurReference.TabIndex = 23;
            this.comboBoxOurReference.SelectionChangeCommitted += new System.EventHandler(this.comboBoxOurReference_SelectionChangeCommitted);
            // 
            // comboBoxTotalprice
            // 
            this.comboBoxTotalprice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTotalprice.FormattingEnabled = true;
            this.comboBoxTotalprice.Location = new System.Drawing.Point(264, 119);
            this.comboBoxTotalprice.Name = "comboBoxTotalprice";
            this.comboBoxTotalprice.Size = new System.Drawing.Size(44, 21);
            this.comboBoxTotalprice.TabIndex = 19;
            this.comboBoxTotalprice.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTotalprice_SelectionChangeCommitted);
            // 
            // comboBoxAmount
            // 
            this.comboBoxAmount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAmount.FormattingEnabled = true;
            this.comboBoxAmount.Location = new System.Drawing.Point(264, 146);
            this.comboBoxAmount.Name = "comboBoxAmount";
            this.comboBoxAmount.Size = new System.Drawing.Size(44, 21);
            this.comboBoxAmount.TabIndex = 21;
            this.comboBoxAmount.SelectionChangeCommitted += new System.EventHandler(this.comboBoxAmount_SelectionChangeCommitted);
            // 
            // comboBoxPrice
            // 
            this.comboBoxPrice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPrice.FormattingEnabled = true;
            this.comboBoxPrice.Location = new System.Drawing.Point(264, 92);
            this.comboBoxPrice.Name = "comboBoxPrice";
            this.comboBoxPrice.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPrice.TabIndex = 17;
            this.comboBoxPrice.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPrice_SelectionChangeCommitted);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(434, 315);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 34;
            this.buttonCancel.Text = "Avbryt";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(353, 315);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 33;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // checkBoxDescription
            // 
            this.checkBoxDescription.AutoSize = true;
            this.checkBoxDescription.Location = new System.Drawing.Point(314, 256);
            this.checkBoxDescription.Name = "checkBoxDescription";
            this.checkBoxDescription.Size = new System.Drawing.Size(81, 17);
            this.checkBoxDescription.TabIndex = 30;
            this.checkBoxDescription.Text = "Beskrivning";
            this.checkBoxDescription.UseVisualStyleBackColor = true;
            this.checkBoxDescription.CheckedChanged += new System.EventHandler(this.checkBoxDescription_CheckedChanged);
            // 
            // checkBoxAgreementReference
            // 
            this.checkBoxAgreementReference.AutoSize = true;
            this.checkBoxAgreementReference.Location = new System.Drawing.Point(62, 283);
            this.checkBoxAgreementReference.Name = "checkBoxAgreementReference";
            this.checkBoxAgreementReference.Size = new System.Drawing.Size(93, 17);
            this.checkBoxAgreementReference.TabIndex = 16;
            this.checkBoxAgreementReference.Text = "Avtalsreferens";
            this.checkBoxAgreementReference.UseVisualStyleBackColor = true;
            this.checkBoxAgreementReference.CheckedChanged += new System.EventHandler(this.checkBoxAgreementReference_CheckedChanged);
            // 
            // checkBoxOther
            // 
            this.checkBoxOther.AutoSize = true;
            this.checkBoxOther.Location = new System.Drawing.Point(314, 283);
            this.checkBoxOther.Name = "checkBoxOther";
            this.checkBoxOther.Size = new System.Drawing.Size(54, 17);
            this.checkBoxOther.TabIndex = 32;
            this.checkBoxOther.Text = "Övrigt";
            this.checkBoxOther.UseVisualStyleBackColor = true;
            this.checkBoxOther.CheckedChanged += new System.EventHandler(this.checkBoxOther_CheckedChanged);
            // 
            // checkBoxTotalprice
            // 
            this.checkBoxTotalprice.AutoSize = true;
            this.checkBoxTotalprice.Location = new System.Drawing.Point(314, 121);
            this.checkBoxTotalprice.Name = "checkBoxTotalprice";
            this.checkBoxTotalprice.Size = new System.Drawing.Size(82, 17);
            this.checkBoxTotalprice.TabIndex = 20;
            this.checkBoxTotalprice.Text = "Totalbelopp";
            this.checkBoxTotalprice.UseVisualStyleBackColor = true;
            this.checkBoxTotalprice.CheckedChanged += new System.EventHandler(this.checkBoxTotalprice_CheckedChanged);
            // 
            // checkBoxAmount
            // 
            this.checkBoxAmount.AutoSize = true;
            this.checkBoxAmount.Location = new System.Drawing.Point(314, 148);
            this.checkBoxAmount.Name = "checkBoxAmount";
            this.checkBoxAmount.Size = new System.Drawing.Size(50, 17);
            this.checkBoxAmount.TabIndex = 22;
            this.checkBoxAmount.Text = "Antal";
            this.checkBoxAmount.UseVisualStyleBackColor = true;
            this.checkBoxAmount.CheckedChanged += new System.EventHandler(this.checkBoxAmount_CheckedChanged);
            // 
            // checkBoxCampaign
            // 
            this.checkBoxCampaign.AutoSize = true;
            this.checkBoxCampaign.Location = new System.Drawing.Point(314, 202);
            this.checkBoxCampaign.Name = "checkBoxCampaign";
            this.checkBoxCampaign.Size = new System.Drawing.Size(67, 17);
            this.checkBoxCampaign.TabIndex = 26;
            this.checkBoxCampaign.Text = "Kampanj";
            this.checkBoxCampaign.UseVisualStyleBackColor = true;
            this.checkBoxCampaign.CheckedChanged += new System.EventHandler(this.checkBoxCampaign_CheckedChanged);
            // 
            // checkBoxSupplier
            // 
            this.checkBoxSupplier.AutoSize = true;
            this.checkBoxSupplier.Location = new System.Drawing.Point(314, 229);
            this.checkBoxSupplier.Name = "checkBoxSupplier";
            this.checkBoxSupplier.Size = new System.Drawing.Size(77, 17);
            this.checkBoxSupplier.TabIndex = 28;
            this.checkBoxSupplier.Text = "Leverantör";
            this.checkBoxSupplier.UseVisualStyleBackColor = true;
            this.checkBoxSupplier.CheckedChanged += new System.EventHandler(this.checkBoxSupplier_CheckedChanged);
            // 
            // checkBoxOurReference
            // 
            this.checkBoxOurReference.AutoSize = true;
            this.checkBoxOurReference.Location = new System.Drawing.Point(314, 175);
            this.checkBoxOurReference.Name = "checkBoxOurReference";
            this.checkBoxOurReference.Size = new System.Drawing.Size(83, 17);
            this.checkBoxOurReference.TabIndex = 24;
            this.checkBoxOurReference.Text = "Vår referens";
            this.checkBoxOurReference.UseVisualStyleBackColor = true;
            this.checkBoxOurReference.CheckedChanged += new System.EventHandler(this.checkBoxOurReference_CheckedChanged);
            // 
            // checkBoxPrice
            // 
            this.checkBoxPrice.AutoSize = true;
            this.checkBoxPrice.Location = new System.Drawing.Point(314, 96);
            this.checkBoxPrice.Name = "checkBoxPrice";
            this.checkBoxPrice.Size = new System.Drawing.Size(59, 17);
            this.checkBoxPrice.TabIndex = 18;
            this.checkBoxPrice.Text = "Belopp";
            this.checkBoxPrice.UseVisualStyleBackColor = true;
            this.checkBoxPrice.CheckedChanged += new System.EventHandler(this.checkBoxPrice_CheckedChanged);
            // 
            // ExportListOrderService
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(521, 350);
            this.Controls.Add(this.comboBoxSupplier);
            this.Controls.Add(this.comboBoxDescription);
            this.Controls.Add(this.comboBoxAgreementReference);
            this.Controls.Add(this.comboBoxOther);
            this.Controls.Add(this.comboBoxCampaign);
            this.Controls.Add(this.comboBoxOurReference);
            this.Controls.Add(this.comboBoxTotalprice);
            this.Controls.Add(this.comboBoxAmount);
            this.Controls.Add(this.comboBoxPrice);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkBoxDescription);
            this.Controls.Add(this.checkBoxAgreementReference);
            this.Controls.Add(this.checkBoxOther);
            this.Controls.Add(this.checkBoxTotalprice);
            this.Controls.Add(this.checkBoxAmount);
            this.Controls.Add(this.checkBoxCampaign);
            this.Controls.Add(this.checkBoxSupplier);
            this.Controls.Add(this.checkBoxOurReference);
            this.Controls.Add(this.checkBoxPrice);
            this.Controls.Add(this.comboBoxTemplateName);
            this.Controls.Add(this.comboBoxTemplateNumber);
            this.Controls.Add(this.comboBoxOrderDate);
            this.Controls.Add(this.comboBoxCustomerNumber);
            this.Controls.Add(this.comboBoxCustomerName);
            this.Controls.Add(this.comboBoxCustomerOrganisationNumber);
            this.Controls.Add(this.comboBoxOrderNumber);
            this.Controls.Add(this.checkBoxCustomerOrganisationNumber);
            this.Controls.Add(this.checkBoxCustomerName);
            this.Controls.Add(this.checkBoxTemplateNumber);
            this.Controls.Add(this.checkBoxTemplateName);
            this.Controls.Add(this.checkBoxCustomerNumber);
            this.Controls.Add(this.checkBoxOrderDate);
            this.Controls.Add(this.checkBoxOrderNumber);
            this.Controls.Add(this.groupBoxFile);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(537, 388);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(537, 388);
            this.Name = "ExportListOrderService";
            this.ShowIcon = false;
            this.Text = "Exportera lista";
            this.Activated += new System.EventHandler(this.ExportListOrderService_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportListOrderService_FormClosing);
            this.Load += new System.EventHandler(this.ExportListOrderService_Load);
            this.groupBoxFile.ResumeLayout(false);
            this.groupBoxFile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
