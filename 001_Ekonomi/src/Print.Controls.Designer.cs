using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO.Compression;
using Microsoft.Win32;
using System.Management;

using BarcodeLib;
using ZXing;

namespace Ekonomi
{
	public partial class Print : Form {

		/// <summary>
		/// Designer-generated layout; control names are the handler and resource keys, so renaming
		/// one breaks its event wiring.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Print));
			this.panelGraphics = new System.Windows.Forms.Panel();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.menuStripMain = new System.Windows.Forms.MenuStrip();
			this.toolStripMenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemNew = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemOpenTemplate = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemSaveTemplate = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemSaveAsTemplate = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemPrintDialog = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemPageSetup = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
			this.redigeraToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemUndo = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemUndoDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.labelPositionX = new System.Windows.Forms.Label();
			this.labelPositionY = new System.Windows.Forms.Label();
			this.contextMenuStripClick = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItemMoveBack = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemMoveForward = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemMove = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemMovePageUp = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemMovePageDown = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemImage = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemRemove = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAdjust = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemBarcode = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemBarcodeEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemBarcodeDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemAdjustObject = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAdjustX = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAdjustY = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAdjustWidth = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemAdjustHeight = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.labelRectangleSmoothing = new System.Windows.Forms.Label();
			this.labelWidth = new System.Windows.Forms.Label();
			this.labelHeight = new System.Windows.Forms.Label();
			this.labelRectangle = new System.Windows.Forms.Label();
			this.comboBoxRectangle = new System.Windows.Forms.ComboBox();
			this.maskedTextBoxPositionX = new System.Windows.Forms.MaskedTextBox();
			this.maskedTextBoxPositionY = new System.Windows.Forms.MaskedTextBox();
			this.maskedTextBoxWidth = new System.Windows.Forms.MaskedTextBox();
			this.maskedTextBoxHeight = new System.Windows.Forms.MaskedTextBox();
			this.maskedTextBoxRectangleSmoothing = new System.Windows.Forms.MaskedTextBox();
			this.labelLineWidth = new System.Windows.Forms.Label();
			this.colorDialog = new System.Windows.Forms.ColorDialog();
			this.fontDialogText = new System.Windows.Forms.FontDialog();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.maskedTextBoxLineWidth = new System.Windows.Forms.MaskedTextBox();
			this.buttonGraphicsColor = new System.Windows.Forms.Button();
			this.tabControlProperty = new System.Windows.Forms.TabControl();
			this.tabPageObject = new System.Windows.Forms.TabPage();
			this.textBoxID = new System.Windows.Forms.TextBox();
			this.labelID = new System.Windows.Forms.Label();
			this.tabControlType = new System.Windows.Forms.TabControl();
			this.tabPageType = new System.Windows.Forms.TabPage();
			this.comboBoxSelectObjectType = new System.Windows.Forms.ComboBox();
			this.comboBoxPriority = new System.Windows.Forms.ComboBox();
			this.labelTextIndex = new System.Windows.Forms.Label();
			this.labelPriority = new System.Windows.Forms.Label();
			this.comboBoxTextIndex = new System.Windows.Forms.ComboBox();
			this.buttonAutoindex = new System.Windows.Forms.Button();
			this.tabPageText = new System.Windows.Forms.TabPage();
			this.textBoxFormatTextMax = new System.Windows.Forms.TextBox();
			this.labelFormatTextMax = new System.Windows.Forms.Label();
			this.checkBoxFormatTextCase = new System.Windows.Forms.CheckBox();
			this.checkBoxFormatTextCapitals = new System.Windows.Forms.CheckBox();
			this.buttonText = new System.Windows.Forms.Button();
			this.numericUpDownRotate = new System.Windows.Forms.NumericUpDown();
			this.labelRotate = new System.Windows.Forms.Label();
			this.comboBoxTextDirection = new System.Windows.Forms.ComboBox();
			this.labelTextDirection = new System.Windows.Forms.Label();
			this.comboBoxTextLineAlignment = new System.Windows.Forms.ComboBox();
			this.labelTextLineAlignment = new System.Windows.Forms.Label();
			this.comboBoxTextAlignment = new System.Windows.Forms.ComboBox();
			this.labelTextAlignment = new System.Windows.Forms.Label();
			this.richTextBoxText = new System.Windows.Forms.RichTextBox();
			this.buttonTextColor = new System.Windows.Forms.Button();
			this.buttonTextFont = new System.Windows.Forms.Button();
			this.tabPageCondition = new System.Windows.Forms.TabPage();
			this.comboBoxIDNotVisible = new System.Windows.Forms.ComboBox();
			this.labelIDNotVisible = new System.Windows.Forms.Label();
			this.comboBoxIDVisible = new System.Windows.Forms.ComboBox();
			this.labelIDVisible = new System.Windows.Forms.Label();
			this.textBoxDoesntContain = new System.Windows.Forms.TextBox();
			this.checkBoxDoesntContain = new System.Windows.Forms.CheckBox();
			this.textBoxDoesContain = new System.Windows.Forms.TextBox();
			this.checkBoxDoesContain = new System.Windows.Forms.CheckBox();
			this.textBoxSumIsNotZeroReplace = new System.Windows.Forms.TextBox();
			this.checkBoxSumIsNotZeroReplace = new System.Windows.Forms.CheckBox();
			this.checkBoxSumIsNotZero = new System.Windows.Forms.CheckBox();
			this.textBoxNumberContains = new System.Windows.Forms.TextBox();
			this.checkBoxBillEqualsAgreement = new System.Windows.Forms.CheckBox();
			this.checkBoxNumberContains = new System.Windows.Forms.CheckBox();
			this.checkBoxBillNotEqualsAgreement = new System.Windows.Forms.CheckBox();
			this.tabPageFormat = new System.Windows.Forms.TabPage();
			this.groupBoxTextFormat = new System.Windows.Forms.GroupBox();
			this.labelTextFormatChange = new System.Windows.Forms.Label();
			this.labelTextFormatTo = new System.Windows.Forms.Label();
			this.labelFormatTextFrom = new System.Windows.Forms.Label();
			this.maskedTextBoxTextFormatChange2 = new System.Windows.Forms.MaskedTextBox();
			this.maskedTextBoxTextFormatChange1 = new System.Windows.Forms.MaskedTextBox();
			this.maskedTextBoxTextFormatTo2 = new System.Windows.Forms.MaskedTextBox();
			this.maskedTextBoxTextFormatFrom2 = new System.Windows.Forms.MaskedTextBox();
			this.maskedTextBoxTextFormatTo1 = new System.Windows.Forms.MaskedTextBox();
			this.maskedTextBoxTextFormatFrom1 = new System.Windows.Forms.MaskedTextBox();
			this.groupBoxExpand = new System.Windows.Forms.GroupBox();
			this.maskedTextBoxExpandCopyMargin = new System.Windows.Forms.MaskedTextBox();
			this.labelExpandCopyMargin = new System.Windows.Forms.Label();
			this.checkBoxExpandCopy = new System.Windows.Forms.CheckBox();
			this.checkBoxCopy = new System.Windows.Forms.CheckBox();
			this.checkBoxMove = new System.Windows.Forms.CheckBox();
			this.maskedTextBoxExactly = new System.Windows.Forms.MaskedTextBox();
			this.checkBoxExpand = new System.Windows.Forms.CheckBox();
			this.checkBoxExactly = new System.Windows.Forms.CheckBox();
			this.checkBoxOnePage = new System.Windows.Forms.CheckBox();
			this.checkBoxFormatOCR = new System.Windows.Forms.CheckBox();
			this.tabPagePost = new System.Windows.Forms.TabPage();
			this.buttonTransferValues = new System.Windows.Forms.Button();
			this.buttonAutoPost = new System.Windows.Forms.Button();
			this.groupBoxNextPage = new System.Windows.Forms.GroupBox();
			this.maskedTextBoxNextPageStartY = new System.Windows.Forms.MaskedTextBox();
			this.labelStartNextPage = new System.Windows.Forms.Label();
			this.maskedTextBoxNextPageY = new System.Windows.Forms.MaskedTextBox();
			this.labelYNextPage = new System.Windows.Forms.Label();
			this.maskedTextBoxNextPageAdd = new System.Windows.Forms.MaskedTextBox();
			this.labelExpandNextPage = new System.Windows.Forms.Label();
			this.maskedTextBoxNextPageMax = new System.Windows.Forms.MaskedTextBox();
			this.labelMaxNextPage = new System.Windows.Forms.Label();
			this.groupBoxFirstPage = new System.Windows.Forms.GroupBox();
			this.maskedTextBoxFirstPageY = new System.Windows.Forms.MaskedTextBox();
			this.labelYFirstPage = new System.Windows.Forms.Label();
			this.maskedTextBoxFirstPageAdd = new System.Windows.Forms.MaskedTextBox();
			this.labelExpandFirstPage = new System.Windows.Forms.Label();
			this.maskedTextBoxFirstPageMax = new System.Windows.Forms.MaskedTextBox();
			this.labelMaxFirstPage = new System.Windows.Forms.Label();
			this.maskedTextBoxImageSize = new System.Windows.Forms.MaskedTextBox();
			this.labelImageSize = new System.Windows.Forms.Label();
			this.tabPageDocument = new System.Windows.Forms.TabPage();
			this.comboBoxNumberPages = new System.Windows.Forms.ComboBox();
			this.labelNumberPages = new System.Windows.Forms.Label();
			this.groupBoxMargin = new System.Windows.Forms.GroupBox();
			this.labelMarginLeft = new System.Windows.Forms.Label();
			this.labelMarginRight = new System.Windows.Forms.Label();
			this.textBoxMarginLeft = new System.Windows.Forms.TextBox();
			this.textBoxMarginRight = new System.Windows.Forms.TextBox();
			this.labelMarginUp = new System.Windows.Forms.Label();
			this.labelMarginDown = new System.Windows.Forms.Label();
			this.textBoxMarginUp = new System.Windows.Forms.TextBox();
			this.textBoxMarginDown = new System.Windows.Forms.TextBox();
			this.textBoxDocumentCmHeight = new System.Windows.Forms.TextBox();
			this.textBoxDocumentCmWidth = new System.Windows.Forms.TextBox();
			this.comboBoxDocumentSize = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.maskedTextBoxDocumentPixelHeight = new System.Windows.Forms.MaskedTextBox();
			this.maskedTextBoxDocumentPixelWidth = new System.Windows.Forms.MaskedTextBox();
			this.labelDocumentPixelHeight = new System.Windows.Forms.Label();
			this.labelDocumentPixelWidth = new System.Windows.Forms.Label();
			this.tabPageTexts = new System.Windows.Forms.TabPage();
			this.groupBoxDocumentTitles = new System.Windows.Forms.GroupBox();
			this.textBoxDocumentTitleOffer = new System.Windows.Forms.TextBox();
			this.labelDocumentTitleOffer = new System.Windows.Forms.Label();
			this.textBoxDocumentTitleCancelConfirm = new System.Windows.Forms.TextBox();
			this.labelDocumentTitleCancelConfirm = new System.Windows.Forms.Label();
			this.textBoxDocumentTitleAgreement = new System.Windows.Forms.TextBox();
			this.labelDocumentTitleAgreement = new System.Windows.Forms.Label();
			this.textBoxDocumentTitleCustomer = new System.Windows.Forms.TextBox();
			this.labelDocumentTitleCustomer = new System.Windows.Forms.Label();
			this.textBoxDocumentTitleLastBill = new System.Windows.Forms.TextBox();
			this.labelDocumentTitleLastBill = new System.Windows.Forms.Label();
			this.textBoxDocumentTitleCreditBill = new System.Windows.Forms.TextBox();
			this.labelDocumentTitleCreditBill = new System.Windows.Forms.Label();
			this.textBoxDocumentTitleBillRemind = new System.Windows.Forms.TextBox();
			this.labelDocumentTitleBillRemind = new System.Windows.Forms.Label();
			this.textBoxDocumentTitleBill = new System.Windows.Forms.TextBox();
			this.labelDocumentTitleBill = new System.Windows.Forms.Label();
			this.buttonLineHorizontal = new System.Windows.Forms.Button();
			this.buttonLineVertical = new System.Windows.Forms.Button();
			this.buttonRectangle = new System.Windows.Forms.Button();
			this.buttonImage = new System.Windows.Forms.Button();
			this.printDocument = new System.Drawing.Printing.PrintDocument();
			this.printDialog = new System.Windows.Forms.PrintDialog();
			this.pageSetupDialog = new System.Windows.Forms.PageSetupDialog();
			this.panelHeight = new System.Windows.Forms.Panel();
			this.panelWidth = new System.Windows.Forms.Panel();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.buttonFirstPage = new System.Windows.Forms.Button();
			this.buttonSecondPage = new System.Windows.Forms.Button();
			this.textBoxFocus = new System.Windows.Forms.TextBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.buttonBarcode = new System.Windows.Forms.Button();
			this.menuStripMain.SuspendLayout();
			this.contextMenuStripClick.SuspendLayout();
			this.tabControlProperty.SuspendLayout();
			this.tabPageObject.SuspendLayout();
			this.tabControlType.SuspendLayout();
			this.tabPageType.SuspendLayout();
			this.tabPageText.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRotate)).BeginInit();
			this.tabPageCondition.SuspendLayout();
			this.tabPageFormat.SuspendLayout();
			this.groupBoxTextFormat.SuspendLayout();
			this.groupBoxExpand.SuspendLayout();
			this.tabPagePost.SuspendLayout();
			this.groupBoxNextPage.SuspendLayout();
			this.groupBoxFirstPage.SuspendLayout();
			this.tabPageDocument.SuspendLayout();
			this.groupBoxMargin.SuspendLayout();
			this.tabPageTexts.SuspendLayout();
			this.groupBoxDocumentTitles.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelGraphics
			// 
			this.panelGraphics.AutoScroll = true;
			this.panelGraphics.AutoScrollMargin = new System.Drawing.Size(840, 1188);
			this.panelGraphics.AutoScrollMinSize = new System.Drawing.Size(840, 1188);
			this.panelGraphics.BackColor = System.Drawing.SystemColors.Window;
			this.panelGraphics.Cursor = System.Windows.Forms.Cursors.Default;
			this.panelGraphics.Location = new System.Drawing.Point(298, 70);
			this.panelGraphics.Name = "panelGraphics";
			this.panelGraphics.Size = new System.Drawing.Size(618, 461);
			this.panelGraphics.TabIndex = 8;
			this.panelGraphics.Scroll += new System.Windows.Forms.ScrollEventHandler(this.panelGraphics_Scroll);
			this.panelGraphics.Paint += new System.Windows.Forms.PaintEventHandler(this.panelGraphics_Paint);
			this.panelGraphics.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelGraphics_MouseDown);
			this.panelGraphics.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelGraphics_MouseMove);
			this.panelGraphics.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelGraphics_MouseUp);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Image = ((System.Drawing.Image)(resources.GetObject("buttonAdd.Image")));
			this.buttonAdd.Location = new System.Drawing.Point(9, 29);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(38, 38);
			this.buttonAdd.TabIndex = 0;
			this.buttonAdd.UseVisualStyleBackColor = true;
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// menuStripMain
			// 
			this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemFile,
            this.redigeraToolStripMenuItem});
			this.menuStripMain.Location = new System.Drawing.Point(0, 0);
			this.menuStripMain.Name = "menuStripMain";
			this.menuStripMain.Size = new System.Drawing.Size(931, 24);
			this.menuStripMain.TabIndex = 3;
			this.menuStripMain.Text = "menuStrip1";
			// 
			// toolStripMenuItemFile
			// 
			this.toolStripMenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemNew,
            this.toolStripSeparator3,
            this.toolStripMenuItemOpenTemplate,
            this.toolStripSeparator2,
            this.toolStripMenuItemSaveTemplate,
            this.toolStripMenuItemSaveAsTemplate,
            this.toolStripSeparator4,
            this.toolStripMenuItemPrintDialog,
            this.toolStripMenuItemPageSetup,
            this.toolStripSeparator6,
            this.toolStripMenuItemExit});
			this.toolStripMenuItemFile.Name = "toolStripMenuItemFile";
			this.toolStripMenuItemFile.Size = new System.Drawing.Size(46, 20);
			this.toolStripMenuItemFile.Text = "Arkiv";
			this.toolStripMenuItemFile.Click += new System.EventHandler(this.toolStripMenuItemGeneral_Click);
			// 
			// toolStripMenuItemNew
			// 
			this.toolStripMenuItemNew.Name = "toolStripMenuItemNew";
			this.toolStripMenuItemNew.Size = new System.Drawing.Size(163, 22);
			this.toolStripMenuItemNew.Text = "Ny";
			this.toolStripMenuItemNew.Click += new System.EventHandler(this.toolStripMenuItemNew_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(160, 6);
			// 
			// toolStripMenuItemOpenTemplate
			// 
			this.toolStripMenuItemOpenTemplate.Name = "toolStripMenuItemOpenTemplate";
			this.toolStripMenuItemOpenTemplate.Size = new System.Drawing.Size(163, 22);
			this.toolStripMenuItemOpenTemplate.Text = "Öppna";
			this.toolStripMenuItemOpenTemplate.Click += new System.EventHandler(this.toolStripMenuItemOpenTemplate_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(160, 6);
			// 
			// toolStripMenuItemSaveTemplate
			// 
			this.toolStripMenuItemSaveTemplate.Name = "toolStripMenuItemSaveTemplate";
			this.toolStripMenuItemSaveTemplate.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.toolStripMenuItemSaveTemplate.Size = new System.Drawing.Size(163, 22);
			this.toolStripMenuItemSaveTemplate.Text = "Spara";
			this.toolStripMenuItemSaveTemplate.Click += new System.EventHandler(this.toolStripMenuItemSaveTemplate_Click);
			// 
			// toolStripMenuItemSaveAsTemplate
			// 
			this.toolStripMenuItemSaveAsTemplate.Name = "toolStripMenuItemSaveAsTemplate";
			this.toolStripMenuItemSaveAsTemplate.Size = new System.Drawing.Size(163, 22);
			this.toolStripMenuItemSaveAsTemplate.Text = "Spara som...";
			this.toolStripMenuItemSaveAsTemplate.Click += new System.EventHandler(this.toolStripMenuItemSaveAsTemplate_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(160, 6);
			// 
			// toolStripMenuItemPrintDialog
			// 
			this.toolStripMenuItemPrintDialog.Name = "toolStripMenuItemPrintDialog";
			this.toolStripMenuItemPrintDialog.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
			this.toolStripMenuItemPrintDialog.Size = new System.Drawing.Size(163, 22);
			this.toolStripMenuItemPrintDialog.Text = "Skriv ut...";
			this.toolStripMenuItemPrintDialog.Click += new System.EventHandler(this.toolStripMenuItemPrintDialog_Click);
			// 
			// toolStripMenuItemPageSetup
			// 
			this.toolStripMenuItemPageSetup.Name = "toolStripMenuItemPageSetup";
			this.toolStripMenuItemPageSetup.Size = new System.Drawing.Size(163, 22);
			this.toolStripMenuItemPageSetup.Text = "Utskriftformat";
			this.toolStripMenuItemPageSetup.Click += new System.EventHandler(this.toolStripMenuItemPageSetup_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(160, 6);
			// 
			// toolStripMenuItemExit
			// 
			this.toolStripMenuItemExit.Name = "toolStripMenuItemExit";
			this.toolStripMenuItemExit.Size = new System.Drawing.Size(163, 22);
			this.toolStripMenuItemExit.Text = "Stäng";
			this.toolStripMenuItemExit.Click += new System.EventHandler(this.toolStripMenuItemExit_Click);
			// 
			// redigeraToolStripMenuItem
			// 
			this.redigeraToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemUndo,
            this.toolStripMenuItemUndoDelete,
            this.toolStripSeparator8,
            this.toolStripMenuItemCopy,
            this.toolStripMenuItemPaste});
			this.redigeraToolStripMenuItem.Name = "redigeraToolStripMenuItem";
			this.redigeraToolStripMenuItem.Size = new System.Drawing.Size(65, 20);
			this.redigeraToolStripMenuItem.Text = "Redigera";
			// 
			// toolStripMenuItemUndo
			// 
			this.toolStripMenuItemUndo.Name = "toolStripMenuItemUndo";
			this.toolStripMenuItemUndo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
			this.toolStripMenuItemUndo.Size = new System.Drawing.Size(211, 22);
			this.toolStripMenuItemUndo.Text = "Ångra";
			this.toolStripMenuItemUndo.Click += new System.EventHandler(this.toolStripMenuItemUndo_Click);
			// 
			// toolStripMenuItemUndoDelete
			// 
			this.toolStripMenuItemUndoDelete.Name = "toolStripMenuItemUndoDelete";
			this.toolStripMenuItemUndoDelete.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
            | System.Windows.Forms.Keys.Z)));
			this.toolStripMenuItemUndoDelete.Size = new System.Drawing.Size(211, 22);
			this.toolStripMenuItemUndoDelete.Text = "Ångra Ta Bort";
			this.toolStripMenuItemUndoDelete.Click += new System.EventHandler(this.toolStripMenuItemUndoDelete_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(208, 6);
			// 
			// toolStripMenuItemCopy
			// 
			this.toolStripMenuItemCopy.Name = "toolStripMenuItemCopy";
			this.toolStripMenuItemCopy.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
            | System.Windows.Forms.Keys.C)));
			this.toolStripMenuItemCopy.Size = new System.Drawing.Size(211, 22);
			this.toolStripMenuItemCopy.Text = "Kopiera";
			this.toolStripMenuItemCopy.Click += new System.EventHandler(this.toolStripMenuItemCopy_Click);
			// 
			// toolStripMenuItemPaste
			// 
			this.toolStripMenuItemPaste.Name = "toolStripMenuItemPaste";
			this.toolStripMenuItemPaste.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt) 
            | System.Windows.Forms.Keys.V)));
			this.toolStripMenuItemPaste.Size = new System.Drawing.Size(211, 22);
			this.toolStripMenuItemPaste.Text = "Klistra In";
			this.toolStripMenuItemPaste.Click += new System.EventHandler(this.toolStripMenuItemPaste_Click);
			// 
			// labelPositionX
			// 
			this.labelPositionX.AutoSize = true;
			this.labelPositionX.Location = new System.Drawing.Point(6, 13);
			this.labelPositionX.Name = "labelPositionX";
			this.labelPositionX.Size = new System.Drawing.Size(54, 13);
			this.labelPositionX.TabIndex = 5;
			this.labelPositionX.Text = "Position X";
			// 
			// labelPositionY
			// 
			this.labelPositionY.AutoSize = true;
			this.labelPositionY.Location = new System.Drawing.Point(7, 36);
			this.labelPositionY.Name = "labelPositionY";
			this.labelPositionY.Size = new System.Drawing.Size(54, 13);
			this.labelPositionY.TabIndex = 7;
			this.labelPositionY.Text = "Position Y";
			// 
			// contextMenuStripClick
			// 
			this.contextMenuStripClick.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemMoveBack,
            this.toolStripMenuItemMoveForward,
            this.toolStripMenuItemMove,
            this.toolStripSeparator1,
            this.toolStripMenuItemImage,
            this.toolStripSeparator9,
            this.toolStripMenuItemBarcode,
            this.toolStripSeparator5,
            this.toolStripMenuItemAdjustObject,
            this.toolStripSeparator7,
            this.toolStripMenuItemDelete});
			this.contextMenuStripClick.Name = "contextMenuStripClick";
			this.contextMenuStripClick.Size = new System.Drawing.Size(144, 182);
			// 
			// toolStripMenuItemMoveBack
			// 
			this.toolStripMenuItemMoveBack.Name = "toolStripMenuItemMoveBack";
			this.toolStripMenuItemMoveBack.Size = new System.Drawing.Size(143, 22);
			this.toolStripMenuItemMoveBack.Text = "Flytta Bakåt";
			this.toolStripMenuItemMoveBack.Click += new System.EventHandler(this.toolStripMenuItemMoveBack_Click);
			// 
			// toolStripMenuItemMoveForward
			// 
			this.toolStripMenuItemMoveForward.Name = "toolStripMenuItemMoveForward";
			this.toolStripMenuItemMoveForward.Size = new System.Drawing.Size(143, 22);
			this.toolStripMenuItemMoveForward.Text = "Flytta Framåt";
			this.toolStripMenuItemMoveForward.Click += new System.EventHandler(this.toolStripMenuItemMoveForward_Click);
			// 
			// toolStripMenuItemMove
			// 
			this.toolStripMenuItemMove.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemMovePageUp,
            this.toolStripMenuItemMovePageDown});
			this.toolStripMenuItemMove.Name = "toolStripMenuItemMove";
			this.toolStripMenuItemMove.Size = new System.Drawing.Size(143, 22);
			this.toolStripMenuItemMove.Text = "Flytta...";
			// 
			// toolStripMenuItemMovePageUp
			// 
			this.toolStripMenuItemMovePageUp.Name = "toolStripMenuItemMovePageUp";
			this.toolStripMenuItemMovePageUp.Size = new System.Drawing.Size(167, 22);
			this.toolStripMenuItemMovePageUp.Text = "Flytta en sida upp";
			this.toolStripMenuItemMovePageUp.Click += new System.EventHandler(this.toolStripMenuItemMovePageUp_Click);
			// 
			// toolStripMenuItemMovePageDown
			// 
			this.toolStripMenuItemMovePageDown.Name = "toolStripMenuItemMovePageDown";
			this.toolStripMenuItemMovePageDown.Size = new System.Drawing.Size(167, 22);
			this.toolStripMenuItemMovePageDown.Text = "Flytta en sida ner";
			this.toolStripMenuItemMovePageDown.Click += new System.EventHandler(this.toolStripMenuItemMovePageDown_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(140, 6);
			// 
			// toolStripMenuItemImage
			// 
			this.toolStripMenuItemImage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemOpen,
            this.toolStripMenuItemRemove,
            this.toolStripMenuItemAdjust});
			this.toolStripMenuItemImage.Name = "toolStripMenuItemImage";
			this.toolStripMenuItemImage.Size = new System.Drawing.Size(143, 22);
			this.toolStripMenuItemImage.Text = "Bild";
			// 
			// toolStripMenuItemOpen
			// 
			this.toolStripMenuItemOpen.Name = "toolStripMenuItemOpen";
			this.toolStripMenuItemOpen.Size = new System.Drawing.Size(148, 22);
			this.toolStripMenuItemOpen.Text = "Öppna...";
			this.toolStripMenuItemOpen.Click += new System.EventHandler(this.toolStripMenuItemOpen_Click);
			// 
			// toolStripMenuItemRemove
			// 
			this.toolStripMenuItemRemove.Name = "toolStripMenuItemRemove";
			this.toolStripMenuItemRemove.Size = new System.Drawing.Size(148, 22);
			this.toolStripMenuItemRemove.Text = "Ta Bort";
			this.toolStripMenuItemRemove.Click += new System.EventHandler(this.toolStripMenuItemRemove_Click);
			// 
			// toolStripMenuItemAdjust
			// 
			this.toolStripMenuItemAdjust.Name = "toolStripMenuItemAdjust";
			this.toolStripMenuItemAdjust.Size = new System.Drawing.Size(148, 22);
			this.toolStripMenuItemAdjust.Text = "Orginalstorlek";
			this.toolStripMenuItemAdjust.Click += new System.EventHandler(this.toolStripMenuItemAdjust_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(140, 6);
			// 
			// toolStripMenuItemBarcode
			// 
			this.toolStripMenuItemBarcode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemBarcodeEdit,
            this.ToolStripMenuItemBarcodeDelete});
			this.toolStripMenuItemBarcode.Name = "toolStripMenuItemBarcode";
			this.toolStripMenuItemBarcode.Size = new System.Drawing.Size(143, 22);
			this.toolStripMenuItemBarcode.Text = "Streckkod";
			// 
			// ToolStripMenuItemBarcodeEdit
			// 
			this.ToolStripMenuItemBarcodeEdit.Name = "ToolStripMenuItemBarcodeEdit";
			this.ToolStripMenuItemBarcodeEdit.Size = new System.Drawing.Size(129, 22);
			this.ToolStripMenuItemBarcodeEdit.Text = "Redigera...";
			this.ToolStripMenuItemBarcodeEdit.Click += new System.EventHandler(this.ToolStripMenuItemBarcodeEdit_Click);
			// 
			// ToolStripMenuItemBarcodeDelete
			// 
			this.ToolStripMenuItemBarcodeDelete.Name = "ToolStripMenuItemBarcodeDelete";
			this.ToolStripMenuItemBarcodeDelete.Size = new System.Drawing.Size(129, 22);
			this.ToolStripMenuItemBarcodeDelete.Text = "Ta Bort";
			this.ToolStripMenuItemBarcodeDelete.Click += new System.EventHandler(this.ToolStripMenuItemBarcodeDelete_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(140, 6);
			// 
			// toolStripMenuItemAdjustObject
			// 
			this.toolStripMenuItemAdjustObject.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAdjustX,
            this.toolStripMenuItemAdjustY,
            this.toolStripMenuItemAdjustWidth,
            this.toolStripMenuItemAdjustHeight});
			this.toolStripMenuItemAdjustObject.Name = "toolStripMenuItemAdjustObject";
			this.toolStripMenuItemAdjustObject.Size = new System.Drawing.Size(143, 22);
			this.toolStripMenuItemAdjustObject.Text = "Anpassa";
			// 
			// toolStripMenuItemAdjustX
			// 
			this.toolStripMenuItemAdjustX.Name = "toolStripMenuItemAdjustX";
			this.toolStripMenuItemAdjustX.Size = new System.Drawing.Size(175, 22);
			this.toolStripMenuItemAdjustX.Text = "Horizontal Position";
			this.toolStripMenuItemAdjustX.Click += new System.EventHandler(this.toolStripMenuItemAdjustX_Click);
			// 
			// toolStripMenuItemAdjustY
			// 
			this.toolStripMenuItemAdjustY.Name = "toolStripMenuItemAdjustY";
			this.toolStripMenuItemAdjustY.Size = new System.Drawing.Size(175, 22);
			this.toolStripMenuItemAdjustY.Text = "Vertical Position";
			this.toolStripMenuItemAdjustY.Click += new System.EventHandler(this.toolStripMenuItemAdjustY_Click);
			// 
			// toolStripMenuItemAdjustWidth
			// 
			this.toolStripMenuItemAdjustWidth.Name = "toolStripMenuItemAdjustWidth";
			this.toolStripMenuItemAdjustWidth.Size = new System.Drawing.Size(175, 22);
			this.toolStripMenuItemAdjustWidth.Text = "Bredd";
			this.toolStripMenuItemAdjustWidth.Click += new System.EventHandler(this.toolStripMenuItemAdjustWidth_Click);
			// 
			// toolStripMenuItemAdjustHeight
			// 
			this.toolStripMenuItemAdjustHeight.Name = "toolStripMenuItemAdjustHeight";
			this.toolStripMenuItemAdjustHeight.Size = new System.Drawing.Size(175, 22);
			this.toolStripMenuItemAdjustHeight.Text = "Höjd";
			this.toolStripMenuItemAdjustHeight.Click += new System.EventHandler(this.toolStripMenuItemAdjustHeight_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(140, 6);
			// 
			// toolStripMenuItemDelete
			// 
			this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
			this.toolStripMenuItemDelete.Size = new System.Drawing.Size(143, 22);
			this.toolStripMenuItemDelete.Text = "Ta Bort";
			this.toolStripMenuItemDelete.Click += new System.EventHandler(this.toolStripMenuItemDelete_Click);
			// 
			// labelRectangleSmoothing
			// 
			this.labelRectangleSmoothing.AutoSize = true;
			this.labelRectangleSmoothing.Location = new System.Drawing.Point(8, 86);
			this.labelRectangleSmoothing.Name = "labelRectangleSmoothing";
			this.labelRectangleSmoothing.Size = new System.Drawing.Size(54, 13);
			this.labelRectangleSmoothing.TabIndex = 9;
			this.labelRectangleSmoothing.Text = "Utjämning";
			// 
			// labelWidth
			// 
			this.labelWidth.AutoSize = true;
			this.labelWidth.Location = new System.Drawing.Point(120, 13);
			this.labelWidth.Name = "labelWidth";
			this.labelWidth.Size = new System.Drawing.Size(35, 13);
			this.labelWidth.TabIndex = 11;
			this.labelWidth.Text = "Bredd";
			// 
			// labelHeight
			// 
			this.labelHeight.AutoSize = true;
			this.labelHeight.Location = new System.Drawing.Point(121, 36);
			this.labelHeight.Name = "labelHeight";
			this.labelHeight.Size = new System.Drawing.Size(29, 13);
			this.labelHeight.TabIndex = 12;
			this.labelHeight.Text = "Höjd";
			// 
			// labelRectangle
			// 
			this.labelRectangle.AutoSize = true;
			this.labelRectangle.Location = new System.Drawing.Point(7, 62);
			this.labelRectangle.Name = "labelRectangle";
			this.labelRectangle.Size = new System.Drawing.Size(30, 13);
			this.labelRectangle.TabIndex = 15;
			this.labelRectangle.Text = "Figur";
			// 
			// comboBoxRectangle
			// 
			this.comboBoxRectangle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxRectangle.FormattingEnabled = true;
			this.comboBoxRectangle.Location = new System.Drawing.Point(84, 59);
			this.comboBoxRectangle.Name = "comboBoxRectangle";
			this.comboBoxRectangle.Size = new System.Drawing.Size(91, 21);
			this.comboBoxRectangle.TabIndex = 4;
			this.comboBoxRectangle.SelectionChangeCommitted += new System.EventHandler(this.comboBoxRectangle_SelectionChangeCommitted);
			this.comboBoxRectangle.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// maskedTextBoxPositionX
			// 
			this.maskedTextBoxPositionX.Location = new System.Drawing.Point(73, 10);
			this.maskedTextBoxPositionX.Mask = "0000";
			this.maskedTextBoxPositionX.Name = "maskedTextBoxPositionX";
			this.maskedTextBoxPositionX.Size = new System.Drawing.Size(44, 20);
			this.maskedTextBoxPositionX.TabIndex = 0;
			this.maskedTextBoxPositionX.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.maskedTextBoxPositionX.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.maskedTextBoxPositionX.Leave += new System.EventHandler(this.maskedTextBoxPositionX_Leave);
			// 
			// maskedTextBoxPositionY
			// 
			this.maskedTextBoxPositionY.Location = new System.Drawing.Point(73, 33);
			this.maskedTextBoxPositionY.Mask = "00000";
			this.maskedTextBoxPositionY.Name = "maskedTextBoxPositionY";
			this.maskedTextBoxPositionY.Size = new System.Drawing.Size(44, 20);
			this.maskedTextBoxPositionY.TabIndex = 2;
			this.maskedTextBoxPositionY.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.maskedTextBoxPositionY.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.maskedTextBoxPositionY.Leave += new System.EventHandler(this.maskedTextBoxPositionY_Leave);
			// 
			// maskedTextBoxWidth
			// 
			this.maskedTextBoxWidth.Location = new System.Drawing.Point(176, 10);
			this.maskedTextBoxWidth.Mask = "0000";
			this.maskedTextBoxWidth.Name = "maskedTextBoxWidth";
			this.maskedTextBoxWidth.Size = new System.Drawing.Size(44, 20);
			this.maskedTextBoxWidth.TabIndex = 1;
			this.maskedTextBoxWidth.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.maskedTextBoxWidth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.maskedTextBoxWidth.Leave += new System.EventHandler(this.maskedTextBoxWidth_Leave);
			// 
			// maskedTextBoxHeight
			// 
			this.maskedTextBoxHeight.Location = new System.Drawing.Point(176, 33);
			this.maskedTextBoxHeight.Mask = "00000";
			this.maskedTextBoxHeight.Name = "maskedTextBoxHeight";
			this.maskedTextBoxHeight.Size = new System.Drawing.Size(44, 20);
			this.maskedTextBoxHeight.TabIndex = 3;
			this.maskedTextBoxHeight.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.maskedTextBoxHeight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.maskedTextBoxHeight.Leave += new System.EventHandler(this.maskedTextBoxHeight_Leave);
			// 
			// maskedTextBoxRectangleSmoothing
			// 
			this.maskedTextBoxRectangleSmoothing.Location = new System.Drawing.Point(84, 83);
			this.maskedTextBoxRectangleSmoothing.Mask = "0";
			this.maskedTextBoxRectangleSmoothing.Name = "maskedTextBoxRectangleSmoothing";
			this.maskedTextBoxRectangleSmoothing.Size = new System.Drawing.Size(20, 20);
			this.maskedTextBoxRectangleSmoothing.TabIndex = 5;
			this.maskedTextBoxRectangleSmoothing.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.maskedTextBoxRectangleSmoothing.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.maskedTextBoxRectangleSmoothing.Leave += new System.EventHandler(this.maskedTextBoxRectangleSmoothing_Leave);
			// 
			// labelLineWidth
			// 
			this.labelLineWidth.AutoSize = true;
			this.labelLineWidth.Location = new System.Drawing.Point(7, 109);
			this.labelLineWidth.Name = "labelLineWidth";
			this.labelLineWidth.Size = new System.Drawing.Size(56, 13);
			this.labelLineWidth.TabIndex = 24;
			this.labelLineWidth.Text = "Linjebredd";
			// 
			// colorDialog
			// 
			this.colorDialog.AnyColor = true;
			this.colorDialog.FullOpen = true;
			// 
			// fontDialogText
			// 
			this.fontDialogText.Color = System.Drawing.SystemColors.ControlText;
			// 
			// maskedTextBoxLineWidth
			// 
			this.maskedTextBoxLineWidth.Location = new System.Drawing.Point(84, 106);
			this.maskedTextBoxLineWidth.Mask = "0";
			this.maskedTextBoxLineWidth.Name = "maskedTextBoxLineWidth";
			this.maskedTextBoxLineWidth.Size = new System.Drawing.Size(20, 20);
			this.maskedTextBoxLineWidth.TabIndex = 6;
			this.maskedTextBoxLineWidth.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.maskedTextBoxLineWidth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.maskedTextBoxLineWidth.Leave += new System.EventHandler(this.maskedTextBoxLineWidth_Leave);
			// 
			// buttonGraphicsColor
			// 
			this.buttonGraphicsColor.Location = new System.Drawing.Point(110, 95);
			this.buttonGraphicsColor.Name = "buttonGraphicsColor";
			this.buttonGraphicsColor.Size = new System.Drawing.Size(51, 23);
			this.buttonGraphicsColor.TabIndex = 7;
			this.buttonGraphicsColor.Text = "Färg";
			this.buttonGraphicsColor.UseVisualStyleBackColor = true;
			this.buttonGraphicsColor.Click += new System.EventHandler(this.buttonGraphicsColor_Click);
			// 
			// tabControlProperty
			// 
			this.tabControlProperty.Controls.Add(this.tabPageObject);
			this.tabControlProperty.Controls.Add(this.tabPageDocument);
			this.tabControlProperty.Controls.Add(this.tabPageTexts);
			this.tabControlProperty.Location = new System.Drawing.Point(10, 114);
			this.tabControlProperty.Name = "tabControlProperty";
			this.tabControlProperty.SelectedIndex = 0;
			this.tabControlProperty.Size = new System.Drawing.Size(245, 472);
			this.tabControlProperty.TabIndex = 0;
			// 
			// tabPageObject
			// 
			this.tabPageObject.Controls.Add(this.textBoxID);
			this.tabPageObject.Controls.Add(this.labelID);
			this.tabPageObject.Controls.Add(this.tabControlType);
			this.tabPageObject.Controls.Add(this.maskedTextBoxImageSize);
			this.tabPageObject.Controls.Add(this.labelImageSize);
			this.tabPageObject.Controls.Add(this.labelPositionX);
			this.tabPageObject.Controls.Add(this.buttonGraphicsColor);
			this.tabPageObject.Controls.Add(this.maskedTextBoxPositionX);
			this.tabPageObject.Controls.Add(this.maskedTextBoxPositionY);
			this.tabPageObject.Controls.Add(this.maskedTextBoxLineWidth);
			this.tabPageObject.Controls.Add(this.comboBoxRectangle);
			this.tabPageObject.Controls.Add(this.labelPositionY);
			this.tabPageObject.Controls.Add(this.maskedTextBoxWidth);
			this.tabPageObject.Controls.Add(this.maskedTextBoxRectangleSmoothing);
			this.tabPageObject.Controls.Add(this.labelRectangle);
			this.tabPageObject.Controls.Add(this.labelRectangleSmoothing);
			this.tabPageObject.Controls.Add(this.maskedTextBoxHeight);
			this.tabPageObject.Controls.Add(this.labelHeight);
			this.tabPageObject.Controls.Add(this.labelWidth);
			this.tabPageObject.Controls.Add(this.labelLineWidth);
			this.tabPageObject.Location = new System.Drawing.Point(4, 22);
			this.tabPageObject.Name = "tabPageObject";
			this.tabPageObject.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageObject.Size = new System.Drawing.Size(237, 446);
			this.tabPageObject.TabIndex = 0;
			this.tabPageObject.Text = "Okjekt";
			this.tabPageObject.UseVisualStyleBackColor = true;
			// 
			// textBoxID
			// 
			this.textBoxID.Location = new System.Drawing.Point(187, 129);
			this.textBoxID.Name = "textBoxID";
			this.textBoxID.ReadOnly = true;
			this.textBoxID.Size = new System.Drawing.Size(44, 20);
			this.textBoxID.TabIndex = 9;
			// 
			// labelID
			// 
			this.labelID.AutoSize = true;
			this.labelID.Location = new System.Drawing.Point(163, 132);
			this.labelID.Name = "labelID";
			this.labelID.Size = new System.Drawing.Size(18, 13);
			this.labelID.TabIndex = 59;
			this.labelID.Text = "ID";
			// 
			// tabControlType
			// 
			this.tabControlType.Controls.Add(this.tabPageType);
			this.tabControlType.Controls.Add(this.tabPageText);
			this.tabControlType.Controls.Add(this.tabPageCondition);
			this.tabControlType.Controls.Add(this.tabPageFormat);
			this.tabControlType.Controls.Add(this.tabPagePost);
			this.tabControlType.Location = new System.Drawing.Point(6, 155);
			this.tabControlType.Name = "tabControlType";
			this.tabControlType.SelectedIndex = 0;
			this.tabControlType.Size = new System.Drawing.Size(225, 286);
			this.tabControlType.TabIndex = 10;
			// 
			// tabPageType
			// 
			this.tabPageType.Controls.Add(this.comboBoxSelectObjectType);
			this.tabPageType.Controls.Add(this.comboBoxPriority);
			this.tabPageType.Controls.Add(this.labelTextIndex);
			this.tabPageType.Controls.Add(this.labelPriority);
			this.tabPageType.Controls.Add(this.comboBoxTextIndex);
			this.tabPageType.Controls.Add(this.buttonAutoindex);
			this.tabPageType.Location = new System.Drawing.Point(4, 22);
			this.tabPageType.Name = "tabPageType";
			this.tabPageType.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageType.Size = new System.Drawing.Size(217, 260);
			this.tabPageType.TabIndex = 0;
			this.tabPageType.Text = "Typ";
			this.tabPageType.UseVisualStyleBackColor = true;
			// 
			// comboBoxSelectObjectType
			// 
			this.comboBoxSelectObjectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSelectObjectType.FormattingEnabled = true;
			this.comboBoxSelectObjectType.Location = new System.Drawing.Point(6, 6);
			this.comboBoxSelectObjectType.MaxDropDownItems = 20;
			this.comboBoxSelectObjectType.Name = "comboBoxSelectObjectType";
			this.comboBoxSelectObjectType.Size = new System.Drawing.Size(201, 21);
			this.comboBoxSelectObjectType.TabIndex = 0;
			this.comboBoxSelectObjectType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxSelectObjectType_SelectionChangeCommitted);
			this.comboBoxSelectObjectType.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			// 
			// comboBoxPriority
			// 
			this.comboBoxPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPriority.FormattingEnabled = true;
			this.comboBoxPriority.Location = new System.Drawing.Point(142, 89);
			this.comboBoxPriority.Name = "comboBoxPriority";
			this.comboBoxPriority.Size = new System.Drawing.Size(65, 21);
			this.comboBoxPriority.TabIndex = 4;
			this.comboBoxPriority.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPriority_SelectionChangeCommitted);
			this.comboBoxPriority.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			// 
			// labelTextIndex
			// 
			this.labelTextIndex.AutoSize = true;
			this.labelTextIndex.Location = new System.Drawing.Point(20, 36);
			this.labelTextIndex.Name = "labelTextIndex";
			this.labelTextIndex.Size = new System.Drawing.Size(101, 13);
			this.labelTextIndex.TabIndex = 47;
			this.labelTextIndex.Text = "Dokumentpostindex";
			// 
			// labelPriority
			// 
			this.labelPriority.AutoSize = true;
			this.labelPriority.Location = new System.Drawing.Point(75, 92);
			this.labelPriority.Name = "labelPriority";
			this.labelPriority.Size = new System.Drawing.Size(42, 13);
			this.labelPriority.TabIndex = 3;
			this.labelPriority.Text = "Prioritet";
			// 
			// comboBoxTextIndex
			// 
			this.comboBoxTextIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTextIndex.FormattingEnabled = true;
			this.comboBoxTextIndex.Location = new System.Drawing.Point(142, 33);
			this.comboBoxTextIndex.Name = "comboBoxTextIndex";
			this.comboBoxTextIndex.Size = new System.Drawing.Size(65, 21);
			this.comboBoxTextIndex.TabIndex = 1;
			this.comboBoxTextIndex.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTextIndex_SelectionChangeCommitted);
			this.comboBoxTextIndex.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			// 
			// buttonAutoindex
			// 
			this.buttonAutoindex.Location = new System.Drawing.Point(63, 60);
			this.buttonAutoindex.Name = "buttonAutoindex";
			this.buttonAutoindex.Size = new System.Drawing.Size(144, 23);
			this.buttonAutoindex.TabIndex = 2;
			this.buttonAutoindex.Text = "Automatisk numrering";
			this.buttonAutoindex.UseVisualStyleBackColor = true;
			this.buttonAutoindex.Click += new System.EventHandler(this.buttonAutoindex_Click);
			// 
			// tabPageText
			// 
			this.tabPageText.Controls.Add(this.textBoxFormatTextMax);
			this.tabPageText.Controls.Add(this.labelFormatTextMax);
			this.tabPageText.Controls.Add(this.checkBoxFormatTextCase);
			this.tabPageText.Controls.Add(this.checkBoxFormatTextCapitals);
			this.tabPageText.Controls.Add(this.buttonText);
			this.tabPageText.Controls.Add(this.numericUpDownRotate);
			this.tabPageText.Controls.Add(this.labelRotate);
			this.tabPageText.Controls.Add(this.comboBoxTextDirection);
			this.tabPageText.Controls.Add(this.labelTextDirection);
			this.tabPageText.Controls.Add(this.comboBoxTextLineAlignment);
			this.tabPageText.Controls.Add(this.labelTextLineAlignment);
			this.tabPageText.Controls.Add(this.comboBoxTextAlignment);
			this.tabPageText.Controls.Add(this.labelTextAlignment);
			this.tabPageText.Controls.Add(this.richTextBoxText);
			this.tabPageText.Controls.Add(this.buttonTextColor);
			this.tabPageText.Controls.Add(this.buttonTextFont);
			this.tabPageText.Location = new System.Drawing.Point(4, 22);
			this.tabPageText.Name = "tabPageText";
			this.tabPageText.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageText.Size = new System.Drawing.Size(217, 260);
			this.tabPageText.TabIndex = 1;
			this.tabPageText.Text = "Text";
			this.tabPageText.UseVisualStyleBackColor = true;
			// 
			// textBoxFormatTextMax
			// 
			this.textBoxFormatTextMax.Location = new System.Drawing.Point(146, 234);
			this.textBoxFormatTextMax.MaxLength = 5;
			this.textBoxFormatTextMax.Name = "textBoxFormatTextMax";
			this.textBoxFormatTextMax.Size = new System.Drawing.Size(55, 20);
			this.textBoxFormatTextMax.TabIndex = 15;
			this.textBoxFormatTextMax.Leave += new System.EventHandler(this.textBoxFormatTextMax_Leave);
			// 
			// labelFormatTextMax
			// 
			this.labelFormatTextMax.AutoSize = true;
			this.labelFormatTextMax.Location = new System.Drawing.Point(6, 237);
			this.labelFormatTextMax.Name = "labelFormatTextMax";
			this.labelFormatTextMax.Size = new System.Drawing.Size(110, 13);
			this.labelFormatTextMax.TabIndex = 14;
			this.labelFormatTextMax.Text = "Maximalt antal tecken";
			// 
			// checkBoxFormatTextCase
			// 
			this.checkBoxFormatTextCase.AutoSize = true;
			this.checkBoxFormatTextCase.Location = new System.Drawing.Point(6, 216);
			this.checkBoxFormatTextCase.Name = "checkBoxFormatTextCase";
			this.checkBoxFormatTextCase.Size = new System.Drawing.Size(129, 17);
			this.checkBoxFormatTextCase.TabIndex = 13;
			this.checkBoxFormatTextCase.Text = "Formatera till gemener";
			this.checkBoxFormatTextCase.UseVisualStyleBackColor = true;
			this.checkBoxFormatTextCase.CheckedChanged += new System.EventHandler(this.checkBoxFormatTextCase_CheckedChanged);
			// 
			// checkBoxFormatTextCapitals
			// 
			this.checkBoxFormatTextCapitals.AutoSize = true;
			this.checkBoxFormatTextCapitals.Location = new System.Drawing.Point(6, 198);
			this.checkBoxFormatTextCapitals.Name = "checkBoxFormatTextCapitals";
			this.checkBoxFormatTextCapitals.Size = new System.Drawing.Size(125, 17);
			this.checkBoxFormatTextCapitals.TabIndex = 12;
			this.checkBoxFormatTextCapitals.Text = "Formatera till versaler";
			this.checkBoxFormatTextCapitals.UseVisualStyleBackColor = true;
			this.checkBoxFormatTextCapitals.CheckedChanged += new System.EventHandler(this.checkBoxFormatTextCapitals_CheckedChanged);
			// 
			// buttonText
			// 
			this.buttonText.Location = new System.Drawing.Point(6, 77);
			this.buttonText.Name = "buttonText";
			this.buttonText.Size = new System.Drawing.Size(62, 23);
			this.buttonText.TabIndex = 1;
			this.buttonText.Text = "Text";
			this.buttonText.UseVisualStyleBackColor = true;
			this.buttonText.Click += new System.EventHandler(this.buttonText_Click);
			// 
			// numericUpDownRotate
			// 
			this.numericUpDownRotate.Location = new System.Drawing.Point(111, 175);
			this.numericUpDownRotate.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
			this.numericUpDownRotate.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
			this.numericUpDownRotate.Name = "numericUpDownRotate";
			this.numericUpDownRotate.Size = new System.Drawing.Size(50, 20);
			this.numericUpDownRotate.TabIndex = 11;
			this.numericUpDownRotate.ValueChanged += new System.EventHandler(this.numericUpDownRotate_ValueChanged);
			// 
			// labelRotate
			// 
			this.labelRotate.AutoSize = true;
			this.labelRotate.Location = new System.Drawing.Point(6, 178);
			this.labelRotate.Name = "labelRotate";
			this.labelRotate.Size = new System.Drawing.Size(47, 13);
			this.labelRotate.TabIndex = 10;
			this.labelRotate.Text = "Rotering";
			// 
			// comboBoxTextDirection
			// 
			this.comboBoxTextDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTextDirection.FormattingEnabled = true;
			this.comboBoxTextDirection.Location = new System.Drawing.Point(111, 151);
			this.comboBoxTextDirection.Name = "comboBoxTextDirection";
			this.comboBoxTextDirection.Size = new System.Drawing.Size(96, 21);
			this.comboBoxTextDirection.TabIndex = 9;
			this.comboBoxTextDirection.DropDownClosed += new System.EventHandler(this.comboBoxTextDirection_SelectionChangeCommitted);
			this.comboBoxTextDirection.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			// 
			// labelTextDirection
			// 
			this.labelTextDirection.AutoSize = true;
			this.labelTextDirection.Location = new System.Drawing.Point(6, 154);
			this.labelTextDirection.Name = "labelTextDirection";
			this.labelTextDirection.Size = new System.Drawing.Size(46, 13);
			this.labelTextDirection.TabIndex = 8;
			this.labelTextDirection.Text = "Riktning";
			// 
			// comboBoxTextLineAlignment
			// 
			this.comboBoxTextLineAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTextLineAlignment.FormattingEnabled = true;
			this.comboBoxTextLineAlignment.Location = new System.Drawing.Point(111, 127);
			this.comboBoxTextLineAlignment.Name = "comboBoxTextLineAlignment";
			this.comboBoxTextLineAlignment.Size = new System.Drawing.Size(96, 21);
			this.comboBoxTextLineAlignment.TabIndex = 7;
			this.comboBoxTextLineAlignment.DropDownClosed += new System.EventHandler(this.comboBoxTextLineAlignment_SelectionChangeCommitted);
			this.comboBoxTextLineAlignment.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			// 
			// labelTextLineAlignment
			// 
			this.labelTextLineAlignment.AutoSize = true;
			this.labelTextLineAlignment.Location = new System.Drawing.Point(6, 130);
			this.labelTextLineAlignment.Name = "labelTextLineAlignment";
			this.labelTextLineAlignment.Size = new System.Drawing.Size(42, 13);
			this.labelTextLineAlignment.TabIndex = 6;
			this.labelTextLineAlignment.Text = "Vertikal";
			// 
			// comboBoxTextAlignment
			// 
			this.comboBoxTextAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTextAlignment.FormattingEnabled = true;
			this.comboBoxTextAlignment.Location = new System.Drawing.Point(111, 103);
			this.comboBoxTextAlignment.Name = "comboBoxTextAlignment";
			this.comboBoxTextAlignment.Size = new System.Drawing.Size(96, 21);
			this.comboBoxTextAlignment.TabIndex = 5;
			this.comboBoxTextAlignment.DropDownClosed += new System.EventHandler(this.comboBoxTextAlignment_SelectionChangeCommitted);
			this.comboBoxTextAlignment.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			// 
			// labelTextAlignment
			// 
			this.labelTextAlignment.AutoSize = true;
			this.labelTextAlignment.Location = new System.Drawing.Point(6, 106);
			this.labelTextAlignment.Name = "labelTextAlignment";
			this.labelTextAlignment.Size = new System.Drawing.Size(56, 13);
			this.labelTextAlignment.TabIndex = 4;
			this.labelTextAlignment.Text = "Horisontell";
			// 
			// richTextBoxText
			// 
			this.richTextBoxText.Location = new System.Drawing.Point(6, 7);
			this.richTextBoxText.Name = "richTextBoxText";
			this.richTextBoxText.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.richTextBoxText.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
			this.richTextBoxText.Size = new System.Drawing.Size(201, 64);
			this.richTextBoxText.TabIndex = 0;
			this.richTextBoxText.Text = "";
			this.richTextBoxText.SelectionChanged += new System.EventHandler(this.richTextBoxText_SelectionChanged);
			this.richTextBoxText.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.richTextBoxText.Enter += new System.EventHandler(this.richTextBoxText_Enter);
			this.richTextBoxText.Leave += new System.EventHandler(this.richTextBoxText_Leave);
			// 
			// buttonTextColor
			// 
			this.buttonTextColor.Location = new System.Drawing.Point(74, 77);
			this.buttonTextColor.Name = "buttonTextColor";
			this.buttonTextColor.Size = new System.Drawing.Size(65, 23);
			this.buttonTextColor.TabIndex = 2;
			this.buttonTextColor.Text = "Färg";
			this.buttonTextColor.UseVisualStyleBackColor = true;
			this.buttonTextColor.Click += new System.EventHandler(this.buttonTextColor_Click);
			// 
			// buttonTextFont
			// 
			this.buttonTextFont.Location = new System.Drawing.Point(145, 77);
			this.buttonTextFont.Name = "buttonTextFont";
			this.buttonTextFont.Size = new System.Drawing.Size(65, 23);
			this.buttonTextFont.TabIndex = 3;
			this.buttonTextFont.Text = "Stil";
			this.buttonTextFont.UseVisualStyleBackColor = true;
			this.buttonTextFont.Click += new System.EventHandler(this.buttonTextFont_Click);
			// 
			// tabPageCondition
			// 
			this.tabPageCondition.Controls.Add(this.comboBoxIDNotVisible);
			this.tabPageCondition.Controls.Add(this.labelIDNotVisible);
			this.tabPageCondition.Controls.Add(this.comboBoxIDVisible);
			this.tabPageCondition.Controls.Add(this.labelIDVisible);
			this.tabPageCondition.Controls.Add(this.textBoxDoesntContain);
			this.tabPageCondition.Controls.Add(this.checkBoxDoesntContain);
			this.tabPageCondition.Controls.Add(this.textBoxDoesContain);
			this.tabPageCondition.Controls.Add(this.checkBoxDoesContain);
			this.tabPageCondition.Controls.Add(this.textBoxSumIsNotZeroReplace);
			this.tabPageCondition.Controls.Add(this.checkBoxSumIsNotZeroReplace);
			this.tabPageCondition.Controls.Add(this.checkBoxSumIsNotZero);
			this.tabPageCondition.Controls.Add(this.textBoxNumberContains);
			this.tabPageCondition.Controls.Add(this.checkBoxBillEqualsAgreement);
			this.tabPageCondition.Controls.Add(this.checkBoxNumberContains);
			this.tabPageCondition.Controls.Add(this.checkBoxBillNotEqualsAgreement);
			this.tabPageCondition.Location = new System.Drawing.Point(4, 22);
			this.tabPageCondition.Name = "tabPageCondition";
			this.tabPageCondition.Size = new System.Drawing.Size(217, 260);
			this.tabPageCondition.TabIndex = 2;
			this.tabPageCondition.Text = "Villkor";
			this.tabPageCondition.UseVisualStyleBackColor = true;
			// 
			// comboBoxIDNotVisible
			// 
			this.comboBoxIDNotVisible.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxIDNotVisible.FormattingEnabled = true;
			this.comboBoxIDNotVisible.Location = new System.Drawing.Point(136, 228);
			this.comboBoxIDNotVisible.Name = "comboBoxIDNotVisible";
			this.comboBoxIDNotVisible.Size = new System.Drawing.Size(51, 21);
			this.comboBoxIDNotVisible.TabIndex = 14;
			this.comboBoxIDNotVisible.SelectionChangeCommitted += new System.EventHandler(this.comboBoxIDNotVisible_SelectionChangeCommitted);
			// 
			// labelIDNotVisible
			// 
			this.labelIDNotVisible.AutoSize = true;
			this.labelIDNotVisible.Location = new System.Drawing.Point(3, 231);
			this.labelIDNotVisible.Name = "labelIDNotVisible";
			this.labelIDNotVisible.Size = new System.Drawing.Size(113, 13);
			this.labelIDNotVisible.TabIndex = 13;
			this.labelIDNotVisible.Text = "ID visas ej / har ej text";
			// 
			// comboBoxIDVisible
			// 
			this.comboBoxIDVisible.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxIDVisible.FormattingEnabled = true;
			this.comboBoxIDVisible.Location = new System.Drawing.Point(136, 201);
			this.comboBoxIDVisible.Name = "comboBoxIDVisible";
			this.comboBoxIDVisible.Size = new System.Drawing.Size(51, 21);
			this.comboBoxIDVisible.TabIndex = 12;
			this.comboBoxIDVisible.SelectionChangeCommitted += new System.EventHandler(this.comboBoxIDVisible_SelectionChangeCommitted);
			// 
			// labelIDVisible
			// 
			this.labelIDVisible.AutoSize = true;
			this.labelIDVisible.Location = new System.Drawing.Point(3, 204);
			this.labelIDVisible.Name = "labelIDVisible";
			this.labelIDVisible.Size = new System.Drawing.Size(91, 13);
			this.labelIDVisible.TabIndex = 11;
			this.labelIDVisible.Text = "ID visas / har text";
			// 
			// textBoxDoesntContain
			// 
			this.textBoxDoesntContain.Location = new System.Drawing.Point(136, 175);
			this.textBoxDoesntContain.MaxLength = 50;
			this.textBoxDoesntContain.Name = "textBoxDoesntContain";
			this.textBoxDoesntContain.Size = new System.Drawing.Size(74, 20);
			this.textBoxDoesntContain.TabIndex = 10;
			this.textBoxDoesntContain.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.textBoxDoesntContain.Leave += new System.EventHandler(this.textBoxDoesntContain_Leave);
			// 
			// checkBoxDoesntContain
			// 
			this.checkBoxDoesntContain.AutoSize = true;
			this.checkBoxDoesntContain.Location = new System.Drawing.Point(3, 177);
			this.checkBoxDoesntContain.Name = "checkBoxDoesntContain";
			this.checkBoxDoesntContain.Size = new System.Drawing.Size(118, 17);
			this.checkBoxDoesntContain.TabIndex = 9;
			this.checkBoxDoesntContain.Text = "Text innehåller inte:";
			this.checkBoxDoesntContain.UseVisualStyleBackColor = true;
			this.checkBoxDoesntContain.CheckedChanged += new System.EventHandler(this.checkBoxDoesntContain_CheckedChanged);
			// 
			// textBoxDoesContain
			// 
			this.textBoxDoesContain.Location = new System.Drawing.Point(136, 149);
			this.textBoxDoesContain.MaxLength = 50;
			this.textBoxDoesContain.Name = "textBoxDoesContain";
			this.textBoxDoesContain.Size = new System.Drawing.Size(74, 20);
			this.textBoxDoesContain.TabIndex = 8;
			this.textBoxDoesContain.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.textBoxDoesContain.Leave += new System.EventHandler(this.textBoxDoesContain_Leave);
			// 
			// checkBoxDoesContain
			// 
			this.checkBoxDoesContain.AutoSize = true;
			this.checkBoxDoesContain.Location = new System.Drawing.Point(3, 152);
			this.checkBoxDoesContain.Name = "checkBoxDoesContain";
			this.checkBoxDoesContain.Size = new System.Drawing.Size(98, 17);
			this.checkBoxDoesContain.TabIndex = 7;
			this.checkBoxDoesContain.Text = "Text innehåller:";
			this.checkBoxDoesContain.UseVisualStyleBackColor = true;
			this.checkBoxDoesContain.CheckedChanged += new System.EventHandler(this.checkBoxDoesContain_CheckedChanged);
			// 
			// textBoxSumIsNotZeroReplace
			// 
			this.textBoxSumIsNotZeroReplace.Location = new System.Drawing.Point(121, 123);
			this.textBoxSumIsNotZeroReplace.MaxLength = 100;
			this.textBoxSumIsNotZeroReplace.Name = "textBoxSumIsNotZeroReplace";
			this.textBoxSumIsNotZeroReplace.Size = new System.Drawing.Size(89, 20);
			this.textBoxSumIsNotZeroReplace.TabIndex = 6;
			this.textBoxSumIsNotZeroReplace.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.textBoxSumIsNotZeroReplace.Leave += new System.EventHandler(this.textBoxSumIsNotZeroReplace_Leave);
			// 
			// checkBoxSumIsNotZeroReplace
			// 
			this.checkBoxSumIsNotZeroReplace.AutoSize = true;
			this.checkBoxSumIsNotZeroReplace.Location = new System.Drawing.Point(23, 125);
			this.checkBoxSumIsNotZeroReplace.Name = "checkBoxSumIsNotZeroReplace";
			this.checkBoxSumIsNotZeroReplace.Size = new System.Drawing.Size(76, 17);
			this.checkBoxSumIsNotZeroReplace.TabIndex = 5;
			this.checkBoxSumIsNotZeroReplace.Text = "Ersätt med";
			this.checkBoxSumIsNotZeroReplace.UseVisualStyleBackColor = true;
			this.checkBoxSumIsNotZeroReplace.CheckedChanged += new System.EventHandler(this.checkBoxSumIsNotZeroReplace_CheckedChanged);
			// 
			// checkBoxSumIsNotZero
			// 
			this.checkBoxSumIsNotZero.AutoSize = true;
			this.checkBoxSumIsNotZero.Location = new System.Drawing.Point(3, 102);
			this.checkBoxSumIsNotZero.Name = "checkBoxSumIsNotZero";
			this.checkBoxSumIsNotZero.Size = new System.Drawing.Size(82, 17);
			this.checkBoxSumIsNotZero.TabIndex = 4;
			this.checkBoxSumIsNotZero.Text = "Summa != 0";
			this.checkBoxSumIsNotZero.UseVisualStyleBackColor = true;
			this.checkBoxSumIsNotZero.CheckedChanged += new System.EventHandler(this.checkBoxSumIsNotZero_CheckedChanged);
			// 
			// textBoxNumberContains
			// 
			this.textBoxNumberContains.Location = new System.Drawing.Point(23, 76);
			this.textBoxNumberContains.Name = "textBoxNumberContains";
			this.textBoxNumberContains.Size = new System.Drawing.Size(187, 20);
			this.textBoxNumberContains.TabIndex = 3;
			this.textBoxNumberContains.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.textBoxNumberContains.Leave += new System.EventHandler(this.textBoxNumberContains_Leave);
			// 
			// checkBoxBillEqualsAgreement
			// 
			this.checkBoxBillEqualsAgreement.AutoSize = true;
			this.checkBoxBillEqualsAgreement.Location = new System.Drawing.Point(3, 7);
			this.checkBoxBillEqualsAgreement.Name = "checkBoxBillEqualsAgreement";
			this.checkBoxBillEqualsAgreement.Size = new System.Drawing.Size(161, 17);
			this.checkBoxBillEqualsAgreement.TabIndex = 0;
			this.checkBoxBillEqualsAgreement.Text = "Avtalsperiod = Fakturaperiod";
			this.checkBoxBillEqualsAgreement.UseVisualStyleBackColor = true;
			this.checkBoxBillEqualsAgreement.CheckedChanged += new System.EventHandler(this.checkBoxBillEqualsAgreement_CheckedChanged);
			// 
			// checkBoxNumberContains
			// 
			this.checkBoxNumberContains.AutoSize = true;
			this.checkBoxNumberContains.Location = new System.Drawing.Point(3, 53);
			this.checkBoxNumberContains.Name = "checkBoxNumberContains";
			this.checkBoxNumberContains.Size = new System.Drawing.Size(119, 17);
			this.checkBoxNumberContains.TabIndex = 2;
			this.checkBoxNumberContains.Text = "Nummer innehåller: ";
			this.checkBoxNumberContains.UseVisualStyleBackColor = true;
			this.checkBoxNumberContains.CheckedChanged += new System.EventHandler(this.checkBoxNumberContains_CheckedChanged);
			// 
			// checkBoxBillNotEqualsAgreement
			// 
			this.checkBoxBillNotEqualsAgreement.AutoSize = true;
			this.checkBoxBillNotEqualsAgreement.Location = new System.Drawing.Point(3, 30);
			this.checkBoxBillNotEqualsAgreement.Name = "checkBoxBillNotEqualsAgreement";
			this.checkBoxBillNotEqualsAgreement.Size = new System.Drawing.Size(164, 17);
			this.checkBoxBillNotEqualsAgreement.TabIndex = 1;
			this.checkBoxBillNotEqualsAgreement.Text = "Avtalsperiod != Fakturaperiod";
			this.checkBoxBillNotEqualsAgreement.UseVisualStyleBackColor = true;
			this.checkBoxBillNotEqualsAgreement.CheckedChanged += new System.EventHandler(this.checkBoxBillNotEqualsAgreement_CheckedChanged);
			// 
			// tabPageFormat
			// 
			this.tabPageFormat.Controls.Add(this.groupBoxTextFormat);
			this.tabPageFormat.Controls.Add(this.groupBoxExpand);
			this.tabPageFormat.Controls.Add(this.checkBoxFormatOCR);
			this.tabPageFormat.Location = new System.Drawing.Point(4, 22);
			this.tabPageFormat.Name = "tabPageFormat";
			this.tabPageFormat.Size = new System.Drawing.Size(217, 260);
			this.tabPageFormat.TabIndex = 3;
			this.tabPageFormat.Text = "Format";
			this.tabPageFormat.UseVisualStyleBackColor = true;
			// 
			// groupBoxTextFormat
			// 
			this.groupBoxTextFormat.Controls.Add(this.labelTextFormatChange);
			this.groupBoxTextFormat.Controls.Add(this.labelTextFormatTo);
			this.groupBoxTextFormat.Controls.Add(this.labelFormatTextFrom);
			this.groupBoxTextFormat.Controls.Add(this.maskedTextBoxTextFormatChange2);
			this.groupBoxTextFormat.Controls.Add(this.maskedTextBoxTextFormatChange1);
			this.groupBoxTextFormat.Controls.Add(this.maskedTextBoxTextFormatTo2);
			this.groupBoxTextFormat.Controls.Add(this.maskedTextBoxTextFormatFrom2);
			this.groupBoxTextFormat.Controls.Add(this.maskedTextBoxTextFormatTo1);
			this.groupBoxTextFormat.Controls.Add(this.maskedTextBoxTextFormatFrom1);
			this.groupBoxTextFormat.Location = new System.Drawing.Point(3, 163);
			this.groupBoxTextFormat.Name = "groupBoxTextFormat";
			this.groupBoxTextFormat.Size = new System.Drawing.Size(211, 67);
			this.groupBoxTextFormat.TabIndex = 1;
			this.groupBoxTextFormat.TabStop = false;
			this.groupBoxTextFormat.Text = "Textstorlek";
			// 
			// labelTextFormatChange
			// 
			this.labelTextFormatChange.AutoSize = true;
			this.labelTextFormatChange.Location = new System.Drawing.Point(130, 31);
			this.labelTextFormatChange.Name = "labelTextFormatChange";
			this.labelTextFormatChange.Size = new System.Drawing.Size(34, 13);
			this.labelTextFormatChange.TabIndex = 8;
			this.labelTextFormatChange.Text = "ändra";
			// 
			// labelTextFormatTo
			// 
			this.labelTextFormatTo.AutoSize = true;
			this.labelTextFormatTo.Location = new System.Drawing.Point(72, 31);
			this.labelTextFormatTo.Name = "labelTextFormatTo";
			this.labelTextFormatTo.Size = new System.Drawing.Size(16, 13);
			this.labelTextFormatTo.TabIndex = 7;
			this.labelTextFormatTo.Text = "till";
			// 
			// labelFormatTextFrom
			// 
			this.labelFormatTextFrom.AutoSize = true;
			this.labelFormatTextFrom.Location = new System.Drawing.Point(2, 31);
			this.labelFormatTextFrom.Name = "labelFormatTextFrom";
			this.labelFormatTextFrom.Size = new System.Drawing.Size(28, 13);
			this.labelFormatTextFrom.TabIndex = 6;
			this.labelFormatTextFrom.Text = "Från";
			// 
			// maskedTextBoxTextFormatChange2
			// 
			this.maskedTextBoxTextFormatChange2.Location = new System.Drawing.Point(178, 39);
			this.maskedTextBoxTextFormatChange2.Mask = "-00";
			this.maskedTextBoxTextFormatChange2.Name = "maskedTextBoxTextFormatChange2";
			this.maskedTextBoxTextFormatChange2.Size = new System.Drawing.Size(25, 20);
			this.maskedTextBoxTextFormatChange2.TabIndex = 5;
			this.maskedTextBoxTextFormatChange2.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.maskedTextBoxTextFormatChange2.Leave += new System.EventHandler(this.maskedTextBoxTextFormatChange2_Leave);
			// 
			// maskedTextBoxTextFormatChange1
			// 
			this.maskedTextBoxTextFormatChange1.Location = new System.Drawing.Point(178, 17);
			this.maskedTextBoxTextFormatChange1.Mask = "-00";
			this.maskedTextBoxTextFormatChange1.Name = "maskedTextBoxTextFormatChange1";
			this.maskedTextBoxTextFormatChange1.Size = new System.Drawing.Size(25, 20);
			this.maskedTextBoxTextFormatChange1.TabIndex = 2;
			this.maskedTextBoxTextFormatChange1.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.maskedTextBoxTextFormatChange1.Leave += new System.EventHandler(this.maskedTextBoxTextFormatChange1_Leave);
			// 
			// maskedTextBoxTextFormatTo2
			// 
			this.maskedTextBoxTextFormatTo2.Location = new System.Drawing.Point(94, 39);
			this.maskedTextBoxTextFormatTo2.Mask = "0000";
			this.maskedTextBoxTextFormatTo2.Name = "maskedTextBoxTextFormatTo2";
			this.maskedTextBoxTextFormatTo2.Size = new System.Drawing.Size(35, 20);
			this.maskedTextBoxTextFormatTo2.TabIndex = 4;
			this.maskedTextBoxTextFormatTo2.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.maskedTextBoxTextFormatTo2.Leave += new System.EventHandler(this.maskedTextBoxTextFormatTo2_Leave);
			// 
			// maskedTextBoxTextFormatFrom2
			// 
			this.maskedTextBoxTextFormatFrom2.Location = new System.Drawing.Point(36, 39);
			this.maskedTextBoxTextFormatFrom2.Mask = "0000";
			this.maskedTextBoxTextFormatFrom2.Name = "maskedTextBoxTextFormatFrom2";
			this.maskedTextBoxTextFormatFrom2.Size = new System.Drawing.Size(35, 20);
			this.maskedTextBoxTextFormatFrom2.TabIndex = 3;
			this.maskedTextBoxTextFormatFrom2.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.maskedTextBoxTextFormatFrom2.Leave += new System.EventHandler(this.maskedTextBoxTextFormatFrom2_Leave);
			// 
			// maskedTextBoxTextFormatTo1
			// 
			this.maskedTextBoxTextFormatTo1.Location = new System.Drawing.Point(94, 17);
			this.maskedTextBoxTextFormatTo1.Mask = "0000";
			this.maskedTextBoxTextFormatTo1.Name = "maskedTextBoxTextFormatTo1";
			this.maskedTextBoxTextFormatTo1.Size = new System.Drawing.Size(35, 20);
			this.maskedTextBoxTextFormatTo1.TabIndex = 1;
			this.maskedTextBoxTextFormatTo1.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.maskedTextBoxTextFormatTo1.Leave += new System.EventHandler(this.maskedTextBoxTextFormatTo1_Leave);
			// 
			// maskedTextBoxTextFormatFrom1
			// 
			this.maskedTextBoxTextFormatFrom1.Location = new System.Drawing.Point(36, 17);
			this.maskedTextBoxTextFormatFrom1.Mask = "0000";
			this.maskedTextBoxTextFormatFrom1.Name = "maskedTextBoxTextFormatFrom1";
			this.maskedTextBoxTextFormatFrom1.Size = new System.Drawing.Size(35, 20);
			this.maskedTextBoxTextFormatFrom1.TabIndex = 0;
			this.maskedTextBoxTextFormatFrom1.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.maskedTextBoxTextFormatFrom1.Leave += new System.EventHandler(this.maskedTextBoxTextFormatFrom1_Leave);
			// 
			// groupBoxExpand
			// 
			this.groupBoxExpand.Controls.Add(this.maskedTextBoxExpandCopyMargin);
			this.groupBoxExpand.Controls.Add(this.labelExpandCopyMargin);
			this.groupBoxExpand.Controls.Add(this.checkBoxExpandCopy);
			this.groupBoxExpand.Controls.Add(this.checkBoxCopy);
			this.groupBoxExpand.Controls.Add(this.checkBoxMove);
			this.groupBoxExpand.Controls.Add(this.maskedTextBoxExactly);
			this.groupBoxExpand.Controls.Add(this.checkBoxExpand);
			this.groupBoxExpand.Controls.Add(this.checkBoxExactly);
			this.groupBoxExpand.Controls.Add(this.checkBoxOnePage);
			this.groupBoxExpand.Location = new System.Drawing.Point(3, 3);
			this.groupBoxExpand.Name = "groupBoxExpand";
			this.groupBoxExpand.Size = new System.Drawing.Size(211, 155);
			this.groupBoxExpand.TabIndex = 0;
			this.groupBoxExpand.TabStop = false;
			this.groupBoxExpand.Text = "Utökning av sidoantal";
			// 
			// maskedTextBoxExpandCopyMargin
			// 
			this.maskedTextBoxExpandCopyMargin.Location = new System.Drawing.Point(96, 126);
			this.maskedTextBoxExpandCopyMargin.Mask = "0000";
			this.maskedTextBoxExpandCopyMargin.Name = "maskedTextBoxExpandCopyMargin";
			this.maskedTextBoxExpandCopyMargin.Size = new System.Drawing.Size(39, 20);
			this.maskedTextBoxExpandCopyMargin.TabIndex = 8;
			this.maskedTextBoxExpandCopyMargin.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.maskedTextBoxExpandCopyMargin.Leave += new System.EventHandler(this.maskedTextBoxExpandCopyMargin_Leave);
			// 
			// labelExpandCopyMargin
			// 
			this.labelExpandCopyMargin.AutoSize = true;
			this.labelExpandCopyMargin.Location = new System.Drawing.Point(31, 129);
			this.labelExpandCopyMargin.Name = "labelExpandCopyMargin";
			this.labelExpandCopyMargin.Size = new System.Drawing.Size(47, 13);
			this.labelExpandCopyMargin.TabIndex = 7;
			this.labelExpandCopyMargin.Text = "Marginal";
			// 
			// checkBoxExpandCopy
			// 
			this.checkBoxExpandCopy.AutoSize = true;
			this.checkBoxExpandCopy.Location = new System.Drawing.Point(18, 109);
			this.checkBoxExpandCopy.Name = "checkBoxExpandCopy";
			this.checkBoxExpandCopy.Size = new System.Drawing.Size(129, 17);
			this.checkBoxExpandCopy.TabIndex = 6;
			this.checkBoxExpandCopy.Text = "Expandera med kopia";
			this.checkBoxExpandCopy.UseVisualStyleBackColor = true;
			this.checkBoxExpandCopy.CheckedChanged += new System.EventHandler(this.checkBoxExpandCopy_CheckedChanged);
			// 
			// checkBoxCopy
			// 
			this.checkBoxCopy.AutoSize = true;
			this.checkBoxCopy.Location = new System.Drawing.Point(18, 55);
			this.checkBoxCopy.Name = "checkBoxCopy";
			this.checkBoxCopy.Size = new System.Drawing.Size(62, 17);
			this.checkBoxCopy.TabIndex = 2;
			this.checkBoxCopy.Text = "Kopiera";
			this.checkBoxCopy.UseVisualStyleBackColor = true;
			this.checkBoxCopy.CheckedChanged += new System.EventHandler(this.checkBoxCopy_CheckedChanged);
			// 
			// checkBoxMove
			// 
			this.checkBoxMove.AutoSize = true;
			this.checkBoxMove.Location = new System.Drawing.Point(18, 19);
			this.checkBoxMove.Name = "checkBoxMove";
			this.checkBoxMove.Size = new System.Drawing.Size(51, 17);
			this.checkBoxMove.TabIndex = 0;
			this.checkBoxMove.Text = "Flytta";
			this.checkBoxMove.UseVisualStyleBackColor = true;
			this.checkBoxMove.CheckedChanged += new System.EventHandler(this.checkBoxMove_CheckedChanged);
			// 
			// maskedTextBoxExactly
			// 
			this.maskedTextBoxExactly.Location = new System.Drawing.Point(105, 88);
			this.maskedTextBoxExactly.Mask = "0000";
			this.maskedTextBoxExactly.Name = "maskedTextBoxExactly";
			this.maskedTextBoxExactly.Size = new System.Drawing.Size(39, 20);
			this.maskedTextBoxExactly.TabIndex = 5;
			this.maskedTextBoxExactly.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.maskedTextBoxExactly.Leave += new System.EventHandler(this.maskedTextBoxExactly_Leave);
			// 
			// checkBoxExpand
			// 
			this.checkBoxExpand.AutoSize = true;
			this.checkBoxExpand.Location = new System.Drawing.Point(18, 37);
			this.checkBoxExpand.Name = "checkBoxExpand";
			this.checkBoxExpand.Size = new System.Drawing.Size(77, 17);
			this.checkBoxExpand.TabIndex = 1;
			this.checkBoxExpand.Text = "Expandera";
			this.checkBoxExpand.UseVisualStyleBackColor = true;
			this.checkBoxExpand.CheckedChanged += new System.EventHandler(this.checkBoxExpand_CheckedChanged);
			// 
			// checkBoxExactly
			// 
			this.checkBoxExactly.AutoSize = true;
			this.checkBoxExactly.Location = new System.Drawing.Point(34, 91);
			this.checkBoxExactly.Name = "checkBoxExactly";
			this.checkBoxExactly.Size = new System.Drawing.Size(53, 17);
			this.checkBoxExactly.TabIndex = 4;
			this.checkBoxExactly.Text = "Exakt";
			this.checkBoxExactly.UseVisualStyleBackColor = true;
			this.checkBoxExactly.CheckedChanged += new System.EventHandler(this.checkBoxExactly_CheckedChanged);
			// 
			// checkBoxOnePage
			// 
			this.checkBoxOnePage.AutoSize = true;
			this.checkBoxOnePage.Location = new System.Drawing.Point(34, 73);
			this.checkBoxOnePage.Name = "checkBoxOnePage";
			this.checkBoxOnePage.Size = new System.Drawing.Size(61, 17);
			this.checkBoxOnePage.TabIndex = 3;
			this.checkBoxOnePage.Text = "En sida";
			this.checkBoxOnePage.UseVisualStyleBackColor = true;
			this.checkBoxOnePage.CheckedChanged += new System.EventHandler(this.checkBoxOnePage_CheckedChanged);
			// 
			// checkBoxFormatOCR
			// 
			this.checkBoxFormatOCR.AutoSize = true;
			this.checkBoxFormatOCR.Location = new System.Drawing.Point(3, 234);
			this.checkBoxFormatOCR.Name = "checkBoxFormatOCR";
			this.checkBoxFormatOCR.Size = new System.Drawing.Size(171, 17);
			this.checkBoxFormatOCR.TabIndex = 2;
			this.checkBoxFormatOCR.Text = "Formatera siffror till OCR format";
			this.checkBoxFormatOCR.UseVisualStyleBackColor = true;
			this.checkBoxFormatOCR.CheckedChanged += new System.EventHandler(this.checkBoxFormatOCR_CheckedChanged);
			// 
			// tabPagePost
			// 
			this.tabPagePost.Controls.Add(this.buttonTransferValues);
			this.tabPagePost.Controls.Add(this.buttonAutoPost);
			this.tabPagePost.Controls.Add(this.groupBoxNextPage);
			this.tabPagePost.Controls.Add(this.groupBoxFirstPage);
			this.tabPagePost.Location = new System.Drawing.Point(4, 22);
			this.tabPagePost.Name = "tabPagePost";
			this.tabPagePost.Size = new System.Drawing.Size(217, 260);
			this.tabPagePost.TabIndex = 4;
			this.tabPagePost.Text = "Post";
			this.tabPagePost.UseVisualStyleBackColor = true;
			// 
			// buttonTransferValues
			// 
			this.buttonTransferValues.Location = new System.Drawing.Point(110, 234);
			this.buttonTransferValues.Name = "buttonTransferValues";
			this.buttonTransferValues.Size = new System.Drawing.Size(104, 23);
			this.buttonTransferValues.TabIndex = 3;
			this.buttonTransferValues.Text = "Överför Värden";
			this.buttonTransferValues.UseVisualStyleBackColor = true;
			this.buttonTransferValues.Click += new System.EventHandler(this.buttonTransferValues_Click);
			// 
			// buttonAutoPost
			// 
			this.buttonAutoPost.Location = new System.Drawing.Point(3, 234);
			this.buttonAutoPost.Name = "buttonAutoPost";
			this.buttonAutoPost.Size = new System.Drawing.Size(104, 23);
			this.buttonAutoPost.TabIndex = 2;
			this.buttonAutoPost.Text = "Föreslå Värden";
			this.buttonAutoPost.UseVisualStyleBackColor = true;
			this.buttonAutoPost.Click += new System.EventHandler(this.buttonAutoPost_Click);
			// 
			// groupBoxNextPage
			// 
			this.groupBoxNextPage.Controls.Add(this.maskedTextBoxNextPageStartY);
			this.groupBoxNextPage.Controls.Add(this.labelStartNextPage);
			this.groupBoxNextPage.Controls.Add(this.maskedTextBoxNextPageY);
			this.groupBoxNextPage.Controls.Add(this.labelYNextPage);
			this.groupBoxNextPage.Controls.Add(this.maskedTextBoxNextPageAdd);
			this.groupBoxNextPage.Controls.Add(this.labelExpandNextPage);
			this.groupBoxNextPage.Controls.Add(this.maskedTextBoxNextPageMax);
			this.groupBoxNextPage.Controls.Add(this.labelMaxNextPage);
			this.groupBoxNextPage.Location = new System.Drawing.Point(3, 97);
			this.groupBoxNextPage.Name = "groupBoxNextPage";
			this.groupBoxNextPage.Size = new System.Drawing.Size(211, 114);
			this.groupBoxNextPage.TabIndex = 1;
			this.groupBoxNextPage.TabStop = false;
			this.groupBoxNextPage.Text = "Nästkommande sida";
			// 
			// maskedTextBoxNextPageStartY
			// 
			this.maskedTextBoxNextPageStartY.Location = new System.Drawing.Point(176, 64);
			this.maskedTextBoxNextPageStartY.Mask = "0000";
			this.maskedTextBoxNextPageStartY.Name = "maskedTextBoxNextPageStartY";
			this.maskedTextBoxNextPageStartY.Size = new System.Drawing.Size(31, 20);
			this.maskedTextBoxNextPageStartY.TabIndex = 5;
			this.maskedTextBoxNextPageStartY.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.maskedTextBoxNextPageStartY.Leave += new System.EventHandler(this.maskedTextBoxNextPageStartY_Leave);
			// 
			// labelStartNextPage
			// 
			this.labelStartNextPage.AutoSize = true;
			this.labelStartNextPage.Location = new System.Drawing.Point(6, 67);
			this.labelStartNextPage.Name = "labelStartNextPage";
			this.labelStartNextPage.Size = new System.Drawing.Size(75, 13);
			this.labelStartNextPage.TabIndex = 4;
			this.labelStartNextPage.Text = "Startposition Y";
			// 
			// maskedTextBoxNextPageY
			// 
			this.maskedTextBoxNextPageY.Location = new System.Drawing.Point(176, 88);
			this.maskedTextBoxNextPageY.Mask = "0000";
			this.maskedTextBoxNextPageY.Name = "maskedTextBoxNextPageY";
			this.maskedTextBoxNextPageY.Size = new System.Drawing.Size(31, 20);
			this.maskedTextBoxNextPageY.TabIndex = 7;
			this.maskedTextBoxNextPageY.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.maskedTextBoxNextPageY.Leave += new System.EventHandler(this.maskedTextBoxNextPageY_Leave);
			// 
			// labelYNextPage
			// 
			this.labelYNextPage.AutoSize = true;
			this.labelYNextPage.Location = new System.Drawing.Point(6, 91);
			this.labelYNextPage.Name = "labelYNextPage";
			this.labelYNextPage.Size = new System.Drawing.Size(81, 13);
			this.labelYNextPage.TabIndex = 6;
			this.labelYNextPage.Text = "Y för nästa post";
			// 
			// maskedTextBoxNextPageAdd
			// 
			this.maskedTextBoxNextPageAdd.Location = new System.Drawing.Point(184, 16);
			this.maskedTextBoxNextPageAdd.Mask = "00";
			this.maskedTextBoxNextPageAdd.Name = "maskedTextBoxNextPageAdd";
			this.maskedTextBoxNextPageAdd.Size = new System.Drawing.Size(21, 20);
			this.maskedTextBoxNextPageAdd.TabIndex = 1;
			this.maskedTextBoxNextPageAdd.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.maskedTextBoxNextPageAdd.Leave += new System.EventHandler(this.maskedTextBoxNextPageAdd_Leave);
			// 
			// labelExpandNextPage
			// 
			this.labelExpandNextPage.AutoSize = true;
			this.labelExpandNextPage.Location = new System.Drawing.Point(6, 19);
			this.labelExpandNextPage.Name = "labelExpandNextPage";
			this.labelExpandNextPage.Size = new System.Drawing.Size(166, 13);
			this.labelExpandNextPage.TabIndex = 0;
			this.labelExpandNextPage.Text = "Ny sida om antal poster överstiger";
			// 
			// maskedTextBoxNextPageMax
			// 
			this.maskedTextBoxNextPageMax.Location = new System.Drawing.Point(184, 40);
			this.maskedTextBoxNextPageMax.Mask = "00";
			this.maskedTextBoxNextPageMax.Name = "maskedTextBoxNextPageMax";
			this.maskedTextBoxNextPageMax.Size = new System.Drawing.Size(21, 20);
			this.maskedTextBoxNextPageMax.TabIndex = 3;
			this.maskedTextBoxNextPageMax.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.maskedTextBoxNextPageMax.Leave += new System.EventHandler(this.maskedTextBoxNextPageMax_Leave);
			// 
			// labelMaxNextPage
			// 
			this.labelMaxNextPage.AutoSize = true;
			this.labelMaxNextPage.Location = new System.Drawing.Point(6, 43);
			this.labelMaxNextPage.Name = "labelMaxNextPage";
			this.labelMaxNextPage.Size = new System.Drawing.Size(106, 13);
			this.labelMaxNextPage.TabIndex = 2;
			this.labelMaxNextPage.Text = "Maximalt antal poster";
			// 
			// groupBoxFirstPage
			// 
			this.groupBoxFirstPage.Controls.Add(this.maskedTextBoxFirstPageY);
			this.groupBoxFirstPage.Controls.Add(this.labelYFirstPage);
			this.groupBoxFirstPage.Controls.Add(this.maskedTextBoxFirstPageAdd);
			this.groupBoxFirstPage.Controls.Add(this.labelExpandFirstPage);
			this.groupBoxFirstPage.Controls.Add(this.maskedTextBoxFirstPageMax);
			this.groupBoxFirstPage.Controls.Add(this.labelMaxFirstPage);
			this.groupBoxFirstPage.Location = new System.Drawing.Point(3, 6);
			this.groupBoxFirstPage.Name = "groupBoxFirstPage";
			this.groupBoxFirstPage.Size = new System.Drawing.Size(211, 86);
			this.groupBoxFirstPage.TabIndex = 0;
			this.groupBoxFirstPage.TabStop = false;
			this.groupBoxFirstPage.Text = "Förstkommande sida";
			// 
			// maskedTextBoxFirstPageY
			// 
			this.maskedTextBoxFirstPageY.Location = new System.Drawing.Point(174, 59);
			this.maskedTextBoxFirstPageY.Mask = "0000";
			this.maskedTextBoxFirstPageY.Name = "maskedTextBoxFirstPageY";
			this.maskedTextBoxFirstPageY.Size = new System.Drawing.Size(31, 20);
			this.maskedTextBoxFirstPageY.TabIndex = 0;
			this.maskedTextBoxFirstPageY.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.maskedTextBoxFirstPageY.Leave += new System.EventHandler(this.maskedTextBoxFirstPageY_Leave);
			// 
			// labelYFirstPage
			// 
			this.labelYFirstPage.AutoSize = true;
			this.labelYFirstPage.Location = new System.Drawing.Point(6, 62);
			this.labelYFirstPage.Name = "labelYFirstPage";
			this.labelYFirstPage.Size = new System.Drawing.Size(81, 13);
			this.labelYFirstPage.TabIndex = 5;
			this.labelYFirstPage.Text = "Y för nästa post";
			// 
			// maskedTextBoxFirstPageAdd
			// 
			this.maskedTextBoxFirstPageAdd.Location = new System.Drawing.Point(184, 13);
			this.maskedTextBoxFirstPageAdd.Mask = "00";
			this.maskedTextBoxFirstPageAdd.Name = "maskedTextBoxFirstPageAdd";
			this.maskedTextBoxFirstPageAdd.Size = new System.Drawing.Size(21, 20);
			this.maskedTextBoxFirstPageAdd.TabIndex = 2;
			this.maskedTextBoxFirstPageAdd.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.maskedTextBoxFirstPageAdd.Leave += new System.EventHandler(this.maskedTextBoxFirstPageAdd_Leave);
			// 
			// labelExpandFirstPage
			// 
			this.labelExpandFirstPage.AutoSize = true;
			this.labelExpandFirstPage.Location = new System.Drawing.Point(6, 16);
			this.labelExpandFirstPage.Name = "labelExpandFirstPage";
			this.labelExpandFirstPage.Size = new System.Drawing.Size(166, 13);
			this.labelExpandFirstPage.TabIndex = 1;
			this.labelExpandFirstPage.Text = "Ny sida om antal poster överstiger";
			// 
			// maskedTextBoxFirstPageMax
			// 
			this.maskedTextBoxFirstPageMax.Location = new System.Drawing.Point(184, 36);
			this.maskedTextBoxFirstPageMax.Mask = "00";
			this.maskedTextBoxFirstPageMax.Name = "maskedTextBoxFirstPageMax";
			this.maskedTextBoxFirstPageMax.Size = new System.Drawing.Size(21, 20);
			this.maskedTextBoxFirstPageMax.TabIndex = 4;
			this.maskedTextBoxFirstPageMax.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.maskedTextBoxFirstPageMax.Leave += new System.EventHandler(this.maskedTextBoxFirstPageMax_Leave);
			// 
			// labelMaxFirstPage
			// 
			this.labelMaxFirstPage.AutoSize = true;
			this.labelMaxFirstPage.Location = new System.Drawing.Point(6, 39);
			this.labelMaxFirstPage.Name = "labelMaxFirstPage";
			this.labelMaxFirstPage.Size = new System.Drawing.Size(106, 13);
			this.labelMaxFirstPage.TabIndex = 3;
			this.labelMaxFirstPage.Text = "Maximalt antal poster";
			// 
			// maskedTextBoxImageSize
			// 
			this.maskedTextBoxImageSize.Location = new System.Drawing.Point(84, 129);
			this.maskedTextBoxImageSize.Mask = "000%";
			this.maskedTextBoxImageSize.Name = "maskedTextBoxImageSize";
			this.maskedTextBoxImageSize.Size = new System.Drawing.Size(36, 20);
			this.maskedTextBoxImageSize.TabIndex = 8;
			this.maskedTextBoxImageSize.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.maskedTextBoxImageSize.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
			this.maskedTextBoxImageSize.Leave += new System.EventHandler(this.maskedTextBoxImageSize_Leave);
			// 
			// labelImageSize
			// 
			this.labelImageSize.AutoSize = true;
			this.labelImageSize.Location = new System.Drawing.Point(6, 132);
			this.labelImageSize.Name = "labelImageSize";
			this.labelImageSize.Size = new System.Drawing.Size(55, 13);
			this.labelImageSize.TabIndex = 34;
			this.labelImageSize.Text = "Bildstorlek";
			// 
			// tabPageDocument
			// 
			this.tabPageDocument.Controls.Add(this.comboBoxNumberPages);
			this.tabPageDocument.Controls.Add(this.labelNumberPages);
			this.tabPageDocument.Controls.Add(this.groupBoxMargin);
			this.tabPageDocument.Controls.Add(this.textBoxDocumentCmHeight);
			this.tabPageDocument.Controls.Add(this.textBoxDocumentCmWidth);
			this.tabPageDocument.Controls.Add(this.comboBoxDocumentSize);
			this.tabPageDocument.Controls.Add(this.label1);
			this.tabPageDocument.Controls.Add(this.label2);
			this.tabPageDocument.Controls.Add(this.maskedTextBoxDocumentPixelHeight);
			this.tabPageDocument.Controls.Add(this.maskedTextBoxDocumentPixelWidth);
			this.tabPageDocument.Controls.Add(this.labelDocumentPixelHeight);
			this.tabPageDocument.Controls.Add(this.labelDocumentPixelWidth);
			this.tabPageDocument.Location = new System.Drawing.Point(4, 22);
			this.tabPageDocument.Name = "tabPageDocument";
			this.tabPageDocument.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageDocument.Size = new System.Drawing.Size(237, 446);
			this.tabPageDocument.TabIndex = 1;
			this.tabPageDocument.Text = "Dokument";
			this.tabPageDocument.UseVisualStyleBackColor = true;
			// 
			// comboBoxNumberPages
			// 
			this.comboBoxNumberPages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxNumberPages.FormattingEnabled = true;
			this.comboBoxNumberPages.Location = new System.Drawing.Point(100, 283);
			this.comboBoxNumberPages.Name = "comboBoxNumberPages";
			this.comboBoxNumberPages.Size = new System.Drawing.Size(43, 21);
			this.comboBoxNumberPages.TabIndex = 7;
			this.comboBoxNumberPages.SelectionChangeCommitted += new System.EventHandler(this.comboBoxNumberPages_SelectionChangeCommitted);
			this.comboBoxNumberPages.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			// 
			// labelNumberPages
			// 
			this.labelNumberPages.AutoSize = true;
			this.labelNumberPages.Location = new System.Drawing.Point(6, 286);
			this.labelNumberPages.Name = "labelNumberPages";
			this.labelNumberPages.Size = new System.Drawing.Size(58, 13);
			this.labelNumberPages.TabIndex = 6;
			this.labelNumberPages.Text = "Antal Sidor";
			// 
			// groupBoxMargin
			// 
			this.groupBoxMargin.Controls.Add(this.labelMarginLeft);
			this.groupBoxMargin.Controls.Add(this.labelMarginRight);
			this.groupBoxMargin.Controls.Add(this.textBoxMarginLeft);
			this.groupBoxMargin.Controls.Add(this.textBoxMarginRight);
			this.groupBoxMargin.Controls.Add(this.labelMarginUp);
			this.groupBoxMargin.Controls.Add(this.labelMarginDown);
			this.groupBoxMargin.Controls.Add(this.textBoxMarginUp);
			this.groupBoxMargin.Controls.Add(this.textBoxMarginDown);
			this.groupBoxMargin.Location = new System.Drawing.Point(9, 149);
			this.groupBoxMargin.Name = "groupBoxMargin";
			this.groupBoxMargin.Size = new System.Drawing.Size(141, 123);
			this.groupBoxMargin.TabIndex = 5;
			this.groupBoxMargin.TabStop = false;
			this.groupBoxMargin.Text = "Marginaler";
			// 
			// labelMarginLeft
			// 
			this.labelMarginLeft.AutoSize = true;
			this.labelMarginLeft.Location = new System.Drawing.Point(6, 69);
			this.labelMarginLeft.Name = "labelMarginLeft";
			this.labelMarginLeft.Size = new System.Drawing.Size(43, 13);
			this.labelMarginLeft.TabIndex = 15;
			this.labelMarginLeft.Text = "Vänster";
			// 
			// labelMarginRight
			// 
			this.labelMarginRight.AutoSize = true;
			this.labelMarginRight.Location = new System.Drawing.Point(6, 95);
			this.labelMarginRight.Name = "labelMarginRight";
			this.labelMarginRight.Size = new System.Drawing.Size(36, 13);
			this.labelMarginRight.TabIndex = 18;
			this.labelMarginRight.Text = "Höger";
			// 
			// textBoxMarginLeft
			// 
			this.textBoxMarginLeft.Location = new System.Drawing.Point(82, 66);
			this.textBoxMarginLeft.Name = "textBoxMarginLeft";
			this.textBoxMarginLeft.Size = new System.Drawing.Size(43, 20);
			this.textBoxMarginLeft.TabIndex = 2;
			this.textBoxMarginLeft.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.textBoxMarginLeft.Leave += new System.EventHandler(this.textBoxMargin_Leave);
			// 
			// textBoxMarginRight
			// 
			this.textBoxMarginRight.Location = new System.Drawing.Point(82, 92);
			this.textBoxMarginRight.Name = "textBoxMarginRight";
			this.textBoxMarginRight.Size = new System.Drawing.Size(43, 20);
			this.textBoxMarginRight.TabIndex = 3;
			this.textBoxMarginRight.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.textBoxMarginRight.Leave += new System.EventHandler(this.textBoxMargin_Leave);
			// 
			// labelMarginUp
			// 
			this.labelMarginUp.AutoSize = true;
			this.labelMarginUp.Location = new System.Drawing.Point(6, 21);
			this.labelMarginUp.Name = "labelMarginUp";
			this.labelMarginUp.Size = new System.Drawing.Size(30, 13);
			this.labelMarginUp.TabIndex = 11;
			this.labelMarginUp.Text = "Övre";
			// 
			// labelMarginDown
			// 
			this.labelMarginDown.AutoSize = true;
			this.labelMarginDown.Location = new System.Drawing.Point(6, 43);
			this.labelMarginDown.Name = "labelMarginDown";
			this.labelMarginDown.Size = new System.Drawing.Size(36, 13);
			this.labelMarginDown.TabIndex = 14;
			this.labelMarginDown.Text = "Undre";
			// 
			// textBoxMarginUp
			// 
			this.textBoxMarginUp.Location = new System.Drawing.Point(82, 14);
			this.textBoxMarginUp.Name = "textBoxMarginUp";
			this.textBoxMarginUp.Size = new System.Drawing.Size(43, 20);
			this.textBoxMarginUp.TabIndex = 0;
			this.textBoxMarginUp.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.textBoxMarginUp.Leave += new System.EventHandler(this.textBoxMargin_Leave);
			// 
			// textBoxMarginDown
			// 
			this.textBoxMarginDown.Location = new System.Drawing.Point(82, 40);
			this.textBoxMarginDown.Name = "textBoxMarginDown";
			this.textBoxMarginDown.Size = new System.Drawing.Size(43, 20);
			this.textBoxMarginDown.TabIndex = 1;
			this.textBoxMarginDown.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.textBoxMarginDown.Leave += new System.EventHandler(this.textBoxMargin_Leave);
			// 
			// textBoxDocumentCmHeight
			// 
			this.textBoxDocumentCmHeight.Location = new System.Drawing.Point(91, 123);
			this.textBoxDocumentCmHeight.Name = "textBoxDocumentCmHeight";
			this.textBoxDocumentCmHeight.Size = new System.Drawing.Size(43, 20);
			this.textBoxDocumentCmHeight.TabIndex = 4;
			this.textBoxDocumentCmHeight.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.textBoxDocumentCmHeight.Leave += new System.EventHandler(this.maskedTextBoxDocumentCm_Leave);
			// 
			// textBoxDocumentCmWidth
			// 
			this.textBoxDocumentCmWidth.Location = new System.Drawing.Point(91, 97);
			this.textBoxDocumentCmWidth.Name = "textBoxDocumentCmWidth";
			this.textBoxDocumentCmWidth.Size = new System.Drawing.Size(43, 20);
			this.textBoxDocumentCmWidth.TabIndex = 3;
			this.textBoxDocumentCmWidth.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.textBoxDocumentCmWidth.Leave += new System.EventHandler(this.maskedTextBoxDocumentCm_Leave);
			// 
			// comboBoxDocumentSize
			// 
			this.comboBoxDocumentSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxDocumentSize.FormattingEnabled = true;
			this.comboBoxDocumentSize.Location = new System.Drawing.Point(9, 9);
			this.comboBoxDocumentSize.Name = "comboBoxDocumentSize";
			this.comboBoxDocumentSize.Size = new System.Drawing.Size(121, 21);
			this.comboBoxDocumentSize.TabIndex = 0;
			this.comboBoxDocumentSize.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDocumentSize_SelectionChangeCommitted);
			this.comboBoxDocumentSize.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 126);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(52, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = "Höjd (cm)";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 100);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(58, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "Bredd (cm)";
			// 
			// maskedTextBoxDocumentPixelHeight
			// 
			this.maskedTextBoxDocumentPixelHeight.Location = new System.Drawing.Point(91, 71);
			this.maskedTextBoxDocumentPixelHeight.Mask = "0000";
			this.maskedTextBoxDocumentPixelHeight.Name = "maskedTextBoxDocumentPixelHeight";
			this.maskedTextBoxDocumentPixelHeight.Size = new System.Drawing.Size(43, 20);
			this.maskedTextBoxDocumentPixelHeight.TabIndex = 2;
			this.maskedTextBoxDocumentPixelHeight.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.maskedTextBoxDocumentPixelHeight.Leave += new System.EventHandler(this.maskedTextBoxDocumentPixel_Leave);
			// 
			// maskedTextBoxDocumentPixelWidth
			// 
			this.maskedTextBoxDocumentPixelWidth.Location = new System.Drawing.Point(91, 45);
			this.maskedTextBoxDocumentPixelWidth.Mask = "0000";
			this.maskedTextBoxDocumentPixelWidth.Name = "maskedTextBoxDocumentPixelWidth";
			this.maskedTextBoxDocumentPixelWidth.Size = new System.Drawing.Size(43, 20);
			this.maskedTextBoxDocumentPixelWidth.TabIndex = 1;
			this.maskedTextBoxDocumentPixelWidth.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			this.maskedTextBoxDocumentPixelWidth.Leave += new System.EventHandler(this.maskedTextBoxDocumentPixel_Leave);
			// 
			// labelDocumentPixelHeight
			// 
			this.labelDocumentPixelHeight.AutoSize = true;
			this.labelDocumentPixelHeight.Location = new System.Drawing.Point(6, 74);
			this.labelDocumentPixelHeight.Name = "labelDocumentPixelHeight";
			this.labelDocumentPixelHeight.Size = new System.Drawing.Size(59, 13);
			this.labelDocumentPixelHeight.TabIndex = 1;
			this.labelDocumentPixelHeight.Text = "Höjd (pixel)";
			// 
			// labelDocumentPixelWidth
			// 
			this.labelDocumentPixelWidth.AutoSize = true;
			this.labelDocumentPixelWidth.Location = new System.Drawing.Point(6, 48);
			this.labelDocumentPixelWidth.Name = "labelDocumentPixelWidth";
			this.labelDocumentPixelWidth.Size = new System.Drawing.Size(65, 13);
			this.labelDocumentPixelWidth.TabIndex = 0;
			this.labelDocumentPixelWidth.Text = "Bredd (pixel)";
			// 
			// tabPageTexts
			// 
			this.tabPageTexts.Controls.Add(this.groupBoxDocumentTitles);
			this.tabPageTexts.Location = new System.Drawing.Point(4, 22);
			this.tabPageTexts.Name = "tabPageTexts";
			this.tabPageTexts.Size = new System.Drawing.Size(237, 446);
			this.tabPageTexts.TabIndex = 2;
			this.tabPageTexts.Text = "Texter";
			this.tabPageTexts.UseVisualStyleBackColor = true;
			// 
			// groupBoxDocumentTitles
			// 
			this.groupBoxDocumentTitles.Controls.Add(this.textBoxDocumentTitleOffer);
			this.groupBoxDocumentTitles.Controls.Add(this.labelDocumentTitleOffer);
			this.groupBoxDocumentTitles.Controls.Add(this.textBoxDocumentTitleCancelConfirm);
			this.groupBoxDocumentTitles.Controls.Add(this.labelDocumentTitleCancelConfirm);
			this.groupBoxDocumentTitles.Controls.Add(this.textBoxDocumentTitleAgreement);
			this.groupBoxDocumentTitles.Controls.Add(this.labelDocumentTitleAgreement);
			this.groupBoxDocumentTitles.Controls.Add(this.textBoxDocumentTitleCustomer);
			this.groupBoxDocumentTitles.Controls.Add(this.labelDocumentTitleCustomer);
			this.groupBoxDocumentTitles.Controls.Add(this.textBoxDocumentTitleLastBill);
			this.groupBoxDocumentTitles.Controls.Add(this.labelDocumentTitleLastBill);
			this.groupBoxDocumentTitles.Controls.Add(this.textBoxDocumentTitleCreditBill);
			this.groupBoxDocumentTitles.Controls.Add(this.labelDocumentTitleCreditBill);
			this.groupBoxDocumentTitles.Controls.Add(this.textBoxDocumentTitleBillRemind);
			this.groupBoxDocumentTitles.Controls.Add(this.labelDocumentTitleBillRemind);
			this.groupBoxDocumentTitles.Controls.Add(this.textBoxDocumentTitleBill);
			this.groupBoxDocumentTitles.Controls.Add(this.labelDocumentTitleBill);
			this.groupBoxDocumentTitles.Location = new System.Drawing.Point(3, 5);
			this.groupBoxDocumentTitles.Name = "groupBoxDocumentTitles";
			this.groupBoxDocumentTitles.Size = new System.Drawing.Size(231, 231);
			this.groupBoxDocumentTitles.TabIndex = 19;
			this.groupBoxDocumentTitles.TabStop = false;
			this.groupBoxDocumentTitles.Text = "Dokumenttitlar";
			// 
			// textBoxDocumentTitleOffer
			// 
			this.textBoxDocumentTitleOffer.Location = new System.Drawing.Point(112, 19);
			this.textBoxDocumentTitleOffer.Name = "textBoxDocumentTitleOffer";
			this.textBoxDocumentTitleOffer.Size = new System.Drawing.Size(113, 20);
			this.textBoxDocumentTitleOffer.TabIndex = 0;
			this.textBoxDocumentTitleOffer.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.textBoxDocumentTitleOffer.Leave += new System.EventHandler(this.textBoxDocumentTitleOffer_Leave);
			// 
			// labelDocumentTitleOffer
			// 
			this.labelDocumentTitleOffer.AutoSize = true;
			this.labelDocumentTitleOffer.Location = new System.Drawing.Point(6, 22);
			this.labelDocumentTitleOffer.Name = "labelDocumentTitleOffer";
			this.labelDocumentTitleOffer.Size = new System.Drawing.Size(33, 13);
			this.labelDocumentTitleOffer.TabIndex = 14;
			this.labelDocumentTitleOffer.Text = "Offert";
			// 
			// textBoxDocumentTitleCancelConfirm
			// 
			this.textBoxDocumentTitleCancelConfirm.Location = new System.Drawing.Point(112, 201);
			this.textBoxDocumentTitleCancelConfirm.Name = "textBoxDocumentTitleCancelConfirm";
			this.textBoxDocumentTitleCancelConfirm.Size = new System.Drawing.Size(113, 20);
			this.textBoxDocumentTitleCancelConfirm.TabIndex = 7;
			this.textBoxDocumentTitleCancelConfirm.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.textBoxDocumentTitleCancelConfirm.Leave += new System.EventHandler(this.textBoxDocumentTitleCancelConfirm_Leave);
			// 
			// labelDocumentTitleCancelConfirm
			// 
			this.labelDocumentTitleCancelConfirm.AutoSize = true;
			this.labelDocumentTitleCancelConfirm.Location = new System.Drawing.Point(6, 204);
			this.labelDocumentTitleCancelConfirm.Name = "labelDocumentTitleCancelConfirm";
			this.labelDocumentTitleCancelConfirm.Size = new System.Drawing.Size(90, 13);
			this.labelDocumentTitleCancelConfirm.TabIndex = 12;
			this.labelDocumentTitleCancelConfirm.Text = "Uppsägningsbek.";
			// 
			// textBoxDocumentTitleAgreement
			// 
			this.textBoxDocumentTitleAgreement.Location = new System.Drawing.Point(112, 175);
			this.textBoxDocumentTitleAgreement.Name = "textBoxDocumentTitleAgreement";
			this.textBoxDocumentTitleAgreement.Size = new System.Drawing.Size(113, 20);
			this.textBoxDocumentTitleAgreement.TabIndex = 6;
			this.textBoxDocumentTitleAgreement.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.textBoxDocumentTitleAgreement.Leave += new System.EventHandler(this.textBoxDocumentTitleAgreement_Leave);
			// 
			// labelDocumentTitleAgreement
			// 
			this.labelDocumentTitleAgreement.AutoSize = true;
			this.labelDocumentTitleAgreement.Location = new System.Drawing.Point(6, 178);
			this.labelDocumentTitleAgreement.Name = "labelDocumentTitleAgreement";
			this.labelDocumentTitleAgreement.Size = new System.Drawing.Size(31, 13);
			this.labelDocumentTitleAgreement.TabIndex = 10;
			this.labelDocumentTitleAgreement.Text = "Avtal";
			// 
			// textBoxDocumentTitleCustomer
			// 
			this.textBoxDocumentTitleCustomer.Location = new System.Drawing.Point(112, 149);
			this.textBoxDocumentTitleCustomer.Name = "textBoxDocumentTitleCustomer";
			this.textBoxDocumentTitleCustomer.Size = new System.Drawing.Size(113, 20);
			this.textBoxDocumentTitleCustomer.TabIndex = 5;
			this.textBoxDocumentTitleCustomer.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.textBoxDocumentTitleCustomer.Leave += new System.EventHandler(this.textBoxDocumentTitleCustomer_Leave);
			// 
			// labelDocumentTitleCustomer
			// 
			this.labelDocumentTitleCustomer.AutoSize = true;
			this.labelDocumentTitleCustomer.Location = new System.Drawing.Point(6, 152);
			this.labelDocumentTitleCustomer.Name = "labelDocumentTitleCustomer";
			this.labelDocumentTitleCustomer.Size = new System.Drawing.Size(79, 13);
			this.labelDocumentTitleCustomer.TabIndex = 8;
			this.labelDocumentTitleCustomer.Text = "Kunddokument";
			// 
			// textBoxDocumentTitleLastBill
			// 
			this.textBoxDocumentTitleLastBill.Location = new System.Drawing.Point(112, 123);
			this.textBoxDocumentTitleLastBill.Name = "textBoxDocumentTitleLastBill";
			this.textBoxDocumentTitleLastBill.Size = new System.Drawing.Size(113, 20);
			this.textBoxDocumentTitleLastBill.TabIndex = 4;
			this.textBoxDocumentTitleLastBill.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.textBoxDocumentTitleLastBill.Leave += new System.EventHandler(this.textBoxDocumentTitleLastBill_Leave);
			// 
			// labelDocumentTitleLastBill
			// 
			this.labelDocumentTitleLastBill.AutoSize = true;
			this.labelDocumentTitleLastBill.Location = new System.Drawing.Point(6, 126);
			this.labelDocumentTitleLastBill.Name = "labelDocumentTitleLastBill";
			this.labelDocumentTitleLastBill.Size = new System.Drawing.Size(58, 13);
			this.labelDocumentTitleLastBill.TabIndex = 6;
			this.labelDocumentTitleLastBill.Text = "Slutfaktura";
			// 
			// textBoxDocumentTitleCreditBill
			// 
			this.textBoxDocumentTitleCreditBill.Location = new System.Drawing.Point(112, 97);
			this.textBoxDocumentTitleCreditBill.Name = "textBoxDocumentTitleCreditBill";
			this.textBoxDocumentTitleCreditBill.Size = new System.Drawing.Size(113, 20);
			this.textBoxDocumentTitleCreditBill.TabIndex = 3;
			this.textBoxDocumentTitleCreditBill.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.textBoxDocumentTitleCreditBill.Leave += new System.EventHandler(this.textBoxDocumentTitleCreditBill_Leave);
			// 
			// labelDocumentTitleCreditBill
			// 
			this.labelDocumentTitleCreditBill.AutoSize = true;
			this.labelDocumentTitleCreditBill.Location = new System.Drawing.Point(6, 100);
			this.labelDocumentTitleCreditBill.Name = "labelDocumentTitleCreditBill";
			this.labelDocumentTitleCreditBill.Size = new System.Drawing.Size(67, 13);
			this.labelDocumentTitleCreditBill.TabIndex = 4;
			this.labelDocumentTitleCreditBill.Text = "Kreditfaktura";
			// 
			// textBoxDocumentTitleBillRemind
			// 
			this.textBoxDocumentTitleBillRemind.Location = new System.Drawing.Point(112, 71);
			this.textBoxDocumentTitleBillRemind.Name = "textBoxDocumentTitleBillRemind";
			this.textBoxDocumentTitleBillRemind.Size = new System.Drawing.Size(113, 20);
			this.textBoxDocumentTitleBillRemind.TabIndex = 2;
			this.textBoxDocumentTitleBillRemind.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.textBoxDocumentTitleBillRemind.Leave += new System.EventHandler(this.textBoxDocumentTitleBillRemind_Leave);
			// 
			// labelDocumentTitleBillRemind
			// 
			this.labelDocumentTitleBillRemind.AutoSize = true;
			this.labelDocumentTitleBillRemind.Location = new System.Drawing.Point(6, 74);
			this.labelDocumentTitleBillRemind.Name = "labelDocumentTitleBillRemind";
			this.labelDocumentTitleBillRemind.Size = new System.Drawing.Size(61, 13);
			this.labelDocumentTitleBillRemind.TabIndex = 2;
			this.labelDocumentTitleBillRemind.Text = "Påminnelse";
			// 
			// textBoxDocumentTitleBill
			// 
			this.textBoxDocumentTitleBill.Location = new System.Drawing.Point(112, 45);
			this.textBoxDocumentTitleBill.Name = "textBoxDocumentTitleBill";
			this.textBoxDocumentTitleBill.Size = new System.Drawing.Size(113, 20);
			this.textBoxDocumentTitleBill.TabIndex = 1;
			this.textBoxDocumentTitleBill.TextChanged += new System.EventHandler(this.control_PropertyChanged);
			this.textBoxDocumentTitleBill.Leave += new System.EventHandler(this.textBoxDocumentTitleBill_Leave);
			// 
			// labelDocumentTitleBill
			// 
			this.labelDocumentTitleBill.AutoSize = true;
			this.labelDocumentTitleBill.Location = new System.Drawing.Point(6, 48);
			this.labelDocumentTitleBill.Name = "labelDocumentTitleBill";
			this.labelDocumentTitleBill.Size = new System.Drawing.Size(43, 13);
			this.labelDocumentTitleBill.TabIndex = 0;
			this.labelDocumentTitleBill.Text = "Faktura";
			// 
			// buttonLineHorizontal
			// 
			this.buttonLineHorizontal.Image = ((System.Drawing.Image)(resources.GetObject("buttonLineHorizontal.Image")));
			this.buttonLineHorizontal.Location = new System.Drawing.Point(9, 70);
			this.buttonLineHorizontal.Name = "buttonLineHorizontal";
			this.buttonLineHorizontal.Size = new System.Drawing.Size(38, 38);
			this.buttonLineHorizontal.TabIndex = 2;
			this.buttonLineHorizontal.UseVisualStyleBackColor = true;
			this.buttonLineHorizontal.Click += new System.EventHandler(this.buttonLineHorizontal_Click);
			// 
			// buttonLineVertical
			// 
			this.buttonLineVertical.Image = ((System.Drawing.Image)(resources.GetObject("buttonLineVertical.Image")));
			this.buttonLineVertical.Location = new System.Drawing.Point(53, 70);
			this.buttonLineVertical.Name = "buttonLineVertical";
			this.buttonLineVertical.Size = new System.Drawing.Size(38, 38);
			this.buttonLineVertical.TabIndex = 3;
			this.buttonLineVertical.UseVisualStyleBackColor = true;
			this.buttonLineVertical.Click += new System.EventHandler(this.buttonLineVertical_Click);
			// 
			// buttonRectangle
			// 
			this.buttonRectangle.Image = ((System.Drawing.Image)(resources.GetObject("buttonRectangle.Image")));
			this.buttonRectangle.Location = new System.Drawing.Point(96, 70);
			this.buttonRectangle.Name = "buttonRectangle";
			this.buttonRectangle.Size = new System.Drawing.Size(38, 38);
			this.buttonRectangle.TabIndex = 4;
			this.buttonRectangle.UseVisualStyleBackColor = true;
			this.buttonRectangle.Click += new System.EventHandler(this.buttonRectangle_Click);
			this.buttonRectangle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonRectangle_KeyDown);
			// 
			// buttonImage
			// 
			this.buttonImage.Image = ((System.Drawing.Image)(resources.GetObject("buttonImage.Image")));
			this.buttonImage.Location = new System.Drawing.Point(53, 29);
			this.buttonImage.Name = "buttonImage";
			this.buttonImage.Size = new System.Drawing.Size(38, 38);
			this.buttonImage.TabIndex = 1;
			this.buttonImage.UseVisualStyleBackColor = true;
			this.buttonImage.Click += new System.EventHandler(this.buttonImage_Click);
			// 
			// printDocument
			// 
			this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
			// 
			// printDialog
			// 
			this.printDialog.Document = this.printDocument;
			this.printDialog.UseEXDialog = true;
			// 
			// pageSetupDialog
			// 
			this.pageSetupDialog.Document = this.printDocument;
			// 
			// panelHeight
			// 
			this.panelHeight.BackColor = System.Drawing.SystemColors.Window;
			this.panelHeight.Location = new System.Drawing.Point(261, 70);
			this.panelHeight.Name = "panelHeight";
			this.panelHeight.Size = new System.Drawing.Size(31, 461);
			this.panelHeight.TabIndex = 35;
			this.panelHeight.Paint += new System.Windows.Forms.PaintEventHandler(this.panelHeight_Paint);
			// 
			// panelWidth
			// 
			this.panelWidth.BackColor = System.Drawing.SystemColors.Window;
			this.panelWidth.Location = new System.Drawing.Point(298, 33);
			this.panelWidth.Name = "panelWidth";
			this.panelWidth.Size = new System.Drawing.Size(618, 31);
			this.panelWidth.TabIndex = 36;
			this.panelWidth.Paint += new System.Windows.Forms.PaintEventHandler(this.panelWidth_Paint);
			// 
			// statusStrip
			// 
			this.statusStrip.Location = new System.Drawing.Point(0, 594);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new System.Drawing.Size(931, 22);
			this.statusStrip.TabIndex = 37;
			this.statusStrip.Text = "statusStrip1";
			// 
			// buttonFirstPage
			// 
			this.buttonFirstPage.Location = new System.Drawing.Point(150, 37);
			this.buttonFirstPage.Name = "buttonFirstPage";
			this.buttonFirstPage.Size = new System.Drawing.Size(100, 23);
			this.buttonFirstPage.TabIndex = 5;
			this.buttonFirstPage.Text = "Huvudsida";
			this.buttonFirstPage.UseVisualStyleBackColor = true;
			this.buttonFirstPage.Click += new System.EventHandler(this.buttonFirstPage_Click);
			this.buttonFirstPage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonFirstPage_KeyDown);
			// 
			// buttonSecondPage
			// 
			this.buttonSecondPage.Location = new System.Drawing.Point(150, 66);
			this.buttonSecondPage.Name = "buttonSecondPage";
			this.buttonSecondPage.Size = new System.Drawing.Size(100, 23);
			this.buttonSecondPage.TabIndex = 6;
			this.buttonSecondPage.Text = "Baksida";
			this.buttonSecondPage.UseVisualStyleBackColor = true;
			this.buttonSecondPage.Click += new System.EventHandler(this.buttonSecondPage_Click);
			// 
			// textBoxFocus
			// 
			this.textBoxFocus.Location = new System.Drawing.Point(188, 95);
			this.textBoxFocus.Name = "textBoxFocus";
			this.textBoxFocus.Size = new System.Drawing.Size(41, 20);
			this.textBoxFocus.TabIndex = 40;
			this.textBoxFocus.TabStop = false;
			this.textBoxFocus.Text = "Focus";
			this.textBoxFocus.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxFocus_KeyDown);
			// 
			// buttonBarcode
			// 
			this.buttonBarcode.Image = ((System.Drawing.Image)(resources.GetObject("buttonBarcode.Image")));
			this.buttonBarcode.Location = new System.Drawing.Point(96, 29);
			this.buttonBarcode.Name = "buttonBarcode";
			this.buttonBarcode.Size = new System.Drawing.Size(38, 38);
			this.buttonBarcode.TabIndex = 41;
			this.buttonBarcode.UseVisualStyleBackColor = true;
			this.buttonBarcode.Click += new System.EventHandler(this.buttonBarcode_Click);
			// 
			// Print
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(931, 616);
			this.Controls.Add(this.buttonBarcode);
			this.Controls.Add(this.buttonFirstPage);
			this.Controls.Add(this.buttonSecondPage);
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.buttonLineHorizontal);
			this.Controls.Add(this.panelWidth);
			this.Controls.Add(this.panelHeight);
			this.Controls.Add(this.buttonImage);
			this.Controls.Add(this.menuStripMain);
			this.Controls.Add(this.buttonLineVertical);
			this.Controls.Add(this.tabControlProperty);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.panelGraphics);
			this.Controls.Add(this.textBoxFocus);
			this.Controls.Add(this.buttonRectangle);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStripMain;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(600, 650);
			this.Name = "Print";
			this.Text = "Utskriftsmall";
			this.Activated += new System.EventHandler(this.Print_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Print_FormClosing);
			this.Load += new System.EventHandler(this.Print_Load);
			this.LocationChanged += new System.EventHandler(this.Print_Enter);
			this.SizeChanged += new System.EventHandler(this.Print_SizeChanged);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Print_KeyDown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Print_KeyPress);
			this.menuStripMain.ResumeLayout(false);
			this.menuStripMain.PerformLayout();
			this.contextMenuStripClick.ResumeLayout(false);
			this.tabControlProperty.ResumeLayout(false);
			this.tabPageObject.ResumeLayout(false);
			this.tabPageObject.PerformLayout();
			this.tabControlType.ResumeLayout(false);
			this.tabPageType.ResumeLayout(false);
			this.tabPageType.PerformLayout();
			this.tabPageText.ResumeLayout(false);
			this.tabPageText.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRotate)).EndInit();
			this.tabPageCondition.ResumeLayout(false);
			this.tabPageCondition.PerformLayout();
			this.tabPageFormat.ResumeLayout(false);
			this.tabPageFormat.PerformLayout();
			this.groupBoxTextFormat.ResumeLayout(false);
			this.groupBoxTextFormat.PerformLayout();
			this.groupBoxExpand.ResumeLayout(false);
			this.groupBoxExpand.PerformLayout();
			this.tabPagePost.ResumeLayout(false);
			this.groupBoxNextPage.ResumeLayout(false);
			this.groupBoxNextPage.PerformLayout();
			this.groupBoxFirstPage.ResumeLayout(false);
			this.groupBoxFirstPage.PerformLayout();
			this.tabPageDocument.ResumeLayout(false);
			this.tabPageDocument.PerformLayout();
			this.groupBoxMargin.ResumeLayout(false);
			this.groupBoxMargin.PerformLayout();
			this.tabPageTexts.ResumeLayout(false);
			this.groupBoxDocumentTitles.ResumeLayout(false);
			this.groupBoxDocumentTitles.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
