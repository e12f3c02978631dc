using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The wait dialog that the forms show during long jobs (WaitFormShow, WaitFormUpdate and
    /// WaitFormHide in the forms that use it). The caller sets the title through Text, a line of
    /// its own through label, and moves the bar with IncrementProgressBar; buttonCancel is shown
    /// only when the job can be cancelled, and the caller wires its Click.
    /// </summary>
    public partial class Wait : Form
    {
        public ProgressBar progressBar;
        public Label label;
        public Button buttonCancel;

        public Wait()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Moves the bar on by increment units of its million. A bar that runs past the end starts
        /// again from the left, so a job longer than its callers counted keeps moving.
        /// </summary>
        public void IncrementProgressBar(int increment)
        {
            long value = (long)progressBar.Value + increment;
            if (value > progressBar.Maximum)
            {
                value = value % (progressBar.Maximum + 1L);
            }
            else if (value < progressBar.Minimum)
            {
                value = progressBar.Minimum;
            }
            progressBar.Value = (int)value;
        }

        public void ResetProgressBar()
        {
            progressBar.Value = progressBar.Minimum;
            label.Text = "";
        }

        private void InitializeComponent()
        {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.label = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // progressBar
            //
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(12, 12);
            this.progressBar.Maximum = 1000000;
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(360, 23);
            this.progressBar.TabIndex = 0;
            //
            // label
            //
            this.label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label.Location = new System.Drawing.Point(12, 44);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(270, 23);
            this.label.TabIndex = 1;
            //
            // buttonCancel
            //
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(297, 41);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Avbryt";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Visible = false;
            //
            // Wait
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 76);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.label);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "Wait";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Vänta...";
            this.ResumeLayout(false);
        }
    }
}
