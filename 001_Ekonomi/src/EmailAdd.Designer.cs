using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// EmailAdd's designer code: the controls that its pieces declare, laid out plainly, with the
    /// handlers its pieces write.
    /// </summary>
    public partial class EmailAdd : Form
    {
        public EmailAdd()
        {
            InitializeComponent();
            timerWait = new Timer();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelTemplate = new Label();
            this.comboBoxTemplate = new ComboBox();
            this.groupBoxFrom = new GroupBox();
            this.radioButtonFromTemplate = new RadioButton();
            this.radioButtonFromCompany = new RadioButton();
            this.radioButtonFromCustom = new RadioButton();
            this.textBoxFromCustom = new TextBox();
            this.groupBoxTo = new GroupBox();
            this.checkBoxToCustomer = new CheckBox();
            this.checkBoxToAllReferences = new CheckBox();
            this.checkBoxToBillReference = new CheckBox();
            this.checkBoxToSpecificReference = new CheckBox();
            this.textBoxToSpecificReference = new TextBox();
            this.groupBoxCc = new GroupBox();
            this.checkBoxCcCustomer = new CheckBox();
            this.checkBoxCcAllReferences = new CheckBox();
            this.checkBoxCcBillReference = new CheckBox();
            this.checkBoxCcSpecificReference = new CheckBox();
            this.textBoxCcSpecificReference = new TextBox();
            this.checkBoxScheduled = new CheckBox();
            this.dateTimePickerDate = new DateTimePicker();
            this.dateTimePickerTime = new DateTimePicker();
            this.buttonShow = new Button();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.toolTipListView = new ToolTip(this.components);
            this.SuspendLayout();
            this.labelTemplate.Name = "labelTemplate";
            this.comboBoxTemplate.Name = "comboBoxTemplate";
            this.groupBoxFrom.Name = "groupBoxFrom";
            this.radioButtonFromTemplate.Name = "radioButtonFromTemplate";
            this.radioButtonFromCompany.Name = "radioButtonFromCompany";
            this.radioButtonFromCustom.Name = "radioButtonFromCustom";
            this.textBoxFromCustom.Name = "textBoxFromCustom";
            this.groupBoxTo.Name = "groupBoxTo";
            this.checkBoxToCustomer.Name = "checkBoxToCustomer";
            this.checkBoxToAllReferences.Name = "checkBoxToAllReferences";
            this.checkBoxToBillReference.Name = "checkBoxToBillReference";
            this.checkBoxToSpecificReference.Name = "checkBoxToSpecificReference";
            this.textBoxToSpecificReference.Name = "textBoxToSpecificReference";
            this.groupBoxCc.Name = "groupBoxCc";
            this.checkBoxCcCustomer.Name = "checkBoxCcCustomer";
            this.checkBoxCcAllReferences.Name = "checkBoxCcAllReferences";
            this.checkBoxCcBillReference.Name = "checkBoxCcBillReference";
            this.checkBoxCcSpecificReference.Name = "checkBoxCcSpecificReference";
            this.textBoxCcSpecificReference.Name = "textBoxCcSpecificReference";
            this.checkBoxScheduled.Name = "checkBoxScheduled";
            this.dateTimePickerDate.Name = "dateTimePickerDate";
            this.dateTimePickerTime.Name = "dateTimePickerTime";
            this.buttonShow.Name = "buttonShow";
            this.buttonOK.Name = "buttonOK";
            this.buttonCancel.Name = "buttonCancel";

            this.labelTemplate.Location = new Point(12, 15);
            this.labelTemplate.Size = new Size(80, 20);
            this.labelTemplate.Text = "Template";
            this.comboBoxTemplate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTemplate.Location = new Point(100, 12);
            this.comboBoxTemplate.Size = new Size(300, 21);
            this.comboBoxTemplate.SelectionChangeCommitted += new EventHandler(this.comboBoxTemplate_SelectionChangeCommitted);

            this.groupBoxFrom.Location = new Point(12, 45);
            this.groupBoxFrom.Size = new Size(390, 100);
            this.groupBoxFrom.Text = "From";
            this.radioButtonFromTemplate.Location = new Point(10, 20);
            this.radioButtonFromTemplate.Size = new Size(180, 20);
            this.radioButtonFromTemplate.Text = "Template";
            this.radioButtonFromTemplate.CheckedChanged += new EventHandler(this.radioButtonFromTemplate_CheckedChanged);
            this.radioButtonFromCompany.Location = new Point(10, 45);
            this.radioButtonFromCompany.Size = new Size(180, 20);
            this.radioButtonFromCompany.Text = "Company";
            this.radioButtonFromCompany.CheckedChanged += new EventHandler(this.radioButtonFromCompany_CheckedChanged);
            this.radioButtonFromCustom.Location = new Point(10, 70);
            this.radioButtonFromCustom.Size = new Size(100, 20);
            this.radioButtonFromCustom.Text = "Other";
            this.radioButtonFromCustom.CheckedChanged += new EventHandler(this.radioButtonFromCustom_CheckedChanged);
            this.textBoxFromCustom.Location = new Point(120, 70);
            this.textBoxFromCustom.Size = new Size(260, 20);
            this.textBoxFromCustom.Leave += new EventHandler(this.textBoxFromCustom_Leave);
            this.groupBoxFrom.Controls.AddRange(new Control[] { this.radioButtonFromTemplate, this.radioButtonFromCompany, this.radioButtonFromCustom, this.textBoxFromCustom });

            this.groupBoxTo.Location = new Point(12, 150);
            this.groupBoxTo.Size = new Size(390, 125);
            this.groupBoxTo.Text = "To";
            this.checkBoxToCustomer.Location = new Point(10, 20);
            this.checkBoxToCustomer.Size = new Size(180, 20);
            this.checkBoxToCustomer.Text = "Customer";
            this.checkBoxToCustomer.CheckedChanged += new EventHandler(this.checkBoxToCustomer_CheckedChanged);
            this.checkBoxToAllReferences.Location = new Point(10, 45);
            this.checkBoxToAllReferences.Size = new Size(180, 20);
            this.checkBoxToAllReferences.Text = "All references";
            this.checkBoxToAllReferences.CheckedChanged += new EventHandler(this.checkBoxToAllReferences_CheckedChanged);
            this.checkBoxToBillReference.Location = new Point(10, 70);
            this.checkBoxToBillReference.Size = new Size(180, 20);
            this.checkBoxToBillReference.Text = "Bill reference";
            this.checkBoxToBillReference.CheckedChanged += new EventHandler(this.checkBoxToBillReference_CheckedChanged);
            this.checkBoxToSpecificReference.Location = new Point(10, 95);
            this.checkBoxToSpecificReference.Size = new Size(100, 20);
            this.checkBoxToSpecificReference.Text = "Reference";
            this.checkBoxToSpecificReference.CheckedChanged += new EventHandler(this.checkBoxToSpecificReference_CheckedChanged);
            this.textBoxToSpecificReference.Location = new Point(120, 95);
            this.textBoxToSpecificReference.Size = new Size(260, 20);
            this.groupBoxTo.Controls.AddRange(new Control[] { this.checkBoxToCustomer, this.checkBoxToAllReferences, this.checkBoxToBillReference, this.checkBoxToSpecificReference, this.textBoxToSpecificReference });

            this.groupBoxCc.Location = new Point(12, 280);
            this.groupBoxCc.Size = new Size(390, 125);
            this.groupBoxCc.Text = "Cc";
            this.checkBoxCcCustomer.Location = new Point(10, 20);
            this.checkBoxCcCustomer.Size = new Size(180, 20);
            this.checkBoxCcCustomer.Text = "Customer";
            this.checkBoxCcCustomer.CheckedChanged += new EventHandler(this.checkBoxCcCustomer_CheckedChanged);
            this.checkBoxCcAllReferences.Location = new Point(10, 45);
            this.checkBoxCcAllReferences.Size = new Size(180, 20);
            this.checkBoxCcAllReferences.Text = "All references";
            this.checkBoxCcAllReferences.CheckedChanged += new EventHandler(this.checkBoxCcAllReferences_CheckedChanged);
            this.checkBoxCcBillReference.Location = new Point(10, 70);
            this.checkBoxCcBillReference.Size = new Size(180, 20);
            this.checkBoxCcBillReference.Text = "Bill reference";
            this.checkBoxCcBillReference.CheckedChanged += new EventHandler(this.checkBoxCcBillReference_CheckedChanged);
            this.checkBoxCcSpecificReference.Location = new Point(10, 95);
            this.checkBoxCcSpecificReference.Size = new Size(100, 20);
            this.checkBoxCcSpecificReference.Text = "Reference";
            this.checkBoxCcSpecificReference.CheckedChanged += new EventHandler(this.checkBoxCcSpecificReference_CheckedChanged);
            this.textBoxCcSpecificReference.Location = new Point(120, 95);
            this.textBoxCcSpecificReference.Size = new Size(260, 20);
            this.groupBoxCc.Controls.AddRange(new Control[] { this.checkBoxCcCustomer, this.checkBoxCcAllReferences, this.checkBoxCcBillReference, this.checkBoxCcSpecificReference, this.textBoxCcSpecificReference });

            this.checkBoxScheduled.Location = new Point(12, 415);
            this.checkBoxScheduled.Size = new Size(100, 20);
            this.checkBoxScheduled.Text = "Scheduled";
            this.dateTimePickerDate.Format = DateTimePickerFormat.Short;
            this.dateTimePickerDate.Location = new Point(120, 415);
            this.dateTimePickerDate.Size = new Size(130, 20);
            this.dateTimePickerTime.Format = DateTimePickerFormat.Time;
            this.dateTimePickerTime.ShowUpDown = true;
            this.dateTimePickerTime.Location = new Point(260, 415);
            this.dateTimePickerTime.Size = new Size(140, 20);

            this.buttonShow.Location = new Point(12, 450);
            this.buttonShow.Size = new Size(120, 25);
            this.buttonShow.Text = "Show";
            this.buttonOK.Enabled = false;
            this.buttonOK.Location = new Point(196, 450);
            this.buttonOK.Size = new Size(100, 25);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.Location = new Point(302, 450);
            this.buttonCancel.Size = new Size(100, 25);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);

            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(414, 487);
            this.Controls.AddRange(new Control[] { this.labelTemplate, this.comboBoxTemplate, this.groupBoxFrom, this.groupBoxTo, this.groupBoxCc, this.checkBoxScheduled, this.dateTimePickerDate, this.dateTimePickerTime, this.buttonShow, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EmailAdd";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "E-mail";
            this.Load += new EventHandler(this.EmailAdd_Load);
            this.Activated += new EventHandler(this.EmailAdd_Activated);
            this.VisibleChanged += new EventHandler(this.EmailAdd_VisibleChanged);
            this.EnabledChanged += new EventHandler(this.EmailAdd_EnabledChanged);
            this.FormClosing += new FormClosingEventHandler(this.EmailAdd_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
