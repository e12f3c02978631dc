using System;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The dialog in which a payment of a bill is entered by hand. Form1 fills the amount,
    /// currency and date from the bill and sets billID and reference; its OK handler stores the
    /// payment. The controls and the members Form1 calls are here; the form's helpers are in
    /// the other pieces.
    /// </summary>
    public partial class AddPayment : Form
    {
        private Label labelAmount;
        public Label labelCurrency;
        private Label labelDate;
        private Label labelComment;
        public TextBox textBoxAmount;
        public DateTimePicker dateTimePicker;
        public TextBox textBoxComment;
        public Button buttonOK;
        public Button buttonCancel;
        public string billID = "";
        public string reference = "";
        public bool boolLoadFinished = false;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public short licenseType;
        public short showToolTipListView;
        private bool formOpen = false;

        public AddPayment()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelAmount = new Label();
            this.labelCurrency = new Label();
            this.labelDate = new Label();
            this.labelComment = new Label();
            this.textBoxAmount = new TextBox();
            this.dateTimePicker = new DateTimePicker();
            this.textBoxComment = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelAmount.AutoSize = true;
            this.labelAmount.Location = new System.Drawing.Point(12, 15);
            this.labelAmount.Name = "labelAmount";
            this.textBoxAmount.Location = new System.Drawing.Point(110, 12);
            this.textBoxAmount.Name = "textBoxAmount";
            this.textBoxAmount.Size = new System.Drawing.Size(120, 20);
            this.textBoxAmount.TabIndex = 0;
            this.textBoxAmount.TextAlign = HorizontalAlignment.Right;
            this.labelCurrency.AutoSize = true;
            this.labelCurrency.Location = new System.Drawing.Point(236, 15);
            this.labelCurrency.Name = "labelCurrency";
            this.labelDate.AutoSize = true;
            this.labelDate.Location = new System.Drawing.Point(12, 41);
            this.labelDate.Name = "labelDate";
            this.dateTimePicker.Format = DateTimePickerFormat.Short;
            this.dateTimePicker.Location = new System.Drawing.Point(110, 38);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Size = new System.Drawing.Size(120, 20);
            this.dateTimePicker.TabIndex = 1;
            this.labelComment.AutoSize = true;
            this.labelComment.Location = new System.Drawing.Point(12, 67);
            this.labelComment.Name = "labelComment";
            this.textBoxComment.Location = new System.Drawing.Point(110, 64);
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.Size = new System.Drawing.Size(200, 20);
            this.textBoxComment.TabIndex = 2;
            this.buttonOK.Location = new System.Drawing.Point(154, 100);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonCancel.Location = new System.Drawing.Point(235, 100);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(322, 135);
            this.Controls.Add(this.labelAmount);
            this.Controls.Add(this.textBoxAmount);
            this.Controls.Add(this.labelCurrency);
            this.Controls.Add(this.labelDate);
            this.Controls.Add(this.dateTimePicker);
            this.Controls.Add(this.labelComment);
            this.Controls.Add(this.textBoxComment);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddPayment";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.AddPayment_Load);
            this.FormClosing += new FormClosingEventHandler(this.AddPayment_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
            SetSelectedLanguage("");
        }

        private void AddPayment_Load(object sender, EventArgs e)
        {
            if (boolLoadFinished != true)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
            formOpen = true;
        }

        private void AddPayment_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing only hides the dialog, so Form1 can show it again for the next payment.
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
                labelAmount.Text = "Amount";
                labelDate.Text = "Payment date";
                labelComment.Text = "Comment";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Cancel";
                Text = "Add payment";
            }
            else if (selectedLanguage == "no")
            {
                labelAmount.Text = "Beløp";
                labelDate.Text = "Betalingsdato";
                labelComment.Text = "Kommentar";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Avbryt";
                Text = "Legg til betaling";
            }
            else if (selectedLanguage == "de")
            {
                labelAmount.Text = "Beløb";
                labelDate.Text = "Betalingsdato";
                labelComment.Text = "Kommentar";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Afbryd";
                Text = "Tilføj betaling";
            }
            else if (selectedLanguage == "fi")
            {
                labelAmount.Text = "Summa";
                labelDate.Text = "Maksupäivä";
                labelComment.Text = "Kommentti";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Peruuta";
                Text = "Lisää maksu";
            }
            else
            {
                labelAmount.Text = "Belopp";
                labelDate.Text = "Betaldatum";
                labelComment.Text = "Kommentar";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Avbryt";
                Text = "Lägg till inbetalning";
            }
        }
    }
}
