/*
 * Shows a read-only agreement text in a resizable window, and callers fill its public text box.
 * Closing, whether by the button or by the user, only hides the window, so the same instance can
 * be shown again. Resizing stretches the text box and moves the button along with the bottom right
 * corner.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EkonomiReg
{
    public class ShowAgreement : Form
    {
        #region Constructors

        public ShowAgreement()
        {
            InitializeComponent();
        }

        #endregion

        #region Controls

        public System.Windows.Forms.RichTextBox richTextBoxAgreement;
        private System.Windows.Forms.Button buttonClose;
        private System.ComponentModel.Container components;

        #endregion

        #region Private methods

        private void ShowAgreement_Resize(object sender, System.EventArgs e)
        {
            ResizeForm();
        }

        private void ResizeForm()
        {
            // Offsets are measured from an outer size of 443 by 300; at a width of 543, deltaWidth
            // is 100, so the text box becomes 503 wide and the button moves to x 440.
            short deltaWidth = (short)(Size.Width-443);
            short deltaHeight = (short)(Size.Height-300);

            richTextBoxAgreement.Size = new Size(deltaWidth+403, deltaHeight+211);
            buttonClose.Location = new Point(deltaWidth + 340, deltaHeight + 229);
        }

        private void ShowAgreement_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close started by the user is cancelled; for other reasons, such as
            // application shutdown, the form is hidden and then closes.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }

        private void CloseForm()
        {
            this.Visible = false;
        }

        private void InitializeComponent()
        {
            this.richTextBoxAgreement = new System.Windows.Forms.RichTextBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // richTextBoxAgreement
            // 
            this.richTextBoxAgreement.BackColor = System.Drawing.Color.White;
            this.richTextBoxAgreement.Location = new System.Drawing.Point(12, 12);
            this.richTextBoxAgreement.Name = "richTextBoxAgreement";
            this.richTextBoxAgreement.ReadOnly = true;
            this.richTextBoxAgreement.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.richTextBoxAgreement.Size = new System.Drawing.Size(510, 306);
            this.richTextBoxAgreement.TabIndex = 0;
            this.richTextBoxAgreement.Text = "";
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(447, 324);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.Text = "Stäng";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // ShowAgreement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 359);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.richTextBoxAgreement);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "ShowAgreement";
            this.ShowIcon = false;
            this.Text = "Avtal";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ShowAgreement_FormClosing);
            this.Resize += new System.EventHandler(this.ShowAgreement_Resize);
            this.ResumeLayout(false);

        }

        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            CloseForm();
        }

        #endregion

        public void SetSelectedLanguage(string selectedLanguage)
        {
            // Any other code, including null, falls back to the Swedish caption.
            if (selectedLanguage == "en")
            {
                buttonClose.Text = "Close";
            }
            else if (selectedLanguage == "no")
            {
                buttonClose.Text = "Lukk";
            }
            else if (selectedLanguage == "de")
            {
                buttonClose.Text = "Lukk";
            }
            else if (selectedLanguage == "fi")
            {
                buttonClose.Text = "Kiinni";
            }
            else
            {
                buttonClose.Text = "Stäng";
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
