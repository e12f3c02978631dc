using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
    public partial class StatisticsTableView : Form
    {
        public void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.arkivToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSaveImage = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripMenuItemOpenProfile = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.toolStripMenuItemSaveStandardProfile = new ToolStripMenuItem();
            this.toolStripMenuItemSaveProfile = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.ToolStripMenuItemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.ToolStripMenuItemClose = new System.Windows.Forms.ToolStripMenuItem();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemPalette = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPaletteExcel = new ToolStripMenuItem();
            this.ToolStripMenuItemPaletteBright = new ToolStripMenuItem();
            this.ToolStripMenuItemPalettePastel = new ToolStripMenuItem();
            this.ToolStripMenuItemPaletteBrightPastel = new ToolStripMenuItem();
            this.ToolStripMenuItemPaletteFire = new ToolStripMenuItem();
            this.ToolStripMenuItemPaletteSeaGreen = new ToolStripMenuItem();
            this.ToolStripMenuItemPaletteChocolate = new ToolStripMenuItem();
            this.ToolStripMenuItemPaletteBerry = new ToolStripMenuItem();
            this.ToolStripMenuItemPaletteSemiTransparent = new ToolStripMenuItem();
            this.ToolStripMenuItemTitel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTextBoxTitle = new System.Windows.Forms.ToolStripTextBox();
            this.ToolStripMenuItem3D = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemInclination = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTextBoxInclination = new System.Windows.Forms.ToolStripTextBox();
            this.ToolStripMenuItemClustered = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemIsRightAngleAxes = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemLightStyle = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemLightStyleNone = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemLightStyleSimplistic = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemLightStyleRealistic = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemPerspective = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTextBoxPerspective = new System.Windows.Forms.ToolStripTextBox();
            this.ToolStripMenuItemPointDepth = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTextBoxPointDepth = new System.Windows.Forms.ToolStripTextBox();
            this.ToolStripMenuItemPointGapDepth = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTextBoxPointGapDepth = new System.Windows.Forms.ToolStripTextBox();
            this.ToolStripMenuItemRotation = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTextBoxRotation = new System.Windows.Forms.ToolStripTextBox();
            this.ToolStripMenuItemWallWidth = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripTextBoxWallWidth = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripMenuItemIsValueShownAsLabel = new ToolStripMenuItem();
            this.toolStripMenuItemHideAxisLabel = new ToolStripMenuItem();
            this.ToolStripMenuItemFont = new System.Windows.Forms.ToolStripMenuItem();
            this.titelToolStripMenuItem = new ToolStripMenuItem();
            this.serieToolStripMenuItem = new ToolStripMenuItem();
            this.ToolStripMenuItemFontValueLabel = new ToolStripMenuItem();
            this.ToolStripMenuItemFontXAxis = new ToolStripMenuItem();
            this.ToolStripMenuItemFontYAxis = new ToolStripMenuItem();
            this.ToolStripMenuItemColor = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemColorBackground = new ToolStripMenuItem();
            this.ToolStripMenuItemColorChart = new ToolStripMenuItem();
            this.ToolStripMenuItemColorTitle = new ToolStripMenuItem();
            this.ToolStripMenuItemColorSerie = new ToolStripMenuItem();
            this.ToolStripMenuItemColorValueLabel = new ToolStripMenuItem();
            this.ToolStripMenuItemColorXAxis = new ToolStripMenuItem();
            this.ToolStripMenuItemColorYAxis = new ToolStripMenuItem();
            this.ToolStripMenuItemAngle = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemAngleXAxis = new ToolStripMenuItem();
            this.toolStripTextBoxAngleXAxis = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripMenuItemWidth = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBorderWidth = new ToolStripMenuItem();
            this.toolStripTextBoxBorderWidth = new System.Windows.Forms.ToolStripTextBox();
            this.ToolStripMenuItemResetProfile = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.buttonSwitch = new System.Windows.Forms.Button();
            this.menuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new ToolStripItem[] {
            this.arkivToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(555, 24);
            this.menuStrip.TabIndex = 0;
            this.menuStrip.Text = "menuStrip1";
            // 
            // arkivToolStripMenuItem
            // 
            this.arkivToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.ToolStripMenuItemSaveImage,
            this.toolStripSeparator1,
            this.toolStripMenuItemOpenProfile,
            this.toolStripSeparator4,
            this.toolStripMenuItemSaveStandardProfile,
            this.toolStripMenuItemSaveProfile,
            this.toolStripSeparator2,
            this.ToolStripMenuItemExport,
            this.toolStripSeparator3,
            this.ToolStripMenuItemClose});
            this.arkivToolStripMenuItem.Name = "arkivToolStripMenuItem";
            this.arkivToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.arkivToolStripMenuItem.Text = "Arkiv";
            // 
            // ToolStripMenuItemSaveImage
            // 
            this.ToolStripMenuItemSaveImage.Name = "ToolStripMenuItemSaveImage";
            this.ToolStripMenuItemSaveImage.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItemSaveImage.Text = "Spara bildfil";
            this.ToolStripMenuItemSaveImage.Click += new System.EventHandler(this.ToolStripMenuItemSaveImage_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(177, 6);
            // 
            // toolStripMenuItemOpenProfile
            // 
            this.toolStripMenuItemOpenProfile.Name = "toolStripMenuItemOpenProfile";
            this.toolStripMenuItemOpenProfile.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemOpenProfile.Text = "Öppna profil...";
            this.toolStripMenuItemOpenProfile.Click += new System.EventHandler(this.toolStripMenuItemOpenProfile_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(177, 6);
            // 
            // toolStripMenuItemSaveStandardProfile
            // 
            this.toolStripMenuItemSaveStandardProfile.Name = "toolStripMenuItemSaveStandardProfile";
            this.toolStripMenuItemSaveStandardProfile.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemSaveStandardProfile.Text = "Spara standardprofil";
            this.toolStripMenuItemSaveStandardProfile.Click += new System.EventHandler(this.toolStripMenuItemSaveStandardProfile_Click);
            // 
            // toolStripMenuItemSaveProfile
            // 
            this.toolStripMenuItemSaveProfile.Name = "toolStripMenuItemSaveProfile";
            this.toolStripMenuItemSaveProfile.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItemSaveProfile.Text = "Spara profil...";
            this.toolStripMenuItemSaveProfile.Click += new System.EventHandler(this.toolStripMenuItemSaveProfile_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(177, 6);
            // 
            // ToolStripMenuItemExport
            // 
            this.ToolStripMenuItemExport.Name = "ToolStripMenuItemExport";
            this.ToolStripMenuItemExport.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItemExport.Text = "Exportera data";
            this.ToolStripMenuItemExport.Click += new System.EventHandler(this.ToolStripMenuItemExport_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(177, 6);
            // 
            // ToolStripMenuItemClose
            // 
            this.ToolStripMenuItemClose.Name = "ToolStripMenuItemClose";
            this.ToolStripMenuItemClose.Size = new System.Drawing.Size(180, 22);
            this.ToolStripMenuItemClose.Text = "Stäng";
            this.ToolStripMenuItemClose.Click += new System.EventHandler(this.ToolStripMenuItemClose_Click);
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Location = new System.Drawing.Point(12, 27);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.Size = new System.Drawing.Size(222, 225);
            this.dataGridView.TabIndex = 1;
            this.dataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellContentClick);
            // 
            // chart
            // 
            chartArea1.Name = "ChartArea1";
            this.chart.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend";
            this.chart.Legends.Add(legend1);
            this.chart.Location = new System.Drawing.Point(240, 27);
            this.chart.Name = "chart";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend";
            series1.Name = "Series";
            this.chart.Series.Add(series1);
            this.chart.Size = new System.Drawing.Size(275, 208);
            this.chart.TabIndex = 3;
            this.chart.Text = "chart2";
            title1.Name = "Title";
            title1.Visible = false;
            this.chart.Titles.Add(title1);
            this.chart.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chart_MouseDown);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.ToolStripMenuItemPalette,
            this.ToolStripMenuItemTitel,
            this.ToolStripMenuItem3D,
            this.toolStripMenuItemIsValueShownAsLabel,
            this.toolStripMenuItemHideAxisLabel,
            this.ToolStripMenuItemFont,
            this.ToolStripMenuItemColor,
            this.ToolStripMenuItemAngle,
            this.toolStripMenuItemWidth,
            this.ToolStripMenuItemResetProfile});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(149, 224);
            this.contextMenuStrip.VisibleChanged += new System.EventHandler(this.contextMenuStrip_VisibleChanged);
            // 
            // ToolStripMenuItemPalette
            // 
            this.ToolStripMenuItemPalette.DropDownItems.AddRange(new ToolStripItem[] {
            this.ToolStripMenuItemPaletteExcel,
            this.ToolStripMenuItemPaletteBright,
            this.ToolStripMenuItemPalettePastel,
            this.ToolStripMenuItemPaletteBrightPastel,
            this.ToolStripMenuItemPaletteFire,
            this.ToolStripMenuItemPaletteSeaGreen,
            this.ToolStripMenuItemPaletteChocolate,
            this.ToolStripMenuItemPaletteBerry,
            this.ToolStripMenuItemPaletteSemiTransparent});
            this.ToolStripMenuItemPalette.Name = "ToolStripMenuItemPalette";
            this.ToolStripMenuItemPalette.Size = new System.Drawing.Size(148, 22);
            this.ToolStripMenuItemPalette.Text = "Palett";
            // 
            // ToolStripMenuItemPaletteExcel
            // 
            this.ToolStripMenuItemPaletteExcel.Name = "ToolStripMenuItemPaletteExcel";
            this.ToolStripMenuItemPaletteExcel.Size = new System.Drawing.Size(160, 22);
            this.ToolStripMenuItemPaletteExcel.Text = "Excel";
            this.ToolStripMenuItemPaletteExcel.Click += new System.EventHandler(this.ToolStripMenuItemPaletteExcel_Click);
            // 
            // ToolStripMenuItemPaletteBright
            // 
            this.ToolStripMenuItemPaletteBright.Name = "ToolStripMenuItemPaletteBright";
            this.ToolStripMenuItemPaletteBright.Size = new System.Drawing.Size(160, 22);
            this.ToolStripMenuItemPaletteBright.Text = "Ljus";
            this.ToolStripMenuItemPaletteBright.Click += new System.EventHandler(this.ToolStripMenuItemPaletteBright_Click);
            // 
            // ToolStripMenuItemPalettePastel
            // 
            this.ToolStripMenuItemPalettePastel.Name = "ToolStripMenuItemPalettePastel";
            this.ToolStripMenuItemPalettePastel.Size = new System.Drawing.Size(160, 22);
            this.ToolStripMenuItemPalettePastel.Text = "Pastell";
            this.ToolStripMenuItemPalettePastel.Click += new System.EventHandler(this.ToolStripMenuItemPalettePastel_Click);
            // 
            // ToolStripMenuItemPaletteBrightPastel
            // 
            this.ToolStripMenuItemPaletteBrightPastel.Name = "ToolStripMenuItemPaletteBrightPastel";
            this.ToolStripMenuItemPaletteBrightPastel.Size = new System.Drawing.Size(160, 22);
            this.ToolStripMenuItemPaletteBrightPastel.Text = "Ljus pastell";
            this.ToolStripMenuItemPaletteBrightPastel.Click += new System.EventHandler(this.ToolStripMenuItemPaletteBrightPastel_Click);
            // 
            // ToolStripMenuItemPaletteFire
            // 
            this.ToolStripMenuItemPaletteFire.Name = "ToolStripMenuItemPaletteFire";
            this.ToolStripMenuItemPaletteFire.Size = new System.Drawing.Size(160, 22);
            this.ToolStripMenuItemPaletteFire.Text = "Röd";
            this.ToolStripMenuItemPaletteFire.Click += new System.EventHandler(this.ToolStripMenuItemPaletteFire_Click);
            // 
            // ToolStripMenuItemPaletteSeaGreen
            // 
            this.ToolStripMenuItemPaletteSeaGreen.Name = "ToolStripMenuItemPaletteSeaGreen";
            this.ToolStripMenuItemPaletteSeaGreen.Size = new System.Drawing.Size(160, 22);
            this.ToolStripMenuItemPaletteSeaGreen.Text = "Grön";
            this.ToolStripMenuItemPaletteSeaGreen.Click += new System.EventHandler(this.ToolStripMenuItemPaletteSeaGreen_Click);
            // 
            // ToolStripMenuItemPaletteChocolate
            // 
            this.ToolStripMenuItemPaletteChocolate.Name = "ToolStripMenuItemPaletteChocolate";
            this.ToolStripMenuItemPaletteChocolate.Size = new System.Drawing.Size(160, 22);
            this.ToolStripMenuItemPaletteChocolate.Text = "Brun";
            this.ToolStripMenuItemPaletteChocolate.Click += new System.EventHandler(this.ToolStripMenuItemPaletteChocolate_Click);
            // 
            // ToolStripMenuItemPaletteBerry
            // 
            this.ToolStripMenuItemPaletteBerry.Name = "ToolStripMenuItemPaletteBerry";
            this.ToolStripMenuItemPaletteBerry.Size = new System.Drawing.Size(160, 22);
            this.ToolStripMenuItemPaletteBerry.Text = "Blå";
            this.ToolStripMenuItemPaletteBerry.Click += new System.EventHandler(this.ToolStripMenuItemPaletteBerry_Click);
            // 
            // ToolStripMenuItemPaletteSemiTransparent
            // 
            this.ToolStripMenuItemPaletteSemiTransparent.Name = "ToolStripMenuItemPaletteSemiTransparent";
            this.ToolStripMenuItemPaletteSemiTransparent.Size = new System.Drawing.Size(160, 22);
            this.ToolStripMenuItemPaletteSemiTransparent.Text = "Semitransparent";
            this.ToolStripMenuItemPaletteSemiTransparent.Click += new System.EventHandler(this.ToolStripMenuItemPaletteSemiTransparent_Click);
            // 
            // ToolStripMenuItemTitel
            // 
            this.ToolStripMenuItemTitel.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripTextBoxTitle});
            this.ToolStripMenuItemTitel.Name = "ToolStripMenuItemTitel";
            this.ToolStripMenuItemTitel.Size = new System.Drawing.Size(148, 22);
            this.ToolStripMenuItemTitel.Text = "Titel";
            // 
            // toolStripTextBoxTitle
            // 
            this.toolStripTextBoxTitle.Name = "toolStripTextBoxTitle";
            this.toolStripTextBoxTitle.Size = new System.Drawing.Size(100, 23);
            this.toolStripTextBoxTitle.Leave += new System.EventHandler(this.toolStripTextBoxTitle_Leave);
            // 
            // ToolStripMenuItem3D
            // 
            this.ToolStripMenuItem3D.DropDownItems.AddRange(new ToolStripItem[] {
            this.ToolStripMenuItemInclination,
            this.ToolStripMenuItemClustered,
            this.ToolStripMenuItemIsRightAngleAxes,
            this.ToolStripMenuItemLightStyle,
            this.ToolStripMenuItemPerspective,
            this.ToolStripMenuItemPointDepth,
            this.ToolStripMenuItemPointGapDepth,
            this.ToolStripMenuItemRotation,
            this.ToolStripMenuItemWallWidth});
            this.ToolStripMenuItem3D.Name = "ToolStripMenuItem3D";
            this.ToolStripMenuItem3D.Size = new System.Drawing.Size(148, 22);
            this.ToolStripMenuItem3D.Text = "3D";
            this.ToolStripMenuItem3D.Click += new System.EventHandler(this.ToolStripMenuItem3D_Click);
            // 
            // ToolStripMenuItemInclination
            // 
            this.ToolStripMenuItemInclination.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripTextBoxInclination});
            this.ToolStripMenuItemInclination.Name = "ToolStripMenuItemInclination";
            this.ToolStripMenuItemInclination.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemInclination.Text = "Inklination";
            // 
            // toolStripTextBoxInclination
            // 
            this.toolStripTextBoxInclination.Name = "toolStripTextBoxInclination";
            this.toolStripTextBoxInclination.Size = new System.Drawing.Size(100, 23);
            this.toolStripTextBoxInclination.Leave += new System.EventHandler(this.toolStripTextBoxInclination_Leave);
            // 
            // ToolStripMenuItemClustered
            // 
            this.ToolStripMenuItemClustered.Name = "ToolStripMenuItemClustered";
            this.ToolStripMenuItemClustered.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemClustered.Text = "Klustrad";
            this.ToolStripMenuItemClustered.Click += new System.EventHandler(this.ToolStripMenuItemClustered_Click);
            // 
            // ToolStripMenuItemIsRightAngleAxes
            // 
            this.ToolStripMenuItemIsRightAngleAxes.Name = "ToolStripMenuItemIsRightAngleAxes";
            this.ToolStripMenuItemIsRightAngleAxes.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemIsRightAngleAxes.Text = "Högervinklad";
            this.ToolStripMenuItemIsRightAngleAxes.Click += new System.EventHandler(this.ToolStripMenuItemIsRightAngleAxes_Click);
            // 
            // ToolStripMenuItemLightStyle
            // 
            this.ToolStripMenuItemLightStyle.DropDownItems.AddRange(new ToolStripItem[] {
            this.ToolStripMenuItemLightStyleNone,
            this.ToolStripMenuItemLightStyleSimplistic,
            this.ToolStripMenuItemLightStyleRealistic});
            this.ToolStripMenuItemLightStyle.Name = "ToolStripMenuItemLightStyle";
            this.ToolStripMenuItemLightStyle.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemLightStyle.Text = "Ljusstil";
            // 
            // ToolStripMenuItemLightStyleNone
            // 
            this.ToolStripMenuItemLightStyleNone.Name = "ToolStripMenuItemLightStyleNone";
            this.ToolStripMenuItemLightStyleNone.Size = new System.Drawing.Size(122, 22);
            this.ToolStripMenuItemLightStyleNone.Text = "Ingen";
            this.ToolStripMenuItemLightStyleNone.Click += new System.EventHandler(this.ToolStripMenuItemLightStyleNone_Click);
            // 
            // ToolStripMenuItemLightStyleSimplistic
            // 
            this.ToolStripMenuItemLightStyleSimplistic.Name = "ToolStripMenuItemLightStyleSimplistic";
            this.ToolStripMenuItemLightStyleSimplistic.Size = new System.Drawing.Size(122, 22);
            this.ToolStripMenuItemLightStyleSimplistic.Text = "Simpel";
            this.ToolStripMenuItemLightStyleSimplistic.Click += new System.EventHandler(this.ToolStripMenuItemLightStyleSimplistic_Click);
            // 
            // ToolStripMenuItemLightStyleRealistic
            // 
            this.ToolStripMenuItemLightStyleRealistic.Name = "ToolStripMenuItemLightStyleRealistic";
            this.ToolStripMenuItemLightStyleRealistic.Size = new System.Drawing.Size(122, 22);
            this.ToolStripMenuItemLightStyleRealistic.Text = "Realistisk";
            this.ToolStripMenuItemLightStyleRealistic.Click += new System.EventHandler(this.ToolStripMenuItemLightStyleRealistic_Click);
            // 
            // ToolStripMenuItemPerspective
            // 
            this.ToolStripMenuItemPerspective.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripTextBoxPerspective});
            this.ToolStripMenuItemPerspective.Name = "ToolStripMenuItemPerspective";
            this.ToolStripMenuItemPerspective.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemPerspective.Text = "Perspektiv";
            // 
            // toolStripTextBoxPerspective
            // 
            this.toolStripTextBoxPerspective.Name = "toolStripTextBoxPerspective";
            this.toolStripTextBoxPerspective.Size = new System.Drawing.Size(100, 23);
            // 
            // ToolStripMenuItemPointDepth
            // 
            this.ToolStripMenuItemPointDepth.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripTextBoxPointDepth});
            this.ToolStripMenuItemPointDepth.Name = "ToolStripMenuItemPointDepth";
            this.ToolStripMenuItemPointDepth.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemPointDepth.Text = "Punktdjup";
            // 
            // toolStripTextBoxPointDepth
            // 
            this.toolStripTextBoxPointDepth.Name = "toolStripTextBoxPointDepth";
            this.toolStripTextBoxPointDepth.Size = new System.Drawing.Size(100, 23);
            // 
            // ToolStripMenuItemPointGapDepth
            // 
            this.ToolStripMenuItemPointGapDepth.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripTextBoxPointGapDepth});
            this.ToolStripMenuItemPointGapDepth.Name = "ToolStripMenuItemPointGapDepth";
            this.ToolStripMenuItemPointGapDepth.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemPointGapDepth.Text = "Punktdjup gap";
            // 
            // toolStripTextBoxPointGapDepth
            // 
            this.toolStripTextBoxPointGapDepth.Name = "toolStripTextBoxPointGapDepth";
            this.toolStripTextBoxPointGapDepth.Size = new System.Drawing.Size(100, 23);
            // 
            // ToolStripMenuItemRotation
            // 
            this.ToolStripMenuItemRotation.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripTextBoxRotation});
            this.ToolStripMenuItemRotation.Name = "ToolStripMenuItemRotation";
            this.ToolStripMenuItemRotation.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemRotation.Text = "Rotation";
            // 
            // toolStripTextBoxRotation
            // 
            this.toolStripTextBoxRotation.Name = "toolStripTextBoxRotation";
            this.toolStripTextBoxRotation.Size = new System.Drawing.Size(100, 23);
            // 
            // ToolStripMenuItemWallWidth
            // 
            this.ToolStripMenuItemWallWidth.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripTextBoxWallWidth});
            this.ToolStripMenuItemWallWidth.Name = "ToolStripMenuItemWallWidth";
            this.ToolStripMenuItemWallWidth.Size = new System.Drawing.Size(152, 22);
            this.ToolStripMenuItemWallWidth.Text = "Väggvidd";
            // 
            // toolStripTextBoxWallWidth
            // 
            this.toolStripTextBoxWallWidth.Name = "toolStripTextBoxWallWidth";
            this.toolStripTextBoxWallWidth.Size = new System.Drawing.Size(100, 23);
            // 
            // toolStripMenuItemIsValueShownAsLabel
            // 
            this.toolStripMenuItemIsValueShownAsLabel.Name = "toolStripMenuItemIsValueShownAsLabel";
            this.toolStripMenuItemIsValueShownAsLabel.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItemIsValueShownAsLabel.Text = "Visa värden";
            this.toolStripMenuItemIsValueShownAsLabel.Click += new System.EventHandler(this.toolStripMenuItemIsValueShownAsLabel_Click);
            // 
            // toolStripMenuItemHideAxisLabel
            // 
            this.toolStripMenuItemHideAxisLabel.Name = "toolStripMenuItemHideAxisLabel";
            this.toolStripMenuItemHideAxisLabel.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItemHideAxisLabel.Text = "Dölj etiketter";
            this.toolStripMenuItemHideAxisLabel.Click += new System.EventHandler(this.toolStripMenuItemHideAxisLabel_Click);
            // 
            // ToolStripMenuItemFont
            // 
            this.ToolStripMenuItemFont.DropDownItems.AddRange(new ToolStripItem[] {
            this.titelToolStripMenuItem,
            this.serieToolStripMenuItem,
            this.ToolStripMenuItemFontValueLabel,
            this.ToolStripMenuItemFontXAxis,
            this.ToolStripMenuItemFontYAxis});
            this.ToolStripMenuItemFont.Name = "ToolStripMenuItemFont";
            this.ToolStripMenuItemFont.Size = new System.Drawing.Size(148, 22);
            this.ToolStripMenuItemFont.Text = "Typsnitt";
            // 
            // titelToolStripMenuItem
            // 
            this.titelToolStripMenuItem.Name = "titelToolStripMenuItem";
            this.titelToolStripMenuItem.Size = new System.Drawing.Size(104, 22);
            this.titelToolStripMenuItem.Text = "Titel";
            this.titelToolStripMenuItem.Click += new System.EventHandler(this.titelToolStripMenuItem_Click);
            // 
            // serieToolStripMenuItem
            // 
            this.serieToolStripMenuItem.Name = "serieToolStripMenuItem";
            this.serieToolStripMenuItem.Size = new System.Drawing.Size(104, 22);
            this.serieToolStripMenuItem.Text = "Serie";
            this.serieToolStripMenuItem.Click += new System.EventHandler(this.serieToolStripMenuItem_Click);
            // 
            // ToolStripMenuItemFontValueLabel
            // 
            this.ToolStripMenuItemFontValueLabel.Name = "ToolStripMenuItemFontValueLabel";
            this.ToolStripMenuItemFontValueLabel.Size = new System.Drawing.Size(104, 22);
            this.ToolStripMenuItemFontValueLabel.Text = "Värde";
            this.ToolStripMenuItemFontValueLabel.Click += new System.EventHandler(this.ToolStripMenuItemFontValueLabel_Click);
            // 
            // ToolStripMenuItemFontXAxis
            // 
            this.ToolStripMenuItemFontXAxis.Name = "ToolStripMenuItemFontXAxis";
            this.ToolStripMenuItemFontXAxis.Size = new System.Drawing.Size(104, 22);
            this.ToolStripMenuItemFontXAxis.Text = "X axel";
            this.ToolStripMenuItemFontXAxis.Click += new System.EventHandler(this.ToolStripMenuItemFontXAxis_Click);
            // 
            // ToolStripMenuItemFontYAxis
            // 
            this.ToolStripMenuItemFontYAxis.Name = "ToolStripMenuItemFontYAxis";
            this.ToolStripMenuItemFontYAxis.Size = new System.Drawing.Size(104, 22);
            this.ToolStripMenuItemFontYAxis.Text = "Y axel";
            this.ToolStripMenuItemFontYAxis.Click += new System.EventHandler(this.ToolStripMenuItemFontYAxis_Click);
            // 
            // ToolStripMenuItemColor
            // 
            this.ToolStripMenuItemColor.DropDownItems.AddRange(new ToolStripItem[] {
            this.ToolStripMenuItemColorBackground,
            this.ToolStripMenuItemColorChart,
            this.ToolStripMenuItemColorTitle,
            this.ToolStripMenuItemColorSerie,
            this.ToolStripMenuItemColorValueLabel,
            this.ToolStripMenuItemColorXAxis,
            this.ToolStripMenuItemColorYAxis});
            this.ToolStripMenuItemColor.Name = "ToolStripMenuItemColor";
            this.ToolStripMenuItemColor.Size = new System.Drawing.Size(148, 22);
            this.ToolStripMenuItemColor.Text = "Färg";
            // 
            // ToolStripMenuItemColorBackground
            // 
            this.ToolStripMenuItemColorBackground.Name = "ToolStripMenuItemColorBackground";
            this.ToolStripMenuItemColorBackground.Size = new System.Drawing.Size(125, 22);
            this.ToolStripMenuItemColorBackground.Text = "Bakgrund";
            this.ToolStripMenuItemColorBackground.Click += new System.EventHandler(this.ToolStripMenuItemColorBackground_Click);
            // 
            // ToolStripMenuItemColorChart
            // 
            this.ToolStripMenuItemColorChart.Name = "ToolStripMenuItemColorChart";
            this.ToolStripMenuItemColorChart.Size = new System.Drawing.Size(125, 22);
            this.ToolStripMenuItemColorChart.Text = "Diagram";
            this.ToolStripMenuItemColorChart.Click += new System.EventHandler(this.ToolStripMenuItemColorChart_Click);
            // 
            // ToolStripMenuItemColorTitle
            // 
            this.ToolStripMenuItemColorTitle.Name = "ToolStripMenuItemColorTitle";
            this.ToolStripMenuItemColorTitle.Size = new System.Drawing.Size(125, 22);
            this.ToolStripMenuItemColorTitle.Text = "Titel";
            this.ToolStripMenuItemColorTitle.Click += new System.EventHandler(this.ToolStripMenuItemColorTitle_Click);
            // 
            // ToolStripMenuItemColorSerie
            // 
            this.ToolStripMenuItemColorSerie.Name = "ToolStripMenuItemColorSerie";
            this.ToolStripMenuItemColorSerie.Size = new System.Drawing.Size(125, 22);
            this.ToolStripMenuItemColorSerie.Text = "Serie";
            this.ToolStripMenuItemColorSerie.Click += new System.EventHandler(this.ToolStripMenuItemColorSerie_Click);
            // 
            // ToolStripMenuItemColorValueLabel
            // 
            this.ToolStripMenuItemColorValueLabel.Name = "ToolStripMenuItemColorValueLabel";
            this.ToolStripMenuItemColorValueLabel.Size = new System.Drawing.Size(125, 22);
            this.ToolStripMenuItemColorValueLabel.Text = "Värde";
            this.ToolStripMenuItemColorValueLabel.Click += new System.EventHandler(this.ToolStripMenuItemColorValueLabel_Click);
            // 
            // ToolStripMenuItemColorXAxis
            // 
            this.ToolStripMenuItemColorXAxis.Name = "ToolStripMenuItemColorXAxis";
            this.ToolStripMenuItemColorXAxis.Size = new System.Drawing.Size(125, 22);
            this.ToolStripMenuItemColorXAxis.Text = "X axel";
            this.ToolStripMenuItemColorXAxis.Click += new System.EventHandler(this.ToolStripMenuItemColorXAxis_Click);
            // 
            // ToolStripMenuItemColorYAxis
            // 
            this.ToolStripMenuItemColorYAxis.Name = "ToolStripMenuItemColorYAxis";
            this.ToolStripMenuItemColorYAxis.Size = new System.Drawing.Size(125, 22);
            this.ToolStripMenuItemColorYAxis.Text = "Y axel";
            this.ToolStripMenuItemColorYAxis.Click += new System.EventHandler(this.ToolStripMenuItemColorYAxis_Click);
            // 
            // ToolStripMenuItemAngle
            // 
            this.ToolStripMenuItemAngle.DropDownItems.AddRange(new ToolStripItem[] {
            this.ToolStripMenuItemAngleXAxis});
            this.ToolStripMenuItemAngle.Name = "ToolStripMenuItemAngle";
            this.ToolStripMenuItemAngle.Size = new System.Drawing.Size(148, 22);
            this.ToolStripMenuItemAngle.Text = "Vinkel";
            // 
            // ToolStripMenuItemAngleXAxis
            // 
            this.ToolStripMenuItemAngleXAxis.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripTextBoxAngleXAxis});
            this.ToolStripMenuItemAngleXAxis.Name = "ToolStripMenuItemAngleXAxis";
            this.ToolStripMenuItemAngleXAxis.Size = new System.Drawing.Size(104, 22);
            this.ToolStripMenuItemAngleXAxis.Text = "X axel";
            // 
            // toolStripTextBoxAngleXAxis
            // 
            this.toolStripTextBoxAngleXAxis.Name = "toolStripTextBoxAngleXAxis";
            this.toolStripTextBoxAngleXAxis.Size = new System.Drawing.Size(100, 23);
            this.toolStripTextBoxAngleXAxis.Text = "0";
            // 
            // toolStripMenuItemWidth
            // 
            this.toolStripMenuItemWidth.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripMenuItemBorderWidth});
            this.toolStripMenuItemWidth.Name = "toolStripMenuItemWidth";
            this.toolStripMenuItemWidth.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItemWidth.Text = "Linjebredd";
            // 
            // toolStripMenuItemBorderWidth
            // 
            this.toolStripMenuItemBorderWidth.DropDownItems.AddRange(new ToolStripItem[] {
            this.toolStripTextBoxBorderWidth});
            this.toolStripMenuItemBorderWidth.Name = "toolStripMenuItemBorderWidth";
            this.toolStripMenuItemBorderWidth.Size = new System.Drawing.Size(99, 22);
            this.toolStripMenuItemBorderWidth.Text = "Serie";
            // 
            // toolStripTextBoxBorderWidth
            // 
            this.toolStripTextBoxBorderWidth.Name = "toolStripTextBoxBorderWidth";
            this.toolStripTextBoxBorderWidth.Size = new System.Drawing.Size(100, 23);
            this.toolStripTextBoxBorderWidth.Text = "4";
            // 
            // ToolStripMenuItemResetProfile
            // 
            this.ToolStripMenuItemResetProfile.Name = "ToolStripMenuItemResetProfile";
            this.ToolStripMenuItemResetProfile.Size = new System.Drawing.Size(148, 22);
            this.ToolStripMenuItemResetProfile.Text = "Återställ profil";
            this.ToolStripMenuItemResetProfile.Click += new System.EventHandler(this.ToolStripMenuItemResetProfile_Click);
            // 
            // fontDialog
            // 
            this.fontDialog.ShowColor = true;
            // 
            // buttonSwitch
            // 
            this.buttonSwitch.Location = new System.Drawing.Point(468, 1);
            this.buttonSwitch.Name = "buttonSwitch";
            this.buttonSwitch.Size = new System.Drawing.Size(75, 23);
            this.buttonSwitch.TabIndex = 4;
            this.buttonSwitch.Text = "button1";
            this.buttonSwitch.UseVisualStyleBackColor = true;
            this.buttonSwitch.Click += new System.EventHandler(this.buttonSwitch_Click);
            // 
            // StatisticsTableView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(555, 321);
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.buttonSwitch);
            this.Controls.Add(this.menuStrip);
            this.Controls.Add(this.chart);
            this.MainMenuStrip = this.menuStrip;
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "StatisticsTableView";
            this.ShowIcon = false;
            this.Text = "Statistik";
            this.Activated += new System.EventHandler(this.StatisticsTableView_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.StatisticsTableView_FormClosing);
            this.Load += new System.EventHandler(this.StatisticsTableView_Load);
            this.VisibleChanged += new System.EventHandler(this.StatisticsTableView_VisibleChanged);
            this.Resize += new System.EventHandler(this.StatisticsTableView_Resize);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
