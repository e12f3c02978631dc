namespace EkonomiReg {

    partial class Form1 {

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.labelKey = new System.Windows.Forms.Label();
            this.textBoxKey = new System.Windows.Forms.TextBox();
            this.labelSerial = new System.Windows.Forms.Label();
            this.textBoxSerial = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.radioButtonTrial = new System.Windows.Forms.RadioButton();
            this.radioButtonLicense = new System.Windows.Forms.RadioButton();
            this.groupBoxRegisterManual = new System.Windows.Forms.GroupBox();
            this.groupBoxManualRegisterInfo = new System.Windows.Forms.GroupBox();
            this.richTextBoxManualRegisterInfo = new System.Windows.Forms.RichTextBox();
            this.buttonCopy = new System.Windows.Forms.Button();
            this.groupBoxChoice = new System.Windows.Forms.GroupBox();
            this.labelCustomerName = new System.Windows.Forms.Label();
            this.textBoxCustomerName = new System.Windows.Forms.TextBox();
            this.radioButtonFree = new System.Windows.Forms.RadioButton();
            this.groupBoxFinish = new System.Windows.Forms.GroupBox();
            this.labelLicenceDate = new System.Windows.Forms.Label();
            this.labelFinishText = new System.Windows.Forms.Label();
            this.buttonBack = new System.Windows.Forms.Button();
            this.groupBoxAgreement = new System.Windows.Forms.GroupBox();
            this.buttonOpenAgreement = new System.Windows.Forms.Button();
            this.buttonCopyAgreement = new System.Windows.Forms.Button();
            this.checkBoxAccept = new System.Windows.Forms.CheckBox();
            this.richTextBoxAgreement = new System.Windows.Forms.RichTextBox();
            this.groupBoxRegister = new System.Windows.Forms.GroupBox();
            this.radioButtonManual = new System.Windows.Forms.RadioButton();
            this.radioButtonAuto = new System.Windows.Forms.RadioButton();
            this.groupBoxRegisterAuto = new System.Windows.Forms.GroupBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.labelCustomerID = new System.Windows.Forms.Label();
            this.textBoxCustomerID = new System.Windows.Forms.TextBox();
            this.groupBoxRegisterConnect = new System.Windows.Forms.GroupBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.timerConnect = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorkerConnect = new System.ComponentModel.BackgroundWorker();
            this.groupBoxRegisterManual.SuspendLayout();
            this.groupBoxManualRegisterInfo.SuspendLayout();
            this.groupBoxChoice.SuspendLayout();
            this.groupBoxFinish.SuspendLayout();
            this.groupBoxAgreement.SuspendLayout();
            this.groupBoxRegister.SuspendLayout();
            this.groupBoxRegisterAuto.SuspendLayout();
            this.groupBoxRegisterConnect.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelKey
            // 
            this.labelKey.AutoSize = true;
            this.labelKey.Location = new System.Drawing.Point(6, 28);
            this.labelKey.Name = "labelKey";
            this.labelKey.Size = new System.Drawing.Size(40, 13);
            this.labelKey.TabIndex = 0;
            this.labelKey.Text = "Nyckel";
            // 
            // textBoxKey
            // 
            this.textBoxKey.Location = new System.Drawing.Point(85, 25);
            this.textBoxKey.Name = "textBoxKey";
            this.textBoxKey.ReadOnly = true;
            this.textBoxKey.Size = new System.Drawing.Size(210, 20);
            this.textBoxKey.TabIndex = 1;
            this.textBoxKey.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxKey.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxKey_MouseClick);
            // 
            // labelSerial
            // 
            this.labelSerial.AutoSize = true;
            this.labelSerial.Location = new System.Drawing.Point(6, 63);
            this.labelSerial.Name = "labelSerial";
            this.labelSerial.Size = new System.Drawing.Size(68, 13);
            this.labelSerial.TabIndex = 3;
            this.labelSerial.Text = "Serienummer";
            // 
            // textBoxSerial
            // 
            this.textBoxSerial.Location = new System.Drawing.Point(85, 60);
            this.textBoxSerial.MaxLength = 48;
            this.textBoxSerial.Name = "textBoxSerial";
            this.textBoxSerial.Size = new System.Drawing.Size(295, 20);
            this.textBoxSerial.TabIndex = 4;
            this.textBoxSerial.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.textBoxSerial.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxSerial_MouseClick);
            this.textBoxSerial.TextChanged += new System.EventHandler(this.textBoxSerial_TextChanged);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(227, 198);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(86, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "...";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(319, 198);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(86, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Avbryt";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // radioButtonTrial
            // 
            this.radioButtonTrial.AutoSize = true;
            this.radioButtonTrial.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonTrial.Location = new System.Drawing.Point(45, 101);
            this.radioButtonTrial.Name = "radioButtonTrial";
            this.radioButtonTrial.Size = new System.Drawing.Size(129, 17);
            this.radioButtonTrial.TabIndex = 3;
            this.radioButtonTrial.TabStop = true;
            this.radioButtonTrial.Text = "PRO - Testa 30 dagar";
            this.radioButtonTrial.UseVisualStyleBackColor = true;
            this.radioButtonTrial.CheckedChanged += new System.EventHandler(this.radioButtonTrial_CheckedChanged);
            // 
            // radioButtonLicense
            // 
            this.radioButtonLicense.AutoSize = true;
            this.radioButtonLicense.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonLicense.Location = new System.Drawing.Point(45, 133);
            this.radioButtonLicense.Name = "radioButtonLicense";
            this.radioButtonLicense.Size = new System.Drawing.Size(117, 17);
            this.radioButtonLicense.TabIndex = 4;
            this.radioButtonLicense.TabStop = true;
            this.radioButtonLicense.Text = "PRO - Betald licens";
            this.radioButtonLicense.UseVisualStyleBackColor = true;
            this.radioButtonLicense.CheckedChanged += new System.EventHandler(this.radioButtonLicense_CheckedChanged);
            // 
            // groupBoxRegisterManual
            // 
            this.groupBoxRegisterManual.Controls.Add(this.groupBoxManualRegisterInfo);
            this.groupBoxRegisterManual.Controls.Add(this.buttonCopy);
            this.groupBoxRegisterManual.Controls.Add(this.textBoxKey);
            this.groupBoxRegisterManual.Controls.Add(this.labelKey);
            this.groupBoxRegisterManual.Controls.Add(this.labelSerial);
            this.groupBoxRegisterManual.Controls.Add(this.textBoxSerial);
            this.groupBoxRegisterManual.Location = new System.Drawing.Point(12, 239);
            this.groupBoxRegisterManual.Name = "groupBoxRegisterManual";
            this.groupBoxRegisterManual.Size = new System.Drawing.Size(393, 180);
            this.groupBoxRegisterManual.TabIndex = 4;
            this.groupBoxRegisterManual.TabStop = false;
            this.groupBoxRegisterManual.Text = "Manuell registrering";
            // 
            // groupBoxManualRegisterInfo
            // 
            this.groupBoxManualRegisterInfo.Controls.Add(this.richTextBoxManualRegisterInfo);
            this.groupBoxManualRegisterInfo.Location = new System.Drawing.Point(6, 86);
            this.groupBoxManualRegisterInfo.Name = "groupBoxManualRegisterInfo";
            this.groupBoxManualRegisterInfo.Size = new System.Drawing.Size(381, 88);
            this.groupBoxManualRegisterInfo.TabIndex = 5;
            this.groupBoxManualRegisterInfo.TabStop = false;
            this.groupBoxManualRegisterInfo.Text = "Instruktion";
            // 
            // richTextBoxManualRegisterInfo
            // 
            this.richTextBoxManualRegisterInfo.BackColor = System.Drawing.Color.White;
            this.richTextBoxManualRegisterInfo.Location = new System.Drawing.Point(6, 19);
            this.richTextBoxManualRegisterInfo.Name = "richTextBoxManualRegisterInfo";
            this.richTextBoxManualRegisterInfo.ReadOnly = true;
            this.richTextBoxManualRegisterInfo.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.richTextBoxManualRegisterInfo.Size = new System.Drawing.Size(368, 63);
            this.richTextBoxManualRegisterInfo.TabIndex = 0;
            this.richTextBoxManualRegisterInfo.Text = "";
            this.richTextBoxManualRegisterInfo.Click += new System.EventHandler(this.richTextBoxManualRegisterInfo_Click);
            // 
            // buttonCopy
            // 
            this.buttonCopy.Location = new System.Drawing.Point(301, 23);
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.Size = new System.Drawing.Size(86, 23);
            this.buttonCopy.TabIndex = 2;
            this.buttonCopy.Text = "Kopiera";
            this.buttonCopy.UseVisualStyleBackColor = true;
            this.buttonCopy.Click += new System.EventHandler(this.buttonCopy_Click);
            // 
            // groupBoxChoice
            // 
            this.groupBoxChoice.Controls.Add(this.labelCustomerName);
            this.groupBoxChoice.Controls.Add(this.textBoxCustomerName);
            this.groupBoxChoice.Controls.Add(this.radioButtonFree);
            this.groupBoxChoice.Controls.Add(this.radioButtonTrial);
            this.groupBoxChoice.Controls.Add(this.radioButtonLicense);
            this.groupBoxChoice.Location = new System.Drawing.Point(12, 12);
            this.groupBoxChoice.Name = "groupBoxChoice";
            this.groupBoxChoice.Size = new System.Drawing.Size(393, 180);
            this.groupBoxChoice.TabIndex = 0;
            this.groupBoxChoice.TabStop = false;
            this.groupBoxChoice.Text = "Registreringsval";
            // 
            // labelCustomerName
            // 
            this.labelCustomerName.AutoSize = true;
            this.labelCustomerName.Location = new System.Drawing.Point(15, 30);
            this.labelCustomerName.Name = "labelCustomerName";
            this.labelCustomerName.Size = new System.Drawing.Size(70, 13);
            this.labelCustomerName.TabIndex = 0;
            this.labelCustomerName.Text = "Registrera till:";
            // 
            // textBoxCustomerName
            // 
            this.textBoxCustomerName.Location = new System.Drawing.Point(105, 27);
            this.textBoxCustomerName.MaxLength = 80;
            this.textBoxCustomerName.Name = "textBoxCustomerName";
            this.textBoxCustomerName.Size = new System.Drawing.Size(220, 20);
            this.textBoxCustomerName.TabIndex = 1;
            this.textBoxCustomerName.TextChanged += new System.EventHandler(this.textBoxCustomerName_TextChanged);
            this.textBoxCustomerName.Leave += new System.EventHandler(this.textBoxCustomerName_Leave);
            // 
            // radioButtonFree
            // 
            this.radioButtonFree.AutoSize = true;
            this.radioButtonFree.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonFree.Location = new System.Drawing.Point(45, 69);
            this.radioButtonFree.Name = "radioButtonFree";
            this.radioButtonFree.Size = new System.Drawing.Size(88, 17);
            this.radioButtonFree.TabIndex = 2;
            this.radioButtonFree.TabStop = true;
            this.radioButtonFree.Text = "Enkel - Gratis";
            this.radioButtonFree.UseVisualStyleBackColor = true;
            this.radioButtonFree.CheckedChanged += new System.EventHandler(this.radioButtonFree_CheckedChanged);
            // 
            // groupBoxFinish
            // 
            this.groupBoxFinish.Controls.Add(this.labelLicenceDate);
            this.groupBoxFinish.Controls.Add(this.labelFinishText);
            this.groupBoxFinish.Location = new System.Drawing.Point(411, 12);
            this.groupBoxFinish.Name = "groupBoxFinish";
            this.groupBoxFinish.Size = new System.Drawing.Size(393, 180);
            this.groupBoxFinish.TabIndex = 6;
            this.groupBoxFinish.TabStop = false;
            this.groupBoxFinish.Text = "Slutför registrering";
            // 
            // labelLicenceDate
            // 
            this.labelLicenceDate.AutoSize = true;
            this.labelLicenceDate.Location = new System.Drawing.Point(83, 41);
            this.labelLicenceDate.Name = "labelLicenceDate";
            this.labelLicenceDate.Size = new System.Drawing.Size(16, 13);
            this.labelLicenceDate.TabIndex = 0;
            this.labelLicenceDate.Text = "---";
            // 
            // labelFinishText
            // 
            this.labelFinishText.AutoSize = true;
            this.labelFinishText.Location = new System.Drawing.Point(83, 117);
            this.labelFinishText.Name = "labelFinishText";
            this.labelFinishText.Size = new System.Drawing.Size(216, 13);
            this.labelFinishText.TabIndex = 1;
            this.labelFinishText.Text = "Tryck på 'Sluför' för att slutföra registreringen";
            // 
            // buttonBack
            // 
            this.buttonBack.Location = new System.Drawing.Point(135, 198);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(86, 23);
            this.buttonBack.TabIndex = 1;
            this.buttonBack.Text = "<< Backa";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // groupBoxAgreement
            // 
            this.groupBoxAgreement.Controls.Add(this.buttonOpenAgreement);
            this.groupBoxAgreement.Controls.Add(this.buttonCopyAgreement);
            this.groupBoxAgreement.Controls.Add(this.checkBoxAccept);
            this.groupBoxAgreement.Controls.Add(this.richTextBoxAgreement);
            this.groupBoxAgreement.Location = new System.Drawing.Point(411, 239);
            this.groupBoxAgreement.Name = "groupBoxAgreement";
            this.groupBoxAgreement.Size = new System.Drawing.Size(393, 180);
            this.groupBoxAgreement.TabIndex = 7;
            this.groupBoxAgreement.TabStop = false;
            this.groupBoxAgreement.Text = "Licensavtal";
            // 
            // buttonOpenAgreement
            // 
            this.buttonOpenAgreement.Location = new System.Drawing.Point(209, 151);
            this.buttonOpenAgreement.Name = "buttonOpenAgreement";
            this.buttonOpenAgreement.Size = new System.Drawing.Size(86, 23);
            this.buttonOpenAgreement.TabIndex = 2;
            this.buttonOpenAgreement.Text = "Öppna...";
            this.buttonOpenAgreement.UseVisualStyleBackColor = true;
            this.buttonOpenAgreement.Click += new System.EventHandler(this.buttonOpenAgreement_Click);
            // 
            // buttonCopyAgreement
            // 
            this.buttonCopyAgreement.Location = new System.Drawing.Point(301, 151);
            this.buttonCopyAgreement.Name = "buttonCopyAgreement";
            this.buttonCopyAgreement.Size = new System.Drawing.Size(86, 23);
            this.buttonCopyAgreement.TabIndex = 3;
            this.buttonCopyAgreement.Text = "Kopiera";
            this.buttonCopyAgreement.UseVisualStyleBackColor = true;
            this.buttonCopyAgreement.Click += new System.EventHandler(this.buttonCopyAgreement_Click);
            // 
            // checkBoxAccept
            // 
            this.checkBoxAccept.AutoSize = true;
            this.checkBoxAccept.Location = new System.Drawing.Point(6, 157);
            this.checkBoxAccept.Name = "checkBoxAccept";
            this.checkBoxAccept.Size = new System.Drawing.Size(110, 17);
            this.checkBoxAccept.TabIndex = 1;
            this.checkBoxAccept.Text = "Acceptera avtalet";
            this.checkBoxAccept.UseVisualStyleBackColor = true;
            this.checkBoxAccept.CheckedChanged += new System.EventHandler(this.checkBoxAccept_CheckedChanged);
            // 
            // richTextBoxAgreement
            // 
            this.richTextBoxAgreement.BackColor = System.Drawing.Color.White;
            this.richTextBoxAgreement.Location = new System.Drawing.Point(6, 19);
            this.richTextBoxAgreement.Name = "richTextBoxAgreement";
            this.richTextBoxAgreement.ReadOnly = true;
            this.richTextBoxAgreement.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.richTextBoxAgreement.Size = new System.Drawing.Size(381, 126);
            this.richTextBoxAgreement.TabIndex = 0;
            this.richTextBoxAgreement.Text = "";
            // 
            // groupBoxRegister
            // 
            this.groupBoxRegister.Controls.Add(this.radioButtonManual);
            this.groupBoxRegister.Controls.Add(this.radioButtonAuto);
            this.groupBoxRegister.Location = new System.Drawing.Point(12, 441);
            this.groupBoxRegister.Name = "groupBoxRegister";
            this.groupBoxRegister.Size = new System.Drawing.Size(393, 180);
            this.groupBoxRegister.TabIndex = 5;
            this.groupBoxRegister.TabStop = false;
            this.groupBoxRegister.Text = "Registrering";
            // 
            // radioButtonManual
            // 
            this.radioButtonManual.AutoSize = true;
            this.radioButtonManual.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonManual.Location = new System.Drawing.Point(45, 95);
            this.radioButtonManual.Name = "radioButtonManual";
            this.radioButtonManual.Size = new System.Drawing.Size(116, 17);
            this.radioButtonManual.TabIndex = 1;
            this.radioButtonManual.TabStop = true;
            this.radioButtonManual.Text = "Manuell registrering";
            this.radioButtonManual.UseVisualStyleBackColor = true;
            // 
            // radioButtonAuto
            // 
            this.radioButtonAuto.AutoSize = true;
            this.radioButtonAuto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonAuto.Location = new System.Drawing.Point(45, 64);
            this.radioButtonAuto.Name = "radioButtonAuto";
            this.radioButtonAuto.Size = new System.Drawing.Size(256, 17);
            this.radioButtonAuto.TabIndex = 0;
            this.radioButtonAuto.TabStop = true;
            this.radioButtonAuto.Text = "Automatisk registrering (kräver tillgång till internet)";
            this.radioButtonAuto.UseVisualStyleBackColor = true;
            // 
            // groupBoxRegisterAuto
            // 
            this.groupBoxRegisterAuto.Controls.Add(this.labelPassword);
            this.groupBoxRegisterAuto.Controls.Add(this.textBoxPassword);
            this.groupBoxRegisterAuto.Controls.Add(this.labelCustomerID);
            this.groupBoxRegisterAuto.Controls.Add(this.textBoxCustomerID);
            this.groupBoxRegisterAuto.Location = new System.Drawing.Point(417, 441);
            this.groupBoxRegisterAuto.Name = "groupBoxRegisterAuto";
            this.groupBoxRegisterAuto.Size = new System.Drawing.Size(393, 180);
            this.groupBoxRegisterAuto.TabIndex = 8;
            this.groupBoxRegisterAuto.TabStop = false;
            this.groupBoxRegisterAuto.Text = "Automatisk registrering";
            this.groupBoxRegisterAuto.VisibleChanged += new System.EventHandler(this.groupBoxRegisterAuto_VisibleChanged);
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(20, 84);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(51, 13);
            this.labelPassword.TabIndex = 2;
            this.labelPassword.Text = "Lösenord";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(105, 81);
            this.textBoxPassword.MaxLength = 200;
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(276, 20);
            this.textBoxPassword.TabIndex = 3;
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.textBoxPassword.TextChanged += new System.EventHandler(this.textBoxCustomerID_TextChanged);
            // 
            // labelCustomerID
            // 
            this.labelCustomerID.AutoSize = true;
            this.labelCustomerID.Location = new System.Drawing.Point(20, 58);
            this.labelCustomerID.Name = "labelCustomerID";
            this.labelCustomerID.Size = new System.Drawing.Size(37, 13);
            this.labelCustomerID.TabIndex = 0;
            this.labelCustomerID.Text = "E-post";
            // 
            // textBoxCustomerID
            // 
            this.textBoxCustomerID.Location = new System.Drawing.Point(105, 55);
            this.textBoxCustomerID.MaxLength = 200;
            this.textBoxCustomerID.Name = "textBoxCustomerID";
            this.textBoxCustomerID.Size = new System.Drawing.Size(276, 20);
            this.textBoxCustomerID.TabIndex = 1;
            this.textBoxCustomerID.TextChanged += new System.EventHandler(this.textBoxCustomerID_TextChanged);
            // 
            // groupBoxRegisterConnect
            // 
            this.groupBoxRegisterConnect.Controls.Add(this.progressBar);
            this.groupBoxRegisterConnect.Location = new System.Drawing.Point(810, 12);
            this.groupBoxRegisterConnect.Name = "groupBoxRegisterConnect";
            this.groupBoxRegisterConnect.Size = new System.Drawing.Size(393, 180);
            this.groupBoxRegisterConnect.TabIndex = 9;
            this.groupBoxRegisterConnect.TabStop = false;
            this.groupBoxRegisterConnect.Text = "Ansluter till servern";
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(99, 71);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(195, 36);
            this.progressBar.TabIndex = 0;
            // 
            // timerConnect
            // 
            this.timerConnect.Interval = 50;
            this.timerConnect.Tick += new System.EventHandler(this.timerConnect_Tick);
            // 
            // backgroundWorkerConnect
            // 
            this.backgroundWorkerConnect.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerConnect_DoWork);
            this.backgroundWorkerConnect.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerConnect_RunWorkerCompleted);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1035, 750);
            this.Controls.Add(this.groupBoxRegisterConnect);
            this.Controls.Add(this.groupBoxRegisterAuto);
            this.Controls.Add(this.groupBoxRegister);
            this.Controls.Add(this.groupBoxAgreement);
            this.Controls.Add(this.buttonBack);
            this.Controls.Add(this.groupBoxFinish);
            this.Controls.Add(this.groupBoxChoice);
            this.Controls.Add(this.groupBoxRegisterManual);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TeldeLio Registrering";
            this.Activated += new System.EventHandler(this.Form1_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.groupBoxRegisterManual.ResumeLayout(false);
            this.groupBoxRegisterManual.PerformLayout();
            this.groupBoxManualRegisterInfo.ResumeLayout(false);
            this.groupBoxChoice.ResumeLayout(false);
            this.groupBoxChoice.PerformLayout();
            this.groupBoxFinish.ResumeLayout(false);
            this.groupBoxFinish.PerformLayout();
            this.groupBoxAgreement.ResumeLayout(false);
            this.groupBoxAgreement.PerformLayout();
            this.groupBoxRegister.ResumeLayout(false);
            this.groupBoxRegister.PerformLayout();
            this.groupBoxRegisterAuto.ResumeLayout(false);
            this.groupBoxRegisterAuto.PerformLayout();
            this.groupBoxRegisterConnect.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelKey;
        private System.Windows.Forms.TextBox textBoxKey;
        private System.Windows.Forms.Label labelSerial;
        private System.Windows.Forms.TextBox textBoxSerial;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.RadioButton radioButtonTrial;
        private System.Windows.Forms.RadioButton radioButtonLicense;
        private System.Windows.Forms.GroupBox groupBoxRegisterManual;
        private System.Windows.Forms.GroupBox groupBoxChoice;
        private System.Windows.Forms.GroupBox groupBoxFinish;
        private System.Windows.Forms.Label labelFinishText;
        private System.Windows.Forms.Button buttonBack;
        private System.Windows.Forms.Button buttonCopy;
        private System.Windows.Forms.Label labelLicenceDate;
        private System.Windows.Forms.GroupBox groupBoxAgreement;
        private System.Windows.Forms.Button buttonCopyAgreement;
        private System.Windows.Forms.CheckBox checkBoxAccept;
        private System.Windows.Forms.RichTextBox richTextBoxAgreement;
        private System.Windows.Forms.RadioButton radioButtonFree;
        private System.Windows.Forms.GroupBox groupBoxRegister;
        private System.Windows.Forms.RadioButton radioButtonManual;
        private System.Windows.Forms.RadioButton radioButtonAuto;
        private System.Windows.Forms.GroupBox groupBoxRegisterAuto;
        private System.Windows.Forms.Label labelCustomerID;
        private System.Windows.Forms.TextBox textBoxCustomerID;
        private System.Windows.Forms.GroupBox groupBoxRegisterConnect;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Timer timerConnect;
        private System.Windows.Forms.Label labelCustomerName;
        private System.Windows.Forms.TextBox textBoxCustomerName;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.Button buttonOpenAgreement;
        private System.Windows.Forms.GroupBox groupBoxManualRegisterInfo;
        private System.Windows.Forms.RichTextBox richTextBoxManualRegisterInfo;
        private System.ComponentModel.BackgroundWorker backgroundWorkerConnect;
    }
}
