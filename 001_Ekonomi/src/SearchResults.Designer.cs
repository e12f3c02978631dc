namespace Ekonomi
{
    public partial class SearchResults
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxOrderAgreementBillEnd = new System.Windows.Forms.TextBox();
            this.textBoxOrderAgreementBillStart = new System.Windows.Forms.TextBox();
            this.labelOrderAgreementPeriodEnd = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBoxOrderAgreementTerminated = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderAgreementCanceled = new System.Windows.Forms.CheckBox();
            this.labelOrderAgreementSupplier = new System.Windows.Forms.Label();
            this.textBoxOrderAgreementReference = new System.Windows.Forms.TextBox();
            this.labelOrderAgreementReference = new System.Windows.Forms.Label();
            this.labelOrderAgreementCampaign = new System.Windows.Forms.Label();
            this.textBoxOrderAgreementMonthlyTotalPrice = new System.Windows.Forms.TextBox();
            this.textBoxOrderAgreementMonthlyPrice = new System.Windows.Forms.TextBox();
            this.labelOrderAgreementPerYear = new System.Windows.Forms.Label();
            this.labelOrderAgreementPerPeriod = new System.Windows.Forms.Label();
            this.labelOrderAgreementPerMonth = new System.Windows.Forms.Label();
            this.textBoxOrderAgreementPeriodTotalPrice = new System.Windows.Forms.TextBox();
            this.textBoxOrderAgreementPeriodPrice = new System.Windows.Forms.TextBox();
            this.textBoxOrderAgreementEnd = new System.Windows.Forms.TextBox();
            this.textBoxOrderAgreementStart = new System.Windows.Forms.TextBox();
            this.labelOrderAgreementPeriod = new System.Windows.Forms.Label();
            this.labelOrderAgreementEndDate = new System.Windows.Forms.Label();
            this.textBoxOrderAgreementVat = new System.Windows.Forms.TextBox();
            this.textBoxOrderAgreementCurrency = new System.Windows.Forms.TextBox();
            this.labelOrderAgreementCancelTime = new System.Windows.Forms.Label();
            this.labelOrderAgreementOurReference = new System.Windows.Forms.Label();
            this.labelOrderAgreementBillIntervall = new System.Windows.Forms.Label();
            this.labelOrderAgreementLength = new System.Windows.Forms.Label();
            this.labelOrderAgreementVat = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.textBoxOrderAgreementOther = new System.Windows.Forms.TextBox();
            this.labelOrderAgreementOther = new System.Windows.Forms.Label();
            this.textBoxOrderAgreementDescription = new System.Windows.Forms.TextBox();
            this.labelOrderAgreementDescription = new System.Windows.Forms.Label();
            this.checkBoxOrderAgreementRenew = new System.Windows.Forms.CheckBox();
            this.checkBoxOrderAgreementUpdatePrice = new System.Windows.Forms.CheckBox();
            this.textBoxOrderAgreementTotalPrice = new System.Windows.Forms.TextBox();
            this.labelOrderAgreementTotalPrice = new System.Windows.Forms.Label();
            this.labelOrderAgreementDiscount = new System.Windows.Forms.Label();
            this.textBoxOrderAgreementPrice = new System.Windows.Forms.TextBox();
            this.labelPrice = new System.Windows.Forms.Label();
            this.labelOrderAgreementAmount = new System.Windows.Forms.Label();
            this.labelOrderAgreementName = new System.Windows.Forms.Label();
            this.labelOrderAgreementNumber = new System.Windows.Forms.Label();
            this.labelOrderAgreementYourReference = new System.Windows.Forms.Label();
            this.labelOrderAgreementCustomerNumber = new System.Windows.Forms.Label();
            this.labelOrderAgreementCustomerName = new System.Windows.Forms.Label();
            this.labelOrderAgreementOrganisationNumber = new System.Windows.Forms.Label();
            this.textBoxCustomerNumber = new System.Windows.Forms.TextBox();
            this.textBoxOrganisationNumber = new System.Windows.Forms.TextBox();
            this.textBoxCustomerName = new System.Windows.Forms.TextBox();
            this.textBoxYourReference = new System.Windows.Forms.TextBox();
            this.textBoxNumber = new System.Windows.Forms.TextBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.textBoxOurReference = new System.Windows.Forms.TextBox();
            this.textBoxBillIntervall = new System.Windows.Forms.TextBox();
            this.textBoxCanceledDate = new System.Windows.Forms.TextBox();
            this.textBoxLength = new System.Windows.Forms.TextBox();
            this.textBoxCancelTime = new System.Windows.Forms.TextBox();
            this.textBoxAmount = new System.Windows.Forms.TextBox();
            this.textBoxCampaign = new System.Windows.Forms.TextBox();
            this.textBoxSupplier = new System.Windows.Forms.TextBox();
            this.textBoxDiscount = new System.Windows.Forms.TextBox();
            this.listViewNotFinalised = new System.Windows.Forms.ListView();
            this.columnHeader5 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader6 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader3 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader4 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.groupBoxAgreement = new System.Windows.Forms.GroupBox();
            this.buttonAgreement = new System.Windows.Forms.Button();
            this.groupBoxMonitor = new System.Windows.Forms.GroupBox();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonSaveChanges = new System.Windows.Forms.Button();
            this.checkBoxInactive = new System.Windows.Forms.CheckBox();
            this.checkBoxFinalised = new System.Windows.Forms.CheckBox();
            this.checkBoxNew = new System.Windows.Forms.CheckBox();
            this.labelNumber = new System.Windows.Forms.Label();
            this.textBoxResultNumber = new System.Windows.Forms.TextBox();
            this.textBoxComment = new System.Windows.Forms.TextBox();
            this.labelComment = new System.Windows.Forms.Label();
            this.groupBoxNotFinalised = new System.Windows.Forms.GroupBox();
            this.groupBoxFinalised = new System.Windows.Forms.GroupBox();
            this.listViewFinalised = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader7 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader8 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader9 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader10 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.comboBoxSearchCriteria = new System.Windows.Forms.ComboBox();
            this.checkBoxIncludeInactive = new System.Windows.Forms.CheckBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelSearchCriteria = new System.Windows.Forms.Label();
            this.groupBoxAgreement.SuspendLayout();
            this.groupBoxMonitor.SuspendLayout();
            this.groupBoxNotFinalised.SuspendLayout();
            this.groupBoxFinalised.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxOrderAgreementBillEnd
            // 
            this.textBoxOrderAgreementBillEnd.Location = new System.Drawing.Point(479, 41);
            this.textBoxOrderAgreementBillEnd.Name = "textBoxOrderAgreementBillEnd";
            this.textBoxOrderAgreementBillEnd.ReadOnly = true;
            this.textBoxOrderAgreementBillEnd.Size = new System.Drawing.Size(70, 20);
            this.textBoxOrderAgreementBillEnd.TabIndex = 47;
            // 
            // textBoxOrderAgreementBillStart
            // 
            this.textBoxOrderAgreementBillStart.Location = new System.Drawing.Point(387, 41);
            this.textBoxOrderAgreementBillStart.Name = "textBoxOrderAgreementBillStart";
            this.textBoxOrderAgreementBillStart.ReadOnly = true;
            this.textBoxOrderAgreementBillStart.Size = new System.Drawing.Size(70, 20);
            this.textBoxOrderAgreementBillStart.TabIndex = 46;
            // 
            // labelOrderAgreementPeriodEnd
            // 
            this.labelOrderAgreementPeriodEnd.AutoSize = true;
            this.labelOrderAgreementPeriodEnd.Location = new System.Drawing.Point(463, 44);
            this.labelOrderAgreementPeriodEnd.Name = "labelOrderAgreementPeriodEnd";
            this.labelOrderAgreementPeriodEnd.Size = new System.Drawing.Size(10, 13);
            this.labelOrderAgreementPeriodEnd.TabIndex = 45;
            this.labelOrderAgreementPeriodEnd.Text = "-";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(281, 44);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 13);
            this.label3.TabIndex = 42;
            this.label3.Text = "Nästa fakturaperiod";
            // 
            // checkBoxOrderAgreementTerminated
            // 
            this.checkBoxOrderAgreementTerminated.AutoCheck = false;
            this.checkBoxOrderAgreementTerminated.AutoSize = true;
            this.checkBoxOrderAgreementTerminated.Location = new System.Drawing.Point(11, 193);
            this.checkBoxOrderAgreementTerminated.Name = "checkBoxOrderAgreementTerminated";
            this.checkBoxOrderAgreementTerminated.Size = new System.Drawing.Size(76, 17);
            this.checkBoxOrderAgreementTerminated.TabIndex = 39;
            this.checkBoxOrderAgreementTerminated.Text = "Makulerad";
            this.checkBoxOrderAgreementTerminated.UseVisualStyleBackColor = true;
            // 
            // checkBoxOrderAgreementCanceled
            // 
            this.checkBoxOrderAgreementCanceled.AutoCheck = false;
            this.checkBoxOrderAgreementCanceled.AutoSize = true;
            this.checkBoxOrderAgreementCanceled.Location = new System.Drawing.Point(11, 175);
            this.checkBoxOrderAgreementCanceled.Name = "checkBoxOrderAgreementCanceled";
            this.checkBoxOrderAgreementCanceled.Size = new System.Drawing.Size(69, 17);
            this.checkBoxOrderAgreementCanceled.TabIndex = 38;
            this.checkBoxOrderAgreementCanceled.Text = "Uppsagd";
            this.checkBoxOrderAgreementCanceled.UseVisualStyleBackColor = true;
            // 
            // labelOrderAgreementSupplier
            // 
            this.labelOrderAgreementSupplier.AutoSize = true;
            this.labelOrderAgreementSupplier.Location = new System.Drawing.Point(281, 176);
            this.labelOrderAgreementSupplier.Name = "labelOrderAgreementSupplier";
            this.labelOrderAgreementSupplier.Size = new System.Drawing.Size(58, 13);
            this.labelOrderAgreementSupplier.TabIndex = 70;
            this.labelOrderAgreementSupplier.Text = "Leverantör";
            this.labelOrderAgreementSupplier.Click += new System.EventHandler(this.labelOrderAgreementSupplier_Click);
            // 
            // textBoxOrderAgreementReference
            // 
            this.textBoxOrderAgreementReference.Location = new System.Drawing.Point(659, 173);
            this.textBoxOrderAgreementReference.Name = "textBoxOrderAgreementReference";
            this.textBoxOrderAgreementReference.ReadOnly = true;
            this.textBoxOrderAgreementReference.Size = new System.Drawing.Size(116, 20);
            this.textBoxOrderAgreementReference.TabIndex = 69;
            // 
            // labelOrderAgreementReference
            // 
            this.labelOrderAgreementReference.AutoSize = true;
            this.labelOrderAgreementReference.Location = new System.Drawing.Point(567, 176);
            this.labelOrderAgreementReference.Name = "labelOrderAgreementReference";
            this.labelOrderAgreementReference.Size = new System.Drawing.Size(74, 13);
            this.labelOrderAgreementReference.TabIndex = 68;
            this.labelOrderAgreementReference.Text = "Avtalsreferens";
            // 
            // labelOrderAgreementCampaign
            // 
            this.labelOrderAgreementCampaign.AutoSize = true;
            this.labelOrderAgreementCampaign.Location = new System.Drawing.Point(281, 154);
            this.labelOrderAgreementCampaign.Name = "labelOrderAgreementCampaign";
            this.labelOrderAgreementCampaign.Size = new System.Drawing.Size(48, 13);
            this.labelOrderAgreementCampaign.TabIndex = 66;
            this.labelOrderAgreementCampaign.Text = "Kampanj";
            this.labelOrderAgreementCampaign.Click += new System.EventHandler(this.labelOrderAgreementCampaign_Click);
            // 
            // textBoxOrderAgreementMonthlyTotalPrice
            // 
            this.textBoxOrderAgreementMonthlyTotalPrice.Location = new System.Drawing.Point(720, 38);
            this.textBoxOrderAgreementMonthlyTotalPrice.Name = "textBoxOrderAgreementMonthlyTotalPrice";
            this.textBoxOrderAgreementMonthlyTotalPrice.ReadOnly = true;
            this.textBoxOrderAgreementMonthlyTotalPrice.Size = new System.Drawing.Size(55, 20);
            this.textBoxOrderAgreementMonthlyTotalPrice.TabIndex = 65;
            this.textBoxOrderAgreementMonthlyTotalPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOrderAgreementMonthlyPrice
            // 
            this.textBoxOrderAgreementMonthlyPrice.Location = new System.Drawing.Point(659, 38);
            this.textBoxOrderAgreementMonthlyPrice.Name = "textBoxOrderAgreementMonthlyPrice";
            this.textBoxOrderAgreementMonthlyPrice.ReadOnly = true;
            this.textBoxOrderAgreementMonthlyPrice.Size = new System.Drawing.Size(55, 20);
            this.textBoxOrderAgreementMonthlyPrice.TabIndex = 64;
            this.textBoxOrderAgreementMonthlyPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelOrderAgreementPerYear
            // 
            this.labelOrderAgreementPerYear.AutoSize = true;
            this.labelOrderAgreementPerYear.Location = new System.Drawing.Point(567, 61);
            this.labelOrderAgreementPerYear.Name = "labelOrderAgreementPerYear";
            this.labelOrderAgreementPerYear.Size = new System.Drawing.Size(35, 13);
            this.labelOrderAgreementPerYear.TabIndex = 63;
            this.labelOrderAgreementPerYear.Text = "Per år";
            // 
            // labelOrderAgreementPerPeriod
            // 
            this.labelOrderAgreementPerPeriod.AutoSize = true;
            this.labelOrderAgreementPerPeriod.Location = new System.Drawing.Point(567, 82);
            this.labelOrderAgreementPerPeriod.Name = "labelOrderAgreementPerPeriod";
            this.labelOrderAgreementPerPeriod.Size = new System.Drawing.Size(88, 13);
            this.labelOrderAgreementPerPeriod.TabIndex = 62;
            this.labelOrderAgreementPerPeriod.Text = "Per fakturaperiod";
            // 
            // labelOrderAgreementPerMonth
            // 
            this.labelOrderAgreementPerMonth.AutoSize = true;
            this.labelOrderAgreementPerMonth.Location = new System.Drawing.Point(567, 41);
            this.labelOrderAgreementPerMonth.Name = "labelOrderAgreementPerMonth";
            this.labelOrderAgreementPerMonth.Size = new System.Drawing.Size(58, 13);
            this.labelOrderAgreementPerMonth.TabIndex = 61;
            this.labelOrderAgreementPerMonth.Text = "Per månad";
            // 
            // textBoxOrderAgreementPeriodTotalPrice
            // 
            this.textBoxOrderAgreementPeriodTotalPrice.Location = new System.Drawing.Point(720, 78);
            this.textBoxOrderAgreementPeriodTotalPrice.Name = "textBoxOrderAgreementPeriodTotalPrice";
            this.textBoxOrderAgreementPeriodTotalPrice.ReadOnly = true;
            this.textBoxOrderAgreementPeriodTotalPrice.Size = new System.Drawing.Size(55, 20);
            this.textBoxOrderAgreementPeriodTotalPrice.TabIndex = 60;
            this.textBoxOrderAgreementPeriodTotalPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOrderAgreementPeriodPrice
            // 
            this.textBoxOrderAgreementPeriodPrice.Location = new System.Drawing.Point(659, 78);
            this.textBoxOrderAgreementPeriodPrice.Name = "textBoxOrderAgreementPeriodPrice";
            this.textBoxOrderAgreementPeriodPrice.ReadOnly = true;
            this.textBoxOrderAgreementPeriodPrice.Size = new System.Drawing.Size(55, 20);
            this.textBoxOrderAgreementPeriodPrice.TabIndex = 59;
            this.textBoxOrderAgreementPeriodPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // textBoxOrderAgreementEnd
            // 
            this.textBoxOrderAgreementEnd.Location = new System.Drawing.Point(479, 19);
            this.textBoxOrderAgreementEnd.Name = "textBoxOrderAgreementEnd";
            this.textBoxOrderAgreementEnd.ReadOnly = true;
            this.textBoxOrderAgreementEnd.Size = new System.Drawing.Size(70, 20);
            this.textBoxOrderAgreementEnd.TabIndex = 58;
            // 
            // textBoxOrderAgreementStart
            // 
            this.textBoxOrderAgreementStart.Location = new System.Drawing.Point(387, 19);
            this.textBoxOrderAgreementStart.Name = "textBoxOrderAgreementStart";
            this.textBoxOrderAgreementStart.ReadOnly = true;
            this.textBoxOrderAgreementStart.Size = new System.Drawing.Size(70, 20);
            this.textBoxOrderAgreementStart.TabIndex = 57;
            // 
            // labelOrderAgreementPeriod
            // 
            this.labelOrderAgreementPeriod.AutoSize = true;
            this.labelOrderAgreementPeriod.Location = new System.Drawing.Point(281, 23);
            this.labelOrderAgreementPeriod.Name = "labelOrderAgreementPeriod";
            this.labelOrderAgreementPeriod.Size = new System.Drawing.Size(65, 13);
            this.labelOrderAgreementPeriod.TabIndex = 56;
            this.labelOrderAgreementPeriod.Text = "Avtalsperiod";
            // 
            // labelOrderAgreementEndDate
            // 
            this.labelOrderAgreementEndDate.AutoSize = true;
            this.labelOrderAgreementEndDate.Location = new System.Drawing.Point(463, 22);
            this.labelOrderAgreementEndDate.Name = "labelOrderAgreementEndDate";
            this.labelOrderAgreementEndDate.Size = new System.Drawing.Size(10, 13);
            this.labelOrderAgreementEndDate.TabIndex = 17;
            this.labelOrderAgreementEndDate.Text = "-";
            // 
            // textBoxOrderAgreementVat
            // 
            this.textBoxOrderAgreementVat.Location = new System.Drawing.Point(659, 146);
            this.textBoxOrderAgreementVat.Name = "textBoxOrderAgreementVat";
            this.textBoxOrderAgreementVat.ReadOnly = true;
            this.textBoxOrderAgreementVat.Size = new System.Drawing.Size(83, 20);
            this.textBoxOrderAgreementVat.TabIndex = 54;
            // 
            // textBoxOrderAgreementCurrency
            // 
            this.textBoxOrderAgreementCurrency.Location = new System.Drawing.Point(659, 124);
            this.textBoxOrderAgreementCurrency.Name = "textBoxOrderAgreementCurrency";
            this.textBoxOrderAgreementCurrency.ReadOnly = true;
            this.textBoxOrderAgreementCurrency.Size = new System.Drawing.Size(83, 20);
            this.textBoxOrderAgreementCurrency.TabIndex = 53;
            // 
            // labelOrderAgreementCancelTime
            // 
            this.labelOrderAgreementCancelTime.AutoSize = true;
            this.labelOrderAgreementCancelTime.Location = new System.Drawing.Point(281, 110);
            this.labelOrderAgreementCancelTime.Name = "labelOrderAgreementCancelTime";
            this.labelOrderAgreementCancelTime.Size = new System.Drawing.Size(130, 13);
            this.labelOrderAgreementCancelTime.TabIndex = 52;
            this.labelOrderAgreementCancelTime.Text = "Uppsägningstid (månader)";
            // 
            // labelOrderAgreementOurReference
            // 
            this.labelOrderAgreementOurReference.AutoSize = true;
            this.labelOrderAgreementOurReference.Location = new System.Drawing.Point(11, 154);
            this.labelOrderAgreementOurReference.Name = "labelOrderAgreementOurReference";
            this.labelOrderAgreementOurReference.Size = new System.Drawing.Size(69, 13);
            this.labelOrderAgreementOurReference.TabIndex = 49;
            this.labelOrderAgreementOurReference.Text = "Vår Referens";
            // 
            // labelOrderAgreementBillIntervall
            // 
            this.labelOrderAgreementBillIntervall.AutoSize = true;
            this.labelOrderAgreementBillIntervall.Location = new System.Drawing.Point(281, 88);
            this.labelOrderAgreementBillIntervall.Name = "labelOrderAgreementBillIntervall";
            this.labelOrderAgreementBillIntervall.Size = new System.Drawing.Size(151, 13);
            this.labelOrderAgreementBillIntervall.TabIndex = 47;
            this.labelOrderAgreementBillIntervall.Text = "Faktureringsintervall (månader)";
            // 
            // labelOrderAgreementLength
            // 
            this.labelOrderAgreementLength.AutoSize = true;
            this.labelOrderAgreementLength.Location = new System.Drawing.Point(281, 66);
            this.labelOrderAgreementLength.Name = "labelOrderAgreementLength";
            this.labelOrderAgreementLength.Size = new System.Drawing.Size(97, 13);
            this.labelOrderAgreementLength.TabIndex = 46;
            this.labelOrderAgreementLength.Text = "Avtalstid (månader)";
            // 
            // labelOrderAgreementVat
            // 
            this.labelOrderAgreementVat.AutoSize = true;
            this.labelOrderAgreementVat.Location = new System.Drawing.Point(567, 149);
            this.labelOrderAgreementVat.Name = "labelOrderAgreementVat";
            this.labelOrderAgreementVat.Size = new System.Drawing.Size(35, 13);
            this.labelOrderAgreementVat.TabIndex = 44;
            this.labelOrderAgreementVat.Text = "Moms";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(567, 127);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(37, 13);
            this.label9.TabIndex = 42;
            this.label9.Text = "Valuta";
            // 
            // textBoxOrderAgreementOther
            // 
            this.textBoxOrderAgreementOther.Location = new System.Drawing.Point(357, 217);
            this.textBoxOrderAgreementOther.Multiline = true;
            this.textBoxOrderAgreementOther.Name = "textBoxOrderAgreementOther";
            this.textBoxOrderAgreementOther.ReadOnly = true;
            this.textBoxOrderAgreementOther.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxOrderAgreementOther.Size = new System.Drawing.Size(418, 29);
            this.textBoxOrderAgreementOther.TabIndex = 41;
            this.textBoxOrderAgreementOther.TextChanged += new System.EventHandler(this.textBoxOrderAgreementOther_TextChanged);
            // 
            // labelOrderAgreementOther
            // 
            this.labelOrderAgreementOther.AutoSize = true;
            this.labelOrderAgreementOther.Location = new System.Drawing.Point(281, 226);
            this.labelOrderAgreementOther.Name = "labelOrderAgreementOther";
            this.labelOrderAgreementOther.Size = new System.Drawing.Size(35, 13);
            this.labelOrderAgreementOther.TabIndex = 40;
            this.labelOrderAgreementOther.Text = "Övrigt";
            this.labelOrderAgreementOther.Click += new System.EventHandler(this.labelOrderAgreementOther_Click);
            // 
            // textBoxOrderAgreementDescription
            // 
            this.textBoxOrderAgreementDescription.Location = new System.Drawing.Point(357, 195);
            this.textBoxOrderAgreementDescription.Name = "textBoxOrderAgreementDescription";
            this.textBoxOrderAgreementDescription.ReadOnly = true;
            this.textBoxOrderAgreementDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxOrderAgreementDescription.Size = new System.Drawing.Size(418, 20);
            this.textBoxOrderAgreementDescription.TabIndex = 39;
            this.textBoxOrderAgreementDescription.TextChanged += new System.EventHandler(this.textBoxOrderAgreementDescription_TextChanged);
            // 
            // labelOrderAgreementDescription
            // 
            this.labelOrderAgreementDescription.AutoSize = true;
            this.labelOrderAgreementDescription.Location = new System.Drawing.Point(281, 200);
            this.labelOrderAgreementDescription.Name = "labelOrderAgreementDescription";
            this.labelOrderAgreementDescription.Size = new System.Drawing.Size(62, 13);
            this.labelOrderAgreementDescription.TabIndex = 38;
            this.labelOrderAgreementDescription.Text = "Beskrivning";
            this.labelOrderAgreementDescription.Click += new System.EventHandler(this.labelOrderAgreementDescription_Click);
            // 
            // checkBoxOrderAgreementRenew
            // 
            this.checkBoxOrderAgreementRenew.AutoCheck = false;
            this.checkBoxOrderAgreementRenew.AutoSize = true;
            this.checkBoxOrderAgreementRenew.Location = new System.Drawing.Point(11, 211);
            this.checkBoxOrderAgreementRenew.Name = "checkBoxOrderAgreementRenew";
            this.checkBoxOrderAgreementRenew.Size = new System.Drawing.Size(115, 17);
            this.checkBoxOrderAgreementRenew.TabIndex = 37;
            this.checkBoxOrderAgreementRenew.Text = "Förnya automatiskt";
            this.checkBoxOrderAgreementRenew.UseVisualStyleBackColor = true;
            // 
            // checkBoxOrderAgreementUpdatePrice
            // 
            this.checkBoxOrderAgreementUpdatePrice.AutoCheck = false;
            this.checkBoxOrderAgreementUpdatePrice.AutoSize = true;
            this.checkBoxOrderAgreementUpdatePrice.Location = new System.Drawing.Point(11, 229);
            this.checkBoxOrderAgreementUpdatePrice.Name = "checkBoxOrderAgreementUpdatePrice";
            this.checkBoxOrderAgreementUpdatePrice.Size = new System.Drawing.Size(157, 17);
            this.checkBoxOrderAgreementUpdatePrice.TabIndex = 35;
            this.checkBoxOrderAgreementUpdatePrice.Text = "Uppdatera pris vid förnyelse";
            this.checkBoxOrderAgreementUpdatePrice.UseVisualStyleBackColor = true;
            // 
            // textBoxOrderAgreementTotalPrice
            // 
            this.textBoxOrderAgreementTotalPrice.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxOrderAgreementTotalPrice.Location = new System.Drawing.Point(720, 58);
            this.textBoxOrderAgreementTotalPrice.Name = "textBoxOrderAgreementTotalPrice";
            this.textBoxOrderAgreementTotalPrice.ReadOnly = true;
            this.textBoxOrderAgreementTotalPrice.Size = new System.Drawing.Size(55, 20);
            this.textBoxOrderAgreementTotalPrice.TabIndex = 15;
            this.textBoxOrderAgreementTotalPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelOrderAgreementTotalPrice
            // 
            this.labelOrderAgreementTotalPrice.AutoSize = true;
            this.labelOrderAgreementTotalPrice.Location = new System.Drawing.Point(717, 22);
            this.labelOrderAgreementTotalPrice.Name = "labelOrderAgreementTotalPrice";
            this.labelOrderAgreementTotalPrice.Size = new System.Drawing.Size(47, 13);
            this.labelOrderAgreementTotalPrice.TabIndex = 14;
            this.labelOrderAgreementTotalPrice.Text = "Totalpris";
            // 
            // labelOrderAgreementDiscount
            // 
            this.labelOrderAgreementDiscount.AutoSize = true;
            this.labelOrderAgreementDiscount.Location = new System.Drawing.Point(567, 104);
            this.labelOrderAgreementDiscount.Name = "labelOrderAgreementDiscount";
            this.labelOrderAgreementDiscount.Size = new System.Drawing.Size(56, 13);
            this.labelOrderAgreementDiscount.TabIndex = 11;
            this.labelOrderAgreementDiscount.Text = "Rabatt (%)";
            // 
            // textBoxOrderAgreementPrice
            // 
            this.textBoxOrderAgreementPrice.Location = new System.Drawing.Point(659, 58);
            this.textBoxOrderAgreementPrice.Name = "textBoxOrderAgreementPrice";
            this.textBoxOrderAgreementPrice.ReadOnly = true;
            this.textBoxOrderAgreementPrice.Size = new System.Drawing.Size(55, 20);
            this.textBoxOrderAgreementPrice.TabIndex = 7;
            this.textBoxOrderAgreementPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // labelPrice
            // 
            this.labelPrice.AutoSize = true;
            this.labelPrice.Location = new System.Drawing.Point(656, 22);
            this.labelPrice.Name = "labelPrice";
            this.labelPrice.Size = new System.Drawing.Size(24, 13);
            this.labelPrice.TabIndex = 6;
            this.labelPrice.Text = "Pris";
            // 
            // labelOrderAgreementAmount
            // 
            this.labelOrderAgreementAmount.AutoSize = true;
            this.labelOrderAgreementAmount.Location = new System.Drawing.Point(281, 132);
            this.labelOrderAgreementAmount.Name = "labelOrderAgreementAmount";
            this.labelOrderAgreementAmount.Size = new System.Drawing.Size(31, 13);
            this.labelOrderAgreementAmount.TabIndex = 4;
            this.labelOrderAgreementAmount.Text = "Antal";
            // 
            // labelOrderAgreementName
            // 
            this.labelOrderAgreementName.AutoSize = true;
            this.labelOrderAgreementName.Location = new System.Drawing.Point(11, 132);
            this.labelOrderAgreementName.Name = "labelOrderAgreementName";
            this.labelOrderAgreementName.Size = new System.Drawing.Size(35, 13);
            this.labelOrderAgreementName.TabIndex = 2;
            this.labelOrderAgreementName.Text = "Namn";
            // 
            // labelOrderAgreementNumber
            // 
            this.labelOrderAgreementNumber.AutoSize = true;
            this.labelOrderAgreementNumber.Location = new System.Drawing.Point(11, 110);
            this.labelOrderAgreementNumber.Name = "labelOrderAgreementNumber";
            this.labelOrderAgreementNumber.Size = new System.Drawing.Size(46, 13);
            this.labelOrderAgreementNumber.TabIndex = 0;
            this.labelOrderAgreementNumber.Text = "Nummer";
            // 
            // labelOrderAgreementYourReference
            // 
            this.labelOrderAgreementYourReference.AutoSize = true;
            this.labelOrderAgreementYourReference.Location = new System.Drawing.Point(11, 88);
            this.labelOrderAgreementYourReference.Name = "labelOrderAgreementYourReference";
            this.labelOrderAgreementYourReference.Size = new System.Drawing.Size(58, 13);
            this.labelOrderAgreementYourReference.TabIndex = 6;
            this.labelOrderAgreementYourReference.Text = "Er referens";
            // 
            // labelOrderAgreementCustomerNumber
            // 
            this.labelOrderAgreementCustomerNumber.AutoSize = true;
            this.labelOrderAgreementCustomerNumber.Location = new System.Drawing.Point(11, 22);
            this.labelOrderAgreementCustomerNumber.Name = "labelOrderAgreementCustomerNumber";
            this.labelOrderAgreementCustomerNumber.Size = new System.Drawing.Size(69, 13);
            this.labelOrderAgreementCustomerNumber.TabIndex = 2;
            this.labelOrderAgreementCustomerNumber.Text = "Kundnummer";
            // 
            // labelOrderAgreementCustomerName
            // 
            this.labelOrderAgreementCustomerName.AutoSize = true;
            this.labelOrderAgreementCustomerName.Location = new System.Drawing.Point(11, 66);
            this.labelOrderAgreementCustomerName.Name = "labelOrderAgreementCustomerName";
            this.labelOrderAgreementCustomerName.Size = new System.Drawing.Size(58, 13);
            this.labelOrderAgreementCustomerName.TabIndex = 5;
            this.labelOrderAgreementCustomerName.Text = "Kundnamn";
            // 
            // labelOrderAgreementOrganisationNumber
            // 
            this.labelOrderAgreementOrganisationNumber.AutoSize = true;
            this.labelOrderAgreementOrganisationNumber.Location = new System.Drawing.Point(11, 44);
            this.labelOrderAgreementOrganisationNumber.Name = "labelOrderAgreementOrganisationNumber";
            this.labelOrderAgreementOrganisationNumber.Size = new System.Drawing.Size(108, 13);
            this.labelOrderAgreementOrganisationNumber.TabIndex = 4;
            this.labelOrderAgreementOrganisationNumber.Text = "Organisationsnummer";
            // 
            // textBoxCustomerNumber
            // 
            this.textBoxCustomerNumber.Location = new System.Drawing.Point(125, 19);
            this.textBoxCustomerNumber.Name = "textBoxCustomerNumber";
            this.textBoxCustomerNumber.ReadOnly = true;
            this.textBoxCustomerNumber.Size = new System.Drawing.Size(100, 20);
            this.textBoxCustomerNumber.TabIndex = 71;
            // 
            // textBoxOrganisationNumber
            // 
            this.textBoxOrganisationNumber.Location = new System.Drawing.Point(125, 41);
            this.textBoxOrganisationNumber.Name = "textBoxOrganisationNumber";
            this.textBoxOrganisationNumber.ReadOnly = true;
            this.textBoxOrganisationNumber.Size = new System.Drawing.Size(141, 20);
            this.textBoxOrganisationNumber.TabIndex = 72;
            // 
            // textBoxCustomerName
            // 
            this.textBoxCustomerName.Location = new System.Drawing.Point(125, 63);
            this.textBoxCustomerName.Name = "textBoxCustomerName";
            this.textBoxCustomerName.ReadOnly = true;
            this.textBoxCustomerName.Size = new System.Drawing.Size(141, 20);
            this.textBoxCustomerName.TabIndex = 73;
            // 
            // textBoxYourReference
            // 
            this.textBoxYourReference.Location = new System.Drawing.Point(125, 85);
            this.textBoxYourReference.Name = "textBoxYourReference";
            this.textBoxYourReference.ReadOnly = true;
            this.textBoxYourReference.Size = new System.Drawing.Size(141, 20);
            this.textBoxYourReference.TabIndex = 74;
            // 
            // textBoxNumber
            // 
            this.textBoxNumber.Location = new System.Drawing.Point(125, 107);
            this.textBoxNumber.Name = "textBoxNumber";
            this.textBoxNumber.ReadOnly = true;
            this.textBoxNumber.Size = new System.Drawing.Size(100, 20);
            this.textBoxNumber.TabIndex = 75;
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(125, 129);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.ReadOnly = true;
            this.textBoxName.Size = new System.Drawing.Size(141, 20);
            this.textBoxName.TabIndex = 76;
            // 
            // textBoxOurReference
            // 
            this.textBoxOurReference.Location = new System.Drawing.Point(125, 151);
            this.textBoxOurReference.Name = "textBoxOurReference";
            this.textBoxOurReference.ReadOnly = true;
            this.textBoxOurReference.Size = new System.Drawing.Size(141, 20);
            this.textBoxOurReference.TabIndex = 77;
            // 
            // textBoxBillIntervall
            // 
            this.textBoxBillIntervall.Location = new System.Drawing.Point(438, 85);
            this.textBoxBillIntervall.Name = "textBoxBillIntervall";
            this.textBoxBillIntervall.ReadOnly = true;
            this.textBoxBillIntervall.Size = new System.Drawing.Size(51, 20);
            this.textBoxBillIntervall.TabIndex = 78;
            // 
            // textBoxCanceledDate
            // 
            this.textBoxCanceledDate.Location = new System.Drawing.Point(125, 173);
            this.textBoxCanceledDate.Name = "textBoxCanceledDate";
            this.textBoxCanceledDate.ReadOnly = true;
            this.textBoxCanceledDate.Size = new System.Drawing.Size(100, 20);
            this.textBoxCanceledDate.TabIndex = 79;
            // 
            // textBoxLength
            // 
            this.textBoxLength.Location = new System.Drawing.Point(438, 63);
            this.textBoxLength.Name = "textBoxLength";
            this.textBoxLength.ReadOnly = true;
            this.textBoxLength.Size = new System.Drawing.Size(51, 20);
            this.textBoxLength.TabIndex = 80;
            // 
            // textBoxCancelTime
            // 
            this.textBoxCancelTime.Location = new System.Drawing.Point(438, 107);
            this.textBoxCancelTime.Name = "textBoxCancelTime";
            this.textBoxCancelTime.ReadOnly = true;
            this.textBoxCancelTime.Size = new System.Drawing.Size(51, 20);
            this.textBoxCancelTime.TabIndex = 81;
            // 
            // textBoxAmount
            // 
            this.textBoxAmount.Location = new System.Drawing.Point(438, 129);
            this.textBoxAmount.Name = "textBoxAmount";
            this.textBoxAmount.ReadOnly = true;
            this.textBoxAmount.Size = new System.Drawing.Size(51, 20);
            this.textBoxAmount.TabIndex = 82;
            // 
            // textBoxCampaign
            // 
            this.textBoxCampaign.Location = new System.Drawing.Point(357, 151);
            this.textBoxCampaign.Name = "textBoxCampaign";
            this.textBoxCampaign.ReadOnly = true;
            this.textBoxCampaign.Size = new System.Drawing.Size(199, 20);
            this.textBoxCampaign.TabIndex = 83;
            // 
            // textBoxSupplier
            // 
            this.textBoxSupplier.Location = new System.Drawing.Point(357, 173);
            this.textBoxSupplier.Name = "textBoxSupplier";
            this.textBoxSupplier.ReadOnly = true;
            this.textBoxSupplier.Size = new System.Drawing.Size(199, 20);
            this.textBoxSupplier.TabIndex = 84;
            // 
            // textBoxDiscount
            // 
            this.textBoxDiscount.Location = new System.Drawing.Point(659, 101);
            this.textBoxDiscount.Name = "textBoxDiscount";
            this.textBoxDiscount.ReadOnly = true;
            this.textBoxDiscount.Size = new System.Drawing.Size(55, 20);
            this.textBoxDiscount.TabIndex = 85;
            this.textBoxDiscount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // listViewNotFinalised
            // 
            this.listViewNotFinalised.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.listViewNotFinalised.FullRowSelect = true;
            this.listViewNotFinalised.Location = new System.Drawing.Point(6, 19);
            this.listViewNotFinalised.Name = "listViewNotFinalised";
            this.listViewNotFinalised.Size = new System.Drawing.Size(359, 94);
            this.listViewNotFinalised.TabIndex = 0;
            this.listViewNotFinalised.UseCompatibleStateImageBehavior = false;
            this.listViewNotFinalised.View = System.Windows.Forms.View.Details;
            this.listViewNotFinalised.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewNotFinalised_ColumnClick);
            this.listViewNotFinalised.ItemActivate += new System.EventHandler(this.listViewNotFinalised_ItemActivate);
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Nummer";
            this.columnHeader5.Width = 68;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Ny";
            this.columnHeader6.Width = 47;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Kundnummer";
            this.columnHeader2.Width = 64;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Kundnamn";
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Avtalsnummer";
            // 
            // groupBoxAgreement
            // 
            this.groupBoxAgreement.Controls.Add(this.buttonAgreement);
            this.groupBoxAgreement.Controls.Add(this.textBoxCanceledDate);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementPeriodEnd);
            this.groupBoxAgreement.Controls.Add(this.textBoxOrderAgreementBillStart);
            this.groupBoxAgreement.Controls.Add(this.textBoxDiscount);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementDescription);
            this.groupBoxAgreement.Controls.Add(this.textBoxSupplier);
            this.groupBoxAgreement.Controls.Add(this.label3);
            this.groupBoxAgreement.Controls.Add(this.textBoxCampaign);
            this.groupBoxAgreement.Controls.Add(this.textBoxOrderAgreementDescription);
            this.groupBoxAgreement.Controls.Add(this.textBoxAmount);
            this.groupBoxAgreement.Controls.Add(this.textBoxOrderAgreementBillEnd);
            this.groupBoxAgreement.Controls.Add(this.textBoxCancelTime);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementOther);
            this.groupBoxAgreement.Controls.Add(this.textBoxLength);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementEndDate);
            this.groupBoxAgreement.Controls.Add(this.textBoxOrderAgreementOther);
            this.groupBoxAgreement.Controls.Add(this.textBoxBillIntervall);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementCancelTime);
            this.groupBoxAgreement.Controls.Add(this.textBoxOurReference);
            this.groupBoxAgreement.Controls.Add(this.labelPrice);
            this.groupBoxAgreement.Controls.Add(this.textBoxName);
            this.groupBoxAgreement.Controls.Add(this.textBoxOrderAgreementStart);
            this.groupBoxAgreement.Controls.Add(this.textBoxNumber);
            this.groupBoxAgreement.Controls.Add(this.textBoxOrderAgreementPrice);
            this.groupBoxAgreement.Controls.Add(this.textBoxYourReference);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementBillIntervall);
            this.groupBoxAgreement.Controls.Add(this.textBoxCustomerName);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementDiscount);
            this.groupBoxAgreement.Controls.Add(this.textBoxOrganisationNumber);
            this.groupBoxAgreement.Controls.Add(this.textBoxOrderAgreementEnd);
            this.groupBoxAgreement.Controls.Add(this.textBoxCustomerNumber);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementLength);
            this.groupBoxAgreement.Controls.Add(this.textBoxOrderAgreementReference);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementTotalPrice);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementReference);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementPeriod);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementYourReference);
            this.groupBoxAgreement.Controls.Add(this.textBoxOrderAgreementTotalPrice);
            this.groupBoxAgreement.Controls.Add(this.textBoxOrderAgreementMonthlyTotalPrice);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementAmount);
            this.groupBoxAgreement.Controls.Add(this.textBoxOrderAgreementMonthlyPrice);
            this.groupBoxAgreement.Controls.Add(this.checkBoxOrderAgreementUpdatePrice);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementSupplier);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementName);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementPerYear);
            this.groupBoxAgreement.Controls.Add(this.checkBoxOrderAgreementRenew);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementCustomerNumber);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementNumber);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementPerPeriod);
            this.groupBoxAgreement.Controls.Add(this.label9);
            this.groupBoxAgreement.Controls.Add(this.checkBoxOrderAgreementTerminated);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementOurReference);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementPerMonth);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementVat);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementCustomerName);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementOrganisationNumber);
            this.groupBoxAgreement.Controls.Add(this.textBoxOrderAgreementPeriodTotalPrice);
            this.groupBoxAgreement.Controls.Add(this.textBoxOrderAgreementCurrency);
            this.groupBoxAgreement.Controls.Add(this.labelOrderAgreementCampaign);
            this.groupBoxAgreement.Controls.Add(this.textBoxOrderAgreementVat);
            this.groupBoxAgreement.Controls.Add(this.textBoxOrderAgreementPeriodPrice);
            this.groupBoxAgreement.Controls.Add(this.checkBoxOrderAgreementCanceled);
            this.groupBoxAgreement.Location = new System.Drawing.Point(12, 12);
            this.groupBoxAgreement.Name = "groupBoxAgreement";
            this.groupBoxAgreement.Size = new System.Drawing.Size(869, 258);
            this.groupBoxAgreement.TabIndex = 88;
            this.groupBoxAgreement.TabStop = false;
            this.groupBoxAgreement.Text = "Avtal";
            // 
            // buttonAgreement
            // 
            this.buttonAgreement.Location = new System.Drawing.Point(788, 19);
            this.buttonAgreement.Name = "buttonAgreement";
            this.buttonAgreement.Size = new System.Drawing.Size(75, 23);
            this.buttonAgreement.TabIndex = 86;
            this.buttonAgreement.Text = "Gå till Avtal";
            this.buttonAgreement.UseVisualStyleBackColor = true;
            // 
            // groupBoxMonitor
            // 
            this.groupBoxMonitor.Controls.Add(this.buttonDelete);
            this.groupBoxMonitor.Controls.Add(this.buttonSaveChanges);
            this.groupBoxMonitor.Controls.Add(this.checkBoxInactive);
            this.groupBoxMonitor.Controls.Add(this.checkBoxFinalised);
            this.groupBoxMonitor.Controls.Add(this.checkBoxNew);
            this.groupBoxMonitor.Controls.Add(this.labelNumber);
            this.groupBoxMonitor.Controls.Add(this.textBoxResultNumber);
            this.groupBoxMonitor.Controls.Add(this.textBoxComment);
            this.groupBoxMonitor.Controls.Add(this.labelComment);
            this.groupBoxMonitor.Location = new System.Drawing.Point(12, 276);
            this.groupBoxMonitor.Name = "groupBoxMonitor";
            this.groupBoxMonitor.Size = new System.Drawing.Size(869, 81);
            this.groupBoxMonitor.TabIndex = 89;
            this.groupBoxMonitor.TabStop = false;
            this.groupBoxMonitor.Text = "Uppföljning";
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(779, 48);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(84, 23);
            this.buttonDelete.TabIndex = 8;
            this.buttonDelete.Text = "Ta Bort";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonSaveChanges
            // 
            this.buttonSaveChanges.Location = new System.Drawing.Point(779, 19);
            this.buttonSaveChanges.Name = "buttonSaveChanges";
            this.buttonSaveChanges.Size = new System.Drawing.Size(84, 23);
            this.buttonSaveChanges.TabIndex = 7;
            this.buttonSaveChanges.Text = "Spara Ändring";
            this.buttonSaveChanges.UseVisualStyleBackColor = true;
            this.buttonSaveChanges.Click += new System.EventHandler(this.buttonSaveChanges_Click);
            // 
            // checkBoxInactive
            // 
            this.checkBoxInactive.AutoSize = true;
            this.checkBoxInactive.Location = new System.Drawing.Point(350, 21);
            this.checkBoxInactive.Name = "checkBoxInactive";
            this.checkBoxInactive.Size = new System.Drawing.Size(58, 17);
            this.checkBoxInactive.TabIndex = 4;
            this.checkBoxInactive.Text = "Inaktiv";
            this.checkBoxInactive.UseVisualStyleBackColor = true;
            this.checkBoxInactive.CheckedChanged += new System.EventHandler(this.checkBoxInactive_CheckedChanged);
            // 
            // checkBoxFinalised
            // 
            this.checkBoxFinalised.AutoSize = true;
            this.checkBoxFinalised.Location = new System.Drawing.Point(277, 21);
            this.checkBoxFinalised.Name = "checkBoxFinalised";
            this.checkBoxFinalised.Size = new System.Drawing.Size(67, 17);
            this.checkBoxFinalised.TabIndex = 3;
            this.checkBoxFinalised.Text = "Avslutad";
            this.checkBoxFinalised.UseVisualStyleBackColor = true;
            this.checkBoxFinalised.CheckedChanged += new System.EventHandler(this.checkBoxFinalised_CheckedChanged);
            // 
            // checkBoxNew
            // 
            this.checkBoxNew.AutoSize = true;
            this.checkBoxNew.Location = new System.Drawing.Point(232, 21);
            this.checkBoxNew.Name = "checkBoxNew";
            this.checkBoxNew.Size = new System.Drawing.Size(39, 17);
            this.checkBoxNew.TabIndex = 2;
            this.checkBoxNew.Text = "Ny";
            this.checkBoxNew.UseVisualStyleBackColor = true;
            this.checkBoxNew.CheckedChanged += new System.EventHandler(this.checkBoxNew_CheckedChanged);
            // 
            // labelNumber
            // 
            this.labelNumber.AutoSize = true;
            this.labelNumber.Location = new System.Drawing.Point(6, 22);
            this.labelNumber.Name = "labelNumber";
            this.labelNumber.Size = new System.Drawing.Size(46, 13);
            this.labelNumber.TabIndex = 0;
            this.labelNumber.Text = "Nummer";
            // 
            // textBoxResultNumber
            // 
            this.textBoxResultNumber.Location = new System.Drawing.Point(72, 19);
            this.textBoxResultNumber.Name = "textBoxResultNumber";
            this.textBoxResultNumber.ReadOnly = true;
            this.textBoxResultNumber.Size = new System.Drawing.Size(134, 20);
            this.textBoxResultNumber.TabIndex = 1;
            // 
            // textBoxComment
            // 
            this.textBoxComment.Location = new System.Drawing.Point(72, 45);
            this.textBoxComment.Multiline = true;
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxComment.Size = new System.Drawing.Size(670, 30);
            this.textBoxComment.TabIndex = 6;
            this.textBoxComment.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelComment
            // 
            this.labelComment.AutoSize = true;
            this.labelComment.Location = new System.Drawing.Point(6, 48);
            this.labelComment.Name = "labelComment";
            this.labelComment.Size = new System.Drawing.Size(60, 13);
            this.labelComment.TabIndex = 5;
            this.labelComment.Text = "Kommentar";
            // 
            // groupBoxNotFinalised
            // 
            this.groupBoxNotFinalised.Controls.Add(this.listViewNotFinalised);
            this.groupBoxNotFinalised.Location = new System.Drawing.Point(133, 363);
            this.groupBoxNotFinalised.Name = "groupBoxNotFinalised";
            this.groupBoxNotFinalised.Size = new System.Drawing.Size(371, 119);
            this.groupBoxNotFinalised.TabIndex = 2;
            this.groupBoxNotFinalised.TabStop = false;
            this.groupBoxNotFinalised.Text = "Ej avslutade";
            // 
            // groupBoxFinalised
            // 
            this.groupBoxFinalised.Controls.Add(this.listViewFinalised);
            this.groupBoxFinalised.Location = new System.Drawing.Point(510, 363);
            this.groupBoxFinalised.Name = "groupBoxFinalised";
            this.groupBoxFinalised.Size = new System.Drawing.Size(371, 119);
            this.groupBoxFinalised.TabIndex = 3;
            this.groupBoxFinalised.TabStop = false;
            this.groupBoxFinalised.Text = "Avslutade";
            // 
            // listViewFinalised
            // 
            this.listViewFinalised.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader7,
            this.columnHeader8,
            this.columnHeader9,
            this.columnHeader10});
            this.listViewFinalised.FullRowSelect = true;
            this.listViewFinalised.Location = new System.Drawing.Point(6, 19);
            this.listViewFinalised.Name = "listViewFinalised";
            this.listViewFinalised.Size = new System.Drawing.Size(359, 94);
            this.listViewFinalised.TabIndex = 0;
            this.listViewFinalised.UseCompatibleStateImageBehavior = false;
            this.listViewFinalised.View = System.Windows.Forms.View.Details;
            this.listViewFinalised.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewFinalised_ColumnClick);
            this.listViewFinalised.ItemActivate += new System.EventHandler(this.listViewFinalised_ItemActivate);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Nummer";
            this.columnHeader1.Width = 68;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Ny";
            this.columnHeader7.Width = 47;
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Kundnummer";
            this.columnHeader8.Width = 64;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Kundnamn";
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Avtalsnummer";
            // 
            // comboBoxSearchCriteria
            // 
            this.comboBoxSearchCriteria.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSearchCriteria.FormattingEnabled = true;
            this.comboBoxSearchCriteria.Location = new System.Drawing.Point(12, 398);
            this.comboBoxSearchCriteria.Name = "comboBoxSearchCriteria";
            this.comboBoxSearchCriteria.Size = new System.Drawing.Size(112, 21);
            this.comboBoxSearchCriteria.TabIndex = 0;
            this.comboBoxSearchCriteria.SelectionChangeCommitted += new System.EventHandler(this.comboBoxSearchCriteria_SelectionChangeCommitted);
            // 
            // checkBoxIncludeInactive
            // 
            this.checkBoxIncludeInactive.AutoSize = true;
            this.checkBoxIncludeInactive.Location = new System.Drawing.Point(12, 425);
            this.checkBoxIncludeInactive.Name = "checkBoxIncludeInactive";
            this.checkBoxIncludeInactive.Size = new System.Drawing.Size(110, 17);
            this.checkBoxIncludeInactive.TabIndex = 93;
            this.checkBoxIncludeInactive.Text = "Inkludera inaktiva";
            this.checkBoxIncludeInactive.UseVisualStyleBackColor = true;
            this.checkBoxIncludeInactive.CheckedChanged += new System.EventHandler(this.checkBoxIncludeInactive_CheckedChanged);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(12, 459);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Stäng";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // labelSearchCriteria
            // 
            this.labelSearchCriteria.AutoSize = true;
            this.labelSearchCriteria.Location = new System.Drawing.Point(12, 382);
            this.labelSearchCriteria.Name = "labelSearchCriteria";
            this.labelSearchCriteria.Size = new System.Drawing.Size(48, 13);
            this.labelSearchCriteria.TabIndex = 95;
            this.labelSearchCriteria.Text = "Sökprofil";
            // 
            // SearchResults
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(893, 492);
            this.Controls.Add(this.labelSearchCriteria);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.checkBoxIncludeInactive);
            this.Controls.Add(this.comboBoxSearchCriteria);
            this.Controls.Add(this.groupBoxFinalised);
            this.Controls.Add(this.groupBoxNotFinalised);
            this.Controls.Add(this.groupBoxMonitor);
            this.Controls.Add(this.groupBoxAgreement);
            this.MinimumSize = new System.Drawing.Size(909, 530);
            this.Name = "SearchResults";
            this.ShowIcon = false;
            this.Text = "Sökresultat";
            this.Activated += new System.EventHandler(this.SearchResults_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SearchResults_FormClosing);
            this.Load += new System.EventHandler(this.SearchResults_Load);
            this.SizeChanged += new System.EventHandler(this.SearchResults_SizeChanged);
            this.groupBoxAgreement.ResumeLayout(false);
            this.groupBoxAgreement.PerformLayout();
            this.groupBoxMonitor.ResumeLayout(false);
            this.groupBoxMonitor.PerformLayout();
            this.groupBoxNotFinalised.ResumeLayout(false);
            this.groupBoxFinalised.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
