using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Bill : Form
    {
        /// <summary>
        /// Builds the billing dialog; each section's checkbox sits outside its group box, wired to
        /// CheckedChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCreateBill = new System.Windows.Forms.Button();
            this.labelBillDate = new System.Windows.Forms.Label();
            this.dateTimePickerBillDate = new System.Windows.Forms.DateTimePicker();
            this.checkBoxBill = new System.Windows.Forms.CheckBox();
            this.groupBoxBill = new System.Windows.Forms.GroupBox();
            this.checkBoxIgnoreDaysBeforeBill = new System.Windows.Forms.CheckBox();
            this.checkBoxBillException = new System.Windows.Forms.CheckBox();
            this.checkBoxMonths = new System.Windows.Forms.CheckBox();
            this.buttonMonths = new System.Windows.Forms.Button();
            this.buttonBillException = new System.Windows.Forms.Button();
            this.checkBoxIgnoreBillMonths = new System.Windows.Forms.CheckBox();
            this.groupBoxBillDueDate = new System.Windows.Forms.GroupBox();
            this.dateTimePickerBillDueDate = new System.Windows.Forms.DateTimePicker();
            this.checkBoxBillDueDate = new System.Windows.Forms.CheckBox();
            this.checkBoxBillDueDays = new System.Windows.Forms.CheckBox();
            this.groupBoxBillSpecific = new System.Windows.Forms.GroupBox();
            this.buttonSearchCustomerBill = new System.Windows.Forms.Button();
            this.buttonClearBill = new System.Windows.Forms.Button();
            this.buttonRemoveBill = new System.Windows.Forms.Button();
            this.buttonAddBill = new System.Windows.Forms.Button();
            this.listViewBill = new System.Windows.Forms.ListView();
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.comboBoxCustomerBill = new System.Windows.Forms.ComboBox();
            this.groupBoxRemind = new System.Windows.Forms.GroupBox();
            this.dateTimePickerRemindDueDate = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerBillRemindDate = new System.Windows.Forms.DateTimePicker();
            this.labelBillRemindDate = new System.Windows.Forms.Label();
            this.labelRemindDueDate = new System.Windows.Forms.Label();
            this.checkBoxRemindFee = new System.Windows.Forms.CheckBox();
            this.comboBoxRemindDueDays = new System.Windows.Forms.ComboBox();
            this.labelRemindBillDate = new System.Windows.Forms.Label();
            this.dateTimePickerRemind = new System.Windows.Forms.DateTimePicker();
            this.labelRemindDueDays = new System.Windows.Forms.Label();
            this.checkBoxRemind = new System.Windows.Forms.CheckBox();
            this.groupBoxFee = new System.Windows.Forms.GroupBox();
            this.comboBoxFeeDueDays = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePickerFee = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxFee = new System.Windows.Forms.CheckBox();
            this.groupBoxBillFinal = new System.Windows.Forms.GroupBox();
            this.dateTimePickerCancelDateFinal = new System.Windows.Forms.DateTimePicker();
            this.groupBoxBillDueDateFinal = new System.Windows.Forms.GroupBox();
            this.dateTimePickerBillDueDateFinal = new System.Windows.Forms.DateTimePicker();
            this.checkBoxBillDueDateFinal = new System.Windows.Forms.CheckBox();
            this.checkBoxBillDueDaysFinal = new System.Windows.Forms.CheckBox();
            this.labelBillDateFinal = new System.Windows.Forms.Label();
            this.dateTimePickerBillDateFinal = new System.Windows.Forms.DateTimePicker();
            this.labelCancelDateFinal = new System.Windows.Forms.Label();
            this.checkBoxBillFinal = new System.Windows.Forms.CheckBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBoxBill.SuspendLayout();
            this.groupBoxBillDueDate.SuspendLayout();
            this.groupBoxBillSpecific.SuspendLayout();
            this.groupBoxRemind.SuspendLayout();
            this.groupBoxFee.SuspendLayout();
            this.groupBoxBillFinal.SuspendLayout();
            this.groupBoxBillDueDateFinal.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCreateBill
            // 
            this.buttonCreateBill.Location = new System.Drawing.Point(12, 625);
            this.buttonCreateBill.Name = "buttonCreateBill";
            this.buttonCreateBill.Size = new System.Drawing.Size(75, 23);
            this.buttonCreateBill.TabIndex = 9;
            this.buttonCreateBill.Text = "Utför";
            this.buttonCreateBill.UseVisualStyleBackColor = true;
            this.buttonCreateBill.Click += new System.EventHandler(this.buttonCreateBill_Click);
            // 
            // labelBillDate
            // 
            this.labelBillDate.AutoSize = true;
            this.labelBillDate.Location = new System.Drawing.Point(9, 26);
            this.labelBillDate.Name = "labelBillDate";
            this.labelBillDate.Size = new System.Drawing.Size(72, 13);
            this.labelBillDate.TabIndex = 3;
            this.labelBillDate.Text = "Fakturadatum";
            // 
            // dateTimePickerBillDate
            // 
            this.dateTimePickerBillDate.Location = new System.Drawing.Point(205, 20);
            this.dateTimePickerBillDate.Name = "dateTimePickerBillDate";
            this.dateTimePickerBillDate.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerBillDate.TabIndex = 1;
            this.dateTimePickerBillDate.ValueChanged += new System.EventHandler(this.dateTimePickerBillDate_ValueChanged);
            // 
            // checkBoxBill
            // 
            this.checkBoxBill.AutoSize = true;
            this.checkBoxBill.Location = new System.Drawing.Point(12, 12);
            this.checkBoxBill.Name = "checkBoxBill";
            this.checkBoxBill.Size = new System.Drawing.Size(15, 14);
            this.checkBoxBill.TabIndex = 0;
            this.checkBoxBill.UseVisualStyleBackColor = true;
            this.checkBoxBill.CheckedChanged += new System.EventHandler(this.checkBoxBill_CheckedChanged);
            // 
            // groupBoxBill
            // 
            this.groupBoxBill.Controls.Add(this.buttonMonths);
            this.groupBoxBill.Controls.Add(this.buttonBillException);
            this.groupBoxBill.Controls.Add(this.checkBoxIgnoreDaysBeforeBill);
            this.groupBoxBill.Controls.Add(this.checkBoxBillException);
            this.groupBoxBill.Controls.Add(this.checkBoxMonths);
            this.groupBoxBill.Controls.Add(this.checkBoxIgnoreBillMonths);
            this.groupBoxBill.Controls.Add(this.groupBoxBillDueDate);
            this.groupBoxBill.Controls.Add(this.labelBillDate);
            this.groupBoxBill.Controls.Add(this.dateTimePickerBillDate);
            this.groupBoxBill.Location = new System.Drawing.Point(33, 12);
            this.groupBoxBill.Name = "groupBoxBill";
            this.groupBoxBill.Size = new System.Drawing.Size(371, 258);
            this.groupBoxBill.TabIndex = 4;
            this.groupBoxBill.TabStop = false;
            this.groupBoxBill.Text = "Faktura";
            // 
            // checkBoxIgnoreDaysBeforeBill
            // 
            this.checkBoxIgnoreDaysBeforeBill.AutoSize = true;
            this.checkBoxIgnoreDaysBeforeBill.Location = new System.Drawing.Point(12, 85);
            this.checkBoxIgnoreDaysBeforeBill.Name = "checkBoxIgnoreDaysBeforeBill";
            this.checkBoxIgnoreDaysBeforeBill.Size = new System.Drawing.Size(216, 17);
            this.checkBoxIgnoreDaysBeforeBill.TabIndex = 8;
            this.checkBoxIgnoreDaysBeforeBill.Text = "Ignorera minst dagar innan fakturaperiod";
            this.checkBoxIgnoreDaysBeforeBill.UseVisualStyleBackColor = true;
            // 
            // checkBoxBillException
            // 
            this.checkBoxBillException.AutoSize = true;
            this.checkBoxBillException.Location = new System.Drawing.Point(12, 134);
            this.checkBoxBillException.Name = "checkBoxBillException";
            this.checkBoxBillException.Size = new System.Drawing.Size(141, 17);
            this.checkBoxBillException.TabIndex = 5;
            this.checkBoxBillException.Text = "Använd andra undantag";
            this.checkBoxBillException.UseVisualStyleBackColor = true;
            // 
            // checkBoxMonths
            // 
            this.checkBoxMonths.AutoSize = true;
            this.checkBoxMonths.Location = new System.Drawing.Point(12, 109);
            this.checkBoxMonths.Name = "checkBoxMonths";
            this.checkBoxMonths.Size = new System.Drawing.Size(166, 17);
            this.checkBoxMonths.TabIndex = 3;
            this.checkBoxMonths.Text = "Ange andra månader för avtal";
            this.checkBoxMonths.UseVisualStyleBackColor = true;
            this.checkBoxMonths.CheckedChanged += new System.EventHandler(this.checkBoxMonths_CheckedChanged);
            // 
            // buttonMonths
            // 
            this.buttonMonths.Location = new System.Drawing.Point(277, 105);
            this.buttonMonths.Name = "buttonMonths";
            this.buttonMonths.Size = new System.Drawing.Size(68, 23);
            this.buttonMonths.TabIndex = 4;
            this.buttonMonths.Text = "Månader";
            this.buttonMonths.UseVisualStyleBackColor = true;
            this.buttonMonths.Click += new System.EventHandler(this.buttonMonths_Click);
            // 
            // buttonBillException
            // 
            this.buttonBillException.Location = new System.Drawing.Point(277, 130);
            this.buttonBillException.Name = "buttonBillException";
            this.buttonBillException.Size = new System.Drawing.Size(68, 23);
            this.buttonBillException.TabIndex = 6;
            this.buttonBillException.Text = "Undantag";
            this.buttonBillException.UseVisualStyleBackColor = true;
            this.buttonBillException.Click += new System.EventHandler(this.buttonBillException_Click);
            // 
            // checkBoxIgnoreBillMonths
            // 
            this.checkBoxIgnoreBillMonths.AutoSize = true;
            this.checkBoxIgnoreBillMonths.Location = new System.Drawing.Point(12, 62);
            this.checkBoxIgnoreBillMonths.Name = "checkBoxIgnoreBillMonths";
            this.checkBoxIgnoreBillMonths.Size = new System.Drawing.Size(174, 17);
            this.checkBoxIgnoreBillMonths.TabIndex = 2;
            this.checkBoxIgnoreBillMonths.Text = "Ignorera specifiserade månader";
            this.checkBoxIgnoreBillMonths.UseVisualStyleBackColor = true;
            this.checkBoxIgnoreBillMonths.CheckedChanged += new System.EventHandler(this.checkBoxIgnoreBillMonths_CheckedChanged);
            // 
            // groupBoxBillDueDate
            // 
            this.groupBoxBillDueDate.Controls.Add(this.dateTimePickerBillDueDate);
            this.groupBoxBillDueDate.Controls.Add(this.checkBoxBillDueDate);
            this.groupBoxBillDueDate.Controls.Add(this.checkBoxBillDueDays);
            this.groupBoxBillDueDate.Location = new System.Drawing.Point(6, 177);
            this.groupBoxBillDueDate.Name = "groupBoxBillDueDate";
            this.groupBoxBillDueDate.Size = new System.Drawing.Size(359, 70);
            this.groupBoxBillDueDate.TabIndex = 7;
            this.groupBoxBillDueDate.TabStop = false;
            this.groupBoxBillDueDate.Text = "Förfallodatum";
            // 
            // dateTimePickerBillDueDate
            // 
            this.dateTimePickerBillDueDate.Location = new System.Drawing.Point(193, 37);
            this.dateTimePickerBillDueDate.Name = "dateTimePickerBillDueDate";
            this.dateTimePickerBillDueDate.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerBillDueDate.TabIndex = 2;
            // 
            // checkBoxBillDueDate
            // 
            this.checkBoxBillDueDate.AutoSize = true;
            this.checkBoxBillDueDate.Location = new System.Drawing.Point(6, 42);
            this.checkBoxBillDueDate.Name = "checkBoxBillDueDate";
            this.checkBoxBillDueDate.Size = new System.Drawing.Size(57, 17);
            this.checkBoxBillDueDate.TabIndex = 1;
            this.checkBoxBillDueDate.Text = "Datum";
            this.checkBoxBillDueDate.UseVisualStyleBackColor = true;
            this.checkBoxBillDueDate.CheckedChanged += new System.EventHandler(this.checkBoxBillDueDate_CheckedChanged);
            // 
            // checkBoxBillDueDays
            // 
            this.checkBoxBillDueDays.AutoSize = true;
            this.checkBoxBillDueDays.Location = new System.Drawing.Point(6, 19);
            this.checkBoxBillDueDays.Name = "checkBoxBillDueDays";
            this.checkBoxBillDueDays.Size = new System.Drawing.Size(185, 17);
            this.checkBoxBillDueDays.TabIndex = 0;
            this.checkBoxBillDueDays.Text = "Använd kundens betalningsvillkor";
            this.checkBoxBillDueDays.UseVisualStyleBackColor = true;
            this.checkBoxBillDueDays.CheckedChanged += new System.EventHandler(this.checkBoxBillDueDays_CheckedChanged);
            // 
            // groupBoxBillSpecific
            // 
            this.groupBoxBillSpecific.Controls.Add(this.buttonSearchCustomerBill);
            this.groupBoxBillSpecific.Controls.Add(this.buttonClearBill);
            this.groupBoxBillSpecific.Controls.Add(this.buttonRemoveBill);
            this.groupBoxBillSpecific.Controls.Add(this.buttonAddBill);
            this.groupBoxBillSpecific.Controls.Add(this.listViewBill);
            this.groupBoxBillSpecific.Controls.Add(this.comboBoxCustomerBill);
            this.groupBoxBillSpecific.Location = new System.Drawing.Point(410, 12);
            this.groupBoxBillSpecific.Name = "groupBoxBillSpecific";
            this.groupBoxBillSpecific.Size = new System.Drawing.Size(359, 165);
            this.groupBoxBillSpecific.TabIndex = 8;
            this.groupBoxBillSpecific.TabStop = false;
            this.groupBoxBillSpecific.Text = "Kunder";
            // 
            // buttonSearchCustomerBill
            // 
            this.buttonSearchCustomerBill.Location = new System.Drawing.Point(34, 75);
            this.buttonSearchCustomerBill.Name = "buttonSearchCustomerBill";
            this.buttonSearchCustomerBill.Size = new System.Drawing.Size(99, 23);
            this.buttonSearchCustomerBill.TabIndex = 2;
            this.buttonSearchCustomerBill.Text = "Sök";
            this.buttonSearchCustomerBill.UseVisualStyleBackColor = true;
            this.buttonSearchCustomerBill.Click += new System.EventHandler(this.buttonSearchCustomerBill_Click);
            // 
            // buttonClearBill
            // 
            this.buttonClearBill.Location = new System.Drawing.Point(34, 104);
            this.buttonClearBill.Name = "buttonClearBill";
            this.buttonClearBill.Size = new System.Drawing.Size(99, 23);
            this.buttonClearBill.TabIndex = 3;
            this.buttonClearBill.Text = "Rensa Lista";
            this.buttonClearBill.UseVisualStyleBackColor = true;
            this.buttonClearBill.Click += new System.EventHandler(this.buttonClearBill_Click);
            // 
            // buttonRemoveBill
            // 
            this.buttonRemoveBill.Location = new System.Drawing.Point(34, 133);
            this.buttonRemoveBill.Name = "buttonRemoveBill";
            this.buttonRemoveBill.Size = new System.Drawing.Size(99, 23);
            this.buttonRemoveBill.TabIndex = 4;
            this.buttonRemoveBill.Text = "Ta Bort Markerad";
            this.buttonRemoveBill.UseVisualStyleBackColor = true;
            this.buttonRemoveBill.Click += new System.EventHandler(this.buttonRemoveBill_Click);
            // 
            // buttonAddBill
            // 
            this.buttonAddBill.Location = new System.Drawing.Point(34, 46);
            this.buttonAddBill.Name = "buttonAddBill";
            this.buttonAddBill.Size = new System.Drawing.Size(99, 23);
            this.buttonAddBill.TabIndex = 1;
            this.buttonAddBill.Text = "Lägg Till";
            this.buttonAddBill.UseVisualStyleBackColor = true;
            this.buttonAddBill.Click += new System.EventHandler(this.buttonAddBill_Click);
            // 
            // listViewBill
            // 
            this.listViewBill.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4});
            this.listViewBill.FullRowSelect = true;
            this.listViewBill.Location = new System.Drawing.Point(139, 19);
            this.listViewBill.Name = "listViewBill";
            this.listViewBill.Size = new System.Drawing.Size(214, 137);
            this.listViewBill.TabIndex = 5;
            this.listViewBill.UseCompatibleStateImageBehavior = false;
            this.listViewBill.View = System.Windows.Forms.View.Details;
            this.listViewBill.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewBill_KeyDown);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Kundnummer";
            this.columnHeader3.Width = 83;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Kundnamn";
            this.columnHeader4.Width = 118;
            // 
            // comboBoxCustomerBill
            // 
            this.comboBoxCustomerBill.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.comboBoxCustomerBill.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.comboBoxCustomerBill.FormattingEnabled = true;
            this.comboBoxCustomerBill.Location = new System.Drawing.Point(6, 19);
            this.comboBoxCustomerBill.Name = "comboBoxCustomerBill";
            this.comboBoxCustomerBill.Size = new System.Drawing.Size(127, 21);
            this.comboBoxCustomerBill.TabIndex = 0;
            this.comboBoxCustomerBill.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxCustomerBill_KeyDown);
            // 
            // groupBoxRemind
            // 
            this.groupBoxRemind.Controls.Add(this.dateTimePickerRemindDueDate);
            this.groupBoxRemind.Controls.Add(this.dateTimePickerBillRemindDate);
            this.groupBoxRemind.Controls.Add(this.labelBillRemindDate);
            this.groupBoxRemind.Controls.Add(this.labelRemindDueDate);
            this.groupBoxRemind.Controls.Add(this.checkBoxRemindFee);
            this.groupBoxRemind.Controls.Add(this.comboBoxRemindDueDays);
            this.groupBoxRemind.Controls.Add(this.labelRemindBillDate);
            this.groupBoxRemind.Controls.Add(this.dateTimePickerRemind);
            this.groupBoxRemind.Controls.Add(this.labelRemindDueDays);
            this.groupBoxRemind.Location = new System.Drawing.Point(39, 310);
            this.groupBoxRemind.Name = "groupBoxRemind";
            this.groupBoxRemind.Size = new System.Drawing.Size(371, 149);
            this.groupBoxRemind.TabIndex = 5;
            this.groupBoxRemind.TabStop = false;
            this.groupBoxRemind.Text = "Påminnelse";
            // 
            // dateTimePickerRemindDueDate
            // 
            this.dateTimePickerRemindDueDate.Location = new System.Drawing.Point(205, 103);
            this.dateTimePickerRemindDueDate.Name = "dateTimePickerRemindDueDate";
            this.dateTimePickerRemindDueDate.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerRemindDueDate.TabIndex = 7;
            // 
            // dateTimePickerBillRemindDate
            // 
            this.dateTimePickerBillRemindDate.Location = new System.Drawing.Point(205, 77);
            this.dateTimePickerBillRemindDate.Name = "dateTimePickerBillRemindDate";
            this.dateTimePickerBillRemindDate.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerBillRemindDate.TabIndex = 5;
            this.dateTimePickerBillRemindDate.ValueChanged += new System.EventHandler(this.dateTimePickerBillRemindDate_ValueChanged);
            // 
            // labelBillRemindDate
            // 
            this.labelBillRemindDate.AutoSize = true;
            this.labelBillRemindDate.Location = new System.Drawing.Point(9, 83);
            this.labelBillRemindDate.Name = "labelBillRemindDate";
            this.labelBillRemindDate.Size = new System.Drawing.Size(90, 13);
            this.labelBillRemindDate.TabIndex = 4;
            this.labelBillRemindDate.Text = "Påminnelsedatum";
            // 
            // labelRemindDueDate
            // 
            this.labelRemindDueDate.AutoSize = true;
            this.labelRemindDueDate.Location = new System.Drawing.Point(9, 106);
            this.labelRemindDueDate.Name = "labelRemindDueDate";
            this.labelRemindDueDate.Size = new System.Drawing.Size(70, 13);
            this.labelRemindDueDate.TabIndex = 6;
            this.labelRemindDueDate.Text = "Förfallodatum";
            // 
            // checkBoxRemindFee
            // 
            this.checkBoxRemindFee.AutoSize = true;
            this.checkBoxRemindFee.Location = new System.Drawing.Point(12, 127);
            this.checkBoxRemindFee.Name = "checkBoxRemindFee";
            this.checkBoxRemindFee.Size = new System.Drawing.Size(80, 17);
            this.checkBoxRemindFee.TabIndex = 8;
            this.checkBoxRemindFee.Text = "Påför avgift";
            this.checkBoxRemindFee.UseVisualStyleBackColor = true;
            // 
            // comboBoxRemindDueDays
            // 
            this.comboBoxRemindDueDays.FormattingEnabled = true;
            this.comboBoxRemindDueDays.Location = new System.Drawing.Point(205, 50);
            this.comboBoxRemindDueDays.Name = "comboBoxRemindDueDays";
            this.comboBoxRemindDueDays.Size = new System.Drawing.Size(58, 21);
            this.comboBoxRemindDueDays.TabIndex = 3;
            this.comboBoxRemindDueDays.Leave += new System.EventHandler(this.comboBoxRemindDueDays_Leave);
            // 
            // labelRemindBillDate
            // 
            this.labelRemindBillDate.AutoSize = true;
            this.labelRemindBillDate.Location = new System.Drawing.Point(9, 30);
            this.labelRemindBillDate.Name = "labelRemindBillDate";
            this.labelRemindBillDate.Size = new System.Drawing.Size(93, 13);
            this.labelRemindBillDate.TabIndex = 0;
            this.labelRemindBillDate.Text = "Fakturadatum från";
            // 
            // dateTimePickerRemind
            // 
            this.dateTimePickerRemind.Location = new System.Drawing.Point(205, 24);
            this.dateTimePickerRemind.Name = "dateTimePickerRemind";
            this.dateTimePickerRemind.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerRemind.TabIndex = 1;
            // 
            // labelRemindDueDays
            // 
            this.labelRemindDueDays.AutoSize = true;
            this.labelRemindDueDays.Location = new System.Drawing.Point(9, 53);
            this.labelRemindDueDays.Name = "labelRemindDueDays";
            this.labelRemindDueDays.Size = new System.Drawing.Size(109, 13);
            this.labelRemindDueDays.TabIndex = 2;
            this.labelRemindDueDays.Text = "Dagar förfallen (minst)";
            // 
            // checkBoxRemind
            // 
            this.checkBoxRemind.AutoSize = true;
            this.checkBoxRemind.Location = new System.Drawing.Point(12, 310);
            this.checkBoxRemind.Name = "checkBoxRemind";
            this.checkBoxRemind.Size = new System.Drawing.Size(15, 14);
            this.checkBoxRemind.TabIndex = 1;
            this.checkBoxRemind.UseVisualStyleBackColor = true;
            this.checkBoxRemind.CheckedChanged += new System.EventHandler(this.checkBoxRemind_CheckedChanged);
            // 
            // groupBoxFee
            // 
            this.groupBoxFee.Controls.Add(this.comboBoxFeeDueDays);
            this.groupBoxFee.Controls.Add(this.label1);
            this.groupBoxFee.Controls.Add(this.dateTimePickerFee);
            this.groupBoxFee.Controls.Add(this.label2);
            this.groupBoxFee.Location = new System.Drawing.Point(39, 493);
            this.groupBoxFee.Name = "groupBoxFee";
            this.groupBoxFee.Size = new System.Drawing.Size(371, 80);
            this.groupBoxFee.TabIndex = 7;
            this.groupBoxFee.TabStop = false;
            this.groupBoxFee.Text = "Förseningsavgift";
            // 
            // comboBoxFeeDueDays
            // 
            this.comboBoxFeeDueDays.FormattingEnabled = true;
            this.comboBoxFeeDueDays.Location = new System.Drawing.Point(185, 49);
            this.comboBoxFeeDueDays.Name = "comboBoxFeeDueDays";
            this.comboBoxFeeDueDays.Size = new System.Drawing.Size(58, 21);
            this.comboBoxFeeDueDays.TabIndex = 3;
            this.comboBoxFeeDueDays.Leave += new System.EventHandler(this.comboBoxFeeDueDays_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Fakturadatum från";
            // 
            // dateTimePickerFee
            // 
            this.dateTimePickerFee.Location = new System.Drawing.Point(185, 23);
            this.dateTimePickerFee.Name = "dateTimePickerFee";
            this.dateTimePickerFee.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerFee.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Dagar förfallen";
            // 
            // checkBoxFee
            // 
            this.checkBoxFee.AutoSize = true;
            this.checkBoxFee.Location = new System.Drawing.Point(18, 493);
            this.checkBoxFee.Name = "checkBoxFee";
            this.checkBoxFee.Size = new System.Drawing.Size(15, 14);
            this.checkBoxFee.TabIndex = 3;
            this.checkBoxFee.UseVisualStyleBackColor = true;
            this.checkBoxFee.CheckedChanged += new System.EventHandler(this.checkBoxFee_CheckedChanged);
            // 
            // groupBoxBillFinal
            // 
            this.groupBoxBillFinal.Controls.Add(this.dateTimePickerCancelDateFinal);
            this.groupBoxBillFinal.Controls.Add(this.groupBoxBillDueDateFinal);
            this.groupBoxBillFinal.Controls.Add(this.labelBillDateFinal);
            this.groupBoxBillFinal.Controls.Add(this.dateTimePickerBillDateFinal);
            this.groupBoxBillFinal.Controls.Add(this.labelCancelDateFinal);
            this.groupBoxBillFinal.Location = new System.Drawing.Point(416, 246);
            this.groupBoxBillFinal.Name = "groupBoxBillFinal";
            this.groupBoxBillFinal.Size = new System.Drawing.Size(371, 177);
            this.groupBoxBillFinal.TabIndex = 6;
            this.groupBoxBillFinal.TabStop = false;
            this.groupBoxBillFinal.Text = "Slutfaktura";
            // 
            // dateTimePickerCancelDateFinal
            // 
            this.dateTimePickerCancelDateFinal.Location = new System.Drawing.Point(205, 23);
            this.dateTimePickerCancelDateFinal.Name = "dateTimePickerCancelDateFinal";
            this.dateTimePickerCancelDateFinal.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerCancelDateFinal.TabIndex = 1;
            this.dateTimePickerCancelDateFinal.ValueChanged += new System.EventHandler(this.dateTimePickerCancelDateFinal_ValueChanged);
            // 
            // groupBoxBillDueDateFinal
            // 
            this.groupBoxBillDueDateFinal.Controls.Add(this.dateTimePickerBillDueDateFinal);
            this.groupBoxBillDueDateFinal.Controls.Add(this.checkBoxBillDueDateFinal);
            this.groupBoxBillDueDateFinal.Controls.Add(this.checkBoxBillDueDaysFinal);
            this.groupBoxBillDueDateFinal.Location = new System.Drawing.Point(6, 101);
            this.groupBoxBillDueDateFinal.Name = "groupBoxBillDueDateFinal";
            this.groupBoxBillDueDateFinal.Size = new System.Drawing.Size(359, 70);
            this.groupBoxBillDueDateFinal.TabIndex = 4;
            this.groupBoxBillDueDateFinal.TabStop = false;
            this.groupBoxBillDueDateFinal.Text = "Förfallodatum";
            // 
            // dateTimePickerBillDueDateFinal
            // 
            this.dateTimePickerBillDueDateFinal.Location = new System.Drawing.Point(193, 37);
            this.dateTimePickerBillDueDateFinal.Name = "dateTimePickerBillDueDateFinal";
            this.dateTimePickerBillDueDateFinal.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerBillDueDateFinal.TabIndex = 2;
            // 
            // checkBoxBillDueDateFinal
            // 
            this.checkBoxBillDueDateFinal.AutoSize = true;
            this.checkBoxBillDueDateFinal.Location = new System.Drawing.Point(6, 42);
            this.checkBoxBillDueDateFinal.Name = "checkBoxBillDueDateFinal";
            this.checkBoxBillDueDateFinal.Size = new System.Drawing.Size(85, 17);
            this.checkBoxBillDueDateFinal.TabIndex = 1;
            this.checkBoxBillDueDateFinal.Text = "Exakt datum";
            this.checkBoxBillDueDateFinal.UseVisualStyleBackColor = true;
            this.checkBoxBillDueDateFinal.CheckedChanged += new System.EventHandler(this.checkBoxBillDueDateFinal_CheckedChanged);
            // 
            // checkBoxBillDueDaysFinal
            // 
            this.checkBoxBillDueDaysFinal.AutoSize = true;
            this.checkBoxBillDueDaysFinal.Location = new System.Drawing.Point(6, 19);
            this.checkBoxBillDueDaysFinal.Name = "checkBoxBillDueDaysFinal";
            this.checkBoxBillDueDaysFinal.Size = new System.Drawing.Size(185, 17);
            this.checkBoxBillDueDaysFinal.TabIndex = 0;
            this.checkBoxBillDueDaysFinal.Text = "Använd kundens betalningsvillkor";
            this.checkBoxBillDueDaysFinal.UseVisualStyleBackColor = true;
            this.checkBoxBillDueDaysFinal.CheckedChanged += new System.EventHandler(this.checkBoxBillDueDaysFinal_CheckedChanged);
            // 
            // labelBillDateFinal
            // 
            this.labelBillDateFinal.AutoSize = true;
            this.labelBillDateFinal.Location = new System.Drawing.Point(9, 55);
            this.labelBillDateFinal.Name = "labelBillDateFinal";
            this.labelBillDateFinal.Size = new System.Drawing.Size(72, 13);
            this.labelBillDateFinal.TabIndex = 2;
            this.labelBillDateFinal.Text = "Fakturadatum";
            // 
            // dateTimePickerBillDateFinal
            // 
            this.dateTimePickerBillDateFinal.Location = new System.Drawing.Point(205, 49);
            this.dateTimePickerBillDateFinal.Name = "dateTimePickerBillDateFinal";
            this.dateTimePickerBillDateFinal.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerBillDateFinal.TabIndex = 3;
            this.dateTimePickerBillDateFinal.ValueChanged += new System.EventHandler(this.dateTimePickerBillDateFinal_ValueChanged);
            // 
            // labelCancelDateFinal
            // 
            this.labelCancelDateFinal.AutoSize = true;
            this.labelCancelDateFinal.Location = new System.Drawing.Point(9, 29);
            this.labelCancelDateFinal.Name = "labelCancelDateFinal";
            this.labelCancelDateFinal.Size = new System.Drawing.Size(174, 13);
            this.labelCancelDateFinal.TabIndex = 0;
            this.labelCancelDateFinal.Text = "Uppsägningsdatum för ej uppsagda";
            // 
            // checkBoxBillFinal
            // 
            this.checkBoxBillFinal.AutoSize = true;
            this.checkBoxBillFinal.Location = new System.Drawing.Point(422, 226);
            this.checkBoxBillFinal.Name = "checkBoxBillFinal";
            this.checkBoxBillFinal.Size = new System.Drawing.Size(15, 14);
            this.checkBoxBillFinal.TabIndex = 2;
            this.checkBoxBillFinal.UseVisualStyleBackColor = true;
            this.checkBoxBillFinal.CheckedChanged += new System.EventHandler(this.checkBoxBillFinal_CheckedChanged);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(736, 655);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 10;
            this.buttonClose.Text = "Stäng";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // Bill
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(823, 690);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.groupBoxBillFinal);
            this.Controls.Add(this.checkBoxBillFinal);
            this.Controls.Add(this.groupBoxFee);
            this.Controls.Add(this.groupBoxBillSpecific);
            this.Controls.Add(this.checkBoxFee);
            this.Controls.Add(this.groupBoxRemind);
            this.Controls.Add(this.checkBoxRemind);
            this.Controls.Add(this.groupBoxBill);
            this.Controls.Add(this.checkBoxBill);
            this.Controls.Add(this.buttonCreateBill);
            this.MinimizeBox = false;
            this.Name = "Bill";
            this.ShowIcon = false;
            this.Text = "Fakturering";
            this.Activated += new System.EventHandler(this.Bill_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Bill_FormClosing);
            this.Load += new System.EventHandler(this.Bill_Load);
            this.Resize += new System.EventHandler(this.Bill_Resize);
            this.groupBoxBill.ResumeLayout(false);
            this.groupBoxBill.PerformLayout();
            this.groupBoxBillDueDate.ResumeLayout(false);
            this.groupBoxBillDueDate.PerformLayout();
            this.groupBoxBillSpecific.ResumeLayout(false);
            this.groupBoxRemind.ResumeLayout(false);
            this.groupBoxRemind.PerformLayout();
            this.groupBoxFee.ResumeLayout(false);
            this.groupBoxFee.PerformLayout();
            this.groupBoxBillFinal.ResumeLayout(false);
            this.groupBoxBillFinal.PerformLayout();
            this.groupBoxBillDueDateFinal.ResumeLayout(false);
            this.groupBoxBillDueDateFinal.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
