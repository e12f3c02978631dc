using System;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The dialog Form1 opens to verify payments: it picks which checks Form1's OK handler runs
    /// (payments against invoices, payments of paid invoices, zero invoices): its
    /// controls and the members Form1 calls.
    /// </summary>
    public partial class PaymentsVerify : Form
    {
        public CheckBox checkBoxPayments;
        public CheckBox checkBoxPaidBills;
        public CheckBox checkBoxZeroBills;
        public Button buttonOK;
        public Button buttonCancel;
        public bool boolLoadFinished = false;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public short licenseType;
        public short showToolTipListView;
        private bool formOpen = false;

        public PaymentsVerify()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.checkBoxPayments = new CheckBox();
            this.checkBoxPaidBills = new CheckBox();
            this.checkBoxZeroBills = new CheckBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.checkBoxPayments.AutoSize = true;
            this.checkBoxPayments.Location = new System.Drawing.Point(12, 12);
            this.checkBoxPayments.Name = "checkBoxPayments";
            this.checkBoxPayments.TabIndex = 0;
            this.checkBoxPaidBills.AutoSize = true;
            this.checkBoxPaidBills.Location = new System.Drawing.Point(12, 35);
            this.checkBoxPaidBills.Name = "checkBoxPaidBills";
            this.checkBoxPaidBills.TabIndex = 1;
            this.checkBoxZeroBills.AutoSize = true;
            this.checkBoxZeroBills.Location = new System.Drawing.Point(12, 58);
            this.checkBoxZeroBills.Name = "checkBoxZeroBills";
            this.checkBoxZeroBills.TabIndex = 2;
            this.buttonOK.Location = new System.Drawing.Point(116, 90);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonCancel.Location = new System.Drawing.Point(212, 90);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(314, 125);
            this.Controls.Add(this.checkBoxPayments);
            this.Controls.Add(this.checkBoxPaidBills);
            this.Controls.Add(this.checkBoxZeroBills);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PaymentsVerify";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.PaymentsVerify_Load);
            this.FormClosing += new FormClosingEventHandler(this.PaymentsVerify_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
            SetSelectedLanguage("");
        }

        private void PaymentsVerify_Load(object sender, EventArgs e)
        {
            if (boolLoadFinished != true)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
            formOpen = true;
        }

        private void PaymentsVerify_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing only hides the dialog, so Form1 can show it again.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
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
                checkBoxPayments.Text = "Verify invoices and payments";
                checkBoxPaidBills.Text = "Check payments";
                checkBoxZeroBills.Text = "Check invoices";
                buttonOK.Text = "Verify";
                buttonCancel.Text = "Cancel";
                Text = "Verify payments";
            }
            else if (selectedLanguage == "no")
            {
                checkBoxPayments.Text = "Verifiser fakturaer og betalinger";
                checkBoxPaidBills.Text = "Sjekk innbetalinger";
                checkBoxZeroBills.Text = "Sjekk fakturaer";
                buttonOK.Text = "Verifiser";
                buttonCancel.Text = "Avbryt";
                Text = "Verifiser betalinger";
            }
            else if (selectedLanguage == "de")
            {
                checkBoxPayments.Text = "Bekræft fakturaer og betalinger";
                checkBoxPaidBills.Text = "Tjek betalinger";
                checkBoxZeroBills.Text = "Tjek fakturaer";
                buttonOK.Text = "Bekræft";
                buttonCancel.Text = "Afbryd";
                Text = "Bekræft betalinger";
            }
            else if (selectedLanguage == "fi")
            {
                checkBoxPayments.Text = "Laskujen ja maksujen tarkistaminen";
                checkBoxPaidBills.Text = "Maksujen tarkistaminen";
                checkBoxZeroBills.Text = "Laskutusten tarkistaminen";
                buttonOK.Text = "Tarkista";
                buttonCancel.Text = "Peruuta";
                Text = "Maksujen tarkistaminen";
            }
            else
            {
                checkBoxPayments.Text = "Verifiera fakturor och inbetalningar";
                checkBoxPaidBills.Text = "Kontrollera inbetalningar";
                checkBoxZeroBills.Text = "Kontrollera fakturor";
                buttonOK.Text = "Verifiera";
                buttonCancel.Text = "Avbryt";
                Text = "Verifiera inbetalningar";
            }
        }
    }
}
