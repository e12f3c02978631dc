using System;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class DocumentSearch : System.Windows.Forms.Form
    {
        #region Component Designer generated code
        private System.Windows.Forms.Label labelCompany;
        public System.Windows.Forms.ComboBox comboBoxCompany;
        private System.Windows.Forms.Label labelCustomerGroup;
        public System.Windows.Forms.ComboBox comboBoxCustomerGroup;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.Button buttonCancel;
        public System.Windows.Forms.Button buttonSearch;
        public System.Windows.Forms.DateTimePicker dateTimePickerDateTo;
        public System.Windows.Forms.Label labelDate;
        public System.Windows.Forms.DateTimePicker dateTimePickerDateFrom;
        public System.Windows.Forms.CheckBox checkBoxDate;
        public System.Windows.Forms.CheckBox checkBoxFinalisedNo;
        public System.Windows.Forms.CheckBox checkBoxFinalisedYes;
        private System.Windows.Forms.Label labelFinalised;
        public System.Windows.Forms.ComboBox comboBoxCurrency;
        public System.Windows.Forms.CheckBox checkBoxCurrency;
        public System.Windows.Forms.CheckBox checkBoxCreated;
        public System.Windows.Forms.DateTimePicker dateTimePickerModifiedTo;
        public System.Windows.Forms.Label labelModified;
        public System.Windows.Forms.DateTimePicker dateTimePickerModifiedFrom;
        public System.Windows.Forms.CheckBox checkBoxModified;
        public System.Windows.Forms.DateTimePicker dateTimePickerCreatedTo;
        public System.Windows.Forms.Label labelCreated;
        public System.Windows.Forms.DateTimePicker dateTimePickerCreatedFrom;
        public System.Windows.Forms.TextBox textBoxComment;
        private System.Windows.Forms.Label labelComment;
        public System.Windows.Forms.TextBox textBoxCustomer;
        private System.Windows.Forms.Label labelCustomer;
        public System.Windows.Forms.CheckBox checkBoxTerminatedNo;
        public System.Windows.Forms.CheckBox checkBoxTerminatedYes;
        private System.Windows.Forms.Label labelTerminated;
        public System.Windows.Forms.TextBox textBoxTitle;
        private System.Windows.Forms.Label labelTitle;
        public System.Windows.Forms.TextBox textBoxText;
        private System.Windows.Forms.Label labelText;
        public System.Windows.Forms.CheckBox checkBoxAcceptedNo;
        public System.Windows.Forms.CheckBox checkBoxAcceptedYes;
        private System.Windows.Forms.Label labelAccepted;
        public System.Windows.Forms.DateTimePicker dateTimePickerDueDateTo;
        public System.Windows.Forms.Label labelDueDate;
        public System.Windows.Forms.DateTimePicker dateTimePickerDueDateFrom;
        public System.Windows.Forms.CheckBox checkBoxDueDate;
        /// <summary>
        /// These are extra pixels the form may grow beyond its starting size. ResizeFormOnce reads
        /// them, and Convert.ToInt32 there throws if either value is too large for an int.
        /// </summary>

        public void InitializeComponent()
        {
            this.labelCompany = new System.Windows.Forms.Label();
            this.comboBoxCompany = new System.Windows.Forms.ComboBox();
            this.labelCustomerGroup = new System.Windows.Forms.Label();
            this.comboBoxCustomerGroup = new System.Windows.Forms.ComboBox();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.dateTimePickerDateTo = new System.Windows.Forms.DateTimePicker();
            this.labelDate = new System.Windows.Forms.Label();
            this.dateTimePickerDateFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxDate = new System.Windows.Forms.CheckBox();
            this.checkBoxFinalisedNo = new System.Windows.Forms.CheckBox();
            this.checkBoxFinalisedYes = new System.Windows.Forms.CheckBox();
            this.labelFinalised = new System.Windows.Forms.Label();
            this.comboBoxCurrency = new System.Windows.Forms.ComboBox();
            this.checkBoxCurrency = new System.Windows.Forms.CheckBox();
            this.checkBoxCreated = new System.Windows.Forms.CheckBox();
            this.dateTimePickerModifiedTo = new System.Windows.Forms.DateTimePicker();
            this.labelModified = new System.Windows.Forms.Label();
            this.dateTimePickerModifiedFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxModified = new System.Windows.Forms.CheckBox();
            this.dateTimePickerCreatedTo = new System.Windows.Forms.DateTimePicker();
            this.labelCreated = new System.Windows.Forms.Label();
            this.dateTimePickerCreatedFrom = new System.Windows.Forms.DateTimePicker();
            this.textBoxComment = new System.Windows.Forms.TextBox();
            this.labelComment = new System.Windows.Forms.Label();
            this.textBoxCustomer = new System.Windows.Forms.TextBox();
            this.labelCustomer = new System.Windows.Forms.Label();
            this.checkBoxTerminatedNo = new System.Windows.Forms.CheckBox();
            this.checkBoxTerminatedYes = new System.Windows.Forms.CheckBox();
            this.labelTerminated = new System.Windows.Forms.Label();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.labelTitle = new System.Windows.Forms.Label();
            this.textBoxText = new System.Windows.Forms.TextBox();
            this.labelText = new System.Windows.Forms.Label();
            this.checkBoxAcceptedNo = new System.Windows.Forms.CheckBox();
            this.checkBoxAcceptedYes = new System.Windows.Forms.CheckBox();
            this.labelAccepted = new System.Windows.Forms.Label();
            this.dateTimePickerDueDateTo = new System.Windows.Forms.DateTimePicker();
            this.labelDueDate = new System.Windows.Forms.Label();
            this.dateTimePickerDueDateFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxDueDate = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // labelCompany
            // 
            this.labelCompany.AutoSize = true;
            this.labelCompany.Location = new System.Drawing.Point(9, 192);
            this.labelCompany.Name = "labelCompany";
            this.labelCompany.Size = new System.Drawing.Size(43, 13);
            this.labelCompany.TabIndex = 20;
            this.labelCompany.Text = "Företag";
            // 
            // comboBoxCompany
            // 
            this.comboBoxCompany.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCompany.FormattingEnabled = true;
            this.comboBoxCompany.Location = new System.Drawing.Point(138, 189);
            this.comboBoxCompany.Name = "comboBoxCompany";
            this.comboBoxCompany.Size = new System.Drawing.Size(219, 21);
            this.comboBoxCompany.Sorted = true;
            this.comboBoxCompany.TabIndex = 21;
            // 
            // labelCustomerGroup
            // 
            this.labelCustomerGroup.AutoSize = true;
            this.labelCustomerGroup.Location = new System.Drawing.Point(9, 240);
            this.labelCustomerGroup.Name = "labelCustomerGroup";
            this.labelCustomerGroup.Size = new System.Drawing.Size(59, 13);
            this.labelCustomerGroup.TabIndex = 24;
            this.labelCustomerGroup.Text = "Kundgrupp";
            // 
            // comboBoxCustomerGroup
            // 
            this.comboBoxCustomerGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCustomerGroup.FormattingEnabled = true;
            this.comboBoxCustomerGroup.Location = new System.Drawing.Point(138, 237);
            this.comboBoxCustomerGroup.Name = "comboBoxCustomerGroup";
            this.comboBoxCustomerGroup.Size = new System.Drawing.Size(219, 21);
            this.comboBoxCustomerGroup.Sorted = true;
            this.comboBoxCustomerGroup.TabIndex = 25;
            // 
            // buttonClear
            // 
            this.buttonClear.Location = new System.Drawing.Point(12, 344);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(75, 23);
            this.buttonClear.TabIndex = 32;
            this.buttonClear.Text = "Rensa";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(411, 344);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 34;
            this.buttonCancel.Text = "Stäng";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonSearch
            // 
            this.buttonSearch.Location = new System.Drawing.Point(330, 344);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(75, 23);
            this.buttonSearch.TabIndex = 33;
            this.buttonSearch.Text = "Sök";
            this.buttonSearch.UseVisualStyleBackColor = true;
            // 
            // dateTimePickerDateTo
            // 
            this.dateTimePickerDateTo.Location = new System.Drawing.Point(326, 116);
            this.dateTimePickerDateTo.Name = "dateTimePickerDateTo";
            this.dateTimePickerDateTo.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerDateTo.TabIndex = 14;
            // 
            // labelDate
            // 
            this.labelDate.AutoSize = true;
            this.labelDate.Location = new System.Drawing.Point(304, 121);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new System.Drawing.Size(16, 13);
            this.labelDate.TabIndex = 170;
            this.labelDate.Text = "till";
            // 
            // dateTimePickerDateFrom
            // 
            this.dateTimePickerDateFrom.Location = new System.Drawing.Point(138, 116);
            this.dateTimePickerDateFrom.Name = "dateTimePickerDateFrom";
            this.dateTimePickerDateFrom.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerDateFrom.TabIndex = 13;
            this.dateTimePickerDateFrom.ValueChanged += new System.EventHandler(this.dateTimePickerDateFrom_ValueChanged);
            // 
            // checkBoxDate
            // 
            this.checkBoxDate.AutoSize = true;
            this.checkBoxDate.Location = new System.Drawing.Point(12, 117);
            this.checkBoxDate.Name = "checkBoxDate";
            this.checkBoxDate.Size = new System.Drawing.Size(57, 17);
            this.checkBoxDate.TabIndex = 12;
            this.checkBoxDate.Text = "Datum";
            this.checkBoxDate.UseVisualStyleBackColor = true;
            this.checkBoxDate.CheckedChanged += new System.EventHandler(this.checkBoxDate_CheckedChanged);
            // 
            // checkBoxFinalisedNo
            // 
            this.checkBoxFinalisedNo.AutoSize = true;
            this.checkBoxFinalisedNo.Location = new System.Drawing.Point(190, 9);
            this.checkBoxFinalisedNo.Name = "checkBoxFinalisedNo";
            this.checkBoxFinalisedNo.Size = new System.Drawing.Size(42, 17);
            this.checkBoxFinalisedNo.TabIndex = 1;
            this.checkBoxFinalisedNo.Text = "Nej";
            this.checkBoxFinalisedNo.UseVisualStyleBackColor = true;
            this.checkBoxFinalisedNo.CheckedChanged += new System.EventHandler(this.checkBoxFinalisedNo_CheckedChanged);
            // 
            // checkBoxFinalisedYes
            // 
            this.checkBoxFinalisedYes.AutoSize = true;
            this.checkBoxFinalisedYes.Location = new System.Drawing.Point(138, 9);
            this.checkBoxFinalisedYes.Name = "checkBoxFinalisedYes";
            this.checkBoxFinalisedYes.Size = new System.Drawing.Size(37, 17);
            this.checkBoxFinalisedYes.TabIndex = 0;
            this.checkBoxFinalisedYes.Text = "Ja";
            this.checkBoxFinalisedYes.UseVisualStyleBackColor = true;
            this.checkBoxFinalisedYes.CheckedChanged += new System.EventHandler(this.checkBoxFinalisedYes_CheckedChanged);
            // 
            // labelFinalised
            // 
            this.labelFinalised.AutoSize = true;
            this.labelFinalised.Location = new System.Drawing.Point(12, 9);
            this.labelFinalised.Name = "labelFinalised";
            this.labelFinalised.Size = new System.Drawing.Size(43, 13);
            this.labelFinalised.TabIndex = 156;
            this.labelFinalised.Text = "Slutförd";
            // 
            // comboBoxCurrency
            // 
            this.comboBoxCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCurrency.FormattingEnabled = true;
            this.comboBoxCurrency.Location = new System.Drawing.Point(138, 164);
            this.comboBoxCurrency.Name = "comboBoxCurrency";
            this.comboBoxCurrency.Size = new System.Drawing.Size(75, 21);
            this.comboBoxCurrency.Sorted = true;
            this.comboBoxCurrency.TabIndex = 19;
            // 
            // checkBoxCurrency
            // 
            this.checkBoxCurrency.AutoSize = true;
            this.checkBoxCurrency.Location = new System.Drawing.Point(12, 167);
            this.checkBoxCurrency.Name = "checkBoxCurrency";
            this.checkBoxCurrency.Size = new System.Drawing.Size(56, 17);
            this.checkBoxCurrency.TabIndex = 18;
            this.checkBoxCurrency.Text = "Valuta";
            this.checkBoxCurrency.UseVisualStyleBackColor = true;
            this.checkBoxCurrency.CheckedChanged += new System.EventHandler(this.checkBoxCurrency_CheckedChanged);
            // 
            // checkBoxCreated
            // 
            this.checkBoxCreated.AutoSize = true;
            this.checkBoxCreated.Location = new System.Drawing.Point(12, 70);
            this.checkBoxCreated.Name = "checkBoxCreated";
            this.checkBoxCreated.Size = new System.Drawing.Size(63, 17);
            this.checkBoxCreated.TabIndex = 6;
            this.checkBoxCreated.Text = "Skapad";
            this.checkBoxCreated.UseVisualStyleBackColor = true;
            this.checkBoxCreated.CheckedChanged += new System.EventHandler(this.checkBoxCreated_CheckedChanged);
            // 
            // dateTimePickerModifiedTo
            // 
            this.dateTimePickerModifiedTo.Location = new System.Drawing.Point(326, 93);
            this.dateTimePickerModifiedTo.Name = "dateTimePickerModifiedTo";
            this.dateTimePickerModifiedTo.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerModifiedTo.TabIndex = 11;
            // 
            // labelModified
            // 
            this.labelModified.AutoSize = true;
            this.labelModified.Location = new System.Drawing.Point(304, 98);
            this.labelModified.Name = "labelModified";
            this.labelModified.Size = new System.Drawing.Size(16, 13);
            this.labelModified.TabIndex = 151;
            this.labelModified.Text = "till";
            // 
            // dateTimePickerModifiedFrom
            // 
            this.dateTimePickerModifiedFrom.Location = new System.Drawing.Point(138, 93);
            this.dateTimePickerModifiedFrom.Name = "dateTimePickerModifiedFrom";
            this.dateTimePickerModifiedFrom.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerModifiedFrom.TabIndex = 10;
            this.dateTimePickerModifiedFrom.ValueChanged += new System.EventHandler(this.dateTimePickerModifiedFrom_ValueChanged);
            // 
            // checkBoxModified
            // 
            this.checkBoxModified.AutoSize = true;
            this.checkBoxModified.Location = new System.Drawing.Point(12, 94);
            this.checkBoxModified.Name = "checkBoxModified";
            this.checkBoxModified.Size = new System.Drawing.Size(95, 17);
            this.checkBoxModified.TabIndex = 9;
            this.checkBoxModified.Text = "Senast ändrad";
            this.checkBoxModified.UseVisualStyleBackColor = true;
            this.checkBoxModified.CheckedChanged += new System.EventHandler(this.checkBoxModified_CheckedChanged);
            // 
            // dateTimePickerCreatedTo
            // 
            this.dateTimePickerCreatedTo.Location = new System.Drawing.Point(326, 70);
            this.dateTimePickerCreatedTo.Name = "dateTimePickerCreatedTo";
            this.dateTimePickerCreatedTo.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerCreatedTo.TabIndex = 8;
            // 
            // labelCreated
            // 
            this.labelCreated.AutoSize = true;
            this.labelCreated.Location = new System.Drawing.Point(304, 74);
            this.labelCreated.Name = "labelCreated";
            this.labelCreated.Size = new System.Drawing.Size(16, 13);
            this.labelCreated.TabIndex = 147;
            this.labelCreated.Text = "till";
            // 
            // dateTimePickerCreatedFrom
            // 
            this.dateTimePickerCreatedFrom.Location = new System.Drawing.Point(138, 70);
            this.dateTimePickerCreatedFrom.Name = "dateTimePickerCreatedFrom";
            this.dateTimePickerCreatedFrom.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerCreatedFrom.TabIndex = 7;
            this.dateTimePickerCreatedFrom.ValueChanged += new System.EventHandler(this.dateTimePickerCreatedFrom_ValueChanged);
            // 
            // textBoxComment
            // 
            this.textBoxComment.Location = new System.Drawing.Point(138, 310);
            this.textBoxComment.MaxLength = 195;
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.Size = new System.Drawing.Size(348, 20);
            this.textBoxComment.TabIndex = 31;
            this.textBoxComment.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelComment
            // 
            this.labelComment.AutoSize = true;
            this.labelComment.Location = new System.Drawing.Point(9, 313);
            this.labelComment.Name = "labelComment";
            this.labelComment.Size = new System.Drawing.Size(60, 13);
            this.labelComment.TabIndex = 30;
            this.labelComment.Text = "Kommentar";
            // 
            // textBoxCustomer
            // 
            this.textBoxCustomer.Location = new System.Drawing.Point(138, 213);
            this.textBoxCustomer.MaxLength = 195;
            this.textBoxCustomer.Name = "textBoxCustomer";
            this.textBoxCustomer.Size = new System.Drawing.Size(348, 20);
            this.textBoxCustomer.TabIndex = 23;
            this.textBoxCustomer.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelCustomer
            // 
            this.labelCustomer.AutoSize = true;
            this.labelCustomer.Location = new System.Drawing.Point(9, 216);
            this.labelCustomer.Name = "labelCustomer";
            this.labelCustomer.Size = new System.Drawing.Size(32, 13);
            this.labelCustomer.TabIndex = 22;
            this.labelCustomer.Text = "Kund";
            // 
            // checkBoxTerminatedNo
            // 
            this.checkBoxTerminatedNo.AutoSize = true;
            this.checkBoxTerminatedNo.Location = new System.Drawing.Point(190, 29);
            this.checkBoxTerminatedNo.Name = "checkBoxTerminatedNo";
            this.checkBoxTerminatedNo.Size = new System.Drawing.Size(42, 17);
            this.checkBoxTerminatedNo.TabIndex = 3;
            this.checkBoxTerminatedNo.Text = "Nej";
            this.checkBoxTerminatedNo.UseVisualStyleBackColor = true;
            this.checkBoxTerminatedNo.CheckedChanged += new System.EventHandler(this.checkBoxTerminatedNo_CheckedChanged);
            // 
            // checkBoxTerminatedYes
            // 
            this.checkBoxTerminatedYes.AutoSize = true;
            this.checkBoxTerminatedYes.Location = new System.Drawing.Point(138, 29);
            this.checkBoxTerminatedYes.Name = "checkBoxTerminatedYes";
            this.checkBoxTerminatedYes.Size = new System.Drawing.Size(37, 17);
            this.checkBoxTerminatedYes.TabIndex = 2;
            this.checkBoxTerminatedYes.Text = "Ja";
            this.checkBoxTerminatedYes.UseVisualStyleBackColor = true;
            this.checkBoxTerminatedYes.CheckedChanged += new System.EventHandler(this.checkBoxTerminatedYes_CheckedChanged);
            // 
            // labelTerminated
            // 
            this.labelTerminated.AutoSize = true;
            this.labelTerminated.Location = new System.Drawing.Point(12, 30);
            this.labelTerminated.Name = "labelTerminated";
            this.labelTerminated.Size = new System.Drawing.Size(57, 13);
            this.labelTerminated.TabIndex = 139;
            this.labelTerminated.Text = "Makulerad";
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.Location = new System.Drawing.Point(138, 262);
            this.textBoxTitle.MaxLength = 195;
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new System.Drawing.Size(348, 20);
            this.textBoxTitle.TabIndex = 27;
            this.textBoxTitle.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Location = new System.Drawing.Point(9, 265);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(27, 13);
            this.labelTitle.TabIndex = 26;
            this.labelTitle.Text = "Titel";
            // 
            // textBoxText
            // 
            this.textBoxText.Location = new System.Drawing.Point(138, 286);
            this.textBoxText.MaxLength = 195;
            this.textBoxText.Name = "textBoxText";
            this.textBoxText.Size = new System.Drawing.Size(348, 20);
            this.textBoxText.TabIndex = 29;
            this.textBoxText.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelText
            // 
            this.labelText.AutoSize = true;
            this.labelText.Location = new System.Drawing.Point(9, 289);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(28, 13);
            this.labelText.TabIndex = 28;
            this.labelText.Text = "Text";
            // 
            // checkBoxAcceptedNo
            // 
            this.checkBoxAcceptedNo.AutoSize = true;
            this.checkBoxAcceptedNo.Location = new System.Drawing.Point(190, 49);
            this.checkBoxAcceptedNo.Name = "checkBoxAcceptedNo";
            this.checkBoxAcceptedNo.Size = new System.Drawing.Size(42, 17);
            this.checkBoxAcceptedNo.TabIndex = 5;
            this.checkBoxAcceptedNo.Text = "Nej";
            this.checkBoxAcceptedNo.UseVisualStyleBackColor = true;
            this.checkBoxAcceptedNo.CheckedChanged += new System.EventHandler(this.checkBoxAcceptedNo_CheckedChanged);
            // 
            // checkBoxAcceptedYes
            // 
            this.checkBoxAcceptedYes.AutoSize = true;
            this.checkBoxAcceptedYes.Location = new System.Drawing.Point(138, 49);
            this.checkBoxAcceptedYes.Name = "checkBoxAcceptedYes";
            this.checkBoxAcceptedYes.Size = new System.Drawing.Size(37, 17);
            this.checkBoxAcceptedYes.TabIndex = 4;
            this.checkBoxAcceptedYes.Text = "Ja";
            this.checkBoxAcceptedYes.UseVisualStyleBackColor = true;
            this.checkBoxAcceptedYes.CheckedChanged += new System.EventHandler(this.checkBoxAcceptedYes_CheckedChanged);
            // 
            // labelAccepted
            // 
            this.labelAccepted.AutoSize = true;
            this.labelAccepted.Location = new System.Drawing.Point(12, 49);
            this.labelAccepted.Name = "labelAccepted";
            this.labelAccepted.Size = new System.Drawing.Size(62, 13);
            this.labelAccepted.TabIndex = 197;
            this.labelAccepted.Text = "Accepterad";
            // 
            // dateTimePickerDueDateTo
            // 
            this.dateTimePickerDueDateTo.Location = new System.Drawing.Point(326, 139);
            this.dateTimePickerDueDateTo.Name = "dateTimePickerDueDateTo";
            this.dateTimePickerDueDateTo.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerDueDateTo.TabIndex = 17;
            // 
            // labelDueDate
            // 
            this.labelDueDate.AutoSize = true;
            this.labelDueDate.Location = new System.Drawing.Point(304, 144);
            this.labelDueDate.Name = "labelDueDate";
            this.labelDueDate.Size = new System.Drawing.Size(16, 13);
            this.labelDueDate.TabIndex = 202;
            this.labelDueDate.Text = "till";
            // 
            // dateTimePickerDueDateFrom
            // 
            this.dateTimePickerDueDateFrom.Location = new System.Drawing.Point(138, 139);
            this.dateTimePickerDueDateFrom.Name = "dateTimePickerDueDateFrom";
            this.dateTimePickerDueDateFrom.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerDueDateFrom.TabIndex = 16;
            this.dateTimePickerDueDateFrom.ValueChanged += new System.EventHandler(this.dateTimePickerDueDateFrom_ValueChanged);
            // 
            // checkBoxDueDate
            // 
            this.checkBoxDueDate.AutoSize = true;
            this.checkBoxDueDate.Location = new System.Drawing.Point(12, 140);
            this.checkBoxDueDate.Name = "checkBoxDueDate";
            this.checkBoxDueDate.Size = new System.Drawing.Size(89, 17);
            this.checkBoxDueDate.TabIndex = 15;
            this.checkBoxDueDate.Text = "Förfallodatum";
            this.checkBoxDueDate.UseVisualStyleBackColor = true;
            this.checkBoxDueDate.CheckedChanged += new System.EventHandler(this.checkBoxDueDate_CheckedChanged);
            // 
            // DocumentSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(501, 379);
            this.Controls.Add(this.dateTimePickerDueDateTo);
            this.Controls.Add(this.labelDueDate);
            this.Controls.Add(this.dateTimePickerDueDateFrom);
            this.Controls.Add(this.checkBoxDueDate);
            this.Controls.Add(this.checkBoxAcceptedNo);
            this.Controls.Add(this.checkBoxAcceptedYes);
            this.Controls.Add(this.labelAccepted);
            this.Controls.Add(this.textBoxText);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.textBoxTitle);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.labelCompany);
            this.Controls.Add(this.comboBoxCompany);
            this.Controls.Add(this.labelCustomerGroup);
            this.Controls.Add(this.comboBoxCustomerGroup);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSearch);
            this.Controls.Add(this.dateTimePickerDateTo);
            this.Controls.Add(this.labelDate);
            this.Controls.Add(this.dateTimePickerDateFrom);
            this.Controls.Add(this.checkBoxDate);
            this.Controls.Add(this.checkBoxFinalisedNo);
            this.Controls.Add(this.checkBoxFinalisedYes);
            this.Controls.Add(this.labelFinalised);
            this.Controls.Add(this.comboBoxCurrency);
            this.Controls.Add(this.checkBoxCurrency);
            this.Controls.Add(this.checkBoxCreated);
            this.Controls.Add(this.dateTimePickerModifiedTo);
            this.Controls.Add(this.labelModified);
            this.Controls.Add(this.dateTimePickerModifiedFrom);
            this.Controls.Add(this.checkBoxModified);
            this.Controls.Add(this.dateTimePickerCreatedTo);
            this.Controls.Add(this.labelCreated);
            this.Controls.Add(this.dateTimePickerCreatedFrom);
            this.Controls.Add(this.textBoxComment);
            this.Controls.Add(this.labelComment);
            this.Controls.Add(this.textBoxCustomer);
            this.Controls.Add(this.labelCustomer);
            this.Controls.Add(this.checkBoxTerminatedNo);
            this.Controls.Add(this.checkBoxTerminatedYes);
            this.Controls.Add(this.labelTerminated);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DocumentSearch";
            this.ShowIcon = false;
            this.Text = "DocumentSearch";
            this.Activated += new System.EventHandler(this.DocumentSearch_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DocumentSearch_FormClosing);
            this.Load += new System.EventHandler(this.DocumentSearch_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Locks the form's size to a band. The current size becomes the minimum, and the maximum
        /// is that size plus autoScaleExtraX/Y. Each step is wrapped separately so that one
        /// rejected setting does not skip the others.
        /// </summary>
        private void ResizeFormOnce(System.Windows.Forms.Form form)
        {
            System.Drawing.Size minSize = form.Size;
            // Convert.ToInt32 rounds half to even. For example, extras of 20.4 and 10.5 become 20
            // and 10, so a 517x418 form gets a 537x428 maximum.
            System.Drawing.Size autoScaleExtra = new System.Drawing.Size(System.Convert.ToInt32(autoScaleExtraX), System.Convert.ToInt32(autoScaleExtraY));
            System.Drawing.Size maxSize = new System.Drawing.Size(form.Size.Width + autoScaleExtra.Width, form.Size.Height + autoScaleExtra.Height);
            try
            {
                // The maximum is set before the minimum. This way the size and minimum applied
                // next stay within it.
                form.MaximumSize = maxSize;
            }
            catch
            {
            }
            try
            {
                // This reapplies the size captured before MaximumSize changed, in case that change
                // moved it.
                form.Size = minSize;
            }
            catch
            {
                // Only this step reports a failure, giving the form name and the requested width
                // and height.
                System.Windows.Forms.MessageBox.Show(form.Name + " " + minSize.Width.ToString() + " " + minSize.Height.ToString());
            }
            try
            {
                form.MinimumSize = minSize;
            }
            catch
            {
            }
        }

        #endregion
    }
}
