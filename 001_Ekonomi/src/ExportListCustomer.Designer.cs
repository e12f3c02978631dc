namespace Ekonomi
{
    public partial class ExportListCustomer : System.Windows.Forms.Form
    {
        /// <summary>
        /// Initalisera dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxFile = new System.Windows.Forms.GroupBox();
            this.comboBoxTextType = new System.Windows.Forms.ComboBox();
            this.labelTextType = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxFileType = new System.Windows.Forms.ComboBox();
            this.labelDataType = new System.Windows.Forms.Label();
            this.comboBoxDataType = new System.Windows.Forms.ComboBox();
            this.checkBoxCompany = new System.Windows.Forms.CheckBox();
            this.checkBoxCustomerNumber = new System.Windows.Forms.CheckBox();
            this.checkBoxOrganisationNumber = new System.Windows.Forms.CheckBox();
            this.checkBoxName = new System.Windows.Forms.CheckBox();
            this.checkBoxAddress1 = new System.Windows.Forms.CheckBox();
            this.checkBoxAddress2 = new System.Windows.Forms.CheckBox();
            this.checkBoxZipCode = new System.Windows.Forms.CheckBox();
            this.checkBoxCity = new System.Windows.Forms.CheckBox();
            this.checkBoxCountry = new System.Windows.Forms.CheckBox();
            this.checkBoxPhone = new System.Windows.Forms.CheckBox();
            this.checkBoxFax = new System.Windows.Forms.CheckBox();
            this.checkBoxWeb = new System.Windows.Forms.CheckBox();
            this.comboBoxCompany = new System.Windows.Forms.ComboBox();
            this.comboBoxCustomerNumber = new System.Windows.Forms.ComboBox();
            this.comboBoxOrganisationNumber = new System.Windows.Forms.ComboBox();
            this.comboBoxName = new System.Windows.Forms.ComboBox();
            this.comboBoxAddress1 = new System.Windows.Forms.ComboBox();
            this.comboBoxAddress2 = new System.Windows.Forms.ComboBox();
            this.comboBoxZipCode = new System.Windows.Forms.ComboBox();
            this.comboBoxCity = new System.Windows.Forms.ComboBox();
            this.comboBoxCountry = new System.Windows.Forms.ComboBox();
            this.comboBoxPhone = new System.Windows.Forms.ComboBox();
            this.comboBoxFax = new System.Windows.Forms.ComboBox();
            this.comboBoxWeb = new System.Windows.Forms.ComboBox();
            this.comboBoxEmail = new System.Windows.Forms.ComboBox();
            this.comboBoxTermDays = new System.Windows.Forms.ComboBox();
            this.comboBoxYourReference = new System.Windows.Forms.ComboBox();
            this.comboBoxOurReference = new System.Windows.Forms.ComboBox();
            this.comboBoxInterest = new System.Windows.Forms.ComboBox();
            this.comboBoxOther = new System.Windows.Forms.ComboBox();
            this.checkBoxEmail = new System.Windows.Forms.CheckBox();
            this.checkBoxTermDays = new System.Windows.Forms.CheckBox();
            this.checkBoxYourReference = new System.Windows.Forms.CheckBox();
            this.checkBoxOurReference = new System.Windows.Forms.CheckBox();
            this.checkBoxInterest = new System.Windows.Forms.CheckBox();
            this.checkBoxOther = new System.Windows.Forms.CheckBox();
            this.comboBoxPostCountry = new System.Windows.Forms.ComboBox();
            this.comboBoxPostCity = new System.Windows.Forms.ComboBox();
            this.comboBoxPostZipCode = new System.Windows.Forms.ComboBox();
            this.comboBoxPostAddress2 = new System.Windows.Forms.ComboBox();
            this.comboBoxPostAddress1 = new System.Windows.Forms.ComboBox();
            this.checkBoxPostCountry = new System.Windows.Forms.CheckBox();
            this.checkBoxPostCity = new System.Windows.Forms.CheckBox();
            this.checkBoxPostZipCode = new System.Windows.Forms.CheckBox();
            this.checkBoxPostAddress2 = new System.Windows.Forms.CheckBox();
            this.checkBoxPostAddress1 = new System.Windows.Forms.CheckBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupBoxFile.SuspendLayout();
            this.SuspendLayout();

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
            this.groupBoxFile.Size = new System.Drawing.Size(512, 74);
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
            // checkBoxCompany
            // 
            this.checkBoxCompany.AutoSize = true;
            this.checkBoxCompany.Location = new System.Drawing.Point(62, 94);
            this.checkBoxCompany.Name = "checkBoxCompany";
            this.checkBoxCompany.Size = new System.Drawing.Size(62, 17);
            this.checkBoxCompany.TabIndex = 2;
            this.checkBoxCompany.Text = "Företag";
            this.checkBoxCompany.UseVisualStyleBackColor = true;
            this.checkBoxCompany.CheckedChanged += new System.EventHandler(this.checkBoxCompany_CheckedChanged);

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
            // checkBoxOrganisationNumber
            // 
            this.checkBoxOrganisationNumber.AutoSize = true;
            this.checkBoxOrganisationNumber.Location = new System.Drawing.Point(62, 148);
            this.checkBoxOrganisationNumber.Name = "checkBoxOrganisationNumber";
            this.checkBoxOrganisationNumber.Size = new System.Drawing.Size(127, 17);
            this.checkBoxOrganisationNumber.TabIndex = 6;
            this.checkBoxOrganisationNumber.Text = "Organisationsnummer";
            this.checkBoxOrganisationNumber.UseVisualStyleBackColor = true;
            this.checkBoxOrganisationNumber.CheckedChanged += new System.EventHandler(this.checkBoxOrganisationNumber_CheckedChanged);

            // 
            // checkBoxName
            // 
            this.checkBoxName.AutoSize = true;
            this.checkBoxName.Location = new System.Drawing.Point(62, 175);
            this.checkBoxName.Name = "checkBoxName";
            this.checkBoxName.Size = new System.Drawing.Size(54, 17);
            this.checkBoxName.TabIndex = 8;
            this.checkBoxName.Text = "Namn";
            this.checkBoxName.UseVisualStyleBackColor = true;
            this.checkBoxName.CheckedChanged += new System.EventHandler(this.checkBoxName_CheckedChanged);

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
            // checkBoxCountry
            // 
            this.checkBoxCountry.AutoSize = true;
            this.checkBoxCountry.Location = new System.Drawing.Point(62, 310);
            this.checkBoxCountry.Name = "checkBoxCountry";
            this.checkBoxCountry.Size = new System.Drawing.Size(50, 17);
            this.checkBoxCountry.TabIndex = 18;
            this.checkBoxCountry.Text = "Land";
            this.checkBoxCountry.UseVisualStyleBackColor = true;
            this.checkBoxCountry.CheckedChanged += new System.EventHandler(this.checkBoxCountry_CheckedChanged);

            // 
            // checkBoxPhone
            // 
            this.checkBoxPhone.AutoSize = true;
            this.checkBoxPhone.Location = new System.Drawing.Point(62, 337);
            this.checkBoxPhone.Name = "checkBoxPhone";
            this.checkBoxPhone.Size = new System.Drawing.Size(99, 17);
            this.checkBoxPhone.TabIndex = 20;
            this.checkBoxPhone.Text = "Telefonnummer";
            this.checkBoxPhone.UseVisualStyleBackColor = true;
            this.checkBoxPhone.CheckedChanged += new System.EventHandler(this.checkBoxPhone_CheckedChanged);

            // 
            // checkBoxFax
            // 
            this.checkBoxFax.AutoSize = true;
            this.checkBoxFax.Location = new System.Drawing.Point(62, 364);
            this.checkBoxFax.Name = "checkBoxFax";
            this.checkBoxFax.Size = new System.Drawing.Size(80, 17);
            this.checkBoxFax.TabIndex = 22;
            this.checkBoxFax.Text = "Faxnummer";
            this.checkBoxFax.UseVisualStyleBackColor = true;
            this.checkBoxFax.CheckedChanged += new System.EventHandler(this.checkBoxFax_CheckedChanged);

            // 
            // checkBoxWeb
            // 
            this.checkBoxWeb.AutoSize = true;
            this.checkBoxWeb.Location = new System.Drawing.Point(62, 393);
            this.checkBoxWeb.Name = "checkBoxWeb";
            this.checkBoxWeb.Size = new System.Drawing.Size(67, 17);
            this.checkBoxWeb.TabIndex = 24;
            this.checkBoxWeb.Text = "Hemsida";
            this.checkBoxWeb.UseVisualStyleBackColor = true;
            this.checkBoxWeb.CheckedChanged += new System.EventHandler(this.checkBoxWeb_CheckedChanged);

            // 
            // comboBoxCompany
            // 
            this.comboBoxCompany.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCompany.FormattingEnabled = true;
            this.comboBoxCompany.Location = new System.Drawing.Point(12, 92);
            this.comboBoxCompany.Name = "comboBoxCompany";
            this.comboBoxCompany.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCompany.TabIndex = 1;
            this.comboBoxCompany.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCompany_SelectionChangeCommitted);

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
            // comboBoxOrganisationNumber
            // 
            this.comboBoxOrganisationNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOrganisationNumber.FormattingEnabled = true;
            this.comboBoxOrganisationNumber.Location = new System.Drawing.Point(12, 146);
            this.comboBoxOrganisationNumber.Name = "comboBoxOrganisationNumber";
            this.comboBoxOrganisationNumber.Size = new System.Drawing.Size(44, 21);
            this.comboBoxOrganisationNumber.TabIndex = 5;
            this.comboBoxOrganisationNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxOrganisationNumber_SelectionChangeCommitted);

            // 
            // comboBoxName
            // 
            this.comboBoxName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxName.FormattingEnabled = true;
            this.comboBoxName.Location = new System.Drawing.Point(12, 173);
            this.comboBoxName.Name = "comboBoxName";
            this.comboBoxName.Size = new System.Drawing.Size(44, 21);
            this.comboBoxName.TabIndex = 7;
            this.comboBoxName.SelectionChangeCommitted += new System.EventHandler(this.comboBoxName_SelectionChangeCommitted);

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
            // comboBoxCountry
            // 
            this.comboBoxCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCountry.FormattingEnabled = true;
            this.comboBoxCountry.Location = new System.Drawing.Point(12, 308);
            this.comboBoxCountry.Name = "comboBoxCountry";
            this.comboBoxCountry.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCountry.TabIndex = 17;
            this.comboBoxCountry.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCountry_SelectionChangeCommitted);

            // 
            // comboBoxPhone
            // 
            this.comboBoxPhone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPhone.FormattingEnabled = true;
            this.comboBoxPhone.Location = new System.Drawing.Point(12, 335);
            this.comboBoxPhone.Name = "comboBoxPhone";
            this.comboBoxPhone.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPhone.TabIndex = 19;
            this.comboBoxPhone.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPhone_SelectionChangeCommitted);

            // 
            // comboBoxFax
            // 
            this.comboBoxFax.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFax.FormattingEnabled = true;
            this.comboBoxFax.Location = new System.Drawing.Point(12, 362);
            this.comboBoxFax.Name = "comboBoxFax";
            this.comboBoxFax.Size = new System.Drawing.Size(44, 21);
            this.comboBoxFax.TabIndex = 21;
            this.comboBoxFax.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFax_SelectionChangeCommitted);

            // 
            // comboBoxWeb
            // 
            this.comboBoxWeb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWeb.FormattingEnabled = true;
            this.comboBoxWeb.Location = new System.Drawing.Point(12, 389);
            this.comboBoxWeb.Name = "comboBoxWeb";
            this.comboBoxWeb.Size = new System.Drawing.Size(44, 21);
            this.comboBoxWeb.TabIndex = 23;
            this.comboBoxWeb.SelectionChangeCommitted += new System.EventHandler(this.comboBoxWeb_SelectionChangeCommitted);

            // 
            // comboBoxEmail
            // 
            this.comboBoxEmail.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEmail.FormattingEnabled = true;
            this.comboBoxEmail.Location = new System.Drawing.Point(248, 227);
            this.comboBoxEmail.Name = "comboBoxEmail";
            this.comboBoxEmail.Size = new System.Drawing.Size(44, 21);
            this.comboBoxEmail.TabIndex = 35;
            this.comboBoxEmail.SelectionChangeCommitted += new System.EventHandler(this.comboBoxEmail_SelectionChangeCommitted);

            // 
            // comboBoxTermDays
            // 
            this.comboBoxTermDays.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTermDays.FormattingEnabled = true;
            this.comboBoxTermDays.Location = new System.Drawing.Point(248, 254);
            this.comboBoxTermDays.Name = "comboBoxTermDays";
            this.comboBoxTermDays.Size = new System.Drawing.Size(44, 21);
            this.comboBoxTermDays.TabIndex = 37;
            this.comboBoxTermDays.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTermDays_SelectionChangeCommitted);

            // 
            // comboBoxYourReference
            // 
            this.comboBoxYourReference.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxYourReference.FormattingEnabled = true;
            this.comboBoxYourReference.Location = new System.Drawing.Point(248, 281);
            this.comboBoxYourReference.Name = "comboBoxYourReference";
            this.comboBoxYourReference.Size = new System.Drawing.Size(44, 21);
            this.comboBoxYourReference.TabIndex = 39;
            this.comboBoxYourReference.SelectionChangeCommitted += new System.EventHandler(this.comboBoxYourReference_SelectionChangeCommitted);

            // 
            // comboBoxOurReference
            // 
            this.comboBoxOurReference.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOurReference.FormattingEnabled = true;
            this.comboBoxOurReference.Location = new System.Drawing.Point(248, 308);
            this.comboBoxOurReference.Name = "comboBoxOurReference";
            this.comboBoxOurReference.Size = new System.Drawing.Size(44, 21);
            this.comboBoxOurReference.TabIndex = 41;
            this.comboBoxOurReference.SelectionChangeCommitted += new System.EventHandler(this.comboBoxOurReference_SelectionChangeCommitted);

            // 
            // comboBoxInterest
            // 
            this.comboBoxInterest.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInterest.FormattingEnabled = true;
            this.comboBoxInterest.Location = new System.Drawing.Point(248, 335);
            this.comboBoxInterest.Name = "comboBoxInterest";
            this.comboBoxInterest.Size = new System.Drawing.Size(44, 21);
            this.comboBoxInterest.TabIndex = 43;
            this.comboBoxInterest.SelectionChangeCommitted += new System.EventHandler(this.comboBoxInterest_SelectionChangeCommitted);

            // 
            // comboBoxOther
            // 
            this.comboBoxOther.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOther.FormattingEnabled = true;
            this.comboBoxOther.Location = new System.Drawing.Point(248, 362);
            this.comboBoxOther.Name = "comboBoxOther";
            this.comboBoxOther.Size = new System.Drawing.Size(44, 21);
            this.comboBoxOther.TabIndex = 45;
            this.comboBoxOther.SelectionChangeCommitted += new System.EventHandler(this.comboBoxOther_SelectionChangeCommitted);

            // 
            // checkBoxEmail
            // 
            this.checkBoxEmail.AutoSize = true;
            this.checkBoxEmail.Location = new System.Drawing.Point(298, 229);
            this.checkBoxEmail.Name = "checkBoxEmail";
            this.checkBoxEmail.Size = new System.Drawing.Size(56, 17);
            this.checkBoxEmail.TabIndex = 36;
            this.checkBoxEmail.Text = "E-post";
            this.checkBoxEmail.UseVisualStyleBackColor = true;
            this.checkBoxEmail.CheckedChanged += new System.EventHandler(this.checkBoxEmail_CheckedChanged);

            // 
            // checkBoxTermDays
            // 
            this.checkBoxTermDays.AutoSize = true;
            this.checkBoxTermDays.Location = new System.Drawing.Point(298, 256);
            this.checkBoxTermDays.Name = "checkBoxTermDays";
            this.checkBoxTermDays.Size = new System.Drawing.Size(138, 17);
            this.checkBoxTermDays.TabIndex = 38;
            this.checkBoxTermDays.Text = "Betalningsvillkor (dagar)";
            this.checkBoxTermDays.UseVisualStyleBackColor = true;
            this.checkBoxTermDays.CheckedChanged += new System.EventHandler(this.checkBoxTermDays_CheckedChanged);

            // 
            // checkBoxYourReference
            // 
            this.checkBoxYourReference.AutoSize = true;
            this.checkBoxYourReference.Location = new System.Drawing.Point(298, 283);
            this.checkBoxYourReference.Name = "checkBoxYourReference";
            this.checkBoxYourReference.Size = new System.Drawing.Size(82, 17);
            this.checkBoxYourReference.TabIndex = 40;
            this.checkBoxYourReference.Text = "Er Referens";
            this.checkBoxYourReference.UseVisualStyleBackColor = true;
            this.checkBoxYourReference.CheckedChanged += new System.EventHandler(this.checkBoxYourReference_CheckedChanged);

            // 
            // checkBoxOurReference
            // 
            this.checkBoxOurReference.AutoSize = true;
            this.checkBoxOurReference.Location = new System.Drawing.Point(298, 310);
            this.checkBoxOurReference.Name = "checkBoxOurReference";
            this.checkBoxOurReference.Size = new System.Drawing.Size(88, 17);
            this.checkBoxOurReference.TabIndex = 42;
            this.checkBoxOurReference.Text = "Vår Referens";
            this.checkBoxOurReference.UseVisualStyleBackColor = true;
            this.checkBoxOurReference.CheckedChanged += new System.EventHandler(this.checkBoxOurReference_CheckedChanged);

            // 
            // checkBoxInterest
            // 
            this.checkBoxInterest.AutoSize = true;
            this.checkBoxInterest.Location = new System.Drawing.Point(298, 337);
            this.checkBoxInterest.Name = "checkBoxInterest";
            this.checkBoxInterest.Size = new System.Drawing.Size(55, 17);
            this.checkBoxInterest.TabIndex = 44;
            this.checkBoxInterest.Text = "Ränta";
            this.checkBoxInterest.UseVisualStyleBackColor = true;
            this.checkBoxInterest.CheckedChanged += new System.EventHandler(this.checkBoxInterest_CheckedChanged);

            // 
            // checkBoxOther
            // 
            this.checkBoxOther.AutoSize = true;
            this.checkBoxOther.Location = new System.Drawing.Point(298, 364);
            this.checkBoxOther.Name = "checkBoxOther";
            this.checkBoxOther.Size = new System.Drawing.Size(54, 17);
            this.checkBoxOther.TabIndex = 46;
            this.checkBoxOther.Text = "Övrigt";
            this.checkBoxOther.UseVisualStyleBackColor = true;
            this.checkBoxOther.CheckedChanged += new System.EventHandler(this.checkBoxOther_CheckedChanged);

            // 
            // comboBoxPostCountry
            // 
            this.comboBoxPostCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPostCountry.FormattingEnabled = true;
            this.comboBoxPostCountry.Location = new System.Drawing.Point(248, 200);
            this.comboBoxPostCountry.Name = "comboBoxPostCountry";
            this.comboBoxPostCountry.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPostCountry.TabIndex = 33;
            this.comboBoxPostCountry.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPostCountry_SelectionChangeCommitted);

            // 
            // comboBoxPostCity
            // 
            this.comboBoxPostCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPostCity.FormattingEnabled = true;
            this.comboBoxPostCity.Location = new System.Drawing.Point(248, 173);
            this.comboBoxPostCity.Name = "comboBoxPostCity";
            this.comboBoxPostCity.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPostCity.TabIndex = 31;
            this.comboBoxPostCity.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPostCity_SelectionChangeCommitted);

            // 
            // comboBoxPostZipCode
            // 
            this.comboBoxPostZipCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPostZipCode.FormattingEnabled = true;
            this.comboBoxPostZipCode.Location = new System.Drawing.Point(248, 146);
            this.comboBoxPostZipCode.Name = "comboBoxPostZipCode";
            this.comboBoxPostZipCode.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPostZipCode.TabIndex = 29;
            this.comboBoxPostZipCode.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPostZipCode_SelectionChangeCommitted);

            // 
            // comboBoxPostAddress2
            // 
            this.comboBoxPostAddress2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPostAddress2.FormattingEnabled = true;
            this.comboBoxPostAddress2.Location = new System.Drawing.Point(248, 119);
            this.comboBoxPostAddress2.Name = "comboBoxPostAddress2";
            this.comboBoxPostAddress2.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPostAddress2.TabIndex = 27;
            this.comboBoxPostAddress2.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPostAddress2_SelectionChangeCommitted);

            // 
            // comboBoxPostAddress1
            // 
            this.comboBoxPostAddress1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPostAddress1.FormattingEnabled = true;
            this.comboBoxPostAddress1.Location = new System.Drawing.Point(248, 92);
            this.comboBoxPostAddress1.Name = "comboBoxPostAddress1";
            this.comboBoxPostAddress1.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPostAddress1.TabIndex = 25;
            this.comboBoxPostAddress1.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPostAddress1_SelectionChangeCommitted);

            // 
            // checkBoxPostCountry
            // 
            this.checkBoxPostCountry.AutoSize = true;
            this.checkBoxPostCountry.Location = new System.Drawing.Point(298, 202);
            this.checkBoxPostCountry.Name = "checkBoxPostCountry";
            this.checkBoxPostCountry.Size = new System.Drawing.Size(123, 17);
            this.checkBoxPostCountry.TabIndex = 34;
            this.checkBoxPostCountry.Text = "Land (fakturaadress)";
            this.checkBoxPostCountry.UseVisualStyleBackColor = true;
            this.checkBoxPostCountry.CheckedChanged += new System.EventHandler(this.checkBoxPostCountry_CheckedChanged);

            // 
            // checkBoxPostCity
            // 
            this.checkBoxPostCity.AutoSize = true;
            this.checkBoxPostCity.Location = new System.Drawing.Point(298, 175);
            this.checkBoxPostCity.Name = "checkBoxPostCity";
            this.checkBoxPostCity.Size = new System.Drawing.Size(113, 17);
            this.checkBoxPostCity.TabIndex = 32;
            this.checkBoxPostCity.Text = "Ort (fakturaadress)";
            this.checkBoxPostCity.UseVisualStyleBackColor = true;
            this.checkBoxPostCity.CheckedChanged += new System.EventHandler(this.checkBoxPostCity_CheckedChanged);

            // 
            // checkBoxPostZipCode
            // 
            this.checkBoxPostZipCode.AutoSize = true;
            this.checkBoxPostZipCode.Location = new System.Drawing.Point(298, 148);
            this.checkBoxPostZipCode.Name = "checkBoxPostZipCode";
            this.checkBoxPostZipCode.Size = new System.Drawing.Size(157, 17);
            this.checkBoxPostZipCode.TabIndex = 30;
            this.checkBoxPostZipCode.Text = "Postnummer (fakturaadress)";
            this.checkBoxPostZipCode.UseVisualStyleBackColor = true;
            this.checkBoxPostZipCode.CheckedChanged += new System.EventHandler(this.checkBoxPostZipCode_CheckedChanged);

            // 
            // checkBoxPostAddress2
            // 
            this.checkBoxPostAddress2.AutoSize = true;
            this.checkBoxPostAddress2.Location = new System.Drawing.Point(298, 121);
            this.checkBoxPostAddress2.Name = "checkBoxPostAddress2";
            this.checkBoxPostAddress2.Size = new System.Drawing.Size(140, 17);
            this.checkBoxPostAddress2.TabIndex = 28;
            this.checkBoxPostAddress2.Text = "Adress 2 (fakturaadress)";
            this.checkBoxPostAddress2.UseVisualStyleBackColor = true;
            this.checkBoxPostAddress2.CheckedChanged += new System.EventHandler(this.checkBoxPostAddress2_CheckedChanged);

            // 
            // checkBoxPostAddress1
            // 
            this.checkBoxPostAddress1.AutoSize = true;
            this.checkBoxPostAddress1.Location = new System.Drawing.Point(298, 94);
            this.checkBoxPostAddress1.Name = "checkBoxPostAddress1";
            this.checkBoxPostAddress1.Size = new System.Drawing.Size(140, 17);
            this.checkBoxPostAddress1.TabIndex = 26;
            this.checkBoxPostAddress1.Text = "Adress 1 (fakturaadress)";
            this.checkBoxPostAddress1.UseVisualStyleBackColor = true;
            this.checkBoxPostAddress1.CheckedChanged += new System.EventHandler(this.checkBoxPostAddress1_CheckedChanged);

            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(449, 417);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 48;
            this.buttonCancel.Text = "Avbryt";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);

            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(368, 417);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 47;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			
            // 
            // ExportListCustomer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(536, 452);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.comboBoxPostCountry);
            this.Controls.Add(this.comboBoxPostCity);
            this.Controls.Add(this.comboBoxPostZipCode);
            this.Controls.Add(this.comboBoxPostAddress2);
            this.Controls.Add(this.comboBoxPostAddress1);
            this.Controls.Add(this.checkBoxPostCountry);
            this.Controls.Add(this.checkBoxPostCity);
            this.Controls.Add(this.checkBoxPostZipCode);
            this.Controls.Add(this.checkBoxPostAddress2);
            this.Controls.Add(this.checkBoxPostAddress1);
            this.Controls.Add(this.checkBoxOther);
            this.Controls.Add(this.checkBoxInterest);
            this.Controls.Add(this.checkBoxOurReference);
            this.Controls.Add(this.checkBoxYourReference);
            this.Controls.Add(this.checkBoxTermDays);
            this.Controls.Add(this.checkBoxEmail);
            this.Controls.Add(this.comboBoxOther);
            this.Controls.Add(this.comboBoxInterest);
            this.Controls.Add(this.comboBoxOurReference);
            this.Controls.Add(this.comboBoxYourReference);
            this.Controls.Add(this.comboBoxTermDays);
            this.Controls.Add(this.comboBoxEmail);
            this.Controls.Add(this.comboBoxWeb);
            this.Controls.Add(this.comboBoxFax);
            this.Controls.Add(this.comboBoxPhone);
            this.Controls.Add(this.comboBoxCountry);
            this.Controls.Add(this.comboBoxCity);
            this.Controls.Add(this.comboBoxZipCode);
            this.Controls.Add(this.comboBoxAddress2);
            this.Controls.Add(this.comboBoxAddress1);
            this.Controls.Add(this.comboBoxName);
            this.Controls.Add(this.comboBoxOrganisationNumber);
            this.Controls.Add(this.comboBoxCustomerNumber);
            this.Controls.Add(this.comboBoxCompany);
            this.Controls.Add(this.checkBoxWeb);
            this.Controls.Add(this.checkBoxFax);
            this.Controls.Add(this.checkBoxPhone);
            this.Controls.Add(this.checkBoxCountry);
            this.Controls.Add(this.checkBoxCity);
            this.Controls.Add(this.checkBoxZipCode);
            this.Controls.Add(this.checkBoxAddress2);
            this.Controls.Add(this.checkBoxAddress1);
            this.Controls.Add(this.checkBoxName);
            this.Controls.Add(this.checkBoxOrganisationNumber);
            this.Controls.Add(this.checkBoxCustomerNumber);
            this.Controls.Add(this.checkBoxCompany);
			this.Controls.Add(this.groupBoxFile);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(552, 490);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(552, 490);
            this.Name = "ExportListCustomer";
            this.ShowIcon = false;
            this.Text = "Exportera lista";
            this.Activated += new System.EventHandler(this.ExportListCustomer_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportListCustomer_FormClosing);
            this.Load += new System.EventHandler(this.ExportListCustomer_Load);
            this.groupBoxFile.ResumeLayout(false);
            this.groupBoxFile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
