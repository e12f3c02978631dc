using System.Windows.Forms;
namespace Ekonomi
{
    public partial class UserSettings : Form
    {
        private void InitializeComponent()
        {
            this.groupBoxVerification = new System.Windows.Forms.GroupBox();
            this.comboBoxVerificationDelete = new System.Windows.Forms.ComboBox();
            this.comboBoxVerificationSaveChanges = new System.Windows.Forms.ComboBox();
            this.comboBoxVerificationSaveNew = new System.Windows.Forms.ComboBox();
            this.comboBoxVerificationRead = new System.Windows.Forms.ComboBox();
            this.labelVerificationDelete = new System.Windows.Forms.Label();
            this.labelVerificationSaveChanges = new System.Windows.Forms.Label();
            this.labelVerificationSaveNew = new System.Windows.Forms.Label();
            this.labelVerificationRead = new System.Windows.Forms.Label();
            this.groupBoxPayment = new System.Windows.Forms.GroupBox();
            this.numericUpDownPaymentMaxSearchResults = new System.Windows.Forms.NumericUpDown();
            this.labelPaymentMaxSearchResults = new System.Windows.Forms.Label();
            this.comboBoxPaymentDelete = new System.Windows.Forms.ComboBox();
            this.comboBoxPaymentSaveChanges = new System.Windows.Forms.ComboBox();
            this.comboBoxPaymentSaveNew = new System.Windows.Forms.ComboBox();
            this.comboBoxPaymentRead = new System.Windows.Forms.ComboBox();
            this.labelPaymentDelete = new System.Windows.Forms.Label();
            this.labelPaymentSaveChanges = new System.Windows.Forms.Label();
            this.labelPaymentSaveNew = new System.Windows.Forms.Label();
            this.labelPaymentRead = new System.Windows.Forms.Label();
            this.groupBoxBill = new System.Windows.Forms.GroupBox();
            this.numericUpDownBillMaxSearchResults = new System.Windows.Forms.NumericUpDown();
            this.labelBillMaxSearchResults = new System.Windows.Forms.Label();
            this.comboBoxBillDelete = new System.Windows.Forms.ComboBox();
            this.comboBoxBillSaveChanges = new System.Windows.Forms.ComboBox();
            this.comboBoxBillSaveNew = new System.Windows.Forms.ComboBox();
            this.comboBoxBillRead = new System.Windows.Forms.ComboBox();
            this.labelBillDelete = new System.Windows.Forms.Label();
            this.labelBillSaveChanges = new System.Windows.Forms.Label();
            this.labelBillSaveNew = new System.Windows.Forms.Label();
            this.labelBillRead = new System.Windows.Forms.Label();
            this.groupBoxOrder = new System.Windows.Forms.GroupBox();
            this.numericUpDownOrderMaxSearchResults = new System.Windows.Forms.NumericUpDown();
            this.labelMaxOrderSearchResults = new System.Windows.Forms.Label();
            this.comboBoxOrderDelete = new System.Windows.Forms.ComboBox();
            this.comboBoxOrderSaveChanges = new System.Windows.Forms.ComboBox();
            this.comboBoxOrderSaveNew = new System.Windows.Forms.ComboBox();
            this.comboBoxOrderRead = new System.Windows.Forms.ComboBox();
            this.labelOrderDelete = new System.Windows.Forms.Label();
            this.labelOrderSaveChanges = new System.Windows.Forms.Label();
            this.labelOrderSaveNew = new System.Windows.Forms.Label();
            this.labelOrderRead = new System.Windows.Forms.Label();
            this.groupBoxTemplate = new System.Windows.Forms.GroupBox();
            this.comboBoxTemplateDelete = new System.Windows.Forms.ComboBox();
            this.comboBoxTemplateSaveChanges = new System.Windows.Forms.ComboBox();
            this.comboBoxTemplateSaveNew = new System.Windows.Forms.ComboBox();
            this.comboBoxTemplateRead = new System.Windows.Forms.ComboBox();
            this.labelTemplateDelete = new System.Windows.Forms.Label();
            this.labelTemplateSaveChanges = new System.Windows.Forms.Label();
            this.labelTemplateSaveNew = new System.Windows.Forms.Label();
            this.labelTemplateRead = new System.Windows.Forms.Label();
            this.groupBoxCustomer = new System.Windows.Forms.GroupBox();
            this.numericUpDownCustomerMaxSearchResults = new System.Windows.Forms.NumericUpDown();
            this.labelCustomerMaxSearchResults = new System.Windows.Forms.Label();
            this.comboBoxCustomerDelete = new System.Windows.Forms.ComboBox();
            this.comboBoxCustomerSaveChanges = new System.Windows.Forms.ComboBox();
            this.comboBoxCustomerSaveNew = new System.Windows.Forms.ComboBox();
            this.comboBoxCustomerRead = new System.Windows.Forms.ComboBox();
            this.labelCustomerDelete = new System.Windows.Forms.Label();
            this.labelCustomerSaveChanges = new System.Windows.Forms.Label();
            this.labelCustomerSaveNew = new System.Windows.Forms.Label();
            this.labelCustomerRead = new System.Windows.Forms.Label();
            this.groupBoxInformation = new System.Windows.Forms.GroupBox();
            this.comboBoxPasswordCriteria = new System.Windows.Forms.ComboBox();
            this.labelPasswordCriteria = new System.Windows.Forms.Label();
            this.comboBoxRole = new System.Windows.Forms.ComboBox();
            this.labelRole = new System.Windows.Forms.Label();
            this.checkBoxPassword = new System.Windows.Forms.CheckBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.textBoxFullName = new System.Windows.Forms.TextBox();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.labelFullName = new System.Windows.Forms.Label();
            this.labelUserName = new System.Windows.Forms.Label();
            this.listViewUser = new System.Windows.Forms.ListView();
            this.buttonNew = new System.Windows.Forms.Button();
            this.buttonCopy = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tabPageUser = new System.Windows.Forms.TabPage();
            this.groupBoxTicket = new System.Windows.Forms.GroupBox();
            this.comboBoxTicketDelete = new System.Windows.Forms.ComboBox();
            this.comboBoxTicketSaveChanges = new System.Windows.Forms.ComboBox();
            this.comboBoxTicketSaveNew = new System.Windows.Forms.ComboBox();
            this.comboBoxTicketRead = new System.Windows.Forms.ComboBox();
            this.labelTicketDelete = new System.Windows.Forms.Label();
            this.labelTicketSaveChanges = new System.Windows.Forms.Label();
            this.labelTicketSaveNew = new System.Windows.Forms.Label();
            this.labelTicketRead = new System.Windows.Forms.Label();
            this.groupBoxCompany = new System.Windows.Forms.GroupBox();
            this.comboBoxCompanyDelete = new System.Windows.Forms.ComboBox();
            this.comboBoxCompanySaveChanges = new System.Windows.Forms.ComboBox();
            this.comboBoxCompanySaveNew = new System.Windows.Forms.ComboBox();
            this.comboBoxCompanyRead = new System.Windows.Forms.ComboBox();
            this.labelCompanyDelete = new System.Windows.Forms.Label();
            this.labelCompanySaveChanges = new System.Windows.Forms.Label();
            this.labelCompanySaveNew = new System.Windows.Forms.Label();
            this.labelCompanyRead = new System.Windows.Forms.Label();
            this.tabPageDatabase = new System.Windows.Forms.TabPage();
            this.buttonDatabaseTest = new System.Windows.Forms.Button();
            this.checkBoxDatabaseUserInstance = new System.Windows.Forms.CheckBox();
            this.checkBoxDatabaseIntegratedSecurity = new System.Windows.Forms.CheckBox();
            this.comboBoxDatabaseDataSource = new System.Windows.Forms.ComboBox();
            this.buttonDatabaseOpen = new System.Windows.Forms.Button();
            this.labelDatabaseDataSource = new System.Windows.Forms.Label();
            this.comboBoxDatabaseTimeOut = new System.Windows.Forms.ComboBox();
            this.labelDatabaseTimeOut = new System.Windows.Forms.Label();
            this.buttonDatabaseImport = new System.Windows.Forms.Button();
            this.textBoxDatabaseFileName = new System.Windows.Forms.TextBox();
            this.labelDatabaseFileName = new System.Windows.Forms.Label();
            this.labelDatabaseName = new System.Windows.Forms.Label();
            this.textBoxDatabaseName = new System.Windows.Forms.TextBox();
            this.buttonDatabaseDelete = new System.Windows.Forms.Button();
            this.buttonDatabaseNew = new System.Windows.Forms.Button();
            this.listViewDatabase = new System.Windows.Forms.ListView();
            this.tabPageBackup = new System.Windows.Forms.TabPage();
            this.groupBoxBackupUser = new System.Windows.Forms.GroupBox();
            this.labelBackupUser2 = new System.Windows.Forms.Label();
            this.labelBackupUser1 = new System.Windows.Forms.Label();
            this.buttonBackupUserRemove = new System.Windows.Forms.Button();
            this.buttonBackupUserAdd = new System.Windows.Forms.Button();
            this.listViewBackupUserRemoved = new System.Windows.Forms.ListView();
            this.listViewBackupUserAdded = new System.Windows.Forms.ListView();
            this.groupBoxBackup = new System.Windows.Forms.GroupBox();
            this.buttonBackup = new System.Windows.Forms.Button();
            this.textBoxBackupName = new System.Windows.Forms.TextBox();
            this.labelBackupName = new System.Windows.Forms.Label();
            this.buttonBackupOpen = new System.Windows.Forms.Button();
            this.checkBoxBackupUsers = new System.Windows.Forms.CheckBox();
            this.checkBoxBackupSettings = new System.Windows.Forms.CheckBox();
            this.checkBoxBackupDatabase = new System.Windows.Forms.CheckBox();
            this.checkBoxBackupOverwrite = new System.Windows.Forms.CheckBox();
            this.comboBoxBackupFrequency = new System.Windows.Forms.ComboBox();
            this.labelBackupFrequency = new System.Windows.Forms.Label();
            this.textBoxBackupFolder = new System.Windows.Forms.TextBox();
            this.labelBackupFolder = new System.Windows.Forms.Label();
            this.comboBoxBackupDatabase = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxBackupMessage = new System.Windows.Forms.ComboBox();
            this.buttonBackupDelete = new System.Windows.Forms.Button();
            this.buttonBackupNew = new System.Windows.Forms.Button();
            this.listViewBackup = new System.Windows.Forms.ListView();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBoxVerification.SuspendLayout();
            this.groupBoxPayment.SuspendLayout();
            this.numericUpDownPaymentMaxSearchResults.BeginInit();
            this.groupBoxBill.SuspendLayout();
            this.numericUpDownBillMaxSearchResults.BeginInit();
            this.groupBoxOrder.SuspendLayout();
            this.numericUpDownOrderMaxSearchResults.BeginInit();
            this.groupBoxTemplate.SuspendLayout();
            this.groupBoxCustomer.SuspendLayout();
            this.numericUpDownCustomerMaxSearchResults.BeginInit();
            this.groupBoxInformation.SuspendLayout();
            this.tabControlMain.SuspendLayout();
            this.tabPageUser.SuspendLayout();
            this.groupBoxTicket.SuspendLayout();
            this.groupBoxCompany.SuspendLayout();
            this.tabPageDatabase.SuspendLayout();
            this.tabPageBackup.SuspendLayout();
            this.groupBoxBackupUser.SuspendLayout();
            this.groupBoxBackup.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxVerification
            // 
            this.groupBoxVerification.Controls.Add(this.comboBoxVerificationDelete);
            this.groupBoxVerification.Controls.Add(this.comboBoxVerificationSaveChanges);
            this.groupBoxVerification.Controls.Add(this.comboBoxVerificationSaveNew);
            this.groupBoxVerification.Controls.Add(this.comboBoxVerificationRead);
            this.groupBoxVerification.Controls.Add(this.labelVerificationDelete);
            this.groupBoxVerification.Controls.Add(this.labelVerificationSaveChanges);
            this.groupBoxVerification.Controls.Add(this.labelVerificationSaveNew);
            this.groupBoxVerification.Controls.Add(this.labelVerificationRead);
            this.groupBoxVerification.Location = new System.Drawing.Point(421, 357);
            this.groupBoxVerification.Name = "groupBoxVerification";
            this.groupBoxVerification.Size = new System.Drawing.Size(282, 75);
            this.groupBoxVerification.TabIndex = 15;
            this.groupBoxVerification.TabStop = false;
            this.groupBoxVerification.Text = "Verifikationer";
            // 
            // comboBoxVerificationDelete
            // 
            this.comboBoxVerificationDelete.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVerificationDelete.FormattingEnabled = true;
            this.comboBoxVerificationDelete.Location = new System.Drawing.Point(195, 43);
            this.comboBoxVerificationDelete.Name = "comboBoxVerificationDelete";
            this.comboBoxVerificationDelete.Size = new System.Drawing.Size(81, 21);
            this.comboBoxVerificationDelete.TabIndex = 7;
            this.comboBoxVerificationDelete.SelectionChangeCommitted += new System.EventHandler(this.comboBoxVerificationDelete_SelectionChangeCommitted);
            // 
            // comboBoxVerificationSaveChanges
            // 
            this.comboBoxVerificationSaveChanges.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVerificationSaveChanges.FormattingEnabled = true;
            this.comboBoxVerificationSaveChanges.Location = new System.Drawing.Point(195, 18);
            this.comboBoxVerificationSaveChanges.Name = "comboBoxVerificationSaveChanges";
            this.comboBoxVerificationSaveChanges.Size = new System.Drawing.Size(81, 21);
            this.comboBoxVerificationSaveChanges.TabIndex = 6;
            this.comboBoxVerificationSaveChanges.SelectionChangeCommitted += new System.EventHandler(this.comboBoxVerificationSaveChanges_SelectionChangeCommitted);
            // 
            // comboBoxVerificationSaveNew
            // 
            this.comboBoxVerificationSaveNew.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVerificationSaveNew.FormattingEnabled = true;
            this.comboBoxVerificationSaveNew.Location = new System.Drawing.Point(61, 43);
            this.comboBoxVerificationSaveNew.Name = "comboBoxVerificationSaveNew";
            this.comboBoxVerificationSaveNew.Size = new System.Drawing.Size(81, 21);
            this.comboBoxVerificationSaveNew.TabIndex = 5;
            this.comboBoxVerificationSaveNew.SelectionChangeCommitted += new System.EventHandler(this.comboBoxVerificationSaveNew_SelectionChangeCommitted);
            // 
            // comboBoxVerificationRead
            // 
            this.comboBoxVerificationRead.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVerificationRead.FormattingEnabled = true;
            this.comboBoxVerificationRead.Location = new System.Drawing.Point(61, 18);
            this.comboBoxVerificationRead.Name = "comboBoxVerificationRead";
            this.comboBoxVerificationRead.Size = new System.Drawing.Size(81, 21);
            this.comboBoxVerificationRead.TabIndex = 4;
            this.comboBoxVerificationRead.SelectionChangeCommitted += new System.EventHandler(this.comboBoxVerificationRead_SelectionChangeCommitted);
            // 
            // labelVerificationDelete
            // 
            this.labelVerificationDelete.AutoSize = true;
            this.labelVerificationDelete.Location = new System.Drawing.Point(148, 46);
            this.labelVerificationDelete.Name = "labelVerificationDelete";
            this.labelVerificationDelete.Size = new System.Drawing.Size(41, 13);
            this.labelVerificationDelete.TabIndex = 3;
            this.labelVerificationDelete.Text = "Ta bort";
            // 
            // labelVerificationSaveChanges
            // 
            this.labelVerificationSaveChanges.AutoSize = true;
            this.labelVerificationSaveChanges.Location = new System.Drawing.Point(148, 21);
            this.labelVerificationSaveChanges.Name = "labelVerificationSaveChanges";
            this.labelVerificationSaveChanges.Size = new System.Drawing.Size(35, 13);
            this.labelVerificationSaveChanges.TabIndex = 2;
            this.labelVerificationSaveChanges.Text = "Ändra";
            // 
            // labelVerificationSaveNew
            // 
            this.labelVerificationSaveNew.AutoSize = true;
            this.labelVerificationSaveNew.Location = new System.Drawing.Point(6, 46);
            this.labelVerificationSaveNew.Name = "labelVerificationSaveNew";
            this.labelVerificationSaveNew.Size = new System.Drawing.Size(49, 13);
            this.labelVerificationSaveNew.TabIndex = 1;
            this.labelVerificationSaveNew.Text = "Lägga till";
            // 
            // labelVerificationRead
            // 
            this.labelVerificationRead.AutoSize = true;
            this.labelVerificationRead.Location = new System.Drawing.Point(6, 21);
            this.labelVerificationRead.Name = "labelVerificationRead";
            this.labelVerificationRead.Size = new System.Drawing.Size(30, 13);
            this.labelVerificationRead.TabIndex = 0;
            this.labelVerificationRead.Text = "Läsa";
            // 
            // groupBoxPayment
            // 
            this.groupBoxPayment.Controls.Add(this.numericUpDownPaymentMaxSearchResults);
            this.groupBoxPayment.Controls.Add(this.labelPaymentMaxSearchResults);
            this.groupBoxPayment.Controls.Add(this.comboBoxPaymentDelete);
            this.groupBoxPayment.Controls.Add(this.comboBoxPaymentSaveChanges);
            this.groupBoxPayment.Controls.Add(this.comboBoxPaymentSaveNew);
            this.groupBoxPayment.Controls.Add(this.comboBoxPaymentRead);
            this.groupBoxPayment.Controls.Add(this.labelPaymentDelete);
            this.groupBoxPayment.Controls.Add(this.labelPaymentSaveChanges);
            this.groupBoxPayment.Controls.Add(this.labelPaymentSaveNew);
            this.groupBoxPayment.Controls.Add(this.labelPaymentRead);
            this.groupBoxPayment.Location = new System.Drawing.Point(421, 258);
            this.groupBoxPayment.Name = "groupBoxPayment";
            this.groupBoxPayment.Size = new System.Drawing.Size(282, 93);
            this.groupBoxPayment.TabIndex = 17;
            this.groupBoxPayment.TabStop = false;
            this.groupBoxPayment.Text = "Inbetalningar";
            // 
            // numericUpDownPaymentMaxSearchResults
            // 
            this.numericUpDownPaymentMaxSearchResults.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownPaymentMaxSearchResults.Location = new System.Drawing.Point(140, 66);
            this.numericUpDownPaymentMaxSearchResults.Maximum = new decimal(new int[] {
            32766,
            0,
            0,
            0});
            this.numericUpDownPaymentMaxSearchResults.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownPaymentMaxSearchResults.Name = "numericUpDownPaymentMaxSearchResults";
            this.numericUpDownPaymentMaxSearchResults.Size = new System.Drawing.Size(69, 20);
            this.numericUpDownPaymentMaxSearchResults.TabIndex = 10;
            this.numericUpDownPaymentMaxSearchResults.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // labelPaymentMaxSearchResults
            // 
            this.labelPaymentMaxSearchResults.AutoSize = true;
            this.labelPaymentMaxSearchResults.Location = new System.Drawing.Point(6, 68);
            this.labelPaymentMaxSearchResults.Name = "labelPaymentMaxSearchResults";
            this.labelPaymentMaxSearchResults.Size = new System.Drawing.Size(128, 13);
            this.labelPaymentMaxSearchResults.TabIndex = 8;
            this.labelPaymentMaxSearchResults.Text = "Maximalt antal sökresultat";
            // 
            // comboBoxPaymentDelete
            // 
            this.comboBoxPaymentDelete.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPaymentDelete.FormattingEnabled = true;
            this.comboBoxPaymentDelete.Location = new System.Drawing.Point(195, 42);
            this.comboBoxPaymentDelete.Name = "comboBoxPaymentDelete";
            this.comboBoxPaymentDelete.Size = new System.Drawing.Size(81, 21);
            this.comboBoxPaymentDelete.TabIndex = 7;
            this.comboBoxPaymentDelete.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPaymentDelete_SelectionChangeCommitted);
            // 
            // comboBoxPaymentSaveChanges
            // 
            this.comboBoxPaymentSaveChanges.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPaymentSaveChanges.FormattingEnabled = true;
            this.comboBoxPaymentSaveChanges.Location = new System.Drawing.Point(195, 17);
            this.comboBoxPaymentSaveChanges.Name = "comboBoxPaymentSaveChanges";
            this.comboBoxPaymentSaveChanges.Size = new System.Drawing.Size(81, 21);
            this.comboBoxPaymentSaveChanges.TabIndex = 6;
            this.comboBoxPaymentSaveChanges.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPaymentSaveChanges_SelectionChangeCommitted);
            // 
            // comboBoxPaymentSaveNew
            // 
            this.comboBoxPaymentSaveNew.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPaymentSaveNew.FormattingEnabled = true;
            this.comboBoxPaymentSaveNew.Location = new System.Drawing.Point(61, 42);
            this.comboBoxPaymentSaveNew.Name = "comboBoxPaymentSaveNew";
            this.comboBoxPaymentSaveNew.Size = new System.Drawing.Size(81, 21);
            this.comboBoxPaymentSaveNew.TabIndex = 5;
            this.comboBoxPaymentSaveNew.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPaymentSaveNew_SelectionChangeCommitted);
            // 
            // comboBoxPaymentRead
            // 
            this.comboBoxPaymentRead.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPaymentRead.FormattingEnabled = true;
            this.comboBoxPaymentRead.Location = new System.Drawing.Point(61, 17);
            this.comboBoxPaymentRead.Name = "comboBoxPaymentRead";
            this.comboBoxPaymentRead.Size = new System.Drawing.Size(81, 21);
            this.comboBoxPaymentRead.TabIndex = 4;
            this.comboBoxPaymentRead.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPaymentRead_SelectionChangeCommitted);
            // 
            // labelPaymentDelete
            // 
            this.labelPaymentDelete.AutoSize = true;
            this.labelPaymentDelete.Location = new System.Drawing.Point(148, 45);
            this.labelPaymentDelete.Name = "labelPaymentDelete";
            this.labelPaymentDelete.Size = new System.Drawing.Size(41, 13);
            this.labelPaymentDelete.TabIndex = 3;
            this.labelPaymentDelete.Text = "Ta bort";
            // 
            // labelPaymentSaveChanges
            // 
            this.labelPaymentSaveChanges.AutoSize = true;
            this.labelPaymentSaveChanges.Location = new System.Drawing.Point(148, 20);
            this.labelPaymentSaveChanges.Name = "labelPaymentSaveChanges";
            this.labelPaymentSaveChanges.Size = new System.Drawing.Size(35, 13);
            this.labelPaymentSaveChanges.TabIndex = 2;
            this.labelPaymentSaveChanges.Text = "Ändra";
            // 
            // labelPaymentSaveNew
            // 
            this.labelPaymentSaveNew.AutoSize = true;
            this.labelPaymentSaveNew.Location = new System.Drawing.Point(6, 45);
            this.labelPaymentSaveNew.Name = "labelPaymentSaveNew";
            this.labelPaymentSaveNew.Size = new System.Drawing.Size(49, 13);
            this.labelPaymentSaveNew.TabIndex = 1;
            this.labelPaymentSaveNew.Text = "Lägga till";
            // 
            // labelPaymentRead
            // 
            this.labelPaymentRead.AutoSize = true;
            this.labelPaymentRead.Location = new System.Drawing.Point(6, 20);
            this.labelPaymentRead.Name = "labelPaymentRead";
            this.labelPaymentRead.Size = new System.Drawing.Size(30, 13);
            this.labelPaymentRead.TabIndex = 0;
            this.labelPaymentRead.Text = "Läsa";
            // 
            // groupBoxBill
            // 
            this.groupBoxBill.Controls.Add(this.numericUpDownBillMaxSearchResults);
            this.groupBoxBill.Controls.Add(this.labelBillMaxSearchResults);
            this.groupBoxBill.Controls.Add(this.comboBoxBillDelete);
            this.groupBoxBill.Controls.Add(this.comboBoxBillSaveChanges);
            this.groupBoxBill.Controls.Add(this.comboBoxBillSaveNew);
            this.groupBoxBill.Controls.Add(this.comboBoxBillRead);
            this.groupBoxBill.Controls.Add(this.labelBillDelete);
            this.groupBoxBill.Controls.Add(this.labelBillSaveChanges);
            this.groupBoxBill.Controls.Add(this.labelBillSaveNew);
            this.groupBoxBill.Controls.Add(this.labelBillRead);
            this.groupBoxBill.Location = new System.Drawing.Point(421, 159);
            this.groupBoxBill.Name = "groupBoxBill";
            this.groupBoxBill.Size = new System.Drawing.Size(282, 93);
            this.groupBoxBill.TabIndex = 14;
            this.groupBoxBill.TabStop = false;
            this.groupBoxBill.Text = "Fakturor";
            // 
            // numericUpDownBillMaxSearchResults
            // 
            this.numericUpDownBillMaxSearchResults.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownBillMaxSearchResults.Location = new System.Drawing.Point(140, 66);
            this.numericUpDownBillMaxSearchResults.Maximum = new decimal(new int[] {
            32766,
            0,
            0,
            0});
            this.numericUpDownBillMaxSearchResults.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownBillMaxSearchResults.Name = "numericUpDownBillMaxSearchResults";
            this.numericUpDownBillMaxSearchResults.Size = new System.Drawing.Size(69, 20);
            this.numericUpDownBillMaxSearchResults.TabIndex = 10;
            this.numericUpDownBillMaxSearchResults.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // labelBillMaxSearchResults
            // 
            this.labelBillMaxSearchResults.AutoSize = true;
            this.labelBillMaxSearchResults.Location = new System.Drawing.Point(6, 68);
            this.labelBillMaxSearchResults.Name = "labelBillMaxSearchResults";
            this.labelBillMaxSearchResults.Size = new System.Drawing.Size(128, 13);
            this.labelBillMaxSearchResults.TabIndex = 8;
            this.labelBillMaxSearchResults.Text = "Maximalt antal sökresultat";
            // 
            // comboBoxBillDelete
            // 
            this.comboBoxBillDelete.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBillDelete.FormattingEnabled = true;
            this.comboBoxBillDelete.Location = new System.Drawing.Point(190, 42);
            this.comboBoxBillDelete.Name = "comboBoxBillDelete";
            this.comboBoxBillDelete.Size = new System.Drawing.Size(86, 21);
            this.comboBoxBillDelete.TabIndex = 7;
            this.comboBoxBillDelete.SelectionChangeCommitted += new System.EventHandler(this.comboBoxBillDelete_SelectionChangeCommitted);
            // 
            // comboBoxBillSaveChanges
            // 
            this.comboBoxBillSaveChanges.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBillSaveChanges.FormattingEnabled = true;
            this.comboBoxBillSaveChanges.Location = new System.Drawing.Point(189, 17);
            this.comboBoxBillSaveChanges.Name = "comboBoxBillSaveChanges";
            this.comboBoxBillSaveChanges.Size = new System.Drawing.Size(87, 21);
            this.comboBoxBillSaveChanges.TabIndex = 6;
            this.comboBoxBillSaveChanges.SelectionChangeCommitted += new System.EventHandler(this.comboBoxBillSaveChanges_SelectionChangeCommitted);
            // 
            // comboBoxBillSaveNew
            // 
            this.comboBoxBillSaveNew.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBillSaveNew.FormattingEnabled = true;
            this.comboBoxBillSaveNew.Location = new System.Drawing.Point(61, 42);
            this.comboBoxBillSaveNew.Name = "comboBoxBillSaveNew";
            this.comboBoxBillSaveNew.Size = new System.Drawing.Size(81, 21);
            this.comboBoxBillSaveNew.TabIndex = 5;
            this.comboBoxBillSaveNew.SelectionChangeCommitted += new System.EventHandler(this.comboBoxBillSaveNew_SelectionChangeCommitted);
            // 
            // comboBoxBillRead
            // 
            this.comboBoxBillRead.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBillRead.FormattingEnabled = true;
            this.comboBoxBillRead.Location = new System.Drawing.Point(61, 17);
            this.comboBoxBillRead.Name = "comboBoxBillRead";
            this.comboBoxBillRead.Size = new System.Drawing.Size(81, 21);
            this.comboBoxBillRead.TabIndex = 4;
            this.comboBoxBillRead.SelectionChangeCommitted += new System.EventHandler(this.comboBoxBillRead_SelectionChangeCommitted);
            // 
            // labelBillDelete
            // 
            this.labelBillDelete.AutoSize = true;
            this.labelBillDelete.Location = new System.Drawing.Point(148, 45);
            this.labelBillDelete.Name = "labelBillDelete";
            this.labelBillDelete.Size = new System.Drawing.Size(41, 13);
            this.labelBillDelete.TabIndex = 3;
            this.labelBillDelete.Text = "Ta bort";
            // 
            // labelBillSaveChanges
            // 
            this.labelBillSaveChanges.AutoSize = true;
            this.labelBillSaveChanges.Location = new System.Drawing.Point(148, 20);
            this.labelBillSaveChanges.Name = "labelBillSaveChanges";
            this.labelBillSaveChanges.Size = new System.Drawing.Size(35, 13);
            this.labelBillSaveChanges.TabIndex = 2;
            this.labelBillSaveChanges.Text = "Ändra";
            // 
            // labelBillSaveNew
            // 
            this.labelBillSaveNew.AutoSize = true;
            this.labelBillSaveNew.Location = new System.Drawing.Point(6, 45);
            this.labelBillSaveNew.Name = "labelBillSaveNew";
            this.labelBillSaveNew.Size = new System.Drawing.Size(49, 13);
            this.labelBillSaveNew.TabIndex = 1;
            this.labelBillSaveNew.Text = "Lägga till";
            // 
            // labelBillRead
            // 
            this.labelBillRead.AutoSize = true;
            this.labelBillRead.Location = new System.Drawing.Point(6, 20);
            this.labelBillRead.Name = "labelBillRead";
            this.labelBillRead.Size = new System.Drawing.Size(30, 13);
            this.labelBillRead.TabIndex = 0;
            this.labelBillRead.Text = "Läsa";
            // 
            // groupBoxOrder
            // 
            this.groupBoxOrder.Controls.Add(this.numericUpDownOrderMaxSearchResults);
            this.groupBoxOrder.Controls.Add(this.labelMaxOrderSearchResults);
            this.groupBoxOrder.Controls.Add(this.comboBoxOrderDelete);
            this.groupBoxOrder.Controls.Add(this.comboBoxOrderSaveChanges);
            this.groupBoxOrder.Controls.Add(this.comboBoxOrderSaveNew);
            this.groupBoxOrder.Controls.Add(this.comboBoxOrderRead);
            this.groupBoxOrder.Controls.Add(this.labelOrderDelete);
            this.groupBoxOrder.Controls.Add(this.labelOrderSaveChanges);
            this.groupBoxOrder.Controls.Add(this.labelOrderSaveNew);
            this.groupBoxOrder.Controls.Add(this.labelOrderRead);
            this.groupBoxOrder.Location = new System.Drawing.Point(133, 258);
            this.groupBoxOrder.Name = "groupBoxOrder";
            this.groupBoxOrder.Size = new System.Drawing.Size(282, 93);
            this.groupBoxOrder.TabIndex = 16;
            this.groupBoxOrder.TabStop = false;
            this.groupBoxOrder.Text = "Order och Avtal";
            // 
            // numericUpDownOrderMaxSearchResults
            // 
            this.numericUpDownOrderMaxSearchResults.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownOrderMaxSearchResults.Location = new System.Drawing.Point(140, 66);
            this.numericUpDownOrderMaxSearchResults.Maximum = new decimal(new int[] {
            32766,
            0,
            0,
            0});
            this.numericUpDownOrderMaxSearchResults.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownOrderMaxSearchResults.Name = "numericUpDownOrderMaxSearchResults";
            this.numericUpDownOrderMaxSearchResults.Size = new System.Drawing.Size(69, 20);
            this.numericUpDownOrderMaxSearchResults.TabIndex = 10;
            this.numericUpDownOrderMaxSearchResults.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // labelMaxOrderSearchResults
            // 
            this.labelMaxOrderSearchResults.AutoSize = true;
            this.labelMaxOrderSearchResults.Location = new System.Drawing.Point(6, 68);
            this.labelMaxOrderSearchResults.Name = "labelMaxOrderSearchResults";
            this.labelMaxOrderSearchResults.Size = new System.Drawing.Size(128, 13);
            this.labelMaxOrderSearchResults.TabIndex = 8;
            this.labelMaxOrderSearchResults.Text = "Maximalt antal sökresultat";
            // 
            // comboBoxOrderDelete
            // 
            this.comboBoxOrderDelete.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOrderDelete.FormattingEnabled = true;
            this.comboBoxOrderDelete.Location = new System.Drawing.Point(195, 42);
            this.comboBoxOrderDelete.Name = "comboBoxOrderDelete";
            this.comboBoxOrderDelete.Size = new System.Drawing.Size(81, 21);
            this.comboBoxOrderDelete.TabIndex = 7;
            this.comboBoxOrderDelete.SelectionChangeCommitted += new System.EventHandler(this.comboBoxOrderDelete_SelectionChangeCommitted);
            // 
            // comboBoxOrderSaveChanges
            // 
            this.comboBoxOrderSaveChanges.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOrderSaveChanges.FormattingEnabled = true;
            this.comboBoxOrderSaveChanges.Location = new System.Drawing.Point(195, 17);
            this.comboBoxOrderSaveChanges.Name = "comboBoxOrderSaveChanges";
            this.comboBoxOrderSaveChanges.Size = new System.Drawing.Size(81, 21);
            this.comboBoxOrderSaveChanges.TabIndex = 6;
            this.comboBoxOrderSaveChanges.SelectionChangeCommitted += new System.EventHandler(this.comboBoxOrderSaveChanges_SelectionChangeCommitted);
            // 
            // comboBoxOrderSaveNew
            // 
            this.comboBoxOrderSaveNew.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOrderSaveNew.FormattingEnabled = true;
            this.comboBoxOrderSaveNew.Location = new System.Drawing.Point(61, 42);
            this.comboBoxOrderSaveNew.Name = "comboBoxOrderSaveNew";
            this.comboBoxOrderSaveNew.Size = new System.Drawing.Size(81, 21);
            this.comboBoxOrderSaveNew.TabIndex = 5;
            this.comboBoxOrderSaveNew.SelectionChangeCommitted += new System.EventHandler(this.comboBoxOrderSaveNew_SelectionChangeCommitted);
            // 
            // comboBoxOrderRead
            // 
            this.comboBoxOrderRead.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOrderRead.FormattingEnabled = true;
            this.comboBoxOrderRead.Location = new System.Drawing.Point(61, 17);
            this.comboBoxOrderRead.Name = "comboBoxOrderRead";
            this.comboBoxOrderRead.Size = new System.Drawing.Size(81, 21);
            this.comboBoxOrderRead.TabIndex = 4;
            this.comboBoxOrderRead.SelectionChangeCommitted += new System.EventHandler(this.comboBoxOrderRead_SelectionChangeCommitted);
            // 
            // labelOrderDelete
            // 
            this.labelOrderDelete.AutoSize = true;
            this.labelOrderDelete.Location = new System.Drawing.Point(148, 45);
            this.labelOrderDelete.Name = "labelOrderDelete";
            this.labelOrderDelete.Size = new System.Drawing.Size(41, 13);
            this.labelOrderDelete.TabIndex = 3;
            this.labelOrderDelete.Text = "Ta bort";
            // 
            // labelOrderSaveChanges
            // 
            this.labelOrderSaveChanges.AutoSize = true;
            this.labelOrderSaveChanges.Location = new System.Drawing.Point(148, 20);
            this.labelOrderSaveChanges.Name = "labelOrderSaveChanges";
            this.labelOrderSaveChanges.Size = new System.Drawing.Size(35, 13);
            this.labelOrderSaveChanges.TabIndex = 2;
            this.labelOrderSaveChanges.Text = "Ändra";
            // 
            // labelOrderSaveNew
            // 
            this.labelOrderSaveNew.AutoSize = true;
            this.labelOrderSaveNew.Location = new System.Drawing.Point(6, 45);
            this.labelOrderSaveNew.Name = "labelOrderSaveNew";
            this.labelOrderSaveNew.Size = new System.Drawing.Size(49, 13);
            this.labelOrderSaveNew.TabIndex = 1;
            this.labelOrderSaveNew.Text = "Lägga till";
            // 
            // labelOrderRead
            // 
            this.labelOrderRead.AutoSize = true;
            this.labelOrderRead.Location = new System.Drawing.Point(6, 20);
            this.labelOrderRead.Name = "labelOrderRead";
            this.labelOrderRead.Size = new System.Drawing.Size(30, 13);
            this.labelOrderRead.TabIndex = 0;
            this.labelOrderRead.Text = "Läsa";
            // 
            // groupBoxTemplate
            // 
            this.groupBoxTemplate.Controls.Add(this.comboBoxTemplateDelete);
            this.groupBoxTemplate.Controls.Add(this.comboBoxTemplateSaveChanges);
            this.groupBoxTemplate.Controls.Add(this.comboBoxTemplateSaveNew);
            this.groupBoxTemplate.Controls.Add(this.comboBoxTemplateRead);
            this.groupBoxTemplate.Controls.Add(this.labelTemplateDelete);
            this.groupBoxTemplate.Controls.Add(this.labelTemplateSaveChanges);
            this.groupBoxTemplate.Controls.Add(this.labelTemplateSaveNew);
            this.groupBoxTemplate.Controls.Add(this.labelTemplateRead);
            this.groupBoxTemplate.Location = new System.Drawing.Point(133, 357);
            this.groupBoxTemplate.Name = "groupBoxTemplate";
            this.groupBoxTemplate.Size = new System.Drawing.Size(282, 75);
            this.groupBoxTemplate.TabIndex = 13;
            this.groupBoxTemplate.TabStop = false;
            this.groupBoxTemplate.Text = "Produktmallar";
            // 
            // comboBoxTemplateDelete
            // 
            this.comboBoxTemplateDelete.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTemplateDelete.FormattingEnabled = true;
            this.comboBoxTemplateDelete.Location = new System.Drawing.Point(195, 43);
            this.comboBoxTemplateDelete.Name = "comboBoxTemplateDelete";
            this.comboBoxTemplateDelete.Size = new System.Drawing.Size(81, 21);
            this.comboBoxTemplateDelete.TabIndex = 7;
            this.comboBoxTemplateDelete.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTemplateDelete_SelectionChangeCommitted);
            // 
            // comboBoxTemplateSaveChanges
            // 
            this.comboBoxTemplateSaveChanges.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTemplateSaveChanges.FormattingEnabled = true;
            this.comboBoxTemplateSaveChanges.Location = new System.Drawing.Point(195, 18);
            this.comboBoxTemplateSaveChanges.Name = "comboBoxTemplateSaveChanges";
            this.comboBoxTemplateSaveChanges.Size = new System.Drawing.Size(81, 21);
            this.comboBoxTemplateSaveChanges.TabIndex = 6;
            this.comboBoxTemplateSaveChanges.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTemplateSaveChanges_SelectionChangeCommitted);
            // 
            // comboBoxTemplateSaveNew
            // 
            this.comboBoxTemplateSaveNew.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTemplateSaveNew.FormattingEnabled = true;
            this.comboBoxTemplateSaveNew.Location = new System.Drawing.Point(61, 43);
            this.comboBoxTemplateSaveNew.Name = "comboBoxTemplateSaveNew";
            this.comboBoxTemplateSaveNew.Size = new System.Drawing.Size(81, 21);
            this.comboBoxTemplateSaveNew.TabIndex = 5;
            this.comboBoxTemplateSaveNew.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTemplateSaveNew_SelectionChangeCommitted);
            // 
            // comboBoxTemplateRead
            // 
            this.comboBoxTemplateRead.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTemplateRead.FormattingEnabled = true;
            this.comboBoxTemplateRead.Location = new System.Drawing.Point(61, 18);
            this.comboBoxTemplateRead.Name = "comboBoxTemplateRead";
            this.comboBoxTemplateRead.Size = new System.Drawing.Size(81, 21);
            this.comboBoxTemplateRead.TabIndex = 4;
            this.comboBoxTemplateRead.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTemplateRead_SelectionChangeCommitted);
            // 
            // labelTemplateDelete
            // 
            this.labelTemplateDelete.AutoSize = true;
            this.labelTemplateDelete.Location = new System.Drawing.Point(148, 46);
            this.labelTemplateDelete.Name = "labelTemplateDelete";
            this.labelTemplateDelete.Size = new System.Drawing.Size(41, 13);
            this.labelTemplateDelete.TabIndex = 3;
            this.labelTemplateDelete.Text = "Ta bort";
            // 
            // labelTemplateSaveChanges
            // 
            this.labelTemplateSaveChanges.AutoSize = true;
            this.labelTemplateSaveChanges.Location = new System.Drawing.Point(148, 21);
            this.labelTemplateSaveChanges.Name = "labelTemplateSaveChanges";
            this.labelTemplateSaveChanges.Size = new System.Drawing.Size(35, 13);
            this.labelTemplateSaveChanges.TabIndex = 2;
            this.labelTemplateSaveChanges.Text = "Ändra";
            // 
            // labelTemplateSaveNew
            // 
            this.labelTemplateSaveNew.AutoSize = true;
            this.labelTemplateSaveNew.Location = new System.Drawing.Point(6, 46);
            this.labelTemplateSaveNew.Name = "labelTemplateSaveNew";
            this.labelTemplateSaveNew.Size = new System.Drawing.Size(49, 13);
            this.labelTemplateSaveNew.TabIndex = 1;
            this.labelTemplateSaveNew.Text = "Lägga till";
            // 
            // labelTemplateRead
            // 
            this.labelTemplateRead.AutoSize = true;
            this.labelTemplateRead.Location = new System.Drawing.Point(6, 21);
            this.labelTemplateRead.Name = "labelTemplateRead";
            this.labelTemplateRead.Size = new System.Drawing.Size(30, 13);
            this.labelTemplateRead.TabIndex = 0;
            this.labelTemplateRead.Text = "Läsa";
            // 
            // groupBoxCustomer
            // 
            this.groupBoxCustomer.Controls.Add(this.numericUpDownCustomerMaxSearchResults);
            this.groupBoxCustomer.Controls.Add(this.labelCustomerMaxSearchResults);
            this.groupBoxCustomer.Controls.Add(this.comboBoxCustomerDelete);
            this.groupBoxCustomer.Controls.Add(this.comboBoxCustomerSaveChanges);
            this.groupBoxCustomer.Controls.Add(this.comboBoxCustomerSaveNew);
            this.groupBoxCustomer.Controls.Add(this.comboBoxCustomerRead);
            this.groupBoxCustomer.Controls.Add(this.labelCustomerDelete);
            this.groupBoxCustomer.Controls.Add(this.labelCustomerSaveChanges);
            this.groupBoxCustomer.Controls.Add(this.labelCustomerSaveNew);
            this.groupBoxCustomer.Controls.Add(this.labelCustomerRead);
            this.groupBoxCustomer.Location = new System.Drawing.Point(133, 159);
            this.groupBoxCustomer.Name = "groupBoxCustomer";
            this.groupBoxCustomer.Size = new System.Drawing.Size(282, 93);
            this.groupBoxCustomer.TabIndex = 12;
            this.groupBoxCustomer.TabStop = false;
            this.groupBoxCustomer.Text = "Kunder";
            // 
            // numericUpDownCustomerMaxSearchResults
            // 
            this.numericUpDownCustomerMaxSearchResults.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownCustomerMaxSearchResults.Location = new System.Drawing.Point(140, 66);
            this.numericUpDownCustomerMaxSearchResults.Maximum = new decimal(new int[] {
            32766,
            0,
            0,
            0});
            this.numericUpDownCustomerMaxSearchResults.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownCustomerMaxSearchResults.Name = "numericUpDownCustomerMaxSearchResults";
            this.numericUpDownCustomerMaxSearchResults.Size = new System.Drawing.Size(69, 20);
            this.numericUpDownCustomerMaxSearchResults.TabIndex = 9;
            this.numericUpDownCustomerMaxSearchResults.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // labelCustomerMaxSearchResults
            // 
            this.labelCustomerMaxSearchResults.AutoSize = true;
            this.labelCustomerMaxSearchResults.Location = new System.Drawing.Point(6, 68);
            this.labelCustomerMaxSearchResults.Name = "labelCustomerMaxSearchResults";
            this.labelCustomerMaxSearchResults.Size = new System.Drawing.Size(128, 13);
            this.labelCustomerMaxSearchResults.TabIndex = 8;
            this.labelCustomerMaxSearchResults.Text = "Maximalt antal sökresultat";
            // 
            // comboBoxCustomerDelete
            // 
            this.comboBoxCustomerDelete.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCustomerDelete.FormattingEnabled = true;
            this.comboBoxCustomerDelete.Location = new System.Drawing.Point(195, 42);
            this.comboBoxCustomerDelete.Name = "comboBoxCustomerDelete";
            this.comboBoxCustomerDelete.Size = new System.Drawing.Size(81, 21);
            this.comboBoxCustomerDelete.TabIndex = 7;
            this.comboBoxCustomerDelete.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCustomerDelete_SelectionChangeCommitted);
            // 
            // comboBoxCustomerSaveChanges
            // 
            this.comboBoxCustomerSaveChanges.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCustomerSaveChanges.FormattingEnabled = true;
            this.comboBoxCustomerSaveChanges.Location = new System.Drawing.Point(195, 17);
            this.comboBoxCustomerSaveChanges.Name = "comboBoxCustomerSaveChanges";
            this.comboBoxCustomerSaveChanges.Size = new System.Drawing.Size(81, 21);
            this.comboBoxCustomerSaveChanges.TabIndex = 6;
            this.comboBoxCustomerSaveChanges.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCustomerSaveChanges_SelectionChangeCommitted);
            // 
            // comboBoxCustomerSaveNew
            // 
            this.comboBoxCustomerSaveNew.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCustomerSaveNew.FormattingEnabled = true;
            this.comboBoxCustomerSaveNew.Location = new System.Drawing.Point(61, 42);
            this.comboBoxCustomerSaveNew.Name = "comboBoxCustomerSaveNew";
            this.comboBoxCustomerSaveNew.Size = new System.Drawing.Size(81, 21);
            this.comboBoxCustomerSaveNew.TabIndex = 5;
            this.comboBoxCustomerSaveNew.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCustomerSaveNew_SelectionChangeCommitted);
            // 
            // comboBoxCustomerRead
            // 
            this.comboBoxCustomerRead.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCustomerRead.FormattingEnabled = true;
            this.comboBoxCustomerRead.Location = new System.Drawing.Point(61, 17);
            this.comboBoxCustomerRead.Name = "comboBoxCustomerRead";
            this.comboBoxCustomerRead.Size = new System.Drawing.Size(81, 21);
            this.comboBoxCustomerRead.TabIndex = 4;
            this.comboBoxCustomerRead.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCustomerRead_SelectionChangeCommitted);
            // 
            // labelCustomerDelete
            // 
            this.labelCustomerDelete.AutoSize = true;
            this.labelCustomerDelete.Location = new System.Drawing.Point(148, 45);
            this.labelCustomerDelete.Name = "labelCustomerDelete";
            this.labelCustomerDelete.Size = new System.Drawing.Size(41, 13);
            this.labelCustomerDelete.TabIndex = 3;
            this.labelCustomerDelete.Text = "Ta bort";
            // 
            // labelCustomerSaveChanges
            // 
            this.labelCustomerSaveChanges.AutoSize = true;
            this.labelCustomerSaveChanges.Location = new System.Drawing.Point(148, 20);
            this.labelCustomerSaveChanges.Name = "labelCustomerSaveChanges";
            this.labelCustomerSaveChanges.Size = new System.Drawing.Size(35, 13);
            this.labelCustomerSaveChanges.TabIndex = 2;
            this.labelCustomerSaveChanges.Text = "Ändra";
            // 
            // labelCustomerSaveNew
            // 
            this.labelCustomerSaveNew.AutoSize = true;
            this.labelCustomerSaveNew.Location = new System.Drawing.Point(6, 45);
            this.labelCustomerSaveNew.Name = "labelCustomerSaveNew";
            this.labelCustomerSaveNew.Size = new System.Drawing.Size(49, 13);
            this.labelCustomerSaveNew.TabIndex = 1;
            this.labelCustomerSaveNew.Text = "Lägga till";
            // 
            // labelCustomerRead
            // 
            this.labelCustomerRead.AutoSize = true;
            this.labelCustomerRead.Location = new System.Drawing.Point(6, 20);
            this.labelCustomerRead.Name = "labelCustomerRead";
            this.labelCustomerRead.Size = new System.Drawing.Size(30, 13);
            this.labelCustomerRead.TabIndex = 0;
            this.labelCustomerRead.Text = "Läsa";
            // 
            // groupBoxInformation
            // 
            this.groupBoxInformation.Controls.Add(this.comboBoxPasswordCriteria);
            this.groupBoxInformation.Controls.Add(this.labelPasswordCriteria);
            this.groupBoxInformation.Controls.Add(this.comboBoxRole);
            this.groupBoxInformation.Controls.Add(this.labelRole);
            this.groupBoxInformation.Controls.Add(this.checkBoxPassword);
            this.groupBoxInformation.Controls.Add(this.textBoxPassword);
            this.groupBoxInformation.Controls.Add(this.textBoxFullName);
            this.groupBoxInformation.Controls.Add(this.textBoxUserName);
            this.groupBoxInformation.Controls.Add(this.labelPassword);
            this.groupBoxInformation.Controls.Add(this.labelFullName);
            this.groupBoxInformation.Controls.Add(this.labelUserName);
            this.groupBoxInformation.Location = new System.Drawing.Point(133, 50);
            this.groupBoxInformation.Name = "groupBoxInformation";
            this.groupBoxInformation.Size = new System.Drawing.Size(570, 103);
            this.groupBoxInformation.TabIndex = 11;
            this.groupBoxInformation.TabStop = false;
            this.groupBoxInformation.Text = "Användarinformation";
            // 
            // comboBoxPasswordCriteria
            // 
            this.comboBoxPasswordCriteria.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPasswordCriteria.FormattingEnabled = true;
            this.comboBoxPasswordCriteria.Location = new System.Drawing.Point(366, 40);
            this.comboBoxPasswordCriteria.Name = "comboBoxPasswordCriteria";
            this.comboBoxPasswordCriteria.Size = new System.Drawing.Size(146, 21);
            this.comboBoxPasswordCriteria.TabIndex = 10;
            this.comboBoxPasswordCriteria.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPasswordCriteria_SelectionChangeCommitted);
            // 
            // labelPasswordCriteria
            // 
            this.labelPasswordCriteria.AutoSize = true;
            this.labelPasswordCriteria.Location = new System.Drawing.Point(309, 46);
            this.labelPasswordCriteria.Name = "labelPasswordCriteria";
            this.labelPasswordCriteria.Size = new System.Drawing.Size(39, 13);
            this.labelPasswordCriteria.TabIndex = 9;
            this.labelPasswordCriteria.Text = "Kriteria";
            // 
            // comboBoxRole
            // 
            this.comboBoxRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRole.FormattingEnabled = true;
            this.comboBoxRole.Location = new System.Drawing.Point(91, 67);
            this.comboBoxRole.Name = "comboBoxRole";
            this.comboBoxRole.Size = new System.Drawing.Size(152, 21);
            this.comboBoxRole.TabIndex = 8;
            this.comboBoxRole.SelectionChangeCommitted += new System.EventHandler(this.comboBoxRole_SelectionChangeCommitted);
            // 
            // labelRole
            // 
            this.labelRole.AutoSize = true;
            this.labelRole.Location = new System.Drawing.Point(6, 70);
            this.labelRole.Name = "labelRole";
            this.labelRole.Size = new System.Drawing.Size(25, 13);
            this.labelRole.TabIndex = 7;
            this.labelRole.Text = "Roll";
            // 
            // checkBoxPassword
            // 
            this.checkBoxPassword.AutoSize = true;
            this.checkBoxPassword.Location = new System.Drawing.Point(518, 18);
            this.checkBoxPassword.Name = "checkBoxPassword";
            this.checkBoxPassword.Size = new System.Drawing.Size(46, 17);
            this.checkBoxPassword.TabIndex = 6;
            this.checkBoxPassword.Text = "Visa";
            this.checkBoxPassword.UseVisualStyleBackColor = true;
            this.checkBoxPassword.CheckedChanged += new System.EventHandler(this.checkBoxPassword_CheckedChanged);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(366, 16);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(146, 20);
            this.textBoxPassword.TabIndex = 5;
            this.textBoxPassword.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxPassword.Leave += new System.EventHandler(this.textBoxPassword_Leave);
            // 
            // textBoxFullName
            // 
            this.textBoxFullName.Location = new System.Drawing.Point(91, 43);
            this.textBoxFullName.Name = "textBoxFullName";
            this.textBoxFullName.Size = new System.Drawing.Size(203, 20);
            this.textBoxFullName.TabIndex = 4;
            this.textBoxFullName.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxFullName.Leave += new System.EventHandler(this.textBoxFullName_Leave);
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.Location = new System.Drawing.Point(91, 19);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.Size = new System.Drawing.Size(151, 20);
            this.textBoxUserName.TabIndex = 3;
            this.textBoxUserName.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxUserName.Leave += new System.EventHandler(this.textBoxUserName_Leave);
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(309, 19);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(51, 13);
            this.labelPassword.TabIndex = 2;
            this.labelPassword.Text = "Lösenord";
            // 
            // labelFullName
            // 
            this.labelFullName.AutoSize = true;
            this.labelFullName.Location = new System.Drawing.Point(6, 46);
            this.labelFullName.Name = "labelFullName";
            this.labelFullName.Size = new System.Drawing.Size(55, 13);
            this.labelFullName.TabIndex = 1;
            this.labelFullName.Text = "Fullt namn";
            // 
            // labelUserName
            // 
            this.labelUserName.AutoSize = true;
            this.labelUserName.Location = new System.Drawing.Point(6, 22);
            this.labelUserName.Name = "labelUserName";
            this.labelUserName.Size = new System.Drawing.Size(79, 13);
            this.labelUserName.TabIndex = 0;
            this.labelUserName.Text = "Användarnamn";
            // 
            // listViewUser
            // 
            this.listViewUser.Location = new System.Drawing.Point(6, 6);
            this.listViewUser.Name = "listViewUser";
            this.listViewUser.Size = new System.Drawing.Size(121, 507);
            this.listViewUser.TabIndex = 10;
            this.listViewUser.UseCompatibleStateImageBehavior = false;
            this.listViewUser.View = System.Windows.Forms.View.List;
            this.listViewUser.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewUser_MouseClick);
            // 
            // buttonNew
            // 
            this.buttonNew.Location = new System.Drawing.Point(133, 9);
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Size = new System.Drawing.Size(75, 23);
            this.buttonNew.TabIndex = 18;
            this.buttonNew.Text = "Ny";
            this.buttonNew.UseVisualStyleBackColor = true;
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // buttonCopy
            // 
            this.buttonCopy.Location = new System.Drawing.Point(214, 9);
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.Size = new System.Drawing.Size(75, 23);
            this.buttonCopy.TabIndex = 19;
            this.buttonCopy.Text = "Kopiera";
            this.buttonCopy.UseVisualStyleBackColor = true;
            this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(295, 9);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonDelete.TabIndex = 20;
            this.buttonDelete.Text = "Ta Bort";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(884, 399);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 21;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(884, 438);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 22;
            this.buttonCancel.Text = "Avbryt";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // tabControlMain
            // 
            this.tabControlMain.Controls.Add(this.tabPageUser);
            this.tabControlMain.Controls.Add(this.tabPageDatabase);
            this.tabControlMain.Controls.Add(this.tabPageBackup);
            this.tabControlMain.Location = new System.Drawing.Point(12, 12);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(830, 611);
            this.tabControlMain.TabIndex = 23;
            // 
            // tabPageUser
            // 
            this.tabPageUser.Controls.Add(this.groupBoxTicket);
            this.tabPageUser.Controls.Add(this.groupBoxCompany);
            this.tabPageUser.Controls.Add(this.listViewUser);
            this.tabPageUser.Controls.Add(this.groupBoxInformation);
            this.tabPageUser.Controls.Add(this.groupBoxCustomer);
            this.tabPageUser.Controls.Add(this.buttonDelete);
            this.tabPageUser.Controls.Add(this.groupBoxTemplate);
            this.tabPageUser.Controls.Add(this.buttonCopy);
            this.tabPageUser.Controls.Add(this.groupBoxOrder);
            this.tabPageUser.Controls.Add(this.buttonNew);
            this.tabPageUser.Controls.Add(this.groupBoxBill);
            this.tabPageUser.Controls.Add(this.groupBoxVerification);
            this.tabPageUser.Controls.Add(this.groupBoxPayment);
            this.tabPageUser.Location = new System.Drawing.Point(4, 22);
            this.tabPageUser.Name = "tabPageUser";
            this.tabPageUser.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageUser.Size = new System.Drawing.Size(822, 585);
            this.tabPageUser.TabIndex = 0;
            this.tabPageUser.Text = "Användare";
            this.tabPageUser.UseVisualStyleBackColor = true;
            // 
            // groupBoxTicket
            // 
            this.groupBoxTicket.Controls.Add(this.comboBoxTicketDelete);
            this.groupBoxTicket.Controls.Add(this.comboBoxTicketSaveChanges);
            this.groupBoxTicket.Controls.Add(this.comboBoxTicketSaveNew);
            this.groupBoxTicket.Controls.Add(this.comboBoxTicketRead);
            this.groupBoxTicket.Controls.Add(this.labelTicketDelete);
            this.groupBoxTicket.Controls.Add(this.labelTicketSaveChanges);
            this.groupBoxTicket.Controls.Add(this.labelTicketSaveNew);
            this.groupBoxTicket.Controls.Add(this.labelTicketRead);
            this.groupBoxTicket.Location = new System.Drawing.Point(421, 438);
            this.groupBoxTicket.Name = "groupBoxTicket";
            this.groupBoxTicket.Size = new System.Drawing.Size(282, 75);
            this.groupBoxTicket.TabIndex = 16;
            this.groupBoxTicket.TabStop = false;
            this.groupBoxTicket.Text = "Ärende";
            // 
            // comboBoxTicketDelete
            // 
            this.comboBoxTicketDelete.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTicketDelete.FormattingEnabled = true;
            this.comboBoxTicketDelete.Location = new System.Drawing.Point(195, 43);
            this.comboBoxTicketDelete.Name = "comboBoxTicketDelete";
            this.comboBoxTicketDelete.Size = new System.Drawing.Size(81, 21);
            this.comboBoxTicketDelete.TabIndex = 7;
            this.comboBoxTicketDelete.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTicketDelete_SelectionChangeCommitted);
            // 
            // comboBoxTicketSaveChanges
            // 
            this.comboBoxTicketSaveChanges.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTicketSaveChanges.FormattingEnabled = true;
            this.comboBoxTicketSaveChanges.Location = new System.Drawing.Point(195, 18);
            this.comboBoxTicketSaveChanges.Name = "comboBoxTicketSaveChanges";
            this.comboBoxTicketSaveChanges.Size = new System.Drawing.Size(81, 21);
            this.comboBoxTicketSaveChanges.TabIndex = 6;
            this.comboBoxTicketSaveChanges.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTicketSaveChanges_SelectionChangeCommitted);
            // 
            // comboBoxTicketSaveNew
            // 
            this.comboBoxTicketSaveNew.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTicketSaveNew.FormattingEnabled = true;
            this.comboBoxTicketSaveNew.Location = new System.Drawing.Point(61, 43);
            this.comboBoxTicketSaveNew.Name = "comboBoxTicketSaveNew";
            this.comboBoxTicketSaveNew.Size = new System.Drawing.Size(81, 21);
            this.comboBoxTicketSaveNew.TabIndex = 5;
            this.comboBoxTicketSaveNew.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTicketSaveNew_SelectionChangeCommitted);
            // 
            // comboBoxTicketRead
            // 
            this.comboBoxTicketRead.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTicketRead.FormattingEnabled = true;
            this.comboBoxTicketRead.Location = new System.Drawing.Point(61, 18);
            this.comboBoxTicketRead.Name = "comboBoxTicketRead";
            this.comboBoxTicketRead.Size = new System.Drawing.Size(81, 21);
            this.comboBoxTicketRead.TabIndex = 4;
            this.comboBoxTicketRead.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTicketRead_SelectionChangeCommitted);
            // 
            // labelTicketDelete
            // 
            this.labelTicketDelete.AutoSize = true;
            this.labelTicketDelete.Location = new System.Drawing.Point(148, 46);
            this.labelTicketDelete.Name = "labelTicketDelete";
            this.labelTicketDelete.Size = new System.Drawing.Size(41, 13);
            this.labelTicketDelete.TabIndex = 3;
            this.labelTicketDelete.Text = "Ta bort";
            // 
            // labelTicketSaveChanges
            // 
            this.labelTicketSaveChanges.AutoSize = true;
            this.labelTicketSaveChanges.Location = new System.Drawing.Point(148, 21);
            this.labelTicketSaveChanges.Name = "labelTicketSaveChanges";
            this.labelTicketSaveChanges.Size = new System.Drawing.Size(35, 13);
            this.labelTicketSaveChanges.TabIndex = 2;
            this.labelTicketSaveChanges.Text = "Ändra";
            // 
            // labelTicketSaveNew
            // 
            this.labelTicketSaveNew.AutoSize = true;
            this.labelTicketSaveNew.Location = new System.Drawing.Point(6, 46);
            this.labelTicketSaveNew.Name = "labelTicketSaveNew";
            this.labelTicketSaveNew.Size = new System.Drawing.Size(49, 13);
            this.labelTicketSaveNew.TabIndex = 1;
            this.labelTicketSaveNew.Text = "Lägga till";
            // 
            // labelTicketRead
            // 
            this.labelTicketRead.AutoSize = true;
            this.labelTicketRead.Location = new System.Drawing.Point(6, 21);
            this.labelTicketRead.Name = "labelTicketRead";
            this.labelTicketRead.Size = new System.Drawing.Size(30, 13);
            this.labelTicketRead.TabIndex = 0;
            this.labelTicketRead.Text = "Läsa";
            // 
            // groupBoxCompany
            // 
            this.groupBoxCompany.Controls.Add(this.comboBoxCompanyDelete);
            this.groupBoxCompany.Controls.Add(this.comboBoxCompanySaveChanges);
            this.groupBoxCompany.Controls.Add(this.comboBoxCompanySaveNew);
            this.groupBoxCompany.Controls.Add(this.comboBoxCompanyRead);
            this.groupBoxCompany.Controls.Add(this.labelCompanyDelete);
            this.groupBoxCompany.Controls.Add(this.labelCompanySaveChanges);
            this.groupBoxCompany.Controls.Add(this.labelCompanySaveNew);
            this.groupBoxCompany.Controls.Add(this.labelCompanyRead);
            this.groupBoxCompany.Location = new System.Drawing.Point(133, 438);
            this.groupBoxCompany.Name = "groupBoxCompany";
            this.groupBoxCompany.Size = new System.Drawing.Size(282, 75);
            this.groupBoxCompany.TabIndex = 16;
            this.groupBoxCompany.TabStop = false;
            this.groupBoxCompany.Text = "Företag";
            // 
            // comboBoxCompanyDelete
            // 
            this.comboBoxCompanyDelete.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCompanyDelete.FormattingEnabled = true;
            this.comboBoxCompanyDelete.Location = new System.Drawing.Point(195, 43);
            this.comboBoxCompanyDelete.Name = "comboBoxCompanyDelete";
            this.comboBoxCompanyDelete.Size = new System.Drawing.Size(81, 21);
            this.comboBoxCompanyDelete.TabIndex = 7;
            this.comboBoxCompanyDelete.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCompanyDelete_SelectionChangeCommitted);
            // 
            // comboBoxCompanySaveChanges
            // 
            this.comboBoxCompanySaveChanges.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCompanySaveChanges.FormattingEnabled = true;
            this.comboBoxCompanySaveChanges.Location = new System.Drawing.Point(195, 18);
            this.comboBoxCompanySaveChanges.Name = "comboBoxCompanySaveChanges";
            this.comboBoxCompanySaveChanges.Size = new System.Drawing.Size(81, 21);
            this.comboBoxCompanySaveChanges.TabIndex = 6;
            this.comboBoxCompanySaveChanges.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCompanySaveChanges_SelectionChangeCommitted);
            // 
            // comboBoxCompanySaveNew
            // 
            this.comboBoxCompanySaveNew.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCompanySaveNew.FormattingEnabled = true;
            this.comboBoxCompanySaveNew.Location = new System.Drawing.Point(61, 43);
            this.comboBoxCompanySaveNew.Name = "comboBoxCompanySaveNew";
            this.comboBoxCompanySaveNew.Size = new System.Drawing.Size(81, 21);
            this.comboBoxCompanySaveNew.TabIndex = 5;
            this.comboBoxCompanySaveNew.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCompanySaveNew_SelectionChangeCommitted);
            // 
            // comboBoxCompanyRead
            // 
            this.comboBoxCompanyRead.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCompanyRead.FormattingEnabled = true;
            this.comboBoxCompanyRead.Location = new System.Drawing.Point(61, 18);
            this.comboBoxCompanyRead.Name = "comboBoxCompanyRead";
            this.comboBoxCompanyRead.Size = new System.Drawing.Size(81, 21);
            this.comboBoxCompanyRead.TabIndex = 4;
            this.comboBoxCompanyRead.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCompanyRead_SelectionChangeCommitted);
            // 
            // labelCompanyDelete
            // 
            this.labelCompanyDelete.AutoSize = true;
            this.labelCompanyDelete.Location = new System.Drawing.Point(148, 46);
            this.labelCompanyDelete.Name = "labelCompanyDelete";
            this.labelCompanyDelete.Size = new System.Drawing.Size(41, 13);
            this.labelCompanyDelete.TabIndex = 3;
            this.labelCompanyDelete.Text = "Ta bort";
            // 
            // labelCompanySaveChanges
            // 
            this.labelCompanySaveChanges.AutoSize = true;
            this.labelCompanySaveChanges.Location = new System.Drawing.Point(148, 21);
            this.labelCompanySaveChanges.Name = "labelCompanySaveChanges";
            this.labelCompanySaveChanges.Size = new System.Drawing.Size(35, 13);
            this.labelCompanySaveChanges.TabIndex = 2;
            this.labelCompanySaveChanges.Text = "Ändra";
            // 
            // labelCompanySaveNew
            // 
            this.labelCompanySaveNew.AutoSize = true;
            this.labelCompanySaveNew.Location = new System.Drawing.Point(6, 46);
            this.labelCompanySaveNew.Name = "labelCompanySaveNew";
            this.labelCompanySaveNew.Size = new System.Drawing.Size(49, 13);
            this.labelCompanySaveNew.TabIndex = 1;
            this.labelCompanySaveNew.Text = "Lägga till";
            // 
            // labelCompanyRead
            // 
            this.labelCompanyRead.AutoSize = true;
            this.labelCompanyRead.Location = new System.Drawing.Point(6, 21);
            this.labelCompanyRead.Name = "labelCompanyRead";
            this.labelCompanyRead.Size = new System.Drawing.Size(30, 13);
            this.labelCompanyRead.TabIndex = 0;
            this.labelCompanyRead.Text = "Läsa";
            // 
            // tabPageDatabase
            // 
            this.tabPageDatabase.Controls.Add(this.buttonDatabaseTest);
            this.tabPageDatabase.Controls.Add(this.checkBoxDatabaseUserInstance);
            this.tabPageDatabase.Controls.Add(this.checkBoxDatabaseIntegratedSecurity);
            this.tabPageDatabase.Controls.Add(this.comboBoxDatabaseDataSource);
            this.tabPageDatabase.Controls.Add(this.buttonDatabaseOpen);
            this.tabPageDatabase.Controls.Add(this.labelDatabaseDataSource);
            this.tabPageDatabase.Controls.Add(this.comboBoxDatabaseTimeOut);
            this.tabPageDatabase.Controls.Add(this.labelDatabaseTimeOut);
            this.tabPageDatabase.Controls.Add(this.buttonDatabaseImport);
            this.tabPageDatabase.Controls.Add(this.textBoxDatabaseFileName);
            this.tabPageDatabase.Controls.Add(this.labelDatabaseFileName);
            this.tabPageDatabase.Controls.Add(this.labelDatabaseName);
            this.tabPageDatabase.Controls.Add(this.textBoxDatabaseName);
            this.tabPageDatabase.Controls.Add(this.buttonDatabaseDelete);
            this.tabPageDatabase.Controls.Add(this.buttonDatabaseNew);
            this.tabPageDatabase.Controls.Add(this.listViewDatabase);
            this.tabPageDatabase.Location = new System.Drawing.Point(4, 22);
            this.tabPageDatabase.Name = "tabPageDatabase";
            this.tabPageDatabase.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDatabase.Size = new System.Drawing.Size(822, 585);
            this.tabPageDatabase.TabIndex = 1;
            this.tabPageDatabase.Text = "Databas";
            this.tabPageDatabase.UseVisualStyleBackColor = true;
            // 
            // buttonDatabaseTest
            // 
            this.buttonDatabaseTest.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonDatabaseTest.Location = new System.Drawing.Point(481, 264);
            this.buttonDatabaseTest.Name = "buttonDatabaseTest";
            this.buttonDatabaseTest.Size = new System.Drawing.Size(75, 23);
            this.buttonDatabaseTest.TabIndex = 56;
            this.buttonDatabaseTest.Text = "Test";
            this.buttonDatabaseTest.UseVisualStyleBackColor = true;
            this.buttonDatabaseTest.Click += new System.EventHandler(this.buttonDatabaseTest_Click);
            // 
            // checkBoxDatabaseUserInstance
            // 
            this.checkBoxDatabaseUserInstance.AutoSize = true;
            this.checkBoxDatabaseUserInstance.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxDatabaseUserInstance.Location = new System.Drawing.Point(236, 395);
            this.checkBoxDatabaseUserInstance.Name = "checkBoxDatabaseUserInstance";
            this.checkBoxDatabaseUserInstance.Size = new System.Drawing.Size(111, 17);
            this.checkBoxDatabaseUserInstance.TabIndex = 55;
            this.checkBoxDatabaseUserInstance.Text = "Användarbegäran";
            this.checkBoxDatabaseUserInstance.UseVisualStyleBackColor = true;
            this.checkBoxDatabaseUserInstance.CheckedChanged += new System.EventHandler(this.checkBoxDatabaseUserInstance_CheckedChanged);
            // 
            // checkBoxDatabaseIntegratedSecurity
            // 
            this.checkBoxDatabaseIntegratedSecurity.AutoSize = true;
            this.checkBoxDatabaseIntegratedSecurity.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxDatabaseIntegratedSecurity.Location = new System.Drawing.Point(236, 372);
            this.checkBoxDatabaseIntegratedSecurity.Name = "checkBoxDatabaseIntegratedSecurity";
            this.checkBoxDatabaseIntegratedSecurity.Size = new System.Drawing.Size(120, 17);
            this.checkBoxDatabaseIntegratedSecurity.TabIndex = 54;
            this.checkBoxDatabaseIntegratedSecurity.Text = "Integrerad Säkerhet";
            this.checkBoxDatabaseIntegratedSecurity.UseVisualStyleBackColor = true;
            this.checkBoxDatabaseIntegratedSecurity.CheckedChanged += new System.EventHandler(this.checkBoxDatabaseIntegratedSecurity_CheckedChanged);
            // 
            // comboBoxDatabaseDataSource
            // 
            this.comboBoxDatabaseDataSource.FormattingEnabled = true;
            this.comboBoxDatabaseDataSource.Location = new System.Drawing.Point(309, 292);
            this.comboBoxDatabaseDataSource.Name = "comboBoxDatabaseDataSource";
            this.comboBoxDatabaseDataSource.Size = new System.Drawing.Size(247, 21);
            this.comboBoxDatabaseDataSource.TabIndex = 53;
            this.comboBoxDatabaseDataSource.Leave += new System.EventHandler(this.comboBoxDatabaseDataSource_Leave);
            this.comboBoxDatabaseDataSource.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            // 
            // buttonDatabaseOpen
            // 
            this.buttonDatabaseOpen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonDatabaseOpen.Location = new System.Drawing.Point(663, 316);
            this.buttonDatabaseOpen.Name = "buttonDatabaseOpen";
            this.buttonDatabaseOpen.Size = new System.Drawing.Size(75, 23);
            this.buttonDatabaseOpen.TabIndex = 52;
            this.buttonDatabaseOpen.Text = "Öppna";
            this.buttonDatabaseOpen.UseVisualStyleBackColor = true;
            this.buttonDatabaseOpen.Click += new System.EventHandler(this.buttonDatabaseOpen_Click);
            // 
            // labelDatabaseDataSource
            // 
            this.labelDatabaseDataSource.AutoSize = true;
            this.labelDatabaseDataSource.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelDatabaseDataSource.Location = new System.Drawing.Point(236, 295);
            this.labelDatabaseDataSource.Name = "labelDatabaseDataSource";
            this.labelDatabaseDataSource.Size = new System.Drawing.Size(52, 13);
            this.labelDatabaseDataSource.TabIndex = 51;
            this.labelDatabaseDataSource.Text = "Datakälla";
            // 
            // comboBoxDatabaseTimeOut
            // 
            this.comboBoxDatabaseTimeOut.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDatabaseTimeOut.FormattingEnabled = true;
            this.comboBoxDatabaseTimeOut.Location = new System.Drawing.Point(309, 345);
            this.comboBoxDatabaseTimeOut.Name = "comboBoxDatabaseTimeOut";
            this.comboBoxDatabaseTimeOut.Size = new System.Drawing.Size(47, 21);
            this.comboBoxDatabaseTimeOut.TabIndex = 50;
            this.comboBoxDatabaseTimeOut.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDatabaseTimeOut_SelectionChangeCommitted);
            // 
            // labelDatabaseTimeOut
            // 
            this.labelDatabaseTimeOut.AutoSize = true;
            this.labelDatabaseTimeOut.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelDatabaseTimeOut.Location = new System.Drawing.Point(236, 348);
            this.labelDatabaseTimeOut.Name = "labelDatabaseTimeOut";
            this.labelDatabaseTimeOut.Size = new System.Drawing.Size(53, 13);
            this.labelDatabaseTimeOut.TabIndex = 49;
            this.labelDatabaseTimeOut.Text = "Tidsgräns";
            // 
            // buttonDatabaseImport
            // 
            this.buttonDatabaseImport.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonDatabaseImport.Location = new System.Drawing.Point(236, 184);
            this.buttonDatabaseImport.Name = "buttonDatabaseImport";
            this.buttonDatabaseImport.Size = new System.Drawing.Size(75, 23);
            this.buttonDatabaseImport.TabIndex = 48;
            this.buttonDatabaseImport.Text = "Importera";
            this.buttonDatabaseImport.UseVisualStyleBackColor = true;
            this.buttonDatabaseImport.Click += new System.EventHandler(this.buttonDatabaseImport_Click);
            // 
            // textBoxDatabaseFileName
            // 
            this.textBoxDatabaseFileName.Location = new System.Drawing.Point(309, 319);
            this.textBoxDatabaseFileName.Name = "textBoxDatabaseFileName";
            this.textBoxDatabaseFileName.Size = new System.Drawing.Size(348, 20);
            this.textBoxDatabaseFileName.TabIndex = 47;
            this.textBoxDatabaseFileName.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxDatabaseFileName.Leave += new System.EventHandler(this.textBoxDatabaseFileName_Leave);
            // 
            // labelDatabaseFileName
            // 
            this.labelDatabaseFileName.AutoSize = true;
            this.labelDatabaseFileName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelDatabaseFileName.Location = new System.Drawing.Point(236, 322);
            this.labelDatabaseFileName.Name = "labelDatabaseFileName";
            this.labelDatabaseFileName.Size = new System.Drawing.Size(67, 13);
            this.labelDatabaseFileName.TabIndex = 46;
            this.labelDatabaseFileName.Text = "SQL Filnamn";
            // 
            // labelDatabaseName
            // 
            this.labelDatabaseName.AutoSize = true;
            this.labelDatabaseName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelDatabaseName.Location = new System.Drawing.Point(236, 269);
            this.labelDatabaseName.Name = "labelDatabaseName";
            this.labelDatabaseName.Size = new System.Drawing.Size(35, 13);
            this.labelDatabaseName.TabIndex = 45;
            this.labelDatabaseName.Text = "Namn";
            // 
            // textBoxDatabaseName
            // 
            this.textBoxDatabaseName.Location = new System.Drawing.Point(309, 266);
            this.textBoxDatabaseName.Name = "textBoxDatabaseName";
            this.textBoxDatabaseName.Size = new System.Drawing.Size(166, 20);
            this.textBoxDatabaseName.TabIndex = 44;
            this.textBoxDatabaseName.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxDatabaseName.Leave += new System.EventHandler(this.textBoxDatabaseName_Leave);
            // 
            // buttonDatabaseDelete
            // 
            this.buttonDatabaseDelete.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonDatabaseDelete.Location = new System.Drawing.Point(236, 213);
            this.buttonDatabaseDelete.Name = "buttonDatabaseDelete";
            this.buttonDatabaseDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonDatabaseDelete.TabIndex = 43;
            this.buttonDatabaseDelete.Text = "Ta Bort";
            this.buttonDatabaseDelete.UseVisualStyleBackColor = true;
            this.buttonDatabaseDelete.Click += new System.EventHandler(this.buttonDatabaseDelete_Click);
            // 
            // buttonDatabaseNew
            // 
            this.buttonDatabaseNew.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonDatabaseNew.Location = new System.Drawing.Point(236, 155);
            this.buttonDatabaseNew.Name = "buttonDatabaseNew";
            this.buttonDatabaseNew.Size = new System.Drawing.Size(75, 23);
            this.buttonDatabaseNew.TabIndex = 42;
            this.buttonDatabaseNew.Text = "Ny";
            this.buttonDatabaseNew.UseVisualStyleBackColor = true;
            this.buttonDatabaseNew.Click += new System.EventHandler(this.buttonDatabaseNew_Click);
            // 
            // listViewDatabase
            // 
            this.listViewDatabase.Location = new System.Drawing.Point(84, 155);
            this.listViewDatabase.Name = "listViewDatabase";
            this.listViewDatabase.Size = new System.Drawing.Size(146, 274);
            this.listViewDatabase.TabIndex = 41;
            this.listViewDatabase.UseCompatibleStateImageBehavior = false;
            this.listViewDatabase.View = System.Windows.Forms.View.List;
            this.listViewDatabase.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewDatabase_MouseClick);
            // 
            // tabPageBackup
            // 
            this.tabPageBackup.Controls.Add(this.groupBoxBackupUser);
            this.tabPageBackup.Controls.Add(this.groupBoxBackup);
            this.tabPageBackup.Location = new System.Drawing.Point(4, 22);
            this.tabPageBackup.Name = "tabPageBackup";
            this.tabPageBackup.Size = new System.Drawing.Size(822, 585);
            this.tabPageBackup.TabIndex = 2;
            this.tabPageBackup.Text = "Backup";
            this.tabPageBackup.UseVisualStyleBackColor = true;
            // 
            // groupBoxBackupUser
            // 
            this.groupBoxBackupUser.Controls.Add(this.labelBackupUser2);
            this.groupBoxBackupUser.Controls.Add(this.labelBackupUser1);
            this.groupBoxBackupUser.Controls.Add(this.buttonBackupUserRemove);
            this.groupBoxBackupUser.Controls.Add(this.buttonBackupUserAdd);
            this.groupBoxBackupUser.Controls.Add(this.listViewBackupUserRemoved);
            this.groupBoxBackupUser.Controls.Add(this.listViewBackupUserAdded);
            this.groupBoxBackupUser.Location = new System.Drawing.Point(64, 305);
            this.groupBoxBackupUser.Name = "groupBoxBackupUser";
            this.groupBoxBackupUser.Size = new System.Drawing.Size(680, 156);
            this.groupBoxBackupUser.TabIndex = 4;
            this.groupBoxBackupUser.TabStop = false;
            this.groupBoxBackupUser.Text = "Användare";
            // 
            // labelBackupUser2
            // 
            this.labelBackupUser2.AutoSize = true;
            this.labelBackupUser2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelBackupUser2.Location = new System.Drawing.Point(24, 80);
            this.labelBackupUser2.Name = "labelBackupUser2";
            this.labelBackupUser2.Size = new System.Drawing.Size(105, 13);
            this.labelBackupUser2.TabIndex = 5;
            this.labelBackupUser2.Text = "vilka backup ska tas";
            // 
            // labelBackupUser1
            // 
            this.labelBackupUser1.AutoSize = true;
            this.labelBackupUser1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelBackupUser1.Location = new System.Drawing.Point(24, 66);
            this.labelBackupUser1.Name = "labelBackupUser1";
            this.labelBackupUser1.Size = new System.Drawing.Size(127, 13);
            this.labelBackupUser1.TabIndex = 4;
            this.labelBackupUser1.Text = "Lägg till de användare för";
            // 
            // buttonBackupUserRemove
            // 
            this.buttonBackupUserRemove.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonBackupUserRemove.Location = new System.Drawing.Point(436, 90);
            this.buttonBackupUserRemove.Name = "buttonBackupUserRemove";
            this.buttonBackupUserRemove.Size = new System.Drawing.Size(75, 23);
            this.buttonBackupUserRemove.TabIndex = 3;
            this.buttonBackupUserRemove.Text = "Ta Bort >>";
            this.buttonBackupUserRemove.UseVisualStyleBackColor = true;
            this.buttonBackupUserRemove.Click += new System.EventHandler(this.buttonBackupUserRemove_Click);
            // 
            // buttonBackupUserAdd
            // 
            this.buttonBackupUserAdd.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonBackupUserAdd.Location = new System.Drawing.Point(436, 61);
            this.buttonBackupUserAdd.Name = "buttonBackupUserAdd";
            this.buttonBackupUserAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonBackupUserAdd.TabIndex = 2;
            this.buttonBackupUserAdd.Text = "<< Lägg Till";
            this.buttonBackupUserAdd.UseVisualStyleBackColor = true;
            this.buttonBackupUserAdd.Click += new System.EventHandler(this.buttonBackupUserAdd_Click);
            // 
            // listViewBackupUserRemoved
            // 
            this.listViewBackupUserRemoved.Location = new System.Drawing.Point(517, 19);
            this.listViewBackupUserRemoved.Name = "listViewBackupUserRemoved";
            this.listViewBackupUserRemoved.Size = new System.Drawing.Size(157, 131);
            this.listViewBackupUserRemoved.TabIndex = 1;
            this.listViewBackupUserRemoved.UseCompatibleStateImageBehavior = false;
            this.listViewBackupUserRemoved.View = System.Windows.Forms.View.List;
            // 
            // listViewBackupUserAdded
            // 
            this.listViewBackupUserAdded.Location = new System.Drawing.Point(273, 19);
            this.listViewBackupUserAdded.Name = "listViewBackupUserAdded";
            this.listViewBackupUserAdded.Size = new System.Drawing.Size(157, 131);
            this.listViewBackupUserAdded.TabIndex = 0;
            this.listViewBackupUserAdded.UseCompatibleStateImageBehavior = false;
            this.listViewBackupUserAdded.View = System.Windows.Forms.View.List;
            // 
            // groupBoxBackup
            // 
            this.groupBoxBackup.Controls.Add(this.buttonBackup);
            this.groupBoxBackup.Controls.Add(this.textBoxBackupName);
            this.groupBoxBackup.Controls.Add(this.labelBackupName);
            this.groupBoxBackup.Controls.Add(this.buttonBackupOpen);
            this.groupBoxBackup.Controls.Add(this.checkBoxBackupUsers);
            this.groupBoxBackup.Controls.Add(this.checkBoxBackupSettings);
            this.groupBoxBackup.Controls.Add(this.checkBoxBackupDatabase);
            this.groupBoxBackup.Controls.Add(this.checkBoxBackupOverwrite);
            this.groupBoxBackup.Controls.Add(this.comboBoxBackupFrequency);
            this.groupBoxBackup.Controls.Add(this.labelBackupFrequency);
            this.groupBoxBackup.Controls.Add(this.textBoxBackupFolder);
            this.groupBoxBackup.Controls.Add(this.labelBackupFolder);
            this.groupBoxBackup.Controls.Add(this.comboBoxBackupDatabase);
            this.groupBoxBackup.Controls.Add(this.label1);
            this.groupBoxBackup.Controls.Add(this.comboBoxBackupMessage);
            this.groupBoxBackup.Controls.Add(this.buttonBackupDelete);
            this.groupBoxBackup.Controls.Add(this.buttonBackupNew);
            this.groupBoxBackup.Controls.Add(this.listViewBackup);
            this.groupBoxBackup.Location = new System.Drawing.Point(64, 40);
            this.groupBoxBackup.Name = "groupBoxBackup";
            this.groupBoxBackup.Size = new System.Drawing.Size(680, 259);
            this.groupBoxBackup.TabIndex = 3;
            this.groupBoxBackup.TabStop = false;
            this.groupBoxBackup.Text = "Backup";
            // 
            // buttonBackup
            // 
            this.buttonBackup.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonBackup.Location = new System.Drawing.Point(536, 203);
            this.buttonBackup.Name = "buttonBackup";
            this.buttonBackup.Size = new System.Drawing.Size(138, 23);
            this.buttonBackup.TabIndex = 18;
            this.buttonBackup.Text = "Utför denna Backup nu";
            this.buttonBackup.UseVisualStyleBackColor = true;
            this.buttonBackup.Click += new System.EventHandler(this.buttonBackup_Click);
            // 
            // textBoxBackupName
            // 
            this.textBoxBackupName.Location = new System.Drawing.Point(198, 102);
            this.textBoxBackupName.Name = "textBoxBackupName";
            this.textBoxBackupName.Size = new System.Drawing.Size(161, 20);
            this.textBoxBackupName.TabIndex = 17;
            this.textBoxBackupName.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxBackupName.Leave += new System.EventHandler(this.textBoxBackupName_Leave);
            // 
            // labelBackupName
            // 
            this.labelBackupName.AutoSize = true;
            this.labelBackupName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelBackupName.Location = new System.Drawing.Point(130, 105);
            this.labelBackupName.Name = "labelBackupName";
            this.labelBackupName.Size = new System.Drawing.Size(35, 13);
            this.labelBackupName.TabIndex = 16;
            this.labelBackupName.Text = "Namn";
            // 
            // buttonBackupOpen
            // 
            this.buttonBackupOpen.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonBackupOpen.Location = new System.Drawing.Point(621, 127);
            this.buttonBackupOpen.Name = "buttonBackupOpen";
            this.buttonBackupOpen.Size = new System.Drawing.Size(53, 23);
            this.buttonBackupOpen.TabIndex = 15;
            this.buttonBackupOpen.Text = "Öppna";
            this.buttonBackupOpen.UseVisualStyleBackColor = true;
            this.buttonBackupOpen.Click += new System.EventHandler(this.buttonBackupOpen_Click);
            // 
            // checkBoxBackupUsers
            // 
            this.checkBoxBackupUsers.AutoSize = true;
            this.checkBoxBackupUsers.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxBackupUsers.Location = new System.Drawing.Point(249, 65);
            this.checkBoxBackupUsers.Name = "checkBoxBackupUsers";
            this.checkBoxBackupUsers.Size = new System.Drawing.Size(106, 17);
            this.checkBoxBackupUsers.TabIndex = 14;
            this.checkBoxBackupUsers.Text = "Fil för Användare";
            this.checkBoxBackupUsers.UseVisualStyleBackColor = true;
            this.checkBoxBackupUsers.CheckedChanged += new System.EventHandler(this.checkBoxBackupUsers_CheckedChanged);
            // 
            // checkBoxBackupSettings
            // 
            this.checkBoxBackupSettings.AutoSize = true;
            this.checkBoxBackupSettings.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxBackupSettings.Location = new System.Drawing.Point(249, 42);
            this.checkBoxBackupSettings.Name = "checkBoxBackupSettings";
            this.checkBoxBackupSettings.Size = new System.Drawing.Size(110, 17);
            this.checkBoxBackupSettings.TabIndex = 13;
            this.checkBoxBackupSettings.Text = "Fil för Inställningar";
            this.checkBoxBackupSettings.UseVisualStyleBackColor = true;
            this.checkBoxBackupSettings.CheckedChanged += new System.EventHandler(this.checkBoxBackupSettings_CheckedChanged);
            // 
            // checkBoxBackupDatabase
            // 
            this.checkBoxBackupDatabase.AutoSize = true;
            this.checkBoxBackupDatabase.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxBackupDatabase.Location = new System.Drawing.Point(249, 19);
            this.checkBoxBackupDatabase.Name = "checkBoxBackupDatabase";
            this.checkBoxBackupDatabase.Size = new System.Drawing.Size(66, 17);
            this.checkBoxBackupDatabase.TabIndex = 12;
            this.checkBoxBackupDatabase.Text = "Databas";
            this.checkBoxBackupDatabase.UseVisualStyleBackColor = true;
            this.checkBoxBackupDatabase.CheckedChanged += new System.EventHandler(this.checkBoxBackupDatabase_CheckedChanged);
            // 
            // checkBoxBackupOverwrite
            // 
            this.checkBoxBackupOverwrite.AutoSize = true;
            this.checkBoxBackupOverwrite.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.checkBoxBackupOverwrite.Location = new System.Drawing.Point(133, 183);
            this.checkBoxBackupOverwrite.Name = "checkBoxBackupOverwrite";
            this.checkBoxBackupOverwrite.Size = new System.Drawing.Size(152, 17);
            this.checkBoxBackupOverwrite.TabIndex = 11;
            this.checkBoxBackupOverwrite.Text = "Skriv över gammal backup";
            this.checkBoxBackupOverwrite.UseVisualStyleBackColor = true;
            this.checkBoxBackupOverwrite.CheckedChanged += new System.EventHandler(this.checkBoxBackupOverwrite_CheckedChanged);
            // 
            // comboBoxBackupFrequency
            // 
            this.comboBoxBackupFrequency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBackupFrequency.FormattingEnabled = true;
            this.comboBoxBackupFrequency.Location = new System.Drawing.Point(199, 154);
            this.comboBoxBackupFrequency.Name = "comboBoxBackupFrequency";
            this.comboBoxBackupFrequency.Size = new System.Drawing.Size(168, 21);
            this.comboBoxBackupFrequency.TabIndex = 10;
            this.comboBoxBackupFrequency.SelectionChangeCommitted += new System.EventHandler(this.comboBoxBackupFrequency_SelectionChangeCommitted);
            // 
            // labelBackupFrequency
            // 
            this.labelBackupFrequency.AutoSize = true;
            this.labelBackupFrequency.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelBackupFrequency.Location = new System.Drawing.Point(129, 157);
            this.labelBackupFrequency.Name = "labelBackupFrequency";
            this.labelBackupFrequency.Size = new System.Drawing.Size(51, 13);
            this.labelBackupFrequency.TabIndex = 9;
            this.labelBackupFrequency.Text = "Frekvens";
            // 
            // textBoxBackupFolder
            // 
            this.textBoxBackupFolder.Location = new System.Drawing.Point(199, 128);
            this.textBoxBackupFolder.Name = "textBoxBackupFolder";
            this.textBoxBackupFolder.Size = new System.Drawing.Size(416, 20);
            this.textBoxBackupFolder.TabIndex = 8;
            this.textBoxBackupFolder.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.textBoxBackupFolder.Leave += new System.EventHandler(this.textBoxBackupFolder_Leave);
            // 
            // labelBackupFolder
            // 
            this.labelBackupFolder.AutoSize = true;
            this.labelBackupFolder.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelBackupFolder.Location = new System.Drawing.Point(130, 132);
            this.labelBackupFolder.Name = "labelBackupFolder";
            this.labelBackupFolder.Size = new System.Drawing.Size(34, 13);
            this.labelBackupFolder.TabIndex = 7;
            this.labelBackupFolder.Text = "Mapp";
            // 
            // comboBoxBackupDatabase
            // 
            this.comboBoxBackupDatabase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBackupDatabase.FormattingEnabled = true;
            this.comboBoxBackupDatabase.Location = new System.Drawing.Point(321, 17);
            this.comboBoxBackupDatabase.Name = "comboBoxBackupDatabase";
            this.comboBoxBackupDatabase.Size = new System.Drawing.Size(193, 21);
            this.comboBoxBackupDatabase.TabIndex = 6;
            this.comboBoxBackupDatabase.SelectionChangeCommitted += new System.EventHandler(this.comboBoxBackupDatabase_SelectionChangeCommitted);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(130, 208);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(169, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Meddela om backupen misslyckas";
            // 
            // comboBoxBackupMessage
            // 
            this.comboBoxBackupMessage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBackupMessage.FormattingEnabled = true;
            this.comboBoxBackupMessage.Location = new System.Drawing.Point(309, 205);
            this.comboBoxBackupMessage.Name = "comboBoxBackupMessage";
            this.comboBoxBackupMessage.Size = new System.Drawing.Size(133, 21);
            this.comboBoxBackupMessage.TabIndex = 3;
            this.comboBoxBackupMessage.SelectionChangeCommitted += new System.EventHandler(this.comboBoxBackupMessage_SelectionChangeCommitted);
            // 
            // buttonBackupDelete
            // 
            this.buttonBackupDelete.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonBackupDelete.Location = new System.Drawing.Point(129, 48);
            this.buttonBackupDelete.Name = "buttonBackupDelete";
            this.buttonBackupDelete.Size = new System.Drawing.Size(75, 23);
            this.buttonBackupDelete.TabIndex = 2;
            this.buttonBackupDelete.Text = "Ta Bort";
            this.buttonBackupDelete.UseVisualStyleBackColor = true;
            this.buttonBackupDelete.Click += new System.EventHandler(this.buttonBackupDelete_Click);
            // 
            // buttonBackupNew
            // 
            this.buttonBackupNew.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonBackupNew.Location = new System.Drawing.Point(129, 19);
            this.buttonBackupNew.Name = "buttonBackupNew";
            this.buttonBackupNew.Size = new System.Drawing.Size(75, 23);
            this.buttonBackupNew.TabIndex = 1;
            this.buttonBackupNew.Text = "Ny";
            this.buttonBackupNew.UseVisualStyleBackColor = true;
            this.buttonBackupNew.Click += new System.EventHandler(this.buttonBackupNew_Click);
            // 
            // listViewBackup
            // 
            this.listViewBackup.Location = new System.Drawing.Point(6, 19);
            this.listViewBackup.Name = "listViewBackup";
            this.listViewBackup.Size = new System.Drawing.Size(117, 227);
            this.listViewBackup.TabIndex = 0;
            this.listViewBackup.UseCompatibleStateImageBehavior = false;
            this.listViewBackup.View = System.Windows.Forms.View.List;
            this.listViewBackup.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewBackup_MouseClick);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(873, 136);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 24;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // UserSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(992, 635);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.tabControlMain);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Name = "UserSettings";
            this.Text = "Användare";
            this.Activated += new System.EventHandler(this.UserSettings_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UserSettings_FormClosing);
            this.Load += new System.EventHandler(this.UserSettings_Load);
            this.groupBoxVerification.ResumeLayout(false);
            this.groupBoxVerification.PerformLayout();
            this.groupBoxPayment.ResumeLayout(false);
            this.groupBoxPayment.PerformLayout();
            this.numericUpDownPaymentMaxSearchResults.EndInit();
            this.groupBoxBill.ResumeLayout(false);
            this.groupBoxBill.PerformLayout();
            this.numericUpDownBillMaxSearchResults.EndInit();
            this.groupBoxOrder.ResumeLayout(false);
            this.groupBoxOrder.PerformLayout();
            this.numericUpDownOrderMaxSearchResults.EndInit();
            this.groupBoxTemplate.ResumeLayout(false);
            this.groupBoxTemplate.PerformLayout();
            this.groupBoxCustomer.ResumeLayout(false);
            this.groupBoxCustomer.PerformLayout();
            this.numericUpDownCustomerMaxSearchResults.EndInit();
            this.groupBoxInformation.ResumeLayout(false);
            this.groupBoxInformation.PerformLayout();
            this.tabControlMain.ResumeLayout(false);
            this.tabPageUser.ResumeLayout(false);
            this.groupBoxTicket.ResumeLayout(false);
            this.groupBoxTicket.PerformLayout();
            this.groupBoxCompany.ResumeLayout(false);
            this.groupBoxCompany.PerformLayout();
            this.tabPageDatabase.ResumeLayout(false);
            this.tabPageDatabase.PerformLayout();
            this.tabPageBackup.ResumeLayout(false);
            this.groupBoxBackupUser.ResumeLayout(false);
            this.groupBoxBackupUser.PerformLayout();
            this.groupBoxBackup.ResumeLayout(false);
            this.groupBoxBackup.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
