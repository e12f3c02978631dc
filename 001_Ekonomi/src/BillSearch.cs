/*
 * Lays out the bill search filters and wires their events to handlers.
 */
using System;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class BillSearch : Form
	{
		private void InitializeComponent()
		{
			this.checkBoxBilledNo = new System.Windows.Forms.CheckBox();
			this.checkBoxBilledYes = new System.Windows.Forms.CheckBox();
			this.labelBilled = new System.Windows.Forms.Label();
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
			this.textBoxCustomer = new System.Windows.Forms.TextBox();
			this.labelCustomer = new System.Windows.Forms.Label();
			this.checkBoxTerminatedNo = new System.Windows.Forms.CheckBox();
			this.checkBoxTerminatedYes = new System.Windows.Forms.CheckBox();
			this.labelTerminated = new System.Windows.Forms.Label();
			this.checkBoxPaidNo = new System.Windows.Forms.CheckBox();
			this.checkBoxPaidYes = new System.Windows.Forms.CheckBox();
			this.labelPaid = new System.Windows.Forms.Label();
			this.checkBoxLastBillNo = new System.Windows.Forms.CheckBox();
			this.checkBoxLastBillYes = new System.Windows.Forms.CheckBox();
			this.labelLastBill = new System.Windows.Forms.Label();
			this.checkBoxCollectNo = new System.Windows.Forms.CheckBox();
			this.checkBoxCollectYes = new System.Windows.Forms.CheckBox();
			this.labelCollect = new System.Windows.Forms.Label();
			this.dateTimePickerBillTo = new System.Windows.Forms.DateTimePicker();
			this.labelBill = new System.Windows.Forms.Label();
			this.dateTimePickerBillFrom = new System.Windows.Forms.DateTimePicker();
			this.checkBoxBill = new System.Windows.Forms.CheckBox();
			this.dateTimePickerDueTo = new System.Windows.Forms.DateTimePicker();
			this.labelDue = new System.Windows.Forms.Label();
			this.dateTimePickerDueFrom = new System.Windows.Forms.DateTimePicker();
			this.checkBoxDue = new System.Windows.Forms.CheckBox();
			this.checkBoxAccountedNo = new System.Windows.Forms.CheckBox();
			this.checkBoxAccountedYes = new System.Windows.Forms.CheckBox();
			this.labelAccounted = new System.Windows.Forms.Label();
			this.dateTimePickerPaidTo = new System.Windows.Forms.DateTimePicker();
			this.labelPaidDate = new System.Windows.Forms.Label();
			this.dateTimePickerPaidFrom = new System.Windows.Forms.DateTimePicker();
			this.checkBoxPaid = new System.Windows.Forms.CheckBox();
			this.buttonSearch = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonClear = new System.Windows.Forms.Button();
			this.labelCustomerGroup = new System.Windows.Forms.Label();
			this.comboBoxCustomerGroup = new System.Windows.Forms.ComboBox();
			this.labelCompany = new System.Windows.Forms.Label();
			this.comboBoxCompany = new System.Windows.Forms.ComboBox();
			this.checkBoxUnpaid = new System.Windows.Forms.CheckBox();
			this.dateTimePickerUnpaid = new System.Windows.Forms.DateTimePicker();
			this.SuspendLayout();
			// 
			// checkBoxBilledNo
			// 
			this.checkBoxBilledNo.AutoSize = true;
			this.checkBoxBilledNo.Location = new System.Drawing.Point(189, 9);
			this.checkBoxBilledNo.Name = "checkBoxBilledNo";
			this.checkBoxBilledNo.Size = new System.Drawing.Size(42, 17);
			this.checkBoxBilledNo.TabIndex = 1;
			this.checkBoxBilledNo.Text = "Nej";
			this.checkBoxBilledNo.UseVisualStyleBackColor = true;
			this.checkBoxBilledNo.CheckedChanged += new System.EventHandler(this.checkBoxBilledNo_CheckedChanged);
			// 
			// checkBoxBilledYes
			// 
			this.checkBoxBilledYes.AutoSize = true;
			this.checkBoxBilledYes.Location = new System.Drawing.Point(138, 9);
			this.checkBoxBilledYes.Name = "checkBoxBilledYes";
			this.checkBoxBilledYes.Size = new System.Drawing.Size(37, 17);
			this.checkBoxBilledYes.TabIndex = 0;
			this.checkBoxBilledYes.Text = "Ja";
			this.checkBoxBilledYes.UseVisualStyleBackColor = true;
			this.checkBoxBilledYes.CheckedChanged += new System.EventHandler(this.checkBoxBilledYes_CheckedChanged);
			// 
			// labelBilled
			// 
			this.labelBilled.AutoSize = true;
			this.labelBilled.Location = new System.Drawing.Point(12, 9);
			this.labelBilled.Name = "labelBilled";
			this.labelBilled.Size = new System.Drawing.Size(43, 13);
			this.labelBilled.TabIndex = 105;
			this.labelBilled.Text = "Slutförd";
			// 
			// comboBoxCurrency
			// 
			this.comboBoxCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCurrency.FormattingEnabled = true;
			this.comboBoxCurrency.Location = new System.Drawing.Point(138, 272);
			this.comboBoxCurrency.Name = "comboBoxCurrency";
			this.comboBoxCurrency.Size = new System.Drawing.Size(75, 21);
			this.comboBoxCurrency.Sorted = true;
			this.comboBoxCurrency.TabIndex = 30;
			// 
			// checkBoxCurrency
			// 
			this.checkBoxCurrency.AutoSize = true;
			this.checkBoxCurrency.Location = new System.Drawing.Point(12, 276);
			this.checkBoxCurrency.Name = "checkBoxCurrency";
			this.checkBoxCurrency.Size = new System.Drawing.Size(56, 17);
			this.checkBoxCurrency.TabIndex = 29;
			this.checkBoxCurrency.Text = "Valuta";
			this.checkBoxCurrency.UseVisualStyleBackColor = true;
			this.checkBoxCurrency.CheckedChanged += new System.EventHandler(this.checkBoxCurrency_CheckedChanged);
			// 
			// checkBoxCreated
			// 
			this.checkBoxCreated.AutoSize = true;
			this.checkBoxCreated.Location = new System.Drawing.Point(12, 156);
			this.checkBoxCreated.Name = "checkBoxCreated";
			this.checkBoxCreated.Size = new System.Drawing.Size(63, 17);
			this.checkBoxCreated.TabIndex = 14;
			this.checkBoxCreated.Text = "Skapad";
			this.checkBoxCreated.UseVisualStyleBackColor = true;
			this.checkBoxCreated.CheckedChanged += new System.EventHandler(this.checkBoxCreated_CheckedChanged);
			// 
			// dateTimePickerModifiedTo
			// 
			this.dateTimePickerModifiedTo.Location = new System.Drawing.Point(326, 179);
			this.dateTimePickerModifiedTo.Name = "dateTimePickerModifiedTo";
			this.dateTimePickerModifiedTo.Size = new System.Drawing.Size(160, 20);
			this.dateTimePickerModifiedTo.TabIndex = 19;
			// 
			// labelModified
			// 
			this.labelModified.AutoSize = true;
			this.labelModified.Location = new System.Drawing.Point(304, 184);
			this.labelModified.Name = "labelModified";
			this.labelModified.Size = new System.Drawing.Size(16, 13);
			this.labelModified.TabIndex = 100;
			this.labelModified.Text = "till";
			// 
			// dateTimePickerModifiedFrom
			// 
			this.dateTimePickerModifiedFrom.Location = new System.Drawing.Point(138, 179);
			this.dateTimePickerModifiedFrom.Name = "dateTimePickerModifiedFrom";
			this.dateTimePickerModifiedFrom.Size = new System.Drawing.Size(160, 20);
			this.dateTimePickerModifiedFrom.TabIndex = 18;
			this.dateTimePickerModifiedFrom.ValueChanged += new System.EventHandler(this.dateTimePickerModifiedFrom_ValueChanged);
			// 
			// checkBoxModified
			// 
			this.checkBoxModified.AutoSize = true;
			this.checkBoxModified.Location = new System.Drawing.Point(12, 180);
			this.checkBoxModified.Name = "checkBoxModified";
			this.checkBoxModified.Size = new System.Drawing.Size(95, 17);
			this.checkBoxModified.TabIndex = 17;
			this.checkBoxModified.Text = "Senast ändrad";
			this.checkBoxModified.UseVisualStyleBackColor = true;
			this.checkBoxModified.CheckedChanged += new System.EventHandler(this.checkBoxModified_CheckedChanged);
			// 
			// dateTimePickerCreatedTo
			// 
			this.dateTimePickerCreatedTo.Location = new System.Drawing.Point(326, 156);
			this.dateTimePickerCreatedTo.Name = "dateTimePickerCreatedTo";
			this.dateTimePickerCreatedTo.Size = new System.Drawing.Size(160, 20);
			this.dateTimePickerCreatedTo.TabIndex = 16;
			// 
			// labelCreated
			// 
			this.labelCreated.AutoSize = true;
			this.labelCreated.Location = new System.Drawing.Point(304, 160);
			this.labelCreated.Name = "labelCreated";
			this.labelCreated.Size = new System.Drawing.Size(16, 13);
			this.labelCreated.TabIndex = 96;
			this.labelCreated.Text = "till";
			// 
			// dateTimePickerCreatedFrom
			// 
			this.dateTimePickerCreatedFrom.Location = new System.Drawing.Point(138, 156);
			this.dateTimePickerCreatedFrom.Name = "dateTimePickerCreatedFrom";
			this.dateTimePickerCreatedFrom.Size = new System.Drawing.Size(160, 20);
			this.dateTimePickerCreatedFrom.TabIndex = 15;
			this.dateTimePickerCreatedFrom.ValueChanged += new System.EventHandler(this.dateTimePickerCreatedFrom_ValueChanged);
			// 
			// textBoxComment
			// 
			this.textBoxComment.Location = new System.Drawing.Point(138, 370);
			this.textBoxComment.MaxLength = 195;
			this.textBoxComment.Name = "textBoxComment";
			this.textBoxComment.Size = new System.Drawing.Size(348, 20);
			this.textBoxComment.TabIndex = 38;
			this.textBoxComment.Leave += new System.EventHandler(this.controlBox_Leave);
			// 
			// labelComment
			// 
			this.labelComment.AutoSize = true;
			this.labelComment.Location = new System.Drawing.Point(9, 373);
			this.labelComment.Name = "labelComment";
			this.labelComment.Size = new System.Drawing.Size(60, 13);
			this.labelComment.TabIndex = 37;
			this.labelComment.Text = "Kommentar";
			// 
			// textBoxCustomer
			// 
			this.textBoxCustomer.Location = new System.Drawing.Point(138, 321);
			this.textBoxCustomer.MaxLength = 195;
			this.textBoxCustomer.Name = "textBoxCustomer";
			this.textBoxCustomer.Size = new System.Drawing.Size(348, 20);
			this.textBoxCustomer.TabIndex = 34;
			this.textBoxCustomer.Leave += new System.EventHandler(this.controlBox_Leave);
			// 
			// labelCustomer
			// 
			this.labelCustomer.AutoSize = true;
			this.labelCustomer.Location = new System.Drawing.Point(9, 324);
			this.labelCustomer.Name = "labelCustomer";
			this.labelCustomer.Size = new System.Drawing.Size(32, 13);
			this.labelCustomer.TabIndex = 33;
			this.labelCustomer.Text = "Kund";
			// 
			// checkBoxTerminatedNo
			// 
			this.checkBoxTerminatedNo.AutoSize = true;
			this.checkBoxTerminatedNo.Location = new System.Drawing.Point(189, 90);
			this.checkBoxTerminatedNo.Name = "checkBoxTerminatedNo";
			this.checkBoxTerminatedNo.Size = new System.Drawing.Size(42, 17);
			this.checkBoxTerminatedNo.TabIndex = 9;
			this.checkBoxTerminatedNo.Text = "Nej";
			this.checkBoxTerminatedNo.UseVisualStyleBackColor = true;
			this.checkBoxTerminatedNo.CheckedChanged += new System.EventHandler(this.checkBoxTerminatedNo_CheckedChanged);
			// 
			// checkBoxTerminatedYes
			// 
			this.checkBoxTerminatedYes.AutoSize = true;
			this.checkBoxTerminatedYes.Location = new System.Drawing.Point(138, 90);
			this.checkBoxTerminatedYes.Name = "checkBoxTerminatedYes";
			this.checkBoxTerminatedYes.Size = new System.Drawing.Size(37, 17);
			this.checkBoxTerminatedYes.TabIndex = 8;
			this.checkBoxTerminatedYes.Text = "Ja";
			this.checkBoxTerminatedYes.UseVisualStyleBackColor = true;
			this.checkBoxTerminatedYes.CheckedChanged += new System.EventHandler(this.checkBoxTerminatedYes_CheckedChanged);
			// 
			// labelTerminated
			// 
			this.labelTerminated.AutoSize = true;
			this.labelTerminated.Location = new System.Drawing.Point(12, 91);
			this.labelTerminated.Name = "labelTerminated";
			this.labelTerminated.Size = new System.Drawing.Size(57, 13);
			this.labelTerminated.TabIndex = 88;
			this.labelTerminated.Text = "Makulerad";
			// 
			// checkBoxPaidNo
			// 
			this.checkBoxPaidNo.AutoSize = true;
			this.checkBoxPaidNo.Location = new System.Drawing.Point(189, 29);
			this.checkBoxPaidNo.Name = "checkBoxPaidNo";
			this.checkBoxPaidNo.Size = new System.Drawing.Size(42, 17);
			this.checkBoxPaidNo.TabIndex = 3;
			this.checkBoxPaidNo.Text = "Nej";
			this.checkBoxPaidNo.UseVisualStyleBackColor = true;
			this.checkBoxPaidNo.CheckedChanged += new System.EventHandler(this.checkBoxPaidNo_CheckedChanged);
			// 
			// checkBoxPaidYes
			// 
			this.checkBoxPaidYes.AutoSize = true;
			this.checkBoxPaidYes.Location = new System.Drawing.Point(138, 29);
			this.checkBoxPaidYes.Name = "checkBoxPaidYes";
			this.checkBoxPaidYes.Size = new System.Drawing.Size(37, 17);
			this.checkBoxPaidYes.TabIndex = 2;
			this.checkBoxPaidYes.Text = "Ja";
			this.checkBoxPaidYes.UseVisualStyleBackColor = true;
			this.checkBoxPaidYes.CheckedChanged += new System.EventHandler(this.checkBoxPaidYes_CheckedChanged);
			// 
			// labelPaid
			// 
			this.labelPaid.AutoSize = true;
			this.labelPaid.Location = new System.Drawing.Point(12, 30);
			this.labelPaid.Name = "labelPaid";
			this.labelPaid.Size = new System.Drawing.Size(37, 13);
			this.labelPaid.TabIndex = 108;
			this.labelPaid.Text = "Betald";
			// 
			// checkBoxLastBillNo
			// 
			this.checkBoxLastBillNo.AutoSize = true;
			this.checkBoxLastBillNo.Location = new System.Drawing.Point(189, 50);
			this.checkBoxLastBillNo.Name = "checkBoxLastBillNo";
			this.checkBoxLastBillNo.Size = new System.Drawing.Size(42, 17);
			this.checkBoxLastBillNo.TabIndex = 5;
			this.checkBoxLastBillNo.Text = "Nej";
			this.checkBoxLastBillNo.UseVisualStyleBackColor = true;
			this.checkBoxLastBillNo.CheckedChanged += new System.EventHandler(this.checkBoxLastBillNo_CheckedChanged);
			// 
			// checkBoxLastBillYes
			// 
			this.checkBoxLastBillYes.AutoSize = true;
			this.checkBoxLastBillYes.Location = new System.Drawing.Point(138, 50);
			this.checkBoxLastBillYes.Name = "checkBoxLastBillYes";
			this.checkBoxLastBillYes.Size = new System.Drawing.Size(37, 17);
			this.checkBoxLastBillYes.TabIndex = 4;
			this.checkBoxLastBillYes.Text = "Ja";
			this.checkBoxLastBillYes.UseVisualStyleBackColor = true;
			this.checkBoxLastBillYes.CheckedChanged += new System.EventHandler(this.checkBoxLastBillYes_CheckedChanged);
			// 
			// labelLastBill
			// 
			this.labelLastBill.AutoSize = true;
			this.labelLastBill.Location = new System.Drawing.Point(12, 51);
			this.labelLastBill.Name = "labelLastBill";
			this.labelLastBill.Size = new System.Drawing.Size(58, 13);
			this.labelLastBill.TabIndex = 111;
			this.labelLastBill.Text = "Slutfaktura";
			// 
			// checkBoxCollectNo
			// 
			this.checkBoxCollectNo.AutoSize = true;
			this.checkBoxCollectNo.Location = new System.Drawing.Point(189, 70);
			this.checkBoxCollectNo.Name = "checkBoxCollectNo";
			this.checkBoxCollectNo.Size = new System.Drawing.Size(42, 17);
			this.checkBoxCollectNo.TabIndex = 7;
			this.checkBoxCollectNo.Text = "Nej";
			this.checkBoxCollectNo.UseVisualStyleBackColor = true;
			this.checkBoxCollectNo.CheckedChanged += new System.EventHandler(this.checkBoxCollectNo_CheckedChanged);
			// 
			// checkBoxCollectYes
			// 
			this.checkBoxCollectYes.AutoSize = true;
			this.checkBoxCollectYes.Location = new System.Drawing.Point(138, 70);
			this.checkBoxCollectYes.Name = "checkBoxCollectYes";
			this.checkBoxCollectYes.Size = new System.Drawing.Size(37, 17);
			this.checkBoxCollectYes.TabIndex = 6;
			this.checkBoxCollectYes.Text = "Ja";
			this.checkBoxCollectYes.UseVisualStyleBackColor = true;
			this.checkBoxCollectYes.CheckedChanged += new System.EventHandler(this.checkBoxCollectYes_CheckedChanged);
			// 
			// labelCollect
			// 
			this.labelCollect.AutoSize = true;
			this.labelCollect.Location = new System.Drawing.Point(12, 71);
			this.labelCollect.Name = "labelCollect";
			this.labelCollect.Size = new System.Drawing.Size(44, 13);
			this.labelCollect.TabIndex = 114;
			this.labelCollect.Text = "Inkasso";
			// 
			// dateTimePickerBillTo
			// 
			this.dateTimePickerBillTo.Location = new System.Drawing.Point(326, 202);
			this.dateTimePickerBillTo.Name = "dateTimePickerBillTo";
			this.dateTimePickerBillTo.Size = new System.Drawing.Size(160, 20);
			this.dateTimePickerBillTo.TabIndex = 22;
			// 
			// labelBill
			// 
			this.labelBill.AutoSize = true;
			this.labelBill.Location = new System.Drawing.Point(304, 207);
			this.labelBill.Name = "labelBill";
			this.labelBill.Size = new System.Drawing.Size(16, 13);
			this.labelBill.TabIndex = 119;
			this.labelBill.Text = "till";
			// 
			// dateTimePickerBillFrom
			// 
			this.dateTimePickerBillFrom.Location = new System.Drawing.Point(138, 202);
			this.dateTimePickerBillFrom.Name = "dateTimePickerBillFrom";
			this.dateTimePickerBillFrom.Size = new System.Drawing.Size(160, 20);
			this.dateTimePickerBillFrom.TabIndex = 21;
			this.dateTimePickerBillFrom.ValueChanged += new System.EventHandler(this.dateTimePickerBillFrom_ValueChanged);
			// 
			// checkBoxBill
			// 
			this.checkBoxBill.AutoSize = true;
			this.checkBoxBill.Location = new System.Drawing.Point(12, 203);
			this.checkBoxBill.Name = "checkBoxBill";
			this.checkBoxBill.Size = new System.Drawing.Size(91, 17);
			this.checkBoxBill.TabIndex = 20;
			this.checkBoxBill.Text = "Fakturadatum";
			this.checkBoxBill.UseVisualStyleBackColor = true;
			this.checkBoxBill.CheckedChanged += new System.EventHandler(this.checkBoxBill_CheckedChanged);
			// 
			// dateTimePickerDueTo
			// 
			this.dateTimePickerDueTo.Location = new System.Drawing.Point(326, 225);
			this.dateTimePickerDueTo.Name = "dateTimePickerDueTo";
			this.dateTimePickerDueTo.Size = new System.Drawing.Size(160, 20);
			this.dateTimePickerDueTo.TabIndex = 25;
			// 
			// labelDue
			// 
			this.labelDue.AutoSize = true;
			this.labelDue.Location = new System.Drawing.Point(304, 230);
			this.labelDue.Name = "labelDue";
			this.labelDue.Size = new System.Drawing.Size(16, 13);
			this.labelDue.TabIndex = 123;
			this.labelDue.Text = "till";
			// 
			// dateTimePickerDueFrom
			// 
			this.dateTimePickerDueFrom.Location = new System.Drawing.Point(138, 225);
			this.dateTimePickerDueFrom.Name = "dateTimePickerDueFrom";
			this.dateTimePickerDueFrom.Size = new System.Drawing.Size(160, 20);
			this.dateTimePickerDueFrom.TabIndex = 24;
			this.dateTimePickerDueFrom.ValueChanged += new System.EventHandler(this.dateTimePickerDueFrom_ValueChanged);
			// 
			// checkBoxDue
			// 
			this.checkBoxDue.AutoSize = true;
			this.checkBoxDue.Location = new System.Drawing.Point(12, 226);
			this.checkBoxDue.Name = "checkBoxDue";
			this.checkBoxDue.Size = new System.Drawing.Size(89, 17);
			this.checkBoxDue.TabIndex = 23;
			this.checkBoxDue.Text = "Förfallodatum";
			this.checkBoxDue.UseVisualStyleBackColor = true;
			this.checkBoxDue.CheckedChanged += new System.EventHandler(this.checkBoxDue_CheckedChanged);
			// 
			// checkBoxAccountedNo
			// 
			this.checkBoxAccountedNo.AutoSize = true;
			this.checkBoxAccountedNo.Location = new System.Drawing.Point(189, 110);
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
			this.checkBoxAccountedYes.Location = new System.Drawing.Point(138, 110);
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
			this.labelAccounted.Location = new System.Drawing.Point(12, 111);
			this.labelAccounted.Name = "labelAccounted";
			this.labelAccounted.Size = new System.Drawing.Size(44, 13);
			this.labelAccounted.TabIndex = 125;
			this.labelAccounted.Text = "Bokförd";
			// 
			// dateTimePickerPaidTo
			// 
			this.dateTimePickerPaidTo.Location = new System.Drawing.Point(326, 248);
			this.dateTimePickerPaidTo.Name = "dateTimePickerPaidTo";
			this.dateTimePickerPaidTo.Size = new System.Drawing.Size(160, 20);
			this.dateTimePickerPaidTo.TabIndex = 28;
			// 
			// labelPaidDate
			// 
			this.labelPaidDate.AutoSize = true;
			this.labelPaidDate.Location = new System.Drawing.Point(304, 253);
			this.labelPaidDate.Name = "labelPaidDate";
			this.labelPaidDate.Size = new System.Drawing.Size(16, 13);
			this.labelPaidDate.TabIndex = 130;
			this.labelPaidDate.Text = "till";
			// 
			// dateTimePickerPaidFrom
			// 
			this.dateTimePickerPaidFrom.Location = new System.Drawing.Point(138, 248);
			this.dateTimePickerPaidFrom.Name = "dateTimePickerPaidFrom";
			this.dateTimePickerPaidFrom.Size = new System.Drawing.Size(160, 20);
			this.dateTimePickerPaidFrom.TabIndex = 27;
			this.dateTimePickerPaidFrom.ValueChanged += new System.EventHandler(this.dateTimePickerPaidFrom_ValueChanged);
			// 
			// checkBoxPaid
			// 
			this.checkBoxPaid.AutoSize = true;
			this.checkBoxPaid.Location = new System.Drawing.Point(12, 249);
			this.checkBoxPaid.Name = "checkBoxPaid";
			this.checkBoxPaid.Size = new System.Drawing.Size(88, 17);
			this.checkBoxPaid.TabIndex = 26;
			this.checkBoxPaid.Text = "Betald datum";
			this.checkBoxPaid.UseVisualStyleBackColor = true;
			this.checkBoxPaid.CheckedChanged += new System.EventHandler(this.checkBoxPaid_CheckedChanged);
			// 
			// buttonSearch
			// 
			this.buttonSearch.Location = new System.Drawing.Point(330, 402);
			this.buttonSearch.Name = "buttonSearch";
			this.buttonSearch.Size = new System.Drawing.Size(75, 23);
			this.buttonSearch.TabIndex = 40;
			this.buttonSearch.Text = "Sök";
			this.buttonSearch.UseVisualStyleBackColor = true;
			this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(411, 402);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 41;
			this.buttonCancel.Text = "Stäng";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonClear
			// 
			this.buttonClear.Location = new System.Drawing.Point(12, 402);
			this.buttonClear.Name = "buttonClear";
			this.buttonClear.Size = new System.Drawing.Size(75, 23);
			this.buttonClear.TabIndex = 39;
			this.buttonClear.Text = "Rensa";
			this.buttonClear.UseVisualStyleBackColor = true;
			this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
			// 
			// labelCustomerGroup
			// 
			this.labelCustomerGroup.AutoSize = true;
			this.labelCustomerGroup.Location = new System.Drawing.Point(9, 348);
			this.labelCustomerGroup.Name = "labelCustomerGroup";
			this.labelCustomerGroup.Size = new System.Drawing.Size(59, 13);
			this.labelCustomerGroup.TabIndex = 35;
			this.labelCustomerGroup.Text = "Kundgrupp";
			// 
			// comboBoxCustomerGroup
			// 
			this.comboBoxCustomerGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCustomerGroup.FormattingEnabled = true;
			this.comboBoxCustomerGroup.Location = new System.Drawing.Point(138, 345);
			this.comboBoxCustomerGroup.Name = "comboBoxCustomerGroup";
			this.comboBoxCustomerGroup.Size = new System.Drawing.Size(219, 21);
			this.comboBoxCustomerGroup.Sorted = true;
			this.comboBoxCustomerGroup.TabIndex = 36;
			// 
			// labelCompany
			// 
			this.labelCompany.AutoSize = true;
			this.labelCompany.Location = new System.Drawing.Point(9, 300);
			this.labelCompany.Name = "labelCompany";
			this.labelCompany.Size = new System.Drawing.Size(43, 13);
			this.labelCompany.TabIndex = 31;
			this.labelCompany.Text = "Företag";
			// 
			// comboBoxCompany
			// 
			this.comboBoxCompany.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCompany.FormattingEnabled = true;
			this.comboBoxCompany.Location = new System.Drawing.Point(138, 297);
			this.comboBoxCompany.Name = "comboBoxCompany";
			this.comboBoxCompany.Size = new System.Drawing.Size(219, 21);
			this.comboBoxCompany.Sorted = true;
			this.comboBoxCompany.TabIndex = 32;
			// 
			// checkBoxUnpaid
			// 
			this.checkBoxUnpaid.AutoSize = true;
			this.checkBoxUnpaid.Location = new System.Drawing.Point(12, 132);
			this.checkBoxUnpaid.Name = "checkBoxUnpaid";
			this.checkBoxUnpaid.Size = new System.Drawing.Size(63, 17);
			this.checkBoxUnpaid.TabIndex = 12;
			this.checkBoxUnpaid.Text = "Obetald";
			this.checkBoxUnpaid.UseVisualStyleBackColor = true;
			this.checkBoxUnpaid.CheckedChanged += new System.EventHandler(this.checkBoxUnpaid_CheckedChanged);
			// 
			// dateTimePickerUnpaid
			// 
			this.dateTimePickerUnpaid.Location = new System.Drawing.Point(138, 133);
			this.dateTimePickerUnpaid.Name = "dateTimePickerUnpaid";
			this.dateTimePickerUnpaid.Size = new System.Drawing.Size(160, 20);
			this.dateTimePickerUnpaid.TabIndex = 13;
			// 
			// BillSearch
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(500, 438);
			this.Controls.Add(this.dateTimePickerUnpaid);
			this.Controls.Add(this.checkBoxUnpaid);
			this.Controls.Add(this.labelCompany);
			this.Controls.Add(this.comboBoxCompany);
			this.Controls.Add(this.labelCustomerGroup);
			this.Controls.Add(this.comboBoxCustomerGroup);
			this.Controls.Add(this.buttonClear);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonSearch);
			this.Controls.Add(this.dateTimePickerPaidTo);
			this.Controls.Add(this.labelPaidDate);
			this.Controls.Add(this.dateTimePickerPaidFrom);
			this.Controls.Add(this.checkBoxPaid);
			this.Controls.Add(this.checkBoxAccountedNo);
			this.Controls.Add(this.checkBoxAccountedYes);
			this.Controls.Add(this.labelAccounted);
			this.Controls.Add(this.dateTimePickerDueTo);
			this.Controls.Add(this.labelDue);
			this.Controls.Add(this.dateTimePickerDueFrom);
			this.Controls.Add(this.checkBoxDue);
			this.Controls.Add(this.dateTimePickerBillTo);
			this.Controls.Add(this.labelBill);
			this.Controls.Add(this.dateTimePickerBillFrom);
			this.Controls.Add(this.checkBoxBill);
			this.Controls.Add(this.checkBoxCollectNo);
			this.Controls.Add(this.checkBoxCollectYes);
			this.Controls.Add(this.labelCollect);
			this.Controls.Add(this.checkBoxLastBillNo);
			this.Controls.Add(this.checkBoxLastBillYes);
			this.Controls.Add(this.labelLastBill);
			this.Controls.Add(this.checkBoxPaidNo);
			this.Controls.Add(this.checkBoxPaidYes);
			this.Controls.Add(this.labelPaid);
			this.Controls.Add(this.checkBoxBilledNo);
			this.Controls.Add(this.checkBoxBilledYes);
			this.Controls.Add(this.labelBilled);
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
			this.Controls.Add(this.textBoxCustomer);
			this.Controls.Add(this.labelCustomer);
			this.Controls.Add(this.checkBoxTerminatedNo);
			this.Controls.Add(this.checkBoxTerminatedYes);
			this.Controls.Add(this.labelTerminated);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(516, 476);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(516, 476);
			this.Name = "BillSearch";
			this.ShowIcon = false;
			this.Text = "Sök faktura";
			this.Activated += new System.EventHandler(this.BillSearch_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BillSearch_FormClosing);
			this.Load += new System.EventHandler(this.BillSearch_Load);
			this.SizeChanged += new System.EventHandler(this.BillSearch_SizeChanged);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
