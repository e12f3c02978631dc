namespace Ekonomi {
	using System;

	public partial class VerificationExport {
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.dateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
			this.dateTimePickerTo = new System.Windows.Forms.DateTimePicker();
			this.buttonExport = new System.Windows.Forms.Button();
			this.labelCompany = new System.Windows.Forms.Label();
			this.labelDate = new System.Windows.Forms.Label();
			this.checkBoxExported = new System.Windows.Forms.CheckBox();
			this.groupBoxSearch = new System.Windows.Forms.GroupBox();
			this.checkBoxNotExported = new System.Windows.Forms.CheckBox();
			this.labelDateFrom = new System.Windows.Forms.Label();
			this.textBoxNumberTo = new System.Windows.Forms.TextBox();
			this.textBoxNumberFrom = new System.Windows.Forms.TextBox();
			this.labelNumberTo = new System.Windows.Forms.Label();
			this.labelNumberFrom = new System.Windows.Forms.Label();
			this.labelCurrency = new System.Windows.Forms.Label();
			this.comboBoxCurrency = new System.Windows.Forms.ComboBox();
			this.comboBoxCompany = new System.Windows.Forms.ComboBox();
			this.groupBoxExport = new System.Windows.Forms.GroupBox();
			this.groupBoxDontExport = new System.Windows.Forms.GroupBox();
			this.listViewDontExport = new System.Windows.Forms.ListView();
			this.columnHeaderDontExport = new System.Windows.Forms.ColumnHeader();
			this.groupBoxDoExport = new System.Windows.Forms.GroupBox();
			this.listViewDoExport = new System.Windows.Forms.ListView();
			this.columnHeaderDoExport = new System.Windows.Forms.ColumnHeader();
			this.radioButtonKeepNumber = new System.Windows.Forms.RadioButton();
			this.radioButtonNotKeepNumber = new System.Windows.Forms.RadioButton();
			this.labelNumber = new System.Windows.Forms.Label();
			this.textBoxNumber = new System.Windows.Forms.TextBox();
			this.checkBoxMarkExported = new System.Windows.Forms.CheckBox();
			this.buttonClose = new System.Windows.Forms.Button();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.labelSerie = new System.Windows.Forms.Label();
			this.textBoxSerie = new System.Windows.Forms.TextBox();
			this.labelSelectSerie = new System.Windows.Forms.Label();
			this.textBoxSelectSerie = new System.Windows.Forms.TextBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.groupBoxSearch.SuspendLayout();
			this.groupBoxExport.SuspendLayout();
			this.groupBoxDontExport.SuspendLayout();
			this.groupBoxDoExport.SuspendLayout();
			this.SuspendLayout();
			// 
			// dateTimePickerFrom
			// 
			this.dateTimePickerFrom.Location = new System.Drawing.Point(510, 48);
			this.dateTimePickerFrom.Name = "dateTimePickerFrom";
			this.dateTimePickerFrom.ValueChanged += new System.EventHandler(this.dateTimePickerFrom_ValueChanged);
			this.dateTimePickerFrom.Size = new System.Drawing.Size(150, 20);
			this.dateTimePickerFrom.TabIndex = 6;
			// 
			// dateTimePickerTo
			// 
			this.dateTimePickerTo.Location = new System.Drawing.Point(790, 48);
			this.dateTimePickerTo.Name = "dateTimePickerTo";
			this.dateTimePickerTo.Size = new System.Drawing.Size(151, 20);
			this.dateTimePickerTo.TabIndex = 9;
			// 
			// buttonExport
			// 
			this.buttonExport.Location = new System.Drawing.Point(790, 720);
			this.buttonExport.Name = "buttonExport";
			this.buttonExport.Size = new System.Drawing.Size(150, 30);
			this.buttonExport.TabIndex = 25;
			this.buttonExport.Text = "Export";
			this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
			// 
			// labelCompany
			// 
			this.labelCompany.Location = new System.Drawing.Point(5, 15);
			this.labelCompany.Name = "labelCompany";
			this.labelCompany.Size = new System.Drawing.Size(80, 20);
			this.labelCompany.TabIndex = 0;
			this.labelCompany.Text = "Company";
			this.labelCompany.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelDate
			// 
			this.labelDate.Location = new System.Drawing.Point(655, 49);
			this.labelDate.Name = "labelDate";
			this.labelDate.Size = new System.Drawing.Size(130, 20);
			this.labelDate.TabIndex = 5;
			this.labelDate.Text = "Period";
			this.labelDate.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// checkBoxExported
			// 
			this.checkBoxExported.Checked = true;
			this.checkBoxExported.CheckState = System.Windows.Forms.CheckState.Indeterminate;
			this.checkBoxExported.Location = new System.Drawing.Point(510, 71);
			this.checkBoxExported.Name = "checkBoxExported";
			this.checkBoxExported.Size = new System.Drawing.Size(250, 20);
			this.checkBoxExported.TabIndex = 3;
			this.checkBoxExported.Text = "Exported";
			this.checkBoxExported.ThreeState = true;
			this.checkBoxExported.CheckedChanged += new System.EventHandler(this.checkBoxNotExported_CheckedChanged_1);
			// 
			// groupBoxSearch
			// 
			this.groupBoxSearch.Controls.Add(this.checkBoxNotExported);
			this.groupBoxSearch.Controls.Add(this.labelDateFrom);
			this.groupBoxSearch.Controls.Add(this.textBoxNumberTo);
			this.groupBoxSearch.Controls.Add(this.textBoxNumberFrom);
			this.groupBoxSearch.Controls.Add(this.labelNumberTo);
			this.groupBoxSearch.Controls.Add(this.labelNumberFrom);
			this.Controls.Add(this.labelCurrency);
			this.Controls.Add(this.comboBoxCurrency);
			this.Controls.Add(this.comboBoxCompany);
			this.groupBoxSearch.Controls.Add(this.dateTimePickerFrom);
			this.groupBoxSearch.Controls.Add(this.dateTimePickerTo);
			this.groupBoxSearch.Controls.Add(this.checkBoxExported);
			this.groupBoxSearch.Controls.Add(this.labelDate);
			this.groupBoxSearch.Controls.Add(this.groupBoxDontExport);
			this.groupBoxSearch.Controls.Add(this.groupBoxDoExport);
			this.Controls.Add(this.labelCompany);
			this.groupBoxSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBoxSearch.Location = new System.Drawing.Point(12, 39);
			this.groupBoxSearch.Name = "groupBoxSearch";
			this.groupBoxSearch.Size = new System.Drawing.Size(970, 160);
			this.groupBoxSearch.TabIndex = 0;
			this.groupBoxSearch.TabStop = false;
			this.groupBoxSearch.Text = "Parameters for Export";
			// 
			// checkBoxNotExported
			// 
			this.checkBoxNotExported.Location = new System.Drawing.Point(790, 71);
			this.checkBoxNotExported.Name = "checkBoxNotExported";
			this.checkBoxNotExported.Size = new System.Drawing.Size(150, 20);
			this.checkBoxNotExported.TabIndex = 12;
			this.checkBoxNotExported.Text = "Not Exported";
			this.checkBoxNotExported.CheckedChanged += new System.EventHandler(this.checkBoxNotExported_CheckedChanged);
			// 
			// labelDateFrom
			// 
			this.labelDateFrom.Location = new System.Drawing.Point(375, 49);
			this.labelDateFrom.Name = "labelDateFrom";
			this.labelDateFrom.Size = new System.Drawing.Size(130, 20);
			this.labelDateFrom.TabIndex = 8;
			this.labelDateFrom.Text = "-";
			this.labelDateFrom.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// textBoxNumberTo
			// 
			this.textBoxNumberTo.Location = new System.Drawing.Point(790, 25);
			this.textBoxNumberTo.Name = "textBoxNumberTo";
			this.textBoxNumberTo.Leave += new System.EventHandler(this.textBoxNumberTo_Leave);
			this.textBoxNumberTo.Size = new System.Drawing.Size(130, 20);
			this.textBoxNumberTo.TabIndex = 2;
			// 
			// textBoxNumberFrom
			// 
			this.textBoxNumberFrom.Location = new System.Drawing.Point(510, 25);
			this.textBoxNumberFrom.Name = "textBoxNumberFrom";
			this.textBoxNumberFrom.Leave += new System.EventHandler(this.textBoxNumberFrom_Leave);
			this.textBoxNumberFrom.Size = new System.Drawing.Size(130, 20);
			this.textBoxNumberFrom.TabIndex = 1;
			// 
			// labelNumberTo
			// 
			this.labelNumberTo.Location = new System.Drawing.Point(655, 26);
			this.labelNumberTo.Name = "labelNumberTo";
			this.labelNumberTo.Size = new System.Drawing.Size(130, 20);
			this.labelNumberTo.TabIndex = 21;
			this.labelNumberTo.Text = "-";
			this.labelNumberTo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// labelNumberFrom
			// 
			this.labelNumberFrom.Location = new System.Drawing.Point(375, 26);
			this.labelNumberFrom.Name = "labelNumberFrom";
			this.labelNumberFrom.Size = new System.Drawing.Size(130, 20);
			this.labelNumberFrom.TabIndex = 20;
			this.labelNumberFrom.Text = "Number From";
			this.labelNumberFrom.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// labelCurrency
			// 
			this.labelCurrency.Location = new System.Drawing.Point(630, 15);
			this.labelCurrency.Name = "labelCurrency";
			this.labelCurrency.Size = new System.Drawing.Size(60, 20);
			this.labelCurrency.TabIndex = 10;
			this.labelCurrency.Text = "Currency";
			this.labelCurrency.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// comboBoxCurrency
			// 
			this.comboBoxCurrency.Items.AddRange(new object[] {
            "(AL)",
            "All Lek"});
			this.comboBoxCurrency.Location = new System.Drawing.Point(690, 12);
			this.comboBoxCurrency.Name = "comboBoxCurrency";
			this.comboBoxCurrency.Size = new System.Drawing.Size(80, 21);
			this.comboBoxCurrency.TabIndex = 11;
			this.comboBoxCurrency.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCurrency_SelectionChangeCommitted);
			// 
			// comboBoxCompany
			// 
			this.comboBoxCompany.Items.AddRange(new object[] {
            "(EKA)",
            "Exempel Kundförening Ab"});
			this.comboBoxCompany.Location = new System.Drawing.Point(90, 12);
			this.comboBoxCompany.Name = "comboBoxCompany";
			this.comboBoxCompany.Size = new System.Drawing.Size(200, 21);
			this.comboBoxCompany.TabIndex = 1;
			this.comboBoxCompany.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCompany_SelectionChangeCommitted);
			// 
			// groupBoxExport
			// 
			this.groupBoxExport.Controls.Add(this.labelSelectSerie);
			this.groupBoxExport.Controls.Add(this.textBoxSelectSerie);
			this.groupBoxExport.Controls.Add(this.labelSerie);
			this.groupBoxExport.Controls.Add(this.textBoxSerie);
			this.groupBoxExport.Controls.Add(this.radioButtonKeepNumber);
			this.groupBoxExport.Controls.Add(this.radioButtonNotKeepNumber);
			this.groupBoxExport.Controls.Add(this.labelNumber);
			this.groupBoxExport.Controls.Add(this.textBoxNumber);
			this.groupBoxExport.Controls.Add(this.checkBoxMarkExported);
			this.groupBoxExport.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBoxExport.Location = new System.Drawing.Point(5, 170);
			this.groupBoxExport.Name = "groupBoxExport";
			this.groupBoxExport.Size = new System.Drawing.Size(970, 540);
			this.groupBoxExport.TabIndex = 9;
			this.groupBoxExport.TabStop = false;
			this.groupBoxExport.Text = "Export  to SIE file";
			// 
			// groupBoxDontExport
			// 
			this.groupBoxDontExport.Controls.Add(this.listViewDontExport);
			this.groupBoxDontExport.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBoxDontExport.Location = new System.Drawing.Point(6, 94);
			this.groupBoxDontExport.Name = "groupBoxDontExport";
			this.groupBoxDontExport.Size = new System.Drawing.Size(410, 420);
			this.groupBoxDontExport.TabIndex = 23;
			this.groupBoxDontExport.TabStop = false;
			this.groupBoxDontExport.Text = "Don\'t export";
			// 
			// listViewDontExport
			// 
			this.listViewDontExport.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeaderDontExport });
			this.listViewDontExport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listViewDontExport.FullRowSelect = true;
			this.listViewDontExport.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this.listViewDontExport.HideSelection = false;
			this.listViewDontExport.Location = new System.Drawing.Point(7, 20);
			this.listViewDontExport.Name = "listViewDontExport";
			this.listViewDontExport.Size = new System.Drawing.Size(395, 395);
			this.listViewDontExport.TabIndex = 0;
			this.listViewDontExport.UseCompatibleStateImageBehavior = false;
			this.listViewDontExport.View = System.Windows.Forms.View.Details;
			this.listViewDontExport.ItemActivate += new System.EventHandler(this.listViewDontExport_ItemActivate);
			this.columnHeaderDontExport.Text = "";
			this.columnHeaderDontExport.Width = 395;
			// 
			// groupBoxDoExport
			// 
			this.groupBoxDoExport.Controls.Add(this.listViewDoExport);
			this.groupBoxDoExport.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBoxDoExport.Location = new System.Drawing.Point(477, 94);
			this.groupBoxDoExport.Name = "groupBoxDoExport";
			this.groupBoxDoExport.Size = new System.Drawing.Size(530, 420);
			this.groupBoxDoExport.TabIndex = 22;
			this.groupBoxDoExport.TabStop = false;
			this.groupBoxDoExport.Text = "The following will be exported";
			// 
			// listViewDoExport
			// 
			this.listViewDoExport.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeaderDoExport });
			this.listViewDoExport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listViewDoExport.FullRowSelect = true;
			this.listViewDoExport.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Clickable;
			this.listViewDoExport.HideSelection = false;
			this.listViewDoExport.Location = new System.Drawing.Point(7, 22);
			this.listViewDoExport.Name = "listViewDoExport";
			this.listViewDoExport.Size = new System.Drawing.Size(515, 392);
			this.listViewDoExport.TabIndex = 0;
			this.listViewDoExport.UseCompatibleStateImageBehavior = false;
			this.listViewDoExport.View = System.Windows.Forms.View.Details;
			this.listViewDoExport.ItemActivate += new System.EventHandler(this.listViewDoExport_ItemActivate);
			this.columnHeaderDoExport.Text = "";
			this.columnHeaderDoExport.Width = 515;
			// 
			// radioButtonKeepNumber
			// 
			this.radioButtonKeepNumber.Checked = true;
			this.radioButtonKeepNumber.Location = new System.Drawing.Point(14, 25);
			this.radioButtonKeepNumber.Name = "radioButtonKeepNumber";
			this.radioButtonKeepNumber.Size = new System.Drawing.Size(370, 20);
			this.radioButtonKeepNumber.TabIndex = 1;
			this.radioButtonKeepNumber.TabStop = true;
			this.radioButtonKeepNumber.Text = "Keep numbers and series";
			this.radioButtonKeepNumber.CheckedChanged += new System.EventHandler(this.radioButtonExport_CheckedChanged);
			// 
			// radioButtonNotKeepNumber
			// 
			this.radioButtonNotKeepNumber.Checked = true;
			this.radioButtonNotKeepNumber.Location = new System.Drawing.Point(14, 48);
			this.radioButtonNotKeepNumber.Name = "radioButtonNotKeepNumber";
			this.radioButtonNotKeepNumber.Size = new System.Drawing.Size(370, 20);
			this.radioButtonNotKeepNumber.TabIndex = 2;
			this.radioButtonNotKeepNumber.TabStop = true;
			this.radioButtonNotKeepNumber.Text = "Renumber";
			this.radioButtonNotKeepNumber.CheckedChanged += new System.EventHandler(this.radioButtonExport_CheckedChanged);
			this.radioButtonNotKeepNumber.Click += new System.EventHandler(this.radioButtonNotKeepNumber_Click);
			// 
			// labelNumber
			// 
			this.labelNumber.Location = new System.Drawing.Point(390, 48);
			this.labelNumber.Name = "labelNumber";
			this.labelNumber.Size = new System.Drawing.Size(154, 20);
			this.labelNumber.TabIndex = 3;
			this.labelNumber.Text = "Start Number of Series";
			this.labelNumber.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// textBoxNumber
			// 
			this.textBoxNumber.BackColor = System.Drawing.SystemColors.Info;
			this.textBoxNumber.CausesValidation = false;
			this.textBoxNumber.Location = new System.Drawing.Point(551, 49);
			this.textBoxNumber.Name = "textBoxNumber";
			this.textBoxNumber.Size = new System.Drawing.Size(120, 20);
			this.textBoxNumber.TabIndex = 4;
			this.textBoxNumber.Text = "1";
			this.textBoxNumber.Enter += new System.EventHandler(this.textBoxNumber_Enter);
			this.textBoxNumber.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxNumber_Validating);
			this.textBoxNumber.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxNumber_KeyDown);
			this.textBoxNumber.Leave += new System.EventHandler(this.textBoxNumber_Leave);
			// 
			// checkBoxMarkExported
			// 
			this.checkBoxMarkExported.Checked = true;
			this.checkBoxMarkExported.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxMarkExported.Location = new System.Drawing.Point(16, 94);
			this.checkBoxMarkExported.Name = "checkBoxMarkExported";
			this.checkBoxMarkExported.Size = new System.Drawing.Size(484, 20);
			this.checkBoxMarkExported.TabIndex = 5;
			this.checkBoxMarkExported.Text = "Mark as Exported (if set to Indeterminate, after renumbering)";
			this.checkBoxMarkExported.ThreeState = true;
			// 
			// buttonClose
			// 
			this.buttonClose.Location = new System.Drawing.Point(590, 720);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(150, 30);
			this.buttonClose.TabIndex = 20;
			this.buttonClose.Text = "Close";
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// labelSerie
			// 
			this.labelSerie.Location = new System.Drawing.Point(390, 71);
			this.labelSerie.Name = "labelSerie";
			this.labelSerie.Size = new System.Drawing.Size(154, 20);
			this.labelSerie.TabIndex = 12;
			this.labelSerie.Text = "Series";
			this.labelSerie.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// textBoxSerie
			// 
			this.textBoxSerie.BackColor = System.Drawing.SystemColors.Info;
			this.textBoxSerie.CausesValidation = false;
			this.textBoxSerie.Location = new System.Drawing.Point(551, 72);
			this.textBoxSerie.Name = "textBoxSerie";
			this.textBoxSerie.Size = new System.Drawing.Size(120, 20);
			this.textBoxSerie.TabIndex = 13;
			this.textBoxSerie.TextChanged += new System.EventHandler(this.textBoxSerie_TextChanged);
			this.textBoxSerie.Leave += new System.EventHandler(this.textBoxSerie_Leave);
			// 
			// labelSelectSerie
			// 
			this.labelSelectSerie.Location = new System.Drawing.Point(14, 71);
			this.labelSelectSerie.Name = "labelSelectSerie";
			this.labelSelectSerie.Size = new System.Drawing.Size(130, 20);
			this.labelSelectSerie.TabIndex = 10;
			this.labelSelectSerie.Text = "Select Series";
			// 
			// textBoxSelectSerie
			// 
			this.textBoxSelectSerie.BackColor = System.Drawing.SystemColors.Info;
			this.textBoxSelectSerie.Location = new System.Drawing.Point(152, 72);
			this.textBoxSelectSerie.Name = "textBoxSelectSerie";
			this.textBoxSelectSerie.Size = new System.Drawing.Size(150, 20);
			this.textBoxSelectSerie.TabIndex = 11;
			// 
			// toolTip
			// 
			this.toolTip.ToolTipTitle = "Hint";
			// 
			// VerificationExport
			// 
			this.AcceptButton = this.buttonExport;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(984, 761);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.groupBoxExport);
			this.Controls.Add(this.groupBoxSearch);
			this.Controls.Add(this.buttonExport);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "VerificationExport";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Economy - Export Verifications to SIE-file";
			this.Activated += new System.EventHandler(this.VerificationExport_Activated);
			this.Deactivate += new System.EventHandler(this.VerificationExport_Deactivate);
			this.Load += new System.EventHandler(this.VerificationExport_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.VerificationExport_KeyDown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VerificationExport_FormClosing);
			this.Resize += new System.EventHandler(this.VerificationExport_Resize);
			this.groupBoxSearch.ResumeLayout(false);
			this.groupBoxSearch.PerformLayout();
			this.groupBoxExport.ResumeLayout(false);
			this.groupBoxExport.PerformLayout();
			this.groupBoxDontExport.ResumeLayout(false);
			this.groupBoxDoExport.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
