using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// EmailView's designer code: the controls that its pieces and EmailList use, laid out plainly,
    /// with the handlers its pieces write; and the attachments dialog it works with.
    /// </summary>
    public partial class EmailView : Form
    {
        public EmailView()
        {
            InitializeComponent();
            EmailAttachmentsForm = new EmailAttachments();
            EmailAttachmentsForm.VisibleChanged += new EventHandler(this.EmailAttachmentsForm_VisibleChanged);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonResend = new Button();
            this.labelInfo = new Label();
            this.buttonFrom = new Button();
            this.textBoxFrom = new TextBox();
            this.buttonTo = new Button();
            this.textBoxTo = new TextBox();
            this.labelCc = new Label();
            this.textBoxCc = new TextBox();
            this.labelBcc = new Label();
            this.textBoxBcc = new TextBox();
            this.labelSubject = new Label();
            this.textBoxSubject = new TextBox();
            this.buttonAttachments = new Button();
            this.textBoxAttachments = new TextBox();
            this.labelName = new Label();
            this.textBoxName = new TextBox();
            this.checkBoxPriority = new CheckBox();
            this.checkBoxScheduled = new CheckBox();
            this.dateTimePickerDate = new DateTimePicker();
            this.dateTimePickerTime = new DateTimePicker();
            this.comboBoxFont = new ComboBox();
            this.comboBoxSize = new ComboBox();
            this.buttonFont = new Button();
            this.buttonBold = new Button();
            this.buttonItalic = new Button();
            this.buttonUnderline = new Button();
            this.buttonColor = new Button();
            this.buttonBackColor = new Button();
            this.buttonAlignLeft = new Button();
            this.buttonAlignCenter = new Button();
            this.buttonAlignRight = new Button();
            this.richTextBox = new RichTextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.fontDialog = new FontDialog();
            this.colorDialog = new ColorDialog();
            this.toolTip = new ToolTip(this.components);
            this.SuspendLayout();

            this.buttonResend.Name = "buttonResend";
            this.buttonResend.Location = new Point(6, 4);
            this.buttonResend.Size = new Size(77, 23);
            this.buttonResend.Visible = false;
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Location = new Point(6, 9);
            this.labelInfo.Size = new Size(530, 20);

            Control[] heads = { this.buttonFrom, this.buttonTo, this.labelCc, this.labelBcc, this.labelSubject, this.buttonAttachments, this.labelName };
            TextBox[] textBoxes = { this.textBoxFrom, this.textBoxTo, this.textBoxCc, this.textBoxBcc, this.textBoxSubject, this.textBoxAttachments, this.textBoxName };
            string[] names = { "From", "To", "Cc", "Bcc", "Subject", "Attachments", "Name" };
            for (int i = 0; i < heads.Length; i++)
            {
                heads[i].Name = (heads[i] is Button ? "button" : "label") + names[i];
                heads[i].Location = new Point(6, 32 + i * 26);
                heads[i].Size = new Size(77, 23);
                textBoxes[i].Name = "textBox" + names[i];
                textBoxes[i].Location = new Point(89, 33 + i * 26);
                textBoxes[i].Size = i == 6 ? new Size(250, 20) : new Size(530, 20);
                this.Controls.Add(heads[i]);
                this.Controls.Add(textBoxes[i]);
            }
            this.textBoxFrom.MouseClick += new MouseEventHandler(this.textBoxFrom_MouseClick);
            this.textBoxFrom.Leave += new EventHandler(this.textBoxFrom_Leave);
            this.textBoxFrom.TextChanged += new EventHandler(this.controlAny_TextChanged);
            this.buttonTo.Click += new EventHandler(this.buttonTo_Click);
            this.textBoxTo.MouseClick += new MouseEventHandler(this.textBoxTo_MouseClick);
            this.textBoxTo.Leave += new EventHandler(this.textBoxTo_Leave);
            this.textBoxTo.TextChanged += new EventHandler(this.controlAny_TextChanged);
            this.textBoxCc.MouseClick += new MouseEventHandler(this.textBoxCc_MouseClick);
            this.textBoxCc.Leave += new EventHandler(this.textBoxCc_Leave);
            this.textBoxCc.TextChanged += new EventHandler(this.controlAny_TextChanged);
            this.textBoxBcc.MouseClick += new MouseEventHandler(this.textBoxBcc_MouseClick);
            this.textBoxBcc.Leave += new EventHandler(this.textBoxBcc_Leave);
            this.textBoxBcc.TextChanged += new EventHandler(this.controlAny_TextChanged);
            this.textBoxSubject.TextChanged += new EventHandler(this.controlAny_TextChanged);
            this.buttonAttachments.Click += new EventHandler(this.buttonAttachments_Click);
            this.textBoxAttachments.ReadOnly = true;
            this.textBoxAttachments.TextChanged += new EventHandler(this.controlAny_TextChanged);
            this.textBoxName.TextChanged += new EventHandler(this.textBoxName_TextChanged);

            this.checkBoxPriority.Name = "checkBoxPriority";
            this.checkBoxPriority.Location = new Point(350, 188);
            this.checkBoxPriority.Size = new Size(150, 20);
            this.checkBoxScheduled.Name = "checkBoxScheduled";
            this.checkBoxScheduled.Location = new Point(6, 214);
            this.checkBoxScheduled.Size = new Size(160, 20);
            this.checkBoxScheduled.CheckedChanged += new EventHandler(this.checkBoxSchedule_CheckedChanged);
            this.checkBoxScheduled.VisibleChanged += new EventHandler(this.checkBoxScheduled_VisibleChanged);
            this.dateTimePickerDate.Name = "dateTimePickerDate";
            this.dateTimePickerDate.Format = DateTimePickerFormat.Short;
            this.dateTimePickerDate.Location = new Point(170, 214);
            this.dateTimePickerDate.Size = new Size(110, 20);
            this.dateTimePickerDate.Visible = false;
            this.dateTimePickerTime.Name = "dateTimePickerTime";
            this.dateTimePickerTime.Format = DateTimePickerFormat.Time;
            this.dateTimePickerTime.ShowUpDown = true;
            this.dateTimePickerTime.Location = new Point(286, 214);
            this.dateTimePickerTime.Size = new Size(90, 20);
            this.dateTimePickerTime.Visible = false;

            this.comboBoxFont.Name = "comboBoxFont";
            this.comboBoxFont.Location = new Point(6, 242);
            this.comboBoxFont.Size = new Size(140, 21);
            this.comboBoxFont.Items.AddRange(new object[] { "Arial", "Courier New", "Microsoft Sans Serif", "Times New Roman", "Verdana" });
            this.comboBoxFont.Enter += new EventHandler(this.comboBoxFont_Enter);
            this.comboBoxFont.Leave += new EventHandler(this.comboBoxFont_Leave);
            this.comboBoxFont.KeyDown += new KeyEventHandler(this.comboBoxFont_KeyDown);
            this.comboBoxFont.SelectedIndexChanged += new EventHandler(this.comboBoxFont_SelectedIndexChanged);
            this.comboBoxSize.Name = "comboBoxSize";
            this.comboBoxSize.Location = new Point(150, 242);
            this.comboBoxSize.Size = new Size(50, 21);
            this.comboBoxSize.Items.AddRange(new object[] { "8", "9", "10", "11", "12", "14", "16", "18", "20", "24", "28", "36", "48", "72" });
            this.comboBoxSize.Enter += new EventHandler(this.comboBoxSize_Enter);
            this.comboBoxSize.Leave += new EventHandler(this.comboBoxSize_Leave);
            this.comboBoxSize.KeyDown += new KeyEventHandler(this.comboBoxSize_KeyDown);
            this.comboBoxSize.SelectedIndexChanged += new EventHandler(this.comboBoxSize_SelectedIndexChanged);
            this.comboBoxSize.SelectionChangeCommitted += new EventHandler(this.comboBoxSize_SelectionChangeCommitted);
            Button[] tools = { this.buttonFont, this.buttonBold, this.buttonItalic, this.buttonUnderline, this.buttonColor, this.buttonBackColor, this.buttonAlignLeft, this.buttonAlignCenter, this.buttonAlignRight };
            string[] toolNames = { "buttonFont", "buttonBold", "buttonItalic", "buttonUnderline", "buttonColor", "buttonBackColor", "buttonAlignLeft", "buttonAlignCenter", "buttonAlignRight" };
            int[] widths = { 60, 25, 25, 25, 60, 100, 30, 30, 30 };
            EventHandler[] clicks = { this.buttonFont_Click, this.buttonBold_Click, this.buttonItalic_Click, this.buttonUnderline_Click, this.buttonColor_Click, this.buttonBackColor_Click, this.buttonAlignLeft_Click, this.buttonAlignCenter_Click, this.buttonAlignRight_Click };
            int x = 204;
            for (int i = 0; i < tools.Length; i++)
            {
                tools[i].Name = toolNames[i];
                tools[i].Location = new Point(x, 241);
                tools[i].Size = new Size(widths[i], 23);
                tools[i].Click += clicks[i];
                x += widths[i] + 4;
                this.Controls.Add(tools[i]);
            }
            this.buttonAlignLeft.Text = "L";
            this.buttonAlignCenter.Text = "C";
            this.buttonAlignRight.Text = "R";

            this.richTextBox.Name = "richTextBox";
            this.richTextBox.Location = new Point(6, 270);
            this.richTextBox.Size = new Size(613, 210);
            this.richTextBox.KeyDown += new KeyEventHandler(this.richTextBox_KeyDown);
            this.richTextBox.MouseUp += new MouseEventHandler(this.richTextBox_MouseUp);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Location = new Point(463, 488);
            this.buttonOK.Size = new Size(75, 23);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Location = new Point(544, 488);
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);

            this.ClientSize = new Size(627, 520);
            this.Controls.AddRange(new Control[] { this.buttonResend, this.labelInfo, this.checkBoxPriority, this.checkBoxScheduled, this.dateTimePickerDate, this.dateTimePickerTime,
                this.comboBoxFont, this.comboBoxSize, this.richTextBox, this.buttonOK, this.buttonCancel });
            this.Name = "EmailView";
            this.Text = "E-post";
            this.Load += new EventHandler(this.EmailView_Load);
            this.Activated += new EventHandler(this.EmailView_Activated);
            this.FormClosing += new FormClosingEventHandler(this.EmailView_FormClosing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The common parameters are declared once, on the first load.
        /// </summary>
        private void EmailView_Load(object sender, EventArgs e)
        {
            if (!boolLoadFinished)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
        }

        /// <summary>
        /// The window is only hidden, as EmailList shows it again for the next e-mail.
        /// </summary>
        private void EmailView_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            this.Visible = false;
        }

        /// <summary>
        /// Shows the attached files, which the attachments window adds to while an e-mail is written.
        /// </summary>
        private void buttonAttachments_Click(object sender, EventArgs e)
        {
            EmailAttachmentsForm.Visible = true;
        }

        /// <summary>
        /// When the attachments window is hidden, the e-mail takes its list of files.
        /// </summary>
        private void EmailAttachmentsForm_VisibleChanged(object sender, EventArgs e)
        {
            if (!EmailAttachmentsForm.Visible)
            {
                UpdateAttachmentsFromList();
                textBoxAttachments.Text = GetFilesFromAttachments(attachments);
            }
        }
    }
}
