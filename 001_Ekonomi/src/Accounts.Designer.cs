namespace Ekonomi
{
    partial class Accounts
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The form's controls, laid out in rows; the handlers of its pieces are wired to them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listViewAccount = new System.Windows.Forms.ListView();
            this.toolTipListView = new System.Windows.Forms.ToolTip(this.components);
            this.labelName = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonImport = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.columnHeaderNumber = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.labelNumber = new System.Windows.Forms.Label();
            this.textBoxNumber = new System.Windows.Forms.TextBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonSaveChanges = new System.Windows.Forms.Button();
            this.buttonSaveNew = new System.Windows.Forms.Button();
            this.labelType = new System.Windows.Forms.Label();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            this.listViewAccount.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeaderNumber, this.columnHeaderName });
            this.columnHeaderNumber.Width = 120;
            this.columnHeaderName.Width = 120;
            this.listViewAccount.Name = "listViewAccount";
            this.listViewAccount.Location = new System.Drawing.Point(12, 12);
            this.listViewAccount.Size = new System.Drawing.Size(251, 210);
            this.listViewAccount.View = System.Windows.Forms.View.Details;
            this.listViewAccount.FullRowSelect = true;
            this.listViewAccount.HideSelection = false;
            this.Controls.Add(this.listViewAccount);
            this.labelName.Name = "labelName";
            this.labelName.Location = new System.Drawing.Point(269, 141);
            this.labelName.Size = new System.Drawing.Size(46, 13);
            this.Controls.Add(this.labelName);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Location = new System.Drawing.Point(465, 199);
            this.buttonClose.Size = new System.Drawing.Size(89, 23);
            this.buttonClose.Text = "Close";
            this.Controls.Add(this.buttonClose);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Location = new System.Drawing.Point(373, 12);
            this.buttonImport.Size = new System.Drawing.Size(86, 23);
            this.buttonImport.Text = "Import";
            this.Controls.Add(this.buttonImport);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Location = new System.Drawing.Point(465, 98);
            this.buttonClear.Size = new System.Drawing.Size(89, 23);
            this.buttonClear.Text = "Clear";
            this.Controls.Add(this.buttonClear);
            this.labelNumber.Name = "labelNumber";
            this.labelNumber.Location = new System.Drawing.Point(269, 115);
            this.labelNumber.Size = new System.Drawing.Size(46, 13);
            this.Controls.Add(this.labelNumber);
            this.textBoxNumber.Name = "textBoxNumber";
            this.textBoxNumber.Location = new System.Drawing.Point(321, 112);
            this.textBoxNumber.Size = new System.Drawing.Size(83, 20);
            this.Controls.Add(this.textBoxNumber);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Location = new System.Drawing.Point(321, 138);
            this.textBoxName.Size = new System.Drawing.Size(230, 20);
            this.Controls.Add(this.textBoxName);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Location = new System.Drawing.Point(465, 70);
            this.buttonDelete.Size = new System.Drawing.Size(89, 23);
            this.buttonDelete.Text = "Delete";
            this.Controls.Add(this.buttonDelete);
            this.buttonSaveChanges.Name = "buttonSaveChanges";
            this.buttonSaveChanges.Location = new System.Drawing.Point(465, 41);
            this.buttonSaveChanges.Size = new System.Drawing.Size(89, 23);
            this.buttonSaveChanges.Text = "SaveChanges";
            this.Controls.Add(this.buttonSaveChanges);
            this.buttonSaveNew.Name = "buttonSaveNew";
            this.buttonSaveNew.Location = new System.Drawing.Point(465, 12);
            this.buttonSaveNew.Size = new System.Drawing.Size(89, 23);
            this.buttonSaveNew.Text = "SaveNew";
            this.Controls.Add(this.buttonSaveNew);
            this.labelType.Name = "labelType";
            this.labelType.Location = new System.Drawing.Point(269, 167);
            this.labelType.Size = new System.Drawing.Size(46, 13);
            this.Controls.Add(this.labelType);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Location = new System.Drawing.Point(321, 164);
            this.comboBoxType.Size = new System.Drawing.Size(121, 21);
            this.Controls.Add(this.comboBoxType);
            this.Load += new System.EventHandler(this.Accounts_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Accounts_FormClosing);
            this.Activated += new System.EventHandler(this.Accounts_Activated);
            this.textBoxNumber.TextChanged += new System.EventHandler(this.textBoxNumber_TextChanged);
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            this.buttonSaveNew.Click += new System.EventHandler(this.buttonSaveNew_Click);
            this.buttonSaveChanges.Click += new System.EventHandler(this.buttonSaveChanges_Click);
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            this.listViewAccount.ItemActivate += new System.EventHandler(this.listViewAccount_ItemActivate);
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            this.textBoxNumber.Leave += new System.EventHandler(this.textBoxNumber_Leave);
            this.SizeChanged += new System.EventHandler(this.Accounts_SizeChanged);
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            this.comboBoxType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxType_SelectionChangeCommitted);
            this.buttonSaveNew.EnabledChanged += new System.EventHandler(this.buttonSaveNew_EnabledChanged);
            this.buttonSaveChanges.EnabledChanged += new System.EventHandler(this.buttonSaveChanges_EnabledChanged);
            this.buttonImport.EnabledChanged += new System.EventHandler(this.buttonImport_EnabledChanged);
            this.buttonDelete.EnabledChanged += new System.EventHandler(this.buttonDelete_EnabledChanged);
            // Scaled by the screen's DPI as the main window is: AccountsResizeForm places the controls by Form1's DPI ratio
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(571, 245);
            this.MinimumSize = new System.Drawing.Size(579, 272);
            this.Name = "Accounts";
            this.Text = "Accounts";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
