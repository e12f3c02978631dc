namespace Ekonomi
{
    partial class VerificationYearDate
    {
        private System.ComponentModel.IContainer components = null;

        public System.Windows.Forms.DateTimePicker dateTimePickerFrom;
        public System.Windows.Forms.DateTimePicker dateTimePickerTo;
        public System.Windows.Forms.Button buttonOK;
        public System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelFrom;
        private System.Windows.Forms.Label labelTo;

        /// <summary>
        /// The first and last date of a financial year, with OK and Cancel; VerificationYear
        /// wires the buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelFrom = new System.Windows.Forms.Label();
            this.labelTo = new System.Windows.Forms.Label();
            this.dateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerTo = new System.Windows.Forms.DateTimePicker();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.labelFrom.Location = new System.Drawing.Point(12, 15);
            this.labelFrom.Name = "labelFrom";
            this.labelFrom.Size = new System.Drawing.Size(60, 20);
            this.labelFrom.Text = "Från";
            this.dateTimePickerFrom.Location = new System.Drawing.Point(78, 12);
            this.dateTimePickerFrom.Name = "dateTimePickerFrom";
            this.dateTimePickerFrom.Size = new System.Drawing.Size(165, 20);
            this.labelTo.Location = new System.Drawing.Point(12, 41);
            this.labelTo.Name = "labelTo";
            this.labelTo.Size = new System.Drawing.Size(60, 20);
            this.labelTo.Text = "Till";
            this.dateTimePickerTo.Location = new System.Drawing.Point(78, 38);
            this.dateTimePickerTo.Name = "dateTimePickerTo";
            this.dateTimePickerTo.Size = new System.Drawing.Size(165, 20);
            this.buttonOK.Location = new System.Drawing.Point(12, 70);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(90, 23);
            this.buttonOK.Text = "OK";
            this.buttonCancel.Location = new System.Drawing.Point(108, 70);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(90, 23);
            this.buttonCancel.Text = "Avbryt";
            this.AcceptButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(257, 105);
            this.Controls.Add(this.labelFrom);
            this.Controls.Add(this.dateTimePickerFrom);
            this.Controls.Add(this.labelTo);
            this.Controls.Add(this.dateTimePickerTo);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VerificationYearDate";
            this.ShowInTaskbar = false;
            this.Text = "VerificationYearDate";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Sets the dialog's texts for one language code, as VerificationYear does; any other code
        /// gets the Swedish texts of the last branch.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            this.selectedLanguage = selectedLanguage;
            if (selectedLanguage == "en")
            {
                this.labelFrom.Text = "From";
                this.labelTo.Text = "To";
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Cancel";
                this.Text = "Fiscal year";
            }
            else if (selectedLanguage == "no")
            {
                this.labelFrom.Text = "Fra";
                this.labelTo.Text = "Til";
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Avbryt";
                this.Text = "Regnskapsår";
            }
            else if (selectedLanguage == "de")
            {
                this.labelFrom.Text = "Fra";
                this.labelTo.Text = "Til";
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Afbryd";
                this.Text = "Regnskapsår";
            }
            else if (selectedLanguage == "fi")
            {
                this.labelFrom.Text = "Alkaen";
                this.labelTo.Text = "Asti";
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Peruuta";
                this.Text = "Tilikausi";
            }
            else
            {
                this.labelFrom.Text = "Från";
                this.labelTo.Text = "Till";
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Avbryt";
                this.Text = "Bokföringsår";
            }
        }
    }
}
