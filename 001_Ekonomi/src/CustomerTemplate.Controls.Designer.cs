using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
namespace Ekonomi
{
    public partial class CustomerTemplate : Form
    {
        /// <summary>
        /// Layout stays suspended until every control is added, avoiding repeated relayouts.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonSaveChanges = new System.Windows.Forms.Button();
            this.buttonSaveNew = new System.Windows.Forms.Button();
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.checkBoxCustomerIgnore = new System.Windows.Forms.CheckBox();
            this.labelCustomerCampaign = new System.Windows.Forms.Label();
            this.comboBoxCustomerCampaign = new System.Windows.Forms.ComboBox();
            this.checkBoxPrintFileIgnore = new System.Windows.Forms.CheckBox();
            this.checkBoxPrintIgnore = new System.Windows.Forms.CheckBox();
            this.checkBoxBillRemindIgnore = new System.Windows.Forms.CheckBox();
            this.groupBoxCustomerBill = new System.Windows.Forms.GroupBox();
            this.labelCustomerDeliveryTerms = new System.Windows.Forms.Label();
            this.comboBoxCustomerDeliveryTerms = new System.Windows.Forms.ComboBox();
            this.comboBoxCustomerLateFee = new System.Windows.Forms.ComboBox();
            this.checkBoxCustomerLateFee = new System.Windows.Forms.CheckBox();
            this.labelCustomerInterest = new System.Windows.Forms.Label();
            this.comboBoxCustomerInterest = new System.Windows.Forms.ComboBox();
            this.comboBoxCustomerBillFee = new System.Windows.Forms.ComboBox();
            this.checkBoxCustomerBillFee = new System.Windows.Forms.CheckBox();
            this.comboBoxCustomerFee = new System.Windows.Forms.ComboBox();
            this.checkBoxCustomerFee = new System.Windows.Forms.CheckBox();
            this.labelCustomerBillIntervall = new System.Windows.Forms.Label();
            this.comboBoxCustomerBillIntervall = new System.Windows.Forms.ComboBox();
            this.checkBoxCustomerBillScheme = new System.Windows.Forms.CheckBox();
            this.checkBoxCustomerNoVat = new System.Windows.Forms.CheckBox();
            this.checkBoxCustomerBillSameAddress = new System.Windows.Forms.CheckBox();
            this.comboBoxCustomerCountry = new System.Windows.Forms.ComboBox();
            this.labelCustomerBillCountry = new System.Windows.Forms.Label();
            this.labelCustomerTerms = new System.Windows.Forms.Label();
            this.labelCustomerPrice = new System.Windows.Forms.Label();
            this.comboBoxCustomerTerms = new System.Windows.Forms.ComboBox();
            this.comboBoxCustomerPrice = new System.Windows.Forms.ComboBox();
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.buttonSelect = new System.Windows.Forms.Button();
            this.groupBoxCustomerBill.SuspendLayout();
            this.SuspendLayout();
            // buttonClose
            this.buttonClose.Location = new System.Drawing.Point(503, 482);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(86, 23);
            this.buttonClose.TabIndex = 15;
            this.buttonClose.Text = "Stäng";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // buttonClear
            this.buttonClear.Location = new System.Drawing.Point(503, 99);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(86, 23);
            this.buttonClear.TabIndex = 13;
            this.buttonClear.Text = "Rensa";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // buttonDelete
            this.buttonDelete.Location = new System.Drawing.Point(503, 70);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(86, 23);
            this.buttonDelete.TabIndex = 12;
            this.buttonDelete.Text = "Ta Bort";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // buttonSaveChanges
            this.buttonSaveChanges.Location = new System.Drawing.Point(503, 41);
            this.buttonSaveChanges.Name = "buttonSaveChanges";
            this.buttonSaveChanges.Size = new System.Drawing.Size(86, 23);
            this.buttonSaveChanges.TabIndex = 11;
            this.buttonSaveChanges.Text = "Spara Ändring";
            this.buttonSaveChanges.UseVisualStyleBackColor = true;
            this.buttonSaveChanges.Click += new System.EventHandler(this.buttonSaveChanges_Click);
            // buttonSaveNew
            this.buttonSaveNew.Location = new System.Drawing.Point(503, 12);
            this.buttonSaveNew.Name = "buttonSaveNew";
            this.buttonSaveNew.Size = new System.Drawing.Size(86, 23);
            this.buttonSaveNew.TabIndex = 10;
            this.buttonSaveNew.Text = "Spara Ny";
            this.buttonSaveNew.UseVisualStyleBackColor = true;
            this.buttonSaveNew.Click += new System.EventHandler(this.buttonSaveNew_Click);
            // listView
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName});
            this.listView.FullRowSelect = true;
            this.listView.Location = new System.Drawing.Point(12, 12);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(150, 458);
            this.listView.TabIndex = 0;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_ColumnClick);
            this.listView.ItemActivate += new System.EventHandler(this.listView_ItemActivate);
            // columnHeaderName
            this.columnHeaderName.Text = "Namn";
            this.columnHeaderName.Width = 130;
            // checkBoxCustomerIgnore
            this.checkBoxCustomerIgnore.AutoSize = true;
            this.checkBoxCustomerIgnore.Location = new System.Drawing.Point(168, 47);
            this.checkBoxCustomerIgnore.Name = "checkBoxCustomerIgnore";
            this.checkBoxCustomerIgnore.Size = new System.Drawing.Size(120, 17);
            this.checkBoxCustomerIgnore.TabIndex = 3;
            this.checkBoxCustomerIgnore.Text = "Undanta fakturering";
            this.checkBoxCustomerIgnore.UseVisualStyleBackColor = true;
            this.checkBoxCustomerIgnore.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // labelCustomerCampaign
            this.labelCustomerCampaign.AutoSize = true;
            this.labelCustomerCampaign.Location = new System.Drawing.Point(168, 142);
            this.labelCustomerCampaign.Name = "labelCustomerCampaign";
            this.labelCustomerCampaign.Size = new System.Drawing.Size(48, 13);
            this.labelCustomerCampaign.TabIndex = 7;
            this.labelCustomerCampaign.Text = "Kampanj";
            // comboBoxCustomerCampaign
            this.comboBoxCustomerCampaign.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxCustomerCampaign.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxCustomerCampaign.FormattingEnabled = true;
            this.comboBoxCustomerCampaign.Location = new System.Drawing.Point(247, 139);
            this.comboBoxCustomerCampaign.Name = "comboBoxCustomerCampaign";
            this.comboBoxCustomerCampaign.Size = new System.Drawing.Size(234, 21);
            this.comboBoxCustomerCampaign.TabIndex = 8;
            this.comboBoxCustomerCampaign.TextChanged += new System.EventHandler(this.comboBoxCustomerCampaign_TextChanged);
            this.comboBoxCustomerCampaign.Leave += new System.EventHandler(this.controlBox_Leave);
            // checkBoxPrintFileIgnore
            this.checkBoxPrintFileIgnore.AutoSize = true;
            this.checkBoxPrintFileIgnore.Location = new System.Drawing.Point(168, 116);
            this.checkBoxPrintFileIgnore.Name = "checkBoxPrintFileIgnore";
            this.checkBoxPrintFileIgnore.Size = new System.Drawing.Size(147, 17);
            this.checkBoxPrintFileIgnore.TabIndex = 6;
            this.checkBoxPrintFileIgnore.Text = "Undanta massutskrift till fil";
            this.checkBoxPrintFileIgnore.UseVisualStyleBackColor = true;
            this.checkBoxPrintFileIgnore.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // checkBoxPrintIgnore
            this.checkBoxPrintIgnore.AutoSize = true;
            this.checkBoxPrintIgnore.Location = new System.Drawing.Point(168, 93);
            this.checkBoxPrintIgnore.Name = "checkBoxPrintIgnore";
            this.checkBoxPrintIgnore.Size = new System.Drawing.Size(125, 17);
            this.checkBoxPrintIgnore.TabIndex = 5;
            this.checkBoxPrintIgnore.Text = "Undanta massutskrift";
            this.checkBoxPrintIgnore.UseVisualStyleBackColor = true;
            this.checkBoxPrintIgnore.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // checkBoxBillRemindIgnore
            this.checkBoxBillRemindIgnore.AutoSize = true;
            this.checkBoxBillRemindIgnore.Location = new System.Drawing.Point(168, 70);
            this.checkBoxBillRemindIgnore.Name = "checkBoxBillRemindIgnore";
            this.checkBoxBillRemindIgnore.Size = new System.Drawing.Size(126, 17);
            this.checkBoxBillRemindIgnore.TabIndex = 4;
            this.checkBoxBillRemindIgnore.Text = "Undanta påminnelser";
            this.checkBoxBillRemindIgnore.UseVisualStyleBackColor = true;
            this.checkBoxBillRemindIgnore.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // groupBoxCustomerBill
            this.groupBoxCustomerBill.Controls.Add(this.labelCustomerDeliveryTerms);
            this.groupBoxCustomerBill.Controls.Add(this.comboBoxCustomerDeliveryTerms);
            this.groupBoxCustomerBill.Controls.Add(this.comboBoxCustomerLateFee);
            this.groupBoxCustomerBill.Controls.Add(this.checkBoxCustomerLateFee);
            this.groupBoxCustomerBill.Controls.Add(this.labelCustomerInterest);
            this.groupBoxCustomerBill.Controls.Add(this.comboBoxCustomerInterest);
            this.groupBoxCustomerBill.Controls.Add(this.comboBoxCustomerBillFee);
            this.groupBoxCustomerBill.Controls.Add(this.checkBoxCustomerBillFee);
            this.groupBoxCustomerBill.Controls.Add(this.comboBoxCustomerFee);
            this.groupBoxCustomerBill.Controls.Add(this.checkBoxCustomerFee);
            this.groupBoxCustomerBill.Controls.Add(this.labelCustomerBillIntervall);
            this.groupBoxCustomerBill.Controls.Add(this.comboBoxCustomerBillIntervall);
            this.groupBoxCustomerBill.Controls.Add(this.checkBoxCustomerBillScheme);
            this.groupBoxCustomerBill.Controls.Add(this.checkBoxCustomerNoVat);
            this.groupBoxCustomerBill.Controls.Add(this.checkBoxCustomerBillSameAddress);
            this.groupBoxCustomerBill.Controls.Add(this.comboBoxCustomerCountry);
            this.groupBoxCustomerBill.Controls.Add(this.labelCustomerBillCountry);
            this.groupBoxCustomerBill.Controls.Add(this.labelCustomerTerms);
            this.groupBoxCustomerBill.Controls.Add(this.labelCustomerPrice);
            this.groupBoxCustomerBill.Controls.Add(this.comboBoxCustomerTerms);
            this.groupBoxCustomerBill.Controls.Add(this.comboBoxCustomerPrice);
            this.groupBoxCustomerBill.Location = new System.Drawing.Point(168, 169);
            this.groupBoxCustomerBill.Name = "groupBoxCustomerBill";
            this.groupBoxCustomerBill.Size = new System.Drawing.Size(323, 304);
            this.groupBoxCustomerBill.TabIndex = 9;
            this.groupBoxCustomerBill.TabStop = false;
            this.groupBoxCustomerBill.Text = "Fakturering";
            // labelCustomerDeliveryTerms
            this.labelCustomerDeliveryTerms.AutoSize = true;
            this.labelCustomerDeliveryTerms.Location = new System.Drawing.Point(6, 98);
            this.labelCustomerDeliveryTerms.Name = "labelCustomerDeliveryTerms";
            this.labelCustomerDeliveryTerms.Size = new System.Drawing.Size(78, 13);
            this.labelCustomerDeliveryTerms.TabIndex = 5;
            this.labelCustomerDeliveryTerms.Text = "Leveransvillkor";
            // comboBoxCustomerDeliveryTerms
            this.comboBoxCustomerDeliveryTerms.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCustomerDeliveryTerms.FormattingEnabled = true;
            this.comboBoxCustomerDeliveryTerms.Location = new System.Drawing.Point(130, 95);
            this.comboBoxCustomerDeliveryTerms.Name = "comboBoxCustomerDeliveryTerms";
            this.comboBoxCustomerDeliveryTerms.Size = new System.Drawing.Size(181, 21);
            this.comboBoxCustomerDeliveryTerms.Sorted = true;
            this.comboBoxCustomerDeliveryTerms.TabIndex = 6;
            this.comboBoxCustomerDeliveryTerms.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCustomerDeliveryTerms_SelectionChangeCommitted);
            // comboBoxCustomerLateFee
            this.comboBoxCustomerLateFee.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCustomerLateFee.FormattingEnabled = true;
            this.comboBoxCustomerLateFee.Location = new System.Drawing.Point(143, 259);
            this.comboBoxCustomerLateFee.Name = "comboBoxCustomerLateFee";
            this.comboBoxCustomerLateFee.Size = new System.Drawing.Size(150, 21);
            this.comboBoxCustomerLateFee.TabIndex = 19;
            this.comboBoxCustomerLateFee.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCustomerLateFee_SelectionChangeCommitted);
            // checkBoxCustomerLateFee
            this.checkBoxCustomerLateFee.AutoSize = true;
            this.checkBoxCustomerLateFee.Location = new System.Drawing.Point(6, 261);
            this.checkBoxCustomerLateFee.Name = "checkBoxCustomerLateFee";
            this.checkBoxCustomerLateFee.Size = new System.Drawing.Size(103, 17);
            this.checkBoxCustomerLateFee.TabIndex = 18;
            this.checkBoxCustomerLateFee.Text = "Förseningsavgift";
            this.checkBoxCustomerLateFee.UseVisualStyleBackColor = true;
            this.checkBoxCustomerLateFee.CheckedChanged += new System.EventHandler(this.checkBoxCustomerLateFee_CheckedChanged);
            // labelCustomerInterest
            this.labelCustomerInterest.AutoSize = true;
            this.labelCustomerInterest.Location = new System.Drawing.Point(5, 152);
            this.labelCustomerInterest.Name = "labelCustomerInterest";
            this.labelCustomerInterest.Size = new System.Drawing.Size(36, 13);
            this.labelCustomerInterest.TabIndex = 9;
            this.labelCustomerInterest.Text = "Ränta";
            // comboBoxCustomerInterest
            this.comboBoxCustomerInterest.FormattingEnabled = true;
            this.comboBoxCustomerInterest.Location = new System.Drawing.Point(130, 149);
            this.comboBoxCustomerInterest.MaxLength = 9;
            this.comboBoxCustomerInterest.Name = "comboBoxCustomerInterest";
            this.comboBoxCustomerInterest.Size = new System.Drawing.Size(77, 21);
            this.comboBoxCustomerInterest.TabIndex = 10;
            this.comboBoxCustomerInterest.TextChanged += new System.EventHandler(this.comboBoxCustomerInterest_TextChanged);
            this.comboBoxCustomerInterest.Leave += new System.EventHandler(this.comboBoxCustomerInterest_Leave);
            // comboBoxCustomerBillFee
            this.comboBoxCustomerBillFee.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCustomerBillFee.FormattingEnabled = true;
            this.comboBoxCustomerBillFee.Location = new System.Drawing.Point(143, 232);
            this.comboBoxCustomerBillFee.Name = "comboBoxCustomerBillFee";
            this.comboBoxCustomerBillFee.Size = new System.Drawing.Size(150, 21);
            this.comboBoxCustomerBillFee.TabIndex = 17;
            this.comboBoxCustomerBillFee.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCustomerBillFee_SelectionChangeCommitted);
            // checkBoxCustomerBillFee
            this.checkBoxCustomerBillFee.AutoSize = true;
            this.checkBoxCustomerBillFee.Location = new System.Drawing.Point(6, 234);
            this.checkBoxCustomerBillFee.Name = "checkBoxCustomerBillFee";
            this.checkBoxCustomerBillFee.Size = new System.Drawing.Size(67, 17);
            this.checkBoxCustomerBillFee.TabIndex = 16;
            this.checkBoxCustomerBillFee.Text = "Aviavgift";
            this.checkBoxCustomerBillFee.UseVisualStyleBackColor = true;
            this.checkBoxCustomerBillFee.CheckedChanged += new System.EventHandler(this.checkBoxCustomerBillFee_CheckedChanged);
            // comboBoxCustomerFee
            this.comboBoxCustomerFee.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCustomerFee.FormattingEnabled = true;
            this.comboBoxCustomerFee.Location = new System.Drawing.Point(143, 205);
            this.comboBoxCustomerFee.Name = "comboBoxCustomerFee";
            this.comboBoxCustomerFee.Size = new System.Drawing.Size(151, 21);
            this.comboBoxCustomerFee.TabIndex = 15;
            this.comboBoxCustomerFee.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCustomerFee_SelectionChangeCommitted);
            // checkBoxCustomerFee
            this.checkBoxCustomerFee.AutoSize = true;
            this.checkBoxCustomerFee.Location = new System.Drawing.Point(6, 207);
            this.checkBoxCustomerFee.Name = "checkBoxCustomerFee";
            this.checkBoxCustomerFee.Size = new System.Drawing.Size(106, 17);
            this.checkBoxCustomerFee.TabIndex = 14;
            this.checkBoxCustomerFee.Text = "Påminnelseavgift";
            this.checkBoxCustomerFee.UseVisualStyleBackColor = true;
            this.checkBoxCustomerFee.CheckedChanged += new System.EventHandler(this.checkBoxCustomerFee_CheckedChanged);
            // labelCustomerBillIntervall
            this.labelCustomerBillIntervall.AutoSize = true;
            this.labelCustomerBillIntervall.Location = new System.Drawing.Point(259, 181);
            this.labelCustomerBillIntervall.Name = "labelCustomerBillIntervall";
            this.labelCustomerBillIntervall.Size = new System.Drawing.Size(48, 13);
            this.labelCustomerBillIntervall.TabIndex = 13;
            this.labelCustomerBillIntervall.Text = "månader";
            // comboBoxCustomerBillIntervall
            this.comboBoxCustomerBillIntervall.FormattingEnabled = true;
            this.comboBoxCustomerBillIntervall.Location = new System.Drawing.Point(199, 178);
            this.comboBoxCustomerBillIntervall.Name = "comboBoxCustomerBillIntervall";
            this.comboBoxCustomerBillIntervall.Size = new System.Drawing.Size(54, 21);
            this.comboBoxCustomerBillIntervall.TabIndex = 12;
            this.comboBoxCustomerBillIntervall.Text = "12";
            this.comboBoxCustomerBillIntervall.TextChanged += new System.EventHandler(this.comboBoxCustomerBillIntervall_TextChanged);
            this.comboBoxCustomerBillIntervall.Leave += new System.EventHandler(this.comboBoxCustomerBillIntervall_Leave);
            // checkBoxCustomerBillScheme
            this.checkBoxCustomerBillScheme.AutoSize = true;
            this.checkBoxCustomerBillScheme.Location = new System.Drawing.Point(6, 180);
            this.checkBoxCustomerBillScheme.Name = "checkBoxCustomerBillScheme";
            this.checkBoxCustomerBillScheme.Size = new System.Drawing.Size(165, 17);
            this.checkBoxCustomerBillScheme.TabIndex = 11;
            this.checkBoxCustomerBillScheme.Text = "Fakturera enligt schema varje";
            this.checkBoxCustomerBillScheme.UseVisualStyleBackColor = true;
            this.checkBoxCustomerBillScheme.CheckedChanged += new System.EventHandler(this.checkBoxCustomerBillScheme_CheckedChanged);
            // checkBoxCustomerNoVat
            this.checkBoxCustomerNoVat.AutoSize = true;
            this.checkBoxCustomerNoVat.Location = new System.Drawing.Point(6, 284);
            this.checkBoxCustomerNoVat.Name = "checkBoxCustomerNoVat";
            this.checkBoxCustomerNoVat.Size = new System.Drawing.Size(68, 17);
            this.checkBoxCustomerNoVat.TabIndex = 20;
            this.checkBoxCustomerNoVat.Text = "Momsfritt";
            this.checkBoxCustomerNoVat.UseVisualStyleBackColor = true;
            this.checkBoxCustomerNoVat.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // checkBoxCustomerBillSameAddress
            this.checkBoxCustomerBillSameAddress.AutoSize = true;
            this.checkBoxCustomerBillSameAddress.Location = new System.Drawing.Point(9, 19);
            this.checkBoxCustomerBillSameAddress.Name = "checkBoxCustomerBillSameAddress";
            this.checkBoxCustomerBillSameAddress.Size = new System.Drawing.Size(150, 17);
            this.checkBoxCustomerBillSameAddress.TabIndex = 0;
            this.checkBoxCustomerBillSameAddress.Text = "Samma address som ovan";
            this.checkBoxCustomerBillSameAddress.UseVisualStyleBackColor = true;
            this.checkBoxCustomerBillSameAddress.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
            // comboBoxCustomerCountry
            this.comboBoxCustomerCountry.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxCustomerCountry.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxCustomerCountry.FormattingEnabled = true;
            this.comboBoxCustomerCountry.Location = new System.Drawing.Point(130, 42);
            this.comboBoxCustomerCountry.Name = "comboBoxCustomerCountry";
            this.comboBoxCustomerCountry.Size = new System.Drawing.Size(181, 21);
            this.comboBoxCustomerCountry.TabIndex = 2;
            this.comboBoxCustomerCountry.TextChanged += new System.EventHandler(this.comboBoxCustomerCountry_TextChanged);
            this.comboBoxCustomerCountry.Leave += new System.EventHandler(this.controlBox_Leave);
            // labelCustomerBillCountry
            this.labelCustomerBillCountry.AutoSize = true;
            this.labelCustomerBillCountry.Location = new System.Drawing.Point(6, 45);
            this.labelCustomerBillCountry.Name = "labelCustomerBillCountry";
            this.labelCustomerBillCountry.Size = new System.Drawing.Size(31, 13);
            this.labelCustomerBillCountry.TabIndex = 1;
            this.labelCustomerBillCountry.Text = "Land";
            // labelCustomerTerms
            this.labelCustomerTerms.AutoSize = true;
            this.labelCustomerTerms.Location = new System.Drawing.Point(6, 71);
            this.labelCustomerTerms.Name = "labelCustomerTerms";
            this.labelCustomerTerms.Size = new System.Drawing.Size(83, 13);
            this.labelCustomerTerms.TabIndex = 3;
            this.labelCustomerTerms.Text = "Betalningsvillkor";
            // labelCustomerPrice
            this.labelCustomerPrice.AutoSize = true;
            this.labelCustomerPrice.Location = new System.Drawing.Point(6, 125);
            this.labelCustomerPrice.Name = "labelCustomerPrice";
            this.labelCustomerPrice.Size = new System.Drawing.Size(51, 13);
            this.labelCustomerPrice.TabIndex = 7;
            this.labelCustomerPrice.Text = "Prisgrupp";
            // comboBoxCustomerTerms
            this.comboBoxCustomerTerms.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCustomerTerms.FormattingEnabled = true;
            this.comboBoxCustomerTerms.Location = new System.Drawing.Point(130, 68);
            this.comboBoxCustomerTerms.Name = "comboBoxCustomerTerms";
            this.comboBoxCustomerTerms.Size = new System.Drawing.Size(181, 21);
            this.comboBoxCustomerTerms.Sorted = true;
            this.comboBoxCustomerTerms.TabIndex = 4;
            this.comboBoxCustomerTerms.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCustomerTerms_SelectionChangeCommitted);
            // comboBoxCustomerPrice
            this.comboBoxCustomerPrice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCustomerPrice.FormattingEnabled = true;
            this.comboBoxCustomerPrice.Location = new System.Drawing.Point(130, 122);
            this.comboBoxCustomerPrice.Name = "comboBoxCustomerPrice";
            this.comboBoxCustomerPrice.Size = new System.Drawing.Size(181, 21);
            this.comboBoxCustomerPrice.TabIndex = 8;
            this.comboBoxCustomerPrice.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCustomerPrice_SelectionChangeCommitted);
            // labelName
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(168, 17);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(35, 13);
            this.labelName.TabIndex = 1;
            this.labelName.Text = "Namn";
            // textBoxName
            this.textBoxName.Location = new System.Drawing.Point(222, 14);
            this.textBoxName.MaxLength = 50;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(257, 20);
            this.textBoxName.TabIndex = 2;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged_1);
            this.textBoxName.Leave += new System.EventHandler(this.controlBox_Leave);
            // buttonSelect
            this.buttonSelect.Location = new System.Drawing.Point(411, 482);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new System.Drawing.Size(86, 23);
            this.buttonSelect.TabIndex = 14;
            this.buttonSelect.Text = "Välj";
            this.buttonSelect.UseVisualStyleBackColor = true;
            // CustomerTemplate
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(600, 517);
            this.Controls.Add(this.buttonSelect);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.checkBoxCustomerIgnore);
            this.Controls.Add(this.labelCustomerCampaign);
            this.Controls.Add(this.comboBoxCustomerCampaign);
            this.Controls.Add(this.checkBoxPrintFileIgnore);
            this.Controls.Add(this.checkBoxPrintIgnore);
            this.Controls.Add(this.checkBoxBillRemindIgnore);
            this.Controls.Add(this.groupBoxCustomerBill);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonSaveChanges);
            this.Controls.Add(this.buttonSaveNew);
            this.Controls.Add(this.listView);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomerTemplate";
            this.ShowIcon = false;
            this.Text = "Kundmall";
            this.Activated += new System.EventHandler(this.CustomerTemplate_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CustomerTemplate_FormClosing);
            this.Load += new System.EventHandler(this.CustomerTemplate_Load);
            this.SizeChanged += new System.EventHandler(this.CustomerTemplate_SizeChanged);
            this.buttonSaveNew.EnabledChanged += new System.EventHandler(this.buttonSaveNew_EnabledChanged);
            this.buttonSaveChanges.EnabledChanged += new System.EventHandler(this.buttonSaveChanges_EnabledChanged);
            this.buttonDelete.EnabledChanged += new System.EventHandler(this.buttonDelete_EnabledChanged);
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            this.groupBoxCustomerBill.ResumeLayout(false);
            this.groupBoxCustomerBill.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
