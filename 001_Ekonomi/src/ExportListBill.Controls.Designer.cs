using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class ExportListBill : Form
    {
        /// <summary>
        /// Builds the fixed-size dialog; layout stays suspended until every control is added.
        /// </summary>
        public void InitializeComponent()
        {
            this.groupBoxFile = new System.Windows.Forms.GroupBox();
            this.comboBoxTextType = new System.Windows.Forms.ComboBox();
            this.labelTextType = new System.Windows.Forms.Label();
            this.labelFileType = new System.Windows.Forms.Label();
            this.comboBoxFileType = new System.Windows.Forms.ComboBox();
            this.labelDataType = new System.Windows.Forms.Label();
            this.comboBoxDataType = new System.Windows.Forms.ComboBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.comboBoxCountry = new System.Windows.Forms.ComboBox();
            this.comboBoxCity = new System.Windows.Forms.ComboBox();
            this.comboBoxZipCode = new System.Windows.Forms.ComboBox();
            this.comboBoxAddress2 = new System.Windows.Forms.ComboBox();
            this.comboBoxAddress1 = new System.Windows.Forms.ComboBox();
            this.comboBoxName = new System.Windows.Forms.ComboBox();
            this.comboBoxCustomerNumber = new System.Windows.Forms.ComboBox();
            this.checkBoxCountry = new System.Windows.Forms.CheckBox();
            this.checkBoxCity = new System.Windows.Forms.CheckBox();
            this.checkBoxZipCode = new System.Windows.Forms.CheckBox();
            this.checkBoxAddress2 = new System.Windows.Forms.CheckBox();
            this.checkBoxAddress1 = new System.Windows.Forms.CheckBox();
            this.checkBoxName = new System.Windows.Forms.CheckBox();
            this.checkBoxCustomerNumber = new System.Windows.Forms.CheckBox();
            this.checkBoxTermDays = new System.Windows.Forms.CheckBox();
            this.comboBoxTermDays = new System.Windows.Forms.ComboBox();
            this.checkBoxPriceExcl = new System.Windows.Forms.CheckBox();
            this.comboBoxPriceExcl = new System.Windows.Forms.ComboBox();
            this.checkBoxPriceIncl = new System.Windows.Forms.CheckBox();
            this.comboBoxPriceIncl = new System.Windows.Forms.ComboBox();
            this.checkBoxPaid = new System.Windows.Forms.CheckBox();
            this.comboBoxPaid = new System.Windows.Forms.ComboBox();
            this.checkBoxCollect = new System.Windows.Forms.CheckBox();
            this.comboBoxCollect = new System.Windows.Forms.ComboBox();
            this.checkBoxRemind = new System.Windows.Forms.CheckBox();
            this.comboBoxRemind = new System.Windows.Forms.ComboBox();
            this.checkBoxTerminated = new System.Windows.Forms.CheckBox();
            this.comboBoxTerminated = new System.Windows.Forms.ComboBox();
            this.checkBoxBillNumber = new System.Windows.Forms.CheckBox();
            this.comboBoxBillNumber = new System.Windows.Forms.ComboBox();
            this.checkBoxOcr = new System.Windows.Forms.CheckBox();
            this.comboBoxOcr = new System.Windows.Forms.ComboBox();
            this.checkBoxBillDate = new System.Windows.Forms.CheckBox();
            this.comboBoxBillDate = new System.Windows.Forms.ComboBox();
            this.checkBoxDueDate = new System.Windows.Forms.CheckBox();
            this.comboBoxDueDate = new System.Windows.Forms.ComboBox();
            this.checkBoxAccounted = new System.Windows.Forms.CheckBox();
            this.comboBoxAccounted = new System.Windows.Forms.ComboBox();
            this.checkBoxCurrency = new System.Windows.Forms.CheckBox();
            this.comboBoxCurrency = new System.Windows.Forms.ComboBox();
            this.checkBoxBilled = new System.Windows.Forms.CheckBox();
            this.comboBoxBilled = new System.Windows.Forms.ComboBox();
            this.checkBoxOrganisationNumber = new System.Windows.Forms.CheckBox();
            this.comboBoxOrganisationNumber = new System.Windows.Forms.ComboBox();
            this.checkBoxFeeIncl = new System.Windows.Forms.CheckBox();
            this.comboBoxFeeIncl = new System.Windows.Forms.ComboBox();
            this.checkBoxFeeExcl = new System.Windows.Forms.CheckBox();
            this.comboBoxFeeExcl = new System.Windows.Forms.ComboBox();
            this.checkBoxPriceFeeIncl = new System.Windows.Forms.CheckBox();
            this.comboBoxPriceFeeIncl = new System.Windows.Forms.ComboBox();
            this.checkBoxPriceFeeExcl = new System.Windows.Forms.CheckBox();
            this.comboBoxPriceFeeExcl = new System.Windows.Forms.ComboBox();
            this.checkBoxPaymentReceived = new System.Windows.Forms.CheckBox();
            this.comboBoxPaymentReceived = new System.Windows.Forms.ComboBox();
            this.checkBoxPaymentLeft = new System.Windows.Forms.CheckBox();
            this.comboBoxPaymentLeft = new System.Windows.Forms.ComboBox();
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
            this.groupBoxFile.Size = new System.Drawing.Size(545, 74);
            this.groupBoxFile.TabIndex = 1;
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
            // labelFileType
            // 
            this.labelFileType.AutoSize = true;
            this.labelFileType.Location = new System.Drawing.Point(242, 22);
            this.labelFileType.Name = "labelFileType";
            this.labelFileType.Size = new System.Drawing.Size(31, 13);
            this.labelFileType.TabIndex = 2;
            this.labelFileType.Text = "Filtyp";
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
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(482, 482);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Avbryt";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(401, 482);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 58;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // comboBoxCountry
            // 
            this.comboBoxCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCountry.FormattingEnabled = true;
            this.comboBoxCountry.Location = new System.Drawing.Point(12, 335);
            this.comboBoxCountry.Name = "comboBoxCountry";
            this.comboBoxCountry.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCountry.TabIndex = 20;
            this.comboBoxCountry.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCountry_SelectionChangeCommitted);
            // 
            // comboBoxCity
            // 
            this.comboBoxCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCity.FormattingEnabled = true;
            this.comboBoxCity.Location = new System.Drawing.Point(12, 308);
            this.comboBoxCity.Name = "comboBoxCity";
            this.comboBoxCity.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCity.TabIndex = 18;
            this.comboBoxCity.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCity_SelectionChangeCommitted);
            // 
            // comboBoxZipCode
            // 
            this.comboBoxZipCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxZipCode.FormattingEnabled = true;
            this.comboBoxZipCode.Location = new System.Drawing.Point(12, 281);
            this.comboBoxZipCode.Name = "comboBoxZipCode";
            this.comboBoxZipCode.Size = new System.Drawing.Size(44, 21);
            this.comboBoxZipCode.TabIndex = 16;
            this.comboBoxZipCode.SelectionChangeCommitted += new System.EventHandler(this.comboBoxZipCode_SelectionChangeCommitted);
            // 
            // comboBoxAddress2
            // 
            this.comboBoxAddress2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAddress2.FormattingEnabled = true;
            this.comboBoxAddress2.Location = new System.Drawing.Point(12, 254);
            this.comboBoxAddress2.Name = "comboBoxAddress2";
            this.comboBoxAddress2.Size = new System.Drawing.Size(44, 21);
            this.comboBoxAddress2.TabIndex = 14;
            this.comboBoxAddress2.SelectionChangeCommitted += new System.EventHandler(this.comboBoxAddress2_SelectionChangeCommitted);
            // 
            // comboBoxAddress1
            // 
            this.comboBoxAddress1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAddress1.FormattingEnabled = true;
            this.comboBoxAddress1.Location = new System.Drawing.Point(12, 227);
            this.comboBoxAddress1.Name = "comboBoxAddress1";
            this.comboBoxAddress1.Size = new System.Drawing.Size(44, 21);
            this.comboBoxAddress1.TabIndex = 12;
            this.comboBoxAddress1.SelectionChangeCommitted += new System.EventHandler(this.comboBoxAddress1_SelectionChangeCommitted);
            // 
            // comboBoxName
            // 
            this.comboBoxName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxName.FormattingEnabled = true;
            this.comboBoxName.Location = new System.Drawing.Point(12, 173);
            this.comboBoxName.Name = "comboBoxName";
            this.comboBoxName.Size = new System.Drawing.Size(44, 21);
            this.comboBoxName.TabIndex = 8;
            this.comboBoxName.SelectionChangeCommitted += new System.EventHandler(this.comboBoxName_SelectionChangeCommitted);
            // 
            // comboBoxCustomerNumber
            // 
            this.comboBoxCustomerNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCustomerNumber.FormattingEnabled = true;
            this.comboBoxCustomerNumber.Location = new System.Drawing.Point(12, 146);
            this.comboBoxCustomerNumber.Name = "comboBoxCustomerNumber";
            this.comboBoxCustomerNumber.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCustomerNumber.TabIndex = 6;
            this.comboBoxCustomerNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCustomerNumber_SelectionChangeCommitted);
            // 
            // checkBoxCountry
            // 
            this.checkBoxCountry.AutoSize = true;
            this.checkBoxCountry.Location = new System.Drawing.Point(62, 337);
            this.checkBoxCountry.Name = "checkBoxCountry";
            this.checkBoxCountry.Size = new System.Drawing.Size(50, 17);
            this.checkBoxCountry.TabIndex = 21;
            this.checkBoxCountry.Text = "Land";
            this.checkBoxCountry.UseVisualStyleBackColor = true;
            this.checkBoxCountry.CheckedChanged += new System.EventHandler(this.checkBoxCountry_CheckedChanged);
            // 
            // checkBoxCity
            // 
            this.checkBoxCity.AutoSize = true;
            this.checkBoxCity.Location = new System.Drawing.Point(62, 310);
            this.checkBoxCity.Name = "checkBoxCity";
            this.checkBoxCity.Size = new System.Drawing.Size(40, 17);
            this.checkBoxCity.TabIndex = 19;
            this.checkBoxCity.Text = "Ort";
            this.checkBoxCity.UseVisualStyleBackColor = true;
            this.checkBoxCity.CheckedChanged += new System.EventHandler(this.checkBoxCity_CheckedChanged);
            // 
            // checkBoxZipCode
            // 
            this.checkBoxZipCode.AutoSize = true;
            this.checkBoxZipCode.Location = new System.Drawing.Point(62, 283);
            this.checkBoxZipCode.Name = "checkBoxZipCode";
            this.checkBoxZipCode.Size = new System.Drawing.Size(84, 17);
            this.checkBoxZipCode.TabIndex = 17;
            this.checkBoxZipCode.Text = "Postnummer";
            this.checkBoxZipCode.UseVisualStyleBackColor = true;
            this.checkBoxZipCode.CheckedChanged += new System.EventHandler(this.checkBoxZipCode_CheckedChanged);
            // 
            // checkBoxAddress2
            // 
            this.checkBoxAddress2.AutoSize = true;
            this.checkBoxAddress2.Location = new System.Drawing.Point(62, 256);
            this.checkBoxAddress2.Name = "checkBoxAddress2";
            this.checkBoxAddress2.Size = new System.Drawing.Size(67, 17);
            this.checkBoxAddress2.TabIndex = 15;
            this.checkBoxAddress2.Text = "Adress 2";
            this.checkBoxAddress2.UseVisualStyleBackColor = true;
            this.checkBoxAddress2.CheckedChanged += new System.EventHandler(this.checkBoxAddress2_CheckedChanged);
            // 
            // checkBoxAddress1
            // 
            this.checkBoxAddress1.AutoSize = true;
            this.checkBoxAddress1.Location = new System.Drawing.Point(62, 229);
            this.checkBoxAddress1.Name = "checkBoxAddress1";
            this.checkBoxAddress1.Size = new System.Drawing.Size(67, 17);
            this.checkBoxAddress1.TabIndex = 13;
            this.checkBoxAddress1.Text = "Adress 1";
            this.checkBoxAddress1.UseVisualStyleBackColor = true;
            this.checkBoxAddress1.CheckedChanged += new System.EventHandler(this.checkBoxAddress1_CheckedChanged);
            // 
            // checkBoxName
            // 
            this.checkBoxName.AutoSize = true;
            this.checkBoxName.Location = new System.Drawing.Point(62, 175);
            this.checkBoxName.Name = "checkBoxName";
            this.checkBoxName.Size = new System.Drawing.Size(77, 17);
            this.checkBoxName.TabIndex = 9;
            this.checkBoxName.Text = "Kundnamn";
            this.checkBoxName.UseVisualStyleBackColor = true;
            this.checkBoxName.CheckedChanged += new System.EventHandler(this.checkBoxName_CheckedChanged);
            // 
            // checkBoxCustomerNumber
            // 
            this.checkBoxCustomerNumber.AutoSize = true;
            this.checkBoxCustomerNumber.Location = new System.Drawing.Point(62, 148);
            this.checkBoxCustomerNumber.Name = "checkBoxCustomerNumber";
            this.checkBoxCustomerNumber.Size = new System.Drawing.Size(88, 17);
            this.checkBoxCustomerNumber.TabIndex = 7;
            this.checkBoxCustomerNumber.Text = "Kundnummer";
            this.checkBoxCustomerNumber.UseVisualStyleBackColor = true;
            this.checkBoxCustomerNumber.CheckedChanged += new System.EventHandler(this.checkBoxCustomerNumber_CheckedChanged);
            // 
            // checkBoxTermDays
            // 
            this.checkBoxTermDays.AutoSize = true;
            this.checkBoxTermDays.Location = new System.Drawing.Point(62, 364);
            this.checkBoxTermDays.Name = "checkBoxTermDays";
            this.checkBoxTermDays.Size = new System.Drawing.Size(138, 17);
            this.checkBoxTermDays.TabIndex = 23;
            this.checkBoxTermDays.Text = "Betalningsvillkor (dagar)";
            this.checkBoxTermDays.UseVisualStyleBackColor = true;
            this.checkBoxTermDays.CheckedChanged += new System.EventHandler(this.checkBoxTermDays_CheckedChanged);
            // 
            // comboBoxTermDays
            // 
            this.comboBoxTermDays.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTermDays.FormattingEnabled = true;
            this.comboBoxTermDays.Location = new System.Drawing.Point(12, 362);
            this.comboBoxTermDays.Name = "comboBoxTermDays";
            this.comboBoxTermDays.Size = new System.Drawing.Size(44, 21);
            this.comboBoxTermDays.TabIndex = 22;
            this.comboBoxTermDays.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTermDays_SelectionChangeCommitted);
            // 
            // checkBoxPriceExcl
            // 
            this.checkBoxPriceExcl.AutoSize = true;
            this.checkBoxPriceExcl.Location = new System.Drawing.Point(315, 94);
            this.checkBoxPriceExcl.Name = "checkBoxPriceExcl";
            this.checkBoxPriceExcl.Size = new System.Drawing.Size(117, 17);
            this.checkBoxPriceExcl.TabIndex = 31;
            this.checkBoxPriceExcl.Text = "Belopp (exkl moms)";
            this.checkBoxPriceExcl.UseVisualStyleBackColor = true;
            this.checkBoxPriceExcl.CheckedChanged += new System.EventHandler(this.checkBoxPriceExcl_CheckedChanged);
            // 
            // comboBoxPriceExcl
            // 
            this.comboBoxPriceExcl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPriceExcl.FormattingEnabled = true;
            this.comboBoxPriceExcl.Location = new System.Drawing.Point(265, 92);
            this.comboBoxPriceExcl.Name = "comboBoxPriceExcl";
            this.comboBoxPriceExcl.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPriceExcl.TabIndex = 30;
            this.comboBoxPriceExcl.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPriceExcl_SelectionChangeCommitted);
            // 
            // checkBoxPriceIncl
            // 
            this.checkBoxPriceIncl.AutoSize = true;
            this.checkBoxPriceIncl.Location = new System.Drawing.Point(315, 121);
            this.checkBoxPriceIncl.Name = "checkBoxPriceIncl";
            this.checkBoxPriceIncl.Size = new System.Drawing.Size(114, 17);
            this.checkBoxPriceIncl.TabIndex = 33;
            this.checkBoxPriceIncl.Text = "Belopp (inkl moms)";
            this.checkBoxPriceIncl.UseVisualStyleBackColor = true;
            this.checkBoxPriceIncl.CheckedChanged += new System.EventHandler(this.checkBoxPriceIncl_CheckedChanged);
            // 
            // comboBoxPriceIncl
            // 
            this.comboBoxPriceIncl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPriceIncl.FormattingEnabled = true;
            this.comboBoxPriceIncl.Location = new System.Drawing.Point(265, 119);
            this.comboBoxPriceIncl.Name = "comboBoxPriceIncl";
            this.comboBoxPriceIncl.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPriceIncl.TabIndex = 32;
            this.comboBoxPriceIncl.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPriceIncl_SelectionChangeCommitted);
            // 
            // checkBoxPaid
            // 
            this.checkBoxPaid.AutoSize = true;
            this.checkBoxPaid.Location = new System.Drawing.Point(315, 337);
            this.checkBoxPaid.Name = "checkBoxPaid";
            this.checkBoxPaid.Size = new System.Drawing.Size(56, 17);
            this.checkBoxPaid.TabIndex = 49;
            this.checkBoxPaid.Text = "Betald";
            this.checkBoxPaid.UseVisualStyleBackColor = true;
            this.checkBoxPaid.CheckedChanged += new System.EventHandler(this.checkBoxPaid_CheckedChanged);
            // 
            // comboBoxPaid
            // 
            this.comboBoxPaid.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPaid.FormattingEnabled = true;
            this.comboBoxPaid.Location = new System.Drawing.Point(265, 335);
            this.comboBoxPaid.Name = "comboBoxPaid";
            this.comboBoxPaid.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPaid.TabIndex = 48;
            this.comboBoxPaid.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPaid_SelectionChangeCommitted);
            // 
            // checkBoxCollect
            // 
            this.checkBoxCollect.AutoSize = true;
            this.checkBoxCollect.Location = new System.Drawing.Point(315, 364);
            this.checkBoxCollect.Name = "checkBoxCollect";
            this.checkBoxCollect.Size = new System.Drawing.Size(63, 17);
            this.checkBoxCollect.TabIndex = 51;
            this.checkBoxCollect.Text = "Inkasso";
            this.checkBoxCollect.UseVisualStyleBackColor = true;
            this.checkBoxCollect.CheckedChanged += new System.EventHandler(this.checkBoxCollect_CheckedChanged);
            // 
            // comboBoxCollect
            // 
            this.comboBoxCollect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCollect.FormattingEnabled = true;
            this.comboBoxCollect.Location = new System.Drawing.Point(265, 362);
            this.comboBoxCollect.Name = "comboBoxCollect";
            this.comboBoxCollect.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCollect.TabIndex = 50;
            this.comboBoxCollect.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCollect_SelectionChangeCommitted);
            // 
            // checkBoxRemind
            // 
            this.checkBoxRemind.AutoSize = true;
            this.checkBoxRemind.Location = new System.Drawing.Point(315, 391);
            this.checkBoxRemind.Name = "checkBoxRemind";
            this.checkBoxRemind.Size = new System.Drawing.Size(112, 17);
            this.checkBoxRemind.TabIndex = 53;
            this.checkBoxRemind.Text = "Påminnelse datum";
            this.checkBoxRemind.UseVisualStyleBackColor = true;
            this.checkBoxRemind.CheckedChanged += new System.EventHandler(this.checkBoxRemind_CheckedChanged);
            // 
            // comboBoxRemind
            // 
            this.comboBoxRemind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRemind.FormattingEnabled = true;
            this.comboBoxRemind.Location = new System.Drawing.Point(265, 389);
            this.comboBoxRemind.Name = "comboBoxRemind";
            this.comboBoxRemind.Size = new System.Drawing.Size(44, 21);
            this.comboBoxRemind.TabIndex = 52;
            this.comboBoxRemind.SelectionChangeCommitted += new System.EventHandler(this.comboBoxRemind_SelectionChangeCommitted);
            // 
            // checkBoxTerminated
            // 
            this.checkBoxTerminated.AutoSize = true;
            this.checkBoxTerminated.Location = new System.Drawing.Point(315, 418);
            this.checkBoxTerminated.Name = "checkBoxTerminated";
            this.checkBoxTerminated.Size = new System.Drawing.Size(76, 17);
            this.checkBoxTerminated.TabIndex = 55;
            this.checkBoxTerminated.Text = "Makulerad";
            this.checkBoxTerminated.UseVisualStyleBackColor = true;
            this.checkBoxTerminated.CheckedChanged += new System.EventHandler(this.checkBoxTerminated_CheckedChanged);
            // 
            // comboBoxTerminated
            // 
            this.comboBoxTerminated.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTerminated.FormattingEnabled = true;
            this.comboBoxTerminated.Location = new System.Drawing.Point(265, 416);
            this.comboBoxTerminated.Name = "comboBoxTerminated";
            this.comboBoxTerminated.Size = new System.Drawing.Size(44, 21);
            this.comboBoxTerminated.TabIndex = 54;
            this.comboBoxTerminated.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTerminated_SelectionChangeCommitted);
            // 
            // checkBoxBillNumber
            // 
            this.checkBoxBillNumber.AutoSize = true;
            this.checkBoxBillNumber.Location = new System.Drawing.Point(62, 94);
            this.checkBoxBillNumber.Name = "checkBoxBillNumber";
            this.checkBoxBillNumber.Size = new System.Drawing.Size(99, 17);
            this.checkBoxBillNumber.TabIndex = 3;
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
            this.comboBoxBillNumber.TabIndex = 2;
            this.comboBoxBillNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxBillNumber_SelectionChangeCommitted);
            // 
            // checkBoxOcr
            // 
            this.checkBoxOcr.AutoSize = true;
            this.checkBoxOcr.Location = new System.Drawing.Point(62, 121);
            this.checkBoxOcr.Name = "checkBoxOcr";
            this.checkBoxOcr.Size = new System.Drawing.Size(49, 17);
            this.checkBoxOcr.TabIndex = 5;
            this.checkBoxOcr.Text = "OCR";
            this.checkBoxOcr.UseVisualStyleBackColor = true;
            this.checkBoxOcr.CheckedChanged += new System.EventHandler(this.checkBoxOcr_CheckedChanged);
            // 
            // comboBoxOcr
            // 
            this.comboBoxOcr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOcr.FormattingEnabled = true;
            this.comboBoxOcr.Location = new System.Drawing.Point(12, 119);
            this.comboBoxOcr.Name = "comboBoxOcr";
            this.comboBoxOcr.Size = new System.Drawing.Size(44, 21);
            this.comboBoxOcr.TabIndex = 4;
            this.comboBoxOcr.SelectionChangeCommitted += new System.EventHandler(this.comboBoxOcr_SelectionChangeCommitted);
            // 
            // checkBoxBillDate
            // 
            this.checkBoxBillDate.AutoSize = true;
            this.checkBoxBillDate.Location = new System.Drawing.Point(62, 391);
            this.checkBoxBillDate.Name = "checkBoxBillDate";
            this.checkBoxBillDate.Size = new System.Drawing.Size(91, 17);
            this.checkBoxBillDate.TabIndex = 25;
            this.checkBoxBillDate.Text = "Fakturadatum";
            this.checkBoxBillDate.UseVisualStyleBackColor = true;
            this.checkBoxBillDate.CheckedChanged += new System.EventHandler(this.checkBoxBillDate_CheckedChanged);
            // 
            // comboBoxBillDate
            // 
            this.comboBoxBillDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBillDate.FormattingEnabled = true;
            this.comboBoxBillDate.Location = new System.Drawing.Point(12, 389);
            this.comboBoxBillDate.Name = "comboBoxBillDate";
            this.comboBoxBillDate.Size = new System.Drawing.Size(44, 21);
            this.comboBoxBillDate.TabIndex = 24;
            this.comboBoxBillDate.SelectionChangeCommitted += new System.EventHandler(this.comboBoxBillDate_SelectionChangeCommitted);
            // 
            // checkBoxDueDate
            // 
            this.checkBoxDueDate.AutoSize = true;
            this.checkBoxDueDate.Location = new System.Drawing.Point(62, 418);
            this.checkBoxDueDate.Name = "checkBoxDueDate";
            this.checkBoxDueDate.Size = new System.Drawing.Size(89, 17);
            this.checkBoxDueDate.TabIndex = 27;
            this.checkBoxDueDate.Text = "Förfallodatum";
            this.checkBoxDueDate.UseVisualStyleBackColor = true;
            this.checkBoxDueDate.CheckedChanged += new System.EventHandler(this.checkBoxDueDate_CheckedChanged);
            // 
            // comboBoxDueDate
            // 
            this.comboBoxDueDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDueDate.FormattingEnabled = true;
            this.comboBoxDueDate.Location = new System.Drawing.Point(12, 416);
            this.comboBoxDueDate.Name = "comboBoxDueDate";
            this.comboBoxDueDate.Size = new System.Drawing.Size(44, 21);
            this.comboBoxDueDate.TabIndex = 26;
            this.comboBoxDueDate.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDueDate_SelectionChangeCommitted);
            // 
            // checkBoxAccounted
            // 
            this.checkBoxAccounted.AutoSize = true;
            this.checkBoxAccounted.Location = new System.Drawing.Point(315, 447);
            this.checkBoxAccounted.Name = "checkBoxAccounted";
            this.checkBoxAccounted.Size = new System.Drawing.Size(63, 17);
            this.checkBoxAccounted.TabIndex = 57;
            this.checkBoxAccounted.Text = "Bokförd";
            this.checkBoxAccounted.UseVisualStyleBackColor = true;
            this.checkBoxAccounted.CheckedChanged += new System.EventHandler(this.checkBoxAccounted_CheckedChanged);
            // 
            // comboBoxAccounted
            // 
            this.comboBoxAccounted.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAccounted.FormattingEnabled = true;
            this.comboBoxAccounted.Location = new System.Drawing.Point(265, 445);
            this.comboBoxAccounted.Name = "comboBoxAccounted";
            this.comboBoxAccounted.Size = new System.Drawing.Size(44, 21);
            this.comboBoxAccounted.TabIndex = 56;
            this.comboBoxAccounted.SelectionChangeCommitted += new System.EventHandler(this.comboBoxAccounted_SelectionChangeCommitted);
            // 
            // checkBoxCurrency
            // 
            this.checkBoxCurrency.AutoSize = true;
            this.checkBoxCurrency.Location = new System.Drawing.Point(62, 445);
            this.checkBoxCurrency.Name = "checkBoxCurrency";
            this.checkBoxCurrency.Size = new System.Drawing.Size(56, 17);
            this.checkBoxCurrency.TabIndex = 29;
            this.checkBoxCurrency.Text = "Valuta";
            this.checkBoxCurrency.UseVisualStyleBackColor = true;
            this.checkBoxCurrency.CheckedChanged += new System.EventHandler(this.checkBoxCurrency_CheckedChanged);
            // 
            // comboBoxCurrency
            // 
            this.comboBoxCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCurrency.FormattingEnabled = true;
            this.comboBoxCurrency.Location = new System.Drawing.Point(12, 443);
            this.comboBoxCurrency.Name = "comboBoxCurrency";
            this.comboBoxCurrency.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCurrency.TabIndex = 28;
            this.comboBoxCurrency.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCurrency_SelectionChangeCommitted);
            // 
            // checkBoxBilled
            // 
            this.checkBoxBilled.AutoSize = true;
            this.checkBoxBilled.Location = new System.Drawing.Point(315, 310);
            this.checkBoxBilled.Name = "checkBoxBilled";
            this.checkBoxBilled.Size = new System.Drawing.Size(62, 17);
            this.checkBoxBilled.TabIndex = 47;
            this.checkBoxBilled.Text = "Slutförd";
            this.checkBoxBilled.UseVisualStyleBackColor = true;
            this.checkBoxBilled.CheckedChanged += new System.EventHandler(this.checkBoxBilled_CheckedChanged);
            // 
            // comboBoxBilled
            // 
            this.comboBoxBilled.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBilled.FormattingEnabled = true;
            this.comboBoxBilled.Location = new System.Drawing.Point(265, 308);
            this.comboBoxBilled.Name = "comboBoxBilled";
            this.comboBoxBilled.Size = new System.Drawing.Size(44, 21);
            this.comboBoxBilled.TabIndex = 46;
            this.comboBoxBilled.SelectionChangeCommitted += new System.EventHandler(this.comboBoxBilled_SelectionChangeCommitted);
            // 
            // checkBoxOrganisationNumber
            // 
            this.checkBoxOrganisationNumber.AutoSize = true;
            this.checkBoxOrganisationNumber.Location = new System.Drawing.Point(62, 202);
            this.checkBoxOrganisationNumber.Name = "checkBoxOrganisationNumber";
            this.checkBoxOrganisationNumber.Size = new System.Drawing.Size(127, 17);
            this.checkBoxOrganisationNumber.TabIndex = 11;
            this.checkBoxOrganisationNumber.Text = "Organisationsnummer";
            this.checkBoxOrganisationNumber.UseVisualStyleBackColor = true;
            this.checkBoxOrganisationNumber.CheckedChanged += new System.EventHandler(this.checkBoxOrganisationNumber_CheckedChanged);
            // 
            // comboBoxOrganisationNumber
            // 
            this.comboBoxOrganisationNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOrganisationNumber.FormattingEnabled = true;
            this.comboBoxOrganisationNumber.Location = new System.Drawing.Point(12, 200);
            this.comboBoxOrganisationNumber.Name = "comboBoxOrganisationNumber";
            this.comboBoxOrganisationNumber.Size = new System.Drawing.Size(44, 21);
            this.comboBoxOrganisationNumber.TabIndex = 10;
            this.comboBoxOrganisationNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxOrganisationNumber_SelectionChangeCommitted);
            // 
            // checkBoxFeeIncl
            // 
            this.checkBoxFeeIncl.AutoSize = true;
            this.checkBoxFeeIncl.Location = new System.Drawing.Point(315, 175);
            this.checkBoxFeeIncl.Name = "checkBoxFeeIncl";
            this.checkBoxFeeIncl.Size = new System.Drawing.Size(161, 17);
            this.checkBoxFeeIncl.TabIndex = 37;
            this.checkBoxFeeIncl.Text = "Påminnelseavgift (inkl moms)";
            this.checkBoxFeeIncl.UseVisualStyleBackColor = true;
            this.checkBoxFeeIncl.CheckedChanged += new System.EventHandler(this.checkBoxFeeIncl_CheckedChanged);
            // 
            // comboBoxFeeIncl
            // 
            this.comboBoxFeeIncl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFeeIncl.FormattingEnabled = true;
            this.comboBoxFeeIncl.Location = new System.Drawing.Point(265, 173);
            this.comboBoxFeeIncl.Name = "comboBoxFeeIncl";
            this.comboBoxFeeIncl.Size = new System.Drawing.Size(44, 21);
            this.comboBoxFeeIncl.TabIndex = 36;
            this.comboBoxFeeIncl.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFeeIncl_SelectionChangeCommitted);
            // 
            // checkBoxFeeExcl
            // 
            this.checkBoxFeeExcl.AutoSize = true;
            this.checkBoxFeeExcl.Location = new System.Drawing.Point(315, 148);
            this.checkBoxFeeExcl.Name = "checkBoxFeeExcl";
            this.checkBoxFeeExcl.Size = new System.Drawing.Size(164, 17);
            this.checkBoxFeeExcl.TabIndex = 35;
            this.checkBoxFeeExcl.Text = "Påminnelseavgift (exkl moms)";
            this.checkBoxFeeExcl.UseVisualStyleBackColor = true;
            this.checkBoxFeeExcl.CheckedChanged += new System.EventHandler(this.checkBoxFeeExcl_CheckedChanged);
            // 
            // comboBoxFeeExcl
            // 
            this.comboBoxFeeExcl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFeeExcl.FormattingEnabled = true;
            this.comboBoxFeeExcl.Location = new System.Drawing.Point(265, 146);
            this.comboBoxFeeExcl.Name = "comboBoxFeeExcl";
            this.comboBoxFeeExcl.Size = new System.Drawing.Size(44, 21);
            this.comboBoxFeeExcl.TabIndex = 34;
            this.comboBoxFeeExcl.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFeeExcl_SelectionChangeCommitted);
            // 
            // checkBoxPriceFeeIncl
            // 
            this.checkBoxPriceFeeIncl.AutoSize = true;
            this.checkBoxPriceFeeIncl.Location = new System.Drawing.Point(315, 229);
            this.checkBoxPriceFeeIncl.Name = "checkBoxPriceFeeIncl";
            this.checkBoxPriceFeeIncl.Size = new System.Drawing.Size(173, 17);
            this.checkBoxPriceFeeIncl.TabIndex = 41;
            this.checkBoxPriceFeeIncl.Text = "Belopp + påm. avg. (inkl moms)";
            this.checkBoxPriceFeeIncl.UseVisualStyleBackColor = true;
            this.checkBoxPriceFeeIncl.CheckedChanged += new System.EventHandler(this.checkBoxPriceFeeIncl_CheckedChanged);
            // 
            // comboBoxPriceFeeIncl
            // 
            this.comboBoxPriceFeeIncl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPriceFeeIncl.FormattingEnabled = true;
            this.comboBoxPriceFeeIncl.Location = new System.Drawing.Point(265, 227);
            this.comboBoxPriceFeeIncl.Name = "comboBoxPriceFeeIncl";
            this.comboBoxPriceFeeIncl.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPriceFeeIncl.TabIndex = 40;
            this.comboBoxPriceFeeIncl.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPriceFeeIncl_SelectionChangeCommitted);
            // 
            // checkBoxPriceFeeExcl
            // 
            this.checkBoxPriceFeeExcl.AutoSize = true;
            this.checkBoxPriceFeeExcl.Location = new System.Drawing.Point(315, 202);
            this.checkBoxPriceFeeExcl.Name = "checkBoxPriceFeeExcl";
            this.checkBoxPriceFeeExcl.Size = new System.Drawing.Size(176, 17);
            this.checkBoxPriceFeeExcl.TabIndex = 39;
            this.checkBoxPriceFeeExcl.Text = "Belopp + påm. avg. (exkl moms)";
            this.checkBoxPriceFeeExcl.UseVisualStyleBackColor = true;
            this.checkBoxPriceFeeExcl.CheckedChanged += new System.EventHandler(this.checkBoxPriceFeeExcl_CheckedChanged);
            // 
            // comboBoxPriceFeeExcl
            // 
            this.comboBoxPriceFeeExcl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPriceFeeExcl.FormattingEnabled = true;
            this.comboBoxPriceFeeExcl.Location = new System.Drawing.Point(265, 200);
            this.comboBoxPriceFeeExcl.Name = "comboBoxPriceFeeExcl";
            this.comboBoxPriceFeeExcl.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPriceFeeExcl.TabIndex = 38;
            this.comboBoxPriceFeeExcl.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPriceFeeExcl_SelectionChangeCommitted);
            // 
            // checkBoxPaymentReceived
            // 
            this.checkBoxPaymentReceived.AutoSize = true;
            this.checkBoxPaymentReceived.Location = new System.Drawing.Point(315, 256);
            this.checkBoxPaymentReceived.Name = "checkBoxPaymentReceived";
            this.checkBoxPaymentReceived.Size = new System.Drawing.Size(103, 17);
            this.checkBoxPaymentReceived.TabIndex = 43;
            this.checkBoxPaymentReceived.Text = "Inbetalning finns";
            this.checkBoxPaymentReceived.UseVisualStyleBackColor = true;
            this.checkBoxPaymentReceived.CheckedChanged += new System.EventHandler(this.checkBoxPaymentReceived_CheckedChanged);
            // 
            // comboBoxPaymentReceived
            // 
            this.comboBoxPaymentReceived.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPaymentReceived.FormattingEnabled = true;
            this.comboBoxPaymentReceived.Location = new System.Drawing.Point(265, 254);
            this.comboBoxPaymentReceived.Name = "comboBoxPaymentReceived";
            this.comboBoxPaymentReceived.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPaymentReceived.TabIndex = 42;
            this.comboBoxPaymentReceived.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPaymentReceived_SelectionChangeCommitted);
            // 
            // checkBoxPaymentLeft
            // 
            this.checkBoxPaymentLeft.AutoSize = true;
            this.checkBoxPaymentLeft.Location = new System.Drawing.Point(315, 283);
            this.checkBoxPaymentLeft.Name = "checkBoxPaymentLeft";
            this.checkBoxPaymentLeft.Size = new System.Drawing.Size(123, 17);
            this.checkBoxPaymentLeft.TabIndex = 45;
            this.checkBoxPaymentLeft.Text = "Återsstående belopp";
            this.checkBoxPaymentLeft.UseVisualStyleBackColor = true;
            this.checkBoxPaymentLeft.CheckedChanged += new System.EventHandler(this.checkBoxPaymentLeft_CheckedChanged);
            // 
            // comboBoxPaymentLeft
            // 
            this.comboBoxPaymentLeft.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPaymentLeft.FormattingEnabled = true;
            this.comboBoxPaymentLeft.Location = new System.Drawing.Point(265, 281);
            this.comboBoxPaymentLeft.Name = "comboBoxPaymentLeft";
            this.comboBoxPaymentLeft.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPaymentLeft.TabIndex = 44;
            this.comboBoxPaymentLeft.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPaymentLeft_SelectionChangeCommitted);
            // 
            // ExportListBill
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(569, 517);
            this.Controls.Add(this.checkBoxPaymentLeft);
            this.Controls.Add(this.comboBoxPaymentLeft);
            this.Controls.Add(this.checkBoxPaymentReceived);
            this.Controls.Add(this.comboBoxPaymentReceived);
            this.Controls.Add(this.checkBoxPriceFeeIncl);
            this.Controls.Add(this.comboBoxPriceFeeIncl);
            this.Controls.Add(this.checkBoxPriceFeeExcl);
            this.Controls.Add(this.comboBoxPriceFeeExcl);
            this.Controls.Add(this.checkBoxFeeIncl);
            this.Controls.Add(this.comboBoxFeeIncl);
            this.Controls.Add(this.checkBoxFeeExcl);
            this.Controls.Add(this.comboBoxFeeExcl);
            this.Controls.Add(this.checkBoxOrganisationNumber);
            this.Controls.Add(this.comboBoxOrganisationNumber);
            this.Controls.Add(this.checkBoxBilled);
            this.Controls.Add(this.comboBoxBilled);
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
            this.Controls.Add(this.checkBoxRemind);
            this.Controls.Add(this.comboBoxRemind);
            this.Controls.Add(this.checkBoxCollect);
            this.Controls.Add(this.comboBoxCollect);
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
            this.MaximumSize = new System.Drawing.Size(585, 555);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(585, 555);
            this.Name = "ExportListBill";
            this.ShowIcon = false;
            this.Text = "Exportera lista";
            this.Activated += new System.EventHandler(this.ExportListBill_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportListBill_FormClosing);
            this.Load += new System.EventHandler(this.ExportListBill_Load);
            this.groupBoxFile.ResumeLayout(false);
            this.groupBoxFile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
