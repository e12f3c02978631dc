using System;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Ekonomi {
    public partial class ExportListTemplateService: Form {
        /// <summary>
        /// Builds the fixed-size layout; each field pairs a column-position combo with an include
        /// checkbox.
        /// </summary>
        public void InitializeComponent() {
            comboBoxUnit = new System.Windows.Forms.ComboBox();
            checkBoxUnit = new System.Windows.Forms.CheckBox();
            comboBoxCurrency = new System.Windows.Forms.ComboBox();
            checkBoxCurrency = new System.Windows.Forms.CheckBox();
            comboBoxVat = new System.Windows.Forms.ComboBox();
            checkBoxVat = new System.Windows.Forms.CheckBox();
            buttonCancel = new System.Windows.Forms.Button();
            buttonOK = new System.Windows.Forms.Button();
            comboBoxPrice5 = new System.Windows.Forms.ComboBox();
            checkBoxPrice5 = new System.Windows.Forms.CheckBox();
            comboBoxPrice4 = new System.Windows.Forms.ComboBox();
            checkBoxPrice4 = new System.Windows.Forms.CheckBox();
            comboBoxDescription = new System.Windows.Forms.ComboBox();
            comboBoxPrice3 = new System.Windows.Forms.ComboBox();
            comboBoxPrice2 = new System.Windows.Forms.ComboBox();
            comboBoxTemplateName = new System.Windows.Forms.ComboBox();
            comboBoxPrice1 = new System.Windows.Forms.ComboBox();
            comboBoxTemplateNumber = new System.Windows.Forms.ComboBox();
            checkBoxDescription = new System.Windows.Forms.CheckBox();
            checkBoxPrice3 = new System.Windows.Forms.CheckBox();
            checkBoxTemplateNumber = new System.Windows.Forms.CheckBox();
            checkBoxTemplateName = new System.Windows.Forms.CheckBox();
            checkBoxPrice1 = new System.Windows.Forms.CheckBox();
            checkBoxPrice2 = new System.Windows.Forms.CheckBox();
            groupBoxFile = new System.Windows.Forms.GroupBox();
            comboBoxTextType = new System.Windows.Forms.ComboBox();
            labelTextType = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            comboBoxFileType = new System.Windows.Forms.ComboBox();
            labelDataType = new System.Windows.Forms.Label();
            comboBoxDataType = new System.Windows.Forms.ComboBox();
            comboBoxSupplier = new System.Windows.Forms.ComboBox();
            checkBoxSupplier = new System.Windows.Forms.CheckBox();
            comboBoxBalance = new System.Windows.Forms.ComboBox();
            checkBoxBalance = new System.Windows.Forms.CheckBox();
            comboBoxOrderPoint = new System.Windows.Forms.ComboBox();
            checkBoxOrderPoint = new System.Windows.Forms.CheckBox();
            comboBoxStockValue = new System.Windows.Forms.ComboBox();
            checkBoxStockValue = new System.Windows.Forms.CheckBox();
            comboBoxValue = new System.Windows.Forms.ComboBox();
            checkBoxValue = new System.Windows.Forms.CheckBox();
            comboBoxBuffer = new System.Windows.Forms.ComboBox();
            checkBoxBuffer = new System.Windows.Forms.CheckBox();
            comboBoxWarehouse = new System.Windows.Forms.ComboBox();
            checkBoxWarehouse = new System.Windows.Forms.CheckBox();
            comboBoxStockLocation = new System.Windows.Forms.ComboBox();
            checkBoxStockLocation = new System.Windows.Forms.CheckBox();
            groupBoxFile.SuspendLayout();
            SuspendLayout();
            //
            // comboBoxUnit
            //
            this.comboBoxUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnit.FormattingEnabled = true;
            this.comboBoxUnit.Location = new System.Drawing.Point(12, 173);
            this.comboBoxUnit.Name = "comboBoxUnit";
            this.comboBoxUnit.Size = new System.Drawing.Size(44, 21);
            this.comboBoxUnit.TabIndex = 6;
            this.comboBoxUnit.SelectionChangeCommitted += new System.EventHandler(this.comboBoxUnit_SelectionChangeCommitted);
            //
            // checkBoxUnit
            //
            this.checkBoxUnit.AutoSize = true;
            this.checkBoxUnit.Location = new System.Drawing.Point(62, 175);
            this.checkBoxUnit.Name = "checkBoxUnit";
            this.checkBoxUnit.Size = new System.Drawing.Size(54, 17);
            this.checkBoxUnit.TabIndex = 7;
            this.checkBoxUnit.Text = "Enhet";
            this.checkBoxUnit.UseVisualStyleBackColor = true;
            this.checkBoxUnit.CheckedChanged += new System.EventHandler(this.checkBoxUnit_CheckedChanged);
            //
            // comboBoxCurrency
            //
            this.comboBoxCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCurrency.FormattingEnabled = true;
            this.comboBoxCurrency.Location = new System.Drawing.Point(242, 92);
            this.comboBoxCurrency.Name = "comboBoxCurrency";
            this.comboBoxCurrency.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCurrency.TabIndex = 16;
            this.comboBoxCurrency.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCurrency_SelectionChangeCommitted);
            //
            // checkBoxCurrency
            //
            this.checkBoxCurrency.AutoSize = true;
            this.checkBoxCurrency.Location = new System.Drawing.Point(292, 94);
            this.checkBoxCurrency.Name = "checkBoxCurrency";
            this.checkBoxCurrency.Size = new System.Drawing.Size(56, 17);
            this.checkBoxCurrency.TabIndex = 17;
            this.checkBoxCurrency.Text = "Valuta";
            this.checkBoxCurrency.UseVisualStyleBackColor = true;
            this.checkBoxCurrency.CheckedChanged += new System.EventHandler(this.checkBoxCurrency_CheckedChanged);
            //
            // comboBoxVat
            //
            this.comboBoxVat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVat.FormattingEnabled = true;
            this.comboBoxVat.Location = new System.Drawing.Point(12, 146);
            this.comboBoxVat.Name = "comboBoxVat";
            this.comboBoxVat.Size = new System.Drawing.Size(44, 21);
            this.comboBoxVat.TabIndex = 4;
            this.comboBoxVat.SelectionChangeCommitted += new System.EventHandler(this.comboBoxVat_SelectionChangeCommitted);
            //
            // checkBoxVat
            //
            this.checkBoxVat.AutoSize = true;
            this.checkBoxVat.Location = new System.Drawing.Point(62, 148);
            this.checkBoxVat.Name = "checkBoxVat";
            this.checkBoxVat.Size = new System.Drawing.Size(71, 17);
            this.checkBoxVat.TabIndex = 5;
            this.checkBoxVat.Text = "Moms (%)";
            this.checkBoxVat.UseVisualStyleBackColor = true;
            this.checkBoxVat.CheckedChanged += new System.EventHandler(this.checkBoxVat_CheckedChanged);
            //
            // buttonCancel
            //
            this.buttonCancel.Location = new System.Drawing.Point(390, 369);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 33;
            this.buttonCancel.Text = "Avbryt";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            //
            // buttonOK
            //
            this.buttonOK.Location = new System.Drawing.Point(309, 369);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 32;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            //
            // comboBoxPrice5
            //
            this.comboBoxPrice5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPrice5.FormattingEnabled = true;
            this.comboBoxPrice5.Location = new System.Drawing.Point(242, 227);
            this.comboBoxPrice5.Name = "comboBoxPrice5";
            this.comboBoxPrice5.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPrice5.TabIndex = 26;
            this.comboBoxPrice5.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPrice5_SelectionChangeCommitted);
            //
            // checkBoxPrice5
            //
            this.checkBoxPrice5.AutoSize = true;
            this.checkBoxPrice5.Location = new System.Drawing.Point(292, 229);
            this.checkBoxPrice5.Name = "checkBoxPrice5";
            this.checkBoxPrice5.Size = new System.Drawing.Size(58, 17);
            this.checkBoxPrice5.TabIndex = 27;
            this.checkBoxPrice5.Text = "Pris (5)";
            this.checkBoxPrice5.UseVisualStyleBackColor = true;
            this.checkBoxPrice5.CheckedChanged += new System.EventHandler(this.checkBoxPrice5_CheckedChanged);
            //
            // comboBoxPrice4
            //
            this.comboBoxPrice4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPrice4.FormattingEnabled = true;
            this.comboBoxPrice4.Location = new System.Drawing.Point(242, 200);
            this.comboBoxPrice4.Name = "comboBoxPrice4";
            this.comboBoxPrice4.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPrice4.TabIndex = 24;
            this.comboBoxPrice4.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPrice4_SelectionChangeCommitted);
            //
            // checkBoxPrice4
            //
            this.checkBoxPrice4.AutoSize = true;
            this.checkBoxPrice4.Location = new System.Drawing.Point(292, 202);
            this.checkBoxPrice4.Name = "checkBoxPrice4";
            this.checkBoxPrice4.Size = new System.Drawing.Size(58, 17);
            this.checkBoxPrice4.TabIndex = 25;
            this.checkBoxPrice4.Text = "Pris (4)";
            this.checkBoxPrice4.UseVisualStyleBackColor = true;
            this.checkBoxPrice4.CheckedChanged += new System.EventHandler(this.checkBoxPrice4_CheckedChanged);
            //
            // comboBoxDescription
            //
            this.comboBoxDescription.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDescription.FormattingEnabled = true;
            this.comboBoxDescription.Location = new System.Drawing.Point(12, 200);
            this.comboBoxDescription.Name = "comboBoxDescription";
            this.comboBoxDescription.Size = new System.Drawing.Size(44, 21);
            this.comboBoxDescription.TabIndex = 8;
            this.comboBoxDescription.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDescription_SelectionChangeCommitted);
            //
            // comboBoxPrice3
            //
            this.comboBoxPrice3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPrice3.FormattingEnabled = true;
            this.comboBoxPrice3.Location = new System.Drawing.Point(242, 173);
            this.comboBoxPrice3.Name = "comboBoxPrice3";
            this.comboBoxPrice3.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPrice3.TabIndex = 22;
            this.comboBoxPrice3.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPrice3_SelectionChangeCommitted);
            //
            // comboBoxPrice2
            //
            this.comboBoxPrice2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPrice2.FormattingEnabled = true;
            this.comboBoxPrice2.Location = new System.Drawing.Point(242, 146);
            this.comboBoxPrice2.Name = "comboBoxPrice2";
            this.comboBoxPrice2.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPrice2.TabIndex = 20;
            this.comboBoxPrice2.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPrice2_SelectionChangeCommitted);
            //
            // comboBoxTemplateName
            //
            this.comboBoxTemplateName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTemplateName.FormattingEnabled = true;
            this.comboBoxTemplateName.Location = new System.Drawing.Point(12, 119);
            this.comboBoxTemplateName.Name = "comboBoxTemplateName";
            this.comboBoxTemplateName.Size = new System.Drawing.Size(44, 21);
            this.comboBoxTemplateName.TabIndex = 2;
            this.comboBoxTemplateName.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTemplateName_SelectionChangeCommitted);
            //
            // comboBoxPrice1
            //
            this.comboBoxPrice1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPrice1.FormattingEnabled = true;
            this.comboBoxPrice1.Location = new System.Drawing.Point(242, 119);
            this.comboBoxPrice1.Name = "comboBoxPrice1";
            this.comboBoxPrice1.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPrice1.TabIndex = 18;
            this.comboBoxPrice1.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPrice1_SelectionChangeCommitted);
            //
            // comboBoxTemplateNumber
            //
            this.comboBoxTemplateNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTemplateNumber.FormattingEnabled = true;
            this.comboBoxTemplateNumber.Location = new System.Drawing.Point(12, 92);
            this.comboBoxTemplateNumber.Name = "comboBoxTemplateNumber";
            this.comboBoxTemplateNumber.Size = new System.Drawing.Size(44, 21);
            this.comboBoxTemplateNumber.TabIndex = 0;
            this.comboBoxTemplateNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTemplateNumber_SelectionChangeCommitted);
            //
            // checkBoxDescription
            //
            this.checkBoxDescription.AutoSize = true;
            this.checkBoxDescription.Location = new System.Drawing.Point(62, 202);
            this.checkBoxDescription.Name = "checkBoxDescription";
            this.checkBoxDescription.Size = new System.Drawing.Size(81, 17);
            this.checkBoxDescription.TabIndex = 9;
            this.checkBoxDescription.Text = "Beskrivning";
            this.checkBoxDescription.UseVisualStyleBackColor = true;
            this.checkBoxDescription.CheckedChanged += new System.EventHandler(this.checkBoxDescription_CheckedChanged);
            //
            // checkBoxPrice3
            //
            this.checkBoxPrice3.AutoSize = true;
            this.checkBoxPrice3.Location = new System.Drawing.Point(292, 175);
            this.checkBoxPrice3.Name = "checkBoxPrice3";
            this.checkBoxPrice3.Size = new System.Drawing.Size(58, 17);
            this.checkBoxPrice3.TabIndex = 23;
            this.checkBoxPrice3.Text = "Pris (3)";
            this.checkBoxPrice3.UseVisualStyleBackColor = true;
            this.checkBoxPrice3.CheckedChanged += new System.EventHandler(this.checkBoxPrice3_CheckedChanged);
            //
            // checkBoxTemplateNumber
            //
            this.checkBoxTemplateNumber.AutoSize = true;
            this.checkBoxTemplateNumber.Location = new System.Drawing.Point(62, 94);
            this.checkBoxTemplateNumber.Name = "checkBoxTemplateNumber";
            this.checkBoxTemplateNumber.Size = new System.Drawing.Size(100, 17);
            this.checkBoxTemplateNumber.TabIndex = 1;
            this.checkBoxTemplateNumber.Text = "Produktnummer";
            this.checkBoxTemplateNumber.UseVisualStyleBackColor = true;
            this.checkBoxTemplateNumber.CheckedChanged += new System.EventHandler(this.checkBoxTemplateNumber_CheckedChanged);
            //
            // checkBoxTemplateName
            //
            this.checkBoxTemplateName.AutoSize = true;
            this.checkBoxTemplateName.Location = new System.Drawing.Point(62, 121);
            this.checkBoxTemplateName.Name = "checkBoxTemplateName";
            this.checkBoxTemplateName.Size = new System.Drawing.Size(89, 17);
            this.checkBoxTemplateName.TabIndex = 3;
            this.checkBoxTemplateName.Text = "Produktnamn";
            this.checkBoxTemplateName.UseVisualStyleBackColor = true;
            this.checkBoxTemplateName.CheckedChanged += new System.EventHandler(this.checkBoxTemplateName_CheckedChanged);
            //
            // checkBoxPrice1
            //
            this.checkBoxPrice1.AutoSize = true;
            this.checkBoxPrice1.Location = new System.Drawing.Point(292, 121);
            this.checkBoxPrice1.Name = "checkBoxPrice1";
            this.checkBoxPrice1.Size = new System.Drawing.Size(58, 17);
            this.checkBoxPrice1.TabIndex = 19;
            this.checkBoxPrice1.Text = "Pris (1)";
            this.checkBoxPrice1.UseVisualStyleBackColor = true;
            this.checkBoxPrice1.CheckedChanged += new System.EventHandler(this.checkBoxPrice1_CheckedChanged);
            //
            // checkBoxPrice2
            //
            this.checkBoxPrice2.AutoSize = true;
            this.checkBoxPrice2.Location = new System.Drawing.Point(292, 148);
            this.checkBoxPrice2.Name = "checkBoxPrice2";
            this.checkBoxPrice2.Size = new System.Drawing.Size(58, 17);
            this.checkBoxPrice2.TabIndex = 21;
            this.checkBoxPrice2.Text = "Pris (2)";
            this.checkBoxPrice2.UseVisualStyleBackColor = true;
            this.checkBoxPrice2.CheckedChanged += new System.EventHandler(this.checkBoxPrice2_CheckedChanged);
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
            this.groupBoxFile.Size = new System.Drawing.Size(453, 74);
            this.groupBoxFile.TabIndex = 34;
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
            this.comboBoxTextType.TabIndex = 5;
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
            this.label1.TabIndex = 2;
            this.label1.Text = "Filtyp";
            //
            // comboBoxFileType
            //
            this.comboBoxFileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFileType.FormattingEnabled = true;
            this.comboBoxFileType.Location = new System.Drawing.Point(279, 19);
            this.comboBoxFileType.Name = "comboBoxFileType";
            this.comboBoxFileType.Size = new System.Drawing.Size(58, 21);
            this.comboBoxFileType.TabIndex = 3;
            this.comboBoxFileType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFileType_SelectionChangeCommitted);
            //
            // labelDataType
            //
            this.labelDataType.AutoSize = true;
            this.labelDataType.Location = new System.Drawing.Point(9, 22);
            this.labelDataType.Name = "labelDataType";
            this.labelDataType.Size = new System.Drawing.Size(25, 13);
            this.labelDataType.TabIndex = 0;
            this.labelDataType.Text = "Typ";
            //
            // comboBoxDataType
            //
            this.comboBoxDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDataType.FormattingEnabled = true;
            this.comboBoxDataType.Location = new System.Drawing.Point(67, 19);
            this.comboBoxDataType.Name = "comboBoxDataType";
            this.comboBoxDataType.Size = new System.Drawing.Size(164, 21);
            this.comboBoxDataType.TabIndex = 1;
            this.comboBoxDataType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDataType_SelectionChangeCommitted);
            //
            // comboBoxSupplier
            //
            this.comboBoxSupplier.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSupplier.FormattingEnabled = true;
            this.comboBoxSupplier.Location = new System.Drawing.Point(12, 227);
            this.comboBoxSupplier.Name = "comboBoxSupplier";
            this.comboBoxSupplier.Size = new System.Drawing.Size(44, 21);
            this.comboBoxSupplier.TabIndex = 10;
            this.comboBoxSupplier.SelectionChangeCommitted += new System.EventHandler(this.comboBoxSupplier_SelectionChangeCommitted);
            //
            // checkBoxSupplier
            //
            this.checkBoxSupplier.AutoSize = true;
            this.checkBoxSupplier.Location = new System.Drawing.Point(62, 229);
            this.checkBoxSupplier.Name = "checkBoxSupplier";
            this.checkBoxSupplier.Size = new System.Drawing.Size(77, 17);
            this.checkBoxSupplier.TabIndex = 11;
            this.checkBoxSupplier.Text = "Leverantör";
            this.checkBoxSupplier.UseVisualStyleBackColor = true;
            this.checkBoxSupplier.CheckedChanged += new System.EventHandler(this.checkBoxSupplier_CheckedChanged);
            //
            // comboBoxBalance
            //
            this.comboBoxBalance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBalance.FormattingEnabled = true;
            this.comboBoxBalance.Location = new System.Drawing.Point(12, 254);
            this.comboBoxBalance.Name = "comboBoxBalance";
            this.comboBoxBalance.Size = new System.Drawing.Size(44, 21);
            this.comboBoxBalance.TabIndex = 12;
            this.comboBoxBalance.SelectionChangeCommitted += new System.EventHandler(this.comboBoxBalance_SelectionChangeCommitted);
            //
            // checkBoxBalance
            //
            this.checkBoxBalance.AutoSize = true;
            this.checkBoxBalance.Location = new System.Drawing.Point(62, 256);
            this.checkBoxBalance.Name = "checkBoxBalance";
            this.checkBoxBalance.Size = new System.Drawing.Size(53, 17);
            this.checkBoxBalance.TabIndex = 13;
            this.checkBoxBalance.Text = "Saldo";
            this.checkBoxBalance.UseVisualStyleBackColor = true;
            this.checkBoxBalance.CheckedChanged += new System.EventHandler(this.checkBoxBalance_CheckedChanged);
            //
            // comboBoxOrderPoint
            //
            this.comboBoxOrderPoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOrderPoint.FormattingEnabled = true;
            this.comboBoxOrderPoint.Location = new System.Drawing.Point(12, 281);
            this.comboBoxOrderPoint.Name = "comboBoxOrderPoint";
            this.comboBoxOrderPoint.Size = new System.Drawing.Size(44, 21);
            this.comboBoxOrderPoint.TabIndex = 14;
            this.comboBoxOrderPoint.SelectionChangeCommitted += new System.EventHandler(this.comboBoxOrderPoint_SelectionChangeCommitted);
            //
            // checkBoxOrderPoint
            //
            this.checkBoxOrderPoint.AutoSize = true;
            this.checkBoxOrderPoint.Location = new System.Drawing.Point(62, 283);
            this.checkBoxOrderPoint.Name = "checkBoxOrderPoint";
            this.checkBoxOrderPoint.Size = new System.Drawing.Size(109, 17);
            this.checkBoxOrderPoint.TabIndex = 15;
            this.checkBoxOrderPoint.Text = "Beställningspunkt";
            this.checkBoxOrderPoint.UseVisualStyleBackColor = true;
            this.checkBoxOrderPoint.CheckedChanged += new System.EventHandler(this.checkBoxOrderPoint_CheckedChanged);
            //
            // comboBoxStockValue
            //
            this.comboBoxStockValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStockValue.FormattingEnabled = true;
            this.comboBoxStockValue.Location = new System.Drawing.Point(242, 281);
            this.comboBoxStockValue.Name = "comboBoxStockValue";
            this.comboBoxStockValue.Size = new System.Drawing.Size(44, 21);
            this.comboBoxStockValue.TabIndex = 30;
            this.comboBoxStockValue.SelectionChangeCommitted += new System.EventHandler(this.comboBoxStockValue_SelectionChangeCommitted);
            //
            // checkBoxStockValue
            //
            this.checkBoxStockValue.AutoSize = true;
            this.checkBoxStockValue.Location = new System.Drawing.Point(292, 283);
            this.checkBoxStockValue.Name = "checkBoxStockValue";
            this.checkBoxStockValue.Size = new System.Drawing.Size(80, 17);
            this.checkBoxStockValue.TabIndex = 31;
            this.checkBoxStockValue.Text = "Lagervärde";
            this.checkBoxStockValue.UseVisualStyleBackColor = true;
            this.checkBoxStockValue.CheckedChanged += new System.EventHandler(this.checkBoxStockValue_CheckedChanged);
            //
            // comboBoxValue
            //
            this.comboBoxValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxValue.FormattingEnabled = true;
            this.comboBoxValue.Location = new System.Drawing.Point(242, 254);
            this.comboBoxValue.Name = "comboBoxValue";
            this.comboBoxValue.Size = new System.Drawing.Size(44, 21);
            this.comboBoxValue.TabIndex = 28;
            this.comboBoxValue.SelectionChangeCommitted += new System.EventHandler(this.comboBoxValue_SelectionChangeCommitted);
            //
            // checkBoxValue
            //
            this.checkBoxValue.AutoSize = true;
            this.checkBoxValue.Location = new System.Drawing.Point(292, 256);
            this.checkBoxValue.Name = "checkBoxValue";
            this.checkBoxValue.Size = new System.Drawing.Size(54, 17);
            this.checkBoxValue.TabIndex = 29;
            this.checkBoxValue.Text = "Värde";
            this.checkBoxValue.UseVisualStyleBackColor = true;
            this.checkBoxValue.CheckedChanged += new System.EventHandler(this.checkBoxValue_CheckedChanged);
            //
            // comboBoxBuffer
            //
            this.comboBoxBuffer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBuffer.FormattingEnabled = true;
            this.comboBoxBuffer.Location = new System.Drawing.Point(242, 308);
            this.comboBoxBuffer.Name = "comboBoxBuffer";
            this.comboBoxBuffer.Size = new System.Drawing.Size(44, 21);
            this.comboBoxBuffer.TabIndex = 35;
            this.comboBoxBuffer.SelectionChangeCommitted += new System.EventHandler(this.comboBoxBuffer_SelectionChangeCommitted);
            //
            // checkBoxBuffer
            //
            this.checkBoxBuffer.AutoSize = true;
            this.checkBoxBuffer.Location = new System.Drawing.Point(292, 310);
            this.checkBoxBuffer.Name = "checkBoxBuffer";
            this.checkBoxBuffer.Size = new System.Drawing.Size(80, 17);
            this.checkBoxBuffer.TabIndex = 36;
            this.checkBoxBuffer.Text = "Buffertlager";
            this.checkBoxBuffer.UseVisualStyleBackColor = true;
            this.checkBoxBuffer.CheckedChanged += new System.EventHandler(this.checkBoxBuffer_CheckedChanged);
            //
            // comboBoxWarehouse
            //
            this.comboBoxWarehouse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWarehouse.FormattingEnabled = true;
            this.comboBoxWarehouse.Location = new System.Drawing.Point(12, 308);
            this.comboBoxWarehouse.Name = "comboBoxWarehouse";
            this.comboBoxWarehouse.Size = new System.Drawing.Size(44, 21);
            this.comboBoxWarehouse.TabIndex = 37;
            this.comboBoxWarehouse.SelectionChangeCommitted += new System.EventHandler(this.comboBoxWarehouse_SelectionChangeCommitted);
            //
            // checkBoxWarehouse
            //
            this.checkBoxWarehouse.AutoSize = true;
            this.checkBoxWarehouse.Location = new System.Drawing.Point(62, 310);
            this.checkBoxWarehouse.Name = "checkBoxWarehouse";
            this.checkBoxWarehouse.Size = new System.Drawing.Size(77, 17);
            this.checkBoxWarehouse.TabIndex = 38;
            this.checkBoxWarehouse.Text = "Lagerställe";
            this.checkBoxWarehouse.UseVisualStyleBackColor = true;
            this.checkBoxWarehouse.CheckedChanged += new System.EventHandler(this.checkBoxWarehouse_CheckedChanged);
            //
            // comboBoxStockLocation
            //
            this.comboBoxStockLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStockLocation.FormattingEnabled = true;
            this.comboBoxStockLocation.Location = new System.Drawing.Point(12, 335);
            this.comboBoxStockLocation.Name = "comboBoxStockLocation";
            this.comboBoxStockLocation.Size = new System.Drawing.Size(44, 21);
            this.comboBoxStockLocation.TabIndex = 39;
            this.comboBoxStockLocation.SelectionChangeCommitted += new System.EventHandler(this.comboBoxStockLocation_SelectionChangeCommitted);
            //
            // checkBoxStockLocation
            //
            this.checkBoxStockLocation.AutoSize = true;
            this.checkBoxStockLocation.Location = new System.Drawing.Point(62, 337);
            this.checkBoxStockLocation.Name = "checkBoxStockLocation";
            this.checkBoxStockLocation.Size = new System.Drawing.Size(75, 17);
            this.checkBoxStockLocation.TabIndex = 40;
            this.checkBoxStockLocation.Text = "Lagerplats";
            this.checkBoxStockLocation.UseVisualStyleBackColor = true;
            this.checkBoxStockLocation.CheckedChanged += new System.EventHandler(this.checkBoxStockLocation_CheckedChanged);
            //
            // ExportListTemplateService
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(477, 404);
            this.Controls.Add(this.comboBoxStockLocation);
            this.Controls.Add(this.checkBoxStockLocation);
            this.Controls.Add(this.comboBoxWarehouse);
            this.Controls.Add(this.checkBoxWarehouse);
            this.Controls.Add(this.comboBoxBuffer);
            this.Controls.Add(this.checkBoxBuffer);
            this.Controls.Add(this.comboBoxStockValue);
            this.Controls.Add(this.checkBoxStockValue);
            this.Controls.Add(this.comboBoxValue);
            this.Controls.Add(this.checkBoxValue);
            this.Controls.Add(this.comboBoxOrderPoint);
            this.Controls.Add(this.checkBoxOrderPoint);
            this.Controls.Add(this.comboBoxBalance);
            this.Controls.Add(this.checkBoxBalance);
            this.Controls.Add(this.comboBoxSupplier);
            this.Controls.Add(this.checkBoxSupplier);
            this.Controls.Add(this.comboBoxUnit);
            this.Controls.Add(this.checkBoxUnit);
            this.Controls.Add(this.comboBoxCurrency);
            this.Controls.Add(this.checkBoxCurrency);
            this.Controls.Add(this.comboBoxVat);
            this.Controls.Add(this.checkBoxVat);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.comboBoxPrice5);
            this.Controls.Add(this.checkBoxPrice5);
            this.Controls.Add(this.comboBoxPrice4);
            this.Controls.Add(this.checkBoxPrice4);
            this.Controls.Add(this.comboBoxDescription);
            this.Controls.Add(this.comboBoxPrice3);
            this.Controls.Add(this.comboBoxPrice2);
            this.Controls.Add(this.comboBoxTemplateName);
            this.Controls.Add(this.comboBoxPrice1);
            this.Controls.Add(this.comboBoxTemplateNumber);
            this.Controls.Add(this.checkBoxDescription);
            this.Controls.Add(this.checkBoxPrice3);
            this.Controls.Add(this.checkBoxTemplateNumber);
            this.Controls.Add(this.checkBoxTemplateName);
            this.Controls.Add(this.checkBoxPrice1);
            this.Controls.Add(this.checkBoxPrice2);
            this.Controls.Add(this.groupBoxFile);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(493, 442);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(493, 442);
            this.Name = "ExportListTemplateService";
            this.ShowIcon = false;
            this.Text = "Exportera lista";
            this.Activated += new System.EventHandler(this.ExportListTemplateService_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportListTemplateService_FormClosing);
            this.Load += new System.EventHandler(this.ExportListTemplateService_Load);
            this.groupBoxFile.ResumeLayout(false);
            this.groupBoxFile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
