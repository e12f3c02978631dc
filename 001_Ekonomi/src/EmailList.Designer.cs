using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// EmailList's designer code: the controls that its pieces declare, laid out plainly at the
    /// design size EmailListResizeForm starts from, with the handlers its pieces write; and the
    /// editor and address dialogs it works with.
    /// </summary>
    public partial class EmailList : Form
    {
        public EmailList()
        {
            InitializeComponent();
            timerWait = new System.Windows.Forms.Timer();
            randNum = new Random();
            EmailViewForm = new EmailView();
            EmailAddressForm = new EmailAddress();
            EmailCompanyAddressForm = new EmailCompanyAddress();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonNew = new Button();
            this.buttonNewTemplate = new Button();
            this.buttonResendAll = new Button();
            this.buttonClose = new Button();
            this.splitContainer1 = new SplitContainer();
            this.tabControl = new TabControl();
            this.tabPage1 = new TabPage();
            this.tabPage2 = new TabPage();
            this.tabPage3 = new TabPage();
            this.tabPage4 = new TabPage();
            this.listViewOut = new ListView();
            this.listViewSent = new ListView();
            this.listViewDeleted = new ListView();
            this.listViewTemplate = new ListView();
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
            this.labelInfo = new Label();
            this.labelFrom = new Label();
            this.textBoxFrom = new TextBox();
            this.labelTo = new Label();
            this.textBoxTo = new TextBox();
            this.labelCc = new Label();
            this.textBoxCc = new TextBox();
            this.labelBcc = new Label();
            this.textBoxBcc = new TextBox();
            this.labelSubject = new Label();
            this.textBoxSubject = new TextBox();
            this.labelAttachments = new Label();
            this.textBoxAttachments = new TextBox();
            this.richTextBox = new RichTextBox();
            this.toolTip = new ToolTip(this.components);
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();

            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Location = new Point(12, 12);
            this.buttonNew.Size = new Size(100, 23);
            this.buttonNew.Click += new EventHandler(this.buttonNew_Click);
            this.buttonNewTemplate.Name = "buttonNewTemplate";
            this.buttonNewTemplate.Location = new Point(118, 12);
            this.buttonNewTemplate.Size = new Size(100, 23);
            this.buttonNewTemplate.Click += new EventHandler(this.buttonNewTemplate_Click);
            this.buttonResendAll.Name = "buttonResendAll";
            this.buttonResendAll.Location = new Point(649, 12);
            this.buttonResendAll.Size = new Size(100, 23);
            this.buttonResendAll.Click += new EventHandler(this.buttonResendAll_Click);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Location = new Point(674, 443);
            this.buttonClose.Size = new Size(75, 23);
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);

            this.InitializeList(this.listViewOut, "listViewOut", new ColumnHeader[] { this.columnHeader9, this.columnHeader15, this.columnHeader14, this.columnHeader1, this.columnHeader2 });
            this.listViewOut.Click += new EventHandler(this.listViewOut_Click);
            this.listViewOut.ItemActivate += new EventHandler(this.listViewOut_ItemActivate);
            this.listViewOut.KeyDown += new KeyEventHandler(this.listViewOut_KeyDown);
            this.listViewOut.ColumnClick += new ColumnClickEventHandler(this.listViewOut_ColumnClick);
            this.InitializeList(this.listViewSent, "listViewSent", new ColumnHeader[] { this.columnHeader10, this.columnHeader8, this.columnHeader16, this.columnHeader3, this.columnHeader4 });
            this.listViewSent.Click += new EventHandler(this.listViewSent_Click);
            this.listViewSent.ItemActivate += new EventHandler(this.listViewSent_ItemActivate);
            this.listViewSent.KeyDown += new KeyEventHandler(this.listViewSent_KeyDown);
            this.listViewSent.ColumnClick += new ColumnClickEventHandler(this.listViewSent_ColumnClick);
            this.InitializeList(this.listViewDeleted, "listViewDeleted", new ColumnHeader[] { this.columnHeader11, this.columnHeader7, this.columnHeader17, this.columnHeader5, this.columnHeader6 });
            this.listViewDeleted.Click += new EventHandler(this.listViewDeleted_Click);
            this.listViewDeleted.ItemActivate += new EventHandler(this.listViewDeleted_ItemActivate);
            this.listViewDeleted.KeyDown += new KeyEventHandler(this.listViewDeleted_KeyDown);
            this.listViewDeleted.ColumnClick += new ColumnClickEventHandler(this.listViewDeleted_ColumnClick);
            this.InitializeList(this.listViewTemplate, "listViewTemplate", new ColumnHeader[] { this.columnHeader12, this.columnHeader13 });
            this.listViewTemplate.Click += new EventHandler(this.listViewTemplate_Click);
            this.listViewTemplate.ItemActivate += new EventHandler(this.listViewTemplate_ItemActivate);
            this.listViewTemplate.KeyDown += new KeyEventHandler(this.listViewTemplate_KeyDown);
            this.listViewTemplate.ColumnClick += new ColumnClickEventHandler(this.listViewTemplate_ColumnClick);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Controls.Add(this.listViewOut);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Controls.Add(this.listViewSent);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Controls.Add(this.listViewDeleted);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Controls.Add(this.listViewTemplate);
            this.tabControl.Name = "tabControl";
            this.tabControl.Location = new Point(3, 3);
            this.tabControl.Size = new Size(364, 382);
            this.tabControl.Controls.AddRange(new Control[] { this.tabPage1, this.tabPage2, this.tabPage3, this.tabPage4 });

            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Location = new Point(6, 6);
            this.labelInfo.Size = new Size(350, 20);
            Label[] labels = { this.labelFrom, this.labelTo, this.labelCc, this.labelBcc, this.labelSubject, this.labelAttachments };
            TextBox[] textBoxes = { this.textBoxFrom, this.textBoxTo, this.textBoxCc, this.textBoxBcc, this.textBoxSubject, this.textBoxAttachments };
            string[] names = { "From", "To", "Cc", "Bcc", "Subject", "Attachments" };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].Name = "label" + names[i];
                labels[i].Location = new Point(6, 32 + i * 24);
                labels[i].Size = new Size(74, 20);
                textBoxes[i].Name = "textBox" + names[i];
                textBoxes[i].Location = new Point(82, 29 + i * 24);
                textBoxes[i].Size = new Size(280, 20);
                textBoxes[i].ReadOnly = true;
                textBoxes[i].TextChanged += new EventHandler(this.controlAny_TextChanged);
                this.splitContainer1.Panel2.Controls.Add(labels[i]);
                this.splitContainer1.Panel2.Controls.Add(textBoxes[i]);
            }
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.Location = new Point(6, 174);
            this.richTextBox.Size = new Size(356, 208);
            this.richTextBox.ReadOnly = true;
            this.splitContainer1.Panel2.Controls.Add(this.labelInfo);
            this.splitContainer1.Panel2.Controls.Add(this.richTextBox);

            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Location = new Point(12, 41);
            this.splitContainer1.Size = new Size(737, 388);
            this.splitContainer1.SplitterDistance = 370;
            this.splitContainer1.Panel1.Controls.Add(this.tabControl);
            this.splitContainer1.Panel2.Resize += new EventHandler(this.splitContainer1_Panel2_Resize);

            this.ClientSize = new Size(761, 478);
            this.Controls.AddRange(new Control[] { this.buttonNew, this.buttonNewTemplate, this.buttonResendAll, this.splitContainer1, this.buttonClose });
            this.Name = "EmailList";
            this.Text = "E-post";
            this.Load += new EventHandler(this.EmailList_Load);
            this.Activated += new EventHandler(this.EmailList_Activated);
            this.FormClosing += new FormClosingEventHandler(this.EmailList_FormClosing);
            this.Resize += new EventHandler(this.EmailList_Resize);
            this.tabControl.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A list of e-mails or templates: details view, whole rows selected, the given columns.
        /// </summary>
        private void InitializeList(ListView listView, string name, ColumnHeader[] columns)
        {
            listView.Name = name;
            listView.Columns.AddRange(columns);
            for (int i = 0; i < columns.Length; i++)
            {
                columns[i].Width = i == 0 ? 40 : 80;
            }
            listView.View = View.Details;
            listView.FullRowSelect = true;
            listView.HideSelection = false;
            listView.Location = new Point(6, 6);
            listView.Size = new Size(344, 344);
        }
    }
}
