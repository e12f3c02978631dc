using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ExportListPayment : Form
    {
        private void InitializeComponent() {
            buttonCancel = new System.Windows.Forms.Button();
            buttonOK = new System.Windows.Forms.Button();
            comboBoxDate = new System.Windows.Forms.ComboBox();
            checkBoxDate = new System.Windows.Forms.CheckBox();
            groupBoxFile = new System.Windows.Forms.GroupBox();
            comboBoxTextType = new System.Windows.Forms.ComboBox();
            labelTextType = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            comboBoxFileType = new System.Windows.Forms.ComboBox();
            labelDataType = new System.Windows.Forms.Label();
            comboBoxDataType = new System.Windows.Forms.ComboBox();
            comboBoxBillNumber = new System.Windows.Forms.ComboBox();
            checkBoxBillNumber = new System.Windows.Forms.CheckBox();
            comboBoxOcr = new System.Windows.Forms.ComboBox();
            checkBoxOcr = new System.Windows.Forms.CheckBox();
            comboBoxReference = new System.Windows.Forms.ComboBox();
            checkBoxReference = new System.Windows.Forms.CheckBox();
            comboBoxAmount = new System.Windows.Forms.ComboBox();
            checkBoxAmount = new System.Windows.Forms.CheckBox();
            comboBoxFromAccount = new System.Windows.Forms.ComboBox();
            checkBoxFromAccount = new System.Windows.Forms.CheckBox();
            comboBoxToAccount = new System.Windows.Forms.ComboBox();
            checkBoxToAccount = new System.Windows.Forms.CheckBox();
            comboBoxCurrency = new System.Windows.Forms.ComboBox();
            checkBoxCurrency = new System.Windows.Forms.CheckBox();
            checkBoxAccounted = new System.Windows.Forms.CheckBox();
            checkBoxLB = new System.Windows.Forms.CheckBox();
            checkBoxFinalised = new System.Windows.Forms.CheckBox();
            comboBoxLB = new System.Windows.Forms.ComboBox();
            comboBoxFinalised = new System.Windows.Forms.ComboBox();
            comboBoxAccounted = new System.Windows.Forms.ComboBox();
            checkBoxOrganisationNumber = new System.Windows.Forms.CheckBox();
            comboBoxOrganisationNumber = new System.Windows.Forms.ComboBox();
            comboBoxName = new System.Windows.Forms.ComboBox();
            comboBoxCustomerNumber = new System.Windows.Forms.ComboBox();
            checkBoxName = new System.Windows.Forms.CheckBox();
            checkBoxCustomerNumber = new System.Windows.Forms.CheckBox();
            groupBoxFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(409, 294);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Avbryt";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(328, 294);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 30;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // comboBoxDate
            // 
            this.comboBoxDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDate.FormattingEnabled = true;
            this.comboBoxDate.Location = new System.Drawing.Point(12, 92);
            this.comboBoxDate.Name = "comboBoxDate";
            this.comboBoxDate.Size = new System.Drawing.Size(44, 21);
            this.comboBoxDate.TabIndex = 2;
            this.comboBoxDate.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDate_SelectionChangeCommitted);
            // 
            // checkBoxDate
            // 
            this.checkBoxDate.AutoSize = true;
            this.checkBoxDate.Location = new System.Drawing.Point(62, 96);
            this.checkBoxDate.Name = "checkBoxDate";
            this.checkBoxDate.Size = new System.Drawing.Size(57, 17);
            this.checkBoxDate.TabIndex = 3;
            this.checkBoxDate.Text = "Datum";
            this.checkBoxDate.UseVisualStyleBackColor = true;
            this.checkBoxDate.CheckedChanged += new System.EventHandler(this.checkBoxDate_CheckedChanged);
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
            this.groupBoxFile.Size = new System.Drawing.Size(472, 74);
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
            this.comboBoxTextType.TabIndex = 1;
            this.comboBoxTextType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTextType_SelectionChangeCommitted);
            // 
            // labelTextType
            // 
            this.labelTextType.AutoSize = true;
            this.labelTextType.Location = new System.Drawing.Point(9, 49);
            this.labelTextType.Name = "labelTextType";
            this.labelTextType.Size = new System.Drawing.Size(52, 13);
            this.labelTextType.TabIndex = 0;
            this.labelTextType.Text = "Avgränsa";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(242, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Filtyp";
            // 
            // comboBoxFileType
            // 
            this.comboBoxFileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFileType.FormattingEnabled = true;
            this.comboBoxFileType.Location = new System.Drawing.Point(279, 19);
            this.comboBoxFileType.Name = "comboBoxFileType";
            this.comboBoxFileType.Size = new System.Drawing.Size(58, 21);
            this.comboBoxFileType.TabIndex = 5;
            this.comboBoxFileType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFileType_SelectionChangeCommitted);
            // 
            // labelDataType
            // 
            this.labelDataType.AutoSize = true;
            this.labelDataType.Location = new System.Drawing.Point(9, 22);
            this.labelDataType.Name = "labelDataType";
            this.labelDataType.Size = new System.Drawing.Size(25, 13);
            this.labelDataType.TabIndex = 2;
            this.labelDataType.Text = "Typ";
            // 
            // comboBoxDataType
            // 
            this.comboBoxDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDataType.FormattingEnabled = true;
            this.comboBoxDataType.Location = new System.Drawing.Point(67, 19);
            this.comboBoxDataType.Name = "comboBoxDataType";
            this.comboBoxDataType.Size = new System.Drawing.Size(164, 21);
            this.comboBoxDataType.TabIndex = 3;
            this.comboBoxDataType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDataType_SelectionChangeCommitted);
            // 
            // comboBoxBillNumber
            // 
            this.comboBoxBillNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBillNumber.FormattingEnabled = true;
            this.comboBoxBillNumber.Location = new System.Drawing.Point(12, 119);
            this.comboBoxBillNumber.Name = "comboBoxBillNumber";
            this.comboBoxBillNumber.Size = new System.Drawing.Size(44, 21);
            this.comboBoxBillNumber.TabIndex = 4;
            this.comboBoxBillNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxBillNumber_SelectionChangeCommitted);
            // 
            // checkBoxBillNumber
            // 
            this.checkBoxBillNumber.AutoSize = true;
            this.checkBoxBillNumber.Location = new System.Drawing.Point(62, 123);
            this.checkBoxBillNumber.Name = "checkBoxBillNumber";
            this.checkBoxBillNumber.Size = new System.Drawing.Size(99, 17);
            this.checkBoxBillNumber.TabIndex = 5;
            this.checkBoxBillNumber.Text = "Fakturanummer";
            this.checkBoxBillNumber.UseVisualStyleBackColor = true;
            this.checkBoxBillNumber.CheckedChanged += new System.EventHandler(this.checkBoxBillNumber_CheckedChanged);
            // 
            // comboBoxOcr
            // 
            this.comboBoxOcr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOcr.FormattingEnabled = true;
            this.comboBoxOcr.Location = new System.Drawing.Point(12, 227);
            this.comboBoxOcr.Name = "comboBoxOcr";
            this.comboBoxOcr.Size = new System.Drawing.Size(44, 21);
            this.comboBoxOcr.TabIndex = 12;
            this.comboBoxOcr.SelectionChangeCommitted += new System.EventHandler(this.comboBoxOcr_SelectionChangeCommitted);
            // 
            // checkBoxOcr
            // 
            this.checkBoxOcr.AutoSize = true;
            this.checkBoxOcr.Location = new System.Drawing.Point(62, 231);
            this.checkBoxOcr.Name = "checkBoxOcr";
            this.checkBoxOcr.Size = new System.Drawing.Size(49, 17);
            this.checkBoxOcr.TabIndex = 13;
            this.checkBoxOcr.Text = "OCR";
            this.checkBoxOcr.UseVisualStyleBackColor = true;
            this.checkBoxOcr.CheckedChanged += new System.EventHandler(this.checkBoxOcr_CheckedChanged);
            // 
            // comboBoxReference
            // 
            this.comboBoxReference.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxReference.FormattingEnabled = true;
            this.comboBoxReference.Location = new System.Drawing.Point(12, 254);
            this.comboBoxReference.Name = "comboBoxReference";
            this.comboBoxReference.Size = new System.Drawing.Size(44, 21);
            this.comboBoxReference.TabIndex = 14;
            this.comboBoxReference.SelectionChangeCommitted += new System.EventHandler(this.comboBoxReference_SelectionChangeCommitted);
            // 
            // checkBoxReference
            // 
            this.checkBoxReference.AutoSize = true;
            this.checkBoxReference.Location = new System.Drawing.Point(62, 258);
            this.checkBoxReference.Name = "checkBoxReference";
            this.checkBoxReference.Size = new System.Drawing.Size(69, 17);
            this.checkBoxReference.TabIndex = 15;
            this.checkBoxReference.Text = "Referens";
            this.checkBoxReference.UseVisualStyleBackColor = true;
            this.checkBoxReference.CheckedChanged += new System.EventHandler(this.checkBoxReference_CheckedChanged);
            // 
            // comboBoxAmount
            // 
            this.comboBoxAmount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAmount.FormattingEnabled = true;
            this.comboBoxAmount.Location = new System.Drawing.Point(249, 146);
            this.comboBoxAmount.Name = "comboBoxAmount";
            this.comboBoxAmount.Size = new System.Drawing.Size(44, 21);
            this.comboBoxAmount.TabIndex = 20;
            this.comboBoxAmount.SelectionChangeCommitted += new System.EventHandler(this.comboBoxAmount_SelectionChangeCommitted);
            // 
            // checkBoxAmount
            // 
            this.checkBoxAmount.AutoSize = true;
            this.checkBoxAmount.Location = new System.Drawing.Point(299, 150);
            this.checkBoxAmount.Name = "checkBoxAmount";
            this.checkBoxAmount.Size = new System.Drawing.Size(59, 17);
            this.checkBoxAmount.TabIndex = 21;
            this.checkBoxAmount.Text = "Belopp";
            this.checkBoxAmount.UseVisualStyleBackColor = true;
            this.checkBoxAmount.CheckedChanged += new System.EventHandler(this.checkBoxAmount_CheckedChanged);
            // 
            // comboBoxFromAccount
            // 
            this.comboBoxFromAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFromAccount.FormattingEnabled = true;
            this.comboBoxFromAccount.Location = new System.Drawing.Point(249, 92);
            this.comboBoxFromAccount.Name = "comboBoxFromAccount";
            this.comboBoxFromAccount.Size = new System.Drawing.Size(44, 21);
            this.comboBoxFromAccount.TabIndex = 16;
            this.comboBoxFromAccount.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFromAccount_SelectionChangeCommitted);
            // 
            // checkBoxFromAccount
            // 
            this.checkBoxFromAccount.AutoSize = true;
            this.checkBoxFromAccount.Location = new System.Drawing.Point(299, 96);
            this.checkBoxFromAccount.Name = "checkBoxFromAccount";
            this.checkBoxFromAccount.Size = new System.Drawing.Size(77, 17);
            this.checkBoxFromAccount.TabIndex = 17;
            this.checkBoxFromAccount.Text = "Från konto";
            this.checkBoxFromAccount.UseVisualStyleBackColor = true;
            this.checkBoxFromAccount.CheckedChanged += new System.EventHandler(this.checkBoxFromAccount_CheckedChanged);
            // 
            // comboBoxToAccount
            // 
            this.comboBoxToAccount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxToAccount.FormattingEnabled = true;
            this.comboBoxToAccount.Location = new System.Drawing.Point(249, 119);
            this.comboBoxToAccount.Name = "comboBoxToAccount";
            this.comboBoxToAccount.Size = new System.Drawing.Size(44, 21);
            this.comboBoxToAccount.TabIndex = 18;
            this.comboBoxToAccount.SelectionChangeCommitted += new System.EventHandler(this.comboBoxToAccount_SelectionChangeCommitted);
            // 
            // checkBoxToAccount
            // 
            this.checkBoxToAccount.AutoSize = true;
            this.checkBoxToAccount.Location = new System.Drawing.Point(299, 123);
            this.checkBoxToAccount.Name = "checkBoxToAccount";
            this.checkBoxToAccount.Size = new System.Drawing.Size(69, 17);
            this.checkBoxToAccount.TabIndex = 19;
            this.checkBoxToAccount.Text = "Till konto";
            this.checkBoxToAccount.UseVisualStyleBackColor = true;
            this.checkBoxToAccount.CheckedChanged += new System.EventHandler(this.checkBoxToAccount_CheckedChanged);
            // 
            // comboBoxCurrency
            // 
            this.comboBoxCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCurrency.FormattingEnabled = true;
            this.comboBoxCurrency.Location = new System.Drawing.Point(249, 173);
            this.comboBoxCurrency.Name = "comboBoxCurrency";
            this.comboBoxCurrency.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCurrency.TabIndex = 22;
            this.comboBoxCurrency.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCurrency_SelectionChangeCommitted);
            // 
            // checkBoxCurrency
            // 
            this.checkBoxCurrency.AutoSize = true;
            this.checkBoxCurrency.Location = new System.Drawing.Point(299, 177);
            this.checkBoxCurrency.Name = "checkBoxCurrency";
            this.checkBoxCurrency.Size = new System.Drawing.Size(56, 17);
            this.checkBoxCurrency.TabIndex = 23;
            this.checkBoxCurrency.Text = "Valuta";
            this.checkBoxCurrency.UseVisualStyleBackColor = true;
            this.checkBoxCurrency.CheckedChanged += new System.EventHandler(this.checkBoxCurrency_CheckedChanged);
            // 
            // checkBoxAccounted
            // 
            this.checkBoxAccounted.AutoSize = true;
            this.checkBoxAccounted.Location = new System.Drawing.Point(299, 256);
            this.checkBoxAccounted.Name = "checkBoxAccounted";
            this.checkBoxAccounted.Size = new System.Drawing.Size(63, 17);
            this.checkBoxAccounted.TabIndex = 29;
            this.checkBoxAccounted.Text = "Bokförd";
            this.checkBoxAccounted.UseVisualStyleBackColor = true;
            this.checkBoxAccounted.CheckedChanged += new System.EventHandler(this.checkBoxAccounted_CheckedChanged);
            // 
            // checkBoxLB
            // 
            this.checkBoxLB.AutoSize = true;
            this.checkBoxLB.Location = new System.Drawing.Point(299, 202);
            this.checkBoxLB.Name = "checkBoxLB";
            this.checkBoxLB.Size = new System.Drawing.Size(125, 17);
            this.checkBoxLB.TabIndex = 25;
            this.checkBoxLB.Text = "Leverantörsbetalning";
            this.checkBoxLB.UseVisualStyleBackColor = true;
            this.checkBoxLB.CheckedChanged += new System.EventHandler(this.checkBoxLB_CheckedChanged);
            // 
            // checkBoxFinalised
            // 
            this.checkBoxFinalised.AutoSize = true;
            this.checkBoxFinalised.Location = new System.Drawing.Point(299, 229);
            this.checkBoxFinalised.Name = "checkBoxFinalised";
            this.checkBoxFinalised.Size = new System.Drawing.Size(126, 17);
            this.checkBoxFinalised.TabIndex = 27;
            this.checkBoxFinalised.Text = "Verifierad mot faktura";
            this.checkBoxFinalised.UseVisualStyleBackColor = true;
            this.checkBoxFinalised.CheckedChanged += new System.EventHandler(this.checkBoxFinalised_CheckedChanged);
            // 
            // comboBoxLB
            // 
            this.comboBoxLB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLB.FormattingEnabled = true;
            this.comboBoxLB.Location = new System.Drawing.Point(249, 200);
            this.comboBoxLB.Name = "comboBoxLB";
            this.comboBoxLB.Size = new System.Drawing.Size(44, 21);
            this.comboBoxLB.TabIndex = 24;
            this.comboBoxLB.SelectionChangeCommitted += new System.EventHandler(this.comboBoxLB_SelectionChangeCommitted);
            // 
            // comboBoxFinalised
            // 
            this.comboBoxFinalised.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFinalised.FormattingEnabled = true;
            this.comboBoxFinalised.Location = new System.Drawing.Point(249, 227);
            this.comboBoxFinalised.Name = "comboBoxFinalised";
            this.comboBoxFinalised.Size = new System.Drawing.Size(44, 21);
            this.comboBoxFinalised.TabIndex = 26;
            this.comboBoxFinalised.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFinalised_SelectionChangeCommitted);
            // 
            // comboBoxAccounted
            // 
            this.comboBoxAccounted.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAccounted.FormattingEnabled = true;
            this.comboBoxAccounted.Location = new System.Drawing.Point(249, 254);
            this.comboBoxAccounted.Name = "comboBoxAccounted";
            this.comboBoxAccounted.Size = new System.Drawing.Size(44, 21);
            this.comboBoxAccounted.TabIndex = 28;
            this.comboBoxAccounted.SelectionChangeCommitted += new System.EventHandler(this.comboBoxAccounted_SelectionChangeCommitted);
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
            // ExportListPayment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(496, 329);
            this.Controls.Add(this.checkBoxOrganisationNumber);
            this.Controls.Add(this.comboBoxOrganisationNumber);
            this.Controls.Add(this.comboBoxName);
            this.Controls.Add(this.comboBoxCustomerNumber);
            this.Controls.Add(this.checkBoxName);
            this.Controls.Add(this.checkBoxCustomerNumber);
            this.Controls.Add(this.comboBoxAccounted);
            this.Controls.Add(this.comboBoxFinalised);
            this.Controls.Add(this.comboBoxLB);
            this.Controls.Add(this.checkBoxAccounted);
            this.Controls.Add(this.checkBoxLB);
            this.Controls.Add(this.checkBoxFinalised);
            this.Controls.Add(this.comboBoxCurrency);
            this.Controls.Add(this.checkBoxCurrency);
            this.Controls.Add(this.comboBoxToAccount);
            this.Controls.Add(this.checkBoxToAccount);
            this.Controls.Add(this.comboBoxFromAccount);
            this.Controls.Add(this.checkBoxFromAccount);
            this.Controls.Add(this.comboBoxAmount);
            this.Controls.Add(this.checkBoxAmount);
            this.Controls.Add(this.comboBoxReference);
            this.Controls.Add(this.checkBoxReference);
            this.Controls.Add(this.comboBoxOcr);
            this.Controls.Add(this.checkBoxOcr);
            this.Controls.Add(this.comboBoxBillNumber);
            this.Controls.Add(this.checkBoxBillNumber);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.comboBoxDate);
            this.Controls.Add(this.checkBoxDate);
            this.Controls.Add(this.groupBoxFile);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(512, 367);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(512, 367);
            this.Name = "ExportListPayment";
            this.ShowIcon = false;
            this.Text = "Exportera lista";
            this.Activated += new System.EventHandler(this.ExportListPayment_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportListPayment_FormClosing);
            this.Load += new System.EventHandler(this.ExportListPayment_Load);
            this.groupBoxFile.ResumeLayout(false);
            this.groupBoxFile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private void ResizeFormOnce(Form form)
        {
            Size newSize = new Size(Convert.ToInt32(autoScaleExtraX) + form.Size.Width, Convert.ToInt32(autoScaleExtraY) + form.Size.Height);
            // Maximum is raised before Size, otherwise the fixed 512x367 limit would clamp the new
            // size; each step swallows its own failure.
            try                 { form.MaximumSize = newSize; }
            catch (Exception) { };
            try                 { form.Size = newSize; }
            catch (Exception) { };
            // Minimum goes last so it never exceeds the current size.
            try                 { form.MinimumSize = newSize; }
            catch (Exception) { };
        }
    }
}
