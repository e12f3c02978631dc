/*
 * Lays out the ticket search window's filter controls and wires their handlers. ResizeFormOnce
 * then enlarges a form by autoScaleExtraX and autoScaleExtraY, pinning its maximum, size and
 * minimum to the new size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi {
    /// <summary>
    /// Search ticket window
    /// </summary>
    public partial class TicketSearch : Form {
        public void InitializeComponent() {
            this.textBoxTitleNote = new System.Windows.Forms.TextBox();
            this.labelTitleNote = new System.Windows.Forms.Label();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.labelTitle = new System.Windows.Forms.Label();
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
            this.checkBoxCreated = new System.Windows.Forms.CheckBox();
            this.dateTimePickerModifiedTo = new System.Windows.Forms.DateTimePicker();
            this.labelModified = new System.Windows.Forms.Label();
            this.dateTimePickerModifiedFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxModified = new System.Windows.Forms.CheckBox();
            this.dateTimePickerCreatedTo = new System.Windows.Forms.DateTimePicker();
            this.labelCreated = new System.Windows.Forms.Label();
            this.dateTimePickerCreatedFrom = new System.Windows.Forms.DateTimePicker();
            this.textBoxTextNote = new System.Windows.Forms.TextBox();
            this.labelTextNote = new System.Windows.Forms.Label();
            this.textBoxCustomer = new System.Windows.Forms.TextBox();
            this.labelCustomer = new System.Windows.Forms.Label();
            this.checkBoxFollowUpNo = new System.Windows.Forms.CheckBox();
            this.checkBoxFollowUpYes = new System.Windows.Forms.CheckBox();
            this.labelFollowUp = new System.Windows.Forms.Label();
            this.dateTimePickerFinalisedTo = new System.Windows.Forms.DateTimePicker();
            this.labelFinalised2 = new System.Windows.Forms.Label();
            this.dateTimePickerFollowUpFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxFollowUp = new System.Windows.Forms.CheckBox();
            this.dateTimePickerFollowUpTo = new System.Windows.Forms.DateTimePicker();
            this.labelFollowUp2 = new System.Windows.Forms.Label();
            this.dateTimePickerFinalisedFrom = new System.Windows.Forms.DateTimePicker();
            this.checkBoxFinalised = new System.Windows.Forms.CheckBox();
            this.labelOurReference = new System.Windows.Forms.Label();
            this.comboBoxOurReference = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // textBoxTitleNote
            // 
            this.textBoxTitleNote.Location = new System.Drawing.Point(151, 301);
            this.textBoxTitleNote.MaxLength = 195;
            this.textBoxTitleNote.Name = "textBoxTitleNote";
            this.textBoxTitleNote.Size = new System.Drawing.Size(365, 20);
            this.textBoxTitleNote.TabIndex = 37;
            this.textBoxTitleNote.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelTitleNote
            // 
            this.labelTitleNote.AutoSize = true;
            this.labelTitleNote.Location = new System.Drawing.Point(9, 304);
            this.labelTitleNote.Name = "labelTitleNote";
            this.labelTitleNote.Size = new System.Drawing.Size(68, 13);
            this.labelTitleNote.TabIndex = 36;
            this.labelTitleNote.Text = "Titel notering";
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.Location = new System.Drawing.Point(151, 277);
            this.textBoxTitle.MaxLength = 195;
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Size = new System.Drawing.Size(365, 20);
            this.textBoxTitle.TabIndex = 35;
            this.textBoxTitle.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Location = new System.Drawing.Point(9, 280);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(27, 13);
            this.labelTitle.TabIndex = 34;
            this.labelTitle.Text = "Titel";
            // 
            // labelCompany
            // 
            this.labelCompany.AutoSize = true;
            this.labelCompany.Location = new System.Drawing.Point(9, 178);
            this.labelCompany.Name = "labelCompany";
            this.labelCompany.Size = new System.Drawing.Size(43, 13);
            this.labelCompany.TabIndex = 26;
            this.labelCompany.Text = "Företag";
            // 
            // comboBoxCompany
            // 
            this.comboBoxCompany.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCompany.FormattingEnabled = true;
            this.comboBoxCompany.Location = new System.Drawing.Point(151, 175);
            this.comboBoxCompany.Name = "comboBoxCompany";
            this.comboBoxCompany.Size = new System.Drawing.Size(219, 21);
            this.comboBoxCompany.TabIndex = 27;
            this.comboBoxCompany.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCompany_SelectionChangeCommitted);
            // 
            // labelCustomerGroup
            // 
            this.labelCustomerGroup.AutoSize = true;
            this.labelCustomerGroup.Location = new System.Drawing.Point(9, 226);
            this.labelCustomerGroup.Name = "labelCustomerGroup";
            this.labelCustomerGroup.Size = new System.Drawing.Size(59, 13);
            this.labelCustomerGroup.TabIndex = 30;
            this.labelCustomerGroup.Text = "Kundgrupp";
            // 
            // comboBoxCustomerGroup
            // 
            this.comboBoxCustomerGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCustomerGroup.FormattingEnabled = true;
            this.comboBoxCustomerGroup.Location = new System.Drawing.Point(151, 223);
            this.comboBoxCustomerGroup.Name = "comboBoxCustomerGroup";
            this.comboBoxCustomerGroup.Size = new System.Drawing.Size(219, 21);
            this.comboBoxCustomerGroup.TabIndex = 31;
            // 
            // buttonClear
            // 
            this.buttonClear.Location = new System.Drawing.Point(12, 361);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(86, 23);
            this.buttonClear.TabIndex = 40;
            this.buttonClear.Text = "Rensa";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(400, 361);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(86, 23);
            this.buttonCancel.TabIndex = 42;
            this.buttonCancel.Text = "Stäng";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonSearch
            // 
            this.buttonSearch.Location = new System.Drawing.Point(308, 361);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(86, 23);
            this.buttonSearch.TabIndex = 41;
            this.buttonSearch.Text = "Sök";
            this.buttonSearch.UseVisualStyleBackColor = true;
            // 
            // dateTimePickerDateTo
            // 
            this.dateTimePickerDateTo.Location = new System.Drawing.Point(342, 103);
            this.dateTimePickerDateTo.Name = "dateTimePickerDateTo";
            this.dateTimePickerDateTo.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerDateTo.TabIndex = 17;
            // 
            // labelDate
            // 
            this.labelDate.AutoSize = true;
            this.labelDate.Location = new System.Drawing.Point(317, 108);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new System.Drawing.Size(16, 13);
            this.labelDate.TabIndex = 16;
            this.labelDate.Text = "till";
            // 
            // dateTimePickerDateFrom
            // 
            this.dateTimePickerDateFrom.Location = new System.Drawing.Point(151, 103);
            this.dateTimePickerDateFrom.Name = "dateTimePickerDateFrom";
            this.dateTimePickerDateFrom.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerDateFrom.TabIndex = 15;
            this.dateTimePickerDateFrom.ValueChanged += new System.EventHandler(this.dateTimePickerDateFrom_ValueChanged);
            // 
            // checkBoxDate
            // 
            this.checkBoxDate.AutoSize = true;
            this.checkBoxDate.Location = new System.Drawing.Point(12, 104);
            this.checkBoxDate.Name = "checkBoxDate";
            this.checkBoxDate.Size = new System.Drawing.Size(57, 17);
            this.checkBoxDate.TabIndex = 14;
            this.checkBoxDate.Text = "Datum";
            this.checkBoxDate.UseVisualStyleBackColor = true;
            this.checkBoxDate.CheckedChanged += new System.EventHandler(this.checkBoxDate_CheckedChanged);
            // 
            // checkBoxFinalisedNo
            // 
            this.checkBoxFinalisedNo.AutoSize = true;
            this.checkBoxFinalisedNo.Location = new System.Drawing.Point(199, 32);
            this.checkBoxFinalisedNo.Name = "checkBoxFinalisedNo";
            this.checkBoxFinalisedNo.Size = new System.Drawing.Size(42, 17);
            this.checkBoxFinalisedNo.TabIndex = 5;
            this.checkBoxFinalisedNo.Text = "Nej";
            this.checkBoxFinalisedNo.UseVisualStyleBackColor = true;
            this.checkBoxFinalisedNo.CheckedChanged += new System.EventHandler(this.checkBoxFinalisedNo_CheckedChanged);
            // 
            // checkBoxFinalisedYes
            // 
            this.checkBoxFinalisedYes.AutoSize = true;
            this.checkBoxFinalisedYes.Location = new System.Drawing.Point(152, 32);
            this.checkBoxFinalisedYes.Name = "checkBoxFinalisedYes";
            this.checkBoxFinalisedYes.Size = new System.Drawing.Size(37, 17);
            this.checkBoxFinalisedYes.TabIndex = 4;
            this.checkBoxFinalisedYes.Text = "Ja";
            this.checkBoxFinalisedYes.UseVisualStyleBackColor = true;
            this.checkBoxFinalisedYes.CheckedChanged += new System.EventHandler(this.checkBoxFinalisedYes_CheckedChanged);
            // 
            // labelFinalised
            // 
            this.labelFinalised.AutoSize = true;
            this.labelFinalised.Location = new System.Drawing.Point(9, 32);
            this.labelFinalised.Name = "labelFinalised";
            this.labelFinalised.Size = new System.Drawing.Size(48, 13);
            this.labelFinalised.TabIndex = 3;
            this.labelFinalised.Text = "Avslutad";
            // 
            // checkBoxCreated
            // 
            this.checkBoxCreated.AutoSize = true;
            this.checkBoxCreated.Location = new System.Drawing.Point(12, 57);
            this.checkBoxCreated.Name = "checkBoxCreated";
            this.checkBoxCreated.Size = new System.Drawing.Size(63, 17);
            this.checkBoxCreated.TabIndex = 6;
            this.checkBoxCreated.Text = "Skapad";
            this.checkBoxCreated.UseVisualStyleBackColor = true;
            this.checkBoxCreated.CheckedChanged += new System.EventHandler(this.checkBoxCreated_CheckedChanged);
            // 
            // dateTimePickerModifiedTo
            // 
            this.dateTimePickerModifiedTo.Location = new System.Drawing.Point(342, 80);
            this.dateTimePickerModifiedTo.Name = "dateTimePickerModifiedTo";
            this.dateTimePickerModifiedTo.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerModifiedTo.TabIndex = 13;
            // 
            // labelModified
            // 
            this.labelModified.AutoSize = true;
            this.labelModified.Location = new System.Drawing.Point(317, 85);
            this.labelModified.Name = "labelModified";
            this.labelModified.Size = new System.Drawing.Size(16, 13);
            this.labelModified.TabIndex = 12;
            this.labelModified.Text = "till";
            // 
            // dateTimePickerModifiedFrom
            // 
            this.dateTimePickerModifiedFrom.Location = new System.Drawing.Point(151, 80);
            this.dateTimePickerModifiedFrom.Name = "dateTimePickerModifiedFrom";
            this.dateTimePickerModifiedFrom.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerModifiedFrom.TabIndex = 11;
            this.dateTimePickerModifiedFrom.ValueChanged += new System.EventHandler(this.dateTimePickerModifiedFrom_ValueChanged);
            // 
            // checkBoxModified
            // 
            this.checkBoxModified.AutoSize = true;
            this.checkBoxModified.Location = new System.Drawing.Point(12, 81);
            this.checkBoxModified.Name = "checkBoxModified";
            this.checkBoxModified.Size = new System.Drawing.Size(95, 17);
            this.checkBoxModified.TabIndex = 10;
            this.checkBoxModified.Text = "Senast ändrad";
            this.checkBoxModified.UseVisualStyleBackColor = true;
            this.checkBoxModified.CheckedChanged += new System.EventHandler(this.checkBoxModified_CheckedChanged);
            // 
            // dateTimePickerCreatedTo
            // 
            this.dateTimePickerCreatedTo.Location = new System.Drawing.Point(342, 57);
            this.dateTimePickerCreatedTo.Name = "dateTimePickerCreatedTo";
            this.dateTimePickerCreatedTo.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerCreatedTo.TabIndex = 9;
            // 
            // labelCreated
            // 
            this.labelCreated.AutoSize = true;
            this.labelCreated.Location = new System.Drawing.Point(317, 61);
            this.labelCreated.Name = "labelCreated";
            this.labelCreated.Size = new System.Drawing.Size(16, 13);
            this.labelCreated.TabIndex = 8;
            this.labelCreated.Text = "till";
            // 
            // dateTimePickerCreatedFrom
            // 
            this.dateTimePickerCreatedFrom.Location = new System.Drawing.Point(151, 57);
            this.dateTimePickerCreatedFrom.Name = "dateTimePickerCreatedFrom";
            this.dateTimePickerCreatedFrom.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerCreatedFrom.TabIndex = 7;
            this.dateTimePickerCreatedFrom.ValueChanged += new System.EventHandler(this.dateTimePickerCreatedFrom_ValueChanged);
            // 
            // textBoxTextNote
            // 
            this.textBoxTextNote.Location = new System.Drawing.Point(151, 325);
            this.textBoxTextNote.MaxLength = 195;
            this.textBoxTextNote.Name = "textBoxTextNote";
            this.textBoxTextNote.Size = new System.Drawing.Size(365, 20);
            this.textBoxTextNote.TabIndex = 39;
            this.textBoxTextNote.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelTextNote
            // 
            this.labelTextNote.AutoSize = true;
            this.labelTextNote.Location = new System.Drawing.Point(9, 328);
            this.labelTextNote.Name = "labelTextNote";
            this.labelTextNote.Size = new System.Drawing.Size(69, 13);
            this.labelTextNote.TabIndex = 38;
            this.labelTextNote.Text = "Text notering";
            // 
            // textBoxCustomer
            // 
            this.textBoxCustomer.Location = new System.Drawing.Point(151, 199);
            this.textBoxCustomer.MaxLength = 195;
            this.textBoxCustomer.Name = "textBoxCustomer";
            this.textBoxCustomer.Size = new System.Drawing.Size(365, 20);
            this.textBoxCustomer.TabIndex = 29;
            this.textBoxCustomer.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelCustomer
            // 
            this.labelCustomer.AutoSize = true;
            this.labelCustomer.Location = new System.Drawing.Point(9, 202);
            this.labelCustomer.Name = "labelCustomer";
            this.labelCustomer.Size = new System.Drawing.Size(32, 13);
            this.labelCustomer.TabIndex = 28;
            this.labelCustomer.Text = "Kund";
            // 
            // checkBoxFollowUpNo
            // 
            this.checkBoxFollowUpNo.AutoSize = true;
            this.checkBoxFollowUpNo.Location = new System.Drawing.Point(199, 9);
            this.checkBoxFollowUpNo.Name = "checkBoxFollowUpNo";
            this.checkBoxFollowUpNo.Size = new System.Drawing.Size(42, 17);
            this.checkBoxFollowUpNo.TabIndex = 2;
            this.checkBoxFollowUpNo.Text = "Nej";
            this.checkBoxFollowUpNo.UseVisualStyleBackColor = true;
            this.checkBoxFollowUpNo.CheckedChanged += new System.EventHandler(this.checkBoxFollowUpNo_CheckedChanged);
            // 
            // checkBoxFollowUpYes
            // 
            this.checkBoxFollowUpYes.AutoSize = true;
            this.checkBoxFollowUpYes.Location = new System.Drawing.Point(152, 9);
            this.checkBoxFollowUpYes.Name = "checkBoxFollowUpYes";
            this.checkBoxFollowUpYes.Size = new System.Drawing.Size(37, 17);
            this.checkBoxFollowUpYes.TabIndex = 1;
            this.checkBoxFollowUpYes.Text = "Ja";
            this.checkBoxFollowUpYes.UseVisualStyleBackColor = true;
            this.checkBoxFollowUpYes.CheckedChanged += new System.EventHandler(this.checkBoxFollowUpYes_CheckedChanged);
            // 
            // labelFollowUp
            // 
            this.labelFollowUp.AutoSize = true;
            this.labelFollowUp.Location = new System.Drawing.Point(9, 9);
            this.labelFollowUp.Name = "labelFollowUp";
            this.labelFollowUp.Size = new System.Drawing.Size(44, 13);
            this.labelFollowUp.TabIndex = 0;
            this.labelFollowUp.Text = "Följ upp";
            // 
            // dateTimePickerFinalisedTo
            // 
            this.dateTimePickerFinalisedTo.Location = new System.Drawing.Point(342, 149);
            this.dateTimePickerFinalisedTo.Name = "dateTimePickerFinalisedTo";
            this.dateTimePickerFinalisedTo.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerFinalisedTo.TabIndex = 25;
            // 
            // labelFinalised2
            // 
            this.labelFinalised2.AutoSize = true;
            this.labelFinalised2.Location = new System.Drawing.Point(317, 151);
            this.labelFinalised2.Name = "labelFinalised2";
            this.labelFinalised2.Size = new System.Drawing.Size(16, 13);
            this.labelFinalised2.TabIndex = 24;
            this.labelFinalised2.Text = "till";
            // 
            // dateTimePickerFollowUpFrom
            // 
            this.dateTimePickerFollowUpFrom.Location = new System.Drawing.Point(151, 126);
            this.dateTimePickerFollowUpFrom.Name = "dateTimePickerFollowUpFrom";
            this.dateTimePickerFollowUpFrom.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerFollowUpFrom.TabIndex = 19;
            this.dateTimePickerFollowUpFrom.ValueChanged += new System.EventHandler(this.dateTimePickerFollowUpFrom_ValueChanged);
            // 
            // checkBoxFollowUp
            // 
            this.checkBoxFollowUp.AutoSize = true;
            this.checkBoxFollowUp.Location = new System.Drawing.Point(12, 127);
            this.checkBoxFollowUp.Name = "checkBoxFollowUp";
            this.checkBoxFollowUp.Size = new System.Drawing.Size(63, 17);
            this.checkBoxFollowUp.TabIndex = 18;
            this.checkBoxFollowUp.Text = "Följ upp";
            this.checkBoxFollowUp.UseVisualStyleBackColor = true;
            this.checkBoxFollowUp.CheckedChanged += new System.EventHandler(this.checkBoxFollowUp_CheckedChanged);
            // 
            // dateTimePickerFollowUpTo
            // 
            this.dateTimePickerFollowUpTo.Location = new System.Drawing.Point(342, 126);
            this.dateTimePickerFollowUpTo.Name = "dateTimePickerFollowUpTo";
            this.dateTimePickerFollowUpTo.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerFollowUpTo.TabIndex = 21;
            // 
            // labelFollowUp2
            // 
            this.labelFollowUp2.AutoSize = true;
            this.labelFollowUp2.Location = new System.Drawing.Point(317, 131);
            this.labelFollowUp2.Name = "labelFollowUp2";
            this.labelFollowUp2.Size = new System.Drawing.Size(16, 13);
            this.labelFollowUp2.TabIndex = 20;
            this.labelFollowUp2.Text = "till";
            // 
            // dateTimePickerFinalisedFrom
            // 
            this.dateTimePickerFinalisedFrom.Location = new System.Drawing.Point(151, 149);
            this.dateTimePickerFinalisedFrom.Name = "dateTimePickerFinalisedFrom";
            this.dateTimePickerFinalisedFrom.Size = new System.Drawing.Size(160, 20);
            this.dateTimePickerFinalisedFrom.TabIndex = 23;
            this.dateTimePickerFinalisedFrom.ValueChanged += new System.EventHandler(this.dateTimePickerFinalisedFrom_ValueChanged);
            // 
            // checkBoxFinalised
            // 
            this.checkBoxFinalised.AutoSize = true;
            this.checkBoxFinalised.Location = new System.Drawing.Point(12, 150);
            this.checkBoxFinalised.Name = "checkBoxFinalised";
            this.checkBoxFinalised.Size = new System.Drawing.Size(67, 17);
            this.checkBoxFinalised.TabIndex = 22;
            this.checkBoxFinalised.Text = "Avslutad";
            this.checkBoxFinalised.UseVisualStyleBackColor = true;
            this.checkBoxFinalised.CheckedChanged += new System.EventHandler(this.checkBoxFinalised_CheckedChanged);
            // 
            // labelOurReference
            // 
            this.labelOurReference.AutoSize = true;
            this.labelOurReference.Location = new System.Drawing.Point(9, 253);
            this.labelOurReference.Name = "labelOurReference";
            this.labelOurReference.Size = new System.Drawing.Size(64, 13);
            this.labelOurReference.TabIndex = 32;
            this.labelOurReference.Text = "Vår referens";
            // 
            // comboBoxOurReference
            // 
            this.comboBoxOurReference.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOurReference.FormattingEnabled = true;
            this.comboBoxOurReference.Location = new System.Drawing.Point(151, 250);
            this.comboBoxOurReference.Name = "comboBoxOurReference";
            this.comboBoxOurReference.Size = new System.Drawing.Size(219, 21);
            this.comboBoxOurReference.TabIndex = 33;
            // 
            // TicketSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(528, 396);
            this.Controls.Add(this.labelOurReference);
            this.Controls.Add(this.comboBoxOurReference);
            this.Controls.Add(this.dateTimePickerFollowUpTo);
            this.Controls.Add(this.labelFollowUp2);
            this.Controls.Add(this.dateTimePickerFinalisedFrom);
            this.Controls.Add(this.checkBoxFinalised);
            this.Controls.Add(this.dateTimePickerFinalisedTo);
            this.Controls.Add(this.labelFinalised2);
            this.Controls.Add(this.dateTimePickerFollowUpFrom);
            this.Controls.Add(this.checkBoxFollowUp);
            this.Controls.Add(this.checkBoxFollowUpNo);
            this.Controls.Add(this.checkBoxFollowUpYes);
            this.Controls.Add(this.labelFollowUp);
            this.Controls.Add(this.textBoxTitleNote);
            this.Controls.Add(this.labelTitleNote);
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
            this.Controls.Add(this.checkBoxCreated);
            this.Controls.Add(this.dateTimePickerModifiedTo);
            this.Controls.Add(this.labelModified);
            this.Controls.Add(this.dateTimePickerModifiedFrom);
            this.Controls.Add(this.checkBoxModified);
            this.Controls.Add(this.dateTimePickerCreatedTo);
            this.Controls.Add(this.labelCreated);
            this.Controls.Add(this.dateTimePickerCreatedFrom);
            this.Controls.Add(this.textBoxTextNote);
            this.Controls.Add(this.labelTextNote);
            this.Controls.Add(this.textBoxCustomer);
            this.Controls.Add(this.labelCustomer);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(544, 434);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(544, 434);
            this.Name = "TicketSearch";
            this.ShowIcon = false;
            this.Text = "Sök ärende";
            this.Activated += new System.EventHandler(this.TicketSearch_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TicketSearch_FormClosing);
            this.Load += new System.EventHandler(this.TicketSearch_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private void ResizeFormOnce(Form form) {
            var size = form.Size;
            var newsize = size;
            var newPoint = new Point(Convert.ToInt32(autoScaleExtraX) + size.Width, Convert.ToInt32(autoScaleExtraY) + newsize.Height);
            Size sizeToSet = new Size(newPoint);
            try {
                // Raising MaximumSize before Size keeps the fixed 544x434 maximum from clamping
                // the new size. Each step swallows its own exception so the later steps still run.
                form.MaximumSize = sizeToSet;
            } catch (Exception) {
            }
            try {
                form.Size = sizeToSet;
            } catch (Exception) {
            }
            try {
                form.MinimumSize = sizeToSet;
            } catch (Exception) {
            }
        }
    }
}
