/*
 * A borderless busy window that shows a message followed by one to three cycling dots over a
 * pulsing background, then either hides at once or first fades to a green or red tint. The message
 * field should be set before StartForm, which copies it into the label and starts both timers;
 * later dot ticks re-read it. CloseForm(CurrentStatus) picks the ending. The two tick handlers
 * share the colour fields, brighter, dots and currentStatus. Every ending reaches CloseForm(),
 * which stops both timers, resets the status and background and hides the window.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public class Pending : Form
    {
        public Pending()
        {
            InitializeComponent();
        }

        //************************************************************************************
        // Form controls
        private System.Windows.Forms.Label labelMessage;
        /// <summary>
        /// Every 700 ms advances the dot count shown after message; StartForm starts it and only
        /// CloseForm() stops it.
        /// </summary>
        private System.Windows.Forms.Timer timerText;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Every 35 ms steps the background colour according to currentStatus, so one full Waiting
        /// pulse of 110 steps takes about 3.9 seconds.
        /// </summary>
        private System.Windows.Forms.Timer timerColor;

        // Private form variables
        private bool formOpen;
        /// <summary>
        /// Number of dots shown, kept in 1..3 by timerText_Tick; it is 0 only between Load and the
        /// first StartForm.
        /// </summary>
        private int dots;
        /// <summary>
        /// Direction of the Waiting pulse: true raises the blue channel, false lowers it.
        /// </summary>
        private bool brighter;
        /// <summary>
        /// Current background channels, each reset to 255 before a pulse or fade begins; the fades
        /// depend on that start to stay within 0..255, outside which Color.FromArgb throws.
        /// </summary>
        private int colorR;
        private int colorG;
        private int colorB;

        // Public form variables
        public string message;
        /// <summary>
        /// Selects the branch of timerColor_Tick: Waiting pulses, CloseOK and CloseNotOK fade and
        /// then close, and None or CloseNow leave the colour alone.
        /// </summary>
        public CurrentStatus currentStatus;

        // Public form enums
        public enum CurrentStatus { None, Waiting, CloseNow, CloseOK, CloseNotOK };

        //*********************************************************************************
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //*********************************************************************************
        public void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelMessage = new System.Windows.Forms.Label();
            this.timerText = new System.Windows.Forms.Timer(this.components);
            this.timerColor = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // labelMessage
            // 
            this.labelMessage.AutoSize = true;
            this.labelMessage.BackColor = System.Drawing.Color.Transparent;
            this.labelMessage.Location = new System.Drawing.Point(72, 40);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(37, 13);
            this.labelMessage.TabIndex = 0;
            this.labelMessage.Text = "Text...";
            this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timerText
            // 
            this.timerText.Interval = 700;
            this.timerText.Tick += new System.EventHandler(this.timerText_Tick);
            // 
            // timerColor
            // 
            this.timerColor.Interval = 35;
            this.timerColor.Tick += new System.EventHandler(this.timerColor_Tick);
            // 
            // Pending
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(309, 96);
            this.Controls.Add(this.labelMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Pending";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Pending";
            this.Load += new System.EventHandler(this.Pending_Load);
            this.Click += new System.EventHandler(this.Pending_Click);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Pending_MouseClick);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Pending_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        //*************************************************************************************
        private void Pending_Load(object sender, EventArgs e)
        {
            // Load runs on first showing, so a StartForm called before that has its Waiting status
            // overwritten to None here, which halts the colour pulse while the dots keep running.
            currentStatus = CurrentStatus.None;
            formOpen = false;
            dots = 0;
        }

        // -------------------------------------------------------------------------------------
        private void Pending_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling a user close keeps the window object alive so it can be started again;
            // other close reasons go ahead, and both hide it through CloseForm first.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }

        //*************************************************************************************
        public void CloseForm()
        {
            // Clearing all state here readies the form for the next StartForm, and the white reset
            // stops a reopened window from showing the last fade colour.
            formOpen = false;
            timerText.Stop();
            timerColor.Stop();
            currentStatus = CurrentStatus.None;
            Visible = false;
            BackColor = Color.FromArgb(255, 255, 255);
        }

        // -------------------------------------------------------------------------------------
        public void CloseForm(CurrentStatus newStatus)
        {
            // Storing the status first makes the next colour tick switch to the chosen fade.
            currentStatus = newStatus;

            if (newStatus == CurrentStatus.CloseNow)
            {
                CloseForm();
            }
            else
            {
                // Restarting from white gives each fade a fixed nine-tick run; the fade only
                // advances while timerColor is running, and only StartForm starts it.
                brighter = false;
                colorR = 255;
                colorG = 255;
                colorB = 255;
            }
        }

        //*************************************************************************************
        public void StartForm()
        {
            currentStatus = CurrentStatus.Waiting;
            formOpen = true;
            dots = 1;

            // Showing one dot at once matches dots = 1, so the first tick moves to two.
            labelMessage.Text = message + ".";
            timerText.Start();

            brighter = false;
            colorR = 255;
            colorG = 255;
            colorB = 255;
            timerColor.Start();
        }

        // -------------------------------------------------------------------------------------
        private void Pending_Activated(object sender, EventArgs e)
        {
            if (formOpen != true)
            {
                formOpen = true;
            }
        }

        // -------------------------------------------------------------------------------------
        private void timerText_Tick(object sender, EventArgs e)
        {
            // Counts 1, 2, 3 and wraps: from 3 the increment gives 4, which is reset to 1.
            dots = dots + 1;
            string addDots = "";

            if (dots > 3)
            {
                dots = 1;
            }

            switch (dots)
            {
                case 1:
                    addDots = ".";
                    break;
                case 2:
                    addDots = "..";
                    break;
                case 3:
                    addDots = "...";
                    break;
            }

            labelMessage.Text = message + addDots;
        }

        // -------------------------------------------------------------------------------------
        private void Pending_Click(object sender, EventArgs e)
        {
        }

        //*************************************************************************************
        private void Pending_MouseClick(object sender, MouseEventArgs e)
        {
            // A click on the form surface itself, not on the label, hides it at once whatever
            // status is pending.
            CloseForm();
        }

        //*************************************************************************************
        private void timerColor_Tick(object sender, EventArgs e)
        {
            // Only the blue channel moves while waiting; R and G stay 255, so the colour swings
            // between white and a pale yellow.
            bool plus = true;
            switch (currentStatus)
            {
                case CurrentStatus.Waiting:
                    if (brighter == plus)
                    {
                        colorB = colorB + 1;
                    }
                    else
                    {
                        colorB = colorB - 1;
                    }

                    // Counting down from 255, the first listed value reached is 200, so the pulse
                    // runs 255 to 200 and back: 55 ticks each way.
                    switch (colorB)
                    {
                        case 255:
                            brighter = false;
                            break;
                        case 0:
                        case 40:
                        case 80:
                        case 120:
                        case 160:
                        case 200:
                            brighter = true;
                            break;
                    }

                    Color textColorW = Color.FromArgb(colorR, colorG, colorB);
                    BackColor = textColorW;

                    break;
                case CurrentStatus.CloseOK:

                    // From white each tick subtracts 23, 2 and 24; after 8 ticks B is 63, after 9
                    // it is 255 − 216 = 39, the first value at or below 60, with R at 48 and G at
                    // 237, a green tint shown once before CloseForm() resets to white.
                    colorR = colorR - 23;
                    colorB = colorB - 24;
                    colorG = colorG - 2;

                    Color textColorOK = Color.FromArgb(colorR, colorG, colorB);
                    BackColor = textColorOK;

                    if (colorB <= 60)
                    {
                        CloseForm();
                    }
                    break;
                case CurrentStatus.CloseNotOK:

                    // Same nine-tick run with the R and G steps swapped, ending at (237, 48, 39),
                    // a red tint.
                    colorR = colorR - 2;
                    colorB = colorB - 24;
                    colorG = colorG - 23;

                    Color textColorN = Color.FromArgb(colorR, colorG, colorB);
                    BackColor = textColorN;

                    if (colorB <= 60)
                    {
                        CloseForm();
                    }
                    break;
            }

        }
    }
}
