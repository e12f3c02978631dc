using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Mail;

namespace Ekonomi
{
	public partial class Company : System.Windows.Forms.Form
	{
        /// <summary>
        /// Shared TextChanged/Leave handlers let company fields and contact fields each save
        /// through one path.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listViewCompany = new System.Windows.Forms.ListView();
            this.comboBoxCountry = new System.Windows.Forms.ComboBox();
            this.textBoxCity = new System.Windows.Forms.TextBox();
            this.textBoxZipCode = new System.Windows.Forms.TextBox();
            this.textBoxAddress2 = new System.Windows.Forms.TextBox();
            this.textBoxAddress1 = new System.Windows.Forms.TextBox();
            this.labelCustomerCountry = new System.Windows.Forms.Label();
            this.labelCustomerCity = new System.Windows.Forms.Label();
            this.labelCustomerZipCode = new System.Windows.Forms.Label();
            this.labelCustomerAddress2 = new System.Windows.Forms.Label();
            this.labelCustomerAddress1 = new System.Windows.Forms.Label();
            this.labelCustomerName = new System.Windows.Forms.Label();
            this.labelCustomerOrganisationNumber = new System.Windows.Forms.Label();
            this.textBoxNumber = new System.Windows.Forms.TextBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.buttonNew = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.comboBoxOurReferenceTitle = new System.Windows.Forms.ComboBox();
            this.labelOurReferenceTitle = new System.Windows.Forms.Label();
            this.buttonOurReferenceDelete = new System.Windows.Forms.Button();
            this.buttonOurReferenceClear = new System.Windows.Forms.Button();
            this.buttonOurReferenceSaveChanges = new System.Windows.Forms.Button();
            this.buttonOurReferenceSaveNew = new System.Windows.Forms.Button();
            this.labelOurReferencePhone = new System.Windows.Forms.Label();
            this.textBoxOurReferencePhone = new System.Windows.Forms.TextBox();
            this.labelOurReferenceEmail = new System.Windows.Forms.Label();
            this.textBoxOurReferenceEmail = new System.Windows.Forms.TextBox();
            this.labelOurReferenceOther = new System.Windows.Forms.Label();
            this.textBoxOurReferenceOther = new System.Windows.Forms.TextBox();
            this.labelOurReferenceName = new System.Windows.Forms.Label();
            this.listViewOurReference = new System.Windows.Forms.ListView();
            this.columnHeaderYourReferenceName = new System.Windows.Forms.ColumnHeader();
            this.textBoxOurReferenceName = new System.Windows.Forms.TextBox();
            this.buttonBillBrowse4 = new System.Windows.Forms.Button();
            this.textBoxBillPath4 = new System.Windows.Forms.TextBox();
            this.buttonBillBrowse3 = new System.Windows.Forms.Button();
            this.buttonBillBrowse2 = new System.Windows.Forms.Button();
            this.textBoxBillPath3 = new System.Windows.Forms.TextBox();
            this.textBoxBillPath2 = new System.Windows.Forms.TextBox();
            this.buttonBillBrowse1 = new System.Windows.Forms.Button();
            this.textBoxBillPath1 = new System.Windows.Forms.TextBox();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabPageReference = new System.Windows.Forms.TabPage();
            this.textBoxOurReferenceUser = new System.Windows.Forms.TextBox();
            this.labelOurReferenceUser = new System.Windows.Forms.Label();
            this.checkBoxCommon = new System.Windows.Forms.CheckBox();
            this.tabPageBill = new System.Windows.Forms.TabPage();
            this.labelBillPath7 = new System.Windows.Forms.Label();
            this.textBoxBillPath7 = new System.Windows.Forms.TextBox();
            this.buttonBillBrowse7 = new System.Windows.Forms.Button();
            this.labelBillPath6 = new System.Windows.Forms.Label();
            this.labelBillPath5 = new System.Windows.Forms.Label();
            this.buttonBrowse6 = new System.Windows.Forms.Button();
            this.textBoxBillPath6 = new System.Windows.Forms.TextBox();
            this.buttonBrowse5 = new System.Windows.Forms.Button();
            this.textBoxBillPath5 = new System.Windows.Forms.TextBox();
            this.labelBillPath4 = new System.Windows.Forms.Label();
            this.labelBillPath3 = new System.Windows.Forms.Label();
            this.labelBillPath2 = new System.Windows.Forms.Label();
            this.labelBillPath1 = new System.Windows.Forms.Label();
            this.labelBillFileName = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.textBoxEmail = new System.Windows.Forms.TextBox();
            this.labelEmail = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.labelPhone = new System.Windows.Forms.Label();
            this.textBoxPhone = new System.Windows.Forms.TextBox();
            this.textBoxFax = new System.Windows.Forms.TextBox();
            this.labelFax = new System.Windows.Forms.Label();
            this.textBoxWeb = new System.Windows.Forms.TextBox();
            this.labelWeb = new System.Windows.Forms.Label();
            this.textBoxBankgiro = new System.Windows.Forms.TextBox();
            this.labelBankgiro = new System.Windows.Forms.Label();
            this.textBoxPlusGiro = new System.Windows.Forms.TextBox();
            this.labelPlusGiro = new System.Windows.Forms.Label();
            this.textBoxDomicile = new System.Windows.Forms.TextBox();
            this.labelDomicile = new System.Windows.Forms.Label();
            this.textBoxAccount = new System.Windows.Forms.TextBox();
            this.labelAccount = new System.Windows.Forms.Label();
            this.textBoxVatNumber = new System.Windows.Forms.TextBox();
            this.labelVatNumber = new System.Windows.Forms.Label();
            this.groupBoxBankAccount = new System.Windows.Forms.GroupBox();
            this.textBoxBIC = new System.Windows.Forms.TextBox();
            this.labelBIC = new System.Windows.Forms.Label();
            this.textBoxIBAN = new System.Windows.Forms.TextBox();
            this.labelIBAN = new System.Windows.Forms.Label();
            this.checkBoxFskatt = new System.Windows.Forms.CheckBox();
            this.tabControlMain.SuspendLayout();
            this.tabPageReference.SuspendLayout();
            this.tabPageBill.SuspendLayout();
            this.groupBoxBankAccount.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewCompany
            // 
            this.listViewCompany.Location = new System.Drawing.Point(12, 13);
            this.listViewCompany.Name = "listViewCompany";
            this.listViewCompany.Size = new System.Drawing.Size(323, 298);
            this.listViewCompany.TabIndex = 0;
            this.listViewCompany.UseCompatibleStateImageBehavior = false;
            this.listViewCompany.View = System.Windows.Forms.View.List;
            this.listViewCompany.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewCompany_MouseClick);
            // 
            // comboBoxCountry
            // 
            this.comboBoxCountry.FormattingEnabled = true;
            this.comboBoxCountry.Location = new System.Drawing.Point(470, 236);
            this.comboBoxCountry.Name = "comboBoxCountry";
            this.comboBoxCountry.Size = new System.Drawing.Size(203, 21);
            this.comboBoxCountry.TabIndex = 9;
            this.comboBoxCountry.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.comboBoxCountry.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // textBoxCity
            // 
            this.textBoxCity.Location = new System.Drawing.Point(470, 210);
            this.textBoxCity.MaxLength = 99;
            this.textBoxCity.Name = "textBoxCity";
            this.textBoxCity.Size = new System.Drawing.Size(203, 20);
            this.textBoxCity.TabIndex = 8;
            this.textBoxCity.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxCity.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // textBoxZipCode
            // 
            this.textBoxZipCode.Location = new System.Drawing.Point(470, 184);
            this.textBoxZipCode.MaxLength = 99;
            this.textBoxZipCode.Name = "textBoxZipCode";
            this.textBoxZipCode.Size = new System.Drawing.Size(120, 20);
            this.textBoxZipCode.TabIndex = 7;
            this.textBoxZipCode.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxZipCode.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // textBoxAddress2
            // 
            this.textBoxAddress2.Location = new System.Drawing.Point(470, 158);
            this.textBoxAddress2.MaxLength = 99;
            this.textBoxAddress2.Name = "textBoxAddress2";
            this.textBoxAddress2.Size = new System.Drawing.Size(203, 20);
            this.textBoxAddress2.TabIndex = 6;
            this.textBoxAddress2.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxAddress2.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // textBoxAddress1
            // 
            this.textBoxAddress1.Location = new System.Drawing.Point(470, 132);
            this.textBoxAddress1.MaxLength = 99;
            this.textBoxAddress1.Name = "textBoxAddress1";
            this.textBoxAddress1.Size = new System.Drawing.Size(203, 20);
            this.textBoxAddress1.TabIndex = 5;
            this.textBoxAddress1.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxAddress1.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // labelCustomerCountry
            // 
            this.labelCustomerCountry.AutoSize = true;
            this.labelCustomerCountry.Location = new System.Drawing.Point(351, 239);
            this.labelCustomerCountry.Name = "labelCustomerCountry";
            this.labelCustomerCountry.Size = new System.Drawing.Size(31, 13);
            this.labelCustomerCountry.TabIndex = 80;
            this.labelCustomerCountry.Text = "Land";
            // 
            // labelCustomerCity
            // 
            this.labelCustomerCity.AutoSize = true;
            this.labelCustomerCity.Location = new System.Drawing.Point(351, 213);
            this.labelCustomerCity.Name = "labelCustomerCity";
            this.labelCustomerCity.Size = new System.Drawing.Size(21, 13);
            this.labelCustomerCity.TabIndex = 79;
            this.labelCustomerCity.Text = "Ort";
            // 
            // labelCustomerZipCode
            // 
            this.labelCustomerZipCode.AutoSize = true;
            this.labelCustomerZipCode.Location = new System.Drawing.Point(351, 187);
            this.labelCustomerZipCode.Name = "labelCustomerZipCode";
            this.labelCustomerZipCode.Size = new System.Drawing.Size(65, 13);
            this.labelCustomerZipCode.TabIndex = 78;
            this.labelCustomerZipCode.Text = "Postnummer";
            // 
            // labelCustomerAddress2
            // 
            this.labelCustomerAddress2.AutoSize = true;
            this.labelCustomerAddress2.Location = new System.Drawing.Point(351, 161);
            this.labelCustomerAddress2.Name = "labelCustomerAddress2";
            this.labelCustomerAddress2.Size = new System.Drawing.Size(48, 13);
            this.labelCustomerAddress2.TabIndex = 77;
            this.labelCustomerAddress2.Text = "Adress 2";
            // 
            // labelCustomerAddress1
            // 
            this.labelCustomerAddress1.AutoSize = true;
            this.labelCustomerAddress1.Location = new System.Drawing.Point(351, 135);
            this.labelCustomerAddress1.Name = "labelCustomerAddress1";
            this.labelCustomerAddress1.Size = new System.Drawing.Size(48, 13);
            this.labelCustomerAddress1.TabIndex = 76;
            this.labelCustomerAddress1.Text = "Adress 1";
            // 
            // labelCustomerName
            // 
            this.labelCustomerName.AutoSize = true;
            this.labelCustomerName.Location = new System.Drawing.Point(351, 109);
            this.labelCustomerName.Name = "labelCustomerName";
            this.labelCustomerName.Size = new System.Drawing.Size(35, 13);
            this.labelCustomerName.TabIndex = 75;
            this.labelCustomerName.Text = "Namn";
            // 
            // labelCustomerOrganisationNumber
            // 
            this.labelCustomerOrganisationNumber.AutoSize = true;
            this.labelCustomerOrganisationNumber.Location = new System.Drawing.Point(351, 83);
            this.labelCustomerOrganisationNumber.Name = "labelCustomerOrganisationNumber";
            this.labelCustomerOrganisationNumber.Size = new System.Drawing.Size(80, 13);
            this.labelCustomerOrganisationNumber.TabIndex = 74;
            this.labelCustomerOrganisationNumber.Text = "Organisationsnr";
            // 
            // textBoxNumber
            // 
            this.textBoxNumber.Location = new System.Drawing.Point(470, 80);
            this.textBoxNumber.MaxLength = 29;
            this.textBoxNumber.Name = "textBoxNumber";
            this.textBoxNumber.Size = new System.Drawing.Size(155, 20);
            this.textBoxNumber.TabIndex = 3;
            this.textBoxNumber.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxNumber.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(470, 106);
            this.textBoxName.MaxLength = 99;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(203, 20);
            this.textBoxName.TabIndex = 4;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxName.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // buttonNew
            // 
            this.buttonNew.Location = new System.Drawing.Point(350, 13);
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Size = new System.Drawing.Size(75, 23);
            this.buttonNew.TabIndex = 1;
            this.buttonNew.Text = "Ny";
            this.buttonNew.UseVisualStyleBackColor = true;
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(350, 42);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonDelete.TabIndex = 2;
            this.buttonDelete.Text = "Ta Bort";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.EnabledChanged += new System.EventHandler(this.buttonDelete_EnabledChanged);
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(868, 565);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 20;
            this.buttonClose.Text = "Stäng";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // comboBoxOurReferenceTitle
            // 
            this.comboBoxOurReferenceTitle.FormattingEnabled = true;
            this.comboBoxOurReferenceTitle.Location = new System.Drawing.Point(499, 38);
            this.comboBoxOurReferenceTitle.Name = "comboBoxOurReferenceTitle";
            this.comboBoxOurReferenceTitle.Size = new System.Drawing.Size(284, 21);
            this.comboBoxOurReferenceTitle.TabIndex = 4;
            this.comboBoxOurReferenceTitle.TextChanged += new System.EventHandler(this.comboBoxOurReferenceTitle_TextChanged);
            this.comboBoxOurReferenceTitle.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelOurReferenceTitle
            // 
            this.labelOurReferenceTitle.AutoSize = true;
            this.labelOurReferenceTitle.Location = new System.Drawing.Point(335, 41);
            this.labelOurReferenceTitle.Name = "labelOurReferenceTitle";
            this.labelOurReferenceTitle.Size = new System.Drawing.Size(27, 13);
            this.labelOurReferenceTitle.TabIndex = 3;
            this.labelOurReferenceTitle.Text = "Titel";
            // 
            // buttonOurReferenceDelete
            // 
            this.buttonOurReferenceDelete.Location = new System.Drawing.Point(817, 89);
            this.buttonOurReferenceDelete.Name = "buttonOurReferenceDelete";
            this.buttonOurReferenceDelete.Size = new System.Drawing.Size(103, 23);
            this.buttonOurReferenceDelete.TabIndex = 17;
            this.buttonOurReferenceDelete.Text = "Ta Bort";
            this.buttonOurReferenceDelete.UseVisualStyleBackColor = true;
            this.buttonOurReferenceDelete.EnabledChanged += new System.EventHandler(this.buttonOurReferenceDelete_EnabledChanged);
            this.buttonOurReferenceDelete.Click += new System.EventHandler(this.buttonOurReferenceDelete_Click);
            // 
            // buttonOurReferenceClear
            // 
            this.buttonOurReferenceClear.Location = new System.Drawing.Point(817, 62);
            this.buttonOurReferenceClear.Name = "buttonOurReferenceClear";
            this.buttonOurReferenceClear.Size = new System.Drawing.Size(103, 23);
            this.buttonOurReferenceClear.TabIndex = 16;
            this.buttonOurReferenceClear.Text = "Rensa";
            this.buttonOurReferenceClear.UseVisualStyleBackColor = true;
            this.buttonOurReferenceClear.Click += new System.EventHandler(this.buttonOurReferenceClear_Click);
            // 
            // buttonOurReferenceSaveChanges
            // 
            this.buttonOurReferenceSaveChanges.Location = new System.Drawing.Point(817, 35);
            this.buttonOurReferenceSaveChanges.Name = "buttonOurReferenceSaveChanges";
            this.buttonOurReferenceSaveChanges.Size = new System.Drawing.Size(103, 23);
            this.buttonOurReferenceSaveChanges.TabIndex = 15;
            this.buttonOurReferenceSaveChanges.Text = "Spara Ändring";
            this.buttonOurReferenceSaveChanges.UseVisualStyleBackColor = true;
            this.buttonOurReferenceSaveChanges.EnabledChanged += new System.EventHandler(this.buttonOurReferenceSaveChanges_EnabledChanged);
            this.buttonOurReferenceSaveChanges.Click += new System.EventHandler(this.buttonOurReferenceSaveChanges_Click);
            // 
            // buttonOurReferenceSaveNew
            // 
            this.buttonOurReferenceSaveNew.Location = new System.Drawing.Point(817, 8);
            this.buttonOurReferenceSaveNew.Name = "buttonOurReferenceSaveNew";
            this.buttonOurReferenceSaveNew.Size = new System.Drawing.Size(103, 23);
            this.buttonOurReferenceSaveNew.TabIndex = 14;
            this.buttonOurReferenceSaveNew.Text = "Spara Ny";
            this.buttonOurReferenceSaveNew.UseVisualStyleBackColor = true;
            this.buttonOurReferenceSaveNew.EnabledChanged += new System.EventHandler(this.buttonOurReferenceSaveNew_EnabledChanged);
            this.buttonOurReferenceSaveNew.Click += new System.EventHandler(this.buttonOurReferenceSaveNew_Click);
            // 
            // labelOurReferencePhone
            // 
            this.labelOurReferencePhone.AutoSize = true;
            this.labelOurReferencePhone.Location = new System.Drawing.Point(335, 65);
            this.labelOurReferencePhone.Name = "labelOurReferencePhone";
            this.labelOurReferencePhone.Size = new System.Drawing.Size(80, 13);
            this.labelOurReferencePhone.TabIndex = 5;
            this.labelOurReferencePhone.Text = "Telefonnummer";
            // 
            // textBoxOurReferencePhone
            // 
            this.textBoxOurReferencePhone.Location = new System.Drawing.Point(499, 62);
            this.textBoxOurReferencePhone.MaxLength = 49;
            this.textBoxOurReferencePhone.Name = "textBoxOurReferencePhone";
            this.textBoxOurReferencePhone.Size = new System.Drawing.Size(284, 20);
            this.textBoxOurReferencePhone.TabIndex = 6;
            this.textBoxOurReferencePhone.TextChanged += new System.EventHandler(this.textBoxOurReferencePhone_TextChanged);
            this.textBoxOurReferencePhone.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelOurReferenceEmail
            // 
            this.labelOurReferenceEmail.AutoSize = true;
            this.labelOurReferenceEmail.Location = new System.Drawing.Point(335, 88);
            this.labelOurReferenceEmail.Name = "labelOurReferenceEmail";
            this.labelOurReferenceEmail.Size = new System.Drawing.Size(37, 13);
            this.labelOurReferenceEmail.TabIndex = 7;
            this.labelOurReferenceEmail.Text = "E-post";
            // 
            // textBoxOurReferenceEmail
            // 
            this.textBoxOurReferenceEmail.Location = new System.Drawing.Point(499, 85);
            this.textBoxOurReferenceEmail.MaxLength = 99;
            this.textBoxOurReferenceEmail.Name = "textBoxOurReferenceEmail";
            this.textBoxOurReferenceEmail.Size = new System.Drawing.Size(284, 20);
            this.textBoxOurReferenceEmail.TabIndex = 8;
            this.textBoxOurReferenceEmail.TextChanged += new System.EventHandler(this.textBoxOurReferenceEmail_TextChanged);
            this.textBoxOurReferenceEmail.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelOurReferenceOther
            // 
            this.labelOurReferenceOther.AutoSize = true;
            this.labelOurReferenceOther.Location = new System.Drawing.Point(335, 134);
            this.labelOurReferenceOther.Name = "labelOurReferenceOther";
            this.labelOurReferenceOther.Size = new System.Drawing.Size(35, 13);
            this.labelOurReferenceOther.TabIndex = 11;
            this.labelOurReferenceOther.Text = "Övrigt";
            // 
            // textBoxOurReferenceOther
            // 
            this.textBoxOurReferenceOther.Location = new System.Drawing.Point(499, 131);
            this.textBoxOurReferenceOther.MaxLength = 1995;
            this.textBoxOurReferenceOther.Multiline = true;
            this.textBoxOurReferenceOther.Name = "textBoxOurReferenceOther";
            this.textBoxOurReferenceOther.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxOurReferenceOther.Size = new System.Drawing.Size(421, 79);
            this.textBoxOurReferenceOther.TabIndex = 12;
            this.textBoxOurReferenceOther.TextChanged += new System.EventHandler(this.textBoxOurReferenceOther_TextChanged);
            this.textBoxOurReferenceOther.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelOurReferenceName
            // 
            this.labelOurReferenceName.AutoSize = true;
            this.labelOurReferenceName.Location = new System.Drawing.Point(335, 18);
            this.labelOurReferenceName.Name = "labelOurReferenceName";
            this.labelOurReferenceName.Size = new System.Drawing.Size(35, 13);
            this.labelOurReferenceName.TabIndex = 1;
            this.labelOurReferenceName.Text = "Namn";
            // 
            // listViewOurReference
            // 
            this.listViewOurReference.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderYourReferenceName});
            this.listViewOurReference.FullRowSelect = true;
            this.listViewOurReference.Location = new System.Drawing.Point(6, 15);
            this.listViewOurReference.Name = "listViewOurReference";
            this.listViewOurReference.Size = new System.Drawing.Size(317, 195);
            this.listViewOurReference.TabIndex = 0;
            this.listViewOurReference.UseCompatibleStateImageBehavior = false;
            this.listViewOurReference.View = System.Windows.Forms.View.List;
            this.listViewOurReference.ItemActivate += new System.EventHandler(this.listViewOurReference_ItemActivate);
            // 
            // columnHeaderYourReferenceName
            // 
            this.columnHeaderYourReferenceName.Text = "Namn";
            this.columnHeaderYourReferenceName.Width = 302;
            // 
            // textBoxOurReferenceName
            // 
            this.textBoxOurReferenceName.Location = new System.Drawing.Point(499, 15);
            this.textBoxOurReferenceName.MaxLength = 99;
            this.textBoxOurReferenceName.Name = "textBoxOurReferenceName";
            this.textBoxOurReferenceName.Size = new System.Drawing.Size(284, 20);
            this.textBoxOurReferenceName.TabIndex = 2;
            this.textBoxOurReferenceName.TextChanged += new System.EventHandler(this.textBoxOurReferenceName_TextChanged);
            this.textBoxOurReferenceName.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // buttonBillBrowse4
            // 
            this.buttonBillBrowse4.Location = new System.Drawing.Point(805, 185);
            this.buttonBillBrowse4.Name = "buttonBillBrowse4";
            this.buttonBillBrowse4.Size = new System.Drawing.Size(72, 23);
            this.buttonBillBrowse4.TabIndex = 13;
            this.buttonBillBrowse4.Text = "Bläddra";
            this.buttonBillBrowse4.UseVisualStyleBackColor = true;
            this.buttonBillBrowse4.Click += new System.EventHandler(this.buttonBillBrowse4_Click);
            // 
            // textBoxBillPath4
            // 
            this.textBoxBillPath4.Location = new System.Drawing.Point(202, 187);
            this.textBoxBillPath4.Name = "textBoxBillPath4";
            this.textBoxBillPath4.Size = new System.Drawing.Size(579, 20);
            this.textBoxBillPath4.TabIndex = 12;
            this.textBoxBillPath4.TextChanged += new System.EventHandler(this.controlAny_TextChanged);
            this.textBoxBillPath4.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // buttonBillBrowse3
            // 
            this.buttonBillBrowse3.Location = new System.Drawing.Point(805, 106);
            this.buttonBillBrowse3.Name = "buttonBillBrowse3";
            this.buttonBillBrowse3.Size = new System.Drawing.Size(72, 23);
            this.buttonBillBrowse3.TabIndex = 7;
            this.buttonBillBrowse3.Text = "Bläddra";
            this.buttonBillBrowse3.UseVisualStyleBackColor = true;
            this.buttonBillBrowse3.Click += new System.EventHandler(this.buttonBillBrowse3_Click);
            // 
            // buttonBillBrowse2
            // 
            this.buttonBillBrowse2.Location = new System.Drawing.Point(805, 78);
            this.buttonBillBrowse2.Name = "buttonBillBrowse2";
            this.buttonBillBrowse2.Size = new System.Drawing.Size(72, 23);
            this.buttonBillBrowse2.TabIndex = 5;
            this.buttonBillBrowse2.Text = "Bläddra";
            this.buttonBillBrowse2.UseVisualStyleBackColor = true;
            this.buttonBillBrowse2.Click += new System.EventHandler(this.buttonBillBrowse2_Click);
            // 
            // textBoxBillPath3
            // 
            this.textBoxBillPath3.Location = new System.Drawing.Point(202, 108);
            this.textBoxBillPath3.Name = "textBoxBillPath3";
            this.textBoxBillPath3.Size = new System.Drawing.Size(579, 20);
            this.textBoxBillPath3.TabIndex = 6;
            this.textBoxBillPath3.TextChanged += new System.EventHandler(this.controlAny_TextChanged);
            this.textBoxBillPath3.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // textBoxBillPath2
            // 
            this.textBoxBillPath2.Location = new System.Drawing.Point(202, 81);
            this.textBoxBillPath2.Name = "textBoxBillPath2";
            this.textBoxBillPath2.Size = new System.Drawing.Size(579, 20);
            this.textBoxBillPath2.TabIndex = 4;
            this.textBoxBillPath2.TextChanged += new System.EventHandler(this.controlAny_TextChanged);
            this.textBoxBillPath2.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // buttonBillBrowse1
            // 
            this.buttonBillBrowse1.Location = new System.Drawing.Point(805, 52);
            this.buttonBillBrowse1.Name = "buttonBillBrowse1";
            this.buttonBillBrowse1.Size = new System.Drawing.Size(72, 23);
            this.buttonBillBrowse1.TabIndex = 3;
            this.buttonBillBrowse1.Text = "Bläddra";
            this.buttonBillBrowse1.UseVisualStyleBackColor = true;
            this.buttonBillBrowse1.Click += new System.EventHandler(this.buttonBillBrowse1_Click);
            // 
            // textBoxBillPath1
            // 
            this.textBoxBillPath1.Location = new System.Drawing.Point(202, 54);
            this.textBoxBillPath1.Name = "textBoxBillPath1";
            this.textBoxBillPath1.Size = new System.Drawing.Size(579, 20);
            this.textBoxBillPath1.TabIndex = 2;
            this.textBoxBillPath1.TextChanged += new System.EventHandler(this.controlAny_TextChanged);
            this.textBoxBillPath1.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // tabControlMain
            // 
            this.tabControlMain.Controls.Add(this.tabPageReference);
            this.tabControlMain.Controls.Add(this.tabPageBill);
            this.tabControlMain.Location = new System.Drawing.Point(12, 317);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(936, 242);
            this.tabControlMain.TabIndex = 19;
            // 
            // tabPageReference
            // 
            this.tabPageReference.Controls.Add(this.textBoxOurReferenceUser);
            this.tabPageReference.Controls.Add(this.labelOurReferenceUser);
            this.tabPageReference.Controls.Add(this.checkBoxCommon);
            this.tabPageReference.Controls.Add(this.comboBoxOurReferenceTitle);
            this.tabPageReference.Controls.Add(this.listViewOurReference);
            this.tabPageReference.Controls.Add(this.labelOurReferenceTitle);
            this.tabPageReference.Controls.Add(this.textBoxOurReferenceName);
            this.tabPageReference.Controls.Add(this.buttonOurReferenceDelete);
            this.tabPageReference.Controls.Add(this.labelOurReferenceName);
            this.tabPageReference.Controls.Add(this.buttonOurReferenceClear);
            this.tabPageReference.Controls.Add(this.textBoxOurReferenceOther);
            this.tabPageReference.Controls.Add(this.buttonOurReferenceSaveChanges);
            this.tabPageReference.Controls.Add(this.labelOurReferenceOther);
            this.tabPageReference.Controls.Add(this.buttonOurReferenceSaveNew);
            this.tabPageReference.Controls.Add(this.textBoxOurReferenceEmail);
            this.tabPageReference.Controls.Add(this.labelOurReferencePhone);
            this.tabPageReference.Controls.Add(this.labelOurReferenceEmail);
            this.tabPageReference.Controls.Add(this.textBoxOurReferencePhone);
            this.tabPageReference.Location = new System.Drawing.Point(4, 22);
            this.tabPageReference.Name = "tabPageReference";
            this.tabPageReference.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageReference.Size = new System.Drawing.Size(928, 216);
            this.tabPageReference.TabIndex = 0;
            this.tabPageReference.Text = "Vår referens";
            this.tabPageReference.UseVisualStyleBackColor = true;
            // 
            // textBoxOurReferenceUser
            // 
            this.textBoxOurReferenceUser.Location = new System.Drawing.Point(499, 108);
            this.textBoxOurReferenceUser.MaxLength = 20;
            this.textBoxOurReferenceUser.Name = "textBoxOurReferenceUser";
            this.textBoxOurReferenceUser.Size = new System.Drawing.Size(155, 20);
            this.textBoxOurReferenceUser.TabIndex = 10;
            this.textBoxOurReferenceUser.TextChanged += new System.EventHandler(this.textBoxOurReferenceUser_TextChanged);
            this.textBoxOurReferenceUser.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelOurReferenceUser
            // 
            this.labelOurReferenceUser.AutoSize = true;
            this.labelOurReferenceUser.Location = new System.Drawing.Point(335, 111);
            this.labelOurReferenceUser.Name = "labelOurReferenceUser";
            this.labelOurReferenceUser.Size = new System.Drawing.Size(130, 13);
            this.labelOurReferenceUser.TabIndex = 9;
            this.labelOurReferenceUser.Text = "Associera med användare";
            // 
            // checkBoxCommon
            // 
            this.checkBoxCommon.AutoSize = true;
            this.checkBoxCommon.Location = new System.Drawing.Point(338, 168);
            this.checkBoxCommon.Name = "checkBoxCommon";
            this.checkBoxCommon.Size = new System.Drawing.Size(79, 17);
            this.checkBoxCommon.TabIndex = 13;
            this.checkBoxCommon.Text = "Alla företag";
            this.checkBoxCommon.UseVisualStyleBackColor = true;
            this.checkBoxCommon.CheckedChanged += new System.EventHandler(this.checkBoxCommon_CheckedChanged);
            // 
            // tabPageBill
            // 
            this.tabPageBill.Controls.Add(this.labelBillPath7);
            this.tabPageBill.Controls.Add(this.textBoxBillPath7);
            this.tabPageBill.Controls.Add(this.buttonBillBrowse7);
            this.tabPageBill.Controls.Add(this.labelBillPath6);
            this.tabPageBill.Controls.Add(this.labelBillPath5);
            this.tabPageBill.Controls.Add(this.buttonBrowse6);
            this.tabPageBill.Controls.Add(this.textBoxBillPath6);
            this.tabPageBill.Controls.Add(this.buttonBrowse5);
            this.tabPageBill.Controls.Add(this.textBoxBillPath5);
            this.tabPageBill.Controls.Add(this.labelBillPath4);
            this.tabPageBill.Controls.Add(this.labelBillPath3);
            this.tabPageBill.Controls.Add(this.labelBillPath2);
            this.tabPageBill.Controls.Add(this.labelBillPath1);
            this.tabPageBill.Controls.Add(this.labelBillFileName);
            this.tabPageBill.Controls.Add(this.buttonBillBrowse4);
            this.tabPageBill.Controls.Add(this.textBoxBillPath4);
            this.tabPageBill.Controls.Add(this.textBoxBillPath1);
            this.tabPageBill.Controls.Add(this.buttonBillBrowse3);
            this.tabPageBill.Controls.Add(this.buttonBillBrowse1);
            this.tabPageBill.Controls.Add(this.buttonBillBrowse2);
            this.tabPageBill.Controls.Add(this.textBoxBillPath2);
            this.tabPageBill.Controls.Add(this.textBoxBillPath3);
            this.tabPageBill.Location = new System.Drawing.Point(4, 22);
            this.tabPageBill.Name = "tabPageBill";
            this.tabPageBill.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageBill.Size = new System.Drawing.Size(928, 216);
            this.tabPageBill.TabIndex = 1;
            this.tabPageBill.Text = "Utskriftsmallar";
            this.tabPageBill.UseVisualStyleBackColor = true;
            // 
            // labelBillPath7
            // 
            this.labelBillPath7.AutoSize = true;
            this.labelBillPath7.Location = new System.Drawing.Point(46, 31);
            this.labelBillPath7.Name = "labelBillPath7";
            this.labelBillPath7.Size = new System.Drawing.Size(33, 13);
            this.labelBillPath7.TabIndex = 42;
            this.labelBillPath7.Text = "Offert";
            // 
            // textBoxBillPath7
            // 
            this.textBoxBillPath7.Location = new System.Drawing.Point(202, 28);
            this.textBoxBillPath7.Name = "textBoxBillPath7";
            this.textBoxBillPath7.Size = new System.Drawing.Size(579, 20);
            this.textBoxBillPath7.TabIndex = 0;
            this.textBoxBillPath7.TextChanged += new System.EventHandler(this.controlAny_TextChanged);
            this.textBoxBillPath7.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // buttonBillBrowse7
            // 
            this.buttonBillBrowse7.Location = new System.Drawing.Point(805, 26);
            this.buttonBillBrowse7.Name = "buttonBillBrowse7";
            this.buttonBillBrowse7.Size = new System.Drawing.Size(72, 23);
            this.buttonBillBrowse7.TabIndex = 1;
            this.buttonBillBrowse7.Text = "Bläddra";
            this.buttonBillBrowse7.UseVisualStyleBackColor = true;
            this.buttonBillBrowse7.Click += new System.EventHandler(this.buttonBillBrowse7_Click);
            // 
            // labelBillPath6
            // 
            this.labelBillPath6.AutoSize = true;
            this.labelBillPath6.Location = new System.Drawing.Point(46, 164);
            this.labelBillPath6.Name = "labelBillPath6";
            this.labelBillPath6.Size = new System.Drawing.Size(83, 13);
            this.labelBillPath6.TabIndex = 39;
            this.labelBillPath6.Text = "Avtalsdokument";
            // 
            // labelBillPath5
            // 
            this.labelBillPath5.AutoSize = true;
            this.labelBillPath5.Location = new System.Drawing.Point(46, 137);
            this.labelBillPath5.Name = "labelBillPath5";
            this.labelBillPath5.Size = new System.Drawing.Size(79, 13);
            this.labelBillPath5.TabIndex = 38;
            this.labelBillPath5.Text = "Kunddokument";
            // 
            // buttonBrowse6
            // 
            this.buttonBrowse6.Location = new System.Drawing.Point(805, 159);
            this.buttonBrowse6.Name = "buttonBrowse6";
            this.buttonBrowse6.Size = new System.Drawing.Size(72, 23);
            this.buttonBrowse6.TabIndex = 11;
            this.buttonBrowse6.Text = "Bläddra";
            this.buttonBrowse6.UseVisualStyleBackColor = true;
            this.buttonBrowse6.Click += new System.EventHandler(this.buttonBrowse6_Click);
            // 
            // textBoxBillPath6
            // 
            this.textBoxBillPath6.Location = new System.Drawing.Point(202, 161);
            this.textBoxBillPath6.Name = "textBoxBillPath6";
            this.textBoxBillPath6.Size = new System.Drawing.Size(579, 20);
            this.textBoxBillPath6.TabIndex = 10;
            this.textBoxBillPath6.TextChanged += new System.EventHandler(this.controlAny_TextChanged);
            this.textBoxBillPath6.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // buttonBrowse5
            // 
            this.buttonBrowse5.Location = new System.Drawing.Point(805, 132);
            this.buttonBrowse5.Name = "buttonBrowse5";
            this.buttonBrowse5.Size = new System.Drawing.Size(72, 23);
            this.buttonBrowse5.TabIndex = 9;
            this.buttonBrowse5.Text = "Bläddra";
            this.buttonBrowse5.UseVisualStyleBackColor = true;
            this.buttonBrowse5.Click += new System.EventHandler(this.buttonBrowse5_Click);
            // 
            // textBoxBillPath5
            // 
            this.textBoxBillPath5.Location = new System.Drawing.Point(202, 134);
            this.textBoxBillPath5.Name = "textBoxBillPath5";
            this.textBoxBillPath5.Size = new System.Drawing.Size(579, 20);
            this.textBoxBillPath5.TabIndex = 8;
            this.textBoxBillPath5.TextChanged += new System.EventHandler(this.controlAny_TextChanged);
            this.textBoxBillPath5.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelBillPath4
            // 
            this.labelBillPath4.AutoSize = true;
            this.labelBillPath4.Location = new System.Drawing.Point(46, 190);
            this.labelBillPath4.Name = "labelBillPath4";
            this.labelBillPath4.Size = new System.Drawing.Size(121, 13);
            this.labelBillPath4.TabIndex = 33;
            this.labelBillPath4.Text = "Uppsägningsbekräftelse";
            // 
            // labelBillPath3
            // 
            this.labelBillPath3.AutoSize = true;
            this.labelBillPath3.Location = new System.Drawing.Point(46, 111);
            this.labelBillPath3.Name = "labelBillPath3";
            this.labelBillPath3.Size = new System.Drawing.Size(67, 13);
            this.labelBillPath3.TabIndex = 32;
            this.labelBillPath3.Text = "Kreditfaktura";
            // 
            // labelBillPath2
            // 
            this.labelBillPath2.AutoSize = true;
            this.labelBillPath2.Location = new System.Drawing.Point(46, 84);
            this.labelBillPath2.Name = "labelBillPath2";
            this.labelBillPath2.Size = new System.Drawing.Size(61, 13);
            this.labelBillPath2.TabIndex = 31;
            this.labelBillPath2.Text = "Påminnelse";
            // 
            // labelBillPath1
            // 
            this.labelBillPath1.AutoSize = true;
            this.labelBillPath1.Location = new System.Drawing.Point(46, 57);
            this.labelBillPath1.Name = "labelBillPath1";
            this.labelBillPath1.Size = new System.Drawing.Size(43, 13);
            this.labelBillPath1.TabIndex = 30;
            this.labelBillPath1.Text = "Faktura";
            // 
            // labelBillFileName
            // 
            this.labelBillFileName.AutoSize = true;
            this.labelBillFileName.Location = new System.Drawing.Point(199, 9);
            this.labelBillFileName.Name = "labelBillFileName";
            this.labelBillFileName.Size = new System.Drawing.Size(89, 13);
            this.labelBillFileName.TabIndex = 29;
            this.labelBillFileName.Text = "Fil för utskriftsmall";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(868, 12);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 94;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // textBoxEmail
            // 
            this.textBoxEmail.Location = new System.Drawing.Point(788, 106);
            this.textBoxEmail.MaxLength = 99;
            this.textBoxEmail.Name = "textBoxEmail";
            this.textBoxEmail.Size = new System.Drawing.Size(155, 20);
            this.textBoxEmail.TabIndex = 14;
            this.textBoxEmail.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxEmail.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // labelEmail
            // 
            this.labelEmail.AutoSize = true;
            this.labelEmail.Location = new System.Drawing.Point(697, 109);
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Size = new System.Drawing.Size(37, 13);
            this.labelEmail.TabIndex = 95;
            this.labelEmail.Text = "E-post";
            // 
            // labelPhone
            // 
            this.labelPhone.AutoSize = true;
            this.labelPhone.Location = new System.Drawing.Point(697, 57);
            this.labelPhone.Name = "labelPhone";
            this.labelPhone.Size = new System.Drawing.Size(43, 13);
            this.labelPhone.TabIndex = 97;
            this.labelPhone.Text = "Telefon";
            // 
            // textBoxPhone
            // 
            this.textBoxPhone.Location = new System.Drawing.Point(788, 54);
            this.textBoxPhone.MaxLength = 99;
            this.textBoxPhone.Name = "textBoxPhone";
            this.textBoxPhone.Size = new System.Drawing.Size(155, 20);
            this.textBoxPhone.TabIndex = 12;
            this.textBoxPhone.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxPhone.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // textBoxFax
            // 
            this.textBoxFax.Location = new System.Drawing.Point(788, 80);
            this.textBoxFax.MaxLength = 99;
            this.textBoxFax.Name = "textBoxFax";
            this.textBoxFax.Size = new System.Drawing.Size(155, 20);
            this.textBoxFax.TabIndex = 13;
            this.textBoxFax.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxFax.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // labelFax
            // 
            this.labelFax.AutoSize = true;
            this.labelFax.Location = new System.Drawing.Point(697, 83);
            this.labelFax.Name = "labelFax";
            this.labelFax.Size = new System.Drawing.Size(24, 13);
            this.labelFax.TabIndex = 99;
            this.labelFax.Text = "Fax";
            // 
            // textBoxWeb
            // 
            this.textBoxWeb.Location = new System.Drawing.Point(788, 132);
            this.textBoxWeb.MaxLength = 99;
            this.textBoxWeb.Name = "textBoxWeb";
            this.textBoxWeb.Size = new System.Drawing.Size(155, 20);
            this.textBoxWeb.TabIndex = 15;
            this.textBoxWeb.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxWeb.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // labelWeb
            // 
            this.labelWeb.AutoSize = true;
            this.labelWeb.Location = new System.Drawing.Point(697, 135);
            this.labelWeb.Name = "labelWeb";
            this.labelWeb.Size = new System.Drawing.Size(48, 13);
            this.labelWeb.TabIndex = 101;
            this.labelWeb.Text = "Hemsida";
            // 
            // textBoxBankgiro
            // 
            this.textBoxBankgiro.Location = new System.Drawing.Point(788, 158);
            this.textBoxBankgiro.MaxLength = 99;
            this.textBoxBankgiro.Name = "textBoxBankgiro";
            this.textBoxBankgiro.Size = new System.Drawing.Size(155, 20);
            this.textBoxBankgiro.TabIndex = 16;
            this.textBoxBankgiro.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxBankgiro.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // labelBankgiro
            // 
            this.labelBankgiro.AutoSize = true;
            this.labelBankgiro.Location = new System.Drawing.Point(697, 161);
            this.labelBankgiro.Name = "labelBankgiro";
            this.labelBankgiro.Size = new System.Drawing.Size(49, 13);
            this.labelBankgiro.TabIndex = 103;
            this.labelBankgiro.Text = "Bankgiro";
            // 
            // textBoxPlusGiro
            // 
            this.textBoxPlusGiro.Location = new System.Drawing.Point(788, 184);
            this.textBoxPlusGiro.MaxLength = 99;
            this.textBoxPlusGiro.Name = "textBoxPlusGiro";
            this.textBoxPlusGiro.Size = new System.Drawing.Size(155, 20);
            this.textBoxPlusGiro.TabIndex = 17;
            this.textBoxPlusGiro.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxPlusGiro.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // labelPlusGiro
            // 
            this.labelPlusGiro.AutoSize = true;
            this.labelPlusGiro.Location = new System.Drawing.Point(697, 187);
            this.labelPlusGiro.Name = "labelPlusGiro";
            this.labelPlusGiro.Size = new System.Drawing.Size(46, 13);
            this.labelPlusGiro.TabIndex = 105;
            this.labelPlusGiro.Text = "PlusGiro";
            // 
            // textBoxDomicile
            // 
            this.textBoxDomicile.Location = new System.Drawing.Point(470, 263);
            this.textBoxDomicile.MaxLength = 99;
            this.textBoxDomicile.Name = "textBoxDomicile";
            this.textBoxDomicile.Size = new System.Drawing.Size(203, 20);
            this.textBoxDomicile.TabIndex = 10;
            this.textBoxDomicile.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxDomicile.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // labelDomicile
            // 
            this.labelDomicile.AutoSize = true;
            this.labelDomicile.Location = new System.Drawing.Point(351, 266);
            this.labelDomicile.Name = "labelDomicile";
            this.labelDomicile.Size = new System.Drawing.Size(29, 13);
            this.labelDomicile.TabIndex = 107;
            this.labelDomicile.Text = "Säte";
            // 
            // textBoxAccount
            // 
            this.textBoxAccount.Location = new System.Drawing.Point(88, 19);
            this.textBoxAccount.MaxLength = 99;
            this.textBoxAccount.Name = "textBoxAccount";
            this.textBoxAccount.Size = new System.Drawing.Size(154, 20);
            this.textBoxAccount.TabIndex = 18;
            this.textBoxAccount.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxAccount.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // labelAccount
            // 
            this.labelAccount.AutoSize = true;
            this.labelAccount.Location = new System.Drawing.Point(6, 22);
            this.labelAccount.Name = "labelAccount";
            this.labelAccount.Size = new System.Drawing.Size(44, 13);
            this.labelAccount.TabIndex = 109;
            this.labelAccount.Text = "Kontonr";
            // 
            // textBoxVatNumber
            // 
            this.textBoxVatNumber.Location = new System.Drawing.Point(470, 289);
            this.textBoxVatNumber.MaxLength = 99;
            this.textBoxVatNumber.Name = "textBoxVatNumber";
            this.textBoxVatNumber.Size = new System.Drawing.Size(155, 20);
            this.textBoxVatNumber.TabIndex = 11;
            this.textBoxVatNumber.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxVatNumber.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // labelVatNumber
            // 
            this.labelVatNumber.AutoSize = true;
            this.labelVatNumber.Location = new System.Drawing.Point(351, 292);
            this.labelVatNumber.Name = "labelVatNumber";
            this.labelVatNumber.Size = new System.Drawing.Size(65, 13);
            this.labelVatNumber.TabIndex = 111;
            this.labelVatNumber.Text = "Momsreg. nr";
            // 
            // groupBoxBankAccount
            // 
            this.groupBoxBankAccount.Controls.Add(this.textBoxBIC);
            this.groupBoxBankAccount.Controls.Add(this.labelBIC);
            this.groupBoxBankAccount.Controls.Add(this.textBoxIBAN);
            this.groupBoxBankAccount.Controls.Add(this.labelIBAN);
            this.groupBoxBankAccount.Controls.Add(this.textBoxAccount);
            this.groupBoxBankAccount.Controls.Add(this.labelAccount);
            this.groupBoxBankAccount.Location = new System.Drawing.Point(695, 210);
            this.groupBoxBankAccount.Name = "groupBoxBankAccount";
            this.groupBoxBankAccount.Size = new System.Drawing.Size(248, 99);
            this.groupBoxBankAccount.TabIndex = 112;
            this.groupBoxBankAccount.TabStop = false;
            this.groupBoxBankAccount.Text = "Bankkonto";
            // 
            // textBoxBIC
            // 
            this.textBoxBIC.Location = new System.Drawing.Point(88, 71);
            this.textBoxBIC.MaxLength = 20;
            this.textBoxBIC.Name = "textBoxBIC";
            this.textBoxBIC.Size = new System.Drawing.Size(154, 20);
            this.textBoxBIC.TabIndex = 112;
            this.textBoxBIC.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxBIC.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // labelBIC
            // 
            this.labelBIC.AutoSize = true;
            this.labelBIC.Location = new System.Drawing.Point(6, 74);
            this.labelBIC.Name = "labelBIC";
            this.labelBIC.Size = new System.Drawing.Size(63, 13);
            this.labelBIC.TabIndex = 113;
            this.labelBIC.Text = "BIC/SWIFT";
            // 
            // textBoxIBAN
            // 
            this.textBoxIBAN.Location = new System.Drawing.Point(88, 45);
            this.textBoxIBAN.MaxLength = 40;
            this.textBoxIBAN.Name = "textBoxIBAN";
            this.textBoxIBAN.Size = new System.Drawing.Size(154, 20);
            this.textBoxIBAN.TabIndex = 110;
            this.textBoxIBAN.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxIBAN.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // labelIBAN
            // 
            this.labelIBAN.AutoSize = true;
            this.labelIBAN.Location = new System.Drawing.Point(6, 48);
            this.labelIBAN.Name = "labelIBAN";
            this.labelIBAN.Size = new System.Drawing.Size(32, 13);
            this.labelIBAN.TabIndex = 111;
            this.labelIBAN.Text = "IBAN";
            // 
            // checkBoxFskatt
            // 
            this.checkBoxFskatt.AutoSize = true;
            this.checkBoxFskatt.Location = new System.Drawing.Point(470, 56);
            this.checkBoxFskatt.Name = "checkBoxFskatt";
            this.checkBoxFskatt.Size = new System.Drawing.Size(124, 17);
            this.checkBoxFskatt.TabIndex = 113;
            this.checkBoxFskatt.Text = "'Godkänd för F-skatt'";
            this.checkBoxFskatt.UseVisualStyleBackColor = true;
            this.checkBoxFskatt.CheckedChanged += new System.EventHandler(this.checkBoxFskatt_CheckedChanged);
            // 
            // Company
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(955, 600);
            this.Controls.Add(this.checkBoxFskatt);
            this.Controls.Add(this.groupBoxBankAccount);
            this.Controls.Add(this.textBoxVatNumber);
            this.Controls.Add(this.labelVatNumber);
            this.Controls.Add(this.textBoxDomicile);
            this.Controls.Add(this.labelDomicile);
            this.Controls.Add(this.textBoxPlusGiro);
            this.Controls.Add(this.labelPlusGiro);
            this.Controls.Add(this.textBoxBankgiro);
            this.Controls.Add(this.labelBankgiro);
            this.Controls.Add(this.textBoxWeb);
            this.Controls.Add(this.labelWeb);
            this.Controls.Add(this.textBoxFax);
            this.Controls.Add(this.labelFax);
            this.Controls.Add(this.textBoxPhone);
            this.Controls.Add(this.labelPhone);
            this.Controls.Add(this.textBoxEmail);
            this.Controls.Add(this.labelEmail);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.tabControlMain);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonNew);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.textBoxNumber);
            this.Controls.Add(this.comboBoxCountry);
            this.Controls.Add(this.textBoxCity);
            this.Controls.Add(this.textBoxZipCode);
            this.Controls.Add(this.textBoxAddress2);
            this.Controls.Add(this.textBoxAddress1);
            this.Controls.Add(this.labelCustomerCountry);
            this.Controls.Add(this.labelCustomerCity);
            this.Controls.Add(this.labelCustomerZipCode);
            this.Controls.Add(this.labelCustomerAddress2);
            this.Controls.Add(this.labelCustomerAddress1);
            this.Controls.Add(this.labelCustomerName);
            this.Controls.Add(this.labelCustomerOrganisationNumber);
            this.Controls.Add(this.listViewCompany);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(971, 638);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(971, 638);
            this.Name = "Company";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Företag";
            this.Activated += new System.EventHandler(this.Company_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Company_FormClosing);
            this.Load += new System.EventHandler(this.Company_Load);
            this.tabControlMain.ResumeLayout(false);
            this.tabPageReference.ResumeLayout(false);
            this.tabPageReference.PerformLayout();
            this.tabPageBill.ResumeLayout(false);
            this.tabPageBill.PerformLayout();
            this.groupBoxBankAccount.ResumeLayout(false);
            this.groupBoxBankAccount.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
