using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The window in which Print edits the text of a text object: Print copies the text into
    /// richTextBox, and OK hands it back.
    /// </summary>
    public partial class PrintTextEditor : Form
    {
        public RichTextBox richTextBox;
        public Button buttonOK;

        public PrintTextEditor()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            richTextBox = new RichTextBox();
            buttonOK = new Button();
            SuspendLayout();
            richTextBox.Name = "richTextBox";
            richTextBox.Location = new Point(12, 12);
            richTextBox.Size = new Size(400, 200);
            Controls.Add(richTextBox);
            buttonOK.Name = "buttonOK";
            buttonOK.Location = new Point(12, 218);
            buttonOK.Size = new Size(120, 23);
            buttonOK.Text = "OK";
            Controls.Add(buttonOK);
            ClientSize = new Size(424, 258);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "PrintTextEditor";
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
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }

        public void SetSelectedLanguage(string selectedLanguage)
        {
            this.selectedLanguage = selectedLanguage;
        }

    }
}
