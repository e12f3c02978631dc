using System;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class DatabaseSettings : Form
    {
        /// <summary>
        /// Builds all four tabs; number, text and option fields share change handlers.
        /// </summary>
        private void InitializeComponent()
        {
            groupBox2 = new GroupBox();
            checkBoxCustomerNumberGenerate = new CheckBox();
            labelCustomerNumberIncreament = new Label();
            numericUpDownCustomerNumberIncreament = new NumericUpDown();
            textBoxCustomerNumberMin = new TextBox();
            labelCustomerNumberMin = new Label();
            groupBoxPriceGroup = new GroupBox();
            labelPriceGroup5 = new Label();
            labelPriceGroup4 = new Label();
            labelPriceGroup3 = new Label();
            labelPriceGroup2 = new Label();
            labelPriceGroup1 = new Label();
            textBoxPriceGroup5 = new TextBox();
            textBoxPriceGroup4 = new TextBox();
            textBoxPriceGroup3 = new TextBox();
            textBoxPriceGroup2 = new TextBox();
            textBoxPriceGroup1 = new TextBox();
            groupBoxOrderNumber = new GroupBox();
            labelFeeNumberIncreament = new Label();
            numericUpDownFeeNumberIncreament = new NumericUpDown();
            textBoxFeeNumberMin = new TextBox();
            labelFeeNumberMin = new Label();
            labelAgreementNumberIncreament = new Label();
            numericUpDownAgreementNumberIncreament = new NumericUpDown();
            textBoxAgreementNumberMin = new TextBox();
            labelAgreementNumberMin = new Label();
            labelorderNumberIncreament = new Label();
            numericUpDownOrderNumberIncreament = new NumericUpDown();
            checkBoxOrderNumberSeparate = new CheckBox();
            textBoxOrderNumberMin = new TextBox();
            labelOrderNumberMin = new Label();
            groupBoxCreditBillNumber = new GroupBox();
            numericUpDownCreditBillNumberIncreament = new NumericUpDown();
            textBoxCreditBillNumberMin = new TextBox();
            labelCreditBillNumberIncreament = new Label();
            labelCreditBillNumberMin = new Label();
            groupBoxBillRemind = new GroupBox();
            textBoxBillRemindUpdate = new TextBox();
            checkBoxBillRemindUpdate = new CheckBox();
            checkBoxBillRemindRebill = new CheckBox();
            checkBoxBillRemind = new CheckBox();
            numericUpDownBillRemindFee = new NumericUpDown();
            labelBillRemindFee = new Label();
            numericUpDownBillRemindMax = new NumericUpDown();
            labelBillRemindMax = new Label();
            groupBoxBillNumber = new GroupBox();
            labelBillNumberIncreament = new Label();
            numericUpDownBillNumberIncreament = new NumericUpDown();
            textBoxBillNumberMin = new TextBox();
            labelBillNumberMin = new Label();
            tabControl1 = new TabControl();
            tabPage1 = new TabPage();
            groupBoxCustomerFile = new GroupBox();
            buttonCustomerFileBrowse = new Button();
            radioButtonCustomerFileFolder = new RadioButton();
            radioButtonCustomerFileDatabase = new RadioButton();
            radioButtonCustomerFileNone = new RadioButton();
            textBoxCustomerFileFolder = new TextBox();
            tabPage2 = new TabPage();
            groupBoxOfferNumber = new GroupBox();
            labelOfferNumberIncrement = new Label();
            numericUpDownOfferNumberIncrement = new NumericUpDown();
            textBoxOfferNumberMin = new TextBox();
            labelOfferNumberMin = new Label();
            tabPage3 = new TabPage();
            tabPage4 = new TabPage();
            groupBoxNoteFile = new GroupBox();
            buttonNoteFileBrowse = new Button();
            radioButtonNoteFileFolder = new RadioButton();
            radioButtonNoteFileDatabase = new RadioButton();
            radioButtonNoteFileNone = new RadioButton();
            textBoxNoteFileFolder = new TextBox();
            groupBoxTicket = new GroupBox();
            labelTicketNumberIncreament = new Label();
            numericUpDownTicketNumberIncreament = new NumericUpDown();
            textBoxTicketNumberMin = new TextBox();
            labelTicketNumberMin = new Label();
            buttonCancel = new Button();
            buttonOK = new Button();
            folderBrowserDialog = new FolderBrowserDialog();
            button1 = new Button();
            groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDownCustomerNumberIncreament).BeginInit();
            groupBoxPriceGroup.SuspendLayout();
            groupBoxOrderNumber.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDownFeeNumberIncreament).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownAgreementNumberIncreament).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownOrderNumberIncreament).BeginInit();
            groupBoxCreditBillNumber.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDownCreditBillNumberIncreament).BeginInit();
            groupBoxBillRemind.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDownBillRemindFee).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownBillRemindMax).BeginInit();
            groupBoxBillNumber.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDownBillNumberIncreament).BeginInit();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            groupBoxCustomerFile.SuspendLayout();
            tabPage2.SuspendLayout();
            groupBoxOfferNumber.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDownOfferNumberIncrement).BeginInit();
            tabPage3.SuspendLayout();
            tabPage4.SuspendLayout();
            groupBoxNoteFile.SuspendLayout();
            groupBoxTicket.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDownTicketNumberIncreament).BeginInit();
            SuspendLayout();
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(checkBoxCustomerNumberGenerate);
            groupBox2.Controls.Add(labelCustomerNumberIncreament);
            groupBox2.Controls.Add(numericUpDownCustomerNumberIncreament);
            groupBox2.Controls.Add(textBoxCustomerNumberMin);
            groupBox2.Controls.Add(labelCustomerNumberMin);
            groupBox2.Location = new System.Drawing.Point(136, 19);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(242, 105);
            groupBox2.TabIndex = 0;
            groupBox2.TabStop = false;
            groupBox2.Text = "Kundnummer";
            // 
            // checkBoxCustomerNumberGenerate
            // 
            checkBoxCustomerNumberGenerate.AutoSize = true;
            checkBoxCustomerNumberGenerate.ImeMode = ImeMode.NoControl;
            checkBoxCustomerNumberGenerate.Location = new System.Drawing.Point(9, 78);
            checkBoxCustomerNumberGenerate.Name = "checkBoxCustomerNumberGenerate";
            checkBoxCustomerNumberGenerate.Size = new System.Drawing.Size(191, 17);
            checkBoxCustomerNumberGenerate.TabIndex = 4;
            checkBoxCustomerNumberGenerate.Text = "Generera kundnummer automatiskt";
            checkBoxCustomerNumberGenerate.UseVisualStyleBackColor = true;
            checkBoxCustomerNumberGenerate.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
            // 
            // labelCustomerNumberIncreament
            // 
            labelCustomerNumberIncreament.AutoSize = true;
            labelCustomerNumberIncreament.ImeMode = ImeMode.NoControl;
            labelCustomerNumberIncreament.Location = new System.Drawing.Point(6, 54);
            labelCustomerNumberIncreament.Name = "labelCustomerNumberIncreament";
            labelCustomerNumberIncreament.Size = new System.Drawing.Size(50, 13);
            labelCustomerNumberIncreament.TabIndex = 2;
            labelCustomerNumberIncreament.Text = "Öka med";
            // 
            // numericUpDownCustomerNumberIncreament
            // 
            numericUpDownCustomerNumberIncreament.Location = new System.Drawing.Point(139, 52);
            numericUpDownCustomerNumberIncreament.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            numericUpDownCustomerNumberIncreament.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownCustomerNumberIncreament.Name = "numericUpDownCustomerNumberIncreament";
            numericUpDownCustomerNumberIncreament.Size = new System.Drawing.Size(54, 20);
            numericUpDownCustomerNumberIncreament.TabIndex = 3;
            numericUpDownCustomerNumberIncreament.Value = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownCustomerNumberIncreament.ValueChanged += new EventHandler(numericUpDown_ValueChanged);
            // 
            // textBoxCustomerNumberMin
            // 
            textBoxCustomerNumberMin.Location = new System.Drawing.Point(139, 26);
            textBoxCustomerNumberMin.MaxLength = 10;
            textBoxCustomerNumberMin.Name = "textBoxCustomerNumberMin";
            textBoxCustomerNumberMin.Size = new System.Drawing.Size(88, 20);
            textBoxCustomerNumberMin.TabIndex = 1;
            textBoxCustomerNumberMin.Text = "1";
            textBoxCustomerNumberMin.TextChanged += new EventHandler(textBox_TextChanged);
            textBoxCustomerNumberMin.Leave += new EventHandler(controlBoxInt_Leave);
            // 
            // labelCustomerNumberMin
            // 
            labelCustomerNumberMin.AutoSize = true;
            labelCustomerNumberMin.ImeMode = ImeMode.NoControl;
            labelCustomerNumberMin.Location = new System.Drawing.Point(6, 29);
            labelCustomerNumberMin.Name = "labelCustomerNumberMin";
            labelCustomerNumberMin.Size = new System.Drawing.Size(103, 13);
            labelCustomerNumberMin.TabIndex = 0;
            labelCustomerNumberMin.Text = "Minsta Kundnummer";
            // 
            // groupBoxPriceGroup
            // 
            groupBoxPriceGroup.Controls.Add(labelPriceGroup5);
            groupBoxPriceGroup.Controls.Add(labelPriceGroup4);
            groupBoxPriceGroup.Controls.Add(labelPriceGroup3);
            groupBoxPriceGroup.Controls.Add(labelPriceGroup2);
            groupBoxPriceGroup.Controls.Add(labelPriceGroup1);
            groupBoxPriceGroup.Controls.Add(textBoxPriceGroup5);
            groupBoxPriceGroup.Controls.Add(textBoxPriceGroup4);
            groupBoxPriceGroup.Controls.Add(textBoxPriceGroup3);
            groupBoxPriceGroup.Controls.Add(textBoxPriceGroup2);
            groupBoxPriceGroup.Controls.Add(textBoxPriceGroup1);
            groupBoxPriceGroup.Location = new System.Drawing.Point(112, 130);
            groupBoxPriceGroup.Name = "groupBoxPriceGroup";
            groupBoxPriceGroup.Size = new System.Drawing.Size(284, 163);
            groupBoxPriceGroup.TabIndex = 1;
            groupBoxPriceGroup.TabStop = false;
            groupBoxPriceGroup.Text = "Namn på Prisgrupper";
            // 
            // labelPriceGroup5
            // 
            labelPriceGroup5.AutoSize = true;
            labelPriceGroup5.ImeMode = ImeMode.NoControl;
            labelPriceGroup5.Location = new System.Drawing.Point(6, 133);
            labelPriceGroup5.Name = "labelPriceGroup5";
            labelPriceGroup5.Size = new System.Drawing.Size(60, 13);
            labelPriceGroup5.TabIndex = 8;
            labelPriceGroup5.Text = "Prisgrupp 5";
            // 
            // labelPriceGroup4
            // 
            labelPriceGroup4.AutoSize = true;
            labelPriceGroup4.ImeMode = ImeMode.NoControl;
            labelPriceGroup4.Location = new System.Drawing.Point(6, 107);
            labelPriceGroup4.Name = "labelPriceGroup4";
            labelPriceGroup4.Size = new System.Drawing.Size(61, 13);
            labelPriceGroup4.TabIndex = 6;
            labelPriceGroup4.Text = "Pridgrupp 4";
            // 
            // labelPriceGroup3
            // 
            labelPriceGroup3.AutoSize = true;
            labelPriceGroup3.ImeMode = ImeMode.NoControl;
            labelPriceGroup3.Location = new System.Drawing.Point(6, 81);
            labelPriceGroup3.Name = "labelPriceGroup3";
            labelPriceGroup3.Size = new System.Drawing.Size(60, 13);
            labelPriceGroup3.TabIndex = 4;
            labelPriceGroup3.Text = "Prisgrupp 3";
            // 
            // labelPriceGroup2
            // 
            labelPriceGroup2.AutoSize = true;
            labelPriceGroup2.ImeMode = ImeMode.NoControl;
            labelPriceGroup2.Location = new System.Drawing.Point(6, 55);
            labelPriceGroup2.Name = "labelPriceGroup2";
            labelPriceGroup2.Size = new System.Drawing.Size(60, 13);
            labelPriceGroup2.TabIndex = 2;
            labelPriceGroup2.Text = "Prisgrupp 2";
            // 
            // labelPriceGroup1
            // 
            labelPriceGroup1.AutoSize = true;
            labelPriceGroup1.ImeMode = ImeMode.NoControl;
            labelPriceGroup1.Location = new System.Drawing.Point(6, 29);
            labelPriceGroup1.Name = "labelPriceGroup1";
            labelPriceGroup1.Size = new System.Drawing.Size(60, 13);
            labelPriceGroup1.TabIndex = 0;
            labelPriceGroup1.Text = "Prisgrupp 1";
            // 
            // textBoxPriceGroup5
            // 
            textBoxPriceGroup5.Location = new System.Drawing.Point(90, 130);
            textBoxPriceGroup5.MaxLength = 50;
            textBoxPriceGroup5.Name = "textBoxPriceGroup5";
            textBoxPriceGroup5.Size = new System.Drawing.Size(188, 20);
            textBoxPriceGroup5.TabIndex = 9;
            textBoxPriceGroup5.TextChanged += new EventHandler(textBox_TextChanged);
            textBoxPriceGroup5.Leave += new EventHandler(controlBoxText_Leave);
            // 
            // textBoxPriceGroup4
            // 
            textBoxPriceGroup4.Location = new System.Drawing.Point(90, 104);
            textBoxPriceGroup4.MaxLength = 50;
            textBoxPriceGroup4.Name = "textBoxPriceGroup4";
            textBoxPriceGroup4.Size = new System.Drawing.Size(188, 20);
            textBoxPriceGroup4.TabIndex = 7;
            textBoxPriceGroup4.TextChanged += new EventHandler(textBox_TextChanged);
            textBoxPriceGroup4.Leave += new EventHandler(controlBoxText_Leave);
            // 
            // textBoxPriceGroup3
            // 
            textBoxPriceGroup3.Location = new System.Drawing.Point(90, 78);
            textBoxPriceGroup3.MaxLength = 50;
            textBoxPriceGroup3.Name = "textBoxPriceGroup3";
            textBoxPriceGroup3.Size = new System.Drawing.Size(188, 20);
            textBoxPriceGroup3.TabIndex = 5;
            textBoxPriceGroup3.TextChanged += new EventHandler(textBox_TextChanged);
            textBoxPriceGroup3.Leave += new EventHandler(controlBoxText_Leave);
            // 
            // textBoxPriceGroup2
            // 
            textBoxPriceGroup2.Location = new System.Drawing.Point(90, 52);
            textBoxPriceGroup2.MaxLength = 50;
            textBoxPriceGroup2.Name = "textBoxPriceGroup2";
            textBoxPriceGroup2.Size = new System.Drawing.Size(188, 20);
            textBoxPriceGroup2.TabIndex = 3;
            textBoxPriceGroup2.TextChanged += new EventHandler(textBox_TextChanged);
            textBoxPriceGroup2.Leave += new EventHandler(controlBoxText_Leave);
            // 
            // textBoxPriceGroup1
            // 
            textBoxPriceGroup1.Location = new System.Drawing.Point(90, 26);
            textBoxPriceGroup1.MaxLength = 50;
            textBoxPriceGroup1.Name = "textBoxPriceGroup1";
            textBoxPriceGroup1.Size = new System.Drawing.Size(188, 20);
            textBoxPriceGroup1.TabIndex = 1;
            textBoxPriceGroup1.Text = "PG1";
            textBoxPriceGroup1.TextChanged += new EventHandler(textBox_TextChanged);
            textBoxPriceGroup1.Leave += new EventHandler(controlBoxText_Leave);
            // 
            // groupBoxOrderNumber
            // 
            groupBoxOrderNumber.Controls.Add(labelFeeNumberIncreament);
            groupBoxOrderNumber.Controls.Add(numericUpDownFeeNumberIncreament);
            groupBoxOrderNumber.Controls.Add(textBoxFeeNumberMin);
            groupBoxOrderNumber.Controls.Add(labelFeeNumberMin);
            groupBoxOrderNumber.Controls.Add(labelAgreementNumberIncreament);
            groupBoxOrderNumber.Controls.Add(numericUpDownAgreementNumberIncreament);
            groupBoxOrderNumber.Controls.Add(textBoxAgreementNumberMin);
            groupBoxOrderNumber.Controls.Add(labelAgreementNumberMin);
            groupBoxOrderNumber.Controls.Add(labelorderNumberIncreament);
            groupBoxOrderNumber.Controls.Add(numericUpDownOrderNumberIncreament);
            groupBoxOrderNumber.Controls.Add(checkBoxOrderNumberSeparate);
            groupBoxOrderNumber.Controls.Add(textBoxOrderNumberMin);
            groupBoxOrderNumber.Controls.Add(labelOrderNumberMin);
            groupBoxOrderNumber.Location = new System.Drawing.Point(112, 141);
            groupBoxOrderNumber.Name = "groupBoxOrderNumber";
            groupBoxOrderNumber.Size = new System.Drawing.Size(291, 212);
            groupBoxOrderNumber.TabIndex = 1;
            groupBoxOrderNumber.TabStop = false;
            groupBoxOrderNumber.Text = "Artikelordernummer";
            // 
            // labelFeeNumberIncreament
            // 
            labelFeeNumberIncreament.AutoSize = true;
            labelFeeNumberIncreament.ImeMode = ImeMode.NoControl;
            labelFeeNumberIncreament.Location = new System.Drawing.Point(6, 181);
            labelFeeNumberIncreament.Name = "labelFeeNumberIncreament";
            labelFeeNumberIncreament.Size = new System.Drawing.Size(50, 13);
            labelFeeNumberIncreament.TabIndex = 11;
            labelFeeNumberIncreament.Text = "Öka med";
            // 
            // numericUpDownFeeNumberIncreament
            // 
            numericUpDownFeeNumberIncreament.Location = new System.Drawing.Point(191, 179);
            numericUpDownFeeNumberIncreament.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            numericUpDownFeeNumberIncreament.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownFeeNumberIncreament.Name = "numericUpDownFeeNumberIncreament";
            numericUpDownFeeNumberIncreament.Size = new System.Drawing.Size(54, 20);
            numericUpDownFeeNumberIncreament.TabIndex = 12;
            numericUpDownFeeNumberIncreament.Value = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownFeeNumberIncreament.ValueChanged += new EventHandler(numericUpDown_ValueChanged);
            // 
            // textBoxFeeNumberMin
            // 
            textBoxFeeNumberMin.Location = new System.Drawing.Point(191, 153);
            textBoxFeeNumberMin.MaxLength = 10;
            textBoxFeeNumberMin.Name = "textBoxFeeNumberMin";
            textBoxFeeNumberMin.Size = new System.Drawing.Size(94, 20);
            textBoxFeeNumberMin.TabIndex = 10;
            textBoxFeeNumberMin.Text = "1";
            textBoxFeeNumberMin.TextChanged += new EventHandler(textBox_TextChanged);
            textBoxFeeNumberMin.Leave += new EventHandler(controlBoxInt_Leave);
            // 
            // labelFeeNumberMin
            // 
            labelFeeNumberMin.AutoSize = true;
            labelFeeNumberMin.ImeMode = ImeMode.NoControl;
            labelFeeNumberMin.Location = new System.Drawing.Point(6, 156);
            labelFeeNumberMin.Name = "labelFeeNumberMin";
            labelFeeNumberMin.Size = new System.Drawing.Size(155, 13);
            labelFeeNumberMin.TabIndex = 9;
            labelFeeNumberMin.Text = "Minsta ordernummer för avgifter";
            // 
            // labelAgreementNumberIncreament
            // 
            labelAgreementNumberIncreament.AutoSize = true;
            labelAgreementNumberIncreament.ImeMode = ImeMode.NoControl;
            labelAgreementNumberIncreament.Location = new System.Drawing.Point(6, 129);
            labelAgreementNumberIncreament.Name = "labelAgreementNumberIncreament";
            labelAgreementNumberIncreament.Size = new System.Drawing.Size(50, 13);
            labelAgreementNumberIncreament.TabIndex = 7;
            labelAgreementNumberIncreament.Text = "Öka med";
            // 
            // numericUpDownAgreementNumberIncreament
            // 
            numericUpDownAgreementNumberIncreament.Location = new System.Drawing.Point(191, 127);
            numericUpDownAgreementNumberIncreament.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            numericUpDownAgreementNumberIncreament.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownAgreementNumberIncreament.Name = "numericUpDownAgreementNumberIncreament";
            numericUpDownAgreementNumberIncreament.Size = new System.Drawing.Size(54, 20);
            numericUpDownAgreementNumberIncreament.TabIndex = 8;
            numericUpDownAgreementNumberIncreament.Value = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownAgreementNumberIncreament.ValueChanged += new EventHandler(numericUpDown_ValueChanged);
            // 
            // textBoxAgreementNumberMin
            // 
            textBoxAgreementNumberMin.Location = new System.Drawing.Point(191, 101);
            textBoxAgreementNumberMin.MaxLength = 10;
            textBoxAgreementNumberMin.Name = "textBoxAgreementNumberMin";
            textBoxAgreementNumberMin.Size = new System.Drawing.Size(94, 20);
            textBoxAgreementNumberMin.TabIndex = 6;
            textBoxAgreementNumberMin.Text = "1";
            textBoxAgreementNumberMin.TextChanged += new EventHandler(textBox_TextChanged);
            textBoxAgreementNumberMin.Leave += new EventHandler(controlBoxInt_Leave);
            // 
            // labelAgreementNumberMin
            // 
            labelAgreementNumberMin.AutoSize = true;
            labelAgreementNumberMin.ImeMode = ImeMode.NoControl;
            labelAgreementNumberMin.Location = new System.Drawing.Point(6, 104);
            labelAgreementNumberMin.Name = "labelAgreementNumberMin";
            labelAgreementNumberMin.Size = new System.Drawing.Size(143, 13);
            labelAgreementNumberMin.TabIndex = 5;
            labelAgreementNumberMin.Text = "Minsta ordernummer för avtal";
            // 
            // labelorderNumberIncreament
            // 
            labelorderNumberIncreament.AutoSize = true;
            labelorderNumberIncreament.ImeMode = ImeMode.NoControl;
            labelorderNumberIncreament.Location = new System.Drawing.Point(6, 54);
            labelorderNumberIncreament.Name = "labelorderNumberIncreament";
            labelorderNumberIncreament.Size = new System.Drawing.Size(50, 13);
            labelorderNumberIncreament.TabIndex = 2;
            labelorderNumberIncreament.Text = "Öka med";
            // 
            // numericUpDownOrderNumberIncreament
            // 
            numericUpDownOrderNumberIncreament.Location = new System.Drawing.Point(191, 52);
            numericUpDownOrderNumberIncreament.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            numericUpDownOrderNumberIncreament.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownOrderNumberIncreament.Name = "numericUpDownOrderNumberIncreament";
            numericUpDownOrderNumberIncreament.Size = new System.Drawing.Size(54, 20);
            numericUpDownOrderNumberIncreament.TabIndex = 3;
            numericUpDownOrderNumberIncreament.Value = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownOrderNumberIncreament.ValueChanged += new EventHandler(numericUpDown_ValueChanged);
            // 
            // checkBoxOrderNumberSeparate
            // 
            checkBoxOrderNumberSeparate.AutoSize = true;
            checkBoxOrderNumberSeparate.ImeMode = ImeMode.NoControl;
            checkBoxOrderNumberSeparate.Location = new System.Drawing.Point(9, 78);
            checkBoxOrderNumberSeparate.Name = "checkBoxOrderNumberSeparate";
            checkBoxOrderNumberSeparate.Size = new System.Drawing.Size(263, 17);
            checkBoxOrderNumberSeparate.TabIndex = 4;
            checkBoxOrderNumberSeparate.Text = "Använd separat ordernummersystem för olika typer";
            checkBoxOrderNumberSeparate.UseVisualStyleBackColor = true;
            checkBoxOrderNumberSeparate.CheckedChanged += new EventHandler(checkBoxOrderNumberSeparate_CheckedChanged);
            // 
            // textBoxOrderNumberMin
            // 
            textBoxOrderNumberMin.Location = new System.Drawing.Point(191, 26);
            textBoxOrderNumberMin.MaxLength = 10;
            textBoxOrderNumberMin.Name = "textBoxOrderNumberMin";
            textBoxOrderNumberMin.Size = new System.Drawing.Size(94, 20);
            textBoxOrderNumberMin.TabIndex = 1;
            textBoxOrderNumberMin.Text = "1";
            textBoxOrderNumberMin.TextChanged += new EventHandler(textBox_TextChanged);
            textBoxOrderNumberMin.Leave += new EventHandler(controlBoxInt_Leave);
            // 
            // labelOrderNumberMin
            // 
            labelOrderNumberMin.AutoSize = true;
            labelOrderNumberMin.ImeMode = ImeMode.NoControl;
            labelOrderNumberMin.Location = new System.Drawing.Point(6, 29);
            labelOrderNumberMin.Name = "labelOrderNumberMin";
            labelOrderNumberMin.Size = new System.Drawing.Size(130, 13);
            labelOrderNumberMin.TabIndex = 0;
            labelOrderNumberMin.Text = "Minsta artikelordernummer";
            // 
            // groupBoxCreditBillNumber
            // 
            groupBoxCreditBillNumber.Controls.Add(numericUpDownCreditBillNumberIncreament);
            groupBoxCreditBillNumber.Controls.Add(textBoxCreditBillNumberMin);
            groupBoxCreditBillNumber.Controls.Add(labelCreditBillNumberIncreament);
            groupBoxCreditBillNumber.Controls.Add(labelCreditBillNumberMin);
            groupBoxCreditBillNumber.Location = new System.Drawing.Point(114, 130);
            groupBoxCreditBillNumber.Name = "groupBoxCreditBillNumber";
            groupBoxCreditBillNumber.Size = new System.Drawing.Size(282, 80);
            groupBoxCreditBillNumber.TabIndex = 1;
            groupBoxCreditBillNumber.TabStop = false;
            groupBoxCreditBillNumber.Text = "Kreditfakturanummer";
            // 
            // numericUpDownCreditBillNumberIncreament
            // 
            numericUpDownCreditBillNumberIncreament.Location = new System.Drawing.Point(176, 48);
            numericUpDownCreditBillNumberIncreament.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            numericUpDownCreditBillNumberIncreament.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownCreditBillNumberIncreament.Name = "numericUpDownCreditBillNumberIncreament";
            numericUpDownCreditBillNumberIncreament.Size = new System.Drawing.Size(54, 20);
            numericUpDownCreditBillNumberIncreament.TabIndex = 3;
            numericUpDownCreditBillNumberIncreament.Value = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownCreditBillNumberIncreament.ValueChanged += new EventHandler(numericUpDown_ValueChanged);
            // 
            // textBoxCreditBillNumberMin
            // 
            textBoxCreditBillNumberMin.Location = new System.Drawing.Point(176, 22);
            textBoxCreditBillNumberMin.MaxLength = 10;
            textBoxCreditBillNumberMin.Name = "textBoxCreditBillNumberMin";
            textBoxCreditBillNumberMin.Size = new System.Drawing.Size(100, 20);
            textBoxCreditBillNumberMin.TabIndex = 1;
            textBoxCreditBillNumberMin.Text = "1";
            textBoxCreditBillNumberMin.TextChanged += new EventHandler(textBox_TextChanged);
            textBoxCreditBillNumberMin.Leave += new EventHandler(controlBoxInt_Leave);
            // 
            // labelCreditBillNumberIncreament
            // 
            labelCreditBillNumberIncreament.AutoSize = true;
            labelCreditBillNumberIncreament.ImeMode = ImeMode.NoControl;
            labelCreditBillNumberIncreament.Location = new System.Drawing.Point(6, 50);
            labelCreditBillNumberIncreament.Name = "labelCreditBillNumberIncreament";
            labelCreditBillNumberIncreament.Size = new System.Drawing.Size(50, 13);
            labelCreditBillNumberIncreament.TabIndex = 2;
            labelCreditBillNumberIncreament.Text = "Öka med";
            // 
            // labelCreditBillNumberMin
            // 
            labelCreditBillNumberMin.AutoSize = true;
            labelCreditBillNumberMin.ImeMode = ImeMode.NoControl;
            labelCreditBillNumberMin.Location = new System.Drawing.Point(6, 25);
            labelCreditBillNumberMin.Name = "labelCreditBillNumberMin";
            labelCreditBillNumberMin.Size = new System.Drawing.Size(137, 13);
            labelCreditBillNumberMin.TabIndex = 0;
            labelCreditBillNumberMin.Text = "Minsta kreditfakturanummer";
            // 
            // groupBoxBillRemind
            // 
            groupBoxBillRemind.Controls.Add(textBoxBillRemindUpdate);
            groupBoxBillRemind.Controls.Add(checkBoxBillRemindUpdate);
            groupBoxBillRemind.Controls.Add(checkBoxBillRemindRebill);
            groupBoxBillRemind.Controls.Add(checkBoxBillRemind);
            groupBoxBillRemind.Controls.Add(numericUpDownBillRemindFee);
            groupBoxBillRemind.Controls.Add(labelBillRemindFee);
            groupBoxBillRemind.Controls.Add(numericUpDownBillRemindMax);
            groupBoxBillRemind.Controls.Add(labelBillRemindMax);
            groupBoxBillRemind.Location = new System.Drawing.Point(24, 216);
            groupBoxBillRemind.Name = "groupBoxBillRemind";
            groupBoxBillRemind.Size = new System.Drawing.Size(468, 160);
            groupBoxBillRemind.TabIndex = 2;
            groupBoxBillRemind.TabStop = false;
            groupBoxBillRemind.Text = "Påminnelse";
            // 
            // textBoxBillRemindUpdate
            // 
            textBoxBillRemindUpdate.Location = new System.Drawing.Point(200, 126);
            textBoxBillRemindUpdate.MaxLength = 100;
            textBoxBillRemindUpdate.Name = "textBoxBillRemindUpdate";
            textBoxBillRemindUpdate.Size = new System.Drawing.Size(262, 20);
            textBoxBillRemindUpdate.TabIndex = 7;
            textBoxBillRemindUpdate.TextChanged += new EventHandler(textBox_TextChanged);
            textBoxBillRemindUpdate.Leave += new EventHandler(controlBoxText_Leave);
            // 
            // checkBoxBillRemindUpdate
            // 
            checkBoxBillRemindUpdate.AutoSize = true;
            checkBoxBillRemindUpdate.ImeMode = ImeMode.NoControl;
            checkBoxBillRemindUpdate.Location = new System.Drawing.Point(27, 128);
            checkBoxBillRemindUpdate.Name = "checkBoxBillRemindUpdate";
            checkBoxBillRemindUpdate.Size = new System.Drawing.Size(133, 17);
            checkBoxBillRemindUpdate.TabIndex = 6;
            checkBoxBillRemindUpdate.Text = "Uppdatera beskrivning";
            checkBoxBillRemindUpdate.UseVisualStyleBackColor = true;
            checkBoxBillRemindUpdate.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
            // 
            // checkBoxBillRemindRebill
            // 
            checkBoxBillRemindRebill.AutoSize = true;
            checkBoxBillRemindRebill.ImeMode = ImeMode.NoControl;
            checkBoxBillRemindRebill.Location = new System.Drawing.Point(9, 105);
            checkBoxBillRemindRebill.Name = "checkBoxBillRemindRebill";
            checkBoxBillRemindRebill.Size = new System.Drawing.Size(166, 17);
            checkBoxBillRemindRebill.TabIndex = 5;
            checkBoxBillRemindRebill.Text = "Omfakturera obetalda avgifter";
            checkBoxBillRemindRebill.UseVisualStyleBackColor = true;
            checkBoxBillRemindRebill.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
            // 
            // checkBoxBillRemind
            // 
            checkBoxBillRemind.AutoSize = true;
            checkBoxBillRemind.ImeMode = ImeMode.NoControl;
            checkBoxBillRemind.Location = new System.Drawing.Point(9, 82);
            checkBoxBillRemind.Name = "checkBoxBillRemind";
            checkBoxBillRemind.Size = new System.Drawing.Size(218, 17);
            checkBoxBillRemind.TabIndex = 4;
            checkBoxBillRemind.Text = "Maximalt en påminnelseavgift per faktura";
            checkBoxBillRemind.UseVisualStyleBackColor = true;
            checkBoxBillRemind.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
            // 
            // numericUpDownBillRemindFee
            // 
            numericUpDownBillRemindFee.Location = new System.Drawing.Point(190, 52);
            numericUpDownBillRemindFee.Name = "numericUpDownBillRemindFee";
            numericUpDownBillRemindFee.Size = new System.Drawing.Size(54, 20);
            numericUpDownBillRemindFee.TabIndex = 3;
            numericUpDownBillRemindFee.ValueChanged += new EventHandler(numericUpDown_ValueChanged);
            // 
            // labelBillRemindFee
            // 
            labelBillRemindFee.AutoSize = true;
            labelBillRemindFee.ImeMode = ImeMode.NoControl;
            labelBillRemindFee.Location = new System.Drawing.Point(6, 54);
            labelBillRemindFee.Name = "labelBillRemindFee";
            labelBillRemindFee.Size = new System.Drawing.Size(145, 13);
            labelBillRemindFee.TabIndex = 2;
            labelBillRemindFee.Text = "Lägg till avgift vid påminnelse";
            // 
            // numericUpDownBillRemindMax
            // 
            numericUpDownBillRemindMax.Location = new System.Drawing.Point(190, 26);
            numericUpDownBillRemindMax.Name = "numericUpDownBillRemindMax";
            numericUpDownBillRemindMax.Size = new System.Drawing.Size(54, 20);
            numericUpDownBillRemindMax.TabIndex = 1;
            numericUpDownBillRemindMax.ValueChanged += new EventHandler(numericUpDown_ValueChanged);
            // 
            // labelBillRemindMax
            // 
            labelBillRemindMax.AutoSize = true;
            labelBillRemindMax.ImeMode = ImeMode.NoControl;
            labelBillRemindMax.Location = new System.Drawing.Point(6, 29);
            labelBillRemindMax.Name = "labelBillRemindMax";
            labelBillRemindMax.Size = new System.Drawing.Size(133, 13);
            labelBillRemindMax.TabIndex = 0;
            labelBillRemindMax.Text = "Maximalt antal påminnelser";
            // 
            // groupBoxBillNumber
            // 
            groupBoxBillNumber.Controls.Add(labelBillNumberIncreament);
            groupBoxBillNumber.Controls.Add(numericUpDownBillNumberIncreament);
            groupBoxBillNumber.Controls.Add(textBoxBillNumberMin);
            groupBoxBillNumber.Controls.Add(labelBillNumberMin);
            groupBoxBillNumber.Location = new System.Drawing.Point(114, 40);
            groupBoxBillNumber.Name = "groupBoxBillNumber";
            groupBoxBillNumber.Size = new System.Drawing.Size(282, 84);
            groupBoxBillNumber.TabIndex = 0;
            groupBoxBillNumber.TabStop = false;
            groupBoxBillNumber.Text = "Fakturanummer";
            // 
            // labelBillNumberIncreament
            // 
            labelBillNumberIncreament.AutoSize = true;
            labelBillNumberIncreament.ImeMode = ImeMode.NoControl;
            labelBillNumberIncreament.Location = new System.Drawing.Point(6, 54);
            labelBillNumberIncreament.Name = "labelBillNumberIncreament";
            labelBillNumberIncreament.Size = new System.Drawing.Size(50, 13);
            labelBillNumberIncreament.TabIndex = 2;
            labelBillNumberIncreament.Text = "Öka med";
            // 
            // numericUpDownBillNumberIncreament
            // 
            numericUpDownBillNumberIncreament.Location = new System.Drawing.Point(176, 52);
            numericUpDownBillNumberIncreament.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            numericUpDownBillNumberIncreament.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownBillNumberIncreament.Name = "numericUpDownBillNumberIncreament";
            numericUpDownBillNumberIncreament.Size = new System.Drawing.Size(54, 20);
            numericUpDownBillNumberIncreament.TabIndex = 3;
            numericUpDownBillNumberIncreament.Value = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownBillNumberIncreament.ValueChanged += new EventHandler(numericUpDown_ValueChanged);
            // 
            // textBoxBillNumberMin
            // 
            textBoxBillNumberMin.Location = new System.Drawing.Point(176, 26);
            textBoxBillNumberMin.MaxLength = 10;
            textBoxBillNumberMin.Name = "textBoxBillNumberMin";
            textBoxBillNumberMin.Size = new System.Drawing.Size(100, 20);
            textBoxBillNumberMin.TabIndex = 1;
            textBoxBillNumberMin.Text = "1";
            textBoxBillNumberMin.TextChanged += new EventHandler(textBox_TextChanged);
            textBoxBillNumberMin.Leave += new EventHandler(controlBoxInt_Leave);
            // 
            // labelBillNumberMin
            // 
            labelBillNumberMin.AutoSize = true;
            labelBillNumberMin.ImeMode = ImeMode.NoControl;
            labelBillNumberMin.Location = new System.Drawing.Point(6, 29);
            labelBillNumberMin.Name = "labelBillNumberMin";
            labelBillNumberMin.Size = new System.Drawing.Size(111, 13);
            labelBillNumberMin.TabIndex = 0;
            labelBillNumberMin.Text = "Minsta fakturanummer";
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Controls.Add(tabPage3);
            tabControl1.Controls.Add(tabPage4);
            tabControl1.Location = new System.Drawing.Point(12, 12);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new System.Drawing.Size(526, 440);
            tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(groupBoxCustomerFile);
            tabPage1.Controls.Add(groupBox2);
            tabPage1.Controls.Add(groupBoxPriceGroup);
            tabPage1.Location = new System.Drawing.Point(4, 22);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new System.Windows.Forms.Padding(3);
            tabPage1.Size = new System.Drawing.Size(518, 414);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Kund";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBoxCustomerFile
            // 
            groupBoxCustomerFile.Controls.Add(buttonCustomerFileBrowse);
            groupBoxCustomerFile.Controls.Add(radioButtonCustomerFileFolder);
            groupBoxCustomerFile.Controls.Add(radioButtonCustomerFileDatabase);
            groupBoxCustomerFile.Controls.Add(radioButtonCustomerFileNone);
            groupBoxCustomerFile.Controls.Add(textBoxCustomerFileFolder);
            groupBoxCustomerFile.Location = new System.Drawing.Point(21, 299);
            groupBoxCustomerFile.Name = "groupBoxCustomerFile";
            groupBoxCustomerFile.Size = new System.Drawing.Size(474, 97);
            groupBoxCustomerFile.TabIndex = 2;
            groupBoxCustomerFile.TabStop = false;
            groupBoxCustomerFile.Text = "Lagring av filer på kunder";
            // 
            // buttonCustomerFileBrowse
            // 
            buttonCustomerFileBrowse.Location = new System.Drawing.Point(393, 66);
            buttonCustomerFileBrowse.Name = "buttonCustomerFileBrowse";
            buttonCustomerFileBrowse.Size = new System.Drawing.Size(75, 23);
            buttonCustomerFileBrowse.TabIndex = 4;
            buttonCustomerFileBrowse.Text = "Bläddra";
            buttonCustomerFileBrowse.UseVisualStyleBackColor = true;
            buttonCustomerFileBrowse.Click += new EventHandler(buttonCustomerFileBrowse_Click);
            // 
            // radioButtonCustomerFileFolder
            // 
            radioButtonCustomerFileFolder.AutoSize = true;
            radioButtonCustomerFileFolder.Location = new System.Drawing.Point(10, 69);
            radioButtonCustomerFileFolder.Name = "radioButtonCustomerFileFolder";
            radioButtonCustomerFileFolder.Size = new System.Drawing.Size(95, 17);
            radioButtonCustomerFileFolder.TabIndex = 2;
            radioButtonCustomerFileFolder.TabStop = true;
            radioButtonCustomerFileFolder.Text = "Lagra i katalog";
            radioButtonCustomerFileFolder.UseVisualStyleBackColor = true;
            radioButtonCustomerFileFolder.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
            // 
            // radioButtonCustomerFileDatabase
            // 
            radioButtonCustomerFileDatabase.AutoSize = true;
            radioButtonCustomerFileDatabase.Location = new System.Drawing.Point(10, 46);
            radioButtonCustomerFileDatabase.Name = "radioButtonCustomerFileDatabase";
            radioButtonCustomerFileDatabase.Size = new System.Drawing.Size(110, 17);
            radioButtonCustomerFileDatabase.TabIndex = 1;
            radioButtonCustomerFileDatabase.TabStop = true;
            radioButtonCustomerFileDatabase.Text = "Lagra i databasen";
            radioButtonCustomerFileDatabase.UseVisualStyleBackColor = true;
            radioButtonCustomerFileDatabase.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
            // 
            // radioButtonCustomerFileNone
            // 
            radioButtonCustomerFileNone.AutoSize = true;
            radioButtonCustomerFileNone.Location = new System.Drawing.Point(10, 23);
            radioButtonCustomerFileNone.Name = "radioButtonCustomerFileNone";
            radioButtonCustomerFileNone.Size = new System.Drawing.Size(72, 17);
            radioButtonCustomerFileNone.TabIndex = 0;
            radioButtonCustomerFileNone.TabStop = true;
            radioButtonCustomerFileNone.Text = "Lagra inte";
            radioButtonCustomerFileNone.UseVisualStyleBackColor = true;
            radioButtonCustomerFileNone.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
            // 
            // textBoxCustomerFileFolder
            // 
            textBoxCustomerFileFolder.Location = new System.Drawing.Point(141, 68);
            textBoxCustomerFileFolder.Name = "textBoxCustomerFileFolder";
            textBoxCustomerFileFolder.Size = new System.Drawing.Size(246, 20);
            textBoxCustomerFileFolder.TabIndex = 3;
            textBoxCustomerFileFolder.TextChanged += new EventHandler(textBox_TextChanged);
            textBoxCustomerFileFolder.Leave += new EventHandler(controlBoxText_Leave);
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(groupBoxOfferNumber);
            tabPage2.Controls.Add(groupBoxOrderNumber);
            tabPage2.Location = new System.Drawing.Point(4, 22);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new System.Windows.Forms.Padding(3);
            tabPage2.Size = new System.Drawing.Size(518, 414);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "Order";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBoxOfferNumber
            // 
            groupBoxOfferNumber.Controls.Add(labelOfferNumberIncrement);
            groupBoxOfferNumber.Controls.Add(numericUpDownOfferNumberIncrement);
            groupBoxOfferNumber.Controls.Add(textBoxOfferNumberMin);
            groupBoxOfferNumber.Controls.Add(labelOfferNumberMin);
            groupBoxOfferNumber.Location = new System.Drawing.Point(112, 52);
            groupBoxOfferNumber.Name = "groupBoxOfferNumber";
            groupBoxOfferNumber.Size = new System.Drawing.Size(291, 84);
            groupBoxOfferNumber.TabIndex = 0;
            groupBoxOfferNumber.TabStop = false;
            groupBoxOfferNumber.Text = "Offert- / Ordernummer";
            // 
            // labelOfferNumberIncrement
            // 
            labelOfferNumberIncrement.AutoSize = true;
            labelOfferNumberIncrement.ImeMode = ImeMode.NoControl;
            labelOfferNumberIncrement.Location = new System.Drawing.Point(6, 54);
            labelOfferNumberIncrement.Name = "labelOfferNumberIncrement";
            labelOfferNumberIncrement.Size = new System.Drawing.Size(50, 13);
            labelOfferNumberIncrement.TabIndex = 2;
            labelOfferNumberIncrement.Text = "Öka med";
            // 
            // numericUpDownOfferNumberIncrement
            // 
            numericUpDownOfferNumberIncrement.Location = new System.Drawing.Point(191, 52);
            numericUpDownOfferNumberIncrement.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            numericUpDownOfferNumberIncrement.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownOfferNumberIncrement.Name = "numericUpDownOfferNumberIncrement";
            numericUpDownOfferNumberIncrement.Size = new System.Drawing.Size(54, 20);
            numericUpDownOfferNumberIncrement.TabIndex = 3;
            numericUpDownOfferNumberIncrement.Value = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownOfferNumberIncrement.ValueChanged += new EventHandler(numericUpDown_ValueChanged);
            // 
            // textBoxOfferNumberMin
            // 
            textBoxOfferNumberMin.Location = new System.Drawing.Point(191, 26);
            textBoxOfferNumberMin.MaxLength = 10;
            textBoxOfferNumberMin.Name = "textBoxOfferNumberMin";
            textBoxOfferNumberMin.Size = new System.Drawing.Size(94, 20);
            textBoxOfferNumberMin.TabIndex = 1;
            textBoxOfferNumberMin.Text = "1";
            textBoxOfferNumberMin.TextChanged += new EventHandler(textBox_TextChanged);
            textBoxOfferNumberMin.Leave += new EventHandler(controlBoxInt_Leave);
            // 
            // labelOfferNumberMin
            // 
            labelOfferNumberMin.AutoSize = true;
            labelOfferNumberMin.ImeMode = ImeMode.NoControl;
            labelOfferNumberMin.Location = new System.Drawing.Point(6, 29);
            labelOfferNumberMin.Name = "labelOfferNumberMin";
            labelOfferNumberMin.Size = new System.Drawing.Size(140, 13);
            labelOfferNumberMin.TabIndex = 0;
            labelOfferNumberMin.Text = "Minsta offert- / ordernummer";
            // 
            // tabPage3
            // 
            tabPage3.Controls.Add(groupBoxBillNumber);
            tabPage3.Controls.Add(groupBoxBillRemind);
            tabPage3.Controls.Add(groupBoxCreditBillNumber);
            tabPage3.Location = new System.Drawing.Point(4, 22);
            tabPage3.Name = "tabPage3";
            tabPage3.Size = new System.Drawing.Size(518, 414);
            tabPage3.TabIndex = 2;
            tabPage3.Text = "Faktura";
            tabPage3.UseVisualStyleBackColor = true;
            // 
            // tabPage4
            // 
            tabPage4.Controls.Add(groupBoxNoteFile);
            tabPage4.Controls.Add(groupBoxTicket);
            tabPage4.Location = new System.Drawing.Point(4, 22);
            tabPage4.Name = "tabPage4";
            tabPage4.Size = new System.Drawing.Size(518, 414);
            tabPage4.TabIndex = 3;
            tabPage4.Text = "Ärende";
            tabPage4.UseVisualStyleBackColor = true;
            // 
            // groupBoxNoteFile
            // 
            groupBoxNoteFile.Controls.Add(buttonNoteFileBrowse);
            groupBoxNoteFile.Controls.Add(radioButtonNoteFileFolder);
            groupBoxNoteFile.Controls.Add(radioButtonNoteFileDatabase);
            groupBoxNoteFile.Controls.Add(radioButtonNoteFileNone);
            groupBoxNoteFile.Controls.Add(textBoxNoteFileFolder);
            groupBoxNoteFile.Location = new System.Drawing.Point(24, 211);
            groupBoxNoteFile.Name = "groupBoxNoteFile";
            groupBoxNoteFile.Size = new System.Drawing.Size(470, 97);
            groupBoxNoteFile.TabIndex = 1;
            groupBoxNoteFile.TabStop = false;
            groupBoxNoteFile.Text = "Lagring av filer på noteringar";
            // 
            // buttonNoteFileBrowse
            // 
            buttonNoteFileBrowse.Location = new System.Drawing.Point(383, 66);
            buttonNoteFileBrowse.Name = "buttonNoteFileBrowse";
            buttonNoteFileBrowse.Size = new System.Drawing.Size(75, 23);
            buttonNoteFileBrowse.TabIndex = 4;
            buttonNoteFileBrowse.Text = "Bläddra";
            buttonNoteFileBrowse.UseVisualStyleBackColor = true;
            buttonNoteFileBrowse.Click += new EventHandler(buttonNoteFileBrowse_Click);
            // 
            // radioButtonNoteFileFolder
            // 
            radioButtonNoteFileFolder.AutoSize = true;
            radioButtonNoteFileFolder.Location = new System.Drawing.Point(10, 69);
            radioButtonNoteFileFolder.Name = "radioButtonNoteFileFolder";
            radioButtonNoteFileFolder.Size = new System.Drawing.Size(95, 17);
            radioButtonNoteFileFolder.TabIndex = 2;
            radioButtonNoteFileFolder.TabStop = true;
            radioButtonNoteFileFolder.Text = "Lagra i katalog";
            radioButtonNoteFileFolder.UseVisualStyleBackColor = true;
            radioButtonNoteFileFolder.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
            // 
            // radioButtonNoteFileDatabase
            // 
            radioButtonNoteFileDatabase.AutoSize = true;
            radioButtonNoteFileDatabase.Location = new System.Drawing.Point(10, 46);
            radioButtonNoteFileDatabase.Name = "radioButtonNoteFileDatabase";
            radioButtonNoteFileDatabase.Size = new System.Drawing.Size(110, 17);
            radioButtonNoteFileDatabase.TabIndex = 1;
            radioButtonNoteFileDatabase.TabStop = true;
            radioButtonNoteFileDatabase.Text = "Lagra i databasen";
            radioButtonNoteFileDatabase.UseVisualStyleBackColor = true;
            radioButtonNoteFileDatabase.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
            // 
            // radioButtonNoteFileNone
            // 
            radioButtonNoteFileNone.AutoSize = true;
            radioButtonNoteFileNone.Location = new System.Drawing.Point(10, 23);
            radioButtonNoteFileNone.Name = "radioButtonNoteFileNone";
            radioButtonNoteFileNone.Size = new System.Drawing.Size(72, 17);
            radioButtonNoteFileNone.TabIndex = 0;
            radioButtonNoteFileNone.TabStop = true;
            radioButtonNoteFileNone.Text = "Lagra inte";
            radioButtonNoteFileNone.UseVisualStyleBackColor = true;
            radioButtonNoteFileNone.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
            // 
            // textBoxNoteFileFolder
            // 
            textBoxNoteFileFolder.Location = new System.Drawing.Point(150, 68);
            textBoxNoteFileFolder.Name = "textBoxNoteFileFolder";
            textBoxNoteFileFolder.Size = new System.Drawing.Size(227, 20);
            textBoxNoteFileFolder.TabIndex = 3;
            textBoxNoteFileFolder.TextChanged += new EventHandler(textBox_TextChanged);
            textBoxNoteFileFolder.Leave += new EventHandler(controlBoxText_Leave);
            // 
            // groupBoxTicket
            // 
            groupBoxTicket.Controls.Add(labelTicketNumberIncreament);
            groupBoxTicket.Controls.Add(numericUpDownTicketNumberIncreament);
            groupBoxTicket.Controls.Add(textBoxTicketNumberMin);
            groupBoxTicket.Controls.Add(labelTicketNumberMin);
            groupBoxTicket.Location = new System.Drawing.Point(127, 113);
            groupBoxTicket.Name = "groupBoxTicket";
            groupBoxTicket.Size = new System.Drawing.Size(269, 92);
            groupBoxTicket.TabIndex = 0;
            groupBoxTicket.TabStop = false;
            groupBoxTicket.Text = "Ärendenummer";
            // 
            // labelTicketNumberIncreament
            // 
            labelTicketNumberIncreament.AutoSize = true;
            labelTicketNumberIncreament.ImeMode = ImeMode.NoControl;
            labelTicketNumberIncreament.Location = new System.Drawing.Point(6, 54);
            labelTicketNumberIncreament.Name = "labelTicketNumberIncreament";
            labelTicketNumberIncreament.Size = new System.Drawing.Size(50, 13);
            labelTicketNumberIncreament.TabIndex = 2;
            labelTicketNumberIncreament.Text = "Öka med";
            // 
            // numericUpDownTicketNumberIncreament
            // 
            numericUpDownTicketNumberIncreament.Location = new System.Drawing.Point(171, 52);
            numericUpDownTicketNumberIncreament.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            numericUpDownTicketNumberIncreament.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownTicketNumberIncreament.Name = "numericUpDownTicketNumberIncreament";
            numericUpDownTicketNumberIncreament.Size = new System.Drawing.Size(54, 20);
            numericUpDownTicketNumberIncreament.TabIndex = 3;
            numericUpDownTicketNumberIncreament.Value = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownTicketNumberIncreament.ValueChanged += new EventHandler(numericUpDown_ValueChanged);
            // 
            // textBoxTicketNumberMin
            // 
            textBoxTicketNumberMin.Location = new System.Drawing.Point(171, 26);
            textBoxTicketNumberMin.MaxLength = 10;
            textBoxTicketNumberMin.Name = "textBoxTicketNumberMin";
            textBoxTicketNumberMin.Size = new System.Drawing.Size(92, 20);
            textBoxTicketNumberMin.TabIndex = 1;
            textBoxTicketNumberMin.Text = "1";
            textBoxTicketNumberMin.TextChanged += new EventHandler(textBox_TextChanged);
            textBoxTicketNumberMin.Leave += new EventHandler(controlBoxInt_Leave);
            // 
            // labelTicketNumberMin
            // 
            labelTicketNumberMin.AutoSize = true;
            labelTicketNumberMin.ImeMode = ImeMode.NoControl;
            labelTicketNumberMin.Location = new System.Drawing.Point(6, 29);
            labelTicketNumberMin.Name = "labelTicketNumberMin";
            labelTicketNumberMin.Size = new System.Drawing.Size(112, 13);
            labelTicketNumberMin.TabIndex = 0;
            labelTicketNumberMin.Text = "Minsta Ärendenummer";
            // 
            // buttonCancel
            // 
            buttonCancel.Location = new System.Drawing.Point(463, 458);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(75, 23);
            buttonCancel.TabIndex = 2;
            buttonCancel.Text = "Avbryt";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            // 
            // buttonOK
            // 
            buttonOK.Location = new System.Drawing.Point(382, 458);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new System.Drawing.Size(75, 23);
            buttonOK.TabIndex = 1;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += new EventHandler(buttonOK_Click);
            // 
            // button1
            // 
            button1.Location = new System.Drawing.Point(483, 5);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(75, 23);
            button1.TabIndex = 27;
            button1.Text = "button1";
            button1.UseVisualStyleBackColor = true;
            button1.Visible = false;
            button1.Click += new EventHandler(button1_Click);
            // 
            // DatabaseSettings
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(550, 493);
            Controls.Add(button1);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            Controls.Add(tabControl1);
            MaximizeBox = false;
            MaximumSize = new System.Drawing.Size(566, 531);
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(566, 531);
            Name = "DatabaseSettings";
            ShowIcon = false;
            Text = "Databasinställningar";
            Activated += new EventHandler(DatabaseSettings_Activated);
            FormClosing += new FormClosingEventHandler(DatabaseSettings_FormClosing);
            Load += new EventHandler(DatabaseSettings_Load);
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDownCustomerNumberIncreament).EndInit();
            groupBoxPriceGroup.ResumeLayout(false);
            groupBoxPriceGroup.PerformLayout();
            groupBoxOrderNumber.ResumeLayout(false);
            groupBoxOrderNumber.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDownFeeNumberIncreament).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownAgreementNumberIncreament).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownOrderNumberIncreament).EndInit();
            groupBoxCreditBillNumber.ResumeLayout(false);
            groupBoxCreditBillNumber.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDownCreditBillNumberIncreament).EndInit();
            groupBoxBillRemind.ResumeLayout(false);
            groupBoxBillRemind.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDownBillRemindFee).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownBillRemindMax).EndInit();
            groupBoxBillNumber.ResumeLayout(false);
            groupBoxBillNumber.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDownBillNumberIncreament).EndInit();
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            groupBoxCustomerFile.ResumeLayout(false);
            groupBoxCustomerFile.PerformLayout();
            tabPage2.ResumeLayout(false);
            groupBoxOfferNumber.ResumeLayout(false);
            groupBoxOfferNumber.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDownOfferNumberIncrement).EndInit();
            tabPage3.ResumeLayout(false);
            tabPage4.ResumeLayout(false);
            groupBoxNoteFile.ResumeLayout(false);
            groupBoxNoteFile.PerformLayout();
            groupBoxTicket.ResumeLayout(false);
            groupBoxTicket.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDownTicketNumberIncreament).EndInit();
            ResumeLayout(false);
        }
    }
}
