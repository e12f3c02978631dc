namespace Ekonomi
{
    using System.Security.Cryptography;
    using System.Windows.Forms;



    public partial class ExportListBillRemind : Form
    {

        public void InitializeComponent()
        {
            this.groupBoxFile = new GroupBox();
            this.comboBoxTextType = new ComboBox();
            this.labelTextType = new Label();
            this.labelFileType = new Label();
            this.comboBoxFileType = new ComboBox();
            this.labelDataType = new Label();
            this.comboBoxDataType = new ComboBox();
            this.buttonCancel = new Button();
            this.buttonOK = new Button();
            this.checkBoxCurrency = new CheckBox();
            this.comboBoxCurrency = new ComboBox();
            this.checkBoxAccounted = new CheckBox();
            this.comboBoxAccounted = new ComboBox();
            this.checkBoxDueDate = new CheckBox();
            this.comboBoxDueDate = new ComboBox();
            this.checkBoxBillDate = new CheckBox();
            this.comboBoxBillDate = new ComboBox();
            this.checkBoxOcr = new CheckBox();
            this.comboBoxOcr = new ComboBox();
            this.checkBoxBillNumber = new CheckBox();
            this.comboBoxBillNumber = new ComboBox();
            this.checkBoxTerminated = new CheckBox();
            this.comboBoxTerminated = new ComboBox();
            this.checkBoxRemindDate = new CheckBox();
            this.comboBoxRemindDate = new ComboBox();
            this.checkBoxPaid = new CheckBox();
            this.comboBoxPaid = new ComboBox();
            this.checkBoxPriceIncl = new CheckBox();
            this.comboBoxPriceIncl = new ComboBox();
            this.checkBoxPriceExcl = new CheckBox();
            this.comboBoxPriceExcl = new ComboBox();
            this.checkBoxTermDays = new CheckBox();
            this.comboBoxTermDays = new ComboBox();
            this.comboBoxCountry = new ComboBox();
            this.comboBoxCity = new ComboBox();
            this.comboBoxZipCode = new ComboBox();
            this.comboBoxAddress2 = new ComboBox();
            this.comboBoxAddress1 = new ComboBox();
            this.comboBoxName = new ComboBox();
            this.comboBoxCustomerNumber = new ComboBox();
            this.checkBoxCountry = new CheckBox();
            this.checkBoxCity = new CheckBox();
            this.checkBoxZipCode = new CheckBox();
            this.checkBoxAddress2 = new CheckBox();
            this.checkBoxAddress1 = new CheckBox();
            this.checkBoxName = new CheckBox();
            this.checkBoxCustomerNumber = new CheckBox();
            this.checkBoxDueDateRemind = new CheckBox();
            this.comboBoxDueDateRemind = new ComboBox();
            this.checkBoxAccountedRemind = new CheckBox();
            this.comboBoxAccountedRemind = new ComboBox();
            this.checkBoxTerminatedRemind = new CheckBox();
            this.comboBoxTerminatedRemind = new ComboBox();
            this.checkBoxPaidRemind = new CheckBox();
            this.comboBoxPaidRemind = new ComboBox();
            this.checkBoxNumber = new CheckBox();
            this.comboBoxNumber = new ComboBox();
            this.checkBoxFeeExcl = new CheckBox();
            this.comboBoxFeeExcl = new ComboBox();
            this.checkBoxFeeIncl = new CheckBox();
            this.comboBoxFeeIncl = new ComboBox();
            this.checkBoxCount = new CheckBox();
            this.comboBoxCount = new ComboBox();
            this.checkBoxBilledRemind = new CheckBox();
            this.comboBoxBilledRemind = new ComboBox();
            this.checkBoxOrganisationNumber = new CheckBox();
            this.comboBoxOrganisationNumber = new ComboBox();
            this.checkBoxPaymentLeft = new CheckBox();
            this.comboBoxPaymentLeft = new ComboBox();
            this.checkBoxPaymentReceived = new CheckBox();
            this.comboBoxPaymentReceived = new ComboBox();
            this.groupBoxFile.SuspendLayout();
            this.SuspendLayout();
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
            this.groupBoxFile.Size = new System.Drawing.Size(539, 74);
            this.groupBoxFile.TabIndex = 0;
            this.groupBoxFile.TabStop = false;
            this.groupBoxFile.Text = "Filformat";
            // 
            // comboBoxTextType
            // 
            this.comboBoxTextType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTextType.FormattingEnabled = true;
            this.comboBoxTextType.Location = new System.Drawing.Point(67, 46);
            this.comboBoxTextType.Name = "comboBoxTextType";
            this.comboBoxTextType.Size = new System.Drawing.Size(164, 21);
            this.comboBoxTextType.TabIndex = 2;
            this.comboBoxTextType.SelectionChangeCommitted += this.comboBoxTextType_SelectionChangeCommitted;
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
            this.comboBoxFileType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxFileType.FormattingEnabled = true;
            this.comboBoxFileType.Location = new System.Drawing.Point(279, 19);
            this.comboBoxFileType.Name = "comboBoxFileType";
            this.comboBoxFileType.Size = new System.Drawing.Size(58, 21);
            this.comboBoxFileType.TabIndex = 1;
            this.comboBoxFileType.SelectionChangeCommitted += this.comboBoxFileType_SelectionChangeCommitted;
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
            this.comboBoxDataType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDataType.FormattingEnabled = true;
            this.comboBoxDataType.Location = new System.Drawing.Point(67, 19);
            this.comboBoxDataType.Name = "comboBoxDataType";
            this.comboBoxDataType.Size = new System.Drawing.Size(164, 21);
            this.comboBoxDataType.TabIndex = 0;
            this.comboBoxDataType.SelectionChangeCommitted += this.comboBoxDataType_SelectionChangeCommitted;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(476, 535);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 64;
            this.buttonCancel.Text = "Avbryt";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += this.buttonCancel_Click;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(395, 535);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 63;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += this.buttonOK_Click;
            // 
            // checkBoxCurrency
            // 
            this.checkBoxCurrency.AutoSize = true;
            this.checkBoxCurrency.Location = new System.Drawing.Point(62, 445);
            this.checkBoxCurrency.Name = "checkBoxCurrency";
            this.checkBoxCurrency.Size = new System.Drawing.Size(56, 17);
            this.checkBoxCurrency.TabIndex = 28;
            this.checkBoxCurrency.Text = "Valuta";
            this.checkBoxCurrency.UseVisualStyleBackColor = true;
            this.checkBoxCurrency.CheckedChanged += this.checkBoxCurrency_CheckedChanged;
            // 
            // comboBoxCurrency
            // 
            this.comboBoxCurrency.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCurrency.FormattingEnabled = true;
            this.comboBoxCurrency.Location = new System.Drawing.Point(12, 443);
            this.comboBoxCurrency.Name = "comboBoxCurrency";
            this.comboBoxCurrency.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCurrency.TabIndex = 27;
            this.comboBoxCurrency.SelectionChangeCommitted += this.comboBoxCurrency_SelectionChangeCommitted;
            // 
            // checkBoxAccounted
            // 
            this.checkBoxAccounted.AutoSize = true;
            this.checkBoxAccounted.Location = new System.Drawing.Point(318, 312);
            this.checkBoxAccounted.Name = "checkBoxAccounted";
            this.checkBoxAccounted.Size = new System.Drawing.Size(105, 17);
            this.checkBoxAccounted.TabIndex = 50;
            this.checkBoxAccounted.Text = "Bokförd (faktura)";
            this.checkBoxAccounted.UseVisualStyleBackColor = true;
            this.checkBoxAccounted.CheckedChanged += this.checkBoxAccounted_CheckedChanged;
            // 
            // comboBoxAccounted
            // 
            this.comboBoxAccounted.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxAccounted.FormattingEnabled = true;
            this.comboBoxAccounted.Location = new System.Drawing.Point(268, 310);
            this.comboBoxAccounted.Name = "comboBoxAccounted";
            this.comboBoxAccounted.Size = new System.Drawing.Size(44, 21);
            this.comboBoxAccounted.TabIndex = 49;
            this.comboBoxAccounted.SelectionChangeCommitted += this.comboBoxAccounted_SelectionChangeCommitted;
            // 
            // checkBoxDueDate
            // 
            this.checkBoxDueDate.AutoSize = true;
            this.checkBoxDueDate.Location = new System.Drawing.Point(318, 229);
            this.checkBoxDueDate.Name = "checkBoxDueDate";
            this.checkBoxDueDate.Size = new System.Drawing.Size(131, 17);
            this.checkBoxDueDate.TabIndex = 44;
            this.checkBoxDueDate.Text = "Förfallodatum (faktura)";
            this.checkBoxDueDate.UseVisualStyleBackColor = true;
            this.checkBoxDueDate.CheckedChanged += this.checkBoxDueDate_CheckedChanged;
            // 
            // comboBoxDueDate
            // 
            this.comboBoxDueDate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDueDate.FormattingEnabled = true;
            this.comboBoxDueDate.Location = new System.Drawing.Point(268, 227);
            this.comboBoxDueDate.Name = "comboBoxDueDate";
            this.comboBoxDueDate.Size = new System.Drawing.Size(44, 21);
            this.comboBoxDueDate.TabIndex = 43;
            this.comboBoxDueDate.SelectionChangeCommitted += this.comboBoxDueDate_SelectionChangeCommitted;
            // 
            // checkBoxBillDate
            // 
            this.checkBoxBillDate.AutoSize = true;
            this.checkBoxBillDate.Location = new System.Drawing.Point(318, 202);
            this.checkBoxBillDate.Name = "checkBoxBillDate";
            this.checkBoxBillDate.Size = new System.Drawing.Size(91, 17);
            this.checkBoxBillDate.TabIndex = 42;
            this.checkBoxBillDate.Text = "Fakturadatum";
            this.checkBoxBillDate.UseVisualStyleBackColor = true;
            this.checkBoxBillDate.CheckedChanged += this.checkBoxBillDate_CheckedChanged;
            // 
            // comboBoxBillDate
            // 
            this.comboBoxBillDate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxBillDate.FormattingEnabled = true;
            this.comboBoxBillDate.Location = new System.Drawing.Point(268, 200);
            this.comboBoxBillDate.Name = "comboBoxBillDate";
            this.comboBoxBillDate.Size = new System.Drawing.Size(44, 21);
            this.comboBoxBillDate.TabIndex = 41;
            this.comboBoxBillDate.SelectionChangeCommitted += this.comboBoxBillDate_SelectionChangeCommitted;
            // 
            // checkBoxOcr
            // 
            this.checkBoxOcr.AutoSize = true;
            this.checkBoxOcr.Location = new System.Drawing.Point(62, 175);
            this.checkBoxOcr.Name = "checkBoxOcr";
            this.checkBoxOcr.Size = new System.Drawing.Size(49, 17);
            this.checkBoxOcr.TabIndex = 8;
            this.checkBoxOcr.Text = "OCR";
            this.checkBoxOcr.UseVisualStyleBackColor = true;
            this.checkBoxOcr.CheckedChanged += this.checkBoxOcr_CheckedChanged;
            // 
            // comboBoxOcr
            // 
            this.comboBoxOcr.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxOcr.FormattingEnabled = true;
            this.comboBoxOcr.Location = new System.Drawing.Point(12, 173);
            this.comboBoxOcr.Name = "comboBoxOcr";
            this.comboBoxOcr.Size = new System.Drawing.Size(44, 21);
            this.comboBoxOcr.TabIndex = 7;
            this.comboBoxOcr.SelectionChangeCommitted += this.comboBoxOcr_SelectionChangeCommitted;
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
            this.checkBoxBillNumber.CheckedChanged += this.checkBoxBillNumber_CheckedChanged;
            // 
            // comboBoxBillNumber
            // 
            this.comboBoxBillNumber.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxBillNumber.FormattingEnabled = true;
            this.comboBoxBillNumber.Location = new System.Drawing.Point(12, 92);
            this.comboBoxBillNumber.Name = "comboBoxBillNumber";
            this.comboBoxBillNumber.Size = new System.Drawing.Size(44, 21);
            this.comboBoxBillNumber.TabIndex = 1;
            this.comboBoxBillNumber.SelectionChangeCommitted += this.comboBoxBillNumber_SelectionChangeCommitted;
            // 
            // checkBoxTerminated
            // 
            this.checkBoxTerminated.AutoSize = true;
            this.checkBoxTerminated.Location = new System.Drawing.Point(318, 283);
            this.checkBoxTerminated.Name = "checkBoxTerminated";
            this.checkBoxTerminated.Size = new System.Drawing.Size(118, 17);
            this.checkBoxTerminated.TabIndex = 48;
            this.checkBoxTerminated.Text = "Makulerad (faktura)";
            this.checkBoxTerminated.UseVisualStyleBackColor = true;
            this.checkBoxTerminated.CheckedChanged += this.checkBoxTerminated_CheckedChanged;
            // 
            // comboBoxTerminated
            // 
            this.comboBoxTerminated.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTerminated.FormattingEnabled = true;
            this.comboBoxTerminated.Location = new System.Drawing.Point(268, 281);
            this.comboBoxTerminated.Name = "comboBoxTerminated";
            this.comboBoxTerminated.Size = new System.Drawing.Size(44, 21);
            this.comboBoxTerminated.TabIndex = 47;
            this.comboBoxTerminated.SelectionChangeCommitted += this.comboBoxTerminated_SelectionChangeCommitted;
            // 
            // checkBoxRemindDate
            // 
            this.checkBoxRemindDate.AutoSize = true;
            this.checkBoxRemindDate.Location = new System.Drawing.Point(318, 366);
            this.checkBoxRemindDate.Name = "checkBoxRemindDate";
            this.checkBoxRemindDate.Size = new System.Drawing.Size(109, 17);
            this.checkBoxRemindDate.TabIndex = 54;
            this.checkBoxRemindDate.Text = "Påminnelsedatum";
            this.checkBoxRemindDate.UseVisualStyleBackColor = true;
            this.checkBoxRemindDate.CheckedChanged += this.checkBoxRemindDate_CheckedChanged;
            // 
            // comboBoxRemindDate
            // 
            this.comboBoxRemindDate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxRemindDate.FormattingEnabled = true;
            this.comboBoxRemindDate.Location = new System.Drawing.Point(268, 364);
            this.comboBoxRemindDate.Name = "comboBoxRemindDate";
            this.comboBoxRemindDate.Size = new System.Drawing.Size(44, 21);
            this.comboBoxRemindDate.TabIndex = 53;
            this.comboBoxRemindDate.SelectionChangeCommitted += this.comboBoxRemindDate_SelectionChangeCommitted;
            // 
            // checkBoxPaid
            // 
            this.checkBoxPaid.AutoSize = true;
            this.checkBoxPaid.Location = new System.Drawing.Point(318, 256);
            this.checkBoxPaid.Name = "checkBoxPaid";
            this.checkBoxPaid.Size = new System.Drawing.Size(98, 17);
            this.checkBoxPaid.TabIndex = 46;
            this.checkBoxPaid.Text = "Betald (faktura)";
            this.checkBoxPaid.UseVisualStyleBackColor = true;
            this.checkBoxPaid.CheckedChanged += this.checkBoxPaid_CheckedChanged;
            // 
            // comboBoxPaid
            // 
            this.comboBoxPaid.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPaid.FormattingEnabled = true;
            this.comboBoxPaid.Location = new System.Drawing.Point(268, 254);
            this.comboBoxPaid.Name = "comboBoxPaid";
            this.comboBoxPaid.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPaid.TabIndex = 45;
            this.comboBoxPaid.SelectionChangeCommitted += this.comboBoxPaid_SelectionChangeCommitted;
            // 
            // checkBoxPriceIncl
            // 
            this.checkBoxPriceIncl.AutoSize = true;
            this.checkBoxPriceIncl.Location = new System.Drawing.Point(62, 499);
            this.checkBoxPriceIncl.Name = "checkBoxPriceIncl";
            this.checkBoxPriceIncl.Size = new System.Drawing.Size(114, 17);
            this.checkBoxPriceIncl.TabIndex = 32;
            this.checkBoxPriceIncl.Text = "Belopp (inkl moms)";
            this.checkBoxPriceIncl.UseVisualStyleBackColor = true;
            this.checkBoxPriceIncl.CheckedChanged += this.checkBoxPriceIncl_CheckedChanged;
            // 
            // comboBoxPriceIncl
            // 
            this.comboBoxPriceIncl.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPriceIncl.FormattingEnabled = true;
            this.comboBoxPriceIncl.Location = new System.Drawing.Point(12, 497);
            this.comboBoxPriceIncl.Name = "comboBoxPriceIncl";
            this.comboBoxPriceIncl.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPriceIncl.TabIndex = 31;
            this.comboBoxPriceIncl.SelectionChangeCommitted += this.comboBoxPriceIncl_SelectionChangeCommitted;
            // 
            // checkBoxPriceExcl
            // 
            this.checkBoxPriceExcl.AutoSize = true;
            this.checkBoxPriceExcl.Location = new System.Drawing.Point(62, 472);
            this.checkBoxPriceExcl.Name = "checkBoxPriceExcl";
            this.checkBoxPriceExcl.Size = new System.Drawing.Size(117, 17);
            this.checkBoxPriceExcl.TabIndex = 30;
            this.checkBoxPriceExcl.Text = "Belopp (exkl moms)";
            this.checkBoxPriceExcl.UseVisualStyleBackColor = true;
            this.checkBoxPriceExcl.CheckedChanged += this.checkBoxPriceExcl_CheckedChanged;
            // 
            // comboBoxPriceExcl
            // 
            this.comboBoxPriceExcl.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPriceExcl.FormattingEnabled = true;
            this.comboBoxPriceExcl.Location = new System.Drawing.Point(12, 470);
            this.comboBoxPriceExcl.Name = "comboBoxPriceExcl";
            this.comboBoxPriceExcl.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPriceExcl.TabIndex = 29;
            this.comboBoxPriceExcl.SelectionChangeCommitted += this.comboBoxPriceExcl_SelectionChangeCommitted;
            // 
            // checkBoxTermDays
            // 
            this.checkBoxTermDays.AutoSize = true;
            this.checkBoxTermDays.Location = new System.Drawing.Point(62, 418);
            this.checkBoxTermDays.Name = "checkBoxTermDays";
            this.checkBoxTermDays.Size = new System.Drawing.Size(138, 17);
            this.checkBoxTermDays.TabIndex = 26;
            this.checkBoxTermDays.Text = "Betalningsvillkor (dagar)";
            this.checkBoxTermDays.UseVisualStyleBackColor = true;
            this.checkBoxTermDays.CheckedChanged += this.checkBoxTermDays_CheckedChanged;
            // 
            // comboBoxTermDays
            // 
            this.comboBoxTermDays.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTermDays.FormattingEnabled = true;
            this.comboBoxTermDays.Location = new System.Drawing.Point(12, 416);
            this.comboBoxTermDays.Name = "comboBoxTermDays";
            this.comboBoxTermDays.Size = new System.Drawing.Size(44, 21);
            this.comboBoxTermDays.TabIndex = 25;
            this.comboBoxTermDays.SelectionChangeCommitted += this.comboBoxTermDays_SelectionChangeCommitted;
            // 
            // comboBoxCountry
            // 
            this.comboBoxCountry.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCountry.FormattingEnabled = true;
            this.comboBoxCountry.Location = new System.Drawing.Point(12, 389);
            this.comboBoxCountry.Name = "comboBoxCountry";
            this.comboBoxCountry.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCountry.TabIndex = 23;
            this.comboBoxCountry.SelectionChangeCommitted += this.comboBoxCountry_SelectionChangeCommitted;
            // 
            // comboBoxCity
            // 
            this.comboBoxCity.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCity.FormattingEnabled = true;
            this.comboBoxCity.Location = new System.Drawing.Point(12, 362);
            this.comboBoxCity.Name = "comboBoxCity";
            this.comboBoxCity.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCity.TabIndex = 21;
            this.comboBoxCity.SelectionChangeCommitted += this.comboBoxCity_SelectionChangeCommitted;
            // 
            // comboBoxZipCode
            // 
            this.comboBoxZipCode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxZipCode.FormattingEnabled = true;
            this.comboBoxZipCode.Location = new System.Drawing.Point(12, 335);
            this.comboBoxZipCode.Name = "comboBoxZipCode";
            this.comboBoxZipCode.Size = new System.Drawing.Size(44, 21);
            this.comboBoxZipCode.TabIndex = 19;
            this.comboBoxZipCode.SelectionChangeCommitted += this.comboBoxZipCode_SelectionChangeCommitted;
            // 
            // comboBoxAddress2
            // 
            this.comboBoxAddress2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxAddress2.FormattingEnabled = true;
            this.comboBoxAddress2.Location = new System.Drawing.Point(12, 308);
            this.comboBoxAddress2.Name = "comboBoxAddress2";
            this.comboBoxAddress2.Size = new System.Drawing.Size(44, 21);
            this.comboBoxAddress2.TabIndex = 17;
            this.comboBoxAddress2.SelectionChangeCommitted += this.comboBoxAddress2_SelectionChangeCommitted;
            // 
            // comboBoxAddress1
            // 
            this.comboBoxAddress1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxAddress1.FormattingEnabled = true;
            this.comboBoxAddress1.Location = new System.Drawing.Point(12, 281);
            this.comboBoxAddress1.Name = "comboBoxAddress1";
            this.comboBoxAddress1.Size = new System.Drawing.Size(44, 21);
            this.comboBoxAddress1.TabIndex = 15;
            this.comboBoxAddress1.SelectionChangeCommitted += this.comboBoxAddress1_SelectionChangeCommitted;
            // 
            // comboBoxName
            // 
            this.comboBoxName.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxName.FormattingEnabled = true;
            this.comboBoxName.Location = new System.Drawing.Point(12, 227);
            this.comboBoxName.Name = "comboBoxName";
            this.comboBoxName.Size = new System.Drawing.Size(44, 21);
            this.comboBoxName.TabIndex = 11;
            this.comboBoxName.SelectionChangeCommitted += this.comboBoxName_SelectionChangeCommitted;
            // 
            // comboBoxCustomerNumber
            // 
            this.comboBoxCustomerNumber.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCustomerNumber.FormattingEnabled = true;
            this.comboBoxCustomerNumber.Location = new System.Drawing.Point(12, 200);
            this.comboBoxCustomerNumber.Name = "comboBoxCustomerNumber";
            this.comboBoxCustomerNumber.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCustomerNumber.TabIndex = 9;
            this.comboBoxCustomerNumber.SelectionChangeCommitted += this.comboBoxCustomerNumber_SelectionChangeCommitted;
            // 
            // checkBoxCountry
            // 
            this.checkBoxCountry.AutoSize = true;
            this.checkBoxCountry.Location = new System.Drawing.Point(62, 391);
            this.checkBoxCountry.Name = "checkBoxCountry";
            this.checkBoxCountry.Size = new System.Drawing.Size(50, 17);
            this.checkBoxCountry.TabIndex = 24;
            this.checkBoxCountry.Text = "Land";
            this.checkBoxCountry.UseVisualStyleBackColor = true;
            this.checkBoxCountry.CheckedChanged += this.checkBoxCountry_CheckedChanged;
            // 
            // checkBoxCity
            // 
            this.checkBoxCity.AutoSize = true;
            this.checkBoxCity.Location = new System.Drawing.Point(62, 364);
            this.checkBoxCity.Name = "checkBoxCity";
            this.checkBoxCity.Size = new System.Drawing.Size(40, 17);
            this.checkBoxCity.TabIndex = 22;
            this.checkBoxCity.Text = "Ort";
            this.checkBoxCity.UseVisualStyleBackColor = true;
            this.checkBoxCity.CheckedChanged += this.checkBoxCity_CheckedChanged;
            // 
            // checkBoxZipCode
            // 
            this.checkBoxZipCode.AutoSize = true;
            this.checkBoxZipCode.Location = new System.Drawing.Point(62, 337);
            this.checkBoxZipCode.Name = "checkBoxZipCode";
            this.checkBoxZipCode.Size = new System.Drawing.Size(84, 17);
            this.checkBoxZipCode.TabIndex = 20;
            this.checkBoxZipCode.Text = "Postnummer";
            this.checkBoxZipCode.UseVisualStyleBackColor = true;
            this.checkBoxZipCode.CheckedChanged += this.checkBoxZipCode_CheckedChanged;
            // 
            // checkBoxAddress2
            // 
            this.checkBoxAddress2.AutoSize = true;
            this.checkBoxAddress2.Location = new System.Drawing.Point(62, 310);
            this.checkBoxAddress2.Name = "checkBoxAddress2";
            this.checkBoxAddress2.Size = new System.Drawing.Size(67, 17);
            this.checkBoxAddress2.TabIndex = 18;
            this.checkBoxAddress2.Text = "Adress 2";
            this.checkBoxAddress2.UseVisualStyleBackColor = true;
            this.checkBoxAddress2.CheckedChanged += this.checkBoxAddress2_CheckedChanged;
            // 
            // checkBoxAddress1
            // 
            this.checkBoxAddress1.AutoSize = true;
            this.checkBoxAddress1.Location = new System.Drawing.Point(62, 283);
            this.checkBoxAddress1.Name = "checkBoxAddress1";
            this.checkBoxAddress1.Size = new System.Drawing.Size(67, 17);
            this.checkBoxAddress1.TabIndex = 16;
            this.checkBoxAddress1.Text = "Adress 1";
            this.checkBoxAddress1.UseVisualStyleBackColor = true;
            this.checkBoxAddress1.CheckedChanged += this.checkBoxAddress1_CheckedChanged;
            // 
            // checkBoxName
            // 
            this.checkBoxName.AutoSize = true;
            this.checkBoxName.Location = new System.Drawing.Point(62, 229);
            this.checkBoxName.Name = "checkBoxName";
            this.checkBoxName.Size = new System.Drawing.Size(77, 17);
            this.checkBoxName.TabIndex = 12;
            this.checkBoxName.Text = "Kundnamn";
            this.checkBoxName.UseVisualStyleBackColor = true;
            this.checkBoxName.CheckedChanged += this.checkBoxName_CheckedChanged;
            // 
            // checkBoxCustomerNumber
            // 
            this.checkBoxCustomerNumber.AutoSize = true;
            this.checkBoxCustomerNumber.Location = new System.Drawing.Point(62, 202);
            this.checkBoxCustomerNumber.Name = "checkBoxCustomerNumber";
            this.checkBoxCustomerNumber.Size = new System.Drawing.Size(88, 17);
            this.checkBoxCustomerNumber.TabIndex = 10;
            this.checkBoxCustomerNumber.Text = "Kundnummer";
            this.checkBoxCustomerNumber.UseVisualStyleBackColor = true;
            this.checkBoxCustomerNumber.CheckedChanged += this.checkBoxCustomerNumber_CheckedChanged;
            // 
            // checkBoxDueDateRemind
            // 
            this.checkBoxDueDateRemind.AutoSize = true;
            this.checkBoxDueDateRemind.Location = new System.Drawing.Point(318, 393);
            this.checkBoxDueDateRemind.Name = "checkBoxDueDateRemind";
            this.checkBoxDueDateRemind.Size = new System.Drawing.Size(151, 17);
            this.checkBoxDueDateRemind.TabIndex = 56;
            this.checkBoxDueDateRemind.Text = "Förfallodatum (påminnelse)";
            this.checkBoxDueDateRemind.UseVisualStyleBackColor = true;
            this.checkBoxDueDateRemind.CheckedChanged += this.checkBoxDueDateRemind_CheckedChanged;
            // 
            // comboBoxDueDateRemind
            // 
            this.comboBoxDueDateRemind.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDueDateRemind.FormattingEnabled = true;
            this.comboBoxDueDateRemind.Location = new System.Drawing.Point(268, 391);
            this.comboBoxDueDateRemind.Name = "comboBoxDueDateRemind";
            this.comboBoxDueDateRemind.Size = new System.Drawing.Size(44, 21);
            this.comboBoxDueDateRemind.TabIndex = 55;
            this.comboBoxDueDateRemind.SelectionChangeCommitted += this.comboBoxDueDateRemind_SelectionChangeCommitted;
            // 
            // checkBoxAccountedRemind
            // 
            this.checkBoxAccountedRemind.AutoSize = true;
            this.checkBoxAccountedRemind.Location = new System.Drawing.Point(318, 476);
            this.checkBoxAccountedRemind.Name = "checkBoxAccountedRemind";
            this.checkBoxAccountedRemind.Size = new System.Drawing.Size(125, 17);
            this.checkBoxAccountedRemind.TabIndex = 62;
            this.checkBoxAccountedRemind.Text = "Bokförd (påminnelse)";
            this.checkBoxAccountedRemind.UseVisualStyleBackColor = true;
            this.checkBoxAccountedRemind.CheckedChanged += this.checkBoxAccountedRemind_CheckedChanged;
            // 
            // comboBoxAccountedRemind
            // 
            this.comboBoxAccountedRemind.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxAccountedRemind.FormattingEnabled = true;
            this.comboBoxAccountedRemind.Location = new System.Drawing.Point(268, 474);
            this.comboBoxAccountedRemind.Name = "comboBoxAccountedRemind";
            this.comboBoxAccountedRemind.Size = new System.Drawing.Size(44, 21);
            this.comboBoxAccountedRemind.TabIndex = 61;
            this.comboBoxAccountedRemind.SelectionChangeCommitted += this.comboBoxAccountedRemind_SelectionChangeCommitted;
            // 
            // checkBoxTerminatedRemind
            // 
            this.checkBoxTerminatedRemind.AutoSize = true;
            this.checkBoxTerminatedRemind.Location = new System.Drawing.Point(318, 447);
            this.checkBoxTerminatedRemind.Name = "checkBoxTerminatedRemind";
            this.checkBoxTerminatedRemind.Size = new System.Drawing.Size(138, 17);
            this.checkBoxTerminatedRemind.TabIndex = 60;
            this.checkBoxTerminatedRemind.Text = "Makulerad (påminnelse)";
            this.checkBoxTerminatedRemind.UseVisualStyleBackColor = true;
            this.checkBoxTerminatedRemind.CheckedChanged += this.checkBoxTerminatedRemind_CheckedChanged;
            // 
            // comboBoxTerminatedRemind
            // 
            this.comboBoxTerminatedRemind.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTerminatedRemind.FormattingEnabled = true;
            this.comboBoxTerminatedRemind.Location = new System.Drawing.Point(268, 445);
            this.comboBoxTerminatedRemind.Name = "comboBoxTerminatedRemind";
            this.comboBoxTerminatedRemind.Size = new System.Drawing.Size(44, 21);
            this.comboBoxTerminatedRemind.TabIndex = 59;
            this.comboBoxTerminatedRemind.SelectionChangeCommitted += this.comboBoxTerminatedRemind_SelectionChangeCommitted;
            // 
            // checkBoxPaidRemind
            // 
            this.checkBoxPaidRemind.AutoSize = true;
            this.checkBoxPaidRemind.Location = new System.Drawing.Point(318, 420);
            this.checkBoxPaidRemind.Name = "checkBoxPaidRemind";
            this.checkBoxPaidRemind.Size = new System.Drawing.Size(118, 17);
            this.checkBoxPaidRemind.TabIndex = 58;
            this.checkBoxPaidRemind.Text = "Betald (påminnelse)";
            this.checkBoxPaidRemind.UseVisualStyleBackColor = true;
            this.checkBoxPaidRemind.CheckedChanged += this.checkBoxPaidRemind_CheckedChanged;
            // 
            // comboBoxPaidRemind
            // 
            this.comboBoxPaidRemind.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPaidRemind.FormattingEnabled = true;
            this.comboBoxPaidRemind.Location = new System.Drawing.Point(268, 418);
            this.comboBoxPaidRemind.Name = "comboBoxPaidRemind";
            this.comboBoxPaidRemind.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPaidRemind.TabIndex = 57;
            this.comboBoxPaidRemind.SelectionChangeCommitted += this.comboBoxPaidRemind_SelectionChangeCommitted;
            // 
            // checkBoxNumber
            // 
            this.checkBoxNumber.AutoSize = true;
            this.checkBoxNumber.Location = new System.Drawing.Point(62, 121);
            this.checkBoxNumber.Name = "checkBoxNumber";
            this.checkBoxNumber.Size = new System.Drawing.Size(117, 17);
            this.checkBoxNumber.TabIndex = 4;
            this.checkBoxNumber.Text = "Påminnelsenummer";
            this.checkBoxNumber.UseVisualStyleBackColor = true;
            this.checkBoxNumber.CheckedChanged += this.checkBoxNumber_CheckedChanged;
            // 
            // comboBoxNumber
            // 
            this.comboBoxNumber.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxNumber.FormattingEnabled = true;
            this.comboBoxNumber.Location = new System.Drawing.Point(12, 119);
            this.comboBoxNumber.Name = "comboBoxNumber";
            this.comboBoxNumber.Size = new System.Drawing.Size(44, 21);
            this.comboBoxNumber.TabIndex = 3;
            this.comboBoxNumber.SelectionChangeCommitted += this.comboBoxNumber_SelectionChangeCommitted;
            // 
            // checkBoxFeeExcl
            // 
            this.checkBoxFeeExcl.AutoSize = true;
            this.checkBoxFeeExcl.Location = new System.Drawing.Point(318, 94);
            this.checkBoxFeeExcl.Name = "checkBoxFeeExcl";
            this.checkBoxFeeExcl.Size = new System.Drawing.Size(164, 17);
            this.checkBoxFeeExcl.TabIndex = 34;
            this.checkBoxFeeExcl.Text = "Påminnelseavgift (exkl moms)";
            this.checkBoxFeeExcl.UseVisualStyleBackColor = true;
            this.checkBoxFeeExcl.CheckedChanged += this.checkBoxFee_CheckedChanged;
            // 
            // comboBoxFeeExcl
            // 
            this.comboBoxFeeExcl.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxFeeExcl.FormattingEnabled = true;
            this.comboBoxFeeExcl.Location = new System.Drawing.Point(268, 92);
            this.comboBoxFeeExcl.Name = "comboBoxFeeExcl";
            this.comboBoxFeeExcl.Size = new System.Drawing.Size(44, 21);
            this.comboBoxFeeExcl.TabIndex = 33;
            this.comboBoxFeeExcl.SelectionChangeCommitted += this.comboBoxFee_SelectionChangeCommitted;
            // 
            // checkBoxFeeIncl
            // 
            this.checkBoxFeeIncl.AutoSize = true;
            this.checkBoxFeeIncl.Location = new System.Drawing.Point(318, 121);
            this.checkBoxFeeIncl.Name = "checkBoxFeeIncl";
            this.checkBoxFeeIncl.Size = new System.Drawing.Size(161, 17);
            this.checkBoxFeeIncl.TabIndex = 36;
            this.checkBoxFeeIncl.Text = "Påminnelseavgift (inkl moms)";
            this.checkBoxFeeIncl.UseVisualStyleBackColor = true;
            this.checkBoxFeeIncl.CheckedChanged += this.checkBoxFeeIncl_CheckedChanged;
            // 
            // comboBoxFeeIncl
            // 
            this.comboBoxFeeIncl.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxFeeIncl.FormattingEnabled = true;
            this.comboBoxFeeIncl.Location = new System.Drawing.Point(268, 119);
            this.comboBoxFeeIncl.Name = "comboBoxFeeIncl";
            this.comboBoxFeeIncl.Size = new System.Drawing.Size(44, 21);
            this.comboBoxFeeIncl.TabIndex = 35;
            this.comboBoxFeeIncl.SelectionChangeCommitted += this.comboBoxFeeIncl_SelectionChangeCommitted;
            // 
            // checkBoxCount
            // 
            this.checkBoxCount.AutoSize = true;
            this.checkBoxCount.Location = new System.Drawing.Point(62, 148);
            this.checkBoxCount.Name = "checkBoxCount";
            this.checkBoxCount.Size = new System.Drawing.Size(85, 17);
            this.checkBoxCount.TabIndex = 6;
            this.checkBoxCount.Text = "Följdnummer";
            this.checkBoxCount.UseVisualStyleBackColor = true;
            this.checkBoxCount.CheckedChanged += this.checkBoxCount_CheckedChanged;
            // 
            // comboBoxCount
            // 
            this.comboBoxCount.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCount.FormattingEnabled = true;
            this.comboBoxCount.Location = new System.Drawing.Point(12, 146);
            this.comboBoxCount.Name = "comboBoxCount";
            this.comboBoxCount.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCount.TabIndex = 5;
            this.comboBoxCount.SelectionChangeCommitted += this.comboBoxCount_SelectionChangeCommitted;
            // 
            // checkBoxBilledRemind
            // 
            this.checkBoxBilledRemind.AutoSize = true;
            this.checkBoxBilledRemind.Location = new System.Drawing.Point(318, 339);
            this.checkBoxBilledRemind.Name = "checkBoxBilledRemind";
            this.checkBoxBilledRemind.Size = new System.Drawing.Size(124, 17);
            this.checkBoxBilledRemind.TabIndex = 52;
            this.checkBoxBilledRemind.Text = "Slutförd (påminnelse)";
            this.checkBoxBilledRemind.UseVisualStyleBackColor = true;
            this.checkBoxBilledRemind.CheckedChanged += this.checkBoxBilledRemind_CheckedChanged;
            // 
            // comboBoxBilledRemind
            // 
            this.comboBoxBilledRemind.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxBilledRemind.FormattingEnabled = true;
            this.comboBoxBilledRemind.Location = new System.Drawing.Point(268, 337);
            this.comboBoxBilledRemind.Name = "comboBoxBilledRemind";
            this.comboBoxBilledRemind.Size = new System.Drawing.Size(44, 21);
            this.comboBoxBilledRemind.TabIndex = 51;
            this.comboBoxBilledRemind.SelectionChangeCommitted += this.comboBoxBilledRemind_SelectionChangeCommitted;
            // 
            // checkBoxOrganisationNumber
            // 
            this.checkBoxOrganisationNumber.AutoSize = true;
            this.checkBoxOrganisationNumber.Location = new System.Drawing.Point(62, 256);
            this.checkBoxOrganisationNumber.Name = "checkBoxOrganisationNumber";
            this.checkBoxOrganisationNumber.Size = new System.Drawing.Size(127, 17);
            this.checkBoxOrganisationNumber.TabIndex = 14;
            this.checkBoxOrganisationNumber.Text = "Organisationsnummer";
            this.checkBoxOrganisationNumber.UseVisualStyleBackColor = true;
            this.checkBoxOrganisationNumber.CheckedChanged += this.checkBoxOrganisationNumber_CheckedChanged;
            // 
            // comboBoxOrganisationNumber
            // 
            this.comboBoxOrganisationNumber.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxOrganisationNumber.FormattingEnabled = true;
            this.comboBoxOrganisationNumber.Location = new System.Drawing.Point(12, 254);
            this.comboBoxOrganisationNumber.Name = "comboBoxOrganisationNumber";
            this.comboBoxOrganisationNumber.Size = new System.Drawing.Size(44, 21);
            this.comboBoxOrganisationNumber.TabIndex = 13;
            this.comboBoxOrganisationNumber.SelectionChangeCommitted += this.comboBoxOrganisationNumber_SelectionChangeCommitted;
            // 
            // checkBoxPaymentLeft
            // 
            this.checkBoxPaymentLeft.AutoSize = true;
            this.checkBoxPaymentLeft.Location = new System.Drawing.Point(318, 175);
            this.checkBoxPaymentLeft.Name = "checkBoxPaymentLeft";
            this.checkBoxPaymentLeft.Size = new System.Drawing.Size(123, 17);
            this.checkBoxPaymentLeft.TabIndex = 40;
            this.checkBoxPaymentLeft.Text = "Återsstående belopp";
            this.checkBoxPaymentLeft.UseVisualStyleBackColor = true;
            this.checkBoxPaymentLeft.CheckedChanged += this.checkBoxPaymentLeft_CheckedChanged;
            // 
            // comboBoxPaymentLeft
            // 
            this.comboBoxPaymentLeft.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPaymentLeft.FormattingEnabled = true;
            this.comboBoxPaymentLeft.Location = new System.Drawing.Point(268, 173);
            this.comboBoxPaymentLeft.Name = "comboBoxPaymentLeft";
            this.comboBoxPaymentLeft.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPaymentLeft.TabIndex = 39;
            this.comboBoxPaymentLeft.SelectionChangeCommitted += this.comboBoxPaymentLeft_SelectionChangeCommitted;
            // 
            // checkBoxPaymentReceived
            // 
            this.checkBoxPaymentReceived.AutoSize = true;
            this.checkBoxPaymentReceived.Location = new System.Drawing.Point(318, 148);
            this.checkBoxPaymentReceived.Name = "checkBoxPaymentReceived";
            this.checkBoxPaymentReceived.Size = new System.Drawing.Size(103, 17);
            this.checkBoxPaymentReceived.TabIndex = 38;
            this.checkBoxPaymentReceived.Text = "Inbetalning finns";
            this.checkBoxPaymentReceived.UseVisualStyleBackColor = true;
            this.checkBoxPaymentReceived.CheckedChanged += this.checkBoxPaymentReceived_CheckedChanged;
            // 
            // comboBoxPaymentReceived
            // 
            this.comboBoxPaymentReceived.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPaymentReceived.FormattingEnabled = true;
            this.comboBoxPaymentReceived.Location = new System.Drawing.Point(268, 146);
            this.comboBoxPaymentReceived.Name = "comboBoxPaymentReceived";
            this.comboBoxPaymentReceived.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPaymentReceived.TabIndex = 37;
            this.comboBoxPaymentReceived.SelectionChangeCommitted += this.comboBoxPaymentReceived_SelectionChangeCommitted;
            // 
            // ExportListBillRemind
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(563, 570);
            this.Controls.Add(this.checkBoxPaymentLeft);
            this.Controls.Add(this.comboBoxPaymentLeft);
            this.Controls.Add(this.checkBoxPaymentReceived);
            this.Controls.Add(this.comboBoxPaymentReceived);
            this.Controls.Add(this.checkBoxOrganisationNumber);
            this.Controls.Add(this.comboBoxOrganisationNumber);
            this.Controls.Add(this.checkBoxBilledRemind);
            this.Controls.Add(this.comboBoxBilledRemind);
            this.Controls.Add(this.checkBoxCount);
            this.Controls.Add(this.comboBoxCount);
            this.Controls.Add(this.checkBoxFeeIncl);
            this.Controls.Add(this.comboBoxFeeIncl);
            this.Controls.Add(this.checkBoxFeeExcl);
            this.Controls.Add(this.comboBoxFeeExcl);
            this.Controls.Add(this.checkBoxNumber);
            this.Controls.Add(this.comboBoxNumber);
            this.Controls.Add(this.checkBoxAccountedRemind);
            this.Controls.Add(this.comboBoxAccountedRemind);
            this.Controls.Add(this.checkBoxTerminatedRemind);
            this.Controls.Add(this.comboBoxTerminatedRemind);
            this.Controls.Add(this.checkBoxPaidRemind);
            this.Controls.Add(this.comboBoxPaidRemind);
            this.Controls.Add(this.checkBoxDueDateRemind);
            this.Controls.Add(this.comboBoxDueDateRemind);
            this.Controls.Add(this.checkBoxCurrency);
            this.Controls.Add(this.comboBoxCurrency);
            this.Controls.Add(this.checkBoxAccounted);
            this.Controls.Add(this.comboBoxAccounted);
            this.Controls.Add(this.checkBoxDueDate);
            this.Controls.Add(this.comboBoxDueDate);
            this.Controls.Add(this.checkBoxBillDate);
            this.Controls.Add(this.comboBoxBillDate);
            this.Controls.Add(this.checkBoxOcr);
            this.Controls.Add(this.comboBoxOcr);
            this.Controls.Add(this.checkBoxBillNumber);
            this.Controls.Add(this.comboBoxBillNumber);
            this.Controls.Add(this.checkBoxTerminated);
            this.Controls.Add(this.comboBoxTerminated);
            this.Controls.Add(this.checkBoxRemindDate);
            this.Controls.Add(this.comboBoxRemindDate);
            this.Controls.Add(this.checkBoxPaid);
            this.Controls.Add(this.comboBoxPaid);
            this.Controls.Add(this.checkBoxPriceIncl);
            this.Controls.Add(this.comboBoxPriceIncl);
            this.Controls.Add(this.checkBoxPriceExcl);
            this.Controls.Add(this.comboBoxPriceExcl);
            this.Controls.Add(this.checkBoxTermDays);
            this.Controls.Add(this.comboBoxTermDays);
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
            this.MaximumSize = new System.Drawing.Size(579, 608);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(579, 608);
            this.Name = "ExportListBillRemind";
            this.ShowIcon = false;
            this.Text = "Exportera lista";
            this.Activated += this.ExportListBillRemind_Activated;
            this.FormClosing += this.ExportListBillRemind_FormClosing;
            this.Load += this.ExportListBillRemind_Load;
            this.groupBoxFile.ResumeLayout(false);
            this.groupBoxFile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
