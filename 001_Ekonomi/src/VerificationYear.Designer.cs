namespace Ekonomi
{
    partial class VerificationYear
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The form's controls where VerificationYearResizeForm places them (its base size 328 by 191): the year list in
        /// its group box, the buttons on the right; the handlers of its pieces are wired to them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBoxYear = new System.Windows.Forms.GroupBox();
            this.toolTipListView = new System.Windows.Forms.ToolTip(this.components);
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.listView = new System.Windows.Forms.ListView();
            this.buttonClose = new System.Windows.Forms.Button();
            this.comboBoxCurrency = new System.Windows.Forms.ComboBox();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.labelCurrency = new System.Windows.Forms.Label();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.comboBoxCompany = new System.Windows.Forms.ComboBox();
            this.labelCompany = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeader1, this.columnHeader2 });
            this.columnHeader1.Width = 90;
            this.columnHeader2.Width = 90;
            this.groupBoxYear.Name = "groupBoxYear";
            this.groupBoxYear.Location = new System.Drawing.Point(12, 39);
            this.groupBoxYear.Size = new System.Drawing.Size(207, 102);
            this.Controls.Add(this.groupBoxYear);
            this.listView.Name = "listView";
            this.listView.Location = new System.Drawing.Point(6, 19);
            this.listView.Size = new System.Drawing.Size(195, 77);
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.FullRowSelect = true;
            this.listView.HideSelection = false;
            this.groupBoxYear.Controls.Add(this.listView);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Location = new System.Drawing.Point(225, 118);
            this.buttonClose.Size = new System.Drawing.Size(89, 23);
            this.buttonClose.Text = "Close";
            this.Controls.Add(this.buttonClose);
            this.comboBoxCurrency.Name = "comboBoxCurrency";
            this.comboBoxCurrency.Location = new System.Drawing.Point(240, 12);
            this.comboBoxCurrency.Size = new System.Drawing.Size(66, 21);
            this.Controls.Add(this.comboBoxCurrency);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Location = new System.Drawing.Point(225, 78);
            this.buttonDelete.Size = new System.Drawing.Size(89, 23);
            this.buttonDelete.Text = "Delete";
            this.Controls.Add(this.buttonDelete);
            this.labelCurrency.Name = "labelCurrency";
            this.labelCurrency.Location = new System.Drawing.Point(185, 15);
            this.labelCurrency.Size = new System.Drawing.Size(49, 13);
            this.Controls.Add(this.labelCurrency);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Location = new System.Drawing.Point(225, 49);
            this.buttonAdd.Size = new System.Drawing.Size(89, 23);
            this.buttonAdd.Text = "Add";
            this.Controls.Add(this.buttonAdd);
            this.comboBoxCompany.Name = "comboBoxCompany";
            this.comboBoxCompany.Location = new System.Drawing.Point(90, 12);
            this.comboBoxCompany.Size = new System.Drawing.Size(89, 21);
            this.Controls.Add(this.comboBoxCompany);
            this.labelCompany.Name = "labelCompany";
            this.labelCompany.Location = new System.Drawing.Point(12, 15);
            this.labelCompany.Size = new System.Drawing.Size(72, 13);
            this.Controls.Add(this.labelCompany);
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            this.comboBoxCompany.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCompany_SelectionChangeCommitted);
            this.comboBoxCurrency.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCurrency_SelectionChangeCommitted);
            this.listView.ItemActivate += new System.EventHandler(this.listView_ItemActivate);
            this.listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_ColumnClick);
            this.listView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView_KeyDown);
            this.Load += new System.EventHandler(this.VerificationYear_Load);
            this.Activated += new System.EventHandler(this.VerificationYear_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VerificationYear_FormClosing);
            this.SizeChanged += new System.EventHandler(this.VerificationYear_SizeChanged);
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(312, 152);
            this.Name = "VerificationYear";
            this.Text = "VerificationYear";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
