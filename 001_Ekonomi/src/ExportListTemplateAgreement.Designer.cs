using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;



using System.Collections.Concurrent;
using System.Management;

namespace Ekonomi
{
    public partial class ExportListTemplateAgreement : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox groupBoxFile;
        /// <summary>
        /// The combo handlers are wired to SelectionChangeCommitted, which fires only on user
        /// choices, so setting SelectedIndex from code does not trigger them.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxTextType;
        private System.Windows.Forms.Label labelTextType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxFileType;
        private System.Windows.Forms.Label labelDataType;
        private System.Windows.Forms.ComboBox comboBoxDataType;
        /// <summary>
        /// Each export column pairs a narrow DropDownList combo, which accepts only listed values,
        /// with a checkbox carrying the column's label. Tab indexes run combo then checkbox for
        /// each row.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxDescription;
        private System.Windows.Forms.ComboBox comboBoxRenew;
        private System.Windows.Forms.ComboBox comboBoxCancelTime;
        private System.Windows.Forms.ComboBox comboBoxUpdatePrice;
        private System.Windows.Forms.ComboBox comboBoxBillIntervall;
        private System.Windows.Forms.ComboBox comboBoxPrice3;
        private System.Windows.Forms.ComboBox comboBoxLength;
        private System.Windows.Forms.ComboBox comboBoxPrice2;
        private System.Windows.Forms.ComboBox comboBoxTemplateName;
        private System.Windows.Forms.ComboBox comboBoxPrice1;
        private System.Windows.Forms.ComboBox comboBoxTemplateNumber;
        private System.Windows.Forms.CheckBox checkBoxDescription;
        private System.Windows.Forms.CheckBox checkBoxRenew;
        private System.Windows.Forms.CheckBox checkBoxUpdatePrice;
        private System.Windows.Forms.CheckBox checkBoxPrice3;
        private System.Windows.Forms.CheckBox checkBoxLength;
        private System.Windows.Forms.CheckBox checkBoxBillIntervall;
        private System.Windows.Forms.CheckBox checkBoxCancelTime;
        private System.Windows.Forms.CheckBox checkBoxTemplateNumber;
        private System.Windows.Forms.CheckBox checkBoxTemplateName;
        private System.Windows.Forms.CheckBox checkBoxPrice1;
        private System.Windows.Forms.CheckBox checkBoxPrice2;
        private System.Windows.Forms.ComboBox comboBoxPrice4;
        private System.Windows.Forms.CheckBox checkBoxPrice4;
        private System.Windows.Forms.ComboBox comboBoxPrice5;
        private System.Windows.Forms.CheckBox checkBoxPrice5;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ComboBox comboBoxVat;
        private System.Windows.Forms.CheckBox checkBoxVat;
        private System.Windows.Forms.ComboBox comboBoxCurrency;
        private System.Windows.Forms.CheckBox checkBoxCurrency;
        private System.Windows.Forms.ComboBox comboBoxUnit;
        private System.Windows.Forms.CheckBox checkBoxUnit;

        /// <summary>
        /// Builds the dialog. Layout is suspended on the form and the group box until every child
        /// has been added, so positions are computed once at the end. MinimumSize and MaximumSize
        /// are both 505x390, which keeps the window at a fixed size.
        /// </summary>
        public void InitializeComponent() {

            //
            // Init
            //

            this.groupBoxFile = new System.Windows.Forms.GroupBox();
            this.comboBoxTextType = new System.Windows.Forms.ComboBox();
            this.labelTextType = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxFileType = new System.Windows.Forms.ComboBox();
            this.labelDataType = new System.Windows.Forms.Label();
            this.comboBoxDataType = new System.Windows.Forms.ComboBox();
            this.comboBoxDescription = new System.Windows.Forms.ComboBox();
            this.comboBoxRenew = new System.Windows.Forms.ComboBox();
            this.comboBoxCancelTime = new System.Windows.Forms.ComboBox();
            this.comboBoxUpdatePrice = new System.Windows.Forms.ComboBox();
            this.comboBoxBillIntervall = new System.Windows.Forms.ComboBox();
            this.comboBoxPrice3 = new System.Windows.Forms.ComboBox();
            this.comboBoxLength = new System.Windows.Forms.ComboBox();
            this.comboBoxPrice2 = new System.Windows.Forms.ComboBox();
            this.comboBoxTemplateName = new System.Windows.Forms.ComboBox();
            this.comboBoxPrice1 = new System.Windows.Forms.ComboBox();
            this.comboBoxTemplateNumber = new System.Windows.Forms.ComboBox();
            this.checkBoxDescription = new System.Windows.Forms.CheckBox();
            this.checkBoxRenew = new System.Windows.Forms.CheckBox();
            this.checkBoxUpdatePrice = new System.Windows.Forms.CheckBox();
            this.checkBoxPrice3 = new System.Windows.Forms.CheckBox();
            this.checkBoxLength = new System.Windows.Forms.CheckBox();
            this.checkBoxBillIntervall = new System.Windows.Forms.CheckBox();
            this.checkBoxCancelTime = new System.Windows.Forms.CheckBox();
            this.checkBoxTemplateNumber = new System.Windows.Forms.CheckBox();
            this.checkBoxTemplateName = new System.Windows.Forms.CheckBox();
            this.checkBoxPrice1 = new System.Windows.Forms.CheckBox();
            this.checkBoxPrice2 = new System.Windows.Forms.CheckBox();
            this.comboBoxPrice4 = new System.Windows.Forms.ComboBox();
            this.checkBoxPrice4 = new System.Windows.Forms.CheckBox();
            this.comboBoxPrice5 = new System.Windows.Forms.ComboBox();
            this.checkBoxPrice5 = new System.Windows.Forms.CheckBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.comboBoxVat = new System.Windows.Forms.ComboBox();
            this.checkBoxVat = new System.Windows.Forms.CheckBox();
            this.comboBoxCurrency = new System.Windows.Forms.ComboBox();
            this.checkBoxCurrency = new System.Windows.Forms.CheckBox();
            this.comboBoxUnit = new System.Windows.Forms.ComboBox();
            this.checkBoxUnit = new System.Windows.Forms.CheckBox();
            this.groupBoxFile.SuspendLayout();
            this.SuspendLayout();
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
            this.groupBoxFile.Size = new System.Drawing.Size(465, 74);
            this.groupBoxFile.TabIndex = 0;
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
            this.comboBoxTextType.TabIndex = 5;

            this.comboBoxTextType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTextType_SelectionChangeCommitted);
            //
            // labelTextType
            //
            this.labelTextType.AutoSize = true;
            this.labelTextType.Location = new System.Drawing.Point(9, 49);
            this.labelTextType.Name = "labelTextType";
            this.labelTextType.Size = new System.Drawing.Size(52, 13);
            this.labelTextType.TabIndex = 4;
            this.labelTextType.Text = "Avgränsa";
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(242, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Filtyp";
            //
            // comboBoxFileType
            //
            this.comboBoxFileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFileType.FormattingEnabled = true;
            this.comboBoxFileType.Location = new System.Drawing.Point(279, 19);
            this.comboBoxFileType.Name = "comboBoxFileType";
            this.comboBoxFileType.Size = new System.Drawing.Size(58, 21);
            this.comboBoxFileType.TabIndex = 3;

            this.comboBoxFileType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFileType_SelectionChangeCommitted);
            //
            // labelDataType
            //
            this.labelDataType.AutoSize = true;
            this.labelDataType.Location = new System.Drawing.Point(9, 22);
            this.labelDataType.Name = "labelDataType";
            this.labelDataType.Size = new System.Drawing.Size(25, 13);
            this.labelDataType.TabIndex = 0;
            this.labelDataType.Text = "Typ";
            //
            // comboBoxDataType
            //
            this.comboBoxDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDataType.FormattingEnabled = true;
            this.comboBoxDataType.Location = new System.Drawing.Point(67, 19);
            this.comboBoxDataType.Name = "comboBoxDataType";
            this.comboBoxDataType.Size = new System.Drawing.Size(164, 21);
            this.comboBoxDataType.TabIndex = 1;

            this.comboBoxDataType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDataType_SelectionChangeCommitted);
            //
            // comboBoxDescription
            //
            this.comboBoxDescription.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDescription.FormattingEnabled = true;
            this.comboBoxDescription.Location = new System.Drawing.Point(12, 281);
            this.comboBoxDescription.Name = "comboBoxDescription";
            this.comboBoxDescription.Size = new System.Drawing.Size(44, 21);
            this.comboBoxDescription.TabIndex = 15;

            this.comboBoxDescription.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDescription_SelectionChangeCommitted);
            //
            // comboBoxRenew
            //
            this.comboBoxRenew.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRenew.FormattingEnabled = true;
            this.comboBoxRenew.Location = new System.Drawing.Point(12, 254);
            this.comboBoxRenew.Name = "comboBoxRenew";
            this.comboBoxRenew.Size = new System.Drawing.Size(44, 21);
            this.comboBoxRenew.TabIndex = 13;

            this.comboBoxRenew.SelectionChangeCommitted += new System.EventHandler(this.comboBoxRenew_SelectionChangeCommitted);
            //
            // comboBoxCancelTime
            //
            this.comboBoxCancelTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCancelTime.FormattingEnabled = true;
            this.comboBoxCancelTime.Location = new System.Drawing.Point(12, 200);
            this.comboBoxCancelTime.Name = "comboBoxCancelTime";
            this.comboBoxCancelTime.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCancelTime.TabIndex = 9;

            this.comboBoxCancelTime.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCancelTime_SelectionChangeCommitted);
            //
            // comboBoxUpdatePrice
            //
            this.comboBoxUpdatePrice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUpdatePrice.FormattingEnabled = true;
            this.comboBoxUpdatePrice.Location = new System.Drawing.Point(12, 227);
            this.comboBoxUpdatePrice.Name = "comboBoxUpdatePrice";
            this.comboBoxUpdatePrice.Size = new System.Drawing.Size(44, 21);
            this.comboBoxUpdatePrice.TabIndex = 11;

            this.comboBoxUpdatePrice.SelectionChangeCommitted += new System.EventHandler(this.comboBoxUpdatePrice_SelectionChangeCommitted);
            //
            // comboBoxBillIntervall
            //
            this.comboBoxBillIntervall.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBillIntervall.FormattingEnabled = true;
            this.comboBoxBillIntervall.Location = new System.Drawing.Point(12, 173);
            this.comboBoxBillIntervall.Name = "comboBoxBillIntervall";
            this.comboBoxBillIntervall.Size = new System.Drawing.Size(44, 21);
            this.comboBoxBillIntervall.TabIndex = 7;

            this.comboBoxBillIntervall.SelectionChangeCommitted += new System.EventHandler(this.comboBoxBillIntervall_SelectionChangeCommitted);
            //
            // comboBoxPrice3
            //
            this.comboBoxPrice3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPrice3.FormattingEnabled = true;
            this.comboBoxPrice3.Location = new System.Drawing.Point(267, 148);
            this.comboBoxPrice3.Name = "comboBoxPrice3";
            this.comboBoxPrice3.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPrice3.TabIndex = 21;

            this.comboBoxPrice3.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPrice3_SelectionChangeCommitted);
            //
            // comboBoxLength
            //
            this.comboBoxLength.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLength.FormattingEnabled = true;
            this.comboBoxLength.Location = new System.Drawing.Point(12, 146);
            this.comboBoxLength.Name = "comboBoxLength";
            this.comboBoxLength.Size = new System.Drawing.Size(44, 21);
            this.comboBoxLength.TabIndex = 5;

            this.comboBoxLength.SelectionChangeCommitted += new System.EventHandler(this.comboBoxLength_SelectionChangeCommitted);
            //
            // comboBoxPrice2
            //
            this.comboBoxPrice2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPrice2.FormattingEnabled = true;
            this.comboBoxPrice2.Location = new System.Drawing.Point(267, 121);
            this.comboBoxPrice2.Name = "comboBoxPrice2";
            this.comboBoxPrice2.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPrice2.TabIndex = 19;

            this.comboBoxPrice2.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPrice2_SelectionChangeCommitted);
            //
            // comboBoxTemplateName
            //
            this.comboBoxTemplateName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTemplateName.FormattingEnabled = true;
            this.comboBoxTemplateName.Location = new System.Drawing.Point(12, 119);
            this.comboBoxTemplateName.Name = "comboBoxTemplateName";
            this.comboBoxTemplateName.Size = new System.Drawing.Size(44, 21);
            this.comboBoxTemplateName.TabIndex = 3;

            this.comboBoxTemplateName.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTemplateName_SelectionChangeCommitted);
            //
            // comboBoxPrice1
            //
            this.comboBoxPrice1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPrice1.FormattingEnabled = true;
            this.comboBoxPrice1.Location = new System.Drawing.Point(267, 94);
            this.comboBoxPrice1.Name = "comboBoxPrice1";
            this.comboBoxPrice1.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPrice1.TabIndex = 17;

            this.comboBoxPrice1.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPrice1_SelectionChangeCommitted);
            //
            // comboBoxTemplateNumber
            //
            this.comboBoxTemplateNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTemplateNumber.FormattingEnabled = true;
            this.comboBoxTemplateNumber.Location = new System.Drawing.Point(12, 92);
            this.comboBoxTemplateNumber.Name = "comboBoxTemplateNumber";
            this.comboBoxTemplateNumber.Size = new System.Drawing.Size(44, 21);
            this.comboBoxTemplateNumber.TabIndex = 1;

            this.comboBoxTemplateNumber.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTemplateNumber_SelectionChangeCommitted);
            //
            // checkBoxDescription
            //
            this.checkBoxDescription.AutoSize = true;
            this.checkBoxDescription.Location = new System.Drawing.Point(62, 283);
            this.checkBoxDescription.Name = "checkBoxDescription";
            this.checkBoxDescription.Size = new System.Drawing.Size(81, 17);
            this.checkBoxDescription.TabIndex = 16;
            this.checkBoxDescription.Text = "Beskrivning";
            this.checkBoxDescription.UseVisualStyleBackColor = true;

            this.checkBoxDescription.CheckedChanged += new System.EventHandler(this.checkBoxDescription_CheckedChanged);
            //
            // checkBoxRenew
            //
            this.checkBoxRenew.AutoSize = true;
            this.checkBoxRenew.Location = new System.Drawing.Point(62, 256);
            this.checkBoxRenew.Name = "checkBoxRenew";
            this.checkBoxRenew.Size = new System.Drawing.Size(115, 17);
            this.checkBoxRenew.TabIndex = 14;
            this.checkBoxRenew.Text = "Förnya automatiskt";
            this.checkBoxRenew.UseVisualStyleBackColor = true;

            this.checkBoxRenew.CheckedChanged += new System.EventHandler(this.checkBoxRenew_CheckedChanged);
            //
            // checkBoxUpdatePrice
            //
            this.checkBoxUpdatePrice.AutoSize = true;
            this.checkBoxUpdatePrice.Location = new System.Drawing.Point(62, 229);
            this.checkBoxUpdatePrice.Name = "checkBoxUpdatePrice";
            this.checkBoxUpdatePrice.Size = new System.Drawing.Size(157, 17);
            this.checkBoxUpdatePrice.TabIndex = 12;
            this.checkBoxUpdatePrice.Text = "Uppdatera pris vid förnyelse";
            this.checkBoxUpdatePrice.UseVisualStyleBackColor = true;

            this.checkBoxUpdatePrice.CheckedChanged += new System.EventHandler(this.checkBoxUpdatePrice_CheckedChanged);
            //
            // checkBoxPrice3
            //
            this.checkBoxPrice3.AutoSize = true;
            this.checkBoxPrice3.Location = new System.Drawing.Point(317, 150);
            this.checkBoxPrice3.Name = "checkBoxPrice3";
            this.checkBoxPrice3.Size = new System.Drawing.Size(58, 17);
            this.checkBoxPrice3.TabIndex = 22;
            this.checkBoxPrice3.Text = "Pris (3)";
            this.checkBoxPrice3.UseVisualStyleBackColor = true;

            this.checkBoxPrice3.CheckedChanged += new System.EventHandler(this.checkBoxPrice3_CheckedChanged);
            //
            // checkBoxLength
            //
            this.checkBoxLength.AutoSize = true;
            this.checkBoxLength.Location = new System.Drawing.Point(62, 148);
            this.checkBoxLength.Name = "checkBoxLength";
            this.checkBoxLength.Size = new System.Drawing.Size(66, 17);
            this.checkBoxLength.TabIndex = 6;
            this.checkBoxLength.Text = "Avtalstid";
            this.checkBoxLength.UseVisualStyleBackColor = true;

            this.checkBoxLength.CheckedChanged += new System.EventHandler(this.checkBoxLength_CheckedChanged);
            //
            // checkBoxBillIntervall
            //
            this.checkBoxBillIntervall.AutoSize = true;
            this.checkBoxBillIntervall.Location = new System.Drawing.Point(62, 175);
            this.checkBoxBillIntervall.Name = "checkBoxBillIntervall";
            this.checkBoxBillIntervall.Size = new System.Drawing.Size(114, 17);
            this.checkBoxBillIntervall.TabIndex = 8;
            this.checkBoxBillIntervall.Text = "Fakturerinsintervall";
            this.checkBoxBillIntervall.UseVisualStyleBackColor = true;

            this.checkBoxBillIntervall.CheckedChanged += new System.EventHandler(this.checkBoxBillIntervall_CheckedChanged);
            //
            // checkBoxCancelTime
            //
            this.checkBoxCancelTime.AutoSize = true;
            this.checkBoxCancelTime.Location = new System.Drawing.Point(62, 202);
            this.checkBoxCancelTime.Name = "checkBoxCancelTime";
            this.checkBoxCancelTime.Size = new System.Drawing.Size(99, 17);
            this.checkBoxCancelTime.TabIndex = 10;
            this.checkBoxCancelTime.Text = "Uppsägningstid";
            this.checkBoxCancelTime.UseVisualStyleBackColor = true;

            this.checkBoxCancelTime.CheckedChanged += new System.EventHandler(this.checkBoxCancelTime_CheckedChanged);
            //
            // checkBoxTemplateNumber
            //
            this.checkBoxTemplateNumber.AutoSize = true;
            this.checkBoxTemplateNumber.Location = new System.Drawing.Point(62, 94);
            this.checkBoxTemplateNumber.Name = "checkBoxTemplateNumber";
            this.checkBoxTemplateNumber.Size = new System.Drawing.Size(100, 17);
            this.checkBoxTemplateNumber.TabIndex = 2;
            this.checkBoxTemplateNumber.Text = "Produktnummer";
            this.checkBoxTemplateNumber.UseVisualStyleBackColor = true;

            this.checkBoxTemplateNumber.CheckedChanged += new System.EventHandler(this.checkBoxTemplateNumber_CheckedChanged);
            //
            // checkBoxTemplateName
            //
            this.checkBoxTemplateName.AutoSize = true;
            this.checkBoxTemplateName.Location = new System.Drawing.Point(62, 121);
            this.checkBoxTemplateName.Name = "checkBoxTemplateName";
            this.checkBoxTemplateName.Size = new System.Drawing.Size(89, 17);
            this.checkBoxTemplateName.TabIndex = 4;
            this.checkBoxTemplateName.Text = "Produktnamn";
            this.checkBoxTemplateName.UseVisualStyleBackColor = true;

            this.checkBoxTemplateName.CheckedChanged += new System.EventHandler(this.checkBoxTemplateName_CheckedChanged);
            //
            // checkBoxPrice1
            //
            this.checkBoxPrice1.AutoSize = true;
            this.checkBoxPrice1.Location = new System.Drawing.Point(317, 96);
            this.checkBoxPrice1.Name = "checkBoxPrice1";
            this.checkBoxPrice1.Size = new System.Drawing.Size(58, 17);
            this.checkBoxPrice1.TabIndex = 18;
            this.checkBoxPrice1.Text = "Pris (1)";
            this.checkBoxPrice1.UseVisualStyleBackColor = true;

            this.checkBoxPrice1.CheckedChanged += new System.EventHandler(this.checkBoxPrice1_CheckedChanged);
            //
            // checkBoxPrice2
            //
            this.checkBoxPrice2.AutoSize = true;
            this.checkBoxPrice2.Location = new System.Drawing.Point(317, 123);
            this.checkBoxPrice2.Name = "checkBoxPrice2";
            this.checkBoxPrice2.Size = new System.Drawing.Size(58, 17);
            this.checkBoxPrice2.TabIndex = 20;
            this.checkBoxPrice2.Text = "Pris (2)";
            this.checkBoxPrice2.UseVisualStyleBackColor = true;

            this.checkBoxPrice2.CheckedChanged += new System.EventHandler(this.checkBoxPrice2_CheckedChanged);
            //
            // comboBoxPrice4
            //
            this.comboBoxPrice4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPrice4.FormattingEnabled = true;
            this.comboBoxPrice4.Location = new System.Drawing.Point(267, 175);
            this.comboBoxPrice4.Name = "comboBoxPrice4";
            this.comboBoxPrice4.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPrice4.TabIndex = 23;

            this.comboBoxPrice4.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPrice4_SelectionChangeCommitted);
            //
            // checkBoxPrice4
            //
            this.checkBoxPrice4.AutoSize = true;
            this.checkBoxPrice4.Location = new System.Drawing.Point(317, 177);
            this.checkBoxPrice4.Name = "checkBoxPrice4";
            this.checkBoxPrice4.Size = new System.Drawing.Size(58, 17);
            this.checkBoxPrice4.TabIndex = 24;
            this.checkBoxPrice4.Text = "Pris (4)";
            this.checkBoxPrice4.UseVisualStyleBackColor = true;

            this.checkBoxPrice4.CheckedChanged += new System.EventHandler(this.checkBoxPrice4_CheckedChanged);
            //
            // comboBoxPrice5
            //
            this.comboBoxPrice5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPrice5.FormattingEnabled = true;
            this.comboBoxPrice5.Location = new System.Drawing.Point(267, 202);
            this.comboBoxPrice5.Name = "comboBoxPrice5";
            this.comboBoxPrice5.Size = new System.Drawing.Size(44, 21);
            this.comboBoxPrice5.TabIndex = 25;

            this.comboBoxPrice5.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPrice5_SelectionChangeCommitted);
            //
            // checkBoxPrice5
            //
            this.checkBoxPrice5.AutoSize = true;
            this.checkBoxPrice5.Location = new System.Drawing.Point(317, 204);
            this.checkBoxPrice5.Name = "checkBoxPrice5";
            this.checkBoxPrice5.Size = new System.Drawing.Size(58, 17);
            this.checkBoxPrice5.TabIndex = 26;
            this.checkBoxPrice5.Text = "Pris (5)";
            this.checkBoxPrice5.UseVisualStyleBackColor = true;

            this.checkBoxPrice5.CheckedChanged += new System.EventHandler(this.checkBoxPrice5_CheckedChanged);
            //
            // buttonCancel
            //
            this.buttonCancel.Location = new System.Drawing.Point(402, 317);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 34;
            this.buttonCancel.Text = "Avbryt";
            this.buttonCancel.UseVisualStyleBackColor = true;

            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            //
            // buttonOK
            //
            this.buttonOK.Location = new System.Drawing.Point(321, 317);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 33;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;

            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            //
            // comboBoxVat
            //
            this.comboBoxVat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVat.FormattingEnabled = true;
            this.comboBoxVat.Location = new System.Drawing.Point(267, 229);
            this.comboBoxVat.Name = "comboBoxVat";
            this.comboBoxVat.Size = new System.Drawing.Size(44, 21);
            this.comboBoxVat.TabIndex = 27;

            this.comboBoxVat.SelectionChangeCommitted += new System.EventHandler(this.comboBoxVat_SelectionChangeCommitted);
            //
            // checkBoxVat
            //
            this.checkBoxVat.AutoSize = true;
            this.checkBoxVat.Location = new System.Drawing.Point(317, 231);
            this.checkBoxVat.Name = "checkBoxVat";
            this.checkBoxVat.Size = new System.Drawing.Size(71, 17);
            this.checkBoxVat.TabIndex = 28;
            this.checkBoxVat.Text = "Moms (%)";
            this.checkBoxVat.UseVisualStyleBackColor = true;

            this.checkBoxVat.CheckedChanged += new System.EventHandler(this.checkBoxVat_CheckedChanged);
            //
            // comboBoxCurrency
            //
            this.comboBoxCurrency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCurrency.FormattingEnabled = true;
            this.comboBoxCurrency.Location = new System.Drawing.Point(267, 256);
            this.comboBoxCurrency.Name = "comboBoxCurrency";
            this.comboBoxCurrency.Size = new System.Drawing.Size(44, 21);
            this.comboBoxCurrency.TabIndex = 29;

            this.comboBoxCurrency.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCurrency_SelectionChangeCommitted);
            //
            // checkBoxCurrency
            //
            this.checkBoxCurrency.AutoSize = true;
            this.checkBoxCurrency.Location = new System.Drawing.Point(317, 258);
            this.checkBoxCurrency.Name = "checkBoxCurrency";
            this.checkBoxCurrency.Size = new System.Drawing.Size(56, 17);
            this.checkBoxCurrency.TabIndex = 30;
            this.checkBoxCurrency.Text = "Valuta";
            this.checkBoxCurrency.UseVisualStyleBackColor = true;

            this.checkBoxCurrency.CheckedChanged += new System.EventHandler(this.checkBoxCurrency_CheckedChanged);
            //
            // comboBoxUnit
            //
            this.comboBoxUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnit.FormattingEnabled = true;
            this.comboBoxUnit.Location = new System.Drawing.Point(267, 283);
            this.comboBoxUnit.Name = "comboBoxUnit";
            this.comboBoxUnit.Size = new System.Drawing.Size(44, 21);
            this.comboBoxUnit.TabIndex = 31;

            this.comboBoxUnit.SelectionChangeCommitted += new System.EventHandler(this.comboBoxUnit_SelectionChangeCommitted);
            //
            // checkBoxUnit
            //
            this.checkBoxUnit.AutoSize = true;
            this.checkBoxUnit.Location = new System.Drawing.Point(317, 285);
            this.checkBoxUnit.Name = "checkBoxUnit";
            this.checkBoxUnit.Size = new System.Drawing.Size(54, 17);
            this.checkBoxUnit.TabIndex = 32;
            this.checkBoxUnit.Text = "Enhet";
            this.checkBoxUnit.UseVisualStyleBackColor = true;

            this.checkBoxUnit.CheckedChanged += new System.EventHandler(this.checkBoxUnit_CheckedChanged);
            //
            // ExportListTemplateAgreement
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(489, 352);
            this.Controls.Add(this.comboBoxUnit);
            this.Controls.Add(this.checkBoxUnit);
            this.Controls.Add(this.comboBoxCurrency);
            this.Controls.Add(this.checkBoxCurrency);
            this.Controls.Add(this.comboBoxVat);
            this.Controls.Add(this.checkBoxVat);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.comboBoxPrice5);
            this.Controls.Add(this.checkBoxPrice5);
            this.Controls.Add(this.comboBoxPrice4);
            this.Controls.Add(this.checkBoxPrice4);
            this.Controls.Add(this.comboBoxDescription);
            this.Controls.Add(this.comboBoxRenew);
            this.Controls.Add(this.comboBoxCancelTime);
            this.Controls.Add(this.comboBoxUpdatePrice);
            this.Controls.Add(this.comboBoxBillIntervall);
            this.Controls.Add(this.comboBoxPrice3);
            this.Controls.Add(this.comboBoxLength);
            this.Controls.Add(this.comboBoxPrice2);
            this.Controls.Add(this.comboBoxTemplateName);
            this.Controls.Add(this.comboBoxPrice1);
            this.Controls.Add(this.comboBoxTemplateNumber);
            this.Controls.Add(this.checkBoxDescription);
            this.Controls.Add(this.checkBoxRenew);
            this.Controls.Add(this.checkBoxUpdatePrice);
            this.Controls.Add(this.checkBoxPrice3);
            this.Controls.Add(this.checkBoxLength);
            this.Controls.Add(this.checkBoxBillIntervall);
            this.Controls.Add(this.checkBoxCancelTime);
            this.Controls.Add(this.checkBoxTemplateNumber);
            this.Controls.Add(this.checkBoxTemplateName);
            this.Controls.Add(this.checkBoxPrice1);
            this.Controls.Add(this.checkBoxPrice2);
            this.Controls.Add(this.groupBoxFile);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(505, 390);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(505, 390);
            this.Name = "ExportListTemplateAgreement";
            this.ShowIcon = false;
            this.Text = "Exportera lista";

            this.Activated += new System.EventHandler(this.ExportListTemplateAgreement_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(ExportListTemplateAgreement_FormClosing);

            this.Load += new System.EventHandler(this.ExportListTemplateAgreement_Load);
            this.groupBoxFile.ResumeLayout(false);
            this.groupBoxFile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
