using System;

namespace Ekonomi
{
	public partial class PaymentSearch:System.Windows.Forms.Form
	{ 
		public void InitializeComponent()
		{ 
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.checkBoxAccountedNo = new System.Windows.Forms.CheckBox();
            this.checkBoxAccountedYes = new System.Windows.Forms.CheckBox();
            this.labelAccounted = new System.Windows.Forms.Label();
            this.dateTimePickerDateTo = new System.Windows.Forms.DateTimePicker();
            this.labelDate = new System.Windows.Forms.Label();
            this.dateTimePickerDateFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxDate = new System.Windows.Forms.CheckBox();
            this.checkBoxVerifiedNo = new System.Windows.Forms.CheckBox();
            this.checkBoxVerifiedYes = new System.Windows.Forms.CheckBox();
            this.labelVerified = new System.Windows.Forms.Label();
            this.comboBoxCurrency = new System.Windows.Forms.ComboBox();
            this.checkBoxCurrency = new System.Windows.Forms.CheckBox();
            this.checkBoxCreated = new System.Windows.Forms.CheckBox();
            this.dateTimePickerModifiedTo = new System.Windows.Forms.DateTimePicker();
            this.labelModified = new System.Windows.Forms.Label();
            this.dateTimePickerModifiedFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxModified = new System.Windows.Forms.CheckBox();
            this.dateTimePickerCreatedTo = new System.Windows.Forms.DateTimePicker();
            this.labelCreated = new System.Windows.Forms.Label();
            this.dateTimePickerCreatedFrom = new System.Windows.Forms.DateTimePicker();
            this.textBoxComment = new System.Windows.Forms.TextBox();
            this.labelComment = new System.Windows.Forms.Label();
            this.textBoxBill = new System.Windows.Forms.TextBox();
            this.labelBill = new System.Windows.Forms.Label();
            this.checkBoxTerminatedNo = new System.Windows.Forms.CheckBox();
            this.checkBoxTerminatedYes = new System.Windows.Forms.CheckBox();
            this.labelTerminated = new System.Windows.Forms.Label();
            this.textBoxAmountFrom = new System.Windows.Forms.TextBox();
            this.labelAmount = new System.Windows.Forms.Label();
            this.labelAmountTo = new System.Windows.Forms.Label();
            this.textBoxAmountTo = new System.Windows.Forms.TextBox();
            this.textBoxReference = new System.Windows.Forms.TextBox();
            this.labelReference = new System.Windows.Forms.Label();
            this.textBoxInfo = new System.Windows.Forms.TextBox();
            this.labelInfo = new System.Windows.Forms.Label();
            this.checkBoxBillReferenceNo = new System.Windows.Forms.CheckBox();
            this.checkBoxBillReferenceYes = new System.Windows.Forms.CheckBox();
            this.labelBillReference = new System.Windows.Forms.Label();
            this.checkBoxImportedNo = new System.Windows.Forms.CheckBox();
            this.checkBoxImportedYes = new System.Windows.Forms.CheckBox();
            this.labelImported = new System.Windows.Forms.Label();
            this.checkBoxDoNotAccountNo = new System.Windows.Forms.CheckBox();
            this.checkBoxDoNotAccountYes = new System.Windows.Forms.CheckBox();
            this.labelDoNotAccount = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonClear
            // 
            this.buttonClear.Location = new System.Drawing.Point(12, 348);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(75, 23);
            this.buttonClear.TabIndex = 44;
            this.buttonClear.Text = "Rensa";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(430, 348);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 46;
            this.buttonCancel.Text = "Stäng";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonSearch
            // 
            this.buttonSearch.Location = new System.Drawing.Point(349, 348);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(75, 23);
            this.buttonSearch.TabIndex = 45;
            this.buttonSearch.Text = "Sök";
            this.buttonSearch.UseVisualStyleBackColor = true;
            // 
            // checkBoxAccountedNo
            // 
            this.checkBoxAccountedNo.AutoSize = true;
            this.checkBoxAccountedNo.Location = new System.Drawing.Point(212, 68);
            this.checkBoxAccountedNo.Name = "checkBoxAccountedNo";
            this.checkBoxAccountedNo.Size = new System.Drawing.Size(42, 17);
            this.checkBoxAccountedNo.TabIndex = 11;
            this.checkBoxAccountedNo.Text = "Nej";
            this.checkBoxAccountedNo.UseVisualStyleBackColor = true;
            this.checkBoxAccountedNo.CheckedChanged += new System.EventHandler(this.checkBoxAccountedNo_CheckedChanged);
            // 
            // checkBoxAccountedYes
            // 
            this.checkBoxAccountedYes.AutoSize = true;
            this.checkBoxAccountedYes.Location = new System.Drawing.Point(157, 68);
            this.checkBoxAccountedYes.Name = "checkBoxAccountedYes";
            this.checkBoxAccountedYes.Size = new System.Drawing.Size(37, 17);
            this.checkBoxAccountedYes.TabIndex = 10;
            this.checkBoxAccountedYes.Text = "Ja";
            this.checkBoxAccountedYes.UseVisualStyleBackColor = true;
            this.checkBoxAccountedYes.CheckedChanged += new System.EventHandler(this.checkBoxAccountedYes_CheckedChanged);
            // 
            // labelAccounted
            // 
            this.labelAccounted.AutoSize = true;
            this.labelAccounted.Location = new System.Drawing.Point(12, 69);
            this.labelAccounted.Name = "labelAccounted";
            this.labelAccounted.Size = new System.Drawing.Size(44, 13);
            this.labelAccounted.TabIndex = 9;
            this.labelAccounted.Text = "Bokförd";
            // 
            // dateTimePickerDateTo
            // 
            this.dateTimePickerDateTo.Location = new System.Drawing.Point(345, 175);
            this.dateTimePickerDateTo.Name = "dateTimePickerDateTo";
            this.dateTimePickerDateTo.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerDateTo.TabIndex = 29;
            // 
            // labelDate
            // 
            this.labelDate.AutoSize = true;
            this.labelDate.Location = new System.Drawing.Point(323, 180);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new System.Drawing.Size(16, 13);
            this.labelDate.TabIndex = 28;
            this.labelDate.Text = "till";
            // 
            // dateTimePickerDateFrom
            // 
            this.dateTimePickerDateFrom.Location = new System.Drawing.Point(157, 175);
            this.dateTimePickerDateFrom.Name = "dateTimePickerDateFrom";
            this.dateTimePickerDateFrom.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerDateFrom.TabIndex = 27;
            this.dateTimePickerDateFrom.ValueChanged += new System.EventHandler(this.dateTimePickerDateFrom_ValueChanged);
            // 
            // checkBoxDate
            // 
            this.checkBoxDate.AutoSize = true;
            this.checkBoxDate.Location = new System.Drawing.Point(12, 176);
            this.checkBoxDate.Name = "checkBoxDate";
            this.checkBoxDate.Size = new System.Drawing.Size(57, 17);
            this.checkBoxDate.TabIndex = 26;
            this.checkBoxDate.Text = "Datum";
            this.checkBoxDate.UseVisualStyleBackColor = true;
            this.checkBoxDate.CheckedChanged += new System.EventHandler(this.checkBoxDate_CheckedChanged);
            // 
            // checkBoxVerifiedNo
            // 
            this.checkBoxVerifiedNo.AutoSize = true;
            this.checkBoxVerifiedNo.Location = new System.Drawing.Point(212, 9);
            this.checkBoxVerifiedNo.Name = "checkBoxVerifiedNo";
            this.checkBoxVerifiedNo.Size = new System.Drawing.Size(42, 17);
            this.checkBoxVerifiedNo.TabIndex = 2;
            this.checkBoxVerifiedNo.Text = "Nej";
            this.checkBoxVerifiedNo.UseVisualStyleBackColor = true;
            this.checkBoxVerifiedNo.CheckedChanged += new System.EventHandler(this.checkBoxVerifiedNo_CheckedChanged);
            // 
            // checkBoxVerifiedYes
            // 
            this.checkBoxVerifiedYes.AutoSize = true;
            this.checkBoxVerifiedYes.Location = new System.Drawing.Point(157, 9);
            this.checkBoxVerifiedYes.Name = "checkBoxVerifiedYes";
            this.checkBoxVerifiedYes.Size = new System.Drawing.Size(37, 17);
            this.checkBoxVerifiedYes.TabIndex = 1;
            this.checkBoxVerifiedYes.Text = "Ja";
            this.checkBoxVerifiedYes.UseVisualStyleBackColor = true;
            this.checkBoxVerifiedYes.CheckedChanged += new System.EventHandler(this.checkBoxVerifiedYes_CheckedChanged);
            // 
            // labelVerified
            // 
            this.labelVerified.AutoSize = true;
            this.labelVerified.Location = new System.Drawing.Point(12, 9);
            this.labelVerified.Name = "labelVerified";
            this.labelVerified.Size = new System.Drawing.Size(51, 13);
            this.labelVerified.TabIndex = 0;
            this.labelVerified.Text = "Verifierad";
            // 
            // comboBoxCurrency
            // 
            this.comboBoxCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCurrency.FormattingEnabled = true;
            this.comboBoxCurrency.Location = new System.Drawing.Point(157, 201);
            this.comboBoxCurrency.Name = "comboBoxCurrency";
            this.comboBoxCurrency.Size = new System.Drawing.Size(75, 21);
            this.comboBoxCurrency.TabIndex = 31;
            // 
            // checkBoxCurrency
            // 
            this.checkBoxCurrency.AutoSize = true;
            this.checkBoxCurrency.Location = new System.Drawing.Point(12, 203);
            this.checkBoxCurrency.Name = "checkBoxCurrency";
            this.checkBoxCurrency.Size = new System.Drawing.Size(56, 17);
            this.checkBoxCurrency.TabIndex = 30;
            this.checkBoxCurrency.Text = "Valuta";
            this.checkBoxCurrency.UseVisualStyleBackColor = true;
            this.checkBoxCurrency.CheckedChanged += new System.EventHandler(this.checkBoxCurrency_CheckedChanged);
            // 
            // checkBoxCreated
            // 
            this.checkBoxCreated.AutoSize = true;
            this.checkBoxCreated.Location = new System.Drawing.Point(12, 129);
            this.checkBoxCreated.Name = "checkBoxCreated";
            this.checkBoxCreated.Size = new System.Drawing.Size(63, 17);
            this.checkBoxCreated.TabIndex = 18;
            this.checkBoxCreated.Text = "Skapad";
            this.checkBoxCreated.UseVisualStyleBackColor = true;
            this.checkBoxCreated.CheckedChanged += new System.EventHandler(this.checkBoxCreated_CheckedChanged);
            // 
            // dateTimePickerModifiedTo
            // 
            this.dateTimePickerModifiedTo.Location = new System.Drawing.Point(345, 152);
            this.dateTimePickerModifiedTo.Name = "dateTimePickerModifiedTo";
            this.dateTimePickerModifiedTo.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerModifiedTo.TabIndex = 25;
            // 
            // labelModified
            // 
            this.labelModified.AutoSize = true;
            this.labelModified.Location = new System.Drawing.Point(323, 157);
            this.labelModified.Name = "labelModified";
            this.labelModified.Size = new System.Drawing.Size(16, 13);
            this.labelModified.TabIndex = 24;
            this.labelModified.Text = "till";
            // 
            // dateTimePickerModifiedFrom
            // 
            this.dateTimePickerModifiedFrom.Location = new System.Drawing.Point(157, 152);
            this.dateTimePickerModifiedFrom.Name = "dateTimePickerModifiedFrom";
            this.dateTimePickerModifiedFrom.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerModifiedFrom.TabIndex = 23;
            this.dateTimePickerModifiedFrom.ValueChanged += new System.EventHandler(this.dateTimePickerModifiedFrom_ValueChanged);
            // 
            // checkBoxModified
            // 
            this.checkBoxModified.AutoSize = true;
            this.checkBoxModified.Location = new System.Drawing.Point(12, 153);
            this.checkBoxModified.Name = "checkBoxModified";
            this.checkBoxModified.Size = new System.Drawing.Size(95, 17);
            this.checkBoxModified.TabIndex = 22;
            this.checkBoxModified.Text = "Senast ändrad";
            this.checkBoxModified.UseVisualStyleBackColor = true;
            this.checkBoxModified.CheckedChanged += new System.EventHandler(this.checkBoxModified_CheckedChanged);
            // 
            // dateTimePickerCreatedTo
            // 
            this.dateTimePickerCreatedTo.Location = new System.Drawing.Point(345, 129);
            this.dateTimePickerCreatedTo.Name = "dateTimePickerCreatedTo";
            this.dateTimePickerCreatedTo.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerCreatedTo.TabIndex = 21;
            // 
            // labelCreated
            // 
            this.labelCreated.AutoSize = true;
            this.labelCreated.Location = new System.Drawing.Point(323, 133);
            this.labelCreated.Name = "labelCreated";
            this.labelCreated.Size = new System.Drawing.Size(16, 13);
            this.labelCreated.TabIndex = 20;
            this.labelCreated.Text = "till";
            // 
            // dateTimePickerCreatedFrom
            // 
            this.dateTimePickerCreatedFrom.Location = new System.Drawing.Point(157, 129);
            this.dateTimePickerCreatedFrom.Name = "dateTimePickerCreatedFrom";
            this.dateTimePickerCreatedFrom.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerCreatedFrom.TabIndex = 19;
            this.dateTimePickerCreatedFrom.ValueChanged += new System.EventHandler(this.dateTimePickerCreatedFrom_ValueChanged);
            // 
            // textBoxComment
            // 
            this.textBoxComment.Location = new System.Drawing.Point(157, 320);
            this.textBoxComment.MaxLength = 195;
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.Size = new System.Drawing.Size(348, 20);
            this.textBoxComment.TabIndex = 43;
            this.textBoxComment.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelComment
            // 
            this.labelComment.AutoSize = true;
            this.labelComment.Location = new System.Drawing.Point(9, 323);
            this.labelComment.Name = "labelComment";
            this.labelComment.Size = new System.Drawing.Size(60, 13);
            this.labelComment.TabIndex = 42;
            this.labelComment.Text = "Kommentar";
            // 
            // textBoxBill
            // 
            this.textBoxBill.Location = new System.Drawing.Point(157, 251);
            this.textBoxBill.MaxLength = 195;
            this.textBoxBill.Name = "textBoxBill";
            this.textBoxBill.Size = new System.Drawing.Size(348, 20);
            this.textBoxBill.TabIndex = 37;
            this.textBoxBill.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelBill
            // 
            this.labelBill.AutoSize = true;
            this.labelBill.Location = new System.Drawing.Point(9, 254);
            this.labelBill.Name = "labelBill";
            this.labelBill.Size = new System.Drawing.Size(114, 13);
            this.labelBill.TabIndex = 36;
            this.labelBill.Text = "Fakturanummer / OCR";
            // 
            // checkBoxTerminatedNo
            // 
            this.checkBoxTerminatedNo.AutoSize = true;
            this.checkBoxTerminatedNo.Location = new System.Drawing.Point(212, 49);
            this.checkBoxTerminatedNo.Name = "checkBoxTerminatedNo";
            this.checkBoxTerminatedNo.Size = new System.Drawing.Size(42, 17);
            this.checkBoxTerminatedNo.TabIndex = 8;
            this.checkBoxTerminatedNo.Text = "Nej";
            this.checkBoxTerminatedNo.UseVisualStyleBackColor = true;
            this.checkBoxTerminatedNo.CheckedChanged += new System.EventHandler(this.checkBoxTerminatedNo_CheckedChanged);
            // 
            // checkBoxTerminatedYes
            // 
            this.checkBoxTerminatedYes.AutoSize = true;
            this.checkBoxTerminatedYes.Location = new System.Drawing.Point(157, 49);
            this.checkBoxTerminatedYes.Name = "checkBoxTerminatedYes";
            this.checkBoxTerminatedYes.Size = new System.Drawing.Size(37, 17);
            this.checkBoxTerminatedYes.TabIndex = 7;
            this.checkBoxTerminatedYes.Text = "Ja";
            this.checkBoxTerminatedYes.UseVisualStyleBackColor = true;
            this.checkBoxTerminatedYes.CheckedChanged += new System.EventHandler(this.checkBoxTerminatedYes_CheckedChanged);
            // 
            // labelTerminated
            // 
            this.labelTerminated.AutoSize = true;
            this.labelTerminated.Location = new System.Drawing.Point(12, 49);
            this.labelTerminated.Name = "labelTerminated";
            this.labelTerminated.Size = new System.Drawing.Size(57, 13);
            this.labelTerminated.TabIndex = 6;
            this.labelTerminated.Text = "Makulerad";
            // 
            // textBoxAmountFrom
            // 
            this.textBoxAmountFrom.Location = new System.Drawing.Point(157, 228);
            this.textBoxAmountFrom.MaxLength = 195;
            this.textBoxAmountFrom.Name = "textBoxAmountFrom";
            this.textBoxAmountFrom.Size = new System.Drawing.Size(75, 20);
            this.textBoxAmountFrom.TabIndex = 33;
            this.textBoxAmountFrom.Leave += new System.EventHandler(this.textBoxAmountFrom_Leave);
            // 
            // labelAmount
            // 
            this.labelAmount.AutoSize = true;
            this.labelAmount.Location = new System.Drawing.Point(9, 231);
            this.labelAmount.Name = "labelAmount";
            this.labelAmount.Size = new System.Drawing.Size(40, 13);
            this.labelAmount.TabIndex = 32;
            this.labelAmount.Text = "Belopp";
            // 
            // labelAmountTo
            // 
            this.labelAmountTo.AutoSize = true;
            this.labelAmountTo.Location = new System.Drawing.Point(238, 231);
            this.labelAmountTo.Name = "labelAmountTo";
            this.labelAmountTo.Size = new System.Drawing.Size(16, 13);
            this.labelAmountTo.TabIndex = 34;
            this.labelAmountTo.Text = "till";
            // 
            // textBoxAmountTo
            // 
            this.textBoxAmountTo.Location = new System.Drawing.Point(260, 228);
            this.textBoxAmountTo.MaxLength = 195;
            this.textBoxAmountTo.Name = "textBoxAmountTo";
            this.textBoxAmountTo.Size = new System.Drawing.Size(75, 20);
            this.textBoxAmountTo.TabIndex = 35;
            this.textBoxAmountTo.Leave += new System.EventHandler(this.textBoxAmountTo_Leave);
            // 
            // textBoxReference
            // 
            this.textBoxReference.Location = new System.Drawing.Point(157, 274);
            this.textBoxReference.MaxLength = 195;
            this.textBoxReference.Name = "textBoxReference";
            this.textBoxReference.Size = new System.Drawing.Size(348, 20);
            this.textBoxReference.TabIndex = 39;
            this.textBoxReference.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelReference
            // 
            this.labelReference.AutoSize = true;
            this.labelReference.Location = new System.Drawing.Point(9, 277);
            this.labelReference.Name = "labelReference";
            this.labelReference.Size = new System.Drawing.Size(84, 13);
            this.labelReference.TabIndex = 38;
            this.labelReference.Text = "Referens / OCR";
            // 
            // textBoxInfo
            // 
            this.textBoxInfo.Location = new System.Drawing.Point(157, 297);
            this.textBoxInfo.MaxLength = 195;
            this.textBoxInfo.Name = "textBoxInfo";
            this.textBoxInfo.Size = new System.Drawing.Size(348, 20);
            this.textBoxInfo.TabIndex = 41;
            this.textBoxInfo.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelInfo
            // 
            this.labelInfo.AutoSize = true;
            this.labelInfo.Location = new System.Drawing.Point(9, 300);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(69, 13);
            this.labelInfo.TabIndex = 40;
            this.labelInfo.Text = "Andra textfält";
            // 
            // checkBoxBillReferenceNo
            // 
            this.checkBoxBillReferenceNo.AutoSize = true;
            this.checkBoxBillReferenceNo.Location = new System.Drawing.Point(212, 29);
            this.checkBoxBillReferenceNo.Name = "checkBoxBillReferenceNo";
            this.checkBoxBillReferenceNo.Size = new System.Drawing.Size(42, 17);
            this.checkBoxBillReferenceNo.TabIndex = 5;
            this.checkBoxBillReferenceNo.Text = "Nej";
            this.checkBoxBillReferenceNo.UseVisualStyleBackColor = true;
            this.checkBoxBillReferenceNo.CheckedChanged += new System.EventHandler(this.checkBoxBillReferenceNo_CheckedChanged);
            // 
            // checkBoxBillReferenceYes
            // 
            this.checkBoxBillReferenceYes.AutoSize = true;
            this.checkBoxBillReferenceYes.Location = new System.Drawing.Point(157, 29);
            this.checkBoxBillReferenceYes.Name = "checkBoxBillReferenceYes";
            this.checkBoxBillReferenceYes.Size = new System.Drawing.Size(37, 17);
            this.checkBoxBillReferenceYes.TabIndex = 4;
            this.checkBoxBillReferenceYes.Text = "Ja";
            this.checkBoxBillReferenceYes.UseVisualStyleBackColor = true;
            this.checkBoxBillReferenceYes.CheckedChanged += new System.EventHandler(this.checkBoxBillReferenceYes_CheckedChanged);
            // 
            // labelBillReference
            // 
            this.labelBillReference.AutoSize = true;
            this.labelBillReference.Location = new System.Drawing.Point(12, 29);
            this.labelBillReference.Name = "labelBillReference";
            this.labelBillReference.Size = new System.Drawing.Size(43, 13);
            this.labelBillReference.TabIndex = 3;
            this.labelBillReference.Text = "Faktura";
            // 
            // checkBoxImportedNo
            // 
            this.checkBoxImportedNo.AutoSize = true;
            this.checkBoxImportedNo.Location = new System.Drawing.Point(212, 107);
            this.checkBoxImportedNo.Name = "checkBoxImportedNo";
            this.checkBoxImportedNo.Size = new System.Drawing.Size(42, 17);
            this.checkBoxImportedNo.TabIndex = 17;
            this.checkBoxImportedNo.Text = "Nej";
            this.checkBoxImportedNo.UseVisualStyleBackColor = true;
            this.checkBoxImportedNo.CheckedChanged += new System.EventHandler(this.checkBoxImportedNo_CheckedChanged);
            // 
            // checkBoxImportedYes
            // 
            this.checkBoxImportedYes.AutoSize = true;
            this.checkBoxImportedYes.Location = new System.Drawing.Point(157, 107);
            this.checkBoxImportedYes.Name = "checkBoxImportedYes";
            this.checkBoxImportedYes.Size = new System.Drawing.Size(37, 17);
            this.checkBoxImportedYes.TabIndex = 16;
            this.checkBoxImportedYes.Text = "Ja";
            this.checkBoxImportedYes.UseVisualStyleBackColor = true;
            this.checkBoxImportedYes.CheckedChanged += new System.EventHandler(this.checkBoxImportedYes_CheckedChanged);
            // 
            // labelImported
            // 
            this.labelImported.AutoSize = true;
            this.labelImported.Location = new System.Drawing.Point(12, 108);
            this.labelImported.Name = "labelImported";
            this.labelImported.Size = new System.Drawing.Size(57, 13);
            this.labelImported.TabIndex = 15;
            this.labelImported.Text = "Importerad";
            // 
            // checkBoxDoNotAccountNo
            // 
            this.checkBoxDoNotAccountNo.AutoSize = true;
            this.checkBoxDoNotAccountNo.Location = new System.Drawing.Point(212, 88);
            this.checkBoxDoNotAccountNo.Name = "checkBoxDoNotAccountNo";
            this.checkBoxDoNotAccountNo.Size = new System.Drawing.Size(42, 17);
            this.checkBoxDoNotAccountNo.TabIndex = 14;
            this.checkBoxDoNotAccountNo.Text = "Nej";
            this.checkBoxDoNotAccountNo.UseVisualStyleBackColor = true;
            this.checkBoxDoNotAccountNo.CheckedChanged += new System.EventHandler(this.checkBoxDoNotAccountNo_CheckedChanged);
            // 
            // checkBoxDoNotAccountYes
            // 
            this.checkBoxDoNotAccountYes.AutoSize = true;
            this.checkBoxDoNotAccountYes.Location = new System.Drawing.Point(157, 88);
            this.checkBoxDoNotAccountYes.Name = "checkBoxDoNotAccountYes";
            this.checkBoxDoNotAccountYes.Size = new System.Drawing.Size(37, 17);
            this.checkBoxDoNotAccountYes.TabIndex = 13;
            this.checkBoxDoNotAccountYes.Text = "Ja";
            this.checkBoxDoNotAccountYes.UseVisualStyleBackColor = true;
            this.checkBoxDoNotAccountYes.CheckedChanged += new System.EventHandler(this.checkBoxDoNotAccountYes_CheckedChanged);
            // 
            // labelDoNotAccount
            // 
            this.labelDoNotAccount.AutoSize = true;
            this.labelDoNotAccount.Location = new System.Drawing.Point(12, 88);
            this.labelDoNotAccount.Name = "labelDoNotAccount";
            this.labelDoNotAccount.Size = new System.Drawing.Size(49, 13);
            this.labelDoNotAccount.TabIndex = 12;
            this.labelDoNotAccount.Text = "Bokför ej";
            // 
            // PaymentSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(517, 383);
            this.Controls.Add(this.checkBoxImportedNo);
            this.Controls.Add(this.checkBoxImportedYes);
            this.Controls.Add(this.labelImported);
            this.Controls.Add(this.checkBoxDoNotAccountNo);
            this.Controls.Add(this.checkBoxDoNotAccountYes);
            this.Controls.Add(this.labelDoNotAccount);
            this.Controls.Add(this.checkBoxBillReferenceNo);
            this.Controls.Add(this.checkBoxBillReferenceYes);
            this.Controls.Add(this.labelBillReference);
            this.Controls.Add(this.textBoxInfo);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.textBoxReference);
            this.Controls.Add(this.labelReference);
            this.Controls.Add(this.textBoxAmountTo);
            this.Controls.Add(this.labelAmountTo);
            this.Controls.Add(this.textBoxAmountFrom);
            this.Controls.Add(this.labelAmount);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSearch);
            this.Controls.Add(this.checkBoxAccountedNo);
            this.Controls.Add(this.checkBoxAccountedYes);
            this.Controls.Add(this.labelAccounted);
            this.Controls.Add(this.dateTimePickerDateTo);
            this.Controls.Add(this.labelDate);
            this.Controls.Add(this.dateTimePickerDateFrom);
            this.Controls.Add(this.checkBoxDate);
            this.Controls.Add(this.checkBoxVerifiedNo);
            this.Controls.Add(this.checkBoxVerifiedYes);
            this.Controls.Add(this.labelVerified);
            this.Controls.Add(this.comboBoxCurrency);
            this.Controls.Add(this.checkBoxCurrency);
            this.Controls.Add(this.checkBoxCreated);
            this.Controls.Add(this.dateTimePickerModifiedTo);
            this.Controls.Add(this.labelModified);
            this.Controls.Add(this.dateTimePickerModifiedFrom);
            this.Controls.Add(this.checkBoxModified);
            this.Controls.Add(this.dateTimePickerCreatedTo);
            this.Controls.Add(this.labelCreated);
            this.Controls.Add(this.dateTimePickerCreatedFrom);
            this.Controls.Add(this.textBoxComment);
            this.Controls.Add(this.labelComment);
            this.Controls.Add(this.textBoxBill);
            this.Controls.Add(this.labelBill);
            this.Controls.Add(this.checkBoxTerminatedNo);
            this.Controls.Add(this.checkBoxTerminatedYes);
            this.Controls.Add(this.labelTerminated);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(533, 421);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(533, 421);
            this.Name = "PaymentSearch";
            this.ShowIcon = false;
            this.Text = "Sök inbetalning";
            this.Activated += new System.EventHandler(this.PaymentSearch_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PaymentSearch_FormClosing);
            this.Load += new System.EventHandler(this.PaymentSearch_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
		}
    }
}
