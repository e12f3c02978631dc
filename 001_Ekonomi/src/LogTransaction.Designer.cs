namespace Ekonomi
{
    partial class LogTransaction
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerLongOp = new System.Windows.Forms.Timer(this.components);
            this.panelLight = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // timerLongOp
            // 
            this.timerLongOp.Interval = 10;
            this.timerLongOp.Tick += new System.EventHandler(this.timerLongOp_Tick);
            // 
            // panelLight
            // 
            this.panelLight.Location = new System.Drawing.Point(6, 7);
            this.panelLight.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panelLight.Name = "panelLight";
            this.panelLight.Size = new System.Drawing.Size(33, 32);
            this.panelLight.TabIndex = 25;
            // 
            // LogTransaction
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(505, 360);
            this.Controls.Add(this.panelLight);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "LogTransaction";
            this.Text = "Log";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer timerLongOp;
        private System.Windows.Forms.Panel panelLight;
    }
}
