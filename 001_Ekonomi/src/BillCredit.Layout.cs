/*
 * Builds and wires the credit dialog's controls, runs its one-time loading on the first Load, and
 * cancels closes started by the user so the same instance survives between uses.
 */
using System;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The layout of the credit dialog: posts not yet credited and posts to credit, the choice
    /// of all, selected posts or the remaining amount, the notes, and the credit bill's date and
    /// description. Form1 fills the lists and credits on OK. The InitializeComponent and the
    /// constructor are here.
    /// </summary>
    public partial class BillCredit
    {
        public BillCredit()
        {
            timerWait = new System.Windows.Forms.Timer();
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.groupBoxPost = new GroupBox();
            this.listViewCredited = new ListView();
            this.listViewNotCredited = new ListView();
            this.labelCredited = new Label();
            this.labelNotCredited = new Label();
            this.radioButtonAll = new RadioButton();
            this.radioButtonSelected = new RadioButton();
            this.radioButtonAmount = new RadioButton();
            this.checkBoxCreditBillFinalise = new CheckBox();
            this.checkBoxBillNote = new CheckBox();
            this.checkBoxCreditBillNote = new CheckBox();
            this.groupBoxNote = new GroupBox();
            this.dateTimePickerNote = new DateTimePicker();
            this.textBoxNote = new TextBox();
            this.buttonCancel = new Button();
            this.buttonOK = new Button();
            this.dateTimePickerCreditBill = new DateTimePicker();
            this.groupBoxCreditBill = new GroupBox();
            this.labelDate = new Label();
            this.labelDescription = new Label();
            this.textBoxDescription = new TextBox();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.columnHeader5 = new ColumnHeader();
            this.columnHeader6 = new ColumnHeader();
            this.columnHeader7 = new ColumnHeader();
            this.columnHeader8 = new ColumnHeader();
            this.columnHeader9 = new ColumnHeader();
            this.columnHeader10 = new ColumnHeader();
            this.columnHeader11 = new ColumnHeader();
            this.columnHeader12 = new ColumnHeader();
            this.columnHeader13 = new ColumnHeader();
            this.columnHeader14 = new ColumnHeader();
            this.columnHeader15 = new ColumnHeader();
            this.columnHeader16 = new ColumnHeader();
            this.columnHeader17 = new ColumnHeader();
            this.columnHeader18 = new ColumnHeader();
            this.columnHeader19 = new ColumnHeader();
            this.columnHeader20 = new ColumnHeader();
            this.columnHeader21 = new ColumnHeader();
            this.columnHeader22 = new ColumnHeader();
            this.columnHeader23 = new ColumnHeader();
            this.columnHeader24 = new ColumnHeader();
            this.columnHeader25 = new ColumnHeader();
            this.columnHeader26 = new ColumnHeader();
            this.toolTipListView = new ToolTip();
            this.SuspendLayout();
            this.groupBoxPost.Location = new System.Drawing.Point(12, 12);
            this.groupBoxPost.Name = "groupBoxPost";
            this.groupBoxPost.Size = new System.Drawing.Size(760, 410);
            this.labelNotCredited.AutoSize = true;
            this.labelNotCredited.Location = new System.Drawing.Point(10, 20);
            this.labelNotCredited.Name = "labelNotCredited";
            this.groupBoxPost.Controls.Add(this.labelNotCredited);
            this.listViewNotCredited.Columns.AddRange(new ColumnHeader[] { this.columnHeader1, this.columnHeader2, this.columnHeader3, this.columnHeader4, this.columnHeader25, this.columnHeader5, this.columnHeader6, this.columnHeader7, this.columnHeader8, this.columnHeader9, this.columnHeader10, this.columnHeader11, this.columnHeader12 });
            this.listViewNotCredited.FullRowSelect = true;
            this.listViewNotCredited.HideSelection = false;
            this.listViewNotCredited.Location = new System.Drawing.Point(10, 38);
            this.listViewNotCredited.Name = "listViewNotCredited";
            this.listViewNotCredited.Size = new System.Drawing.Size(740, 150);
            this.listViewNotCredited.View = View.Details;
            this.listViewNotCredited.ItemActivate += new EventHandler(this.listViewNotCredited_ItemActivate);
            this.groupBoxPost.Controls.Add(this.listViewNotCredited);
            this.labelCredited.AutoSize = true;
            this.labelCredited.Location = new System.Drawing.Point(10, 200);
            this.labelCredited.Name = "labelCredited";
            this.groupBoxPost.Controls.Add(this.labelCredited);
            this.listViewCredited.Columns.AddRange(new ColumnHeader[] { this.columnHeader13, this.columnHeader14, this.columnHeader15, this.columnHeader16, this.columnHeader26, this.columnHeader17, this.columnHeader18, this.columnHeader19, this.columnHeader20, this.columnHeader21, this.columnHeader22, this.columnHeader23, this.columnHeader24 });
            this.listViewCredited.FullRowSelect = true;
            this.listViewCredited.HideSelection = false;
            this.listViewCredited.Location = new System.Drawing.Point(10, 218);
            this.listViewCredited.Name = "listViewCredited";
            this.listViewCredited.Size = new System.Drawing.Size(740, 150);
            this.listViewCredited.View = View.Details;
            this.listViewCredited.ItemActivate += new EventHandler(this.listViewCredited_ItemActivate);
            this.groupBoxPost.Controls.Add(this.listViewCredited);
            this.radioButtonAll.AutoSize = true;
            this.radioButtonAll.Location = new System.Drawing.Point(10, 380);
            this.radioButtonAll.Name = "radioButtonAll";
            this.radioButtonAll.CheckedChanged += new EventHandler(this.radioButtonAll_CheckedChanged);
            this.groupBoxPost.Controls.Add(this.radioButtonAll);
            this.radioButtonSelected.AutoSize = true;
            this.radioButtonSelected.Location = new System.Drawing.Point(200, 380);
            this.radioButtonSelected.Name = "radioButtonSelected";
            this.radioButtonSelected.CheckedChanged += new EventHandler(this.radioButtonSelected_CheckedChanged);
            this.groupBoxPost.Controls.Add(this.radioButtonSelected);
            this.radioButtonAmount.AutoSize = true;
            this.radioButtonAmount.Location = new System.Drawing.Point(400, 380);
            this.radioButtonAmount.Name = "radioButtonAmount";
            this.radioButtonAmount.CheckedChanged += new EventHandler(this.radioButtonAmount_CheckedChanged);
            this.groupBoxPost.Controls.Add(this.radioButtonAmount);
            this.radioButtonSelected.Checked = true;
            this.groupBoxNote.Location = new System.Drawing.Point(12, 430);
            this.groupBoxNote.Name = "groupBoxNote";
            this.groupBoxNote.Size = new System.Drawing.Size(400, 120);
            this.checkBoxBillNote.AutoSize = true;
            this.checkBoxBillNote.Location = new System.Drawing.Point(10, 20);
            this.checkBoxBillNote.Name = "checkBoxBillNote";
            this.checkBoxBillNote.CheckedChanged += new EventHandler(this.control_CheckedChanged);
            this.groupBoxNote.Controls.Add(this.checkBoxBillNote);
            this.checkBoxCreditBillNote.AutoSize = true;
            this.checkBoxCreditBillNote.Location = new System.Drawing.Point(10, 44);
            this.checkBoxCreditBillNote.Name = "checkBoxCreditBillNote";
            this.checkBoxCreditBillNote.CheckedChanged += new EventHandler(this.control_CheckedChanged);
            this.groupBoxNote.Controls.Add(this.checkBoxCreditBillNote);
            this.dateTimePickerNote.Format = DateTimePickerFormat.Short;
            this.dateTimePickerNote.Location = new System.Drawing.Point(280, 20);
            this.dateTimePickerNote.Name = "dateTimePickerNote";
            this.dateTimePickerNote.Size = new System.Drawing.Size(110, 20);
            this.groupBoxNote.Controls.Add(this.dateTimePickerNote);
            this.textBoxNote.Location = new System.Drawing.Point(10, 70);
            this.textBoxNote.Multiline = true;
            this.textBoxNote.Name = "textBoxNote";
            this.textBoxNote.Size = new System.Drawing.Size(380, 40);
            this.groupBoxNote.Controls.Add(this.textBoxNote);
            this.groupBoxCreditBill.Location = new System.Drawing.Point(420, 430);
            this.groupBoxCreditBill.Name = "groupBoxCreditBill";
            this.groupBoxCreditBill.Size = new System.Drawing.Size(352, 120);
            this.labelDate.AutoSize = true;
            this.labelDate.Location = new System.Drawing.Point(10, 23);
            this.labelDate.Name = "labelDate";
            this.groupBoxCreditBill.Controls.Add(this.labelDate);
            this.dateTimePickerCreditBill.Format = DateTimePickerFormat.Short;
            this.dateTimePickerCreditBill.Location = new System.Drawing.Point(100, 20);
            this.dateTimePickerCreditBill.Name = "dateTimePickerCreditBill";
            this.dateTimePickerCreditBill.Size = new System.Drawing.Size(110, 20);
            this.groupBoxCreditBill.Controls.Add(this.dateTimePickerCreditBill);
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new System.Drawing.Point(10, 49);
            this.labelDescription.Name = "labelDescription";
            this.groupBoxCreditBill.Controls.Add(this.labelDescription);
            this.textBoxDescription.Location = new System.Drawing.Point(100, 46);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(240, 20);
            this.groupBoxCreditBill.Controls.Add(this.textBoxDescription);
            this.checkBoxCreditBillFinalise.AutoSize = true;
            this.checkBoxCreditBillFinalise.Location = new System.Drawing.Point(100, 76);
            this.checkBoxCreditBillFinalise.Name = "checkBoxCreditBillFinalise";
            this.groupBoxCreditBill.Controls.Add(this.checkBoxCreditBillFinalise);
            this.buttonOK.Location = new System.Drawing.Point(616, 560);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.Location = new System.Drawing.Point(697, 560);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(784, 595);
            this.Controls.Add(this.groupBoxPost);
            this.Controls.Add(this.groupBoxNote);
            this.Controls.Add(this.groupBoxCreditBill);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BillCredit";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.BillCredit_Load);
            this.Activated += new EventHandler(this.BillCredit_Activated);
            this.FormClosing += new FormClosingEventHandler(this.BillCredit_FormClosing);
            this.ResumeLayout(false);
            SetSelectedLanguage("");
        }

        private void BillCredit_Load(object sender, EventArgs e)
        {
            // The flag makes the common parameters and the form loading run only once per
            // instance, even if Load is raised again.
            if (boolLoadFinished != true)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
                LoadBillCreditForm();
            }
        }

        private void BillCredit_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The window is only hidden, so Form1 can show it again for the next bill.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            // CloseForm runs on every close, whether or not the close was cancelled.
            CloseForm();
        }
    }
}
