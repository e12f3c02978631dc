using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Compression;
using System.Windows.Forms;

namespace Ekonomi {
	public partial class StatisticsData : Form {    
    /// <summary>
    /// Designer layout; event handlers wired here, such as DateChanged and Leave, must exist in the
    /// form.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.monthCalendarFrom = new System.Windows.Forms.MonthCalendar();
      this.groupBoxPeriod = new System.Windows.Forms.GroupBox();
      this.checkBoxStrictPeriod = new System.Windows.Forms.CheckBox();
      this.comboBoxPeriod = new System.Windows.Forms.ComboBox();
      this.numericUpDownPeriod = new System.Windows.Forms.NumericUpDown();
      this.labelPeriod = new System.Windows.Forms.Label();
      this.monthCalendarTo = new System.Windows.Forms.MonthCalendar();
      this.labelFrom = new System.Windows.Forms.Label();
      this.buttonCollectData = new System.Windows.Forms.Button();
      this.groupBoxCriteria1 = new System.Windows.Forms.GroupBox();
      this.labelChart = new System.Windows.Forms.Label();
      this.comboBoxChart = new System.Windows.Forms.ComboBox();
      this.textBoxNumber = new System.Windows.Forms.TextBox();
      this.labelNumber = new System.Windows.Forms.Label();
      this.textBoxText = new System.Windows.Forms.TextBox();
      this.labelText = new System.Windows.Forms.Label();
      this.labelData = new System.Windows.Forms.Label();
      this.comboBoxData = new System.Windows.Forms.ComboBox();
      this.labelCurrency = new System.Windows.Forms.Label();
      this.comboBoxCurrency = new System.Windows.Forms.ComboBox();
      this.labelType = new System.Windows.Forms.Label();
      this.comboBoxType = new System.Windows.Forms.ComboBox();
      this.checkBoxAccountedNo = new System.Windows.Forms.CheckBox();
      this.checkBoxAccountedYes = new System.Windows.Forms.CheckBox();
      this.labelAccounted = new System.Windows.Forms.Label();
      this.checkBoxCollectNo = new System.Windows.Forms.CheckBox();
      this.checkBoxCollectYes = new System.Windows.Forms.CheckBox();
      this.labelCollect = new System.Windows.Forms.Label();
      this.checkBoxLastBillNo = new System.Windows.Forms.CheckBox();
      this.checkBoxLastBillYes = new System.Windows.Forms.CheckBox();
      this.labelLastBill = new System.Windows.Forms.Label();
      this.checkBoxPaidNo = new System.Windows.Forms.CheckBox();
      this.checkBoxPaidYes = new System.Windows.Forms.CheckBox();
      this.labelPaid = new System.Windows.Forms.Label();
      this.checkBoxBilledNo = new System.Windows.Forms.CheckBox();
      this.checkBoxBilledYes = new System.Windows.Forms.CheckBox();
      this.labelBilled = new System.Windows.Forms.Label();
      this.checkBoxTerminatedNo = new System.Windows.Forms.CheckBox();
      this.checkBoxTerminatedYes = new System.Windows.Forms.CheckBox();
      this.labelTerminated = new System.Windows.Forms.Label();
      this.checkBoxBillReferenceNo = new System.Windows.Forms.CheckBox();
      this.checkBoxBillReferenceYes = new System.Windows.Forms.CheckBox();
      this.labelBillReference = new System.Windows.Forms.Label();
      this.checkBoxVerifiedNo = new System.Windows.Forms.CheckBox();
      this.checkBoxVerifiedYes = new System.Windows.Forms.CheckBox();
      this.labelVerified = new System.Windows.Forms.Label();
      this.groupBoxCollection = new System.Windows.Forms.GroupBox();
      this.buttonCollectionDelete = new System.Windows.Forms.Button();
      this.buttonCollectionNew = new System.Windows.Forms.Button();
      this.groupBoxCriteria2 = new System.Windows.Forms.GroupBox();
      this.listViewCollection = new System.Windows.Forms.ListView();
      this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.columnHeader14 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.columnHeader13 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.columnHeader5 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.columnHeader6 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.columnHeader7 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.columnHeader8 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.columnHeader9 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.columnHeader10 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.columnHeader11 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.columnHeader12 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.button1 = new System.Windows.Forms.Button();
      this.buttonAdd = new System.Windows.Forms.Button();
      this.groupBoxProfile = new System.Windows.Forms.GroupBox();
      this.textBoxTitle = new System.Windows.Forms.TextBox();
      this.labelTitle = new System.Windows.Forms.Label();
      this.buttonProfileDelete = new System.Windows.Forms.Button();
      this.buttonProfileNew = new System.Windows.Forms.Button();
      this.textBoxProfileName = new System.Windows.Forms.TextBox();
      this.labelProfileName = new System.Windows.Forms.Label();
      this.listViewProfile = new System.Windows.Forms.ListView();
      this.columnHeader15 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.buttonClose = new System.Windows.Forms.Button();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.groupBoxPeriod.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPeriod)).BeginInit();
      this.groupBoxCriteria1.SuspendLayout();
      this.groupBoxCollection.SuspendLayout();
      this.groupBoxCriteria2.SuspendLayout();
      this.groupBoxProfile.SuspendLayout();
      this.SuspendLayout();
      // 
      // monthCalendarFrom
      // 
      this.monthCalendarFrom.Location = new System.Drawing.Point(12, 25);
      this.monthCalendarFrom.MaxSelectionCount = 1;
      this.monthCalendarFrom.Name = "monthCalendarFrom";
      this.monthCalendarFrom.ShowToday = false;
      this.monthCalendarFrom.ShowWeekNumbers = true;
      this.monthCalendarFrom.TabIndex = 0;
      this.monthCalendarFrom.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendarFrom_DateChanged);
      // 
      // groupBoxPeriod
      // 
      this.groupBoxPeriod.Controls.Add(this.checkBoxStrictPeriod);
      this.groupBoxPeriod.Controls.Add(this.comboBoxPeriod);
      this.groupBoxPeriod.Controls.Add(this.numericUpDownPeriod);
      this.groupBoxPeriod.Controls.Add(this.labelPeriod);
      this.groupBoxPeriod.Controls.Add(this.monthCalendarTo);
      this.groupBoxPeriod.Controls.Add(this.monthCalendarFrom);
      this.groupBoxPeriod.Controls.Add(this.labelFrom);
      this.groupBoxPeriod.Location = new System.Drawing.Point(12, 169);
      this.groupBoxPeriod.Name = "groupBoxPeriod";
      this.groupBoxPeriod.Size = new System.Drawing.Size(437, 268);
      this.groupBoxPeriod.TabIndex = 1;
      this.groupBoxPeriod.TabStop = false;
      this.groupBoxPeriod.Text = "Period";
      // 
      // checkBoxStrictPeriod
      // 
      this.checkBoxStrictPeriod.AutoSize = true;
      this.checkBoxStrictPeriod.Location = new System.Drawing.Point(12, 228);
      this.checkBoxStrictPeriod.Name = "checkBoxStrictPeriod";
      this.checkBoxStrictPeriod.Size = new System.Drawing.Size(221, 17);
      this.checkBoxStrictPeriod.TabIndex = 6;
      this.checkBoxStrictPeriod.Text = "Inkludera inte flera månader/år per period";
      this.checkBoxStrictPeriod.UseVisualStyleBackColor = true;
      // 
      // comboBoxPeriod
      // 
      this.comboBoxPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxPeriod.FormattingEnabled = true;
      this.comboBoxPeriod.Location = new System.Drawing.Point(144, 203);
      this.comboBoxPeriod.Name = "comboBoxPeriod";
      this.comboBoxPeriod.Size = new System.Drawing.Size(96, 21);
      this.comboBoxPeriod.TabIndex = 5;
      this.comboBoxPeriod.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPeriod_SelectionChangeCommitted);
      // 
      // numericUpDownPeriod
      // 
      this.numericUpDownPeriod.Location = new System.Drawing.Point(91, 204);
      this.numericUpDownPeriod.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
      this.numericUpDownPeriod.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.numericUpDownPeriod.Name = "numericUpDownPeriod";
      this.numericUpDownPeriod.Size = new System.Drawing.Size(47, 20);
      this.numericUpDownPeriod.TabIndex = 4;
      this.numericUpDownPeriod.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      // 
      // labelPeriod
      // 
      this.labelPeriod.AutoSize = true;
      this.labelPeriod.Location = new System.Drawing.Point(9, 206);
      this.labelPeriod.Name = "labelPeriod";
      this.labelPeriod.Size = new System.Drawing.Size(52, 13);
      this.labelPeriod.TabIndex = 3;
      this.labelPeriod.Text = "Delperiod";
      // 
      // monthCalendarTo
      // 
      this.monthCalendarTo.Location = new System.Drawing.Point(232, 25);
      this.monthCalendarTo.MaxSelectionCount = 1;
      this.monthCalendarTo.Name = "monthCalendarTo";
      this.monthCalendarTo.ShowToday = false;
      this.monthCalendarTo.ShowWeekNumbers = true;
      this.monthCalendarTo.TabIndex = 1;
      this.monthCalendarTo.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendarTo_DateChanged);
      // 
      // labelFrom
      // 
      this.labelFrom.AutoSize = true;
      this.labelFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelFrom.Location = new System.Drawing.Point(202, 89);
      this.labelFrom.Name = "labelFrom";
      this.labelFrom.Size = new System.Drawing.Size(34, 25);
      this.labelFrom.TabIndex = 2;
      this.labelFrom.Text = "→";
      // 
      // buttonCollectData
      // 
      this.buttonCollectData.Location = new System.Drawing.Point(316, 77);
      this.buttonCollectData.Name = "buttonCollectData";
      this.buttonCollectData.Size = new System.Drawing.Size(75, 23);
      this.buttonCollectData.TabIndex = 5;
      this.buttonCollectData.Text = "Diagram";
      this.buttonCollectData.UseVisualStyleBackColor = true;
      this.buttonCollectData.Click += new System.EventHandler(this.buttonCollectData_Click);
      // 
      // groupBoxCriteria1
      // 
      this.groupBoxCriteria1.Controls.Add(this.labelChart);
      this.groupBoxCriteria1.Controls.Add(this.comboBoxChart);
      this.groupBoxCriteria1.Controls.Add(this.textBoxNumber);
      this.groupBoxCriteria1.Controls.Add(this.labelNumber);
      this.groupBoxCriteria1.Controls.Add(this.textBoxText);
      this.groupBoxCriteria1.Controls.Add(this.labelText);
      this.groupBoxCriteria1.Controls.Add(this.labelData);
      this.groupBoxCriteria1.Controls.Add(this.comboBoxData);
      this.groupBoxCriteria1.Controls.Add(this.labelCurrency);
      this.groupBoxCriteria1.Controls.Add(this.comboBoxCurrency);
      this.groupBoxCriteria1.Controls.Add(this.labelType);
      this.groupBoxCriteria1.Controls.Add(this.comboBoxType);
      this.groupBoxCriteria1.Location = new System.Drawing.Point(6, 183);
      this.groupBoxCriteria1.Name = "groupBoxCriteria1";
      this.groupBoxCriteria1.Size = new System.Drawing.Size(185, 236);
      this.groupBoxCriteria1.TabIndex = 1;
      this.groupBoxCriteria1.TabStop = false;
      // 
      // labelChart
      // 
      this.labelChart.AutoSize = true;
      this.labelChart.Location = new System.Drawing.Point(9, 161);
      this.labelChart.Name = "labelChart";
      this.labelChart.Size = new System.Drawing.Size(46, 13);
      this.labelChart.TabIndex = 10;
      this.labelChart.Text = "Diagram";
      // 
      // comboBoxChart
      // 
      this.comboBoxChart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxChart.FormattingEnabled = true;
      this.comboBoxChart.Location = new System.Drawing.Point(74, 158);
      this.comboBoxChart.Name = "comboBoxChart";
      this.comboBoxChart.Size = new System.Drawing.Size(57, 21);
      this.comboBoxChart.TabIndex = 11;
      this.comboBoxChart.SelectionChangeCommitted += new System.EventHandler(this.comboBoxChart_SelectionChangeCommitted);
      // 
      // textBoxNumber
      // 
      this.textBoxNumber.Location = new System.Drawing.Point(74, 132);
      this.textBoxNumber.Name = "textBoxNumber";
      this.textBoxNumber.Size = new System.Drawing.Size(105, 20);
      this.textBoxNumber.TabIndex = 9;
      this.textBoxNumber.TextChanged += new System.EventHandler(this.controlAny_TextChanged);
      this.textBoxNumber.Leave += new System.EventHandler(this.textBoxNumber_Leave);
      // 
      // labelNumber
      // 
      this.labelNumber.AutoSize = true;
      this.labelNumber.Location = new System.Drawing.Point(9, 135);
      this.labelNumber.Name = "labelNumber";
      this.labelNumber.Size = new System.Drawing.Size(46, 13);
      this.labelNumber.TabIndex = 8;
      this.labelNumber.Text = "Nummer";
      // 
      // textBoxText
      // 
      this.textBoxText.Location = new System.Drawing.Point(74, 106);
      this.textBoxText.MaxLength = 100;
      this.textBoxText.Name = "textBoxText";
      this.textBoxText.Size = new System.Drawing.Size(105, 20);
      this.textBoxText.TabIndex = 7;
      this.textBoxText.TextChanged += new System.EventHandler(this.controlAny_TextChanged);
      this.textBoxText.Leave += new System.EventHandler(this.textBoxText_Leave);
      // 
      // labelText
      // 
      this.labelText.AutoSize = true;
      this.labelText.Location = new System.Drawing.Point(9, 109);
      this.labelText.Name = "labelText";
      this.labelText.Size = new System.Drawing.Size(28, 13);
      this.labelText.TabIndex = 6;
      this.labelText.Text = "Text";
      // 
      // labelData
      // 
      this.labelData.AutoSize = true;
      this.labelData.Location = new System.Drawing.Point(9, 82);
      this.labelData.Name = "labelData";
      this.labelData.Size = new System.Drawing.Size(44, 13);
      this.labelData.TabIndex = 4;
      this.labelData.Text = "Datatyp";
      // 
      // comboBoxData
      // 
      this.comboBoxData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxData.FormattingEnabled = true;
      this.comboBoxData.Location = new System.Drawing.Point(74, 79);
      this.comboBoxData.Name = "comboBoxData";
      this.comboBoxData.Size = new System.Drawing.Size(105, 21);
      this.comboBoxData.TabIndex = 5;
      this.comboBoxData.SelectionChangeCommitted += new System.EventHandler(this.comboBoxData_SelectionChangeCommitted);
      // 
      // labelCurrency
      // 
      this.labelCurrency.AutoSize = true;
      this.labelCurrency.Location = new System.Drawing.Point(9, 55);
      this.labelCurrency.Name = "labelCurrency";
      this.labelCurrency.Size = new System.Drawing.Size(37, 13);
      this.labelCurrency.TabIndex = 2;
      this.labelCurrency.Text = "Valuta";
      // 
      // comboBoxCurrency
      // 
      this.comboBoxCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxCurrency.FormattingEnabled = true;
      this.comboBoxCurrency.Location = new System.Drawing.Point(74, 52);
      this.comboBoxCurrency.Name = "comboBoxCurrency";
      this.comboBoxCurrency.Size = new System.Drawing.Size(65, 21);
      this.comboBoxCurrency.TabIndex = 3;
      this.comboBoxCurrency.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCurrency_SelectionChangeCommitted);
      // 
      // labelType
      // 
      this.labelType.AutoSize = true;
      this.labelType.Location = new System.Drawing.Point(9, 28);
      this.labelType.Name = "labelType";
      this.labelType.Size = new System.Drawing.Size(25, 13);
      this.labelType.TabIndex = 0;
      this.labelType.Text = "Typ";
      // 
      // comboBoxType
      // 
      this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxType.FormattingEnabled = true;
      this.comboBoxType.Location = new System.Drawing.Point(74, 25);
      this.comboBoxType.Name = "comboBoxType";
      this.comboBoxType.Size = new System.Drawing.Size(105, 21);
      this.comboBoxType.TabIndex = 1;
      this.comboBoxType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxType_SelectionChangeCommitted);
      // 
      // checkBoxAccountedNo
      // 
      this.checkBoxAccountedNo.AutoSize = true;
      this.checkBoxAccountedNo.Location = new System.Drawing.Point(144, 125);
      this.checkBoxAccountedNo.Name = "checkBoxAccountedNo";
      this.checkBoxAccountedNo.Size = new System.Drawing.Size(42, 17);
      this.checkBoxAccountedNo.TabIndex = 17;
      this.checkBoxAccountedNo.Text = "Nej";
      this.checkBoxAccountedNo.UseVisualStyleBackColor = true;
      this.checkBoxAccountedNo.CheckedChanged += new System.EventHandler(this.checkBoxAccountedNo_CheckedChanged);
      // 
      // checkBoxAccountedYes
      // 
      this.checkBoxAccountedYes.AutoSize = true;
      this.checkBoxAccountedYes.Location = new System.Drawing.Point(96, 125);
      this.checkBoxAccountedYes.Name = "checkBoxAccountedYes";
      this.checkBoxAccountedYes.Size = new System.Drawing.Size(37, 17);
      this.checkBoxAccountedYes.TabIndex = 16;
      this.checkBoxAccountedYes.Text = "Ja";
      this.checkBoxAccountedYes.UseVisualStyleBackColor = true;
      this.checkBoxAccountedYes.CheckedChanged += new System.EventHandler(this.checkBoxAccountedYes_CheckedChanged);
      // 
      // labelAccounted
      // 
      this.labelAccounted.AutoSize = true;
      this.labelAccounted.Location = new System.Drawing.Point(6, 127);
      this.labelAccounted.Name = "labelAccounted";
      this.labelAccounted.Size = new System.Drawing.Size(44, 13);
      this.labelAccounted.TabIndex = 15;
      this.labelAccounted.Text = "Bokförd";
      // 
      // checkBoxCollectNo
      // 
      this.checkBoxCollectNo.AutoSize = true;
      this.checkBoxCollectNo.Location = new System.Drawing.Point(144, 85);
      this.checkBoxCollectNo.Name = "checkBoxCollectNo";
      this.checkBoxCollectNo.Size = new System.Drawing.Size(42, 17);
      this.checkBoxCollectNo.TabIndex = 11;
      this.checkBoxCollectNo.Text = "Nej";
      this.checkBoxCollectNo.UseVisualStyleBackColor = true;
      this.checkBoxCollectNo.CheckedChanged += new System.EventHandler(this.checkBoxCollectNo_CheckedChanged);
      // 
      // checkBoxCollectYes
      // 
      this.checkBoxCollectYes.AutoSize = true;
      this.checkBoxCollectYes.Location = new System.Drawing.Point(96, 85);
      this.checkBoxCollectYes.Name = "checkBoxCollectYes";
      this.checkBoxCollectYes.Size = new System.Drawing.Size(37, 17);
      this.checkBoxCollectYes.TabIndex = 10;
      this.checkBoxCollectYes.Text = "Ja";
      this.checkBoxCollectYes.UseVisualStyleBackColor = true;
      this.checkBoxCollectYes.CheckedChanged += new System.EventHandler(this.checkBoxCollectYes_CheckedChanged);
      // 
      // labelCollect
      // 
      this.labelCollect.AutoSize = true;
      this.labelCollect.Location = new System.Drawing.Point(6, 87);
      this.labelCollect.Name = "labelCollect";
      this.labelCollect.Size = new System.Drawing.Size(44, 13);
      this.labelCollect.TabIndex = 9;
      this.labelCollect.Text = "Inkasso";
      // 
      // checkBoxLastBillNo
      // 
      this.checkBoxLastBillNo.AutoSize = true;
      this.checkBoxLastBillNo.Location = new System.Drawing.Point(144, 65);
      this.checkBoxLastBillNo.Name = "checkBoxLastBillNo";
      this.checkBoxLastBillNo.Size = new System.Drawing.Size(42, 17);
      this.checkBoxLastBillNo.TabIndex = 8;
      this.checkBoxLastBillNo.Text = "Nej";
      this.checkBoxLastBillNo.UseVisualStyleBackColor = true;
      this.checkBoxLastBillNo.CheckedChanged += new System.EventHandler(this.checkBoxLastBillNo_CheckedChanged);
      // 
      // checkBoxLastBillYes
      // 
      this.checkBoxLastBillYes.AutoSize = true;
      this.checkBoxLastBillYes.Location = new System.Drawing.Point(96, 65);
      this.checkBoxLastBillYes.Name = "checkBoxLastBillYes";
      this.checkBoxLastBillYes.Size = new System.Drawing.Size(37, 17);
      this.checkBoxLastBillYes.TabIndex = 7;
      this.checkBoxLastBillYes.Text = "Ja";
      this.checkBoxLastBillYes.UseVisualStyleBackColor = true;
      this.checkBoxLastBillYes.CheckedChanged += new System.EventHandler(this.checkBoxLastBillYes_CheckedChanged);
      // 
      // labelLastBill
      // 
      this.labelLastBill.AutoSize = true;
      this.labelLastBill.Location = new System.Drawing.Point(6, 67);
      this.labelLastBill.Name = "labelLastBill";
      this.labelLastBill.Size = new System.Drawing.Size(58, 13);
      this.labelLastBill.TabIndex = 6;
      this.labelLastBill.Text = "Slutfaktura";
      // 
      // checkBoxPaidNo
      // 
      this.checkBoxPaidNo.AutoSize = true;
      this.checkBoxPaidNo.Location = new System.Drawing.Point(144, 44);
      this.checkBoxPaidNo.Name = "checkBoxPaidNo";
      this.checkBoxPaidNo.Size = new System.Drawing.Size(42, 17);
      this.checkBoxPaidNo.TabIndex = 5;
      this.checkBoxPaidNo.Text = "Nej";
      this.checkBoxPaidNo.UseVisualStyleBackColor = true;
      this.checkBoxPaidNo.CheckedChanged += new System.EventHandler(this.checkBoxPaidNo_CheckedChanged);
      // 
      // checkBoxPaidYes
      // 
      this.checkBoxPaidYes.AutoSize = true;
      this.checkBoxPaidYes.Location = new System.Drawing.Point(96, 44);
      this.checkBoxPaidYes.Name = "checkBoxPaidYes";
      this.checkBoxPaidYes.Size = new System.Drawing.Size(37, 17);
      this.checkBoxPaidYes.TabIndex = 4;
      this.checkBoxPaidYes.Text = "Ja";
      this.checkBoxPaidYes.UseVisualStyleBackColor = true;
      this.checkBoxPaidYes.CheckedChanged += new System.EventHandler(this.checkBoxPaidYes_CheckedChanged);
      // 
      // labelPaid
      // 
      this.labelPaid.AutoSize = true;
      this.labelPaid.Location = new System.Drawing.Point(6, 46);
      this.labelPaid.Name = "labelPaid";
      this.labelPaid.Size = new System.Drawing.Size(37, 13);
      this.labelPaid.TabIndex = 3;
      this.labelPaid.Text = "Betald";
      // 
      // checkBoxBilledNo
      // 
      this.checkBoxBilledNo.AutoSize = true;
      this.checkBoxBilledNo.Location = new System.Drawing.Point(144, 24);
      this.checkBoxBilledNo.Name = "checkBoxBilledNo";
      this.checkBoxBilledNo.Size = new System.Drawing.Size(42, 17);
      this.checkBoxBilledNo.TabIndex = 2;
      this.checkBoxBilledNo.Text = "Nej";
      this.checkBoxBilledNo.UseVisualStyleBackColor = true;
      this.checkBoxBilledNo.CheckedChanged += new System.EventHandler(this.checkBoxBilledNo_CheckedChanged);
      // 
      // checkBoxBilledYes
      // 
      this.checkBoxBilledYes.AutoSize = true;
      this.checkBoxBilledYes.Location = new System.Drawing.Point(96, 24);
      this.checkBoxBilledYes.Name = "checkBoxBilledYes";
      this.checkBoxBilledYes.Size = new System.Drawing.Size(37, 17);
      this.checkBoxBilledYes.TabIndex = 1;
      this.checkBoxBilledYes.Text = "Ja";
      this.checkBoxBilledYes.UseVisualStyleBackColor = true;
      this.checkBoxBilledYes.CheckedChanged += new System.EventHandler(this.checkBoxBilledYes_CheckedChanged);
      // 
      // labelBilled
      // 
      this.labelBilled.AutoSize = true;
      this.labelBilled.Location = new System.Drawing.Point(6, 25);
      this.labelBilled.Name = "labelBilled";
      this.labelBilled.Size = new System.Drawing.Size(43, 13);
      this.labelBilled.TabIndex = 0;
      this.labelBilled.Text = "Slutförd";
      // 
      // checkBoxTerminatedNo
      // 
      this.checkBoxTerminatedNo.AutoSize = true;
      this.checkBoxTerminatedNo.Location = new System.Drawing.Point(144, 105);
      this.checkBoxTerminatedNo.Name = "checkBoxTerminatedNo";
      this.checkBoxTerminatedNo.Size = new System.Drawing.Size(42, 17);
      this.checkBoxTerminatedNo.TabIndex = 14;
      this.checkBoxTerminatedNo.Text = "Nej";
      this.checkBoxTerminatedNo.UseVisualStyleBackColor = true;
      this.checkBoxTerminatedNo.CheckedChanged += new System.EventHandler(this.checkBoxTerminatedNo_CheckedChanged);
      // 
      // checkBoxTerminatedYes
      // 
      this.checkBoxTerminatedYes.AutoSize = true;
      this.checkBoxTerminatedYes.Location = new System.Drawing.Point(96, 105);
      this.checkBoxTerminatedYes.Name = "checkBoxTerminatedYes";
      this.checkBoxTerminatedYes.Size = new System.Drawing.Size(37, 17);
      this.checkBoxTerminatedYes.TabIndex = 13;
      this.checkBoxTerminatedYes.Text = "Ja";
      this.checkBoxTerminatedYes.UseVisualStyleBackColor = true;
      this.checkBoxTerminatedYes.CheckedChanged += new System.EventHandler(this.checkBoxTerminatedYes_CheckedChanged);
      // 
      // labelTerminated
      // 
      this.labelTerminated.AutoSize = true;
      this.labelTerminated.Location = new System.Drawing.Point(6, 107);
      this.labelTerminated.Name = "labelTerminated";
      this.labelTerminated.Size = new System.Drawing.Size(57, 13);
      this.labelTerminated.TabIndex = 12;
      this.labelTerminated.Text = "Makulerad";
      // 
      // checkBoxBillReferenceNo
      // 
      this.checkBoxBillReferenceNo.AutoSize = true;
      this.checkBoxBillReferenceNo.Location = new System.Drawing.Point(144, 165);
      this.checkBoxBillReferenceNo.Name = "checkBoxBillReferenceNo";
      this.checkBoxBillReferenceNo.Size = new System.Drawing.Size(42, 17);
      this.checkBoxBillReferenceNo.TabIndex = 23;
      this.checkBoxBillReferenceNo.Text = "Nej";
      this.checkBoxBillReferenceNo.UseVisualStyleBackColor = true;
      this.checkBoxBillReferenceNo.CheckedChanged += new System.EventHandler(this.checkBoxBillReferenceNo_CheckedChanged);
      // 
      // checkBoxBillReferenceYes
      // 
      this.checkBoxBillReferenceYes.AutoSize = true;
      this.checkBoxBillReferenceYes.Location = new System.Drawing.Point(96, 165);
      this.checkBoxBillReferenceYes.Name = "checkBoxBillReferenceYes";
      this.checkBoxBillReferenceYes.Size = new System.Drawing.Size(37, 17);
      this.checkBoxBillReferenceYes.TabIndex = 22;
      this.checkBoxBillReferenceYes.Text = "Ja";
      this.checkBoxBillReferenceYes.UseVisualStyleBackColor = true;
      this.checkBoxBillReferenceYes.CheckedChanged += new System.EventHandler(this.checkBoxBillReferenceYes_CheckedChanged);
      // 
      // labelBillReference
      // 
      this.labelBillReference.AutoSize = true;
      this.labelBillReference.Location = new System.Drawing.Point(6, 167);
      this.labelBillReference.Name = "labelBillReference";
      this.labelBillReference.Size = new System.Drawing.Size(43, 13);
      this.labelBillReference.TabIndex = 21;
      this.labelBillReference.Text = "Faktura";
      // 
      // checkBoxVerifiedNo
      // 
      this.checkBoxVerifiedNo.AutoSize = true;
      this.checkBoxVerifiedNo.Location = new System.Drawing.Point(144, 145);
      this.checkBoxVerifiedNo.Name = "checkBoxVerifiedNo";
      this.checkBoxVerifiedNo.Size = new System.Drawing.Size(42, 17);
      this.checkBoxVerifiedNo.TabIndex = 20;
      this.checkBoxVerifiedNo.Text = "Nej";
      this.checkBoxVerifiedNo.UseVisualStyleBackColor = true;
      this.checkBoxVerifiedNo.CheckedChanged += new System.EventHandler(this.checkBoxVerifiedNo_CheckedChanged);
      // 
      // checkBoxVerifiedYes
      // 
      this.checkBoxVerifiedYes.AutoSize = true;
      this.checkBoxVerifiedYes.Location = new System.Drawing.Point(96, 145);
      this.checkBoxVerifiedYes.Name = "checkBoxVerifiedYes";
      this.checkBoxVerifiedYes.Size = new System.Drawing.Size(37, 17);
      this.checkBoxVerifiedYes.TabIndex = 19;
      this.checkBoxVerifiedYes.Text = "Ja";
      this.checkBoxVerifiedYes.UseVisualStyleBackColor = true;
      this.checkBoxVerifiedYes.CheckedChanged += new System.EventHandler(this.checkBoxVerifiedYes_CheckedChanged);
      // 
      // labelVerified
      // 
      this.labelVerified.AutoSize = true;
      this.labelVerified.Location = new System.Drawing.Point(6, 147);
      this.labelVerified.Name = "labelVerified";
      this.labelVerified.Size = new System.Drawing.Size(51, 13);
      this.labelVerified.TabIndex = 18;
      this.labelVerified.Text = "Verifierad";
      // 
      // groupBoxCollection
      // 
      this.groupBoxCollection.Controls.Add(this.buttonCollectionDelete);
      this.groupBoxCollection.Controls.Add(this.buttonCollectData);
      this.groupBoxCollection.Controls.Add(this.buttonCollectionNew);
      this.groupBoxCollection.Controls.Add(this.groupBoxCriteria2);
      this.groupBoxCollection.Controls.Add(this.listViewCollection);
      this.groupBoxCollection.Controls.Add(this.groupBoxCriteria1);
      this.groupBoxCollection.Location = new System.Drawing.Point(455, 12);
      this.groupBoxCollection.Name = "groupBoxCollection";
      this.groupBoxCollection.Size = new System.Drawing.Size(397, 425);
      this.groupBoxCollection.TabIndex = 2;
      this.groupBoxCollection.TabStop = false;
      this.groupBoxCollection.Text = "Datakollektion";
      // 
      // buttonCollectionDelete
      // 
      this.buttonCollectionDelete.Location = new System.Drawing.Point(316, 48);
      this.buttonCollectionDelete.Name = "buttonCollectionDelete";
      this.buttonCollectionDelete.Size = new System.Drawing.Size(75, 23);
      this.buttonCollectionDelete.TabIndex = 4;
      this.buttonCollectionDelete.Text = "Ta Bort";
      this.buttonCollectionDelete.UseVisualStyleBackColor = true;
      this.buttonCollectionDelete.Click += new System.EventHandler(this.buttonCollectionDelete_Click);
      // 
      // buttonCollectionNew
      // 
      this.buttonCollectionNew.Location = new System.Drawing.Point(316, 19);
      this.buttonCollectionNew.Name = "buttonCollectionNew";
      this.buttonCollectionNew.Size = new System.Drawing.Size(75, 23);
      this.buttonCollectionNew.TabIndex = 3;
      this.buttonCollectionNew.Text = "Ny";
      this.buttonCollectionNew.UseVisualStyleBackColor = true;
      this.buttonCollectionNew.Click += new System.EventHandler(this.buttonCollectionNew_Click);
      // 
      // groupBoxCriteria2
      // 
      this.groupBoxCriteria2.Controls.Add(this.labelBilled);
      this.groupBoxCriteria2.Controls.Add(this.labelTerminated);
      this.groupBoxCriteria2.Controls.Add(this.checkBoxTerminatedYes);
      this.groupBoxCriteria2.Controls.Add(this.checkBoxTerminatedNo);
      this.groupBoxCriteria2.Controls.Add(this.checkBoxBilledYes);
      this.groupBoxCriteria2.Controls.Add(this.checkBoxBillReferenceNo);
      this.groupBoxCriteria2.Controls.Add(this.checkBoxBilledNo);
      this.groupBoxCriteria2.Controls.Add(this.checkBoxBillReferenceYes);
      this.groupBoxCriteria2.Controls.Add(this.labelPaid);
      this.groupBoxCriteria2.Controls.Add(this.labelBillReference);
      this.groupBoxCriteria2.Controls.Add(this.checkBoxPaidYes);
      this.groupBoxCriteria2.Controls.Add(this.checkBoxVerifiedNo);
      this.groupBoxCriteria2.Controls.Add(this.checkBoxPaidNo);
      this.groupBoxCriteria2.Controls.Add(this.checkBoxVerifiedYes);
      this.groupBoxCriteria2.Controls.Add(this.labelLastBill);
      this.groupBoxCriteria2.Controls.Add(this.labelVerified);
      this.groupBoxCriteria2.Controls.Add(this.checkBoxLastBillYes);
      this.groupBoxCriteria2.Controls.Add(this.checkBoxLastBillNo);
      this.groupBoxCriteria2.Controls.Add(this.checkBoxAccountedNo);
      this.groupBoxCriteria2.Controls.Add(this.labelCollect);
      this.groupBoxCriteria2.Controls.Add(this.checkBoxAccountedYes);
      this.groupBoxCriteria2.Controls.Add(this.checkBoxCollectYes);
      this.groupBoxCriteria2.Controls.Add(this.labelAccounted);
      this.groupBoxCriteria2.Controls.Add(this.checkBoxCollectNo);
      this.groupBoxCriteria2.Location = new System.Drawing.Point(197, 183);
      this.groupBoxCriteria2.Name = "groupBoxCriteria2";
      this.groupBoxCriteria2.Size = new System.Drawing.Size(194, 236);
      this.groupBoxCriteria2.TabIndex = 2;
      this.groupBoxCriteria2.TabStop = false;
      // 
      // listViewCollection
      // 
      this.listViewCollection.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader14,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader13,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10,
            this.columnHeader11,
            this.columnHeader12});
      this.listViewCollection.FullRowSelect = true;
      this.listViewCollection.Location = new System.Drawing.Point(6, 19);
      this.listViewCollection.Name = "listViewCollection";
      this.listViewCollection.Size = new System.Drawing.Size(304, 158);
      this.listViewCollection.TabIndex = 0;
      this.listViewCollection.UseCompatibleStateImageBehavior = false;
      this.listViewCollection.View = System.Windows.Forms.View.Details;
      this.listViewCollection.ItemActivate += new System.EventHandler(this.listViewCollection_ItemActivate);
      // 
      // columnHeader1
      // 
      this.columnHeader1.Text = "Typ";
      this.columnHeader1.Width = 32;
      // 
      // columnHeader14
      // 
      this.columnHeader14.Text = "Diagram";
      // 
      // columnHeader2
      // 
      this.columnHeader2.Text = "Valuta";
      this.columnHeader2.Width = 71;
      // 
      // columnHeader3
      // 
      this.columnHeader3.Text = "Datatyp";
      // 
      // columnHeader4
      // 
      this.columnHeader4.Text = "Text";
      this.columnHeader4.Width = 29;
      // 
      // columnHeader13
      // 
      this.columnHeader13.Text = "Nummer";
      this.columnHeader13.Width = 33;
      // 
      // columnHeader5
      // 
      this.columnHeader5.Text = "Slutförd";
      this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.columnHeader5.Width = 34;
      // 
      // columnHeader6
      // 
      this.columnHeader6.Text = "Betald";
      this.columnHeader6.Width = 33;
      // 
      // columnHeader7
      // 
      this.columnHeader7.Text = "Slutfaktura";
      this.columnHeader7.Width = 48;
      // 
      // columnHeader8
      // 
      this.columnHeader8.Text = "Inkasso";
      // 
      // columnHeader9
      // 
      this.columnHeader9.Text = "Makulerad";
      // 
      // columnHeader10
      // 
      this.columnHeader10.Text = "Bokförd";
      // 
      // columnHeader11
      // 
      this.columnHeader11.Text = "Verifierad";
      // 
      // columnHeader12
      // 
      this.columnHeader12.Text = "Faktura";
      // 
      // button1
      // 
      this.button1.Location = new System.Drawing.Point(467, 443);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(75, 23);
      this.button1.TabIndex = 4;
      this.button1.Text = "button1";
      this.button1.UseVisualStyleBackColor = true;
      this.button1.Visible = false;
      this.button1.Click += new System.EventHandler(this.button1_Click);
      // 
      // buttonAdd
      // 
      this.buttonAdd.Location = new System.Drawing.Point(386, 443);
      this.buttonAdd.Name = "buttonAdd";
      this.buttonAdd.Size = new System.Drawing.Size(75, 23);
      this.buttonAdd.TabIndex = 3;
      this.buttonAdd.Text = "Lägg Till";
      this.buttonAdd.UseVisualStyleBackColor = true;
      this.buttonAdd.Visible = false;
      this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
      // 
      // groupBoxProfile
      // 
      this.groupBoxProfile.Controls.Add(this.textBoxTitle);
      this.groupBoxProfile.Controls.Add(this.labelTitle);
      this.groupBoxProfile.Controls.Add(this.buttonProfileDelete);
      this.groupBoxProfile.Controls.Add(this.buttonProfileNew);
      this.groupBoxProfile.Controls.Add(this.textBoxProfileName);
      this.groupBoxProfile.Controls.Add(this.labelProfileName);
      this.groupBoxProfile.Controls.Add(this.listViewProfile);
      this.groupBoxProfile.Location = new System.Drawing.Point(12, 12);
      this.groupBoxProfile.Name = "groupBoxProfile";
      this.groupBoxProfile.Size = new System.Drawing.Size(437, 151);
      this.groupBoxProfile.TabIndex = 0;
      this.groupBoxProfile.TabStop = false;
      this.groupBoxProfile.Text = "Profil";
      // 
      // textBoxTitle
      // 
      this.textBoxTitle.Location = new System.Drawing.Point(278, 111);
      this.textBoxTitle.MaxLength = 30;
      this.textBoxTitle.Multiline = true;
      this.textBoxTitle.Name = "textBoxTitle";
      this.textBoxTitle.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.textBoxTitle.Size = new System.Drawing.Size(153, 34);
      this.textBoxTitle.TabIndex = 5;
      this.textBoxTitle.Leave += new System.EventHandler(this.textBoxTitle_Leave);
      // 
      // labelTitle
      // 
      this.labelTitle.AutoSize = true;
      this.labelTitle.Location = new System.Drawing.Point(223, 114);
      this.labelTitle.Name = "labelTitle";
      this.labelTitle.Size = new System.Drawing.Size(27, 13);
      this.labelTitle.TabIndex = 4;
      this.labelTitle.Text = "Titel";
      // 
      // buttonProfileDelete
      // 
      this.buttonProfileDelete.Location = new System.Drawing.Point(220, 48);
      this.buttonProfileDelete.Name = "buttonProfileDelete";
      this.buttonProfileDelete.Size = new System.Drawing.Size(75, 23);
      this.buttonProfileDelete.TabIndex = 1;
      this.buttonProfileDelete.Text = "Ta Bort";
      this.buttonProfileDelete.UseVisualStyleBackColor = true;
      this.buttonProfileDelete.Click += new System.EventHandler(this.buttonProfileDelete_Click);
      // 
      // buttonProfileNew
      // 
      this.buttonProfileNew.Location = new System.Drawing.Point(220, 19);
      this.buttonProfileNew.Name = "buttonProfileNew";
      this.buttonProfileNew.Size = new System.Drawing.Size(75, 23);
      this.buttonProfileNew.TabIndex = 0;
      this.buttonProfileNew.Text = "Ny";
      this.buttonProfileNew.UseVisualStyleBackColor = true;
      this.buttonProfileNew.Click += new System.EventHandler(this.buttonProfileNew_Click);
      // 
      // textBoxProfileName
      // 
      this.textBoxProfileName.Location = new System.Drawing.Point(278, 85);
      this.textBoxProfileName.MaxLength = 30;
      this.textBoxProfileName.Name = "textBoxProfileName";
      this.textBoxProfileName.Size = new System.Drawing.Size(153, 20);
      this.textBoxProfileName.TabIndex = 3;
      this.textBoxProfileName.TextChanged += new System.EventHandler(this.controlAny_TextChanged);
      this.textBoxProfileName.Leave += new System.EventHandler(this.textBoxProfileName_Leave);
      // 
      // labelProfileName
      // 
      this.labelProfileName.AutoSize = true;
      this.labelProfileName.Location = new System.Drawing.Point(223, 88);
      this.labelProfileName.Name = "labelProfileName";
      this.labelProfileName.Size = new System.Drawing.Size(35, 13);
      this.labelProfileName.TabIndex = 2;
      this.labelProfileName.Text = "Namn";
      // 
      // listViewProfile
      // 
      this.listViewProfile.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader15});
      this.listViewProfile.FullRowSelect = true;
      this.listViewProfile.Location = new System.Drawing.Point(6, 19);
      this.listViewProfile.Name = "listViewProfile";
      this.listViewProfile.Size = new System.Drawing.Size(208, 126);
      this.listViewProfile.Sorting = System.Windows.Forms.SortOrder.Ascending;
      this.listViewProfile.TabIndex = 6;
      this.listViewProfile.UseCompatibleStateImageBehavior = false;
      this.listViewProfile.View = System.Windows.Forms.View.Details;
      this.listViewProfile.ItemActivate += new System.EventHandler(this.listViewProfile_ItemActivate);
      // 
      // columnHeader15
      // 
      this.columnHeader15.Text = "Namn";
      this.columnHeader15.Width = 172;
      // 
      // buttonClose
      // 
      this.buttonClose.Location = new System.Drawing.Point(777, 444);
      this.buttonClose.Name = "buttonClose";
      this.buttonClose.Size = new System.Drawing.Size(75, 23);
      this.buttonClose.TabIndex = 5;
      this.buttonClose.Text = "Stäng";
      this.buttonClose.UseVisualStyleBackColor = true;
      this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
      // 
      // StatisticsData
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(864, 479);
      this.Controls.Add(this.buttonClose);
      this.Controls.Add(this.button1);
      this.Controls.Add(this.groupBoxProfile);
      this.Controls.Add(this.buttonAdd);
      this.Controls.Add(this.groupBoxCollection);
      this.Controls.Add(this.groupBoxPeriod);
      this.MinimumSize = new System.Drawing.Size(872, 513);
      this.Name = "StatisticsData";
      this.ShowIcon = false;
      this.Text = "Statistik";
      this.Activated += new System.EventHandler(this.StatisticsData_Activated);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.StatisticsData_FormClosing);
      this.Load += new System.EventHandler(this.StatisticsData_Load);
      this.Resize += new System.EventHandler(this.StatisticsData_Resize);
      this.groupBoxPeriod.ResumeLayout(false);
      this.groupBoxPeriod.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPeriod)).EndInit();
      this.groupBoxCriteria1.ResumeLayout(false);
      this.groupBoxCriteria1.PerformLayout();
      this.groupBoxCollection.ResumeLayout(false);
      this.groupBoxCriteria2.ResumeLayout(false);
      this.groupBoxCriteria2.PerformLayout();
      this.groupBoxProfile.ResumeLayout(false);
      this.groupBoxProfile.PerformLayout();
      this.ResumeLayout(false);

    }
  }
}
