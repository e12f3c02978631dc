namespace Ekonomi
{
    public partial class OCRSettings : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            labelLengthMax = new System.Windows.Forms.Label();
            comboBoxOrganisationNumber = new System.Windows.Forms.ComboBox();
            checkBoxOrganisationNumber = new System.Windows.Forms.CheckBox();
            comboBoxBillNumber = new System.Windows.Forms.ComboBox();
            comboBoxCustomerNumber = new System.Windows.Forms.ComboBox();
            textBoxFill = new System.Windows.Forms.TextBox();
            labelFill = new System.Windows.Forms.Label();
            labelLengthMin = new System.Windows.Forms.Label();
            checkBoxBillNumber = new System.Windows.Forms.CheckBox();
            checkBoxCustomerNumber = new System.Windows.Forms.CheckBox();
            listViewOcr = new System.Windows.Forms.ListView();
            columnHeader1 = new System.Windows.Forms.ColumnHeader();
            labelName = new System.Windows.Forms.Label();
            textBoxName = new System.Windows.Forms.TextBox();
            checkBoxCheckLength = new System.Windows.Forms.CheckBox();
            checkBoxCheckModulus = new System.Windows.Forms.CheckBox();
            labelModulus = new System.Windows.Forms.Label();
            comboBoxModulus = new System.Windows.Forms.ComboBox();
            groupBoxProfile = new System.Windows.Forms.GroupBox();
            numericUpDownOrganisationNumberLength = new System.Windows.Forms.NumericUpDown();
            checkBoxOrganisationNumberLength = new System.Windows.Forms.CheckBox();
            numericUpDownBillNumberLength = new System.Windows.Forms.NumericUpDown();
            checkBoxBillNumberLength = new System.Windows.Forms.CheckBox();
            numericUpDownCustomerNumberLength = new System.Windows.Forms.NumericUpDown();
            checkBoxCustomerNumberLength = new System.Windows.Forms.CheckBox();
            textBoxStart = new System.Windows.Forms.TextBox();
            labelStart = new System.Windows.Forms.Label();
            checkBoxFillRandom = new System.Windows.Forms.CheckBox();
            comboBoxFillPosition = new System.Windows.Forms.ComboBox();
            labelFillPosition = new System.Windows.Forms.Label();
            numericUpDownLengthMax = new System.Windows.Forms.NumericUpDown();
            numericUpDownLengthMin = new System.Windows.Forms.NumericUpDown();
            groupBoxCurrency = new System.Windows.Forms.GroupBox();
            buttonCurrencyRemove = new System.Windows.Forms.Button();
            buttonCurrency = new System.Windows.Forms.Button();
            comboBoxCurrency = new System.Windows.Forms.ComboBox();
            listViewCurrency = new System.Windows.Forms.ListView();
            groupBoxCompany = new System.Windows.Forms.GroupBox();
            buttonCompanyRemove = new System.Windows.Forms.Button();
            buttonCompany = new System.Windows.Forms.Button();
            comboBoxCompany = new System.Windows.Forms.ComboBox();
            listViewCompany = new System.Windows.Forms.ListView();
            buttonClose = new System.Windows.Forms.Button();
            buttonNew = new System.Windows.Forms.Button();
            buttonDelete = new System.Windows.Forms.Button();
            groupBoxProfile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDownOrganisationNumberLength).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownBillNumberLength).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownCustomerNumberLength).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownLengthMax).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownLengthMin).BeginInit();
            groupBoxCurrency.SuspendLayout();
            groupBoxCompany.SuspendLayout();
            SuspendLayout();
            //
            // labelLengthMax
            //
            labelLengthMax.AutoSize = true;
            labelLengthMax.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            labelLengthMax.Location = new System.Drawing.Point(8, 270);
            labelLengthMax.Name = "labelLengthMax";
            labelLengthMax.Size = new System.Drawing.Size(99, 13);
            labelLengthMax.TabIndex = 18;
            labelLengthMax.Text = "Högsta totala längd";
            //
            // comboBoxOrganisationNumber
            //
            comboBoxOrganisationNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxOrganisationNumber.FormattingEnabled = true;
            comboBoxOrganisationNumber.Location = new System.Drawing.Point(190, 189);
            comboBoxOrganisationNumber.Name = "comboBoxOrganisationNumber";
            comboBoxOrganisationNumber.Size = new System.Drawing.Size(48, 21);
            comboBoxOrganisationNumber.TabIndex = 13;
            comboBoxOrganisationNumber.SelectionChangeCommitted += new System.EventHandler(comboBoxOrganisationNumber_SelectionChangeCommitted);
            //
            // checkBoxOrganisationNumber
            //
            checkBoxOrganisationNumber.AutoSize = true;
            checkBoxOrganisationNumber.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            checkBoxOrganisationNumber.Location = new System.Drawing.Point(11, 191);
            checkBoxOrganisationNumber.Name = "checkBoxOrganisationNumber";
            checkBoxOrganisationNumber.Size = new System.Drawing.Size(131, 17);
            checkBoxOrganisationNumber.TabIndex = 12;
            checkBoxOrganisationNumber.Text = "Inkludera org. nummer";
            checkBoxOrganisationNumber.UseVisualStyleBackColor = true;
            checkBoxOrganisationNumber.CheckedChanged += new System.EventHandler(checkBoxOrganisationNumber_CheckedChanged);
            //
            // comboBoxBillNumber
            //
            comboBoxBillNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxBillNumber.FormattingEnabled = true;
            comboBoxBillNumber.Location = new System.Drawing.Point(190, 136);
            comboBoxBillNumber.Name = "comboBoxBillNumber";
            comboBoxBillNumber.Size = new System.Drawing.Size(48, 21);
            comboBoxBillNumber.TabIndex = 9;
            comboBoxBillNumber.SelectionChangeCommitted += new System.EventHandler(comboBoxBillNumber_SelectionChangeCommitted);
            //
            // comboBoxCustomerNumber
            //
            comboBoxCustomerNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxCustomerNumber.FormattingEnabled = true;
            comboBoxCustomerNumber.Location = new System.Drawing.Point(190, 83);
            comboBoxCustomerNumber.Name = "comboBoxCustomerNumber";
            comboBoxCustomerNumber.Size = new System.Drawing.Size(48, 21);
            comboBoxCustomerNumber.TabIndex = 5;
            comboBoxCustomerNumber.SelectionChangeCommitted += new System.EventHandler(comboBoxCustomerNumber_SelectionChangeCommitted);
            //
            // textBoxFill
            //
            textBoxFill.Location = new System.Drawing.Point(160, 294);
            textBoxFill.MaxLength = 29;
            textBoxFill.Name = "textBoxFill";
            textBoxFill.Size = new System.Drawing.Size(78, 20);
            textBoxFill.TabIndex = 21;
            textBoxFill.Enter += new System.EventHandler(textBoxFill_Enter);
            textBoxFill.Leave += new System.EventHandler(textBoxFill_Leave);
            //
            // labelFill
            //
            labelFill.AutoSize = true;
            labelFill.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            labelFill.Location = new System.Drawing.Point(8, 297);
            labelFill.Name = "labelFill";
            labelFill.Size = new System.Drawing.Size(125, 13);
            labelFill.TabIndex = 20;
            labelFill.Text = "Fyll ut med följande siffror";
            //
            // labelLengthMin
            //
            labelLengthMin.AutoSize = true;
            labelLengthMin.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            labelLengthMin.Location = new System.Drawing.Point(8, 244);
            labelLengthMin.Name = "labelLengthMin";
            labelLengthMin.Size = new System.Drawing.Size(96, 13);
            labelLengthMin.TabIndex = 16;
            labelLengthMin.Text = "Minsta totala längd";
            //
            // checkBoxBillNumber
            //
            checkBoxBillNumber.AutoSize = true;
            checkBoxBillNumber.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            checkBoxBillNumber.Location = new System.Drawing.Point(11, 138);
            checkBoxBillNumber.Name = "checkBoxBillNumber";
            checkBoxBillNumber.Size = new System.Drawing.Size(143, 17);
            checkBoxBillNumber.TabIndex = 8;
            checkBoxBillNumber.Text = "Inkludera fakturanummer";
            checkBoxBillNumber.UseVisualStyleBackColor = true;
            checkBoxBillNumber.CheckedChanged += new System.EventHandler(checkBoxBillNumber_CheckedChanged);
            //
            // checkBoxCustomerNumber
            //
            checkBoxCustomerNumber.AutoSize = true;
            checkBoxCustomerNumber.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            checkBoxCustomerNumber.Location = new System.Drawing.Point(11, 85);
            checkBoxCustomerNumber.Name = "checkBoxCustomerNumber";
            checkBoxCustomerNumber.Size = new System.Drawing.Size(134, 17);
            checkBoxCustomerNumber.TabIndex = 4;
            checkBoxCustomerNumber.Text = "Inkludera kundnummer";
            checkBoxCustomerNumber.UseVisualStyleBackColor = true;
            checkBoxCustomerNumber.CheckedChanged += new System.EventHandler(checkBoxCustomerNumber_CheckedChanged);
            //
            // listViewOcr
            //
            listViewOcr.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader1 });
            listViewOcr.FullRowSelect = true;
            listViewOcr.Location = new System.Drawing.Point(12, 18);
            listViewOcr.MultiSelect = false;
            listViewOcr.Name = "listViewOcr";
            listViewOcr.Size = new System.Drawing.Size(178, 468);
            listViewOcr.TabIndex = 0;
            listViewOcr.UseCompatibleStateImageBehavior = false;
            listViewOcr.View = System.Windows.Forms.View.Details;
            listViewOcr.Click += new System.EventHandler(listViewOcr_Click);
            listViewOcr.MouseClick += new System.Windows.Forms.MouseEventHandler(listViewOcr_MouseClick);
            //
            // columnHeader1
            //
            columnHeader1.Text = "Namn";
            columnHeader1.Width = 147;
            //
            // labelName
            //
            labelName.AutoSize = true;
            labelName.Location = new System.Drawing.Point(8, 34);
            labelName.Name = "labelName";
            labelName.Size = new System.Drawing.Size(35, 13);
            labelName.TabIndex = 0;
            labelName.Text = "Namn";
            //
            // textBoxName
            //
            textBoxName.Location = new System.Drawing.Point(68, 31);
            textBoxName.MaxLength = 29;
            textBoxName.Name = "textBoxName";
            textBoxName.Size = new System.Drawing.Size(170, 20);
            textBoxName.TabIndex = 1;
            textBoxName.Enter += new System.EventHandler(textBoxName_Enter);
            textBoxName.Leave += new System.EventHandler(textBoxName_Leave);
            //
            // checkBoxCheckLength
            //
            checkBoxCheckLength.AutoSize = true;
            checkBoxCheckLength.Location = new System.Drawing.Point(11, 369);
            checkBoxCheckLength.Name = "checkBoxCheckLength";
            checkBoxCheckLength.Size = new System.Drawing.Size(112, 17);
            checkBoxCheckLength.TabIndex = 25;
            checkBoxCheckLength.Text = "Längdkontrollsiffra";
            checkBoxCheckLength.UseVisualStyleBackColor = true;
            //
            // checkBoxCheckModulus
            //
            checkBoxCheckModulus.AutoSize = true;
            checkBoxCheckModulus.Location = new System.Drawing.Point(11, 392);
            checkBoxCheckModulus.Name = "checkBoxCheckModulus";
            checkBoxCheckModulus.Size = new System.Drawing.Size(83, 17);
            checkBoxCheckModulus.TabIndex = 26;
            checkBoxCheckModulus.Text = "Kontrollsiffra";
            checkBoxCheckModulus.UseVisualStyleBackColor = true;
            checkBoxCheckModulus.CheckedChanged += new System.EventHandler(checkBoxCheckModulus_CheckedChanged);
            //
            // labelModulus
            //
            labelModulus.AutoSize = true;
            labelModulus.Location = new System.Drawing.Point(8, 416);
            labelModulus.Name = "labelModulus";
            labelModulus.Size = new System.Drawing.Size(55, 13);
            labelModulus.TabIndex = 27;
            labelModulus.Text = "Beräkning";
            //
            // comboBoxModulus
            //
            comboBoxModulus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxModulus.FormattingEnabled = true;
            comboBoxModulus.Location = new System.Drawing.Point(117, 413);
            comboBoxModulus.Name = "comboBoxModulus";
            comboBoxModulus.Size = new System.Drawing.Size(121, 21);
            comboBoxModulus.TabIndex = 28;
            //
            // groupBoxProfile
            //
            groupBoxProfile.Controls.Add(numericUpDownOrganisationNumberLength);
            groupBoxProfile.Controls.Add(checkBoxOrganisationNumberLength);
            groupBoxProfile.Controls.Add(numericUpDownBillNumberLength);
            groupBoxProfile.Controls.Add(checkBoxBillNumberLength);
            groupBoxProfile.Controls.Add(numericUpDownCustomerNumberLength);
            groupBoxProfile.Controls.Add(checkBoxCustomerNumberLength);
            groupBoxProfile.Controls.Add(textBoxStart);
            groupBoxProfile.Controls.Add(labelStart);
            groupBoxProfile.Controls.Add(checkBoxFillRandom);
            groupBoxProfile.Controls.Add(comboBoxFillPosition);
            groupBoxProfile.Controls.Add(labelFillPosition);
            groupBoxProfile.Controls.Add(numericUpDownLengthMax);
            groupBoxProfile.Controls.Add(numericUpDownLengthMin);
            groupBoxProfile.Controls.Add(groupBoxCurrency);
            groupBoxProfile.Controls.Add(groupBoxCompany);
            groupBoxProfile.Controls.Add(checkBoxOrganisationNumber);
            groupBoxProfile.Controls.Add(comboBoxModulus);
            groupBoxProfile.Controls.Add(checkBoxCustomerNumber);
            groupBoxProfile.Controls.Add(labelModulus);
            groupBoxProfile.Controls.Add(checkBoxBillNumber);
            groupBoxProfile.Controls.Add(checkBoxCheckModulus);
            groupBoxProfile.Controls.Add(labelLengthMin);
            groupBoxProfile.Controls.Add(checkBoxCheckLength);
            groupBoxProfile.Controls.Add(labelFill);
            groupBoxProfile.Controls.Add(textBoxName);
            groupBoxProfile.Controls.Add(textBoxFill);
            groupBoxProfile.Controls.Add(labelName);
            groupBoxProfile.Controls.Add(comboBoxCustomerNumber);
            groupBoxProfile.Controls.Add(comboBoxBillNumber);
            groupBoxProfile.Controls.Add(labelLengthMax);
            groupBoxProfile.Controls.Add(comboBoxOrganisationNumber);
            groupBoxProfile.Location = new System.Drawing.Point(196, 41);
            groupBoxProfile.Name = "groupBoxProfile";
            groupBoxProfile.Size = new System.Drawing.Size(544, 445);
            groupBoxProfile.TabIndex = 3;
            groupBoxProfile.TabStop = false;
            groupBoxProfile.Text = "OCR profil";
            //
            // numericUpDownOrganisationNumberLength
            //
            numericUpDownOrganisationNumberLength.Location = new System.Drawing.Point(190, 216);
            numericUpDownOrganisationNumberLength.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownOrganisationNumberLength.Name = "numericUpDownOrganisationNumberLength";
            numericUpDownOrganisationNumberLength.Size = new System.Drawing.Size(48, 20);
            numericUpDownOrganisationNumberLength.TabIndex = 15;
            numericUpDownOrganisationNumberLength.Value = new decimal(new int[] { 1, 0, 0, 0 });
            //
            // checkBoxOrganisationNumberLength
            //
            checkBoxOrganisationNumberLength.AutoSize = true;
            checkBoxOrganisationNumberLength.Location = new System.Drawing.Point(30, 217);
            checkBoxOrganisationNumberLength.Name = "checkBoxOrganisationNumberLength";
            checkBoxOrganisationNumberLength.Size = new System.Drawing.Size(93, 17);
            checkBoxOrganisationNumberLength.TabIndex = 14;
            checkBoxOrganisationNumberLength.Text = "Specifik längd";
            checkBoxOrganisationNumberLength.UseVisualStyleBackColor = true;
            checkBoxOrganisationNumberLength.CheckedChanged += new System.EventHandler(checkBoxOrganisationNumberLength_CheckedChanged);
            //
            // numericUpDownBillNumberLength
            //
            numericUpDownBillNumberLength.Location = new System.Drawing.Point(190, 163);
            numericUpDownBillNumberLength.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownBillNumberLength.Name = "numericUpDownBillNumberLength";
            numericUpDownBillNumberLength.Size = new System.Drawing.Size(48, 20);
            numericUpDownBillNumberLength.TabIndex = 11;
            numericUpDownBillNumberLength.Value = new decimal(new int[] { 1, 0, 0, 0 });
            //
            // checkBoxBillNumberLength
            //
            checkBoxBillNumberLength.AutoSize = true;
            checkBoxBillNumberLength.Location = new System.Drawing.Point(30, 164);
            checkBoxBillNumberLength.Name = "checkBoxBillNumberLength";
            checkBoxBillNumberLength.Size = new System.Drawing.Size(93, 17);
            checkBoxBillNumberLength.TabIndex = 10;
            checkBoxBillNumberLength.Text = "Specifik längd";
            checkBoxBillNumberLength.UseVisualStyleBackColor = true;
            checkBoxBillNumberLength.CheckedChanged += new System.EventHandler(checkBoxBillNumberLength_CheckedChanged);
            //
            // numericUpDownCustomerNumberLength
            //
            numericUpDownCustomerNumberLength.Location = new System.Drawing.Point(190, 110);
            numericUpDownCustomerNumberLength.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            numericUpDownCustomerNumberLength.Name = "numericUpDownCustomerNumberLength";
            numericUpDownCustomerNumberLength.Size = new System.Drawing.Size(48, 20);
            numericUpDownCustomerNumberLength.TabIndex = 7;
            numericUpDownCustomerNumberLength.Value = new decimal(new int[] { 1, 0, 0, 0 });
            //
            // checkBoxCustomerNumberLength
            //
            checkBoxCustomerNumberLength.AutoSize = true;
            checkBoxCustomerNumberLength.Location = new System.Drawing.Point(30, 111);
            checkBoxCustomerNumberLength.Name = "checkBoxCustomerNumberLength";
            checkBoxCustomerNumberLength.Size = new System.Drawing.Size(93, 17);
            checkBoxCustomerNumberLength.TabIndex = 6;
            checkBoxCustomerNumberLength.Text = "Specifik längd";
            checkBoxCustomerNumberLength.UseVisualStyleBackColor = true;
            checkBoxCustomerNumberLength.CheckedChanged += new System.EventHandler(checkBoxCustomerNumberLength_CheckedChanged);
            //
            // textBoxStart
            //
            textBoxStart.Location = new System.Drawing.Point(146, 57);
            textBoxStart.MaxLength = 29;
            textBoxStart.Name = "textBoxStart";
            textBoxStart.Size = new System.Drawing.Size(92, 20);
            textBoxStart.TabIndex = 3;
            textBoxStart.Enter += new System.EventHandler(textBoxStart_Enter);
            textBoxStart.Leave += new System.EventHandler(textBoxStart_Leave);
            //
            // labelStart
            //
            labelStart.AutoSize = true;
            labelStart.Location = new System.Drawing.Point(8, 60);
            labelStart.Name = "labelStart";
            labelStart.Size = new System.Drawing.Size(54, 13);
            labelStart.TabIndex = 2;
            labelStart.Text = "Börja med";
            //
            // checkBoxFillRandom
            //
            checkBoxFillRandom.AutoSize = true;
            checkBoxFillRandom.Location = new System.Drawing.Point(11, 319);
            checkBoxFillRandom.Name = "checkBoxFillRandom";
            checkBoxFillRandom.Size = new System.Drawing.Size(164, 17);
            checkBoxFillRandom.TabIndex = 22;
            checkBoxFillRandom.Text = "Fyll ut med genererat nummer";
            checkBoxFillRandom.UseVisualStyleBackColor = true;
            checkBoxFillRandom.CheckedChanged += new System.EventHandler(checkBoxFillRandom_CheckedChanged);
            //
            // comboBoxFillPosition
            //
            comboBoxFillPosition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxFillPosition.FormattingEnabled = true;
            comboBoxFillPosition.Location = new System.Drawing.Point(117, 342);
            comboBoxFillPosition.Name = "comboBoxFillPosition";
            comboBoxFillPosition.Size = new System.Drawing.Size(121, 21);
            comboBoxFillPosition.TabIndex = 24;
            //
            // labelFillPosition
            //
            labelFillPosition.AutoSize = true;
            labelFillPosition.Location = new System.Drawing.Point(8, 345);
            labelFillPosition.Name = "labelFillPosition";
            labelFillPosition.Size = new System.Drawing.Size(73, 13);
            labelFillPosition.TabIndex = 23;
            labelFillPosition.Text = "Fyll ut position";
            //
            // numericUpDownLengthMax
            //
            numericUpDownLengthMax.Location = new System.Drawing.Point(190, 268);
            numericUpDownLengthMax.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            numericUpDownLengthMax.Name = "numericUpDownLengthMax";
            numericUpDownLengthMax.Size = new System.Drawing.Size(48, 20);
            numericUpDownLengthMax.TabIndex = 19;
            numericUpDownLengthMax.Value = new decimal(new int[] { 3, 0, 0, 0 });
            numericUpDownLengthMax.ValueChanged += new System.EventHandler(numericUpDownLengthMax_ValueChanged);
            //
            // numericUpDownLengthMin
            //
            numericUpDownLengthMin.Location = new System.Drawing.Point(190, 242);
            numericUpDownLengthMin.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            numericUpDownLengthMin.Name = "numericUpDownLengthMin";
            numericUpDownLengthMin.Size = new System.Drawing.Size(48, 20);
            numericUpDownLengthMin.TabIndex = 17;
            numericUpDownLengthMin.Value = new decimal(new int[] { 3, 0, 0, 0 });
            numericUpDownLengthMin.ValueChanged += new System.EventHandler(numericUpDownLengthMin_ValueChanged);
            //
            // groupBoxCurrency
            //
            groupBoxCurrency.Controls.Add(buttonCurrencyRemove);
            groupBoxCurrency.Controls.Add(buttonCurrency);
            groupBoxCurrency.Controls.Add(comboBoxCurrency);
            groupBoxCurrency.Controls.Add(listViewCurrency);
            groupBoxCurrency.Location = new System.Drawing.Point(248, 256);
            groupBoxCurrency.Name = "groupBoxCurrency";
            groupBoxCurrency.Size = new System.Drawing.Size(290, 183);
            groupBoxCurrency.TabIndex = 30;
            groupBoxCurrency.TabStop = false;
            groupBoxCurrency.Text = "Valuta";
            //
            // buttonCurrencyRemove
            //
            buttonCurrencyRemove.Location = new System.Drawing.Point(6, 75);
            buttonCurrencyRemove.Name = "buttonCurrencyRemove";
            buttonCurrencyRemove.Size = new System.Drawing.Size(113, 23);
            buttonCurrencyRemove.TabIndex = 2;
            buttonCurrencyRemove.Text = "Ta Bort Markerad";
            buttonCurrencyRemove.UseVisualStyleBackColor = true;
            buttonCurrencyRemove.Click += new System.EventHandler(buttonCurrencyRemove_Click);
            //
            // buttonCurrency
            //
            buttonCurrency.Location = new System.Drawing.Point(6, 46);
            buttonCurrency.Name = "buttonCurrency";
            buttonCurrency.Size = new System.Drawing.Size(90, 23);
            buttonCurrency.TabIndex = 1;
            buttonCurrency.Text = "Lägg Till";
            buttonCurrency.UseVisualStyleBackColor = true;
            buttonCurrency.Click += new System.EventHandler(buttonCurrency_Click);
            //
            // comboBoxCurrency
            //
            comboBoxCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxCurrency.FormattingEnabled = true;
            comboBoxCurrency.Location = new System.Drawing.Point(6, 19);
            comboBoxCurrency.Name = "comboBoxCurrency";
            comboBoxCurrency.Size = new System.Drawing.Size(75, 21);
            comboBoxCurrency.Sorted = true;
            comboBoxCurrency.TabIndex = 0;
            //
            // listViewCurrency
            //
            listViewCurrency.Location = new System.Drawing.Point(125, 12);
            listViewCurrency.MultiSelect = false;
            listViewCurrency.Name = "listViewCurrency";
            listViewCurrency.Size = new System.Drawing.Size(159, 165);
            listViewCurrency.TabIndex = 3;
            listViewCurrency.UseCompatibleStateImageBehavior = false;
            listViewCurrency.View = System.Windows.Forms.View.List;
            listViewCurrency.KeyDown += new System.Windows.Forms.KeyEventHandler(listViewCurrency_KeyDown);
            //
            // groupBoxCompany
            //
            groupBoxCompany.Controls.Add(buttonCompanyRemove);
            groupBoxCompany.Controls.Add(buttonCompany);
            groupBoxCompany.Controls.Add(comboBoxCompany);
            groupBoxCompany.Controls.Add(listViewCompany);
            groupBoxCompany.Location = new System.Drawing.Point(248, 19);
            groupBoxCompany.Name = "groupBoxCompany";
            groupBoxCompany.Size = new System.Drawing.Size(290, 231);
            groupBoxCompany.TabIndex = 29;
            groupBoxCompany.TabStop = false;
            groupBoxCompany.Text = "Företag";
            //
            // buttonCompanyRemove
            //
            buttonCompanyRemove.Location = new System.Drawing.Point(6, 75);
            buttonCompanyRemove.Name = "buttonCompanyRemove";
            buttonCompanyRemove.Size = new System.Drawing.Size(113, 23);
            buttonCompanyRemove.TabIndex = 2;
            buttonCompanyRemove.Text = "Ta Bort Markerad";
            buttonCompanyRemove.UseVisualStyleBackColor = true;
            buttonCompanyRemove.Click += new System.EventHandler(buttonCompanyRemove_Click);
            //
            // buttonCompany
            //
            buttonCompany.Location = new System.Drawing.Point(6, 46);
            buttonCompany.Name = "buttonCompany";
            buttonCompany.Size = new System.Drawing.Size(90, 23);
            buttonCompany.TabIndex = 1;
            buttonCompany.Text = "Lägg Till";
            buttonCompany.UseVisualStyleBackColor = true;
            buttonCompany.Click += new System.EventHandler(buttonCompany_Click);
            //
            // comboBoxCompany
            //
            comboBoxCompany.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBoxCompany.FormattingEnabled = true;
            comboBoxCompany.Location = new System.Drawing.Point(6, 19);
            comboBoxCompany.Name = "comboBoxCompany";
            comboBoxCompany.Size = new System.Drawing.Size(278, 21);
            comboBoxCompany.Sorted = true;
            comboBoxCompany.TabIndex = 0;
            //
            // listViewCompany
            //
            listViewCompany.Location = new System.Drawing.Point(125, 46);
            listViewCompany.MultiSelect = false;
            listViewCompany.Name = "listViewCompany";
            listViewCompany.Size = new System.Drawing.Size(159, 179);
            listViewCompany.TabIndex = 3;
            listViewCompany.UseCompatibleStateImageBehavior = false;
            listViewCompany.View = System.Windows.Forms.View.List;
            listViewCompany.KeyDown += new System.Windows.Forms.KeyEventHandler(listViewCompany_KeyDown);
            //
            // buttonClose
            //
            buttonClose.Location = new System.Drawing.Point(664, 492);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new System.Drawing.Size(75, 23);
            buttonClose.TabIndex = 4;
            buttonClose.Text = "Stäng";
            buttonClose.UseVisualStyleBackColor = true;
            buttonClose.Click += new System.EventHandler(buttonClose_Click);
            //
            // buttonNew
            //
            buttonNew.Location = new System.Drawing.Point(196, 12);
            buttonNew.Name = "buttonNew";
            buttonNew.Size = new System.Drawing.Size(75, 23);
            buttonNew.TabIndex = 1;
            buttonNew.Text = "Ny";
            buttonNew.UseVisualStyleBackColor = true;
            buttonNew.Click += new System.EventHandler(buttonNew_Click);
            //
            // buttonDelete
            //
            buttonDelete.Location = new System.Drawing.Point(277, 12);
            buttonDelete.Name = "buttonDelete";
            buttonDelete.Size = new System.Drawing.Size(75, 23);
            buttonDelete.TabIndex = 2;
            buttonDelete.Text = "Ta Bort";
            buttonDelete.UseVisualStyleBackColor = true;
            buttonDelete.Click += new System.EventHandler(buttonDelete_Click);
            //
            // OCRSettings
            //
            AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(752, 527);
            Controls.Add(buttonDelete);
            Controls.Add(buttonNew);
            Controls.Add(buttonClose);
            Controls.Add(groupBoxProfile);
            Controls.Add(listViewOcr);
            MinimumSize = new System.Drawing.Size(768, 565);
            Name = "OCRSettings";
            ShowIcon = false;
            Text = "OCR profil";
            Activated += new System.EventHandler(OCRSettings_Activated);
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(OCRSettings_FormClosing);
            Load += new System.EventHandler(OCRSettings_Load);
            Resize += new System.EventHandler(OCRSettings_Resize);
            groupBoxProfile.ResumeLayout(false);
            groupBoxProfile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)numericUpDownOrganisationNumberLength).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownBillNumberLength).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownCustomerNumberLength).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownLengthMax).EndInit();
            ((System.ComponentModel.ISupportInitialize)numericUpDownLengthMin).EndInit();
            groupBoxCurrency.ResumeLayout(false);
            groupBoxCompany.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
