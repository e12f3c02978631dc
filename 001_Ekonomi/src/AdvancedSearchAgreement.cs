/*
 * Creates, lays out and hooks up events for the controls of a fixed-size agreement search form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class AdvancedSearchAgreement : Form
    {
        private void InitializeComponent()
        {
            this.labelRenew = new System.Windows.Forms.Label();
            this.labelUpdatePrice = new System.Windows.Forms.Label();
            this.labelCanceled = new System.Windows.Forms.Label();
            this.labelTerminated = new System.Windows.Forms.Label();
            this.checkBoxRenewYes = new System.Windows.Forms.CheckBox();
            this.checkBoxRenewNo = new System.Windows.Forms.CheckBox();
            this.checkBoxUpdatePriceYes = new System.Windows.Forms.CheckBox();
            this.checkBoxUpdatePriceNo = new System.Windows.Forms.CheckBox();
            this.checkBoxTerminatedYes = new System.Windows.Forms.CheckBox();
            this.checkBoxTerminatedNo = new System.Windows.Forms.CheckBox();
            this.checkBoxCanceledYes = new System.Windows.Forms.CheckBox();
            this.checkBoxCanceledNo = new System.Windows.Forms.CheckBox();
            this.dateTimePickerCanceledFrom = new System.Windows.Forms.DateTimePicker();
            this.labelCanceledTo = new System.Windows.Forms.Label();
            this.dateTimePickerCanceledTo = new System.Windows.Forms.DateTimePicker();
            this.checkBoxOrderDate = new System.Windows.Forms.CheckBox();
            this.dateTimePickerOrderFrom = new System.Windows.Forms.DateTimePicker();
            this.labelOrderDate = new System.Windows.Forms.Label();
            this.dateTimePickerFirstStartTo = new System.Windows.Forms.DateTimePicker();
            this.labelFirstStartDate = new System.Windows.Forms.Label();
            this.dateTimePickerFirstStartFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxFirstStartDate = new System.Windows.Forms.CheckBox();
            this.checkBoxStartDate = new System.Windows.Forms.CheckBox();
            this.dateTimePickerStartTo = new System.Windows.Forms.DateTimePicker();
            this.labelStartDate = new System.Windows.Forms.Label();
            this.dateTimePickerStartFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxLength = new System.Windows.Forms.CheckBox();
            this.textBoxLengthFrom = new System.Windows.Forms.TextBox();
            this.labelLength = new System.Windows.Forms.Label();
            this.textBoxLengthTo = new System.Windows.Forms.TextBox();
            this.textBoxBillIntervallTo = new System.Windows.Forms.TextBox();
            this.labelBillIntervall = new System.Windows.Forms.Label();
            this.textBoxBillIntervallFrom = new System.Windows.Forms.TextBox();
            this.checkBoxBillIntervall = new System.Windows.Forms.CheckBox();
            this.checkBoxCanceledDate = new System.Windows.Forms.CheckBox();
            this.dateTimePickerEndTo = new System.Windows.Forms.DateTimePicker();
            this.labelEndDate = new System.Windows.Forms.Label();
            this.dateTimePickerEndFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxEndDate = new System.Windows.Forms.CheckBox();
            this.groupBoxStored = new System.Windows.Forms.GroupBox();
            this.labelInactive = new System.Windows.Forms.Label();
            this.comboBoxInactive = new System.Windows.Forms.ComboBox();
            this.checkBoxInactive = new System.Windows.Forms.CheckBox();
            this.comboBoxSearchFrequency = new System.Windows.Forms.ComboBox();
            this.checkBoxAutoSearch = new System.Windows.Forms.CheckBox();
            this.checkBoxUpdateDates = new System.Windows.Forms.CheckBox();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonSaveChanges = new System.Windows.Forms.Button();
            this.labelName = new System.Windows.Forms.Label();
            this.buttonSaveNew = new System.Windows.Forms.Button();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.listViewSearch = new System.Windows.Forms.ListView();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.dateTimePickerOrderTo = new System.Windows.Forms.DateTimePicker();
            this.buttonClear = new System.Windows.Forms.Button();
            this.labelProduct = new System.Windows.Forms.Label();
            this.textBoxProduct = new System.Windows.Forms.TextBox();
            this.textBoxCustomer = new System.Windows.Forms.TextBox();
            this.labelCustomer = new System.Windows.Forms.Label();
            this.textBoxCampaign = new System.Windows.Forms.TextBox();
            this.labelCampaign = new System.Windows.Forms.Label();
            this.textBoxSupplier = new System.Windows.Forms.TextBox();
            this.labelSupplier = new System.Windows.Forms.Label();
            this.textBoxAgreementReference = new System.Windows.Forms.TextBox();
            this.labelAgreementReference = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.textBoxOther = new System.Windows.Forms.TextBox();
            this.labelOther = new System.Windows.Forms.Label();
            this.checkBoxCreated = new System.Windows.Forms.CheckBox();
            this.dateTimePickerModifiedTo = new System.Windows.Forms.DateTimePicker();
            this.labelModified = new System.Windows.Forms.Label();
            this.dateTimePickerModifiedFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxModified = new System.Windows.Forms.CheckBox();
            this.dateTimePickerCreatedTo = new System.Windows.Forms.DateTimePicker();
            this.labelCreated = new System.Windows.Forms.Label();
            this.dateTimePickerCreatedFrom = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerBillStartTo = new System.Windows.Forms.DateTimePicker();
            this.labelBillStart = new System.Windows.Forms.Label();
            this.dateTimePickerBillStartFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxBillStart = new System.Windows.Forms.CheckBox();
            this.textBoxPriceMonthTo = new System.Windows.Forms.TextBox();
            this.labelPriceMonth = new System.Windows.Forms.Label();
            this.textBoxPriceMonthFrom = new System.Windows.Forms.TextBox();
            this.checkBoxPriceMonth = new System.Windows.Forms.CheckBox();
            this.textBoxPriceTo = new System.Windows.Forms.TextBox();
            this.labelPrice = new System.Windows.Forms.Label();
            this.textBoxPriceFrom = new System.Windows.Forms.TextBox();
            this.checkBoxPrice = new System.Windows.Forms.CheckBox();
            this.textBoxDiscountTo = new System.Windows.Forms.TextBox();
            this.labelDiscount = new System.Windows.Forms.Label();
            this.textBoxDiscountFrom = new System.Windows.Forms.TextBox();
            this.checkBoxDiscount = new System.Windows.Forms.CheckBox();
            this.checkBoxCurrency = new System.Windows.Forms.CheckBox();
            this.comboBoxCurrency = new System.Windows.Forms.ComboBox();
            this.checkBoxBilledNo = new System.Windows.Forms.CheckBox();
            this.checkBoxBilledYes = new System.Windows.Forms.CheckBox();
            this.labelBilled = new System.Windows.Forms.Label();
            this.buttonMonth = new System.Windows.Forms.Button();
            this.checkBoxKeepBillingNo = new System.Windows.Forms.CheckBox();
            this.checkBoxKeepBillingYes = new System.Windows.Forms.CheckBox();
            this.labelKeepBilling = new System.Windows.Forms.Label();
            this.groupBoxStored.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelRenew
            // 
            this.labelRenew.AutoSize = true;
            this.labelRenew.Location = new System.Drawing.Point(12, 21);
            this.labelRenew.Name = "labelRenew";
            this.labelRenew.Size = new System.Drawing.Size(96, 13);
            this.labelRenew.TabIndex = 0;
            this.labelRenew.Text = "Förnya automatiskt";
            // 
            // labelUpdatePrice
            // 
            this.labelUpdatePrice.AutoSize = true;
            this.labelUpdatePrice.Location = new System.Drawing.Point(12, 41);
            this.labelUpdatePrice.Name = "labelUpdatePrice";
            this.labelUpdatePrice.Size = new System.Drawing.Size(138, 13);
            this.labelUpdatePrice.TabIndex = 1;
            this.labelUpdatePrice.Text = "Uppdatera pris vid förnyelse";
            // 
            // labelCanceled
            // 
            this.labelCanceled.AutoSize = true;
            this.labelCanceled.Location = new System.Drawing.Point(12, 81);
            this.labelCanceled.Name = "labelCanceled";
            this.labelCanceled.Size = new System.Drawing.Size(50, 13);
            this.labelCanceled.TabIndex = 2;
            this.labelCanceled.Text = "Uppsagd";
            // 
            // labelTerminated
            // 
            this.labelTerminated.AutoSize = true;
            this.labelTerminated.Location = new System.Drawing.Point(12, 61);
            this.labelTerminated.Name = "labelTerminated";
            this.labelTerminated.Size = new System.Drawing.Size(57, 13);
            this.labelTerminated.TabIndex = 3;
            this.labelTerminated.Text = "Makulerad";
            // 
            // checkBoxRenewYes
            // 
            this.checkBoxRenewYes.AutoSize = true;
            this.checkBoxRenewYes.Location = new System.Drawing.Point(194, 20);
            this.checkBoxRenewYes.Name = "checkBoxRenewYes";
            this.checkBoxRenewYes.Size = new System.Drawing.Size(37, 17);
            this.checkBoxRenewYes.TabIndex = 0;
            this.checkBoxRenewYes.Text = "Ja";
            this.checkBoxRenewYes.UseVisualStyleBackColor = true;
            this.checkBoxRenewYes.CheckedChanged += new System.EventHandler(this.checkBoxRenewYes_CheckedChanged);
            // 
            // checkBoxRenewNo
            // 
            this.checkBoxRenewNo.AutoSize = true;
            this.checkBoxRenewNo.Location = new System.Drawing.Point(242, 20);
            this.checkBoxRenewNo.Name = "checkBoxRenewNo";
            this.checkBoxRenewNo.Size = new System.Drawing.Size(42, 17);
            this.checkBoxRenewNo.TabIndex = 1;
            this.checkBoxRenewNo.Text = "Nej";
            this.checkBoxRenewNo.UseVisualStyleBackColor = true;
            this.checkBoxRenewNo.CheckedChanged += new System.EventHandler(this.checkBoxRenewNo_CheckedChanged);
            // 
            // checkBoxUpdatePriceYes
            // 
            this.checkBoxUpdatePriceYes.AutoSize = true;
            this.checkBoxUpdatePriceYes.Location = new System.Drawing.Point(194, 40);
            this.checkBoxUpdatePriceYes.Name = "checkBoxUpdatePriceYes";
            this.checkBoxUpdatePriceYes.Size = new System.Drawing.Size(37, 17);
            this.checkBoxUpdatePriceYes.TabIndex = 2;
            this.checkBoxUpdatePriceYes.Text = "Ja";
            this.checkBoxUpdatePriceYes.UseVisualStyleBackColor = true;
            this.checkBoxUpdatePriceYes.CheckedChanged += new System.EventHandler(this.checkBoxUpdatePriceYes_CheckedChanged);
            // 
            // checkBoxUpdatePriceNo
            // 
            this.checkBoxUpdatePriceNo.AutoSize = true;
            this.checkBoxUpdatePriceNo.Location = new System.Drawing.Point(242, 40);
            this.checkBoxUpdatePriceNo.Name = "checkBoxUpdatePriceNo";
            this.checkBoxUpdatePriceNo.Size = new System.Drawing.Size(42, 17);
            this.checkBoxUpdatePriceNo.TabIndex = 3;
            this.checkBoxUpdatePriceNo.Text = "Nej";
            this.checkBoxUpdatePriceNo.UseVisualStyleBackColor = true;
            this.checkBoxUpdatePriceNo.CheckedChanged += new System.EventHandler(this.checkBoxUpdatePriceNo_CheckedChanged);
            // 
            // checkBoxTerminatedYes
            // 
            this.checkBoxTerminatedYes.AutoSize = true;
            this.checkBoxTerminatedYes.Location = new System.Drawing.Point(194, 60);
            this.checkBoxTerminatedYes.Name = "checkBoxTerminatedYes";
            this.checkBoxTerminatedYes.Size = new System.Drawing.Size(37, 17);
            this.checkBoxTerminatedYes.TabIndex = 4;
            this.checkBoxTerminatedYes.Text = "Ja";
            this.checkBoxTerminatedYes.UseVisualStyleBackColor = true;
            this.checkBoxTerminatedYes.CheckedChanged += new System.EventHandler(this.checkBoxTerminatedYes_CheckedChanged);
            // 
            // checkBoxTerminatedNo
            // 
            this.checkBoxTerminatedNo.AutoSize = true;
            this.checkBoxTerminatedNo.Location = new System.Drawing.Point(242, 60);
            this.checkBoxTerminatedNo.Name = "checkBoxTerminatedNo";
            this.checkBoxTerminatedNo.Size = new System.Drawing.Size(42, 17);
            this.checkBoxTerminatedNo.TabIndex = 5;
            this.checkBoxTerminatedNo.Text = "Nej";
            this.checkBoxTerminatedNo.UseVisualStyleBackColor = true;
            this.checkBoxTerminatedNo.CheckedChanged += new System.EventHandler(this.checkBoxTerminatedNo_CheckedChanged);
            // 
            // checkBoxCanceledYes
            // 
            this.checkBoxCanceledYes.AutoSize = true;
            this.checkBoxCanceledYes.Location = new System.Drawing.Point(194, 80);
            this.checkBoxCanceledYes.Name = "checkBoxCanceledYes";
            this.checkBoxCanceledYes.Size = new System.Drawing.Size(37, 17);
            this.checkBoxCanceledYes.TabIndex = 6;
            this.checkBoxCanceledYes.Text = "Ja";
            this.checkBoxCanceledYes.UseVisualStyleBackColor = true;
            this.checkBoxCanceledYes.CheckedChanged += new System.EventHandler(this.checkBoxCanceledYes_CheckedChanged);
            // 
            // checkBoxCanceledNo
            // 
            this.checkBoxCanceledNo.AutoSize = true;
            this.checkBoxCanceledNo.Location = new System.Drawing.Point(242, 80);
            this.checkBoxCanceledNo.Name = "checkBoxCanceledNo";
            this.checkBoxCanceledNo.Size = new System.Drawing.Size(42, 17);
            this.checkBoxCanceledNo.TabIndex = 7;
            this.checkBoxCanceledNo.Text = "Nej";
            this.checkBoxCanceledNo.UseVisualStyleBackColor = true;
            this.checkBoxCanceledNo.CheckedChanged += new System.EventHandler(this.checkBoxCanceledNo_CheckedChanged);
            // 
            // dateTimePickerCanceledFrom
            // 
            this.dateTimePickerCanceledFrom.Location = new System.Drawing.Point(194, 187);
            this.dateTimePickerCanceledFrom.Name = "dateTimePickerCanceledFrom";
            this.dateTimePickerCanceledFrom.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerCanceledFrom.TabIndex = 19;
            this.dateTimePickerCanceledFrom.ValueChanged += new System.EventHandler(this.dateTimePickerCanceledFrom_ValueChanged);
            // 
            // labelCanceledTo
            // 
            this.labelCanceledTo.AutoSize = true;
            this.labelCanceledTo.Location = new System.Drawing.Point(360, 191);
            this.labelCanceledTo.Name = "labelCanceledTo";
            this.labelCanceledTo.Size = new System.Drawing.Size(16, 13);
            this.labelCanceledTo.TabIndex = 14;
            this.labelCanceledTo.Text = "till";
            // 
            // dateTimePickerCanceledTo
            // 
            this.dateTimePickerCanceledTo.Location = new System.Drawing.Point(382, 187);
            this.dateTimePickerCanceledTo.Name = "dateTimePickerCanceledTo";
            this.dateTimePickerCanceledTo.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerCanceledTo.TabIndex = 20;
            this.dateTimePickerCanceledTo.ValueChanged += new System.EventHandler(this.dateTimePickerCanceledTo_ValueChanged);
            // 
            // checkBoxOrderDate
            // 
            this.checkBoxOrderDate.AutoSize = true;
            this.checkBoxOrderDate.Location = new System.Drawing.Point(12, 211);
            this.checkBoxOrderDate.Name = "checkBoxOrderDate";
            this.checkBoxOrderDate.Size = new System.Drawing.Size(52, 17);
            this.checkBoxOrderDate.TabIndex = 21;
            this.checkBoxOrderDate.Text = "Order";
            this.checkBoxOrderDate.UseVisualStyleBackColor = true;
            this.checkBoxOrderDate.CheckedChanged += new System.EventHandler(this.checkBoxOrderDate_CheckedChanged);
            // 
            // dateTimePickerOrderFrom
            // 
            this.dateTimePickerOrderFrom.Location = new System.Drawing.Point(194, 210);
            this.dateTimePickerOrderFrom.Name = "dateTimePickerOrderFrom";
            this.dateTimePickerOrderFrom.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerOrderFrom.TabIndex = 22;
            this.dateTimePickerOrderFrom.ValueChanged += new System.EventHandler(this.dateTimePickerOrderFrom_ValueChanged);
            // 
            // labelOrderDate
            // 
            this.labelOrderDate.AutoSize = true;
            this.labelOrderDate.Location = new System.Drawing.Point(360, 215);
            this.labelOrderDate.Name = "labelOrderDate";
            this.labelOrderDate.Size = new System.Drawing.Size(16, 13);
            this.labelOrderDate.TabIndex = 18;
            this.labelOrderDate.Text = "till";
            // 
            // dateTimePickerFirstStartTo
            // 
            this.dateTimePickerFirstStartTo.Location = new System.Drawing.Point(382, 233);
            this.dateTimePickerFirstStartTo.Name = "dateTimePickerFirstStartTo";
            this.dateTimePickerFirstStartTo.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerFirstStartTo.TabIndex = 26;
            this.dateTimePickerFirstStartTo.ValueChanged += new System.EventHandler(this.dateTimePickerFirstStartTo_ValueChanged);
            // 
            // labelFirstStartDate
            // 
            this.labelFirstStartDate.AutoSize = true;
            this.labelFirstStartDate.Location = new System.Drawing.Point(360, 238);
            this.labelFirstStartDate.Name = "labelFirstStartDate";
            this.labelFirstStartDate.Size = new System.Drawing.Size(16, 13);
            this.labelFirstStartDate.TabIndex = 21;
            this.labelFirstStartDate.Text = "till";
            // 
            // dateTimePickerFirstStartFrom
            // 
            this.dateTimePickerFirstStartFrom.Location = new System.Drawing.Point(194, 233);
            this.dateTimePickerFirstStartFrom.Name = "dateTimePickerFirstStartFrom";
            this.dateTimePickerFirstStartFrom.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerFirstStartFrom.TabIndex = 25;
            this.dateTimePickerFirstStartFrom.ValueChanged += new System.EventHandler(this.dateTimePickerFirstStartFrom_ValueChanged);
            // 
            // checkBoxFirstStartDate
            // 
            this.checkBoxFirstStartDate.AutoSize = true;
            this.checkBoxFirstStartDate.Location = new System.Drawing.Point(12, 234);
            this.checkBoxFirstStartDate.Name = "checkBoxFirstStartDate";
            this.checkBoxFirstStartDate.Size = new System.Drawing.Size(106, 17);
            this.checkBoxFirstStartDate.TabIndex = 24;
            this.checkBoxFirstStartDate.Text = "Första avtalsstart";
            this.checkBoxFirstStartDate.UseVisualStyleBackColor = true;
            this.checkBoxFirstStartDate.CheckedChanged += new System.EventHandler(this.checkBoxFirstStartDate_CheckedChanged);
            // 
            // checkBoxStartDate
            // 
            this.checkBoxStartDate.AutoSize = true;
            this.checkBoxStartDate.Location = new System.Drawing.Point(12, 259);
            this.checkBoxStartDate.Name = "checkBoxStartDate";
            this.checkBoxStartDate.Size = new System.Drawing.Size(151, 17);
            this.checkBoxStartDate.TabIndex = 27;
            this.checkBoxStartDate.Text = "Nuvarande avtalsstart från";
            this.checkBoxStartDate.UseVisualStyleBackColor = true;
            this.checkBoxStartDate.CheckedChanged += new System.EventHandler(this.checkBoxStartDate_CheckedChanged);
            // 
            // dateTimePickerStartTo
            // 
            this.dateTimePickerStartTo.Location = new System.Drawing.Point(382, 256);
            this.dateTimePickerStartTo.Name = "dateTimePickerStartTo";
            this.dateTimePickerStartTo.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerStartTo.TabIndex = 29;
            this.dateTimePickerStartTo.ValueChanged += new System.EventHandler(this.dateTimePickerStartTo_ValueChanged);
            // 
            // labelStartDate
            // 
            this.labelStartDate.AutoSize = true;
            this.labelStartDate.Location = new System.Drawing.Point(360, 261);
            this.labelStartDate.Name = "labelStartDate";
            this.labelStartDate.Size = new System.Drawing.Size(16, 13);
            this.labelStartDate.TabIndex = 26;
            this.labelStartDate.Text = "till";
            // 
            // dateTimePickerStartFrom
            // 
            this.dateTimePickerStartFrom.Location = new System.Drawing.Point(194, 256);
            this.dateTimePickerStartFrom.Name = "dateTimePickerStartFrom";
            this.dateTimePickerStartFrom.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerStartFrom.TabIndex = 28;
            this.dateTimePickerStartFrom.ValueChanged += new System.EventHandler(this.dateTimePickerStartFrom_ValueChanged);
            // 
            // checkBoxLength
            // 
            this.checkBoxLength.AutoSize = true;
            this.checkBoxLength.Location = new System.Drawing.Point(12, 330);
            this.checkBoxLength.Name = "checkBoxLength";
            this.checkBoxLength.Size = new System.Drawing.Size(131, 17);
            this.checkBoxLength.TabIndex = 36;
            this.checkBoxLength.Text = "Avtalslängd (månader)";
            this.checkBoxLength.UseVisualStyleBackColor = true;
            this.checkBoxLength.CheckedChanged += new System.EventHandler(this.checkBoxLength_CheckedChanged);
            // 
            // textBoxLengthFrom
            // 
            this.textBoxLengthFrom.Location = new System.Drawing.Point(194, 328);
            this.textBoxLengthFrom.MaxLength = 3;
            this.textBoxLengthFrom.Name = "textBoxLengthFrom";
            this.textBoxLengthFrom.Size = new System.Drawing.Size(66, 20);
            this.textBoxLengthFrom.TabIndex = 37;
            this.textBoxLengthFrom.TextChanged += new System.EventHandler(this.textBoxLengthFrom_TextChanged);
            this.textBoxLengthFrom.Leave += new System.EventHandler(this.textBoxLengthFrom_Leave);
            // 
            // labelLength
            // 
            this.labelLength.AutoSize = true;
            this.labelLength.Location = new System.Drawing.Point(266, 331);
            this.labelLength.Name = "labelLength";
            this.labelLength.Size = new System.Drawing.Size(16, 13);
            this.labelLength.TabIndex = 30;
            this.labelLength.Text = "till";
            // 
            // textBoxLengthTo
            // 
            this.textBoxLengthTo.Location = new System.Drawing.Point(288, 328);
            this.textBoxLengthTo.MaxLength = 3;
            this.textBoxLengthTo.Name = "textBoxLengthTo";
            this.textBoxLengthTo.Size = new System.Drawing.Size(66, 20);
            this.textBoxLengthTo.TabIndex = 38;
            this.textBoxLengthTo.TextChanged += new System.EventHandler(this.textBoxLengthTo_TextChanged);
            this.textBoxLengthTo.Leave += new System.EventHandler(this.textBoxLengthTo_Leave);
            // 
            // textBoxBillIntervallTo
            // 
            this.textBoxBillIntervallTo.Location = new System.Drawing.Point(288, 351);
            this.textBoxBillIntervallTo.MaxLength = 3;
            this.textBoxBillIntervallTo.Name = "textBoxBillIntervallTo";
            this.textBoxBillIntervallTo.Size = new System.Drawing.Size(66, 20);
            this.textBoxBillIntervallTo.TabIndex = 41;
            this.textBoxBillIntervallTo.TextChanged += new System.EventHandler(this.textBoxBillIntervallTo_TextChanged);
            this.textBoxBillIntervallTo.Leave += new System.EventHandler(this.textBoxBillIntervallTo_Leave);
            // 
            // labelBillIntervall
            // 
            this.labelBillIntervall.AutoSize = true;
            this.labelBillIntervall.Location = new System.Drawing.Point(266, 354);
            this.labelBillIntervall.Name = "labelBillIntervall";
            this.labelBillIntervall.Size = new System.Drawing.Size(16, 13);
            this.labelBillIntervall.TabIndex = 34;
            this.labelBillIntervall.Text = "till";
            // 
            // textBoxBillIntervallFrom
            // 
            this.textBoxBillIntervallFrom.Location = new System.Drawing.Point(194, 351);
            this.textBoxBillIntervallFrom.MaxLength = 3;
            this.textBoxBillIntervallFrom.Name = "textBoxBillIntervallFrom";
            this.textBoxBillIntervallFrom.Size = new System.Drawing.Size(66, 20);
            this.textBoxBillIntervallFrom.TabIndex = 40;
            this.textBoxBillIntervallFrom.TextChanged += new System.EventHandler(this.textBoxBillIntervallFrom_TextChanged);
            this.textBoxBillIntervallFrom.Leave += new System.EventHandler(this.textBoxBillIntervallFrom_Leave);
            // 
            // checkBoxBillIntervall
            // 
            this.checkBoxBillIntervall.AutoSize = true;
            this.checkBoxBillIntervall.Location = new System.Drawing.Point(12, 353);
            this.checkBoxBillIntervall.Name = "checkBoxBillIntervall";
            this.checkBoxBillIntervall.Size = new System.Drawing.Size(163, 17);
            this.checkBoxBillIntervall.TabIndex = 39;
            this.checkBoxBillIntervall.Text = "Faktureringsperiod (månader)";
            this.checkBoxBillIntervall.UseVisualStyleBackColor = true;
            this.checkBoxBillIntervall.CheckedChanged += new System.EventHandler(this.checkBoxBillIntervall_CheckedChanged);
            // 
            // checkBoxCanceledDate
            // 
            this.checkBoxCanceledDate.AutoSize = true;
            this.checkBoxCanceledDate.Location = new System.Drawing.Point(12, 187);
            this.checkBoxCanceledDate.Name = "checkBoxCanceledDate";
            this.checkBoxCanceledDate.Size = new System.Drawing.Size(69, 17);
            this.checkBoxCanceledDate.TabIndex = 18;
            this.checkBoxCanceledDate.Text = "Uppsagd";
            this.checkBoxCanceledDate.UseVisualStyleBackColor = true;
            this.checkBoxCanceledDate.CheckedChanged += new System.EventHandler(this.checkBoxCanceledDate_CheckedChanged);
            // 
            // dateTimePickerEndTo
            // 
            this.dateTimePickerEndTo.Location = new System.Drawing.Point(382, 279);
            this.dateTimePickerEndTo.Name = "dateTimePickerEndTo";
            this.dateTimePickerEndTo.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerEndTo.TabIndex = 32;
            this.dateTimePickerEndTo.ValueChanged += new System.EventHandler(this.dateTimePickerEndTo_ValueChanged);
            // 
            // labelEndDate
            // 
            this.labelEndDate.AutoSize = true;
            this.labelEndDate.Location = new System.Drawing.Point(360, 284);
            this.labelEndDate.Name = "labelEndDate";
            this.labelEndDate.Size = new System.Drawing.Size(16, 13);
            this.labelEndDate.TabIndex = 39;
            this.labelEndDate.Text = "till";
            // 
            // dateTimePickerEndFrom
            // 
            this.dateTimePickerEndFrom.Location = new System.Drawing.Point(194, 279);
            this.dateTimePickerEndFrom.Name = "dateTimePickerEndFrom";
            this.dateTimePickerEndFrom.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerEndFrom.TabIndex = 31;
            this.dateTimePickerEndFrom.ValueChanged += new System.EventHandler(this.dateTimePickerEndFrom_ValueChanged);
            // 
            // checkBoxEndDate
            // 
            this.checkBoxEndDate.AutoSize = true;
            this.checkBoxEndDate.Location = new System.Drawing.Point(12, 282);
            this.checkBoxEndDate.Name = "checkBoxEndDate";
            this.checkBoxEndDate.Size = new System.Drawing.Size(147, 17);
            this.checkBoxEndDate.TabIndex = 30;
            this.checkBoxEndDate.Text = "Nuvarande avtalsslut från";
            this.checkBoxEndDate.UseVisualStyleBackColor = true;
            this.checkBoxEndDate.CheckedChanged += new System.EventHandler(this.checkBoxEndDate_CheckedChanged);
            // 
            // groupBoxStored
            // 
            this.groupBoxStored.Controls.Add(this.labelInactive);
            this.groupBoxStored.Controls.Add(this.comboBoxInactive);
            this.groupBoxStored.Controls.Add(this.checkBoxInactive);
            this.groupBoxStored.Controls.Add(this.comboBoxSearchFrequency);
            this.groupBoxStored.Controls.Add(this.checkBoxAutoSearch);
            this.groupBoxStored.Controls.Add(this.checkBoxUpdateDates);
            this.groupBoxStored.Controls.Add(this.buttonDelete);
            this.groupBoxStored.Controls.Add(this.buttonSaveChanges);
            this.groupBoxStored.Controls.Add(this.labelName);
            this.groupBoxStored.Controls.Add(this.buttonSaveNew);
            this.groupBoxStored.Controls.Add(this.textBoxName);
            this.groupBoxStored.Controls.Add(this.listViewSearch);
            this.groupBoxStored.Location = new System.Drawing.Point(548, 12);
            this.groupBoxStored.Name = "groupBoxStored";
            this.groupBoxStored.Size = new System.Drawing.Size(380, 469);
            this.groupBoxStored.TabIndex = 64;
            this.groupBoxStored.TabStop = false;
            this.groupBoxStored.Text = "Lagrade sökprofiler";
            // 
            // labelInactive
            // 
            this.labelInactive.AutoSize = true;
            this.labelInactive.Location = new System.Drawing.Point(238, 443);
            this.labelInactive.Name = "labelInactive";
            this.labelInactive.Size = new System.Drawing.Size(34, 13);
            this.labelInactive.TabIndex = 7;
            this.labelInactive.Text = "dagar";
            // 
            // comboBoxInactive
            // 
            this.comboBoxInactive.FormattingEnabled = true;
            this.comboBoxInactive.Location = new System.Drawing.Point(176, 440);
            this.comboBoxInactive.Name = "comboBoxInactive";
            this.comboBoxInactive.Size = new System.Drawing.Size(56, 21);
            this.comboBoxInactive.TabIndex = 6;
            this.comboBoxInactive.TextChanged += new System.EventHandler(this.comboBoxInactive_TextChanged);
            this.comboBoxInactive.Leave += new System.EventHandler(this.comboBoxInactive_Leave);
            // 
            // checkBoxInactive
            // 
            this.checkBoxInactive.AutoSize = true;
            this.checkBoxInactive.Location = new System.Drawing.Point(6, 442);
            this.checkBoxInactive.Name = "checkBoxInactive";
            this.checkBoxInactive.Size = new System.Drawing.Size(151, 17);
            this.checkBoxInactive.TabIndex = 5;
            this.checkBoxInactive.Text = "Inaktivera sökresultat efter";
            this.checkBoxInactive.UseVisualStyleBackColor = true;
            this.checkBoxInactive.CheckedChanged += new System.EventHandler(this.checkBoxInactive_CheckedChanged);
            // 
            // comboBoxSearchFrequency
            // 
            this.comboBoxSearchFrequency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSearchFrequency.FormattingEnabled = true;
            this.comboBoxSearchFrequency.Location = new System.Drawing.Point(127, 394);
            this.comboBoxSearchFrequency.Name = "comboBoxSearchFrequency";
            this.comboBoxSearchFrequency.Size = new System.Drawing.Size(145, 21);
            this.comboBoxSearchFrequency.TabIndex = 3;
            this.comboBoxSearchFrequency.SelectionChangeCommitted += new System.EventHandler(this.comboBox1_SelectionChangeCommitted);
            // 
            // checkBoxAutoSearch
            // 
            this.checkBoxAutoSearch.AutoSize = true;
            this.checkBoxAutoSearch.Location = new System.Drawing.Point(6, 396);
            this.checkBoxAutoSearch.Name = "checkBoxAutoSearch";
            this.checkBoxAutoSearch.Size = new System.Drawing.Size(102, 17);
            this.checkBoxAutoSearch.TabIndex = 2;
            this.checkBoxAutoSearch.Text = "Sök automatiskt";
            this.checkBoxAutoSearch.UseVisualStyleBackColor = true;
            this.checkBoxAutoSearch.CheckedChanged += new System.EventHandler(this.checkBoxAutoSearch_CheckedChanged);
            // 
            // checkBoxUpdateDates
            // 
            this.checkBoxUpdateDates.AutoSize = true;
            this.checkBoxUpdateDates.Location = new System.Drawing.Point(6, 419);
            this.checkBoxUpdateDates.Name = "checkBoxUpdateDates";
            this.checkBoxUpdateDates.Size = new System.Drawing.Size(108, 17);
            this.checkBoxUpdateDates.TabIndex = 4;
            this.checkBoxUpdateDates.Text = "Uppdatera datum";
            this.checkBoxUpdateDates.UseVisualStyleBackColor = true;
            this.checkBoxUpdateDates.CheckedChanged += new System.EventHandler(this.checkBoxUpdateDates_CheckedChanged);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(288, 419);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(83, 23);
            this.buttonDelete.TabIndex = 10;
            this.buttonDelete.Text = "Ta Bort";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonSaveChanges
            // 
            this.buttonSaveChanges.Location = new System.Drawing.Point(288, 390);
            this.buttonSaveChanges.Name = "buttonSaveChanges";
            this.buttonSaveChanges.Size = new System.Drawing.Size(83, 23);
            this.buttonSaveChanges.TabIndex = 9;
            this.buttonSaveChanges.Text = "Spara Ändring";
            this.buttonSaveChanges.UseVisualStyleBackColor = true;
            this.buttonSaveChanges.Click += new System.EventHandler(this.button1_Click);
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(3, 371);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(35, 13);
            this.labelName.TabIndex = 2;
            this.labelName.Text = "Namn";
            // 
            // buttonSaveNew
            // 
            this.buttonSaveNew.Location = new System.Drawing.Point(288, 361);
            this.buttonSaveNew.Name = "buttonSaveNew";
            this.buttonSaveNew.Size = new System.Drawing.Size(83, 23);
            this.buttonSaveNew.TabIndex = 8;
            this.buttonSaveNew.Text = "Lägg till";
            this.buttonSaveNew.UseVisualStyleBackColor = true;
            this.buttonSaveNew.Click += new System.EventHandler(this.buttonSaveNew_Click);
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(54, 368);
            this.textBoxName.MaxLength = 29;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(218, 20);
            this.textBoxName.TabIndex = 1;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            this.textBoxName.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // listViewSearch
            // 
            this.listViewSearch.Location = new System.Drawing.Point(6, 19);
            this.listViewSearch.MultiSelect = false;
            this.listViewSearch.Name = "listViewSearch";
            this.listViewSearch.Size = new System.Drawing.Size(368, 336);
            this.listViewSearch.TabIndex = 0;
            this.listViewSearch.UseCompatibleStateImageBehavior = false;
            this.listViewSearch.View = System.Windows.Forms.View.List;
            this.listViewSearch.ItemActivate += new System.EventHandler(this.listViewSearch_ItemActivate);
            // 
            // buttonSearch
            // 
            this.buttonSearch.Location = new System.Drawing.Point(386, 642);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(75, 23);
            this.buttonSearch.TabIndex = 62;
            this.buttonSearch.Text = "Sök";
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(467, 642);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 63;
            this.buttonCancel.Text = "Avbryt";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // dateTimePickerOrderTo
            // 
            this.dateTimePickerOrderTo.Location = new System.Drawing.Point(382, 210);
            this.dateTimePickerOrderTo.Name = "dateTimePickerOrderTo";
            this.dateTimePickerOrderTo.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerOrderTo.TabIndex = 23;
            this.dateTimePickerOrderTo.ValueChanged += new System.EventHandler(this.dateTimePickerOrderTo_ValueChanged);
            // 
            // buttonClear
            // 
            this.buttonClear.Location = new System.Drawing.Point(12, 642);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(75, 23);
            this.buttonClear.TabIndex = 61;
            this.buttonClear.Text = "Rensa";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // labelProduct
            // 
            this.labelProduct.AutoSize = true;
            this.labelProduct.Location = new System.Drawing.Point(9, 474);
            this.labelProduct.Name = "labelProduct";
            this.labelProduct.Size = new System.Drawing.Size(44, 13);
            this.labelProduct.TabIndex = 45;
            this.labelProduct.Text = "Produkt";
            // 
            // textBoxProduct
            // 
            this.textBoxProduct.Location = new System.Drawing.Point(194, 470);
            this.textBoxProduct.MaxLength = 195;
            this.textBoxProduct.Name = "textBoxProduct";
            this.textBoxProduct.Size = new System.Drawing.Size(348, 20);
            this.textBoxProduct.TabIndex = 54;
            this.textBoxProduct.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // textBoxCustomer
            // 
            this.textBoxCustomer.Location = new System.Drawing.Point(194, 493);
            this.textBoxCustomer.MaxLength = 195;
            this.textBoxCustomer.Name = "textBoxCustomer";
            this.textBoxCustomer.Size = new System.Drawing.Size(348, 20);
            this.textBoxCustomer.TabIndex = 55;
            this.textBoxCustomer.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelCustomer
            // 
            this.labelCustomer.AutoSize = true;
            this.labelCustomer.Location = new System.Drawing.Point(9, 496);
            this.labelCustomer.Name = "labelCustomer";
            this.labelCustomer.Size = new System.Drawing.Size(32, 13);
            this.labelCustomer.TabIndex = 47;
            this.labelCustomer.Text = "Kund";
            // 
            // textBoxCampaign
            // 
            this.textBoxCampaign.Location = new System.Drawing.Point(194, 516);
            this.textBoxCampaign.MaxLength = 195;
            this.textBoxCampaign.Name = "textBoxCampaign";
            this.textBoxCampaign.Size = new System.Drawing.Size(348, 20);
            this.textBoxCampaign.TabIndex = 56;
            this.textBoxCampaign.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelCampaign
            // 
            this.labelCampaign.AutoSize = true;
            this.labelCampaign.Location = new System.Drawing.Point(9, 519);
            this.labelCampaign.Name = "labelCampaign";
            this.labelCampaign.Size = new System.Drawing.Size(48, 13);
            this.labelCampaign.TabIndex = 49;
            this.labelCampaign.Text = "Kampanj";
            // 
            // textBoxSupplier
            // 
            this.textBoxSupplier.Location = new System.Drawing.Point(194, 539);
            this.textBoxSupplier.MaxLength = 195;
            this.textBoxSupplier.Name = "textBoxSupplier";
            this.textBoxSupplier.Size = new System.Drawing.Size(348, 20);
            this.textBoxSupplier.TabIndex = 57;
            this.textBoxSupplier.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelSupplier
            // 
            this.labelSupplier.AutoSize = true;
            this.labelSupplier.Location = new System.Drawing.Point(9, 542);
            this.labelSupplier.Name = "labelSupplier";
            this.labelSupplier.Size = new System.Drawing.Size(58, 13);
            this.labelSupplier.TabIndex = 51;
            this.labelSupplier.Text = "Leverantör";
            // 
            // textBoxAgreementReference
            // 
            this.textBoxAgreementReference.Location = new System.Drawing.Point(194, 562);
            this.textBoxAgreementReference.MaxLength = 195;
            this.textBoxAgreementReference.Name = "textBoxAgreementReference";
            this.textBoxAgreementReference.Size = new System.Drawing.Size(348, 20);
            this.textBoxAgreementReference.TabIndex = 58;
            this.textBoxAgreementReference.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelAgreementReference
            // 
            this.labelAgreementReference.AutoSize = true;
            this.labelAgreementReference.Location = new System.Drawing.Point(9, 565);
            this.labelAgreementReference.Name = "labelAgreementReference";
            this.labelAgreementReference.Size = new System.Drawing.Size(74, 13);
            this.labelAgreementReference.TabIndex = 53;
            this.labelAgreementReference.Text = "Avtalsreferens";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(194, 585);
            this.textBoxDescription.MaxLength = 195;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(348, 20);
            this.textBoxDescription.TabIndex = 59;
            this.textBoxDescription.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelDescription
            // 
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(9, 588);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(62, 13);
            this.labelDescription.TabIndex = 55;
            this.labelDescription.Text = "Beskrivning";
            // 
            // textBoxOther
            // 
            this.textBoxOther.Location = new System.Drawing.Point(194, 608);
            this.textBoxOther.MaxLength = 195;
            this.textBoxOther.Name = "textBoxOther";
            this.textBoxOther.Size = new System.Drawing.Size(348, 20);
            this.textBoxOther.TabIndex = 60;
            this.textBoxOther.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelOther
            // 
            this.labelOther.AutoSize = true;
            this.labelOther.Location = new System.Drawing.Point(9, 611);
            this.labelOther.Name = "labelOther";
            this.labelOther.Size = new System.Drawing.Size(35, 13);
            this.labelOther.TabIndex = 57;
            this.labelOther.Text = "Övrigt";
            // 
            // checkBoxCreated
            // 
            this.checkBoxCreated.AutoSize = true;
            this.checkBoxCreated.Location = new System.Drawing.Point(12, 141);
            this.checkBoxCreated.Name = "checkBoxCreated";
            this.checkBoxCreated.Size = new System.Drawing.Size(63, 17);
            this.checkBoxCreated.TabIndex = 12;
            this.checkBoxCreated.Text = "Skapad";
            this.checkBoxCreated.UseVisualStyleBackColor = true;
            this.checkBoxCreated.CheckedChanged += new System.EventHandler(this.checkBoxCreated_CheckedChanged);
            // 
            // dateTimePickerModifiedTo
            // 
            this.dateTimePickerModifiedTo.Location = new System.Drawing.Point(382, 164);
            this.dateTimePickerModifiedTo.Name = "dateTimePickerModifiedTo";
            this.dateTimePickerModifiedTo.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerModifiedTo.TabIndex = 17;
            this.dateTimePickerModifiedTo.ValueChanged += new System.EventHandler(this.dateTimePickerModifiedTo_ValueChanged);
            // 
            // labelModified
            // 
            this.labelModified.AutoSize = true;
            this.labelModified.Location = new System.Drawing.Point(360, 169);
            this.labelModified.Name = "labelModified";
            this.labelModified.Size = new System.Drawing.Size(16, 13);
            this.labelModified.TabIndex = 64;
            this.labelModified.Text = "till";
            // 
            // dateTimePickerModifiedFrom
            // 
            this.dateTimePickerModifiedFrom.Location = new System.Drawing.Point(194, 164);
            this.dateTimePickerModifiedFrom.Name = "dateTimePickerModifiedFrom";
            this.dateTimePickerModifiedFrom.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerModifiedFrom.TabIndex = 16;
            this.dateTimePickerModifiedFrom.ValueChanged += new System.EventHandler(this.dateTimePickerModifiedFrom_ValueChanged);
            // 
            // checkBoxModified
            // 
            this.checkBoxModified.AutoSize = true;
            this.checkBoxModified.Location = new System.Drawing.Point(12, 165);
            this.checkBoxModified.Name = "checkBoxModified";
            this.checkBoxModified.Size = new System.Drawing.Size(95, 17);
            this.checkBoxModified.TabIndex = 15;
            this.checkBoxModified.Text = "Senast ändrad";
            this.checkBoxModified.UseVisualStyleBackColor = true;
            this.checkBoxModified.CheckedChanged += new System.EventHandler(this.checkBoxModified_CheckedChanged);
            // 
            // dateTimePickerCreatedTo
            // 
            this.dateTimePickerCreatedTo.Location = new System.Drawing.Point(382, 141);
            this.dateTimePickerCreatedTo.Name = "dateTimePickerCreatedTo";
            this.dateTimePickerCreatedTo.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerCreatedTo.TabIndex = 14;
            this.dateTimePickerCreatedTo.ValueChanged += new System.EventHandler(this.dateTimePickerCreatedTo_ValueChanged);
            // 
            // labelCreated
            // 
            this.labelCreated.AutoSize = true;
            this.labelCreated.Location = new System.Drawing.Point(360, 145);
            this.labelCreated.Name = "labelCreated";
            this.labelCreated.Size = new System.Drawing.Size(16, 13);
            this.labelCreated.TabIndex = 60;
            this.labelCreated.Text = "till";
            // 
            // dateTimePickerCreatedFrom
            // 
            this.dateTimePickerCreatedFrom.Location = new System.Drawing.Point(194, 141);
            this.dateTimePickerCreatedFrom.Name = "dateTimePickerCreatedFrom";
            this.dateTimePickerCreatedFrom.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerCreatedFrom.TabIndex = 13;
            this.dateTimePickerCreatedFrom.ValueChanged += new System.EventHandler(this.dateTimePickerCreatedFrom_ValueChanged);
            // 
            // dateTimePickerBillStartTo
            // 
            this.dateTimePickerBillStartTo.Location = new System.Drawing.Point(382, 302);
            this.dateTimePickerBillStartTo.Name = "dateTimePickerBillStartTo";
            this.dateTimePickerBillStartTo.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerBillStartTo.TabIndex = 35;
            this.dateTimePickerBillStartTo.ValueChanged += new System.EventHandler(this.dateTimePickerBillStartTo_ValueChanged);
            // 
            // labelBillStart
            // 
            this.labelBillStart.AutoSize = true;
            this.labelBillStart.Location = new System.Drawing.Point(360, 307);
            this.labelBillStart.Name = "labelBillStart";
            this.labelBillStart.Size = new System.Drawing.Size(16, 13);
            this.labelBillStart.TabIndex = 69;
            this.labelBillStart.Text = "till";
            // 
            // dateTimePickerBillStartFrom
            // 
            this.dateTimePickerBillStartFrom.Location = new System.Drawing.Point(194, 302);
            this.dateTimePickerBillStartFrom.Name = "dateTimePickerBillStartFrom";
            this.dateTimePickerBillStartFrom.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerBillStartFrom.TabIndex = 34;
            this.dateTimePickerBillStartFrom.ValueChanged += new System.EventHandler(this.dateTimePickerBillStartFrom_ValueChanged);
            // 
            // checkBoxBillStart
            // 
            this.checkBoxBillStart.AutoSize = true;
            this.checkBoxBillStart.Location = new System.Drawing.Point(12, 305);
            this.checkBoxBillStart.Name = "checkBoxBillStart";
            this.checkBoxBillStart.Size = new System.Drawing.Size(119, 17);
            this.checkBoxBillStart.TabIndex = 33;
            this.checkBoxBillStart.Text = "Nästa fakturaperiod";
            this.checkBoxBillStart.UseVisualStyleBackColor = true;
            this.checkBoxBillStart.CheckedChanged += new System.EventHandler(this.checkBoxBillStart_CheckedChanged);
            // 
            // textBoxPriceMonthTo
            // 
            this.textBoxPriceMonthTo.Location = new System.Drawing.Point(288, 397);
            this.textBoxPriceMonthTo.MaxLength = 12;
            this.textBoxPriceMonthTo.Name = "textBoxPriceMonthTo";
            this.textBoxPriceMonthTo.Size = new System.Drawing.Size(66, 20);
            this.textBoxPriceMonthTo.TabIndex = 47;
            this.textBoxPriceMonthTo.TextChanged += new System.EventHandler(this.controlBox_TextChanged);
            this.textBoxPriceMonthTo.Leave += new System.EventHandler(this.controlBoxPrice_Leave);
            // 
            // labelPriceMonth
            // 
            this.labelPriceMonth.AutoSize = true;
            this.labelPriceMonth.Location = new System.Drawing.Point(266, 400);
            this.labelPriceMonth.Name = "labelPriceMonth";
            this.labelPriceMonth.Size = new System.Drawing.Size(16, 13);
            this.labelPriceMonth.TabIndex = 77;
            this.labelPriceMonth.Text = "till";
            // 
            // textBoxPriceMonthFrom
            // 
            this.textBoxPriceMonthFrom.Location = new System.Drawing.Point(194, 397);
            this.textBoxPriceMonthFrom.MaxLength = 12;
            this.textBoxPriceMonthFrom.Name = "textBoxPriceMonthFrom";
            this.textBoxPriceMonthFrom.Size = new System.Drawing.Size(66, 20);
            this.textBoxPriceMonthFrom.TabIndex = 46;
            this.textBoxPriceMonthFrom.TextChanged += new System.EventHandler(this.controlBox_TextChanged);
            this.textBoxPriceMonthFrom.Leave += new System.EventHandler(this.controlBoxPrice_Leave);
            // 
            // checkBoxPriceMonth
            // 
            this.checkBoxPriceMonth.AutoSize = true;
            this.checkBoxPriceMonth.Location = new System.Drawing.Point(12, 399);
            this.checkBoxPriceMonth.Name = "checkBoxPriceMonth";
            this.checkBoxPriceMonth.Size = new System.Drawing.Size(96, 17);
            this.checkBoxPriceMonth.TabIndex = 45;
            this.checkBoxPriceMonth.Text = "Pris per månad";
            this.checkBoxPriceMonth.UseVisualStyleBackColor = true;
            this.checkBoxPriceMonth.CheckedChanged += new System.EventHandler(this.checkBoxPriceMonth_CheckedChanged);
            // 
            // textBoxPriceTo
            // 
            this.textBoxPriceTo.Location = new System.Drawing.Point(288, 374);
            this.textBoxPriceTo.MaxLength = 12;
            this.textBoxPriceTo.Name = "textBoxPriceTo";
            this.textBoxPriceTo.Size = new System.Drawing.Size(66, 20);
            this.textBoxPriceTo.TabIndex = 44;
            this.textBoxPriceTo.TextChanged += new System.EventHandler(this.controlBox_TextChanged);
            this.textBoxPriceTo.Leave += new System.EventHandler(this.controlBoxPrice_Leave);
            // 
            // labelPrice
            // 
            this.labelPrice.AutoSize = true;
            this.labelPrice.Location = new System.Drawing.Point(266, 377);
            this.labelPrice.Name = "labelPrice";
            this.labelPrice.Size = new System.Drawing.Size(16, 13);
            this.labelPrice.TabIndex = 73;
            this.labelPrice.Text = "till";
            // 
            // textBoxPriceFrom
            // 
            this.textBoxPriceFrom.Location = new System.Drawing.Point(194, 374);
            this.textBoxPriceFrom.MaxLength = 12;
            this.textBoxPriceFrom.Name = "textBoxPriceFrom";
            this.textBoxPriceFrom.Size = new System.Drawing.Size(66, 20);
            this.textBoxPriceFrom.TabIndex = 43;
            this.textBoxPriceFrom.TextChanged += new System.EventHandler(this.controlBox_TextChanged);
            this.textBoxPriceFrom.Leave += new System.EventHandler(this.controlBoxPrice_Leave);
            // 
            // checkBoxPrice
            // 
            this.checkBoxPrice.AutoSize = true;
            this.checkBoxPrice.Location = new System.Drawing.Point(12, 376);
            this.checkBoxPrice.Name = "checkBoxPrice";
            this.checkBoxPrice.Size = new System.Drawing.Size(79, 17);
            this.checkBoxPrice.TabIndex = 42;
            this.checkBoxPrice.Text = "Pris (per år)";
            this.checkBoxPrice.UseVisualStyleBackColor = true;
            this.checkBoxPrice.CheckedChanged += new System.EventHandler(this.checkBoxPrice_CheckedChanged);
            // 
            // textBoxDiscountTo
            // 
            this.textBoxDiscountTo.Location = new System.Drawing.Point(288, 420);
            this.textBoxDiscountTo.MaxLength = 7;
            this.textBoxDiscountTo.Name = "textBoxDiscountTo";
            this.textBoxDiscountTo.Size = new System.Drawing.Size(66, 20);
            this.textBoxDiscountTo.TabIndex = 50;
            this.textBoxDiscountTo.TextChanged += new System.EventHandler(this.controlBox_TextChanged);
            this.textBoxDiscountTo.Leave += new System.EventHandler(this.controlBoxDiscound_Leave);
            // 
            // labelDiscount
            // 
            this.labelDiscount.AutoSize = true;
            this.labelDiscount.Location = new System.Drawing.Point(266, 423);
            this.labelDiscount.Name = "labelDiscount";
            this.labelDiscount.Size = new System.Drawing.Size(16, 13);
            this.labelDiscount.TabIndex = 81;
            this.labelDiscount.Text = "till";
            // 
            // textBoxDiscountFrom
            // 
            this.textBoxDiscountFrom.Location = new System.Drawing.Point(194, 420);
            this.textBoxDiscountFrom.MaxLength = 7;
            this.textBoxDiscountFrom.Name = "textBoxDiscountFrom";
            this.textBoxDiscountFrom.Size = new System.Drawing.Size(66, 20);
            this.textBoxDiscountFrom.TabIndex = 49;
            this.textBoxDiscountFrom.TextChanged += new System.EventHandler(this.controlBox_TextChanged);
            this.textBoxDiscountFrom.Leave += new System.EventHandler(this.controlBoxDiscound_Leave);
            // 
            // checkBoxDiscount
            // 
            this.checkBoxDiscount.AutoSize = true;
            this.checkBoxDiscount.Location = new System.Drawing.Point(12, 422);
            this.checkBoxDiscount.Name = "checkBoxDiscount";
            this.checkBoxDiscount.Size = new System.Drawing.Size(58, 17);
            this.checkBoxDiscount.TabIndex = 48;
            this.checkBoxDiscount.Text = "Rabatt";
            this.checkBoxDiscount.UseVisualStyleBackColor = true;
            this.checkBoxDiscount.CheckedChanged += new System.EventHandler(this.checkBoxDiscount_CheckedChanged);
            // 
            // checkBoxCurrency
            // 
            this.checkBoxCurrency.AutoSize = true;
            this.checkBoxCurrency.Location = new System.Drawing.Point(12, 449);
            this.checkBoxCurrency.Name = "checkBoxCurrency";
            this.checkBoxCurrency.Size = new System.Drawing.Size(56, 17);
            this.checkBoxCurrency.TabIndex = 52;
            this.checkBoxCurrency.Text = "Valuta";
            this.checkBoxCurrency.UseVisualStyleBackColor = true;
            this.checkBoxCurrency.CheckedChanged += new System.EventHandler(this.checkBoxCurrency_CheckedChanged);
            // 
            // comboBoxCurrency
            // 
            this.comboBoxCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCurrency.FormattingEnabled = true;
            this.comboBoxCurrency.Location = new System.Drawing.Point(194, 445);
            this.comboBoxCurrency.Name = "comboBoxCurrency";
            this.comboBoxCurrency.Size = new System.Drawing.Size(75, 21);
            this.comboBoxCurrency.TabIndex = 53;
            this.comboBoxCurrency.TextChanged += new System.EventHandler(this.controlBox_TextChanged);
            // 
            // checkBoxBilledNo
            // 
            this.checkBoxBilledNo.AutoSize = true;
            this.checkBoxBilledNo.Location = new System.Drawing.Point(242, 100);
            this.checkBoxBilledNo.Name = "checkBoxBilledNo";
            this.checkBoxBilledNo.Size = new System.Drawing.Size(42, 17);
            this.checkBoxBilledNo.TabIndex = 9;
            this.checkBoxBilledNo.Text = "Nej";
            this.checkBoxBilledNo.UseVisualStyleBackColor = true;
            this.checkBoxBilledNo.CheckedChanged += new System.EventHandler(this.checkBoxBilledNo_CheckedChanged);
            // 
            // checkBoxBilledYes
            // 
            this.checkBoxBilledYes.AutoSize = true;
            this.checkBoxBilledYes.Location = new System.Drawing.Point(194, 100);
            this.checkBoxBilledYes.Name = "checkBoxBilledYes";
            this.checkBoxBilledYes.Size = new System.Drawing.Size(37, 17);
            this.checkBoxBilledYes.TabIndex = 8;
            this.checkBoxBilledYes.Text = "Ja";
            this.checkBoxBilledYes.UseVisualStyleBackColor = true;
            this.checkBoxBilledYes.CheckedChanged += new System.EventHandler(this.checkBoxBilledYes_CheckedChanged);
            // 
            // labelBilled
            // 
            this.labelBilled.AutoSize = true;
            this.labelBilled.Location = new System.Drawing.Point(12, 100);
            this.labelBilled.Name = "labelBilled";
            this.labelBilled.Size = new System.Drawing.Size(58, 13);
            this.labelBilled.TabIndex = 85;
            this.labelBilled.Text = "Fakturerad";
            // 
            // buttonMonth
            // 
            this.buttonMonth.Location = new System.Drawing.Point(418, 377);
            this.buttonMonth.Name = "buttonMonth";
            this.buttonMonth.Size = new System.Drawing.Size(75, 23);
            this.buttonMonth.TabIndex = 51;
            this.buttonMonth.Text = "Månader";
            this.buttonMonth.UseVisualStyleBackColor = true;
            this.buttonMonth.Click += new System.EventHandler(this.buttonMonth_Click);
            // 
            // checkBoxKeepBillingNo
            // 
            this.checkBoxKeepBillingNo.AutoSize = true;
            this.checkBoxKeepBillingNo.Location = new System.Drawing.Point(242, 120);
            this.checkBoxKeepBillingNo.Name = "checkBoxKeepBillingNo";
            this.checkBoxKeepBillingNo.Size = new System.Drawing.Size(42, 17);
            this.checkBoxKeepBillingNo.TabIndex = 11;
            this.checkBoxKeepBillingNo.Text = "Nej";
            this.checkBoxKeepBillingNo.UseVisualStyleBackColor = true;
            // 
            // checkBoxKeepBillingYes
            // 
            this.checkBoxKeepBillingYes.AutoSize = true;
            this.checkBoxKeepBillingYes.Location = new System.Drawing.Point(194, 120);
            this.checkBoxKeepBillingYes.Name = "checkBoxKeepBillingYes";
            this.checkBoxKeepBillingYes.Size = new System.Drawing.Size(37, 17);
            this.checkBoxKeepBillingYes.TabIndex = 10;
            this.checkBoxKeepBillingYes.Text = "Ja";
            this.checkBoxKeepBillingYes.UseVisualStyleBackColor = true;
            // 
            // labelKeepBilling
            // 
            this.labelKeepBilling.AutoSize = true;
            this.labelKeepBilling.Location = new System.Drawing.Point(12, 120);
            this.labelKeepBilling.Name = "labelKeepBilling";
            this.labelKeepBilling.Size = new System.Drawing.Size(101, 13);
            this.labelKeepBilling.TabIndex = 89;
            this.labelKeepBilling.Text = "Fakturera tills vidare";
            // 
            // AdvancedSearchAgreement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(938, 678);
            this.Controls.Add(this.checkBoxKeepBillingNo);
            this.Controls.Add(this.checkBoxKeepBillingYes);
            this.Controls.Add(this.buttonMonth);
            this.Controls.Add(this.checkBoxBilledNo);
            this.Controls.Add(this.checkBoxBilledYes);
            this.Controls.Add(this.comboBoxCurrency);
            this.Controls.Add(this.textBoxDiscountTo);
            this.Controls.Add(this.labelDiscount);
            this.Controls.Add(this.textBoxDiscountFrom);
            this.Controls.Add(this.textBoxPriceMonthTo);
            this.Controls.Add(this.labelPriceMonth);
            this.Controls.Add(this.textBoxPriceMonthFrom);
            this.Controls.Add(this.textBoxPriceTo);
            this.Controls.Add(this.labelPrice);
            this.Controls.Add(this.textBoxPriceFrom);
            this.Controls.Add(this.dateTimePickerBillStartTo);
            this.Controls.Add(this.labelBillStart);
            this.Controls.Add(this.dateTimePickerBillStartFrom);
            this.Controls.Add(this.dateTimePickerModifiedTo);
            this.Controls.Add(this.labelModified);
            this.Controls.Add(this.dateTimePickerModifiedFrom);
            this.Controls.Add(this.dateTimePickerCreatedTo);
            this.Controls.Add(this.labelCreated);
            this.Controls.Add(this.dateTimePickerCreatedFrom);
            this.Controls.Add(this.textBoxOther);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.textBoxAgreementReference);
            this.Controls.Add(this.textBoxSupplier);
            this.Controls.Add(this.textBoxCampaign);
            this.Controls.Add(this.textBoxCustomer);
            this.Controls.Add(this.textBoxProduct);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSearch);
            this.Controls.Add(this.groupBoxStored);
            this.Controls.Add(this.dateTimePickerEndTo);
            this.Controls.Add(this.labelEndDate);
            this.Controls.Add(this.dateTimePickerEndFrom);
            this.Controls.Add(this.textBoxBillIntervallTo);
            this.Controls.Add(this.labelBillIntervall);
            this.Controls.Add(this.textBoxBillIntervallFrom);
            this.Controls.Add(this.textBoxLengthTo);
            this.Controls.Add(this.labelLength);
            this.Controls.Add(this.textBoxLengthFrom);
            this.Controls.Add(this.dateTimePickerStartTo);
            this.Controls.Add(this.labelStartDate);
            this.Controls.Add(this.dateTimePickerStartFrom);
            this.Controls.Add(this.dateTimePickerFirstStartTo);
            this.Controls.Add(this.labelFirstStartDate);
            this.Controls.Add(this.dateTimePickerFirstStartFrom);
            this.Controls.Add(this.dateTimePickerOrderTo);
            this.Controls.Add(this.labelOrderDate);
            this.Controls.Add(this.dateTimePickerOrderFrom);
            this.Controls.Add(this.dateTimePickerCanceledTo);
            this.Controls.Add(this.labelCanceledTo);
            this.Controls.Add(this.dateTimePickerCanceledFrom);
            this.Controls.Add(this.checkBoxCanceledNo);
            this.Controls.Add(this.checkBoxCanceledYes);
            this.Controls.Add(this.checkBoxTerminatedNo);
            this.Controls.Add(this.checkBoxTerminatedYes);
            this.Controls.Add(this.checkBoxUpdatePriceNo);
            this.Controls.Add(this.checkBoxUpdatePriceYes);
            this.Controls.Add(this.checkBoxRenewNo);
            this.Controls.Add(this.checkBoxRenewYes);
            this.Controls.Add(this.labelKeepBilling);
            this.Controls.Add(this.labelBilled);
            this.Controls.Add(this.checkBoxCurrency);
            this.Controls.Add(this.checkBoxDiscount);
            this.Controls.Add(this.checkBoxPriceMonth);
            this.Controls.Add(this.checkBoxPrice);
            this.Controls.Add(this.checkBoxBillStart);
            this.Controls.Add(this.checkBoxCreated);
            this.Controls.Add(this.checkBoxModified);
            this.Controls.Add(this.labelOther);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.labelAgreementReference);
            this.Controls.Add(this.labelSupplier);
            this.Controls.Add(this.labelCampaign);
            this.Controls.Add(this.labelCustomer);
            this.Controls.Add(this.labelProduct);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.checkBoxEndDate);
            this.Controls.Add(this.checkBoxCanceledDate);
            this.Controls.Add(this.checkBoxLength);
            this.Controls.Add(this.checkBoxStartDate);
            this.Controls.Add(this.checkBoxFirstStartDate);
            this.Controls.Add(this.checkBoxOrderDate);
            this.Controls.Add(this.labelTerminated);
            this.Controls.Add(this.labelCanceled);
            this.Controls.Add(this.labelUpdatePrice);
            this.Controls.Add(this.labelRenew);
            this.Controls.Add(this.checkBoxBillIntervall);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(954, 716);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(954, 716);
            this.Name = "AdvancedSearchAgreement";
            this.ShowIcon = false;
            this.Text = "Sök order";
            this.Activated += new System.EventHandler(this.AdvancedSearchAgreement_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AdvancedSearchAgreement_FormClosing);
            this.Load += new System.EventHandler(this.AdvancedSearchAgreement_Load);
            this.groupBoxStored.ResumeLayout(false);
            this.groupBoxStored.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
