using System;
using System.Windows.Forms;
using System.Drawing;

#pragma warning disable CA1416

namespace Ekonomi
{
    /// <summary>
    /// Listning av alla verifikationer genom sökfilter
    /// Möjlighet för redigering
    /// </summary>
    public partial class VerificationList : Form
    {
        /// <summary>
        /// Company list reacts to any value change, including from code; the exported box ignores
        /// user clicks.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            groupBoxVerification = new GroupBox();
            textBoxSerie = new TextBox();
            labelSerie = new Label();
            textBoxNumber = new TextBox();
            labelNumber = new Label();
            labelBalance = new Label();
            textBoxBalance = new TextBox();
            textBoxCurrency = new TextBox();
            labelCurrency = new Label();
            buttonSaveChanges = new Button();
            checkBoxExported = new CheckBox();
            dateTimePickerDate = new DateTimePicker();
            textBoxText = new TextBox();
            buttonRemove = new Button();
            labelText = new Label();
            listViewPosts = new ListView();
            columnHeaderAccount = new ColumnHeader();
            columnHeaderDebit = new ColumnHeader();
            columnHeaderCredit = new ColumnHeader();
            columnHeaderPostText = new ColumnHeader();
            labelAccount = new Label();
            labelAmount = new Label();
            comboBoxAccount = new ComboBox();
            groupBoxPost = new GroupBox();
            textBoxPostText = new TextBox();
            labelPostText = new Label();
            buttonPostClear = new Button();
            buttonPostSaveChanges = new Button();
            buttonPostSaveNew = new Button();
            textBoxAmount = new TextBox();
            groupBoxSearch = new GroupBox();
            checkBoxSearchNumber = new CheckBox();
            textBoxSearchNumber = new TextBox();
            buttonSearch = new Button();
            checkBoxSearchNotExported = new CheckBox();
            checkBoxSearchExported = new CheckBox();
            dateTimePickerSearchTo = new DateTimePicker();
            labelSearchDate = new Label();
            dateTimePickerSearchFrom = new DateTimePicker();
            checkBoxSearchText = new CheckBox();
            textBoxSearchText = new TextBox();
            checkBoxSearchDate = new CheckBox();
            comboBoxCompany = new ComboBox();
            labelCompany = new Label();
            listViewVerification = new ListView();
            columnHeaderID = new ColumnHeader();
            columnHeaderDate = new ColumnHeader();
            columnHeaderNumber = new ColumnHeader();
            columnHeaderType = new ColumnHeader();
            columnHeaderText = new ColumnHeader();
            columnHeaderExported = new ColumnHeader();
            buttonVerificationRemove = new Button();
            buttonClose = new Button();
            toolTip = new ToolTip(this.components);
            groupBoxVerification.SuspendLayout();
            groupBoxPost.SuspendLayout();
            groupBoxSearch.SuspendLayout();
            SuspendLayout();
            // 
            // groupBoxVerification
            // 
            groupBoxVerification.Controls.Add(textBoxSerie);
            groupBoxVerification.Controls.Add(labelSerie);
            groupBoxVerification.Controls.Add(textBoxNumber);
            groupBoxVerification.Controls.Add(labelNumber);
            groupBoxVerification.Controls.Add(labelBalance);
            groupBoxVerification.Controls.Add(textBoxBalance);
            groupBoxVerification.Controls.Add(textBoxCurrency);
            groupBoxVerification.Controls.Add(labelCurrency);
            groupBoxVerification.Controls.Add(buttonSaveChanges);
            groupBoxVerification.Controls.Add(checkBoxExported);
            groupBoxVerification.Controls.Add(dateTimePickerDate);
            groupBoxVerification.Controls.Add(textBoxText);
            groupBoxVerification.Controls.Add(buttonRemove);
            groupBoxVerification.Controls.Add(labelText);
            groupBoxVerification.Controls.Add(listViewPosts);
            groupBoxVerification.Location = new Point(12, 33);
            groupBoxVerification.Name = "groupBoxVerification";
            groupBoxVerification.Size = new Size(575, 155);
            groupBoxVerification.TabIndex = 2;
            groupBoxVerification.TabStop = false;
            groupBoxVerification.Text = "Verifikation";
            // 
            // textBoxSerie
            // 
            textBoxSerie.Location = new Point(165, 19);
            textBoxSerie.MaxLength = 5;
            textBoxSerie.Name = "textBoxSerie";
            textBoxSerie.Size = new Size(33, 20);
            textBoxSerie.TabIndex = 3;
            textBoxSerie.TextChanged += textBoxSerie_TextChanged;
            textBoxSerie.Leave += new EventHandler(controlBox_Leave);
            // 
            // labelSerie
            // 
            labelSerie.AutoSize = true;
            labelSerie.Location = new Point(119, 22);
            labelSerie.Name = "labelSerie";
            labelSerie.Size = new Size(31, 13);
            labelSerie.TabIndex = 2;
            labelSerie.Text = "Serie";
            // 
            // textBoxNumber
            // 
            textBoxNumber.Location = new Point(69, 19);
            textBoxNumber.MaxLength = 10;
            textBoxNumber.Name = "textBoxNumber";
            textBoxNumber.Size = new Size(47, 20);
            textBoxNumber.TabIndex = 1;
            textBoxNumber.TextChanged += textBoxNumber_TextChanged;
            textBoxNumber.Leave += new EventHandler(textBoxNumber_Leave);
            // 
            // labelNumber
            // 
            labelNumber.AutoSize = true;
            labelNumber.Location = new Point(7, 22);
            labelNumber.Name = "labelNumber";
            labelNumber.Size = new Size(46, 13);
            labelNumber.TabIndex = 0;
            labelNumber.Text = "Nummer";
            // 
            // labelBalance
            // 
            labelBalance.AutoSize = true;
            labelBalance.Location = new Point(225, 131);
            labelBalance.Name = "labelBalance";
            labelBalance.Size = new Size(39, 13);
            labelBalance.TabIndex = 10;
            labelBalance.Text = "Balans";
            // 
            // textBoxBalance
            // 
            textBoxBalance.Location = new Point(287, 127);
            textBoxBalance.Name = "textBoxBalance";
            textBoxBalance.Size = new Size(50, 20);
            textBoxBalance.TabIndex = 11;
            textBoxBalance.TextAlign = HorizontalAlignment.Right;
            textBoxBalance.KeyDown += textBoxBalance_KeyDown;
            // 
            // textBoxCurrency
            // 
            textBoxCurrency.Location = new Point(402, 127);
            textBoxCurrency.Name = "textBoxCurrency";
            textBoxCurrency.ReadOnly = true;
            textBoxCurrency.Size = new Size(37, 20);
            textBoxCurrency.TabIndex = 13;
            // 
            // labelCurrency
            // 
            labelCurrency.AutoSize = true;
            labelCurrency.Location = new Point(343, 131);
            labelCurrency.Name = "labelCurrency";
            labelCurrency.Size = new Size(37, 13);
            labelCurrency.TabIndex = 12;
            labelCurrency.Text = "Valuta";
            // 
            // buttonSaveChanges
            // 
            buttonSaveChanges.Location = new Point(122, 126);
            buttonSaveChanges.Name = "buttonSaveChanges";
            buttonSaveChanges.Size = new Size(86, 23);
            buttonSaveChanges.TabIndex = 9;
            buttonSaveChanges.Text = "Spara Ändring";
            buttonSaveChanges.UseVisualStyleBackColor = true;
            buttonSaveChanges.EnabledChanged += new EventHandler(buttonSaveChanges_EnabledChanged);
            buttonSaveChanges.Click += new EventHandler(buttonSaveChanges_Click);
            // 
            // checkBoxExported
            // 
            checkBoxExported.AutoCheck = false;
            checkBoxExported.AutoSize = true;
            checkBoxExported.Location = new Point(445, 130);
            checkBoxExported.Name = "checkBoxExported";
            checkBoxExported.Size = new Size(77, 17);
            checkBoxExported.TabIndex = 14;
            checkBoxExported.Text = "Exporterad";
            checkBoxExported.UseVisualStyleBackColor = true;
            checkBoxExported.CheckedChanged += new EventHandler(checkBoxExported_CheckedChanged);
            // 
            // dateTimePickerDate
            // 
            dateTimePickerDate.Location = new Point(402, 19);
            dateTimePickerDate.Name = "dateTimePickerDate";
            dateTimePickerDate.Size = new Size(165, 20);
            dateTimePickerDate.TabIndex = 6;
            dateTimePickerDate.ValueChanged += new EventHandler(dateTimePickerDate_ValueChanged);
            // 
            // textBoxText
            // 
            textBoxText.Location = new Point(252, 19);
            textBoxText.MaxLength = 100;
            textBoxText.Name = "textBoxText";
            textBoxText.Size = new Size(144, 20);
            textBoxText.TabIndex = 5;
            textBoxText.TextChanged += new EventHandler(textBoxText_TextChanged);
            textBoxText.Leave += new EventHandler(controlBox_Leave);
            // 
            // buttonRemove
            // 
            buttonRemove.Location = new Point(6, 126);
            buttonRemove.Name = "buttonRemove";
            buttonRemove.Size = new Size(110, 23);
            buttonRemove.TabIndex = 8;
            buttonRemove.Text = "Ta Bort Markerad";
            buttonRemove.UseVisualStyleBackColor = true;
            buttonRemove.EnabledChanged += new EventHandler(buttonRemove_EnabledChanged);
            buttonRemove.Click += new EventHandler(buttonRemove_Click);
            // 
            // labelText
            // 
            labelText.AutoSize = true;
            labelText.Location = new Point(204, 22);
            labelText.Name = "labelText";
            labelText.Size = new Size(28, 13);
            labelText.TabIndex = 4;
            labelText.Text = "Text";
            // 
            // listViewPosts
            // 
            listViewPosts.BackColor = SystemColors.Window;
            listViewPosts.Columns.AddRange(new ColumnHeader[] { columnHeaderAccount, columnHeaderDebit, columnHeaderCredit, columnHeaderPostText });
            listViewPosts.ForeColor = SystemColors.WindowText;
            listViewPosts.FullRowSelect = true;
            listViewPosts.Location = new Point(6, 45);
            listViewPosts.MultiSelect = false;
            listViewPosts.Name = "listViewPosts";
            listViewPosts.Size = new Size(563, 75);
            listViewPosts.TabIndex = 7;
            listViewPosts.UseCompatibleStateImageBehavior = false;
            listViewPosts.View = View.Details;
            listViewPosts.ColumnClick += new ColumnClickEventHandler(listViewPosts_ColumnClick);
            listViewPosts.ItemActivate += new EventHandler(listViewPosts_ItemActivate);
            listViewPosts.KeyDown += new KeyEventHandler(listViewPosts_KeyDown);
            // 
            // columnHeaderAccount
            // 
            columnHeaderAccount.Text = "Konto";
            columnHeaderAccount.Width = 74;
            // 
            // columnHeaderDebit
            // 
            columnHeaderDebit.Text = "Debit";
            columnHeaderDebit.TextAlign = HorizontalAlignment.Right;
            columnHeaderDebit.Width = 81;
            // 
            // columnHeaderCredit
            // 
            columnHeaderCredit.Text = "Kredit";
            columnHeaderCredit.TextAlign = HorizontalAlignment.Right;
            columnHeaderCredit.Width = 79;
            // 
            // columnHeaderPostText
            // 
            columnHeaderPostText.Text = "Text";
            columnHeaderPostText.Width = 196;
            // 
            // labelAccount
            // 
            labelAccount.AutoSize = true;
            labelAccount.Location = new Point(6, 19);
            labelAccount.Name = "labelAccount";
            labelAccount.Size = new Size(35, 13);
            labelAccount.TabIndex = 0;
            labelAccount.Text = "Konto";
            // 
            // labelAmount
            // 
            labelAmount.AutoSize = true;
            labelAmount.Location = new Point(6, 68);
            labelAmount.Name = "labelAmount";
            labelAmount.Size = new Size(40, 13);
            labelAmount.TabIndex = 2;
            labelAmount.Text = "Belopp";
            // 
            // comboBoxAccount
            // 
            comboBoxAccount.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxAccount.FormattingEnabled = true;
            comboBoxAccount.Location = new Point(6, 35);
            comboBoxAccount.Name = "comboBoxAccount";
            comboBoxAccount.Size = new Size(270, 21);
            comboBoxAccount.TabIndex = 1;
            comboBoxAccount.SelectionChangeCommitted += new EventHandler(comboBoxAccount_SelectionChangeCommitted);
            comboBoxAccount.EnabledChanged += new EventHandler(comboBoxAccount_EnabledChanged);
            // 
            // groupBoxPost
            // 
            groupBoxPost.Controls.Add(textBoxPostText);
            groupBoxPost.Controls.Add(labelPostText);
            groupBoxPost.Controls.Add(buttonPostClear);
            groupBoxPost.Controls.Add(buttonPostSaveChanges);
            groupBoxPost.Controls.Add(buttonPostSaveNew);
            groupBoxPost.Controls.Add(textBoxAmount);
            groupBoxPost.Controls.Add(comboBoxAccount);
            groupBoxPost.Controls.Add(labelAmount);
            groupBoxPost.Controls.Add(labelAccount);
            groupBoxPost.Location = new Point(593, 33);
            groupBoxPost.Name = "groupBoxPost";
            groupBoxPost.Size = new Size(282, 155);
            groupBoxPost.TabIndex = 3;
            groupBoxPost.TabStop = false;
            groupBoxPost.Text = "Post";
            // 
            // textBoxPostText
            // 
            textBoxPostText.Location = new Point(62, 91);
            textBoxPostText.MaxLength = 99;
            textBoxPostText.Name = "textBoxPostText";
            textBoxPostText.Size = new Size(214, 20);
            textBoxPostText.TabIndex = 5;
            textBoxPostText.EnabledChanged += new EventHandler(textBoxPostText_EnabledChanged);
            textBoxPostText.TextChanged += new EventHandler(textBoxPostText_TextChanged);
            textBoxPostText.Leave += new EventHandler(controlBox_Leave);
            // 
            // labelPostText
            // 
            labelPostText.AutoSize = true;
            labelPostText.Location = new Point(6, 94);
            labelPostText.Name = "labelPostText";
            labelPostText.Size = new Size(28, 13);
            labelPostText.TabIndex = 4;
            labelPostText.Text = "Text";
            // 
            // buttonPostClear
            // 
            buttonPostClear.Location = new Point(190, 126);
            buttonPostClear.Name = "buttonPostClear";
            buttonPostClear.Size = new Size(86, 23);
            buttonPostClear.TabIndex = 8;
            buttonPostClear.Text = "Rensa";
            buttonPostClear.UseVisualStyleBackColor = true;
            buttonPostClear.Click += new EventHandler(buttonPostClear_Click);
            // 
            // buttonPostSaveChanges
            // 
            buttonPostSaveChanges.Location = new Point(98, 126);
            buttonPostSaveChanges.Name = "buttonPostSaveChanges";
            buttonPostSaveChanges.Size = new Size(86, 23);
            buttonPostSaveChanges.TabIndex = 7;
            buttonPostSaveChanges.Text = "Spara Ändring";
            buttonPostSaveChanges.UseVisualStyleBackColor = true;
            buttonPostSaveChanges.EnabledChanged += new EventHandler(buttonPostSaveChanges_EnabledChanged);
            buttonPostSaveChanges.Click += new EventHandler(buttonPostSaveChanges_Click);
            // 
            // buttonPostSaveNew
            // 
            buttonPostSaveNew.Location = new Point(6, 126);
            buttonPostSaveNew.Name = "buttonPostSaveNew";
            buttonPostSaveNew.Size = new Size(86, 23);
            buttonPostSaveNew.TabIndex = 6;
            buttonPostSaveNew.Text = "Lägg Till Ny";
            buttonPostSaveNew.UseVisualStyleBackColor = true;
            buttonPostSaveNew.EnabledChanged += new EventHandler(buttonPostSaveNew_EnabledChanged);
            buttonPostSaveNew.Click += new EventHandler(buttonPostSaveNew_Click);
            // 
            // textBoxAmount
            // 
            textBoxAmount.Location = new Point(62, 65);
            textBoxAmount.MaxLength = 15;
            textBoxAmount.Name = "textBoxAmount";
            textBoxAmount.Size = new Size(93, 20);
            textBoxAmount.TabIndex = 3;
            textBoxAmount.TextAlign = HorizontalAlignment.Right;
            textBoxAmount.MouseClick += new MouseEventHandler(controlBox_MouseClick);
            textBoxAmount.EnabledChanged += textBoxAmount_EnabledChanged;
            textBoxAmount.TextChanged += textBoxAmount_TextChanged;
            textBoxAmount.Leave += new EventHandler(textBoxAmount_Leave);
            // 
            // groupBoxSearch
            // 
            groupBoxSearch.Controls.Add(checkBoxSearchNumber);
            groupBoxSearch.Controls.Add(textBoxSearchNumber);
            groupBoxSearch.Controls.Add(buttonSearch);
            groupBoxSearch.Controls.Add(checkBoxSearchNotExported);
            groupBoxSearch.Controls.Add(checkBoxSearchExported);
            groupBoxSearch.Controls.Add(dateTimePickerSearchTo);
            groupBoxSearch.Controls.Add(labelSearchDate);
            groupBoxSearch.Controls.Add(dateTimePickerSearchFrom);
            groupBoxSearch.Controls.Add(checkBoxSearchText);
            groupBoxSearch.Controls.Add(textBoxSearchText);
            groupBoxSearch.Controls.Add(checkBoxSearchDate);
            groupBoxSearch.Location = new Point(12, 194);
            groupBoxSearch.Name = "groupBoxSearch";
            groupBoxSearch.Size = new Size(863, 68);
            groupBoxSearch.TabIndex = 4;
            groupBoxSearch.TabStop = false;
            groupBoxSearch.Text = "Datum";
            // 
            // checkBoxSearchNumber
            // 
            checkBoxSearchNumber.AutoSize = true;
            checkBoxSearchNumber.Location = new Point(6, 43);
            checkBoxSearchNumber.Name = "checkBoxSearchNumber";
            checkBoxSearchNumber.Size = new Size(65, 17);
            checkBoxSearchNumber.TabIndex = 4;
            checkBoxSearchNumber.Text = "Nummer";
            checkBoxSearchNumber.UseVisualStyleBackColor = true;
            checkBoxSearchNumber.CheckedChanged += new EventHandler(checkBoxSearchNumber_CheckedChanged);
            // 
            // textBoxSearchNumber
            // 
            textBoxSearchNumber.Location = new Point(101, 42);
            textBoxSearchNumber.Name = "textBoxSearchNumber";
            textBoxSearchNumber.Size = new Size(105, 20);
            textBoxSearchNumber.TabIndex = 5;
            textBoxSearchNumber.Leave += new EventHandler(textBoxSearchNumber_Leave);
            // 
            // buttonSearch
            // 
            buttonSearch.Location = new Point(782, 39);
            buttonSearch.Name = "buttonSearch";
            buttonSearch.Size = new Size(75, 23);
            buttonSearch.TabIndex = 10;
            buttonSearch.Text = "Sök";
            buttonSearch.UseVisualStyleBackColor = true;
            buttonSearch.Click += new EventHandler(buttonSearch_Click);
            // 
            // checkBoxSearchNotExported
            // 
            checkBoxSearchNotExported.AutoSize = true;
            checkBoxSearchNotExported.Location = new Point(523, 42);
            checkBoxSearchNotExported.Name = "checkBoxSearchNotExported";
            checkBoxSearchNotExported.Size = new Size(89, 17);
            checkBoxSearchNotExported.TabIndex = 9;
            checkBoxSearchNotExported.Text = "Ej Exporterad";
            checkBoxSearchNotExported.UseVisualStyleBackColor = true;
            checkBoxSearchNotExported.CheckedChanged += new EventHandler(checkBoxSearchNotExported_CheckedChanged);
            // 
            // checkBoxSearchExported
            // 
            checkBoxSearchExported.AutoSize = true;
            checkBoxSearchExported.Location = new Point(523, 19);
            checkBoxSearchExported.Name = "checkBoxSearchExported";
            checkBoxSearchExported.Size = new Size(77, 17);
            checkBoxSearchExported.TabIndex = 8;
            checkBoxSearchExported.Text = "Exporterad";
            checkBoxSearchExported.UseVisualStyleBackColor = true;
            checkBoxSearchExported.CheckedChanged += new EventHandler(checkBoxSearchExported_CheckedChanged);
            // 
            // dateTimePickerSearchTo
            // 
            dateTimePickerSearchTo.Location = new Point(314, 16);
            dateTimePickerSearchTo.Name = "dateTimePickerSearchTo";
            dateTimePickerSearchTo.Size = new Size(180, 20);
            dateTimePickerSearchTo.TabIndex = 3;
            // 
            // labelSearchDate
            // 
            labelSearchDate.AutoSize = true;
            labelSearchDate.Location = new Point(286, 20);
            labelSearchDate.Name = "labelSearchDate";
            labelSearchDate.Size = new Size(16, 13);
            labelSearchDate.TabIndex = 2;
            labelSearchDate.Text = "till";
            // 
            // dateTimePickerSearchFrom
            // 
            dateTimePickerSearchFrom.Location = new Point(100, 16);
            dateTimePickerSearchFrom.Name = "dateTimePickerSearchFrom";
            dateTimePickerSearchFrom.Size = new Size(180, 20);
            dateTimePickerSearchFrom.TabIndex = 1;
            dateTimePickerSearchFrom.ValueChanged += new EventHandler(dateTimePickerSearchFrom_ValueChanged);
            // 
            // checkBoxSearchText
            // 
            checkBoxSearchText.AutoSize = true;
            checkBoxSearchText.Location = new Point(228, 44);
            checkBoxSearchText.Name = "checkBoxSearchText";
            checkBoxSearchText.Size = new Size(47, 17);
            checkBoxSearchText.TabIndex = 6;
            checkBoxSearchText.Text = "Text";
            checkBoxSearchText.UseVisualStyleBackColor = true;
            checkBoxSearchText.CheckedChanged += new EventHandler(checkBoxSearchText_CheckedChanged);
            // 
            // textBoxSearchText
            // 
            textBoxSearchText.Location = new Point(297, 42);
            textBoxSearchText.Name = "textBoxSearchText";
            textBoxSearchText.Size = new Size(204, 20);
            textBoxSearchText.TabIndex = 7;
            textBoxSearchText.TextChanged += new EventHandler(controlAny_TextChanged);
            textBoxSearchText.Leave += new EventHandler(controlBox_Leave);
            // 
            // checkBoxSearchDate
            // 
            checkBoxSearchDate.AutoSize = true;
            checkBoxSearchDate.Location = new Point(6, 19);
            checkBoxSearchDate.Name = "checkBoxSearchDate";
            checkBoxSearchDate.Size = new Size(78, 17);
            checkBoxSearchDate.TabIndex = 0;
            checkBoxSearchDate.Text = "Datum från";
            checkBoxSearchDate.UseVisualStyleBackColor = true;
            // 
            // comboBoxCompany
            // 
            comboBoxCompany.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxCompany.FormattingEnabled = true;
            comboBoxCompany.Location = new Point(88, 6);
            comboBoxCompany.Name = "comboBoxCompany";
            comboBoxCompany.Size = new Size(297, 21);
            comboBoxCompany.TabIndex = 1;
            comboBoxCompany.SelectedValueChanged += new EventHandler(comboBoxCompany_SelectionChangeCommitted);
            // 
            // labelCompany
            // 
            labelCompany.AutoSize = true;
            labelCompany.Location = new Point(12, 9);
            labelCompany.Name = "labelCompany";
            labelCompany.Size = new Size(43, 13);
            labelCompany.TabIndex = 0;
            labelCompany.Text = "Företag";
            // 
            // listViewVerification
            // 
            listViewVerification.Columns.AddRange(new ColumnHeader[] { columnHeaderID, columnHeaderDate, columnHeaderNumber, columnHeaderType, columnHeaderText, columnHeaderExported });
            listViewVerification.FullRowSelect = true;
            listViewVerification.Location = new Point(12, 268);
            listViewVerification.Name = "listViewVerification";
            listViewVerification.Size = new Size(863, 85);
            listViewVerification.TabIndex = 5;
            listViewVerification.UseCompatibleStateImageBehavior = false;
            listViewVerification.View = View.Details;
            listViewVerification.ColumnClick += new ColumnClickEventHandler(listViewVerification_ColumnClick);
            listViewVerification.ItemActivate += new EventHandler(listViewVerification_ItemActivate);
            listViewVerification.KeyDown += new KeyEventHandler(listViewVerification_KeyDown);
            // 
            // columnHeaderID
            // 
            columnHeaderID.Text = "ID";
            columnHeaderID.Width = 59;
            // 
            // columnHeaderDate
            // 
            columnHeaderDate.Text = "Datum";
            columnHeaderDate.Width = 86;
            // 
            // columnHeaderNumber
            // 
            columnHeaderNumber.Text = "Nummer";
            columnHeaderNumber.Width = 58;
            // 
            // columnHeaderType
            // 
            columnHeaderType.Text = "Transaktion";
            columnHeaderType.Width = 138;
            // 
            // columnHeaderText
            // 
            columnHeaderText.Text = "Text";
            columnHeaderText.Width = 267;
            // 
            // columnHeaderExported
            // 
            columnHeaderExported.Text = "Exporterad";
            columnHeaderExported.Width = 79;
            // 
            // buttonVerificationRemove
            // 
            buttonVerificationRemove.Location = new Point(12, 359);
            buttonVerificationRemove.Name = "buttonVerificationRemove";
            buttonVerificationRemove.Size = new Size(99, 23);
            buttonVerificationRemove.TabIndex = 6;
            buttonVerificationRemove.Text = "Ta Bort Markerad";
            buttonVerificationRemove.UseVisualStyleBackColor = true;
            buttonVerificationRemove.EnabledChanged += new EventHandler(buttonVerificationRemove_EnabledChanged);
            buttonVerificationRemove.Click += new EventHandler(buttonVerificationRemove_Click);
            // 
            // buttonClose
            // 
            buttonClose.Location = new Point(800, 359);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new Size(75, 23);
            buttonClose.TabIndex = 7;
            buttonClose.Text = "Stäng";
            buttonClose.UseVisualStyleBackColor = true;
            buttonClose.Click += new EventHandler(buttonClose_Click);
            // 
            // VerificationList
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(887, 394);
            Controls.Add(buttonClose);
            Controls.Add(buttonVerificationRemove);
            Controls.Add(listViewVerification);
            Controls.Add(labelCompany);
            Controls.Add(comboBoxCompany);
            Controls.Add(groupBoxSearch);
            Controls.Add(groupBoxPost);
            Controls.Add(groupBoxVerification);
            MinimumSize = new Size(903, 432);
            Name = "VerificationList";
            ShowIcon = false;
            Text = "Verifikationslista";
            Activated += VerificationList_Activated;
            FormClosing += new FormClosingEventHandler(VerificationList_FormClosing);
            Load += new EventHandler(VerificationList_Load);
            SizeChanged += new EventHandler(VerificationList_SizeChanged);
            groupBoxVerification.ResumeLayout(false);
            groupBoxVerification.PerformLayout();
            groupBoxPost.ResumeLayout(false);
            groupBoxPost.PerformLayout();
            groupBoxSearch.ResumeLayout(false);
            groupBoxSearch.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
