namespace Ekonomi
{
    public partial class ExportListCreditBill
    {
        public void InitializeComponent()
        {
            checkBoxBilled = new System.Windows.Forms.CheckBox();
            comboBoxBilled = new System.Windows.Forms.ComboBox();
            checkBoxCurrency = new System.Windows.Forms.CheckBox();
            comboBoxCurrency = new System.Windows.Forms.ComboBox();
            checkBoxAccounted = new System.Windows.Forms.CheckBox();
            comboBoxAccounted = new System.Windows.Forms.ComboBox();
            checkBoxBillDate = new System.Windows.Forms.CheckBox();
            comboBoxBillDate = new System.Windows.Forms.ComboBox();
            checkBoxBillNumber = new System.Windows.Forms.CheckBox();
            comboBoxBillNumber = new System.Windows.Forms.ComboBox();
            checkBoxTerminated = new System.Windows.Forms.CheckBox();
            comboBoxTerminated = new System.Windows.Forms.ComboBox();
            checkBoxPriceIncl = new System.Windows.Forms.CheckBox();
            comboBoxPriceIncl = new System.Windows.Forms.ComboBox();
            checkBoxPriceExcl = new System.Windows.Forms.CheckBox();
            comboBoxPriceExcl = new System.Windows.Forms.ComboBox();
            comboBoxCountry = new System.Windows.Forms.ComboBox();
            comboBoxCity = new System.Windows.Forms.ComboBox();
            comboBoxZipCode = new System.Windows.Forms.ComboBox();
            comboBoxAddress2 = new System.Windows.Forms.ComboBox();
            comboBoxAddress1 = new System.Windows.Forms.ComboBox();
            comboBoxName = new System.Windows.Forms.ComboBox();
            comboBoxCustomerNumber = new System.Windows.Forms.ComboBox();
            checkBoxCountry = new System.Windows.Forms.CheckBox();
            checkBoxCity = new System.Windows.Forms.CheckBox();
            checkBoxZipCode = new System.Windows.Forms.CheckBox();
            checkBoxAddress2 = new System.Windows.Forms.CheckBox();
            checkBoxAddress1 = new System.Windows.Forms.CheckBox();
            checkBoxName = new System.Windows.Forms.CheckBox();
            checkBoxCustomerNumber = new System.Windows.Forms.CheckBox();
            buttonCancel = new System.Windows.Forms.Button();
            buttonOK = new System.Windows.Forms.Button();
            groupBoxFile = new System.Windows.Forms.GroupBox();
            comboBoxTextType = new System.Windows.Forms.ComboBox();
            labelTextType = new System.Windows.Forms.Label();
            labelFileType = new System.Windows.Forms.Label();
            comboBoxFileType = new System.Windows.Forms.ComboBox();
            labelDataType = new System.Windows.Forms.Label();
            comboBoxDataType = new System.Windows.Forms.ComboBox();
            checkBoxOrganisationNumber = new System.Windows.Forms.CheckBox();
            comboBoxOrganisationNumber = new System.Windows.Forms.ComboBox();
            this.groupBoxFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxBilled
            // 
            this.checkBoxBilled.AutoSize = true;
            this.checkBoxBilled.Location = new System.Drawing.Point(302, 229);
            this.checkBoxBilled.Name = "checkBoxBilled";
            this.checkBoxBilled.Size = new System.Drawing.Size(62, 17);
            this.checkBoxBilled.TabIndex = 28;
            this.checkBoxBilled.Text = "Slutförd";
            this.checkBoxBilled.UseVisualStyleBackColor = true;
            this.checkBoxBilled.CheckedChanged += new System.EventHandler(this.checkBoxBilled_CheckedChanged);
            // 
            // comboBoxBilled
            // 
            this.comboBoxBilled.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBilled.FormattingEnabled = true;
            this.comboBoxBilled.Location = new System.Drawing.Point(252, 227);
            this.comboBoxBilled.Name = "comboBoxBilled";
            this.comboBoxBilled.Size = new System.Drawing.Size(44, 21);
            this.comboBoxBilled.TabIndex = 27;
            this.comboBoxBilled.SelectionChangeCommitted += new System.EventHandler(this.comboBoxBilled_SelectionChangeCommitted);
            // 
            // checkBoxCurrency
            // 
            this.checkBoxCurrency.AutoSize = true;
            this.checkBoxCurrency.Location = new System.Drawing.Point(302, 119);
            this.checkBoxCurrency.Name = "checkBoxCurrency";
            this.checkBoxCurrency.Size = new System.Drawing.Size(56, 17);
            this.checkBoxCurrency.TabIndex = 20;
            this.checkBoxCurrency.Text = "Valuta";
            this.checkBoxCurrency.UseVisualStyleBackColor = true;
            this.checkBoxCurrency.CheckedChanged += new System.EventHandler(this.checkBoxCurrency_CheckedChanged);
            // 
            // comboBoxCurrency
            // 
            this.comboBoxCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCurrency.FormattingEnabled = true;
            this.comboBoxCurrency.Location = new System.Drawing.Point(252, 117);
            this.comboBoxCurrency.Name = "comboBoxCurrency";
            this.comboBoxCurrency.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCurrency.TabIndex = 19;
            this.comboBoxCurrency.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCurrency_SelectionChangeCommitted);
            // 
            // checkBoxAccounted
            // 
            this.checkBoxAccounted.AutoSize = true;
            this.checkBoxAccounted.Location = new System.Drawing.Point(302, 287);
            this.checkBoxAccounted.Name = "checkBoxAccounted";
            this.checkBoxAccounted.Size = new System.Drawing.Size(63, 17);
            this.checkBoxAccounted.TabIndex = 32;
            this.checkBoxAccounted.Text = "Bokförd";
            this.checkBoxAccounted.UseVisualStyleBackColor = true;
            this.checkBoxAccounted.CheckedChanged += new System.EventHandler(this.checkBoxAccounted_CheckedChanged);
            // 
            // comboBoxAccounted
            // 
            this.comboBoxAccounted.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAccounted.FormattingEnabled = true;
            this.comboBoxAccounted.Location = new System.Drawing.Point(252, 285);
            this.comboBoxAccounted.Name = "comboBoxAccounted";
            this.comboBoxAccounted.Size = new System.Drawing.Size(44, 21);
            this.comboBoxAccounted.TabIndex = 31;
            this.comboBoxAccounted.SelectionChangeCommitted += new System.EventHandler(this.comboBoxAccounted_SelectionChangeCommitted);
            // 
            // checkBoxBillDate
            // 
            this.checkBoxBillDate.AutoSize = true;
            this.checkBoxBillDate.Location = new System.Drawing.Point(302, 146);
            this.checkBoxBillDate.Name = "checkBoxBillDate";
            this.checkBoxBillDate.Size = new System.Drawing.Size(91, 17);
            this.checkBoxBillDate.TabIndex = 22;
            this.checkBoxBillDate.Text = "Fakturadatum";
            this.checkBoxBillDate.UseVisualStyleBackColor = true;
            this.checkBoxBillDate.CheckedChanged += new System.EventHandler(this.checkBoxBillDate_CheckedChanged);
            // 
            // comboBoxBillDate
            // 
            this.comboBoxBillDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBillDate.FormattingEnabled = true;
            this.comboBoxBillDate.Location = new System.Drawing.Point(252, 144);
            this.comboBoxBillDate.Name = "comboBoxBillDate";
            this.comboBoxBillDate.Size = new System.Drawing.Size(44, 21);
            this.comboBoxBillDate.TabIndex = 21;
            this.comboBoxBillDate.SelectionChangeCommitted += new System.EventHandler(this.comboBoxBillDate_SelectionChangeCommitted);
            // 
            // checkBoxBillNumber
            // 
            this.checkBoxBillNumber.AutoSize = true;
            this.checkBoxBillNumber.Location = new System.Drawing.Point(62, 94);
            this.checkBoxBillNumber.Name = "checkBoxBillNumber";
            this.checkBoxBillNumber.Size = new System.Drawing.Size(99, 17);
            this.checkBoxBillNumber.TabIndex = 2;
            this.checkBoxBillNumber.Text = "Fakturanummer";
            this.checkBoxBillNumber.UseVisualStyleBackColor = true;
            this.checkBoxBillNumber.CheckedChanged += new System.EventHandler(this.checkBoxBillNumber_CheckedChanged);
            // 
            // comboBoxBillNumber
            // 
            this.comboBoxBillNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBillNumber.FormattingEnabled = true;
            this.comboBoxBillNumber.Location = new System.Drawing.Point(12, 92);
            this.comboBoxBillNumber.Name = "comboBoxBillNumber";
            this.comboBoxBillNumber.Size = new System.Drawing.Size(44, 21);
            this.comboBoxBillNumber.TabIndex = 1;
            this.comboBoxBillNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxBillNumber_SelectionChangeCommitted);
            // 
            // checkBoxTerminated
            // 
            this.checkBoxTerminated.AutoSize = true;
            this.checkBoxTerminated.Location = new System.Drawing.Point(302, 258);
            this.checkBoxTerminated.Name = "checkBoxTerminated";
            this.checkBoxTerminated.Size = new System.Drawing.Size(76, 17);
            this.checkBoxTerminated.TabIndex = 30;
            this.checkBoxTerminated.Text = "Makulerad";
            this.checkBoxTerminated.UseVisualStyleBackColor = true;
            this.checkBoxTerminated.CheckedChanged += new System.EventHandler(this.checkBoxTerminated_CheckedChanged);
            // 
            // comboBoxTerminated
            // 
            this.comboBoxTerminated.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTerminated.FormattingEnabled = true;
            this.comboBoxTerminated.Location = new System.Drawing.Point(252, 256);
            this.comboBoxTerminated.Name = "comboBoxTerminated";
            this.comboBoxTerminated.Size = new System.Drawing.Size(44, 21);
            this.comboBoxTerminated.TabIndex = 29;
            this.comboBoxTerminated.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTerminated_SelectionChangeCommitted);
            // 
            // checkBoxPriceIncl
            // 
            this.checkBoxPriceIncl.AutoSize = true;
            this.checkBoxPriceIncl.Location = new System.Drawing.Point(302, 202);
            this.checkBoxPriceIncl.Name = "checkBoxPriceIncl";
            this.checkBoxPriceIncl.Size = new System.Drawing.Size(114, 17);
            this.checkBoxPriceIncl.TabIndex = 26;
            this.checkBoxPriceIncl.Text = "Belopp (inkl moms)";
            this.checkBoxPriceIncl.UseVisualStyleBackColor = true;
            this.checkBoxPriceIncl.CheckedChanged += new System.EventHandler(this.checkBoxPriceIncl_CheckedChanged);
            // 
            // comboBoxPriceIncl
            // 
            this.comboBoxPriceIncl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPriceIncl.FormattingEnabled = true;
            this.comboBoxPriceIncl.Location = new System.Drawing.Point(252, 200);
            this.comboBoxPriceIncl.Name = "comboBoxPriceIncl";
            this.comboBoxPriceIncl.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPriceIncl.TabIndex = 25;
            this.comboBoxPriceIncl.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPriceIncl_SelectionChangeCommitted);
            // 
            // checkBoxPriceExcl
            // 
            this.checkBoxPriceExcl.AutoSize = true;
            this.checkBoxPriceExcl.Location = new System.Drawing.Point(302, 175);
            this.checkBoxPriceExcl.Name = "checkBoxPriceExcl";
            this.checkBoxPriceExcl.Size = new System.Drawing.Size(117, 17);
            this.checkBoxPriceExcl.TabIndex = 24;
            this.checkBoxPriceExcl.Text = "Belopp (exkl moms)";
            this.checkBoxPriceExcl.UseVisualStyleBackColor = true;
            this.checkBoxPriceExcl.CheckedChanged += new System.EventHandler(this.checkBoxPriceExcl_CheckedChanged);
            // 
            // comboBoxPriceExcl
            // 
            this.comboBoxPriceExcl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPriceExcl.FormattingEnabled = true;
            this.comboBoxPriceExcl.Location = new System.Drawing.Point(252, 173);
            this.comboBoxPriceExcl.Name = "comboBoxPriceExcl";
            this.comboBoxPriceExcl.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPriceExcl.TabIndex = 23;
            this.comboBoxPriceExcl.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPriceExcl_SelectionChangeCommitted);
            // 
            // comboBoxCountry
            // 
            this.comboBoxCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCountry.FormattingEnabled = true;
            this.comboBoxCountry.Location = new System.Drawing.Point(252, 90);
            this.comboBoxCountry.Name = "comboBoxCountry";
            this.comboBoxCountry.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCountry.TabIndex = 17;
            this.comboBoxCountry.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCountry_SelectionChangeCommitted);
            // 
            // comboBoxCity
            // 
            this.comboBoxCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCity.FormattingEnabled = true;
            this.comboBoxCity.Location = new System.Drawing.Point(12, 281);
            this.comboBoxCity.Name = "comboBoxCity";
            this.comboBoxCity.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCity.TabIndex = 15;
            this.comboBoxCity.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCity_SelectionChangeCommitted);
            // 
            // comboBoxZipCode
            // 
            this.comboBoxZipCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxZipCode.FormattingEnabled = true;
            this.comboBoxZipCode.Location = new System.Drawing.Point(12, 254);
            this.comboBoxZipCode.Name = "comboBoxZipCode";
            this.comboBoxZipCode.Size = new System.Drawing.Size(44, 21);
            this.comboBoxZipCode.TabIndex = 13;
            this.comboBoxZipCode.SelectionChangeCommitted += new System.EventHandler(this.comboBoxZipCode_SelectionChangeCommitted);
            // 
            // comboBoxAddress2
            // 
            this.comboBoxAddress2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAddress2.FormattingEnabled = true;
            this.comboBoxAddress2.Location = new System.Drawing.Point(12, 227);
            this.comboBoxAddress2.Name = "comboBoxAddress2";
            this.comboBoxAddress2.Size = new System.Drawing.Size(44, 21);
            this.comboBoxAddress2.TabIndex = 11;
            this.comboBoxAddress2.SelectionChangeCommitted += new System.EventHandler(this.comboBoxAddress2_SelectionChangeCommitted);
            // 
            // comboBoxAddress1
            // 
            this.comboBoxAddress1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAddress1.FormattingEnabled = true;
            this.comboBoxAddress1.Location = new System.Drawing.Point(12, 200);
            this.comboBoxAddress1.Name = "comboBoxAddress1";
            this.comboBoxAddress1.Size = new System.Drawing.Size(44, 21);
            this.comboBoxAddress1.TabIndex = 9;
            this.comboBoxAddress1.SelectionChangeCommitted += new System.EventHandler(this.comboBoxAddress1_SelectionChangeCommitted);
            // 
            // comboBoxName
            // 
            this.comboBoxName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxName.FormattingEnabled = true;
            this.comboBoxName.Location = new System.Drawing.Point(12, 146);
            this.comboBoxName.Name = "comboBoxName";
            this.comboBoxName.Size = new System.Drawing.Size(44, 21);
            this.comboBoxName.TabIndex = 5;
            this.comboBoxName.SelectionChangeCommitted += new System.EventHandler(this.comboBoxName_SelectionChangeCommitted);
            // 
            // comboBoxCustomerNumber
            // 
            this.comboBoxCustomerNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCustomerNumber.FormattingEnabled = true;
            this.comboBoxCustomerNumber.Location = new System.Drawing.Point(12, 119);
            this.comboBoxCustomerNumber.Name = "comboBoxCustomerNumber";
            this.comboBoxCustomerNumber.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCustomerNumber.TabIndex = 3;
            this.comboBoxCustomerNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCustomerNumber_SelectionChangeCommitted);
            // 
            // checkBoxCountry
            // 
            this.checkBoxCountry.AutoSize = true;
            this.checkBoxCountry.Location = new System.Drawing.Point(302, 92);
            this.checkBoxCountry.Name = "checkBoxCountry";
            this.checkBoxCountry.Size = new System.Drawing.Size(50, 17);
            this.checkBoxCountry.TabIndex = 18;
            this.checkBoxCountry.Text = "Land";
            this.checkBoxCountry.UseVisualStyleBackColor = true;
            this.checkBoxCountry.CheckedChanged += new System.EventHandler(this.checkBoxCountry_CheckedChanged);
            // 
            // checkBoxCity
            // 
            this.checkBoxCity.AutoSize = true;
            this.checkBoxCity.Location = new System.Drawing.Point(62, 283);
            this.checkBoxCity.Name = "checkBoxCity";
            this.checkBoxCity.Size = new System.Drawing.Size(40, 17);
            this.checkBoxCity.TabIndex = 16;
            this.checkBoxCity.Text = "Ort";
            this.checkBoxCity.UseVisualStyleBackColor = true;
            this.checkBoxCity.CheckedChanged += new System.EventHandler(this.checkBoxCity_CheckedChanged);
            // 
            // checkBoxZipCode
            // 
            this.checkBoxZipCode.AutoSize = true;
            this.checkBoxZipCode.Location = new System.Drawing.Point(62, 256);
            this.checkBoxZipCode.Name = "checkBoxZipCode";
            this.checkBoxZipCode.Size = new System.Drawing.Size(84, 17);
            this.checkBoxZipCode.TabIndex = 14;
            this.checkBoxZipCode.Text = "Postnummer";
            this.checkBoxZipCode.UseVisualStyleBackColor = true;
            this.checkBoxZipCode.CheckedChanged += new System.EventHandler(this.checkBoxZipCode_CheckedChanged);
            // 
            // checkBoxAddress2
            // 
            this.checkBoxAddress2.AutoSize = true;
            this.checkBoxAddress2.Location = new System.Drawing.Point(62, 229);
            this.checkBoxAddress2.Name = "checkBoxAddress2";
            this.checkBoxAddress2.Size = new System.Drawing.Size(67, 17);
            this.checkBoxAddress2.TabIndex = 12;
            this.checkBoxAddress2.Text = "Adress 2";
            this.checkBoxAddress2.UseVisualStyleBackColor = true;
            this.checkBoxAddress2.CheckedChanged += new System.EventHandler(this.checkBoxAddress2_CheckedChanged);
            // 
            // checkBoxAddress1
            // 
            this.checkBoxAddress1.AutoSize = true;
            this.checkBoxAddress1.Location = new System.Drawing.Point(62, 202);
            this.checkBoxAddress1.Name = "checkBoxAddress1";
            this.checkBoxAddress1.Size = new System.Drawing.Size(67, 17);
            this.checkBoxAddress1.TabIndex = 10;
            this.checkBoxAddress1.Text = "Adress 1";
            this.checkBoxAddress1.UseVisualStyleBackColor = true;
            this.checkBoxAddress1.CheckedChanged += new System.EventHandler(this.checkBoxAddress1_CheckedChanged);
            // 
            // checkBoxName
            // 
            this.checkBoxName.AutoSize = true;
            this.checkBoxName.Location = new System.Drawing.Point(62, 148);
            this.checkBoxName.Name = "checkBoxName";
            this.checkBoxName.Size = new System.Drawing.Size(77, 17);
            this.checkBoxName.TabIndex = 6;
            this.checkBoxName.Text = "Kundnamn";
            this.checkBoxName.UseVisualStyleBackColor = true;
            this.checkBoxName.CheckedChanged += new System.EventHandler(this.checkBoxName_CheckedChanged);
            // 
            // checkBoxCustomerNumber
            // 
            this.checkBoxCustomerNumber.AutoSize = true;
            this.checkBoxCustomerNumber.Location = new System.Drawing.Point(62, 121);
            this.checkBoxCustomerNumber.Name = "checkBoxCustomerNumber";
            this.checkBoxCustomerNumber.Size = new System.Drawing.Size(88, 17);
            this.checkBoxCustomerNumber.TabIndex = 4;
            this.checkBoxCustomerNumber.Text = "Kundnummer";
            this.checkBoxCustomerNumber.UseVisualStyleBackColor = true;
            this.checkBoxCustomerNumber.CheckedChanged += new System.EventHandler(this.checkBoxCustomerNumber_CheckedChanged);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(421, 323);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 34;
            this.buttonCancel.Text = "Avbryt";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(340, 323);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 33;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // groupBoxFile
            // 
            this.groupBoxFile.Controls.Add(this.comboBoxTextType);
            this.groupBoxFile.Controls.Add(this.labelTextType);
            this.groupBoxFile.Controls.Add(this.labelFileType);
            this.groupBoxFile.Controls.Add(this.comboBoxFileType);
            this.groupBoxFile.Controls.Add(this.labelDataType);
            this.groupBoxFile.Controls.Add(this.comboBoxDataType);
            this.groupBoxFile.Location = new System.Drawing.Point(12, 12);
            this.groupBoxFile.Name = "groupBoxFile";
            this.groupBoxFile.Size = new System.Drawing.Size(484, 74);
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
            // labelFileType
            // 
            this.labelFileType.AutoSize = true;
            this.labelFileType.Location = new System.Drawing.Point(242, 22);
            this.labelFileType.Name = "labelFileType";
            this.labelFileType.Size = new System.Drawing.Size(31, 13);
            this.labelFileType.TabIndex = 3;
            this.labelFileType.Text = "Filtyp";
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
            this.labelDataType.TabIndex = 1;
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
            // checkBoxOrganisationNumber
            // 
            this.checkBoxOrganisationNumber.AutoSize = true;
            this.checkBoxOrganisationNumber.Location = new System.Drawing.Point(62, 175);
            this.checkBoxOrganisationNumber.Name = "checkBoxOrganisationNumber";
            this.checkBoxOrganisationNumber.Size = new System.Drawing.Size(127, 17);
            this.checkBoxOrganisationNumber.TabIndex = 8;
            this.checkBoxOrganisationNumber.Text = "Organisationsnummer";
            this.checkBoxOrganisationNumber.UseVisualStyleBackColor = true;
            this.checkBoxOrganisationNumber.CheckedChanged += new System.EventHandler(this.checkBoxOrganisationNumber_CheckedChanged);
            // 
            // comboBoxOrganisationNumber
            // 
            this.comboBoxOrganisationNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOrganisationNumber.FormattingEnabled = true;
            this.comboBoxOrganisationNumber.Location = new System.Drawing.Point(12, 173);
            this.comboBoxOrganisationNumber.Name = "comboBoxOrganisationNumber";
            this.comboBoxOrganisationNumber.Size = new System.Drawing.Size(44, 21);
            this.comboBoxOrganisationNumber.TabIndex = 7;
            this.comboBoxOrganisationNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxOrganisationNumber_SelectionChangeCommitted);
            // 
            // ExportListCreditBill
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(508, 358);
            this.Controls.Add(this.checkBoxOrganisationNumber);
            this.Controls.Add(this.comboBoxOrganisationNumber);
            this.Controls.Add(this.checkBoxBilled);
            this.Controls.Add(this.comboBoxBilled);
            this.Controls.Add(this.checkBoxCurrency);
            this.Controls.Add(this.comboBoxCurrency);
            this.Controls.Add(this.checkBoxAccounted);
            this.Controls.Add(this.comboBoxAccounted);
            this.Controls.Add(this.checkBoxBillDate);
            this.Controls.Add(this.comboBoxBillDate);
            this.Controls.Add(this.checkBoxBillNumber);
            this.Controls.Add(this.comboBoxBillNumber);
            this.Controls.Add(this.checkBoxTerminated);
            this.Controls.Add(this.comboBoxTerminated);
            this.Controls.Add(this.checkBoxPriceIncl);
            this.Controls.Add(this.comboBoxPriceIncl);
            this.Controls.Add(this.checkBoxPriceExcl);
            this.Controls.Add(this.comboBoxPriceExcl);
            this.Controls.Add(this.comboBoxCountry);
            this.Controls.Add(this.comboBoxCity);
            this.Controls.Add(this.comboBoxZipCode);
            this.Controls.Add(this.comboBoxAddress2);
            this.Controls.Add(this.comboBoxAddress1);
            this.Controls.Add(this.comboBoxName);
            this.Controls.Add(this.comboBoxCustomerNumber);
            this.Controls.Add(this.checkBoxCountry);
            this.Controls.Add(this.checkBoxCity);
            this.Controls.Add(this.checkBoxZipCode);
            this.Controls.Add(this.checkBoxAddress2);
            this.Controls.Add(this.checkBoxAddress1);
            this.Controls.Add(this.checkBoxName);
            this.Controls.Add(this.checkBoxCustomerNumber);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxFile);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(524, 396);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(524, 396);
            this.Name = "ExportListCreditBill";
            this.ShowIcon = false;
            this.Text = "Exportera lista";
            this.Activated += new System.EventHandler(this.ExportListCreditBill_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportListCreditBill_FormClosing);
            this.Load += new System.EventHandler(this.ExportListCreditBill_Load);
            this.groupBoxFile.ResumeLayout(false);
            this.groupBoxFile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
