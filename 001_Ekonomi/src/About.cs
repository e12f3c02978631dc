using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// Om
    /// </summary>
    public partial class About : Form
    {
        public About()
        {
            // Must run before anything reads a control field, because every label, panel, button
            // and the background worker stays null until it is created there.
            InitializeComponent();
        }
        protected override void Dispose(bool disposing)
        {
            // disposing is false when the call comes from the finalizer; managed objects must not
            // be touched then, so the container is only released on an explicit Dispose. The null
            // check matters because InitializeComponent does not assign components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs whether or not disposing is true, so the base form always gets to release its
            // window handle and, when disposing, the child controls in its Controls collection.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Releases only the components container and leaves the form itself alive. Unlike
        /// Dispose(bool) it ignores any disposing flag and does not call the base class.
        /// </summary>
        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Layout is suspended on the form and on panel1 while properties are set, then resumed and
        /// performed once at the end, so positions are applied in one pass instead of after each
        /// assignment. Captions sit at x=12 (one at 13) and their values at x=154 (licence values
        /// at 153), sharing a y so each pair reads as one row, with rows 15 or 16 px apart.
        /// AutoScaleMode.Dpi with a 96 DPI base scales the layout by the screen DPI, e.g. by 1.5 at
        /// 144 DPI.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(About));
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelIp2 = new System.Windows.Forms.Label();
            this.labelIp1 = new System.Windows.Forms.Label();
            this.labelComputer2 = new System.Windows.Forms.Label();
            this.labelComputer1 = new System.Windows.Forms.Label();
            this.labelNet2 = new System.Windows.Forms.Label();
            this.labelWin2 = new System.Windows.Forms.Label();
            this.labelVersion2 = new System.Windows.Forms.Label();
            this.labelUser2 = new System.Windows.Forms.Label();
            this.labelUser1 = new System.Windows.Forms.Label();
            this.labelNet1 = new System.Windows.Forms.Label();
            this.labelWin1 = new System.Windows.Forms.Label();
            this.labelVersion1 = new System.Windows.Forms.Label();
            this.labelSql2 = new System.Windows.Forms.Label();
            this.labelSql1 = new System.Windows.Forms.Label();
            this.labelReserved = new System.Windows.Forms.Label();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.labelLicenceDate2 = new System.Windows.Forms.Label();
            this.labelLicenceDate1 = new System.Windows.Forms.Label();
            this.labelLicenceType2 = new System.Windows.Forms.Label();
            this.labelLicenceType1 = new System.Windows.Forms.Label();
            this.labelVersionDate2 = new System.Windows.Forms.Label();
            this.labelVersionDate1 = new System.Windows.Forms.Label();
            this.labelLicenceName1 = new System.Windows.Forms.Label();
            this.labelLicenceName2 = new System.Windows.Forms.Label();
            this.panel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelIp4 = new System.Windows.Forms.Label();
            this.labelIp3 = new System.Windows.Forms.Label();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(487, 434);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 25;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // labelIp2
            // 
            this.labelIp2.AutoSize = true;
            this.labelIp2.Location = new System.Drawing.Point(154, 395);
            this.labelIp2.Name = "labelIp2";
            this.labelIp2.Size = new System.Drawing.Size(16, 13);
            this.labelIp2.TabIndex = 24;
            this.labelIp2.Text = "---";
            // 
            // labelIp1
            // 
            this.labelIp1.AutoSize = true;
            this.labelIp1.Location = new System.Drawing.Point(12, 395);
            this.labelIp1.Name = "labelIp1";
            this.labelIp1.Size = new System.Drawing.Size(86, 13);
            this.labelIp1.TabIndex = 23;
            this.labelIp1.Text = "Lokal IP4 adress";
            // 
            // labelComputer2
            // 
            this.labelComputer2.AutoSize = true;
            this.labelComputer2.Location = new System.Drawing.Point(154, 380);
            this.labelComputer2.Name = "labelComputer2";
            this.labelComputer2.Size = new System.Drawing.Size(16, 13);
            this.labelComputer2.TabIndex = 22;
            this.labelComputer2.Text = "---";
            // 
            // labelComputer1
            // 
            this.labelComputer1.AutoSize = true;
            this.labelComputer1.Location = new System.Drawing.Point(12, 380);
            this.labelComputer1.Name = "labelComputer1";
            this.labelComputer1.Size = new System.Drawing.Size(59, 13);
            this.labelComputer1.TabIndex = 21;
            this.labelComputer1.Text = "Datornamn";
            // 
            // labelNet2
            // 
            this.labelNet2.AutoSize = true;
            this.labelNet2.Location = new System.Drawing.Point(154, 335);
            this.labelNet2.Name = "labelNet2";
            this.labelNet2.Size = new System.Drawing.Size(16, 13);
            this.labelNet2.TabIndex = 20;
            this.labelNet2.Text = "---";
            // 
            // labelWin2
            // 
            this.labelWin2.AutoSize = true;
            this.labelWin2.Location = new System.Drawing.Point(154, 320);
            this.labelWin2.Name = "labelWin2";
            this.labelWin2.Size = new System.Drawing.Size(16, 13);
            this.labelWin2.TabIndex = 19;
            this.labelWin2.Text = "---";
            // 
            // labelVersion2
            // 
            this.labelVersion2.AutoSize = true;
            this.labelVersion2.Location = new System.Drawing.Point(154, 193);
            this.labelVersion2.Name = "labelVersion2";
            this.labelVersion2.Size = new System.Drawing.Size(16, 13);
            this.labelVersion2.TabIndex = 18;
            this.labelVersion2.Text = "---";
            // 
            // labelUser2
            // 
            this.labelUser2.AutoSize = true;
            this.labelUser2.Location = new System.Drawing.Point(154, 365);
            this.labelUser2.Name = "labelUser2";
            this.labelUser2.Size = new System.Drawing.Size(16, 13);
            this.labelUser2.TabIndex = 17;
            this.labelUser2.Text = "---";
            // 
            // labelUser1
            // 
            this.labelUser1.AutoSize = true;
            this.labelUser1.Location = new System.Drawing.Point(12, 365);
            this.labelUser1.Name = "labelUser1";
            this.labelUser1.Size = new System.Drawing.Size(59, 13);
            this.labelUser1.TabIndex = 16;
            this.labelUser1.Text = "Användare";
            // 
            // labelNet1
            // 
            this.labelNet1.AutoSize = true;
            this.labelNet1.Location = new System.Drawing.Point(12, 335);
            this.labelNet1.Name = "labelNet1";
            this.labelNet1.Size = new System.Drawing.Size(69, 13);
            this.labelNet1.TabIndex = 15;
            this.labelNet1.Text = ".NET version";
            // 
            // labelWin1
            // 
            this.labelWin1.AutoSize = true;
            this.labelWin1.Location = new System.Drawing.Point(13, 320);
            this.labelWin1.Name = "labelWin1";
            this.labelWin1.Size = new System.Drawing.Size(79, 13);
            this.labelWin1.TabIndex = 14;
            this.labelWin1.Text = "Operativsystem";
            // 
            // labelVersion1
            // 
            this.labelVersion1.AutoSize = true;
            this.labelVersion1.Location = new System.Drawing.Point(12, 193);
            this.labelVersion1.Name = "labelVersion1";
            this.labelVersion1.Size = new System.Drawing.Size(80, 13);
            this.labelVersion1.TabIndex = 13;
            this.labelVersion1.Text = "Programversion";
            // 
            // labelSql2
            // 
            this.labelSql2.AutoSize = true;
            this.labelSql2.Location = new System.Drawing.Point(154, 350);
            this.labelSql2.Name = "labelSql2";
            this.labelSql2.Size = new System.Drawing.Size(16, 13);
            this.labelSql2.TabIndex = 27;
            this.labelSql2.Text = "---";
            this.labelSql2.Click += new System.EventHandler(this.label1_Click);
            // 
            // labelSql1
            // 
            this.labelSql1.AutoSize = true;
            this.labelSql1.Location = new System.Drawing.Point(12, 350);
            this.labelSql1.Name = "labelSql1";
            this.labelSql1.Size = new System.Drawing.Size(65, 13);
            this.labelSql1.TabIndex = 26;
            this.labelSql1.Text = "SQL version";
            // 
            // labelReserved
            // 
            this.labelReserved.AutoSize = true;
            this.labelReserved.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelReserved.Location = new System.Drawing.Point(228, 26);
            this.labelReserved.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelReserved.Name = "labelReserved";
            this.labelReserved.Size = new System.Drawing.Size(115, 16);
            this.labelReserved.TabIndex = 29;
            this.labelReserved.Text = "All rights reserved";
            this.labelReserved.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelCopyright
            // 
            this.labelCopyright.AutoSize = true;
            this.labelCopyright.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelCopyright.Location = new System.Drawing.Point(182, 10);
            this.labelCopyright.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.Size = new System.Drawing.Size(203, 16);
            this.labelCopyright.TabIndex = 28;
            this.labelCopyright.Text = "Copyright© TeldeLio 2009-2020";
            this.labelCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelLicenceDate2
            // 
            this.labelLicenceDate2.AutoSize = true;
            this.labelLicenceDate2.Location = new System.Drawing.Point(153, 262);
            this.labelLicenceDate2.Name = "labelLicenceDate2";
            this.labelLicenceDate2.Size = new System.Drawing.Size(16, 13);
            this.labelLicenceDate2.TabIndex = 31;
            this.labelLicenceDate2.Text = "---";
            // 
            // labelLicenceDate1
            // 
            this.labelLicenceDate1.AutoSize = true;
            this.labelLicenceDate1.Location = new System.Drawing.Point(12, 262);
            this.labelLicenceDate1.Name = "labelLicenceDate1";
            this.labelLicenceDate1.Size = new System.Drawing.Size(86, 13);
            this.labelLicenceDate1.TabIndex = 30;
            this.labelLicenceDate1.Text = "Licensen giltig till";
            // 
            // labelLicenceType2
            // 
            this.labelLicenceType2.AutoSize = true;
            this.labelLicenceType2.Location = new System.Drawing.Point(153, 277);
            this.labelLicenceType2.Name = "labelLicenceType2";
            this.labelLicenceType2.Size = new System.Drawing.Size(16, 13);
            this.labelLicenceType2.TabIndex = 33;
            this.labelLicenceType2.Text = "---";
            // 
            // labelLicenceType1
            // 
            this.labelLicenceType1.AutoSize = true;
            this.labelLicenceType1.Location = new System.Drawing.Point(12, 277);
            this.labelLicenceType1.Name = "labelLicenceType1";
            this.labelLicenceType1.Size = new System.Drawing.Size(70, 13);
            this.labelLicenceType1.TabIndex = 32;
            this.labelLicenceType1.Text = "Typ av licens";
            // 
            // labelVersionDate2
            // 
            this.labelVersionDate2.AutoSize = true;
            this.labelVersionDate2.Location = new System.Drawing.Point(154, 209);
            this.labelVersionDate2.Name = "labelVersionDate2";
            this.labelVersionDate2.Size = new System.Drawing.Size(16, 13);
            this.labelVersionDate2.TabIndex = 37;
            this.labelVersionDate2.Text = "---";
            // 
            // labelVersionDate1
            // 
            this.labelVersionDate1.AutoSize = true;
            this.labelVersionDate1.Location = new System.Drawing.Point(12, 209);
            this.labelVersionDate1.Name = "labelVersionDate1";
            this.labelVersionDate1.Size = new System.Drawing.Size(38, 13);
            this.labelVersionDate1.TabIndex = 36;
            this.labelVersionDate1.Text = "Datum";
            // 
            // labelLicenceName1
            // 
            this.labelLicenceName1.AutoSize = true;
            this.labelLicenceName1.Location = new System.Drawing.Point(12, 246);
            this.labelLicenceName1.Name = "labelLicenceName1";
            this.labelLicenceName1.Size = new System.Drawing.Size(73, 13);
            this.labelLicenceName1.TabIndex = 38;
            this.labelLicenceName1.Text = "Registrerad till";
            // 
            // labelLicenceName2
            // 
            this.labelLicenceName2.AutoSize = true;
            this.labelLicenceName2.Location = new System.Drawing.Point(154, 246);
            this.labelLicenceName2.Name = "labelLicenceName2";
            this.labelLicenceName2.Size = new System.Drawing.Size(16, 13);
            this.labelLicenceName2.TabIndex = 39;
            this.labelLicenceName2.Text = "---";
            // 
            // panel
            // 
            this.panel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel.BackgroundImage")));
            this.panel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel.Location = new System.Drawing.Point(-8, -2);
            this.panel.Margin = new System.Windows.Forms.Padding(0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(653, 127);
            this.panel.TabIndex = 40;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.labelCopyright);
            this.panel1.Controls.Add(this.labelReserved);
            this.panel1.Location = new System.Drawing.Point(-4, 124);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(608, 55);
            this.panel1.TabIndex = 41;
            // 
            // labelIp4
            // 
            this.labelIp4.AutoSize = true;
            this.labelIp4.Location = new System.Drawing.Point(154, 411);
            this.labelIp4.Name = "labelIp4";
            this.labelIp4.Size = new System.Drawing.Size(16, 13);
            this.labelIp4.TabIndex = 43;
            this.labelIp4.Text = "---";
            // 
            // labelIp3
            // 
            this.labelIp3.AutoSize = true;
            this.labelIp3.Location = new System.Drawing.Point(12, 411);
            this.labelIp3.Name = "labelIp3";
            this.labelIp3.Size = new System.Drawing.Size(89, 13);
            this.labelIp3.TabIndex = 42;
            this.labelIp3.Text = "Publik IP4 adress";
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // About
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(579, 479);
            this.Controls.Add(this.labelIp4);
            this.Controls.Add(this.labelIp3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.labelLicenceName2);
            this.Controls.Add(this.labelLicenceName1);
            this.Controls.Add(this.labelVersionDate2);
            this.Controls.Add(this.labelVersionDate1);
            this.Controls.Add(this.labelLicenceType2);
            this.Controls.Add(this.labelLicenceType1);
            this.Controls.Add(this.labelLicenceDate2);
            this.Controls.Add(this.labelLicenceDate1);
            this.Controls.Add(this.labelSql2);
            this.Controls.Add(this.labelSql1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelIp2);
            this.Controls.Add(this.labelIp1);
            this.Controls.Add(this.labelComputer2);
            this.Controls.Add(this.labelComputer1);
            this.Controls.Add(this.labelNet2);
            this.Controls.Add(this.labelWin2);
            this.Controls.Add(this.labelVersion2);
            this.Controls.Add(this.labelUser2);
            this.Controls.Add(this.labelUser1);
            this.Controls.Add(this.labelNet1);
            this.Controls.Add(this.labelWin1);
            this.Controls.Add(this.labelVersion1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "About";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Om";
            this.Activated += new System.EventHandler(this.About_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.About_FormClosing);
            this.Load += new System.EventHandler(this.About_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Storlekar och annat för fönstret
        /// </summary>
        private void ResizeFormOnce(Form form)
        {
            // Read before any change, because form.Size is overwritten further down and the extras
            // must be added to the size the form had on entry.
            Size OriginalSize = form.Size;
            // Convert.ToInt32 rounds to the nearest integer with ties to even. For example, a
            // width of 600 with autoScaleExtraX = 20.6 gives 621, while 12.5 rounds to 12 and
            // gives 612. Negative extras shrink the form. Each call adds the extras to the current
            // size, so a second call grows the form again.
            var screenSize = new Point(Convert.ToInt32(autoScaleExtraX) + OriginalSize.Width, Convert.ToInt32(autoScaleExtraY) + OriginalSize.Height);
            // The Point is only a carrier for the two sums; the Size(Point) constructor turns X
            // into Width and Y into Height.
            var windowSize = new Size(screenSize);
            // Maximum, then actual, then minimum size are set to the same value, which pins the
            // form so it cannot be resized. Each assignment has its own try block, so if one
            // throws the others still run, and any exception is discarded without notice.
            try
            {
                form.MaximumSize = windowSize;
            }
            catch (Exception)
            {
            }
            try
            {
                // Applied after MaximumSize, so the new maximum is already in place when the size
                // changes.
                form.Size = windowSize;
            }
            catch (Exception)
            {
            }
            try
            {
                // Set last; once it equals both the maximum and the actual size, the user can no
                // longer drag the form to any other size.
                form.MinimumSize = windowSize;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Bottom-right button at (487, 434) with TabIndex 25, wired to buttonOK_Click.
        /// </summary>
        private System.Windows.Forms.Button buttonOK;
        /// <summary>
        /// Value labels whose names end in 2 (and labelIp4) start with the text "---" and use
        /// AutoSize, so their width follows whatever text is written into them later.
        /// </summary>
        private System.Windows.Forms.Label labelIp2;
        /// <summary>
        /// Caption labels whose names end in 1 (and labelIp3) hold fixed Swedish captions and keep
        /// the same y as their value label.
        /// </summary>
        private System.Windows.Forms.Label labelIp1;
        private System.Windows.Forms.Label labelComputer2;
        private System.Windows.Forms.Label labelComputer1;
        private System.Windows.Forms.Label labelNet2;
        private System.Windows.Forms.Label labelWin2;
        private System.Windows.Forms.Label labelVersion2;
        private System.Windows.Forms.Label labelUser2;
        private System.Windows.Forms.Label labelUser1;
        private System.Windows.Forms.Label labelNet1;
        private System.Windows.Forms.Label labelWin1;
        private System.Windows.Forms.Label labelVersion1;
        private bool formOpen;
        private string publicIP;
        private bool getSQLdata;
        private string latestProgramVersion;
        /// <summary>
        /// The only value label with a Click handler, label1_Click, wired in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.Label labelSql2;
        private System.Windows.Forms.Label labelSql1;
        /// <summary>
        /// Sits inside panel1 with its twin labelCopyright, both in 9.75 pt italic and centred
        /// text, rather than directly on the form.
        /// </summary>
        private System.Windows.Forms.Label labelReserved;
        private System.Windows.Forms.Label labelCopyright;
        /// <summary>
        /// Public, together with labelLicenceType2 and labelLicenceName2, so code outside this
        /// class can write the licence date, type and holder directly; every other value label is
        /// private.
        /// </summary>
        public System.Windows.Forms.Label labelLicenceDate2;
        private System.Windows.Forms.Label labelLicenceDate1;
        public System.Windows.Forms.Label labelLicenceType2;
        private System.Windows.Forms.Label labelLicenceType1;
        private System.Windows.Forms.Label labelVersionDate2;
        private System.Windows.Forms.Label labelVersionDate1;
        private System.Windows.Forms.Label labelLicenceName1;
        public System.Windows.Forms.Label labelLicenceName2;
        /// <summary>
        /// Banner panel with a stretched resource image, placed at (-8, -2) and 653 px wide against
        /// a 579 px client width, so it runs past the top and both sides of the client area.
        /// </summary>
        private System.Windows.Forms.Panel panel;
        /// <summary>
        /// White strip at y=124 that overlaps the banner, whose bottom edge is at -2 + 127 = 125,
        /// by one pixel. It is added to Controls before panel, which puts it in front of the banner
        /// in z-order.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Public IPv4 value at y=411, directly below the local IPv4 row at y=395.
        /// </summary>
        private System.Windows.Forms.Label labelIp4;
        private System.Windows.Forms.Label labelIp3;
        /// <summary>
        /// DoWork runs on a thread-pool thread, so it must not touch the labels; when the worker is
        /// started from the UI thread, RunWorkerCompleted is raised back on that thread, where
        /// controls may be updated.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        /// <summary>
        /// Never set by InitializeComponent, which is why both dispose methods check it for null
        /// first.
        /// </summary>
        private System.ComponentModel.Container components;

        public bool boolLoadFinished;
        public string selectedLanguage;
        public string strDecimal;
        private bool releaseVersion;
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        /// <summary>
        /// Pixel amounts that ResizeFormOnce adds to a form's width and height; they are public, so
        /// a caller can set them before calling it. Both default to 0.0, which leaves the size
        /// unchanged and only locks it.
        /// </summary>
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public Color colorSavedText;
        public Color colorChangedText;
        public Color colorInvalidText;
        /// <summary>
        /// Paired with maxConnectionAttempt; both are short counters and default to 0 until set.
        /// </summary>
        public short connectionAttempt;
        public short maxConnectionAttempt;
        public readonly Random randNum;
        public short licenseType;
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        private string strHistorySqlQuery;
        private ToolTip toolTipListView;
        public string mainDirectory;
        private string formDirectory;
        private string tempDirectory;
        private string serverDirectory;
        private string binDirectory;
        private string resourcesDirectory;
        private string exeDirectory;
        private string databaseDirectory;
        private string backupDirectory;
        private string templateDirectory;
        private string webDirectory;
        /// <summary>
        /// These limits, together with timeBetweenSaveLoad, are short values that default to 0 when
        /// nothing assigns them.
        /// </summary>
        private short maxLoadAttempts;
        private short maxSaveAttempts;
        private short timeBetweenSaveLoad;
        private bool boolLocalServer;
        private string currentServer;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        private short serverTimeOut;
        private bool boolTcpClient;
        private string currentTcpIPAdress;
        /// <summary>
        /// Port and timeout fields are numeric and default to 0 until assigned; nothing in this
        /// class reads them.
        /// </summary>
        private int currentTcpPort;
        private short serverTimeOutTcp;
        private short serverAttemptsTcp;
        private int serverTimeOutTcpIncrement;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private CultureInfo cultureSql;
        private readonly Timer timerWait;
        private MainDatabaseTables[] mainDatabaseTable;
        private DocumentSize[] documentSize;
        private float floatPixelPerCm;
        private Users[] user;
        private Users2[] user2;
        private Users2 loggedInUser;
        private Terms[] term;
        private Units[] unit;
        public Currencies[] currency;
        private Vats[] vat;
        private PriceGroup[] priceGroup;
        private DatabaseConnections[] databaseConnection;
        private DatabaseConnections databaseConnection2;
        private Countries[] country;
        private Backups[] backup;
        private Titles[] title;
        private StandardDiscounts[] standardDiscount;
        private bool boolMessageValidate;
        private bool boolMessageDelete;
        private bool boolMessageHelp;
        private short searchMaxResults;
        private long minimumOrderNumber;
        private bool separateOrderNumber;
        private int increamentOrderNumber;
        private long minimumTicketNumber;
        private int increamentTicketNumber;
        private long minimumAgreementNumber;
        private int increamentAgreementNumber;
        private long minimumCustomerNumber;
        private int increamentCustomerNumber;
        private bool generateCustomerNumber;
        private long minimumFeeNumber;
        private int increamentFeeNumber;
        private bool useAdvancedFileSettings;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private short currentPasswordSecurity;
        private long minimumBillNumber;
        private int increamentBillNumber;
        private long minimumCreditBillNumber;
        private int increamentCreditBillNumber;
        private bool ocrUse;
        private bool ocrCustomerNumber;
        private bool ocrBillNumber;
        private bool ocrOrganisationNumber;
        private short ocrCustomerNumberOrder;
        private short ocrBillNumberOrder;
        private short ocrOrganisationNumberOrder;
        private short maximumOcrNumber;
        private short minimumOcrNumber;
        private string fillOcrNumber;
        private short maxBillRemind;
        private short feeBillRemind;
        private bool maxOneBillRemind;
        private bool boolRebillRees;
        private bool boolUpdateFeeDescription;
        private string strUpdateFeeDescription;
        private short intDecimals;
        private bool saveFileAuto;
        private short saveFileResolution;
        private short saveFileBit;
        private string saveFileFormat;
        private bool saveFileTransparent;
        private string saveFileNameBill;
        private string saveFileNameBillRemind;
        private string saveFileNameCreditBill;
        private string saveFileNameDocumentCustomer;
        private string saveFileNameDocumentAgreement;
        private string saveFileNameDocumentCancel;
        private string saveFileNameOffer;
        private string saveFilePathBill;
        private string saveFilePathBillRemind;
        private string saveFilePathCreditBill;
        private string saveFilePathDocumentCustomer;
        private string saveFilePathDocumentAgreement;
        private string saveFilePathDocumentCancel;
        private string saveFilePathOffer;
        private bool saveFileBillPrintDate;
        private bool saveFileBillRemindPrintDate;
        private bool saveFileCreditBillPrintDate;
        private bool saveFileDocumentCustomerPrintDate;
        private bool saveFileDocumentAgreementPrintDate;
        private bool saveFileDocumentCancelPrintDate;
        private bool saveFileOfferPrintDate;
        private bool saveFileBillDocumentDate;
        private bool saveFileBillRemindDocumentDate;
        private bool saveFileCreditBillDocumentDate;
        private bool saveFileDocumentCustomerDocumentDate;
        private bool saveFileDocumentAgreementDocumentDate;
        private bool saveFileDocumentCancelDocumentDate;
        private bool saveFileOfferDocumentDate;
        private string pdfTitle;
        private string pdfAuthor;
        private string pdfSubject;
        private string pdfKeywords;
        private bool pdfSecurityBill;
        private bool pdfSecurityBillRemind;
        private bool pdfSecurityCreditBill;
        private bool pdfSecurityDocumentAgreement;
        private bool pdfSecurityDocumentCustomer;
        private bool pdfSecurityDocumentCancel;
        private string pdfUserPassword;
        private string pdfOwnerPassword;
        private bool pdfEncrypted40Bit;
        private bool pdfPermitAccessibilityExtractContent;
        private bool pdfPermitAnnotations;
        private bool pdfPermitAssembleDocument;
        private bool pdfPermitExtractContent;
        private bool pdfPermitFormsFill;
        private bool pdfPermitFullQualityPrint;
        private bool pdfPermitModifyDocument;
        private bool pdfPermitPrint;
        private bool boolOptimizePerformance;
        private short maxDropDown;
        private bool fillCustomerComboBoxes;
        private bool boolInsertDocumentAgreement;
        private bool boolInsertDocumentAgreementAsk;
        private bool boolInsertDocumentCancel;
        private bool boolInsertDocumentCancelAsk;
        private bool boolAdvancedSearchAuto;
        private bool boolAdvancedSearchOpen;
        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private short intUnmarkNewDays;
        private bool boolIncludeAllSubstrings;
        public int customerSearchHistory;
        private string sqlOrderResults;
        private string emailSmptServer;
        private string emailPort;
        private short emailTimeOut;
        private string emailPickupDirectoryLocation;
        private bool emailSpecifiedPickupDirectory;
        private string emailFileName;
        private short emailWait;
        private short emailMax;
        private bool emailPreventSleepMode;
        private string emailUsername;
        private string emailPassword;
        private bool emailSsl;
        private string cultureName;
        /// <summary>
        /// An int code page value, public so other classes can read or set it; it defaults to 0.
        /// </summary>
        public int encodingCodePage;
        public int intUpdateCurrentListMax;
        public int noteFileOption;
        public string noteFileFolder;
        public int customerFileOption;
        public string customerFileFolder;
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
        public bool saveFileDateTextDocument;
        public bool customerAddCities;
        public bool customerAddCitiesCapital;
        public bool customerSuggestCity;
        public bool customerSuggestCountry;
        private string strStandard_CustomerName;
        private string strStandard_CustomerNumber;
        private string strStandard_OrgNr;
        private string strStandard_Order;
        private string strStandard_OrderAgreement;
        private string strStandard_OrderService;
        private string strStandard_OrderFee;
        private string strStandard_Bill;
        private string strStandard_BillRemind;
        private string strStandard_CreditBill;
        private string strStandard_Payment;
        private string strStandard_OCRfile;
        private string strStandard_Customer;
        private string strStandard_All;
        private string strStandard_Yes;
        private string strStandard_No;
        private string strStandard_UnknownFormat;
        private string strStandard_Message;
        private string strStandard_ErrorMessage;
        private string strStandard_QuestionMessage;
        private string strStandard_CouldNotFindAny;
        private string strStandard_ThatMatchesCriteria;
        private string strStandard_Bills;
        private string strStandard_BillReminds;
        private string strStandard_CreditBills;
        private string strStandard_Document;
        private string strStandard_Documents;
        private string strStandard_DocumentCustomer;
        private string strStandard_DocumentsCustomer;
        private string strStandard_DocumentAgreement;
        private string strStandard_DocumentsAgreement;
        private string strStandard_DocumentCancel;
        private string strStandard_DocumentsCancel;
        private string strStandard_Offer;
        private string strStandard_Offers;
        private string strStandard_Template;
        private string strStandard_TemplateService;
        private string strStandard_TemplateAgreement;
        private string strStandard_TemplateFee;
        private string strStandard_CancelConfirm;
        private string strStandard_Ticket;
        private string strStandard_Tickets;
        private string strStandard_Note;
        private string strStandard_TableNote;
        private string strStandard_Email;
        private string strStandard_EmailTemplate;
        private string strStandard_NewName;
        private string strStandard_Search;
        private string strStandard_PrimaryConnection;
        private string strStandard_Company;
        private string strStandard_OurReference;
        private string strStandard_YourReference;
        private string strStandard_Verification;
        private string strStandard_SearchString;
        private string strStandard_Terminated;
        private string strStandard_StockTransaction;
        private string strStandard_Custom;
        private string strStandard_Files;
        private string strStandard_TextDocument;
        private string strStandard_PrintedFile;
        private string strStandard_StoredFileDatabase;
        private string strStandard_StoredFileDirectory;
        private string strStandard_CreatedFiles;
        private string strStandard_None;
        /// <summary>
        /// Stored as a short rather than a bool and public, so other classes can set it; it
        /// defaults to 0.
        /// </summary>
        public short showToolTipListView;
    }
}
