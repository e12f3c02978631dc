namespace Ekonomi {
    partial class ExportListCreditBill {
        /// <summary>
        /// Variabel för att hålla reda på designern
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Rensa alla resurser som används.
        /// </summary>
        /// <param name="disposing">om hanterade resurser ska avyttras; annars falskt.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Koden som genereras av Windows Form Designer

        /// <summary>
        /// Metod som krävs för designerunderstöd - ändra inte
        /// innehållet i denna metod med kodredigeraren.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportListCreditBill));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.checkBoxBillNumber = new System.Windows.Forms.CheckBox();
            this.labelDataType = new System.Windows.Forms.Label();
            this.labelFileType = new System.Windows.Forms.Label();
            this.labelTextType = new System.Windows.Forms.Label();
            this.checkBoxCountry = new System.Windows.Forms.CheckBox();
            this.checkBoxCity = new System.Windows.Forms.CheckBox();
            this.checkBoxZipCode = new System.Windows.Forms.CheckBox();
            this.checkBoxAddress2 = new System.Windows.Forms.CheckBox();
            this.checkBoxAddress1 = new System.Windows.Forms.CheckBox();
            this.checkBoxName = new System.Windows.Forms.CheckBox();
            this.checkBoxCustomerNumber = new System.Windows.Forms.CheckBox();
            this.checkBoxOrganisationNumber = new System.Windows.Forms.CheckBox();
            this.checkBoxPriceExcl = new System.Windows.Forms.CheckBox();
            this.checkBoxPriceIncl = new System.Windows.Forms.CheckBox();
            this.checkBoxTerminated = new System.Windows.Forms.CheckBox();
            this.checkBoxBillDate = new System.Windows.Forms.CheckBox();
            this.checkBoxAccounted = new System.Windows.Forms.CheckBox();
            this.checkBoxCurrency = new System.Windows.Forms.CheckBox();
            this.checkBoxBilled = new System.Windows.Forms.CheckBox();
            this.comboBoxDataType = new System.Windows.Forms.ComboBox();
            this.comboBoxFileType = new System.Windows.Forms.ComboBox();
            this.comboBoxTextType = new System.Windows.Forms.ComboBox();
            this.comboBoxBillNumber = new System.Windows.Forms.ComboBox();
            this.comboBoxCustomerNumber = new System.Windows.Forms.ComboBox();
            this.comboBoxOrganisationNumber = new System.Windows.Forms.ComboBox();
            this.comboBoxName = new System.Windows.Forms.ComboBox();
            this.comboBoxAddress1 = new System.Windows.Forms.ComboBox();
            this.comboBoxAddress2 = new System.Windows.Forms.ComboBox();
            this.comboBoxZipCode = new System.Windows.Forms.ComboBox();
            this.comboBoxCity = new System.Windows.Forms.ComboBox();
            this.comboBoxCountry = new System.Windows.Forms.ComboBox();
            this.comboBoxBillDate = new System.Windows.Forms.ComboBox();
            this.comboBoxCurrency = new System.Windows.Forms.ComboBox();
            this.comboBoxAccounted = new System.Windows.Forms.ComboBox();
            this.comboBoxPriceIncl = new System.Windows.Forms.ComboBox();
            this.comboBoxPriceExcl = new System.Windows.Forms.ComboBox();
            this.comboBoxTerminated = new System.Windows.Forms.ComboBox();
            this.comboBoxBilled = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // checkBoxBillNumber
            // 
            resources.ApplyResources(this.checkBoxBillNumber, "checkBoxBillNumber");
            this.checkBoxBillNumber.Checked = true;
            this.checkBoxBillNumber.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxBillNumber.Name = "checkBoxBillNumber";
            this.checkBoxBillNumber.UseVisualStyleBackColor = true;
            this.checkBoxBillNumber.CheckedChanged += new System.EventHandler(this.checkBoxBillNumber_CheckedChanged);
            // 
            // labelDataType
            // 
            resources.ApplyResources(this.labelDataType, "labelDataType");
            this.labelDataType.Name = "labelDataType";
            // 
            // labelFileType
            // 
            resources.ApplyResources(this.labelFileType, "labelFileType");
            this.labelFileType.Name = "labelFileType";
            // 
            // labelTextType
            // 
            resources.ApplyResources(this.labelTextType, "labelTextType");
            this.labelTextType.Name = "labelTextType";
            // 
            // checkBoxCountry
            // 
            resources.ApplyResources(this.checkBoxCountry, "checkBoxCountry");
            this.checkBoxCountry.Checked = true;
            this.checkBoxCountry.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCountry.Name = "checkBoxCountry";
            this.checkBoxCountry.UseVisualStyleBackColor = true;
            this.checkBoxCountry.CheckedChanged += new System.EventHandler(this.checkBoxCountry_CheckedChanged);
            // 
            // checkBoxCity
            // 
            resources.ApplyResources(this.checkBoxCity, "checkBoxCity");
            this.checkBoxCity.Checked = true;
            this.checkBoxCity.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCity.Name = "checkBoxCity";
            this.checkBoxCity.UseVisualStyleBackColor = true;
            this.checkBoxCity.CheckedChanged += new System.EventHandler(this.checkBoxCity_CheckedChanged);
            // 
            // checkBoxZipCode
            // 
            resources.ApplyResources(this.checkBoxZipCode, "checkBoxZipCode");
            this.checkBoxZipCode.Checked = true;
            this.checkBoxZipCode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxZipCode.Name = "checkBoxZipCode";
            this.checkBoxZipCode.UseVisualStyleBackColor = true;
            this.checkBoxZipCode.CheckedChanged += new System.EventHandler(this.checkBoxZipCode_CheckedChanged);
            // 
            // checkBoxAddress2
            // 
            resources.ApplyResources(this.checkBoxAddress2, "checkBoxAddress2");
            this.checkBoxAddress2.Checked = true;
            this.checkBoxAddress2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAddress2.Name = "checkBoxAddress2";
            this.checkBoxAddress2.UseVisualStyleBackColor = true;
            this.checkBoxAddress2.CheckedChanged += new System.EventHandler(this.checkBoxAddress2_CheckedChanged);
            // 
            // checkBoxAddress1
            // 
            resources.ApplyResources(this.checkBoxAddress1, "checkBoxAddress1");
            this.checkBoxAddress1.Checked = true;
            this.checkBoxAddress1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAddress1.Name = "checkBoxAddress1";
            this.checkBoxAddress1.UseVisualStyleBackColor = true;
            this.checkBoxAddress1.CheckedChanged += new System.EventHandler(this.checkBoxAddress1_CheckedChanged);
            // 
            // checkBoxName
            // 
            resources.ApplyResources(this.checkBoxName, "checkBoxName");
            this.checkBoxName.Checked = true;
            this.checkBoxName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxName.Name = "checkBoxName";
            this.checkBoxName.UseVisualStyleBackColor = true;
            this.checkBoxName.CheckedChanged += new System.EventHandler(this.checkBoxName_CheckedChanged);
            // 
            // checkBoxCustomerNumber
            // 
            resources.ApplyResources(this.checkBoxCustomerNumber, "checkBoxCustomerNumber");
            this.checkBoxCustomerNumber.Checked = true;
            this.checkBoxCustomerNumber.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCustomerNumber.Name = "checkBoxCustomerNumber";
            this.checkBoxCustomerNumber.UseVisualStyleBackColor = true;
            this.checkBoxCustomerNumber.CheckedChanged += new System.EventHandler(this.checkBoxCustomerNumber_CheckedChanged);
            // 
            // checkBoxOrganisationNumber
            // 
            resources.ApplyResources(this.checkBoxOrganisationNumber, "checkBoxOrganisationNumber");
            this.checkBoxOrganisationNumber.Checked = true;
            this.checkBoxOrganisationNumber.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxOrganisationNumber.Name = "checkBoxOrganisationNumber";
            this.checkBoxOrganisationNumber.UseVisualStyleBackColor = true;
            // 
            // checkBoxPriceExcl
            // 
            resources.ApplyResources(this.checkBoxPriceExcl, "checkBoxPriceExcl");
            this.checkBoxPriceExcl.Checked = true;
            this.checkBoxPriceExcl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxPriceExcl.Name = "checkBoxPriceExcl";
            this.checkBoxPriceExcl.UseVisualStyleBackColor = true;
            this.checkBoxPriceExcl.CheckedChanged += new System.EventHandler(this.checkBoxPriceExcl_CheckedChanged);
            // 
            // checkBoxPriceIncl
            // 
            resources.ApplyResources(this.checkBoxPriceIncl, "checkBoxPriceIncl");
            this.checkBoxPriceIncl.Checked = true;
            this.checkBoxPriceIncl.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxPriceIncl.Name = "checkBoxPriceIncl";
            this.checkBoxPriceIncl.UseVisualStyleBackColor = true;
            this.checkBoxPriceIncl.CheckedChanged += new System.EventHandler(this.checkBoxPriceIncl_CheckedChanged);
            // 
            // checkBoxTerminated
            // 
            resources.ApplyResources(this.checkBoxTerminated, "checkBoxTerminated");
            this.checkBoxTerminated.Checked = true;
            this.checkBoxTerminated.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxTerminated.Name = "checkBoxTerminated";
            this.checkBoxTerminated.UseVisualStyleBackColor = true;
            this.checkBoxTerminated.CheckedChanged += new System.EventHandler(this.checkBoxTerminated_CheckedChanged);
            // 
            // checkBoxBillDate
            // 
            resources.ApplyResources(this.checkBoxBillDate, "checkBoxBillDate");
            this.checkBoxBillDate.Checked = true;
            this.checkBoxBillDate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxBillDate.Name = "checkBoxBillDate";
            this.checkBoxBillDate.UseVisualStyleBackColor = true;
            this.checkBoxBillDate.CheckedChanged += new System.EventHandler(this.checkBoxBillDate_CheckedChanged);
            // 
            // checkBoxAccounted
            // 
            resources.ApplyResources(this.checkBoxAccounted, "checkBoxAccounted");
            this.checkBoxAccounted.Checked = true;
            this.checkBoxAccounted.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAccounted.Name = "checkBoxAccounted";
            this.checkBoxAccounted.UseVisualStyleBackColor = true;
            this.checkBoxAccounted.CheckedChanged += new System.EventHandler(this.checkBoxAccounted_CheckedChanged);
            // 
            // checkBoxCurrency
            // 
            resources.ApplyResources(this.checkBoxCurrency, "checkBoxCurrency");
            this.checkBoxCurrency.Checked = true;
            this.checkBoxCurrency.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxCurrency.Name = "checkBoxCurrency";
            this.checkBoxCurrency.UseVisualStyleBackColor = true;
            this.checkBoxCurrency.CheckedChanged += new System.EventHandler(this.checkBoxCurrency_CheckedChanged);
            // 
            // checkBoxBilled
            // 
            resources.ApplyResources(this.checkBoxBilled, "checkBoxBilled");
            this.checkBoxBilled.Checked = true;
            this.checkBoxBilled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxBilled.Name = "checkBoxBilled";
            this.checkBoxBilled.UseVisualStyleBackColor = true;
            // 
            // comboBoxDataType
            // 
            resources.ApplyResources(this.comboBoxDataType, "comboBoxDataType");
            this.comboBoxDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDataType.FormattingEnabled = true;
            this.comboBoxDataType.Name = "comboBoxDataType";
            // 
            // comboBoxFileType
            // 
            resources.ApplyResources(this.comboBoxFileType, "comboBoxFileType");
            this.comboBoxFileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFileType.FormattingEnabled = true;
            this.comboBoxFileType.Name = "comboBoxFileType";
            // 
            // comboBoxTextType
            // 
            resources.ApplyResources(this.comboBoxTextType, "comboBoxTextType");
            this.comboBoxTextType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTextType.FormattingEnabled = true;
            this.comboBoxTextType.Name = "comboBoxTextType";
            // 
            // comboBoxBillNumber
            // 
            resources.ApplyResources(this.comboBoxBillNumber, "comboBoxBillNumber");
            this.comboBoxBillNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBillNumber.FormattingEnabled = true;
            this.comboBoxBillNumber.Name = "comboBoxBillNumber";
            // 
            // comboBoxCustomerNumber
            // 
            resources.ApplyResources(this.comboBoxCustomerNumber, "comboBoxCustomerNumber");
            this.comboBoxCustomerNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCustomerNumber.FormattingEnabled = true;
            this.comboBoxCustomerNumber.Name = "comboBoxCustomerNumber";
            // 
            // comboBoxOrganisationNumber
            // 
            resources.ApplyResources(this.comboBoxOrganisationNumber, "comboBoxOrganisationNumber");
            this.comboBoxOrganisationNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOrganisationNumber.FormattingEnabled = true;
            this.comboBoxOrganisationNumber.Name = "comboBoxOrganisationNumber";
            // 
            // comboBoxName
            // 
            resources.ApplyResources(this.comboBoxName, "comboBoxName");
            this.comboBoxName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxName.FormattingEnabled = true;
            this.comboBoxName.Name = "comboBoxName";
            // 
            // comboBoxAddress1
            // 
            resources.ApplyResources(this.comboBoxAddress1, "comboBoxAddress1");
            this.comboBoxAddress1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAddress1.FormattingEnabled = true;
            this.comboBoxAddress1.Name = "comboBoxAddress1";
            // 
            // comboBoxAddress2
            // 
            resources.ApplyResources(this.comboBoxAddress2, "comboBoxAddress2");
            this.comboBoxAddress2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAddress2.FormattingEnabled = true;
            this.comboBoxAddress2.Name = "comboBoxAddress2";
            // 
            // comboBoxZipCode
            // 
            resources.ApplyResources(this.comboBoxZipCode, "comboBoxZipCode");
            this.comboBoxZipCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxZipCode.FormattingEnabled = true;
            this.comboBoxZipCode.Name = "comboBoxZipCode";
            // 
            // comboBoxCity
            // 
            resources.ApplyResources(this.comboBoxCity, "comboBoxCity");
            this.comboBoxCity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCity.FormattingEnabled = true;
            this.comboBoxCity.Name = "comboBoxCity";
            // 
            // comboBoxCountry
            // 
            resources.ApplyResources(this.comboBoxCountry, "comboBoxCountry");
            this.comboBoxCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCountry.FormattingEnabled = true;
            this.comboBoxCountry.Name = "comboBoxCountry";
            // 
            // comboBoxBillDate
            // 
            resources.ApplyResources(this.comboBoxBillDate, "comboBoxBillDate");
            this.comboBoxBillDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBillDate.FormattingEnabled = true;
            this.comboBoxBillDate.Name = "comboBoxBillDate";
            // 
            // comboBoxCurrency
            // 
            resources.ApplyResources(this.comboBoxCurrency, "comboBoxCurrency");
            this.comboBoxCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCurrency.FormattingEnabled = true;
            this.comboBoxCurrency.Name = "comboBoxCurrency";
            // 
            // comboBoxAccounted
            // 
            resources.ApplyResources(this.comboBoxAccounted, "comboBoxAccounted");
            this.comboBoxAccounted.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAccounted.FormattingEnabled = true;
            this.comboBoxAccounted.Name = "comboBoxAccounted";
            // 
            // comboBoxPriceIncl
            // 
            resources.ApplyResources(this.comboBoxPriceIncl, "comboBoxPriceIncl");
            this.comboBoxPriceIncl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPriceIncl.FormattingEnabled = true;
            this.comboBoxPriceIncl.Name = "comboBoxPriceIncl";
            // 
            // comboBoxPriceExcl
            // 
            resources.ApplyResources(this.comboBoxPriceExcl, "comboBoxPriceExcl");
            this.comboBoxPriceExcl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPriceExcl.FormattingEnabled = true;
            this.comboBoxPriceExcl.Name = "comboBoxPriceExcl";
            // 
            // comboBoxTerminated
            // 
            resources.ApplyResources(this.comboBoxTerminated, "comboBoxTerminated");
            this.comboBoxTerminated.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTerminated.FormattingEnabled = true;
            this.comboBoxTerminated.Name = "comboBoxTerminated";
            // 
            // comboBoxBilled
            // 
            resources.ApplyResources(this.comboBoxBilled, "comboBoxBilled");
            this.comboBoxBilled.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBilled.FormattingEnabled = true;
            this.comboBoxBilled.Name = "comboBoxBilled";
            // 
            // ExportListCreditBill
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.comboBoxBilled);
            this.Controls.Add(this.comboBoxTerminated);
            this.Controls.Add(this.comboBoxPriceExcl);
            this.Controls.Add(this.comboBoxPriceIncl);
            this.Controls.Add(this.comboBoxAccounted);
            this.Controls.Add(this.comboBoxCurrency);
            this.Controls.Add(this.comboBoxBillDate);
            this.Controls.Add(this.comboBoxCountry);
            this.Controls.Add(this.comboBoxCity);
            this.Controls.Add(this.comboBoxZipCode);
            this.Controls.Add(this.comboBoxAddress2);
            this.Controls.Add(this.comboBoxAddress1);
            this.Controls.Add(this.comboBoxName);
            this.Controls.Add(this.comboBoxOrganisationNumber);
            this.Controls.Add(this.comboBoxCustomerNumber);
            this.Controls.Add(this.comboBoxBillNumber);
            this.Controls.Add(this.comboBoxTextType);
            this.Controls.Add(this.comboBoxFileType);
            this.Controls.Add(this.comboBoxDataType);
            this.Controls.Add(this.checkBoxBilled);
            this.Controls.Add(this.checkBoxCurrency);
            this.Controls.Add(this.checkBoxAccounted);
            this.Controls.Add(this.checkBoxBillDate);
            this.Controls.Add(this.checkBoxTerminated);
            this.Controls.Add(this.checkBoxPriceIncl);
            this.Controls.Add(this.checkBoxPriceExcl);
            this.Controls.Add(this.checkBoxOrganisationNumber);
            this.Controls.Add(this.checkBoxCustomerNumber);
            this.Controls.Add(this.checkBoxName);
            this.Controls.Add(this.checkBoxAddress1);
            this.Controls.Add(this.checkBoxAddress2);
            this.Controls.Add(this.checkBoxZipCode);
            this.Controls.Add(this.checkBoxCity);
            this.Controls.Add(this.checkBoxCountry);
            this.Controls.Add(this.labelTextType);
            this.Controls.Add(this.labelFileType);
            this.Controls.Add(this.labelDataType);
            this.Controls.Add(this.checkBoxBillNumber);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Name = "ExportListCreditBill";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportListCreditBill_FormClosing);
            this.Load += new System.EventHandler(this.ExportListCreditBill_Load);
            this.Activated += new System.EventHandler(this.ExportListCreditBill_Activated);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.CheckBox checkBoxBillNumber;
        private System.Windows.Forms.Label labelDataType;
        private System.Windows.Forms.Label labelFileType;
        private System.Windows.Forms.Label labelTextType;
        private System.Windows.Forms.CheckBox checkBoxCountry;
        private System.Windows.Forms.CheckBox checkBoxCity;
        private System.Windows.Forms.CheckBox checkBoxZipCode;
        private System.Windows.Forms.CheckBox checkBoxAddress2;
        private System.Windows.Forms.CheckBox checkBoxAddress1;
        private System.Windows.Forms.CheckBox checkBoxName;
        private System.Windows.Forms.CheckBox checkBoxCustomerNumber;
        private System.Windows.Forms.CheckBox checkBoxOrganisationNumber;
        private System.Windows.Forms.CheckBox checkBoxPriceExcl;
        private System.Windows.Forms.CheckBox checkBoxPriceIncl;
        private System.Windows.Forms.CheckBox checkBoxTerminated;
        private System.Windows.Forms.CheckBox checkBoxBillDate;
        private System.Windows.Forms.CheckBox checkBoxAccounted;
        private System.Windows.Forms.CheckBox checkBoxCurrency;
        private System.Windows.Forms.CheckBox checkBoxBilled;
        private System.Windows.Forms.ComboBox comboBoxDataType;
        private System.Windows.Forms.ComboBox comboBoxFileType;
        private System.Windows.Forms.ComboBox comboBoxTextType;
        private System.Windows.Forms.ComboBox comboBoxBillNumber;
        private System.Windows.Forms.ComboBox comboBoxCustomerNumber;
        private System.Windows.Forms.ComboBox comboBoxOrganisationNumber;
        private System.Windows.Forms.ComboBox comboBoxName;
        private System.Windows.Forms.ComboBox comboBoxAddress1;
        private System.Windows.Forms.ComboBox comboBoxAddress2;
        private System.Windows.Forms.ComboBox comboBoxZipCode;
        private System.Windows.Forms.ComboBox comboBoxCity;
        private System.Windows.Forms.ComboBox comboBoxCountry;
        private System.Windows.Forms.ComboBox comboBoxBillDate;
        private System.Windows.Forms.ComboBox comboBoxCurrency;
        private System.Windows.Forms.ComboBox comboBoxAccounted;
        private System.Windows.Forms.ComboBox comboBoxPriceIncl;
        private System.Windows.Forms.ComboBox comboBoxPriceExcl;
        private System.Windows.Forms.ComboBox comboBoxTerminated;
        private System.Windows.Forms.ComboBox comboBoxBilled;
    }
}
