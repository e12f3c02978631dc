/*
 * Builds a fixed tool window with seven labelled text boxes and four stacked buttons, and keeps it
 * alive across closes: a close by the user is cancelled and turned into hiding, so the fields and
 * their texts survive for the next showing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The window in which Print sets where the rows of a list (posts) go on the first and the next
    /// pages; Print wires these controls and reads them.
    /// </summary>
    public partial class PrintPost : Form
    {
        public Label labelFirstPageY;
        public TextBox textBoxFirstPageY;
        public Label labelFirstPageMax;
        public TextBox textBoxFirstPageMax;
        public Label labelFirstPageAdd;
        public TextBox textBoxFirstPageAdd;
        public Label labelNextPageStartY;
        public TextBox textBoxNextPageStartY;
        public Label labelNextPageY;
        public TextBox textBoxNextPageY;
        public Label labelNextPageMax;
        public TextBox textBoxNextPageMax;
        public Label labelNextPageAdd;
        public TextBox textBoxNextPageAdd;
        public Button buttonSelect;
        public Button buttonSelectAll;
        public Button buttonRecalculate;
        public Button buttonClose;

        public PrintPost()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            labelFirstPageY = new Label();
            textBoxFirstPageY = new TextBox();
            labelFirstPageMax = new Label();
            textBoxFirstPageMax = new TextBox();
            labelFirstPageAdd = new Label();
            textBoxFirstPageAdd = new TextBox();
            labelNextPageStartY = new Label();
            textBoxNextPageStartY = new TextBox();
            labelNextPageY = new Label();
            textBoxNextPageY = new TextBox();
            labelNextPageMax = new Label();
            textBoxNextPageMax = new TextBox();
            labelNextPageAdd = new Label();
            textBoxNextPageAdd = new TextBox();
            buttonSelect = new Button();
            buttonSelectAll = new Button();
            buttonRecalculate = new Button();
            buttonClose = new Button();
            SuspendLayout();
            labelFirstPageY.Name = "labelFirstPageY";
            labelFirstPageY.Location = new Point(12, 15);
            labelFirstPageY.AutoSize = true;
            labelFirstPageY.Text = "Första sidan, Y";
            Controls.Add(labelFirstPageY);
            textBoxFirstPageY.Name = "textBoxFirstPageY";
            textBoxFirstPageY.Location = new Point(180, 12);
            textBoxFirstPageY.Size = new Size(160, 21);
            Controls.Add(textBoxFirstPageY);
            labelFirstPageMax.Name = "labelFirstPageMax";
            labelFirstPageMax.Location = new Point(12, 43);
            labelFirstPageMax.AutoSize = true;
            labelFirstPageMax.Text = "Första sidan, max rader";
            Controls.Add(labelFirstPageMax);
            textBoxFirstPageMax.Name = "textBoxFirstPageMax";
            textBoxFirstPageMax.Location = new Point(180, 40);
            textBoxFirstPageMax.Size = new Size(160, 21);
            Controls.Add(textBoxFirstPageMax);
            labelFirstPageAdd.Name = "labelFirstPageAdd";
            labelFirstPageAdd.Location = new Point(12, 71);
            labelFirstPageAdd.AutoSize = true;
            labelFirstPageAdd.Text = "Första sidan, ny sida över";
            Controls.Add(labelFirstPageAdd);
            textBoxFirstPageAdd.Name = "textBoxFirstPageAdd";
            textBoxFirstPageAdd.Location = new Point(180, 68);
            textBoxFirstPageAdd.Size = new Size(160, 21);
            Controls.Add(textBoxFirstPageAdd);
            labelNextPageStartY.Name = "labelNextPageStartY";
            labelNextPageStartY.Location = new Point(12, 99);
            labelNextPageStartY.AutoSize = true;
            labelNextPageStartY.Text = "Nästa sida, start Y";
            Controls.Add(labelNextPageStartY);
            textBoxNextPageStartY.Name = "textBoxNextPageStartY";
            textBoxNextPageStartY.Location = new Point(180, 96);
            textBoxNextPageStartY.Size = new Size(160, 21);
            Controls.Add(textBoxNextPageStartY);
            labelNextPageY.Name = "labelNextPageY";
            labelNextPageY.Location = new Point(12, 127);
            labelNextPageY.AutoSize = true;
            labelNextPageY.Text = "Nästa sida, Y";
            Controls.Add(labelNextPageY);
            textBoxNextPageY.Name = "textBoxNextPageY";
            textBoxNextPageY.Location = new Point(180, 124);
            textBoxNextPageY.Size = new Size(160, 21);
            Controls.Add(textBoxNextPageY);
            labelNextPageMax.Name = "labelNextPageMax";
            labelNextPageMax.Location = new Point(12, 155);
            labelNextPageMax.AutoSize = true;
            labelNextPageMax.Text = "Nästa sida, max rader";
            Controls.Add(labelNextPageMax);
            textBoxNextPageMax.Name = "textBoxNextPageMax";
            textBoxNextPageMax.Location = new Point(180, 152);
            textBoxNextPageMax.Size = new Size(160, 21);
            Controls.Add(textBoxNextPageMax);
            labelNextPageAdd.Name = "labelNextPageAdd";
            labelNextPageAdd.Location = new Point(12, 183);
            labelNextPageAdd.AutoSize = true;
            labelNextPageAdd.Text = "Nästa sida, ny sida över";
            Controls.Add(labelNextPageAdd);
            textBoxNextPageAdd.Name = "textBoxNextPageAdd";
            textBoxNextPageAdd.Location = new Point(180, 180);
            textBoxNextPageAdd.Size = new Size(160, 21);
            Controls.Add(textBoxNextPageAdd);
            buttonSelect.Name = "buttonSelect";
            buttonSelect.Location = new Point(12, 208);
            buttonSelect.Size = new Size(120, 23);
            buttonSelect.Text = "Markera";
            Controls.Add(buttonSelect);
            buttonSelectAll.Name = "buttonSelectAll";
            buttonSelectAll.Location = new Point(12, 236);
            buttonSelectAll.Size = new Size(120, 23);
            buttonSelectAll.Text = "Markera alla";
            Controls.Add(buttonSelectAll);
            buttonRecalculate.Name = "buttonRecalculate";
            buttonRecalculate.Location = new Point(12, 264);
            buttonRecalculate.Size = new Size(120, 23);
            buttonRecalculate.Text = "Räkna om";
            Controls.Add(buttonRecalculate);
            buttonClose.Name = "buttonClose";
            buttonClose.Location = new Point(12, 292);
            buttonClose.Size = new Size(120, 23);
            buttonClose.Text = "Stäng";
            Controls.Add(buttonClose);
            ClientSize = new Size(360, 332);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "PrintPost";
            ShowInTaskbar = false;
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Hides the window so that Print can show the same one again; a user's close does the same.
        /// </summary>
        public void CloseForm()
        {
            Visible = false;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only a user's close is cancelled; a close for any other reason, such as the
            // application exiting, goes ahead, though the window is hidden first either way.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }

        /// <summary>
        /// The language Form1 chooses for the program; DeclareCommonParameters' texts follow it.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // The value is only stored; this call changes no text on the shown controls.
            this.selectedLanguage = selectedLanguage;
        }

    }
}
