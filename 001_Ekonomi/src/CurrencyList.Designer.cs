using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CurrencyList : Form
    {

        private void InitializeComponent()
        {
            this.checkBoxCurrencyDefault = new System.Windows.Forms.CheckBox();
            this.checkBoxCurrencyRoundDown = new System.Windows.Forms.CheckBox();
            this.checkBoxCurrencyRoundUp = new System.Windows.Forms.CheckBox();
            this.groupBoxCurrencyBill = new System.Windows.Forms.GroupBox();
            this.textBoxCurrencyRedebit = new System.Windows.Forms.TextBox();
            this.labelCurrencyRedebit = new System.Windows.Forms.Label();
            this.textBoxCurrencyIgnore = new System.Windows.Forms.TextBox();
            this.labelCurrencyIgnore = new System.Windows.Forms.Label();
            this.comboBoxCurrencyRound = new System.Windows.Forms.ComboBox();
            this.textBoxCurrencyExample = new System.Windows.Forms.TextBox();
            this.comboBoxCurrencyDivider = new System.Windows.Forms.ComboBox();
            this.labelCurrencyRound = new System.Windows.Forms.Label();
            this.checkBoxCurrencyAbbreviation = new System.Windows.Forms.CheckBox();
            this.checkBoxCurrencyInternational = new System.Windows.Forms.CheckBox();
            this.checkBoxCurrencyDivider = new System.Windows.Forms.CheckBox();
            this.labelCurrencyDecimal = new System.Windows.Forms.Label();
            this.numericUpDownCurrencyDecimal = new System.Windows.Forms.NumericUpDown();
            this.labelCurrencyExample = new System.Windows.Forms.Label();
            this.radioButtonCurrencySuffix = new System.Windows.Forms.RadioButton();
            this.radioButtonCurrencyPrefix = new System.Windows.Forms.RadioButton();
            this.textBoxCurrencyAbbreviation = new System.Windows.Forms.TextBox();
            this.textBoxCurrencyName = new System.Windows.Forms.TextBox();
            this.textBoxCurrencyInternational = new System.Windows.Forms.TextBox();
            this.labelCurrencyAbbreviation = new System.Windows.Forms.Label();
            this.labelCurrencyName = new System.Windows.Forms.Label();
            this.labelCurrencyInternational = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonSaveChanges = new System.Windows.Forms.Button();
            this.buttonSaveNew = new System.Windows.Forms.Button();
            this.listViewCurrency = new System.Windows.Forms.ListView();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.groupBoxCurrency = new System.Windows.Forms.GroupBox();
            this.groupBoxCurrencyBill.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCurrencyDecimal)).BeginInit();
            this.groupBoxCurrency.SuspendLayout();
            this.SuspendLayout();
            //
            // checkBoxCurrencyDefault
            //
            this.checkBoxCurrencyDefault.AutoSize = true;
            this.checkBoxCurrencyDefault.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxCurrencyDefault.Location = new System.Drawing.Point(9, 222);
            this.checkBoxCurrencyDefault.Name = "checkBoxCurrencyDefault";
            this.checkBoxCurrencyDefault.Size = new System.Drawing.Size(158, 17);
            this.checkBoxCurrencyDefault.TabIndex = 18;
            this.checkBoxCurrencyDefault.Text = "Använd som standardvaluta";
            this.checkBoxCurrencyDefault.UseVisualStyleBackColor = true;
            this.checkBoxCurrencyDefault.CheckedChanged += new System.EventHandler(this.checkBoxCurrencyDefault_CheckedChanged);
            //
            // checkBoxCurrencyRoundDown
            //
            this.checkBoxCurrencyRoundDown.AutoSize = true;
            this.checkBoxCurrencyRoundDown.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxCurrencyRoundDown.Location = new System.Drawing.Point(179, 138);
            this.checkBoxCurrencyRoundDown.Name = "checkBoxCurrencyRoundDown";
            this.checkBoxCurrencyRoundDown.Size = new System.Drawing.Size(78, 17);
            this.checkBoxCurrencyRoundDown.TabIndex = 13;
            this.checkBoxCurrencyRoundDown.Text = "Alltid nedåt";
            this.checkBoxCurrencyRoundDown.UseVisualStyleBackColor = true;
            this.checkBoxCurrencyRoundDown.CheckedChanged += new System.EventHandler(this.checkBoxCurrencyRoundDown_CheckedChanged);
            //
            // checkBoxCurrencyRoundUp
            //
            this.checkBoxCurrencyRoundUp.AutoSize = true;
            this.checkBoxCurrencyRoundUp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxCurrencyRoundUp.Location = new System.Drawing.Point(179, 120);
            this.checkBoxCurrencyRoundUp.Name = "checkBoxCurrencyRoundUp";
            this.checkBoxCurrencyRoundUp.Size = new System.Drawing.Size(78, 17);
            this.checkBoxCurrencyRoundUp.TabIndex = 12;
            this.checkBoxCurrencyRoundUp.Text = "Alltid uppåt";
            this.checkBoxCurrencyRoundUp.UseVisualStyleBackColor = true;
            this.checkBoxCurrencyRoundUp.CheckedChanged += new System.EventHandler(this.checkBoxCurrencyRoundUp_CheckedChanged);
            //
            // groupBoxCurrencyBill
            //
            this.groupBoxCurrencyBill.Controls.Add(this.textBoxCurrencyRedebit);
            this.groupBoxCurrencyBill.Controls.Add(this.labelCurrencyRedebit);
            this.groupBoxCurrencyBill.Controls.Add(this.textBoxCurrencyIgnore);
            this.groupBoxCurrencyBill.Controls.Add(this.labelCurrencyIgnore);
            this.groupBoxCurrencyBill.Location = new System.Drawing.Point(12, 245);
            this.groupBoxCurrencyBill.Name = "groupBoxCurrencyBill";
            this.groupBoxCurrencyBill.Size = new System.Drawing.Size(261, 70);
            this.groupBoxCurrencyBill.TabIndex = 19;
            this.groupBoxCurrencyBill.TabStop = false;
            this.groupBoxCurrencyBill.Text = "Faktura";
            //
            // textBoxCurrencyRedebit
            //
            this.textBoxCurrencyRedebit.Location = new System.Drawing.Point(208, 39);
            this.textBoxCurrencyRedebit.MaxLength = 10;
            this.textBoxCurrencyRedebit.Name = "textBoxCurrencyRedebit";
            this.textBoxCurrencyRedebit.Size = new System.Drawing.Size(40, 20);
            this.textBoxCurrencyRedebit.TabIndex = 3;
            this.textBoxCurrencyRedebit.TextChanged += new System.EventHandler(this.textBoxCurrencyRedebit_TextChanged);
            this.textBoxCurrencyRedebit.Leave += new System.EventHandler(this.controlBoxDouble_Leave);
            //
            // labelCurrencyRedebit
            //
            this.labelCurrencyRedebit.AutoSize = true;
            this.labelCurrencyRedebit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelCurrencyRedebit.Location = new System.Drawing.Point(6, 42);
            this.labelCurrencyRedebit.Name = "labelCurrencyRedebit";
            this.labelCurrencyRedebit.Size = new System.Drawing.Size(177, 13);
            this.labelCurrencyRedebit.TabIndex = 2;
            this.labelCurrencyRedebit.Text = "Omfakturera belopp som understiger";
            //
            // textBoxCurrencyIgnore
            //
            this.textBoxCurrencyIgnore.Location = new System.Drawing.Point(208, 13);
            this.textBoxCurrencyIgnore.MaxLength = 10;
            this.textBoxCurrencyIgnore.Name = "textBoxCurrencyIgnore";
            this.textBoxCurrencyIgnore.Size = new System.Drawing.Size(40, 20);
            this.textBoxCurrencyIgnore.TabIndex = 1;
            this.textBoxCurrencyIgnore.TextChanged += new System.EventHandler(this.textBoxCurrencyIgnore_TextChanged);
            this.textBoxCurrencyIgnore.Leave += new System.EventHandler(this.controlBoxDouble_Leave);
            //
            // labelCurrencyIgnore
            //
            this.labelCurrencyIgnore.AutoSize = true;
            this.labelCurrencyIgnore.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelCurrencyIgnore.Location = new System.Drawing.Point(6, 16);
            this.labelCurrencyIgnore.Name = "labelCurrencyIgnore";
            this.labelCurrencyIgnore.Size = new System.Drawing.Size(89, 13);
            this.labelCurrencyIgnore.TabIndex = 0;
            this.labelCurrencyIgnore.Text = "Ignorera differans";
            //
            // comboBoxCurrencyRound
            //
            this.comboBoxCurrencyRound.FormattingEnabled = true;
            this.comboBoxCurrencyRound.Location = new System.Drawing.Point(103, 127);
            this.comboBoxCurrencyRound.Name = "comboBoxCurrencyRound";
            this.comboBoxCurrencyRound.Size = new System.Drawing.Size(62, 21);
            this.comboBoxCurrencyRound.TabIndex = 11;
            this.comboBoxCurrencyRound.TextChanged += new System.EventHandler(this.comboBoxCurrencyRound_TextChanged);
            this.comboBoxCurrencyRound.Leave += new System.EventHandler(this.controlBoxDouble_Leave);
            //
            // textBoxCurrencyExample
            //
            this.textBoxCurrencyExample.Location = new System.Drawing.Point(76, 321);
            this.textBoxCurrencyExample.Name = "textBoxCurrencyExample";
            this.textBoxCurrencyExample.ReadOnly = true;
            this.textBoxCurrencyExample.Size = new System.Drawing.Size(94, 20);
            this.textBoxCurrencyExample.TabIndex = 21;
            //
            // comboBoxCurrencyDivider
            //
            this.comboBoxCurrencyDivider.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCurrencyDivider.FormattingEnabled = true;
            this.comboBoxCurrencyDivider.Location = new System.Drawing.Point(102, 196);
            this.comboBoxCurrencyDivider.Name = "comboBoxCurrencyDivider";
            this.comboBoxCurrencyDivider.Size = new System.Drawing.Size(42, 21);
            this.comboBoxCurrencyDivider.TabIndex = 17;
            this.comboBoxCurrencyDivider.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCurrencyDivider_SelectionChangeCommitted);
            //
            // labelCurrencyRound
            //
            this.labelCurrencyRound.AutoSize = true;
            this.labelCurrencyRound.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelCurrencyRound.Location = new System.Drawing.Point(9, 130);
            this.labelCurrencyRound.Name = "labelCurrencyRound";
            this.labelCurrencyRound.Size = new System.Drawing.Size(47, 13);
            this.labelCurrencyRound.TabIndex = 10;
            this.labelCurrencyRound.Text = "Avrunda";
            //
            // checkBoxCurrencyAbbreviation
            //
            this.checkBoxCurrencyAbbreviation.AutoSize = true;
            this.checkBoxCurrencyAbbreviation.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxCurrencyAbbreviation.Location = new System.Drawing.Point(210, 77);
            this.checkBoxCurrencyAbbreviation.Name = "checkBoxCurrencyAbbreviation";
            this.checkBoxCurrencyAbbreviation.Size = new System.Drawing.Size(63, 17);
            this.checkBoxCurrencyAbbreviation.TabIndex = 7;
            this.checkBoxCurrencyAbbreviation.Text = "Använd";
            this.checkBoxCurrencyAbbreviation.UseVisualStyleBackColor = true;
            this.checkBoxCurrencyAbbreviation.CheckedChanged += new System.EventHandler(this.checkBoxCurrencyAbbreviationx_CheckedChanged);
            //
            // checkBoxCurrencyInternational
            //
            this.checkBoxCurrencyInternational.AutoSize = true;
            this.checkBoxCurrencyInternational.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxCurrencyInternational.Location = new System.Drawing.Point(210, 28);
            this.checkBoxCurrencyInternational.Name = "checkBoxCurrencyInternational";
            this.checkBoxCurrencyInternational.Size = new System.Drawing.Size(63, 17);
            this.checkBoxCurrencyInternational.TabIndex = 2;
            this.checkBoxCurrencyInternational.Text = "Använd";
            this.checkBoxCurrencyInternational.UseVisualStyleBackColor = true;
            this.checkBoxCurrencyInternational.CheckedChanged += new System.EventHandler(this.checkBoxCurrencyInternational_CheckedChanged);
            //
            // checkBoxCurrencyDivider
            //
            this.checkBoxCurrencyDivider.AutoSize = true;
            this.checkBoxCurrencyDivider.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxCurrencyDivider.Location = new System.Drawing.Point(9, 199);
            this.checkBoxCurrencyDivider.Name = "checkBoxCurrencyDivider";
            this.checkBoxCurrencyDivider.Size = new System.Drawing.Size(68, 17);
            this.checkBoxCurrencyDivider.TabIndex = 16;
            this.checkBoxCurrencyDivider.Text = "Avdelare";
            this.checkBoxCurrencyDivider.UseVisualStyleBackColor = true;
            this.checkBoxCurrencyDivider.CheckedChanged += new System.EventHandler(this.checkBoxCurrencyDivider_CheckedChanged);
            //
            // labelCurrencyDecimal
            //
            this.labelCurrencyDecimal.AutoSize = true;
            this.labelCurrencyDecimal.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelCurrencyDecimal.Location = new System.Drawing.Point(9, 103);
            this.labelCurrencyDecimal.Name = "labelCurrencyDecimal";
            this.labelCurrencyDecimal.Size = new System.Drawing.Size(54, 13);
            this.labelCurrencyDecimal.TabIndex = 8;
            this.labelCurrencyDecimal.Text = "Decimaler";
            //
            // numericUpDownCurrencyDecimal
            //
            this.numericUpDownCurrencyDecimal.Location = new System.Drawing.Point(103, 101);
            this.numericUpDownCurrencyDecimal.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownCurrencyDecimal.Name = "numericUpDownCurrencyDecimal";
            this.numericUpDownCurrencyDecimal.Size = new System.Drawing.Size(40, 20);
            this.numericUpDownCurrencyDecimal.TabIndex = 9;
            this.numericUpDownCurrencyDecimal.ValueChanged += new System.EventHandler(this.numericUpDownCurrencyDecimal_ValueChanged);
            //
            // labelCurrencyExample
            //
            this.labelCurrencyExample.AutoSize = true;
            this.labelCurrencyExample.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelCurrencyExample.Location = new System.Drawing.Point(9, 324);
            this.labelCurrencyExample.Name = "labelCurrencyExample";
            this.labelCurrencyExample.Size = new System.Drawing.Size(53, 13);
            this.labelCurrencyExample.TabIndex = 20;
            this.labelCurrencyExample.Text = "Exempel: ";
            //
            // radioButtonCurrencySuffix
            //
            this.radioButtonCurrencySuffix.AutoSize = true;
            this.radioButtonCurrencySuffix.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radioButtonCurrencySuffix.Location = new System.Drawing.Point(9, 176);
            this.radioButtonCurrencySuffix.Name = "radioButtonCurrencySuffix";
            this.radioButtonCurrencySuffix.Size = new System.Drawing.Size(51, 17);
            this.radioButtonCurrencySuffix.TabIndex = 15;
            this.radioButtonCurrencySuffix.TabStop = true;
            this.radioButtonCurrencySuffix.Text = "Suffix";
            this.radioButtonCurrencySuffix.UseVisualStyleBackColor = true;
            this.radioButtonCurrencySuffix.CheckedChanged += new System.EventHandler(this.radioButtonCurrencySuffix_CheckedChanged);
            //
            // radioButtonCurrencyPrefix
            //
            this.radioButtonCurrencyPrefix.AutoSize = true;
            this.radioButtonCurrencyPrefix.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.radioButtonCurrencyPrefix.Location = new System.Drawing.Point(9, 153);
            this.radioButtonCurrencyPrefix.Name = "radioButtonCurrencyPrefix";
            this.radioButtonCurrencyPrefix.Size = new System.Drawing.Size(51, 17);
            this.radioButtonCurrencyPrefix.TabIndex = 14;
            this.radioButtonCurrencyPrefix.TabStop = true;
            this.radioButtonCurrencyPrefix.Text = "Prefix";
            this.radioButtonCurrencyPrefix.UseVisualStyleBackColor = true;
            this.radioButtonCurrencyPrefix.CheckedChanged += new System.EventHandler(this.radioButtonCurrencyPrefix_CheckedChanged);
            //
            // textBoxCurrencyAbbreviation
            //
            this.textBoxCurrencyAbbreviation.Location = new System.Drawing.Point(103, 76);
            this.textBoxCurrencyAbbreviation.MaxLength = 20;
            this.textBoxCurrencyAbbreviation.Name = "textBoxCurrencyAbbreviation";
            this.textBoxCurrencyAbbreviation.Size = new System.Drawing.Size(101, 20);
            this.textBoxCurrencyAbbreviation.TabIndex = 6;
            this.textBoxCurrencyAbbreviation.TextChanged += new System.EventHandler(this.textBoxCurrencyAbbreviation_TextChanged);
            this.textBoxCurrencyAbbreviation.Leave += new System.EventHandler(this.controlBox_Leave);
            //
            // textBoxCurrencyName
            //
            this.textBoxCurrencyName.Location = new System.Drawing.Point(103, 51);
            this.textBoxCurrencyName.MaxLength = 30;
            this.textBoxCurrencyName.Name = "textBoxCurrencyName";
            this.textBoxCurrencyName.Size = new System.Drawing.Size(101, 20);
            this.textBoxCurrencyName.TabIndex = 4;
            this.textBoxCurrencyName.TextChanged += new System.EventHandler(this.textBoxCurrencyName_TextChanged);
            this.textBoxCurrencyName.Leave += new System.EventHandler(this.controlBox_Leave);
            //
            // textBoxCurrencyInternational
            //
            this.textBoxCurrencyInternational.Location = new System.Drawing.Point(103, 26);
            this.textBoxCurrencyInternational.MaxLength = 3;
            this.textBoxCurrencyInternational.Name = "textBoxCurrencyInternational";
            this.textBoxCurrencyInternational.Size = new System.Drawing.Size(39, 20);
            this.textBoxCurrencyInternational.TabIndex = 1;
            this.textBoxCurrencyInternational.TextChanged += new System.EventHandler(this.textBoxCurrencyInternational_TextChanged);
            this.textBoxCurrencyInternational.Leave += new System.EventHandler(this.textBoxCurrencyInternational_Leave);
            //
            // labelCurrencyAbbreviation
            //
            this.labelCurrencyAbbreviation.AutoSize = true;
            this.labelCurrencyAbbreviation.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelCurrencyAbbreviation.Location = new System.Drawing.Point(9, 79);
            this.labelCurrencyAbbreviation.Name = "labelCurrencyAbbreviation";
            this.labelCurrencyAbbreviation.Size = new System.Drawing.Size(60, 13);
            this.labelCurrencyAbbreviation.TabIndex = 5;
            this.labelCurrencyAbbreviation.Text = "Förkortning";
            //
            // labelCurrencyName
            //
            this.labelCurrencyName.AutoSize = true;
            this.labelCurrencyName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelCurrencyName.Location = new System.Drawing.Point(9, 54);
            this.labelCurrencyName.Name = "labelCurrencyName";
            this.labelCurrencyName.Size = new System.Drawing.Size(35, 13);
            this.labelCurrencyName.TabIndex = 3;
            this.labelCurrencyName.Text = "Namn";
            //
            // labelCurrencyInternational
            //
            this.labelCurrencyInternational.AutoSize = true;
            this.labelCurrencyInternational.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelCurrencyInternational.Location = new System.Drawing.Point(9, 29);
            this.labelCurrencyInternational.Name = "labelCurrencyInternational";
            this.labelCurrencyInternational.Size = new System.Drawing.Size(67, 13);
            this.labelCurrencyInternational.TabIndex = 0;
            this.labelCurrencyInternational.Text = "Internationell";
            //
            // buttonClose
            //
            this.buttonClose.Location = new System.Drawing.Point(462, 341);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(86, 23);
            this.buttonClose.TabIndex = 6;
            this.buttonClose.Text = "Stäng";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            //
            // buttonClear
            //
            this.buttonClear.Location = new System.Drawing.Point(460, 100);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(86, 23);
            this.buttonClear.TabIndex = 5;
            this.buttonClear.Text = "Rensa";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            //
            // buttonDelete
            //
            this.buttonDelete.Location = new System.Drawing.Point(460, 71);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(86, 23);
            this.buttonDelete.TabIndex = 4;
            this.buttonDelete.Text = "Ta Bort";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            //
            // buttonSaveChanges
            //
            this.buttonSaveChanges.Location = new System.Drawing.Point(460, 42);
            this.buttonSaveChanges.Name = "buttonSaveChanges";
            this.buttonSaveChanges.Size = new System.Drawing.Size(86, 23);
            this.buttonSaveChanges.TabIndex = 3;
            this.buttonSaveChanges.Text = "Spara Ändring";
            this.buttonSaveChanges.UseVisualStyleBackColor = true;
            this.buttonSaveChanges.Click += new System.EventHandler(this.buttonSaveChanges_Click);
            //
            // buttonSaveNew
            //
            this.buttonSaveNew.Location = new System.Drawing.Point(460, 12);
            this.buttonSaveNew.Name = "buttonSaveNew";
            this.buttonSaveNew.Size = new System.Drawing.Size(86, 23);
            this.buttonSaveNew.TabIndex = 2;
            this.buttonSaveNew.Text = "Spara Ny";
            this.buttonSaveNew.UseVisualStyleBackColor = true;
            this.buttonSaveNew.Click += new System.EventHandler(this.buttonSaveNew_Click);
            //
            // listViewCurrency
            //
            this.listViewCurrency.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName});
            this.listViewCurrency.FullRowSelect = true;
            this.listViewCurrency.Location = new System.Drawing.Point(12, 12);
            this.listViewCurrency.Name = "listViewCurrency";
            this.listViewCurrency.Size = new System.Drawing.Size(150, 352);
            this.listViewCurrency.TabIndex = 0;
            this.listViewCurrency.UseCompatibleStateImageBehavior = false;
            this.listViewCurrency.View = System.Windows.Forms.View.Details;
            this.listViewCurrency.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewCurrency_ColumnClick);
            this.listViewCurrency.ItemActivate += new System.EventHandler(this.listViewCurrency_ItemActivate);
            //
            // columnHeaderName
            //
            this.columnHeaderName.Text = "Namn";
            this.columnHeaderName.Width = 130;
            //
            // groupBoxCurrency
            //
            this.groupBoxCurrency.Controls.Add(this.labelCurrencyInternational);
            this.groupBoxCurrency.Controls.Add(this.labelCurrencyName);
            this.groupBoxCurrency.Controls.Add(this.labelCurrencyAbbreviation);
            this.groupBoxCurrency.Controls.Add(this.textBoxCurrencyInternational);
            this.groupBoxCurrency.Controls.Add(this.textBoxCurrencyName);
            this.groupBoxCurrency.Controls.Add(this.textBoxCurrencyAbbreviation);
            this.groupBoxCurrency.Controls.Add(this.radioButtonCurrencyPrefix);
            this.groupBoxCurrency.Controls.Add(this.checkBoxCurrencyDefault);
            this.groupBoxCurrency.Controls.Add(this.radioButtonCurrencySuffix);
            this.groupBoxCurrency.Controls.Add(this.checkBoxCurrencyRoundDown);
            this.groupBoxCurrency.Controls.Add(this.labelCurrencyExample);
            this.groupBoxCurrency.Controls.Add(this.checkBoxCurrencyRoundUp);
            this.groupBoxCurrency.Controls.Add(this.numericUpDownCurrencyDecimal);
            this.groupBoxCurrency.Controls.Add(this.groupBoxCurrencyBill);
            this.groupBoxCurrency.Controls.Add(this.labelCurrencyDecimal);
            this.groupBoxCurrency.Controls.Add(this.comboBoxCurrencyRound);
            this.groupBoxCurrency.Controls.Add(this.checkBoxCurrencyDivider);
            this.groupBoxCurrency.Controls.Add(this.textBoxCurrencyExample);
            this.groupBoxCurrency.Controls.Add(this.checkBoxCurrencyInternational);
            this.groupBoxCurrency.Controls.Add(this.comboBoxCurrencyDivider);
            this.groupBoxCurrency.Controls.Add(this.checkBoxCurrencyAbbreviation);
            this.groupBoxCurrency.Controls.Add(this.labelCurrencyRound);
            this.groupBoxCurrency.Location = new System.Drawing.Point(169, 12);
            this.groupBoxCurrency.Name = "groupBoxCurrency";
            this.groupBoxCurrency.Size = new System.Drawing.Size(286, 352);
            this.groupBoxCurrency.TabIndex = 1;
            this.groupBoxCurrency.TabStop = false;
            this.groupBoxCurrency.Text = "Valuta";
            //
            // CurrencyList
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(560, 400);
            this.Controls.Add(this.groupBoxCurrency);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonSaveChanges);
            this.Controls.Add(this.buttonSaveNew);
            this.Controls.Add(this.listViewCurrency);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(576, 1414);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(576, 414);
            this.Name = "CurrencyList";
            this.ShowIcon = false;
            this.Text = "Valutor";
            this.Activated += new System.EventHandler(this.Currency_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Currency_FormClosing);
            this.Load += new System.EventHandler(this.Currency_Load);
            this.Resize += new System.EventHandler(this.Currency_SizeChanged);
            this.groupBoxCurrencyBill.ResumeLayout(false);
            this.groupBoxCurrencyBill.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCurrencyDecimal)).EndInit();
            this.groupBoxCurrency.ResumeLayout(false);
            this.groupBoxCurrency.PerformLayout();
            this.ResumeLayout(false);
        }

        private void ResizeFormOnce(Form form)
        {
            // Grows the form by the autoScaleExtraX/Y amounts, rounded to whole pixels.
            Size newSize = new Size(Convert.ToInt32(autoScaleExtraX) + form.Size.Width, Convert.ToInt32(autoScaleExtraY) + form.Size.Height);
            // MaximumSize is set first so the new Size is not clamped by the old maximum.
            try { form.MaximumSize = newSize; } catch (Exception) { }
            try { form.Size = newSize; } catch (Exception) { }
            // Setting the minimum last pins the form to the new size.
            try { form.MinimumSize = newSize; } catch (Exception) { }
        }
    }
}
