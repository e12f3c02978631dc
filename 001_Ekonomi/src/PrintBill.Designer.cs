namespace Ekonomi
{
    partial class PrintBill
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.buttonPrint = new System.Windows.Forms.Button();
            this.comboBoxCompany = new System.Windows.Forms.ComboBox();
            this.groupBoxCompany = new System.Windows.Forms.GroupBox();
            this.groupBoxBill = new System.Windows.Forms.GroupBox();
            this.checkBoxIncludeTerminated = new System.Windows.Forms.CheckBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.listViewPrint = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.comboBoxPageTo = new System.Windows.Forms.ComboBox();
            this.checkBoxBilled = new System.Windows.Forms.CheckBox();
            this.labelPageTo = new System.Windows.Forms.Label();
            this.comboBoxPageFrom = new System.Windows.Forms.ComboBox();
            this.labelPage = new System.Windows.Forms.Label();
            this.dateTimePickerBillDateTo = new System.Windows.Forms.DateTimePicker();
            this.labelBillDate = new System.Windows.Forms.Label();
            this.dateTimePickerBillDateFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxBillDate = new System.Windows.Forms.CheckBox();
            this.checkBoxBillAll = new System.Windows.Forms.CheckBox();
            this.groupBoxType = new System.Windows.Forms.GroupBox();
            this.comboBoxDocumentType = new System.Windows.Forms.ComboBox();
            this.dateTimePickerNewDate = new System.Windows.Forms.DateTimePicker();
            this.checkBoxMarkAsBilled = new System.Windows.Forms.CheckBox();
            this.checkBoxNewDate = new System.Windows.Forms.CheckBox();
            this.groupBoxUpdate = new System.Windows.Forms.GroupBox();
            this.buttonAdvanced = new System.Windows.Forms.Button();
            this.groupBoxAdvanced = new System.Windows.Forms.GroupBox();
            this.textBoxMergeLength = new System.Windows.Forms.TextBox();
            this.checkBoxMergeLength = new System.Windows.Forms.CheckBox();
            this.textBoxMergeMax = new System.Windows.Forms.TextBox();
            this.checkBoxMergeMax = new System.Windows.Forms.CheckBox();
            this.checkBoxMergeOrderAmount = new System.Windows.Forms.CheckBox();
            this.checkBoxMergeOrderAgreement = new System.Windows.Forms.CheckBox();
            this.labelMergeOrder = new System.Windows.Forms.Label();
            this.textBoxMergeOrder = new System.Windows.Forms.TextBox();
            this.checkBoxMergeOrder = new System.Windows.Forms.CheckBox();
            this.checkBoxBillFee = new System.Windows.Forms.CheckBox();
            this.checkBoxMergeDescription = new System.Windows.Forms.CheckBox();
            this.checkBoxMergeIgnore = new System.Windows.Forms.CheckBox();
            this.textBoxMergeDivider = new System.Windows.Forms.TextBox();
            this.labelMerge = new System.Windows.Forms.Label();
            this.textBoxMerge = new System.Windows.Forms.TextBox();
            this.checkBoxMerge = new System.Windows.Forms.CheckBox();
            this.textBoxMulti = new System.Windows.Forms.TextBox();
            this.labelMulti = new System.Windows.Forms.Label();
            this.comboBoxMulti = new System.Windows.Forms.ComboBox();
            this.checkBoxMulti = new System.Windows.Forms.CheckBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonSaveFile = new System.Windows.Forms.Button();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.contextMenuStripListView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemClear = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBoxPrint = new System.Windows.Forms.GroupBox();
            this.checkBoxVerification = new System.Windows.Forms.CheckBox();
            this.checkBoxPrintFileSecondPage = new System.Windows.Forms.CheckBox();
            this.checkBoxPrintSecondPage = new System.Windows.Forms.CheckBox();
            this.buttonEmail = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.buttonXml = new System.Windows.Forms.Button();
            this.buttonEmailXml = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBoxCompany.SuspendLayout();
            this.groupBoxBill.SuspendLayout();
            this.groupBoxType.SuspendLayout();
            this.groupBoxUpdate.SuspendLayout();
            this.groupBoxAdvanced.SuspendLayout();
            this.contextMenuStripListView.SuspendLayout();
            this.groupBoxPrint.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // printDialog
            // 
            this.printDialog.Document = this.printDocument;
            this.printDialog.UseEXDialog = true;
            // 
            // printDocument
            // 
            this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
            // 
            // buttonPrint
            // 
            this.buttonPrint.Location = new System.Drawing.Point(12, 471);
            this.buttonPrint.Name = "buttonPrint";
            this.buttonPrint.Size = new System.Drawing.Size(105, 23);
            this.buttonPrint.TabIndex = 6;
            this.buttonPrint.Text = "Skriv Ut";
            this.buttonPrint.UseVisualStyleBackColor = true;
            this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
            // 
            // comboBoxCompany
            // 
            this.comboBoxCompany.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCompany.FormattingEnabled = true;
            this.comboBoxCompany.Location = new System.Drawing.Point(9, 19);
            this.comboBoxCompany.Name = "comboBoxCompany";
            this.comboBoxCompany.Size = new System.Drawing.Size(284, 21);
            this.comboBoxCompany.TabIndex = 0;
            this.comboBoxCompany.DropDownClosed += new System.EventHandler(this.comboBoxCompany_DropDownClosed);
            // 
            // groupBoxCompany
            // 
            this.groupBoxCompany.Controls.Add(this.comboBoxCompany);
            this.groupBoxCompany.Location = new System.Drawing.Point(12, 12);
            this.groupBoxCompany.Name = "groupBoxCompany";
            this.groupBoxCompany.Size = new System.Drawing.Size(449, 49);
            this.groupBoxCompany.TabIndex = 0;
            this.groupBoxCompany.TabStop = false;
            this.groupBoxCompany.Text = "Företag";
            // 
            // groupBoxBill
            // 
            this.groupBoxBill.Controls.Add(this.checkBoxIncludeTerminated);
            this.groupBoxBill.Controls.Add(this.buttonAdd);
            this.groupBoxBill.Controls.Add(this.listViewPrint);
            this.groupBoxBill.Controls.Add(this.comboBoxPageTo);
            this.groupBoxBill.Controls.Add(this.checkBoxBilled);
            this.groupBoxBill.Controls.Add(this.labelPageTo);
            this.groupBoxBill.Controls.Add(this.comboBoxPageFrom);
            this.groupBoxBill.Controls.Add(this.labelPage);
            this.groupBoxBill.Controls.Add(this.dateTimePickerBillDateTo);
            this.groupBoxBill.Controls.Add(this.labelBillDate);
            this.groupBoxBill.Controls.Add(this.dateTimePickerBillDateFrom);
            this.groupBoxBill.Controls.Add(this.checkBoxBillDate);
            this.groupBoxBill.Controls.Add(this.checkBoxBillAll);
            this.groupBoxBill.Location = new System.Drawing.Point(12, 254);
            this.groupBoxBill.Name = "groupBoxBill";
            this.groupBoxBill.Size = new System.Drawing.Size(449, 211);
            this.groupBoxBill.TabIndex = 4;
            this.groupBoxBill.TabStop = false;
            this.groupBoxBill.Text = "Utskriftskriterier";
            // 
            // checkBoxIncludeTerminated
            // 
            this.checkBoxIncludeTerminated.AutoSize = true;
            this.checkBoxIncludeTerminated.Location = new System.Drawing.Point(192, 48);
            this.checkBoxIncludeTerminated.Name = "checkBoxIncludeTerminated";
            this.checkBoxIncludeTerminated.Size = new System.Drawing.Size(128, 17);
            this.checkBoxIncludeTerminated.TabIndex = 6;
            this.checkBoxIncludeTerminated.Text = "Inkludera makulerade";
            this.checkBoxIncludeTerminated.UseVisualStyleBackColor = true;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(6, 94);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 11;
            this.buttonAdd.Text = "Lägg Till";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // listViewPrint
            // 
            this.listViewPrint.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.listViewPrint.FullRowSelect = true;
            this.listViewPrint.Location = new System.Drawing.Point(87, 94);
            this.listViewPrint.Name = "listViewPrint";
            this.listViewPrint.Size = new System.Drawing.Size(351, 111);
            this.listViewPrint.TabIndex = 12;
            this.listViewPrint.UseCompatibleStateImageBehavior = false;
            this.listViewPrint.View = System.Windows.Forms.View.Details;
            this.listViewPrint.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewPrint_ColumnClick);
            this.listViewPrint.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewPrint_KeyDown);
            this.listViewPrint.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewPrint_MouseDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Nummer";
            this.columnHeader1.Width = 65;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Datum";
            this.columnHeader2.Width = 58;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Kundnummer";
            this.columnHeader3.Width = 96;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Kundnamn";
            this.columnHeader4.Width = 110;
            // 
            // comboBoxPageTo
            // 
            this.comboBoxPageTo.FormattingEnabled = true;
            this.comboBoxPageTo.Location = new System.Drawing.Point(132, 21);
            this.comboBoxPageTo.Name = "comboBoxPageTo";
            this.comboBoxPageTo.Size = new System.Drawing.Size(45, 21);
            this.comboBoxPageTo.TabIndex = 3;
            this.comboBoxPageTo.Leave += new System.EventHandler(this.comboBoxPageTo_Leave);
            // 
            // checkBoxBilled
            // 
            this.checkBoxBilled.AutoSize = true;
            this.checkBoxBilled.Location = new System.Drawing.Point(91, 48);
            this.checkBoxBilled.Name = "checkBoxBilled";
            this.checkBoxBilled.Size = new System.Drawing.Size(62, 17);
            this.checkBoxBilled.TabIndex = 5;
            this.checkBoxBilled.Text = "Slutförd";
            this.checkBoxBilled.UseVisualStyleBackColor = true;
            this.checkBoxBilled.CheckedChanged += new System.EventHandler(this.checkBoxBilled_CheckedChanged);
            // 
            // labelPageTo
            // 
            this.labelPageTo.AutoSize = true;
            this.labelPageTo.Location = new System.Drawing.Point(105, 24);
            this.labelPageTo.Name = "labelPageTo";
            this.labelPageTo.Size = new System.Drawing.Size(16, 13);
            this.labelPageTo.TabIndex = 2;
            this.labelPageTo.Text = "till";
            // 
            // comboBoxPageFrom
            // 
            this.comboBoxPageFrom.FormattingEnabled = true;
            this.comboBoxPageFrom.Location = new System.Drawing.Point(52, 21);
            this.comboBoxPageFrom.Name = "comboBoxPageFrom";
            this.comboBoxPageFrom.Size = new System.Drawing.Size(45, 21);
            this.comboBoxPageFrom.TabIndex = 1;
            this.comboBoxPageFrom.Leave += new System.EventHandler(this.comboBoxPageFrom_Leave);
            // 
            // labelPage
            // 
            this.labelPage.AutoSize = true;
            this.labelPage.Location = new System.Drawing.Point(6, 24);
            this.labelPage.Name = "labelPage";
            this.labelPage.Size = new System.Drawing.Size(37, 13);
            this.labelPage.TabIndex = 0;
            this.labelPage.Text = "Sidor: ";
            // 
            // dateTimePickerBillDateTo
            // 
            this.dateTimePickerBillDateTo.Location = new System.Drawing.Point(278, 68);
            this.dateTimePickerBillDateTo.Name = "dateTimePickerBillDateTo";
            this.dateTimePickerBillDateTo.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerBillDateTo.TabIndex = 10;
            this.dateTimePickerBillDateTo.ValueChanged += new System.EventHandler(this.dateTimePickerBillDateTo_ValueChanged);
            // 
            // labelBillDate
            // 
            this.labelBillDate.AutoSize = true;
            this.labelBillDate.Location = new System.Drawing.Point(255, 72);
            this.labelBillDate.Name = "labelBillDate";
            this.labelBillDate.Size = new System.Drawing.Size(16, 13);
            this.labelBillDate.TabIndex = 9;
            this.labelBillDate.Text = "till";
            // 
            // dateTimePickerBillDateFrom
            // 
            this.dateTimePickerBillDateFrom.Location = new System.Drawing.Point(90, 68);
            this.dateTimePickerBillDateFrom.Name = "dateTimePickerBillDateFrom";
            this.dateTimePickerBillDateFrom.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerBillDateFrom.TabIndex = 8;
            this.dateTimePickerBillDateFrom.ValueChanged += new System.EventHandler(this.dateTimePickerBillDateFrom_ValueChanged);
            // 
            // checkBoxBillDate
            // 
            this.checkBoxBillDate.AutoSize = true;
            this.checkBoxBillDate.Location = new System.Drawing.Point(6, 71);
            this.checkBoxBillDate.Name = "checkBoxBillDate";
            this.checkBoxBillDate.Size = new System.Drawing.Size(78, 17);
            this.checkBoxBillDate.TabIndex = 7;
            this.checkBoxBillDate.Text = "Datum från";
            this.checkBoxBillDate.UseVisualStyleBackColor = true;
            this.checkBoxBillDate.CheckedChanged += new System.EventHandler(this.checkBoxBillDate_CheckedChanged);
            // 
            // checkBoxBillAll
            // 
            this.checkBoxBillAll.AutoSize = true;
            this.checkBoxBillAll.Location = new System.Drawing.Point(6, 48);
            this.checkBoxBillAll.Name = "checkBoxBillAll";
            this.checkBoxBillAll.Size = new System.Drawing.Size(72, 17);
            this.checkBoxBillAll.TabIndex = 4;
            this.checkBoxBillAll.Text = "Ej slutförd";
            this.checkBoxBillAll.UseVisualStyleBackColor = true;
            this.checkBoxBillAll.CheckedChanged += new System.EventHandler(this.checkBoxBillAll_CheckedChanged);
            // 
            // groupBoxType
            // 
            this.groupBoxType.Controls.Add(this.comboBoxDocumentType);
            this.groupBoxType.Location = new System.Drawing.Point(12, 67);
            this.groupBoxType.Name = "groupBoxType";
            this.groupBoxType.Size = new System.Drawing.Size(449, 49);
            this.groupBoxType.TabIndex = 1;
            this.groupBoxType.TabStop = false;
            this.groupBoxType.Text = "Dokumenttyp";
            // 
            // comboBoxDocumentType
            // 
            this.comboBoxDocumentType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDocumentType.FormattingEnabled = true;
            this.comboBoxDocumentType.Location = new System.Drawing.Point(9, 17);
            this.comboBoxDocumentType.Name = "comboBoxDocumentType";
            this.comboBoxDocumentType.Size = new System.Drawing.Size(284, 21);
            this.comboBoxDocumentType.TabIndex = 0;
            this.comboBoxDocumentType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDocumentType_SelectionChangeCommitted);
            // 
            // dateTimePickerNewDate
            // 
            this.dateTimePickerNewDate.Location = new System.Drawing.Point(143, 16);
            this.dateTimePickerNewDate.Name = "dateTimePickerNewDate";
            this.dateTimePickerNewDate.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerNewDate.TabIndex = 1;
            // 
            // checkBoxMarkAsBilled
            // 
            this.checkBoxMarkAsBilled.AutoSize = true;
            this.checkBoxMarkAsBilled.Location = new System.Drawing.Point(6, 41);
            this.checkBoxMarkAsBilled.Name = "checkBoxMarkAsBilled";
            this.checkBoxMarkAsBilled.Size = new System.Drawing.Size(124, 17);
            this.checkBoxMarkAsBilled.TabIndex = 2;
            this.checkBoxMarkAsBilled.Text = "Markera som slutförd";
            this.checkBoxMarkAsBilled.UseVisualStyleBackColor = true;
            // 
            // checkBoxNewDate
            // 
            this.checkBoxNewDate.AutoSize = true;
            this.checkBoxNewDate.Location = new System.Drawing.Point(6, 18);
            this.checkBoxNewDate.Name = "checkBoxNewDate";
            this.checkBoxNewDate.Size = new System.Drawing.Size(102, 17);
            this.checkBoxNewDate.TabIndex = 0;
            this.checkBoxNewDate.Text = "Updatera datum";
            this.checkBoxNewDate.UseVisualStyleBackColor = true;
            this.checkBoxNewDate.CheckedChanged += new System.EventHandler(this.checkBoxNewDate_CheckedChanged);
            // 
            // groupBoxUpdate
            // 
            this.groupBoxUpdate.Controls.Add(this.checkBoxMarkAsBilled);
            this.groupBoxUpdate.Controls.Add(this.dateTimePickerNewDate);
            this.groupBoxUpdate.Controls.Add(this.checkBoxNewDate);
            this.groupBoxUpdate.Location = new System.Drawing.Point(12, 187);
            this.groupBoxUpdate.Name = "groupBoxUpdate";
            this.groupBoxUpdate.Size = new System.Drawing.Size(449, 61);
            this.groupBoxUpdate.TabIndex = 3;
            this.groupBoxUpdate.TabStop = false;
            this.groupBoxUpdate.Text = "Updatera ej slutförda dokument";
            // 
            // buttonAdvanced
            // 
            this.buttonAdvanced.Location = new System.Drawing.Point(356, 471);
            this.buttonAdvanced.Name = "buttonAdvanced";
            this.buttonAdvanced.Size = new System.Drawing.Size(105, 23);
            this.buttonAdvanced.TabIndex = 10;
            this.buttonAdvanced.Text = "Avancerat";
            this.buttonAdvanced.UseVisualStyleBackColor = true;
            this.buttonAdvanced.Click += new System.EventHandler(this.buttonAdvanced_Click);
            // 
            // groupBoxAdvanced
            // 
            this.groupBoxAdvanced.Controls.Add(this.textBoxMergeLength);
            this.groupBoxAdvanced.Controls.Add(this.checkBoxMergeLength);
            this.groupBoxAdvanced.Controls.Add(this.textBoxMergeMax);
            this.groupBoxAdvanced.Controls.Add(this.checkBoxMergeMax);
            this.groupBoxAdvanced.Controls.Add(this.checkBoxMergeOrderAmount);
            this.groupBoxAdvanced.Controls.Add(this.checkBoxMergeOrderAgreement);
            this.groupBoxAdvanced.Controls.Add(this.labelMergeOrder);
            this.groupBoxAdvanced.Controls.Add(this.textBoxMergeOrder);
            this.groupBoxAdvanced.Controls.Add(this.checkBoxMergeOrder);
            this.groupBoxAdvanced.Controls.Add(this.checkBoxBillFee);
            this.groupBoxAdvanced.Controls.Add(this.checkBoxMergeDescription);
            this.groupBoxAdvanced.Controls.Add(this.checkBoxMergeIgnore);
            this.groupBoxAdvanced.Controls.Add(this.textBoxMergeDivider);
            this.groupBoxAdvanced.Controls.Add(this.labelMerge);
            this.groupBoxAdvanced.Controls.Add(this.textBoxMerge);
            this.groupBoxAdvanced.Controls.Add(this.checkBoxMerge);
            this.groupBoxAdvanced.Controls.Add(this.textBoxMulti);
            this.groupBoxAdvanced.Controls.Add(this.labelMulti);
            this.groupBoxAdvanced.Controls.Add(this.comboBoxMulti);
            this.groupBoxAdvanced.Controls.Add(this.checkBoxMulti);
            this.groupBoxAdvanced.Location = new System.Drawing.Point(483, 12);
            this.groupBoxAdvanced.Name = "groupBoxAdvanced";
            this.groupBoxAdvanced.Size = new System.Drawing.Size(338, 386);
            this.groupBoxAdvanced.TabIndex = 5;
            this.groupBoxAdvanced.TabStop = false;
            this.groupBoxAdvanced.Text = "Avancerat";
            // 
            // textBoxMergeLength
            // 
            this.textBoxMergeLength.Location = new System.Drawing.Point(249, 165);
            this.textBoxMergeLength.MaxLength = 5;
            this.textBoxMergeLength.Name = "textBoxMergeLength";
            this.textBoxMergeLength.Size = new System.Drawing.Size(36, 20);
            this.textBoxMergeLength.TabIndex = 11;
            this.textBoxMergeLength.Leave += new System.EventHandler(this.textBoxMergeLength_Leave);
            // 
            // checkBoxMergeLength
            // 
            this.checkBoxMergeLength.AutoSize = true;
            this.checkBoxMergeLength.Location = new System.Drawing.Point(39, 168);
            this.checkBoxMergeLength.Name = "checkBoxMergeLength";
            this.checkBoxMergeLength.Size = new System.Drawing.Size(165, 17);
            this.checkBoxMergeLength.TabIndex = 10;
            this.checkBoxMergeLength.Text = "Maximal längd på beskrivning";
            this.checkBoxMergeLength.UseVisualStyleBackColor = true;
            this.checkBoxMergeLength.CheckedChanged += new System.EventHandler(this.checkBoxMergeLength_CheckedChanged);
            // 
            // textBoxMergeMax
            // 
            this.textBoxMergeMax.Location = new System.Drawing.Point(249, 142);
            this.textBoxMergeMax.MaxLength = 5;
            this.textBoxMergeMax.Name = "textBoxMergeMax";
            this.textBoxMergeMax.Size = new System.Drawing.Size(36, 20);
            this.textBoxMergeMax.TabIndex = 9;
            this.textBoxMergeMax.Leave += new System.EventHandler(this.textBoxMergeMax_Leave);
            // 
            // checkBoxMergeMax
            // 
            this.checkBoxMergeMax.AutoSize = true;
            this.checkBoxMergeMax.Location = new System.Drawing.Point(39, 145);
            this.checkBoxMergeMax.Name = "checkBoxMergeMax";
            this.checkBoxMergeMax.Size = new System.Drawing.Size(125, 17);
            this.checkBoxMergeMax.TabIndex = 8;
            this.checkBoxMergeMax.Text = "Maximalt antal poster";
            this.checkBoxMergeMax.UseVisualStyleBackColor = true;
            this.checkBoxMergeMax.CheckedChanged += new System.EventHandler(this.checkBoxMergeMax_CheckedChanged);
            // 
            // checkBoxMergeOrderAmount
            // 
            this.checkBoxMergeOrderAmount.AutoSize = true;
            this.checkBoxMergeOrderAmount.Location = new System.Drawing.Point(22, 330);
            this.checkBoxMergeOrderAmount.Name = "checkBoxMergeOrderAmount";
            this.checkBoxMergeOrderAmount.Size = new System.Drawing.Size(168, 17);
            this.checkBoxMergeOrderAmount.TabIndex = 17;
            this.checkBoxMergeOrderAmount.Text = "Uppdatera antal istället för pris";
            this.checkBoxMergeOrderAmount.UseVisualStyleBackColor = true;
            // 
            // checkBoxMergeOrderAgreement
            // 
            this.checkBoxMergeOrderAgreement.AutoSize = true;
            this.checkBoxMergeOrderAgreement.Location = new System.Drawing.Point(22, 307);
            this.checkBoxMergeOrderAgreement.Name = "checkBoxMergeOrderAgreement";
            this.checkBoxMergeOrderAgreement.Size = new System.Drawing.Size(219, 17);
            this.checkBoxMergeOrderAgreement.TabIndex = 16;
            this.checkBoxMergeOrderAgreement.Text = "Inkludera poster med olika avtalsperioder";
            this.checkBoxMergeOrderAgreement.UseVisualStyleBackColor = true;
            // 
            // labelMergeOrder
            // 
            this.labelMergeOrder.AutoSize = true;
            this.labelMergeOrder.Location = new System.Drawing.Point(6, 356);
            this.labelMergeOrder.Name = "labelMergeOrder";
            this.labelMergeOrder.Size = new System.Drawing.Size(46, 13);
            this.labelMergeOrder.TabIndex = 18;
            this.labelMergeOrder.Text = "Nummer";
            // 
            // textBoxMergeOrder
            // 
            this.textBoxMergeOrder.Location = new System.Drawing.Point(70, 353);
            this.textBoxMergeOrder.Name = "textBoxMergeOrder";
            this.textBoxMergeOrder.Size = new System.Drawing.Size(262, 20);
            this.textBoxMergeOrder.TabIndex = 19;
            this.textBoxMergeOrder.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // checkBoxMergeOrder
            // 
            this.checkBoxMergeOrder.AutoSize = true;
            this.checkBoxMergeOrder.Location = new System.Drawing.Point(6, 284);
            this.checkBoxMergeOrder.Name = "checkBoxMergeOrder";
            this.checkBoxMergeOrder.Size = new System.Drawing.Size(208, 17);
            this.checkBoxMergeOrder.TabIndex = 15;
            this.checkBoxMergeOrder.Text = "Slå ihop poster från samma avtalsorder";
            this.checkBoxMergeOrder.UseVisualStyleBackColor = true;
            this.checkBoxMergeOrder.CheckedChanged += new System.EventHandler(this.checkBoxMergeOrder_CheckedChanged);
            // 
            // checkBoxBillFee
            // 
            this.checkBoxBillFee.AutoSize = true;
            this.checkBoxBillFee.Checked = true;
            this.checkBoxBillFee.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxBillFee.Location = new System.Drawing.Point(6, 249);
            this.checkBoxBillFee.Name = "checkBoxBillFee";
            this.checkBoxBillFee.Size = new System.Drawing.Size(165, 17);
            this.checkBoxBillFee.TabIndex = 14;
            this.checkBoxBillFee.Text = "Separera aviavgift från poster";
            this.checkBoxBillFee.UseVisualStyleBackColor = true;
            // 
            // checkBoxMergeDescription
            // 
            this.checkBoxMergeDescription.AutoSize = true;
            this.checkBoxMergeDescription.Location = new System.Drawing.Point(22, 122);
            this.checkBoxMergeDescription.Name = "checkBoxMergeDescription";
            this.checkBoxMergeDescription.Size = new System.Drawing.Size(191, 17);
            this.checkBoxMergeDescription.TabIndex = 6;
            this.checkBoxMergeDescription.Text = "Slå ihop beskrivning med separator";
            this.checkBoxMergeDescription.UseVisualStyleBackColor = true;
            this.checkBoxMergeDescription.CheckedChanged += new System.EventHandler(this.checkBoxMergeDescription_CheckedChanged);
            // 
            // checkBoxMergeIgnore
            // 
            this.checkBoxMergeIgnore.AutoSize = true;
            this.checkBoxMergeIgnore.Location = new System.Drawing.Point(22, 99);
            this.checkBoxMergeIgnore.Name = "checkBoxMergeIgnore";
            this.checkBoxMergeIgnore.Size = new System.Drawing.Size(122, 17);
            this.checkBoxMergeIgnore.TabIndex = 5;
            this.checkBoxMergeIgnore.Text = "Ignorera beskrivning";
            this.checkBoxMergeIgnore.UseVisualStyleBackColor = true;
            // 
            // textBoxMergeDivider
            // 
            this.textBoxMergeDivider.Location = new System.Drawing.Point(249, 120);
            this.textBoxMergeDivider.MaxLength = 5;
            this.textBoxMergeDivider.Name = "textBoxMergeDivider";
            this.textBoxMergeDivider.Size = new System.Drawing.Size(36, 20);
            this.textBoxMergeDivider.TabIndex = 7;
            // 
            // labelMerge
            // 
            this.labelMerge.AutoSize = true;
            this.labelMerge.Location = new System.Drawing.Point(6, 197);
            this.labelMerge.Name = "labelMerge";
            this.labelMerge.Size = new System.Drawing.Size(46, 13);
            this.labelMerge.TabIndex = 12;
            this.labelMerge.Text = "Nummer";
            // 
            // textBoxMerge
            // 
            this.textBoxMerge.Location = new System.Drawing.Point(70, 194);
            this.textBoxMerge.Name = "textBoxMerge";
            this.textBoxMerge.Size = new System.Drawing.Size(262, 20);
            this.textBoxMerge.TabIndex = 13;
            this.textBoxMerge.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // checkBoxMerge
            // 
            this.checkBoxMerge.AutoSize = true;
            this.checkBoxMerge.Location = new System.Drawing.Point(6, 76);
            this.checkBoxMerge.Name = "checkBoxMerge";
            this.checkBoxMerge.Size = new System.Drawing.Size(141, 17);
            this.checkBoxMerge.TabIndex = 4;
            this.checkBoxMerge.Text = "Slå ihop identiska poster";
            this.checkBoxMerge.UseVisualStyleBackColor = true;
            this.checkBoxMerge.CheckedChanged += new System.EventHandler(this.checkBoxMerge_CheckedChanged);
            // 
            // textBoxMulti
            // 
            this.textBoxMulti.Location = new System.Drawing.Point(70, 44);
            this.textBoxMulti.Name = "textBoxMulti";
            this.textBoxMulti.Size = new System.Drawing.Size(262, 20);
            this.textBoxMulti.TabIndex = 3;
            this.textBoxMulti.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelMulti
            // 
            this.labelMulti.AutoSize = true;
            this.labelMulti.Location = new System.Drawing.Point(6, 47);
            this.labelMulti.Name = "labelMulti";
            this.labelMulti.Size = new System.Drawing.Size(46, 13);
            this.labelMulti.TabIndex = 2;
            this.labelMulti.Text = "Nummer";
            // 
            // comboBoxMulti
            // 
            this.comboBoxMulti.FormattingEnabled = true;
            this.comboBoxMulti.Location = new System.Drawing.Point(286, 17);
            this.comboBoxMulti.MaxLength = 3;
            this.comboBoxMulti.Name = "comboBoxMulti";
            this.comboBoxMulti.Size = new System.Drawing.Size(46, 21);
            this.comboBoxMulti.TabIndex = 1;
            this.comboBoxMulti.Leave += new System.EventHandler(this.comboBoxMulti_Leave);
            // 
            // checkBoxMulti
            // 
            this.checkBoxMulti.AutoSize = true;
            this.checkBoxMulti.Location = new System.Drawing.Point(6, 19);
            this.checkBoxMulti.Name = "checkBoxMulti";
            this.checkBoxMulti.Size = new System.Drawing.Size(255, 17);
            this.checkBoxMulti.TabIndex = 0;
            this.checkBoxMulti.Text = "Multiplicera antal / dividera belopp med månader";
            this.checkBoxMulti.UseVisualStyleBackColor = true;
            this.checkBoxMulti.CheckedChanged += new System.EventHandler(this.checkBoxMulti_CheckedChanged);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(356, 500);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(105, 23);
            this.buttonClose.TabIndex = 9;
            this.buttonClose.Text = "Stäng";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonSaveFile
            // 
            this.buttonSaveFile.Location = new System.Drawing.Point(123, 471);
            this.buttonSaveFile.Name = "buttonSaveFile";
            this.buttonSaveFile.Size = new System.Drawing.Size(105, 23);
            this.buttonSaveFile.TabIndex = 7;
            this.buttonSaveFile.Text = "Spara Fil";
            this.buttonSaveFile.UseVisualStyleBackColor = true;
            this.buttonSaveFile.Click += new System.EventHandler(this.buttonSaveFile_Click);
            // 
            // contextMenuStripListView
            // 
            this.contextMenuStripListView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemClear});
            this.contextMenuStripListView.Name = "contextMenuStrip1";
            this.contextMenuStripListView.Size = new System.Drawing.Size(106, 26);
            // 
            // ToolStripMenuItemClear
            // 
            this.ToolStripMenuItemClear.Name = "ToolStripMenuItemClear";
            this.ToolStripMenuItemClear.Size = new System.Drawing.Size(105, 22);
            this.ToolStripMenuItemClear.Text = "Rensa";
            this.ToolStripMenuItemClear.Click += new System.EventHandler(this.ToolStripMenuItemClear_Click);
            // 
            // groupBoxPrint
            // 
            this.groupBoxPrint.Controls.Add(this.checkBoxVerification);
            this.groupBoxPrint.Controls.Add(this.checkBoxPrintFileSecondPage);
            this.groupBoxPrint.Controls.Add(this.checkBoxPrintSecondPage);
            this.groupBoxPrint.Location = new System.Drawing.Point(12, 122);
            this.groupBoxPrint.Name = "groupBoxPrint";
            this.groupBoxPrint.Size = new System.Drawing.Size(449, 61);
            this.groupBoxPrint.TabIndex = 2;
            this.groupBoxPrint.TabStop = false;
            this.groupBoxPrint.Text = "Utskrift";
            // 
            // checkBoxVerification
            // 
            this.checkBoxVerification.AutoSize = true;
            this.checkBoxVerification.Location = new System.Drawing.Point(259, 18);
            this.checkBoxVerification.Name = "checkBoxVerification";
            this.checkBoxVerification.Size = new System.Drawing.Size(78, 17);
            this.checkBoxVerification.TabIndex = 2;
            this.checkBoxVerification.Text = "Verifikation";
            this.checkBoxVerification.UseVisualStyleBackColor = true;
            this.checkBoxVerification.CheckedChanged += new System.EventHandler(this.checkBoxVerification_CheckedChanged);
            // 
            // checkBoxPrintFileSecondPage
            // 
            this.checkBoxPrintFileSecondPage.AutoSize = true;
            this.checkBoxPrintFileSecondPage.Location = new System.Drawing.Point(6, 41);
            this.checkBoxPrintFileSecondPage.Name = "checkBoxPrintFileSecondPage";
            this.checkBoxPrintFileSecondPage.Size = new System.Drawing.Size(127, 17);
            this.checkBoxPrintFileSecondPage.TabIndex = 1;
            this.checkBoxPrintFileSecondPage.Text = "Spara fil med baksida";
            this.checkBoxPrintFileSecondPage.UseVisualStyleBackColor = true;
            // 
            // checkBoxPrintSecondPage
            // 
            this.checkBoxPrintSecondPage.AutoSize = true;
            this.checkBoxPrintSecondPage.Location = new System.Drawing.Point(6, 18);
            this.checkBoxPrintSecondPage.Name = "checkBoxPrintSecondPage";
            this.checkBoxPrintSecondPage.Size = new System.Drawing.Size(125, 17);
            this.checkBoxPrintSecondPage.TabIndex = 0;
            this.checkBoxPrintSecondPage.Text = "Skriv ut med baksida";
            this.checkBoxPrintSecondPage.UseVisualStyleBackColor = true;
            // 
            // buttonEmail
            // 
            this.buttonEmail.Location = new System.Drawing.Point(234, 471);
            this.buttonEmail.Name = "buttonEmail";
            this.buttonEmail.Size = new System.Drawing.Size(105, 23);
            this.buttonEmail.TabIndex = 8;
            this.buttonEmail.Text = "Sänd Fil";
            this.buttonEmail.UseVisualStyleBackColor = true;
            this.buttonEmail.Click += new System.EventHandler(this.buttonEmail_Click);
            // 
            // buttonXml
            // 
            this.buttonXml.Location = new System.Drawing.Point(123, 500);
            this.buttonXml.Name = "buttonXml";
            this.buttonXml.Size = new System.Drawing.Size(105, 23);
            this.buttonXml.TabIndex = 11;
            this.buttonXml.Text = "e-Faktura";
            this.buttonXml.UseVisualStyleBackColor = true;
            this.buttonXml.Click += new System.EventHandler(this.buttonXml_Click);
            // 
            // buttonEmailXml
            // 
            this.buttonEmailXml.Location = new System.Drawing.Point(234, 500);
            this.buttonEmailXml.Name = "buttonEmailXml";
            this.buttonEmailXml.Size = new System.Drawing.Size(105, 23);
            this.buttonEmailXml.TabIndex = 12;
            this.buttonEmailXml.Text = "Sänd e-Faktura";
            this.buttonEmailXml.UseVisualStyleBackColor = true;
            this.buttonEmailXml.Click += new System.EventHandler(this.buttonEmailXml_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 528);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(832, 22);
            this.statusStrip1.TabIndex = 13;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(112, 17);
            this.toolStripStatusLabel.Text = "toolStripStatusLabel";
            // 
            // PrintBill
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(832, 550);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.buttonEmailXml);
            this.Controls.Add(this.buttonXml);
            this.Controls.Add(this.buttonEmail);
            this.Controls.Add(this.groupBoxPrint);
            this.Controls.Add(this.groupBoxAdvanced);
            this.Controls.Add(this.groupBoxBill);
            this.Controls.Add(this.buttonSaveFile);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.groupBoxType);
            this.Controls.Add(this.groupBoxCompany);
            this.Controls.Add(this.groupBoxUpdate);
            this.Controls.Add(this.buttonAdvanced);
            this.Controls.Add(this.buttonPrint);
            this.Name = "PrintBill";
            this.ShowIcon = false;
            this.Text = "Skriv ut";
            this.Activated += new System.EventHandler(this.PrintBill_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrintBill_FormClosing);
            this.Load += new System.EventHandler(this.PrintBill_Load);
            this.SizeChanged += new System.EventHandler(this.PrintBill_SizeChanged);
            this.groupBoxCompany.ResumeLayout(false);
            this.groupBoxBill.ResumeLayout(false);
            this.groupBoxBill.PerformLayout();
            this.groupBoxType.ResumeLayout(false);
            this.groupBoxUpdate.ResumeLayout(false);
            this.groupBoxUpdate.PerformLayout();
            this.groupBoxAdvanced.ResumeLayout(false);
            this.groupBoxAdvanced.PerformLayout();
            this.contextMenuStripListView.ResumeLayout(false);
            this.groupBoxPrint.ResumeLayout(false);
            this.groupBoxPrint.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
