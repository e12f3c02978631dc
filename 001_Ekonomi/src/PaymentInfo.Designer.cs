using System;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// Shows the details of one payment, which Form1 fills; the boxes whose typing Form1 follows and
    /// saves with the payment are writable, those read from the OCR file alone are read-only. The
    /// other pieces declare the fields; the layout, constructor and the members Form1 calls
    /// (CloseForm, SetSelectedLanguage) are here.
    /// </summary>
    public partial class PaymentInfo
    {
        public PaymentInfo()
        {
            timerWait = new System.Windows.Forms.Timer();
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new ToolTip(this.components);
            this.labelToBGAccount = new Label();
            this.textBoxToBGAccount = new TextBox();
            this.labelFromBank = new Label();
            this.textBoxFromBank = new TextBox();
            this.labelToBank = new Label();
            this.textBoxToBank = new TextBox();
            this.labelBGC = new Label();
            this.textBoxBGC = new TextBox();
            this.labelAvi = new Label();
            this.textBoxAvi = new TextBox();
            this.labelCode = new Label();
            this.textBoxCode = new TextBox();
            this.labelAvdragskod = new Label();
            this.textBoxAvdragskod = new TextBox();
            this.labelName1 = new Label();
            this.textBoxName1 = new TextBox();
            this.labelName2 = new Label();
            this.textBoxName2 = new TextBox();
            this.labelAddress = new Label();
            this.textBoxAddress = new TextBox();
            this.labelZipCode = new Label();
            this.textBoxZipCode = new TextBox();
            this.labelCity = new Label();
            this.textBoxCity = new TextBox();
            this.labelCountry = new Label();
            this.textBoxCountry = new TextBox();
            this.labelOrganisationNumber = new Label();
            this.textBoxOrganisationNumber = new TextBox();
            this.labelText = new Label();
            this.textBoxText = new TextBox();
            this.buttonClose = new Button();
            this.SuspendLayout();
            this.labelToBGAccount.AutoSize = true;
            this.labelToBGAccount.Location = new System.Drawing.Point(12, 15);
            this.labelToBGAccount.Name = "labelToBGAccount";
            this.textBoxToBGAccount.Location = new System.Drawing.Point(150, 12);
            this.textBoxToBGAccount.Name = "textBoxToBGAccount";
            this.textBoxToBGAccount.Size = new System.Drawing.Size(260, 20);
            this.textBoxToBGAccount.TabIndex = 0;
            this.Controls.Add(this.labelToBGAccount);
            this.Controls.Add(this.textBoxToBGAccount);
            this.labelFromBank.AutoSize = true;
            this.labelFromBank.Location = new System.Drawing.Point(12, 41);
            this.labelFromBank.Name = "labelFromBank";
            this.textBoxFromBank.Location = new System.Drawing.Point(150, 38);
            this.textBoxFromBank.Name = "textBoxFromBank";
            this.textBoxFromBank.ReadOnly = true;
            this.textBoxFromBank.Size = new System.Drawing.Size(260, 20);
            this.textBoxFromBank.TabIndex = 1;
            this.Controls.Add(this.labelFromBank);
            this.Controls.Add(this.textBoxFromBank);
            this.labelToBank.AutoSize = true;
            this.labelToBank.Location = new System.Drawing.Point(12, 67);
            this.labelToBank.Name = "labelToBank";
            this.textBoxToBank.Location = new System.Drawing.Point(150, 64);
            this.textBoxToBank.Name = "textBoxToBank";
            this.textBoxToBank.ReadOnly = true;
            this.textBoxToBank.Size = new System.Drawing.Size(260, 20);
            this.textBoxToBank.TabIndex = 2;
            this.Controls.Add(this.labelToBank);
            this.Controls.Add(this.textBoxToBank);
            this.labelBGC.AutoSize = true;
            this.labelBGC.Location = new System.Drawing.Point(12, 93);
            this.labelBGC.Name = "labelBGC";
            this.textBoxBGC.Location = new System.Drawing.Point(150, 90);
            this.textBoxBGC.Name = "textBoxBGC";
            this.textBoxBGC.ReadOnly = true;
            this.textBoxBGC.Size = new System.Drawing.Size(260, 20);
            this.textBoxBGC.TabIndex = 3;
            this.Controls.Add(this.labelBGC);
            this.Controls.Add(this.textBoxBGC);
            this.labelAvi.AutoSize = true;
            this.labelAvi.Location = new System.Drawing.Point(12, 119);
            this.labelAvi.Name = "labelAvi";
            this.textBoxAvi.Location = new System.Drawing.Point(150, 116);
            this.textBoxAvi.Name = "textBoxAvi";
            this.textBoxAvi.ReadOnly = true;
            this.textBoxAvi.Size = new System.Drawing.Size(260, 20);
            this.textBoxAvi.TabIndex = 4;
            this.Controls.Add(this.labelAvi);
            this.Controls.Add(this.textBoxAvi);
            this.labelCode.AutoSize = true;
            this.labelCode.Location = new System.Drawing.Point(12, 145);
            this.labelCode.Name = "labelCode";
            this.textBoxCode.Location = new System.Drawing.Point(150, 142);
            this.textBoxCode.Name = "textBoxCode";
            this.textBoxCode.ReadOnly = true;
            this.textBoxCode.Size = new System.Drawing.Size(260, 20);
            this.textBoxCode.TabIndex = 5;
            this.Controls.Add(this.labelCode);
            this.Controls.Add(this.textBoxCode);
            this.labelAvdragskod.AutoSize = true;
            this.labelAvdragskod.Location = new System.Drawing.Point(12, 171);
            this.labelAvdragskod.Name = "labelAvdragskod";
            this.textBoxAvdragskod.Location = new System.Drawing.Point(150, 168);
            this.textBoxAvdragskod.Name = "textBoxAvdragskod";
            this.textBoxAvdragskod.ReadOnly = true;
            this.textBoxAvdragskod.Size = new System.Drawing.Size(260, 20);
            this.textBoxAvdragskod.TabIndex = 6;
            this.Controls.Add(this.labelAvdragskod);
            this.Controls.Add(this.textBoxAvdragskod);
            this.labelName1.AutoSize = true;
            this.labelName1.Location = new System.Drawing.Point(12, 197);
            this.labelName1.Name = "labelName1";
            this.textBoxName1.Location = new System.Drawing.Point(150, 194);
            this.textBoxName1.Name = "textBoxName1";
            this.textBoxName1.Size = new System.Drawing.Size(260, 20);
            this.textBoxName1.TabIndex = 7;
            this.Controls.Add(this.labelName1);
            this.Controls.Add(this.textBoxName1);
            this.labelName2.AutoSize = true;
            this.labelName2.Location = new System.Drawing.Point(12, 223);
            this.labelName2.Name = "labelName2";
            this.textBoxName2.Location = new System.Drawing.Point(150, 220);
            this.textBoxName2.Name = "textBoxName2";
            this.textBoxName2.Size = new System.Drawing.Size(260, 20);
            this.textBoxName2.TabIndex = 8;
            this.Controls.Add(this.labelName2);
            this.Controls.Add(this.textBoxName2);
            this.labelAddress.AutoSize = true;
            this.labelAddress.Location = new System.Drawing.Point(12, 249);
            this.labelAddress.Name = "labelAddress";
            this.textBoxAddress.Location = new System.Drawing.Point(150, 246);
            this.textBoxAddress.Name = "textBoxAddress";
            this.textBoxAddress.Size = new System.Drawing.Size(260, 20);
            this.textBoxAddress.TabIndex = 9;
            this.Controls.Add(this.labelAddress);
            this.Controls.Add(this.textBoxAddress);
            this.labelZipCode.AutoSize = true;
            this.labelZipCode.Location = new System.Drawing.Point(12, 275);
            this.labelZipCode.Name = "labelZipCode";
            this.textBoxZipCode.Location = new System.Drawing.Point(150, 272);
            this.textBoxZipCode.Name = "textBoxZipCode";
            this.textBoxZipCode.Size = new System.Drawing.Size(260, 20);
            this.textBoxZipCode.TabIndex = 10;
            this.Controls.Add(this.labelZipCode);
            this.Controls.Add(this.textBoxZipCode);
            this.labelCity.AutoSize = true;
            this.labelCity.Location = new System.Drawing.Point(12, 301);
            this.labelCity.Name = "labelCity";
            this.textBoxCity.Location = new System.Drawing.Point(150, 298);
            this.textBoxCity.Name = "textBoxCity";
            this.textBoxCity.Size = new System.Drawing.Size(260, 20);
            this.textBoxCity.TabIndex = 11;
            this.Controls.Add(this.labelCity);
            this.Controls.Add(this.textBoxCity);
            this.labelCountry.AutoSize = true;
            this.labelCountry.Location = new System.Drawing.Point(12, 327);
            this.labelCountry.Name = "labelCountry";
            this.textBoxCountry.Location = new System.Drawing.Point(150, 324);
            this.textBoxCountry.Name = "textBoxCountry";
            this.textBoxCountry.Size = new System.Drawing.Size(260, 20);
            this.textBoxCountry.TabIndex = 12;
            this.Controls.Add(this.labelCountry);
            this.Controls.Add(this.textBoxCountry);
            this.labelOrganisationNumber.AutoSize = true;
            this.labelOrganisationNumber.Location = new System.Drawing.Point(12, 353);
            this.labelOrganisationNumber.Name = "labelOrganisationNumber";
            this.textBoxOrganisationNumber.Location = new System.Drawing.Point(150, 350);
            this.textBoxOrganisationNumber.Name = "textBoxOrganisationNumber";
            this.textBoxOrganisationNumber.Size = new System.Drawing.Size(260, 20);
            this.textBoxOrganisationNumber.TabIndex = 13;
            this.Controls.Add(this.labelOrganisationNumber);
            this.Controls.Add(this.textBoxOrganisationNumber);
            this.labelText.AutoSize = true;
            this.labelText.Location = new System.Drawing.Point(12, 379);
            this.labelText.Name = "labelText";
            this.textBoxText.Location = new System.Drawing.Point(150, 376);
            this.textBoxText.Name = "textBoxText";
            this.textBoxText.Size = new System.Drawing.Size(260, 20);
            this.textBoxText.TabIndex = 14;
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.textBoxText);
            this.buttonClose.Location = new System.Drawing.Point(335, 410);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 15;
            this.Controls.Add(this.buttonClose);
            this.AcceptButton = this.buttonClose;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(422, 445);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PaymentInfo";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.PaymentInfo_Load);
            this.FormClosing += new FormClosingEventHandler(this.PaymentInfo_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
            SetSelectedLanguage("");
        }

        private void PaymentInfo_Load(object sender, EventArgs e)
        {
            if (boolLoadFinished != true)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
            formOpen = true;
        }

        private void PaymentInfo_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing only hides the window, so Form1 can fill and show it again.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }

        public void CloseForm()
        {
            formOpen = false;
            this.Visible = false;
        }

        public void SetSelectedLanguage(string selectedLanguage)
        {
            this.selectedLanguage = selectedLanguage;
            if (selectedLanguage == "en")
            {
                labelToBGAccount.Text = "To BG account";
                labelFromBank.Text = "From bank account";
                labelToBank.Text = "To bank account";
                labelBGC.Text = "BGC number";
                labelAvi.Text = "Advice";
                labelCode.Text = "Payment code";
                labelAvdragskod.Text = "Deduction code";
                labelName1.Text = "Name 1";
                labelName2.Text = "Name 2";
                labelAddress.Text = "Address";
                labelZipCode.Text = "Zip code";
                labelCity.Text = "City";
                labelCountry.Text = "Country";
                labelOrganisationNumber.Text = "Organisation number";
                labelText.Text = "Text";
                buttonClose.Text = "Close";
                Text = "Payment information";
            }
            else if (selectedLanguage == "no")
            {
                labelToBGAccount.Text = "Til BG-konto";
                labelFromBank.Text = "Fra bankkonto";
                labelToBank.Text = "Til bankkonto";
                labelBGC.Text = "BGC-nummer";
                labelAvi.Text = "Avi";
                labelCode.Text = "Betalingskode";
                labelAvdragskod.Text = "Fradragskode";
                labelName1.Text = "Navn 1";
                labelName2.Text = "Navn 2";
                labelAddress.Text = "Adresse";
                labelZipCode.Text = "Postnummer";
                labelCity.Text = "Poststed";
                labelCountry.Text = "Land";
                labelOrganisationNumber.Text = "Organisasjonsnummer";
                labelText.Text = "Tekst";
                buttonClose.Text = "Lukk";
                Text = "Betalingsinformasjon";
            }
            else if (selectedLanguage == "de")
            {
                labelToBGAccount.Text = "Til BG-konto";
                labelFromBank.Text = "Fra bankkonto";
                labelToBank.Text = "Til bankkonto";
                labelBGC.Text = "BGC-nummer";
                labelAvi.Text = "Advis";
                labelCode.Text = "Betalingskode";
                labelAvdragskod.Text = "Fradragskode";
                labelName1.Text = "Navn 1";
                labelName2.Text = "Navn 2";
                labelAddress.Text = "Adresse";
                labelZipCode.Text = "Postnummer";
                labelCity.Text = "By";
                labelCountry.Text = "Land";
                labelOrganisationNumber.Text = "Organisationsnummer";
                labelText.Text = "Tekst";
                buttonClose.Text = "Luk";
                Text = "Betalingsinformation";
            }
            else if (selectedLanguage == "fi")
            {
                labelToBGAccount.Text = "BG-tilille";
                labelFromBank.Text = "Pankkitililtä";
                labelToBank.Text = "Pankkitilille";
                labelBGC.Text = "BGC-numero";
                labelAvi.Text = "Ilmoitus";
                labelCode.Text = "Maksukoodi";
                labelAvdragskod.Text = "Vähennyskoodi";
                labelName1.Text = "Nimi 1";
                labelName2.Text = "Nimi 2";
                labelAddress.Text = "Osoite";
                labelZipCode.Text = "Postinumero";
                labelCity.Text = "Kaupunki";
                labelCountry.Text = "Maa";
                labelOrganisationNumber.Text = "Y-tunnus";
                labelText.Text = "Teksti";
                buttonClose.Text = "Sulje";
                Text = "Maksun tiedot";
            }
            else
            {
                labelToBGAccount.Text = "Till BG-konto";
                labelFromBank.Text = "Från bankkonto";
                labelToBank.Text = "Till bankkonto";
                labelBGC.Text = "BGC-nummer";
                labelAvi.Text = "Avi";
                labelCode.Text = "Betalningskod";
                labelAvdragskod.Text = "Avdragskod";
                labelName1.Text = "Namn 1";
                labelName2.Text = "Namn 2";
                labelAddress.Text = "Adress";
                labelZipCode.Text = "Postnummer";
                labelCity.Text = "Ort";
                labelCountry.Text = "Land";
                labelOrganisationNumber.Text = "Organisationsnummer";
                labelText.Text = "Text";
                buttonClose.Text = "Stäng";
                Text = "Betalningsinformation";
            }
        }
    }
}
