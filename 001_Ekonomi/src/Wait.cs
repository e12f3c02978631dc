using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The wait window the forms show while they work (their WaitFormShow, WaitFormUpdate and
    /// WaitFormHide): a text, a progress bar that runs to a million and starts again, and a
    /// Cancel button that the caller shows and handles when the work can be stopped.
    /// </summary>
    public class Wait : Form
    {
        public double autoScaleRatioX = 1.0;
        public double autoScaleRatioY = 1.0;
        public double autoScaleExtraX = 0.0;
        public double autoScaleExtraY = 0.0;
        public bool boolLoadFinished = false;
        public short licenseType;
        public string mainDirectory = "";
        public string strLabelText = "";
        public Label label;
        public ProgressBar progressBar;
        public Button buttonCancel;

        public Wait()
        {
            label = new Label();
            progressBar = new ProgressBar();
            buttonCancel = new Button();
            SuspendLayout();
            label.Location = new Point(12, 9);
            label.Size = new Size(300, 20);
            label.Name = "label";
            progressBar.Location = new Point(12, 32);
            progressBar.Size = new Size(300, 20);
            progressBar.Maximum = 1000000;
            progressBar.Name = "progressBar";
            buttonCancel.Location = new Point(237, 58);
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.Text = "Avbryt";
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Visible = false;
            ClientSize = new Size(324, 90);
            Controls.Add(label);
            Controls.Add(progressBar);
            Controls.Add(buttonCancel);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Name = "Wait";
            ResumeLayout(false);
        }

        /// <summary>
        /// Moves the bar on by the increment; past the end it starts again from the beginning.
        /// </summary>
        public void IncrementProgressBar(int increment)
        {
            int value = progressBar.Value + Math.Max(increment, 0);
            progressBar.Value = value > progressBar.Maximum ? value % progressBar.Maximum : value;
        }

        public void ResetProgressBar()
        {
            progressBar.Value = 0;
        }
    }
}
