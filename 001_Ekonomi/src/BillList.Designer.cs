using System;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// A list of bills with OK and Cancel; Form1 handles OK. The layout and the members Form1
    /// calls are here.
    /// </summary>
    public partial class BillList : Form
    {
        public Button buttonOK;
        public Button buttonCancel;
        public bool boolLoadFinished = false;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public short licenseType;
        public short showToolTipListView;
        public Action currentAction = Action.None;
        private bool formOpen = false;

        public BillList()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.listView = new ListView();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.listView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listView.FullRowSelect = true;
            this.listView.HideSelection = false;
            this.listView.Location = new System.Drawing.Point(12, 12);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(560, 300);
            this.listView.TabIndex = 0;
            this.listView.View = View.List;
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.Location = new System.Drawing.Point(416, 322);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.Location = new System.Drawing.Point(497, 322);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(584, 357);
            this.Controls.Add(this.listView);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Name = "BillList";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.BillList_Load);
            this.FormClosing += new FormClosingEventHandler(this.BillList_FormClosing);
            this.ResumeLayout(false);
            SetSelectedLanguage("");
        }

        private void BillList_Load(object sender, EventArgs e)
        {
            if (boolLoadFinished != true)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
            formOpen = true;
        }

        private void BillList_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing only hides the window, so Form1 can show it again.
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
                buttonCancel.Text = "Cancel";
                Text = "Invoices";
            }
            else if (selectedLanguage == "no")
            {
                buttonCancel.Text = "Avbryt";
                Text = "Fakturaer";
            }
            else if (selectedLanguage == "de")
            {
                buttonCancel.Text = "Afbryd";
                Text = "Fakturaer";
            }
            else if (selectedLanguage == "fi")
            {
                buttonCancel.Text = "Peruuta";
                Text = "Laskut";
            }
            else
            {
                buttonCancel.Text = "Avbryt";
                Text = "Fakturor";
            }
            buttonOK.Text = "OK";
        }
    }
}
