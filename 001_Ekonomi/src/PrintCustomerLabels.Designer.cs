using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Ekonomi
{
  public partial class PrintCustomerLabels : Form
  {
    /// <summary>
    /// Fixed-size dialog whose eight margin boxes all share one Leave handler.
    /// </summary>
    private void InitializeComponent()
    {
      this.buttonPrint = new System.Windows.Forms.Button();
      this.printDialog = new System.Windows.Forms.PrintDialog();
      this.printDocument = new System.Drawing.Printing.PrintDocument();
      this.buttonPreview = new System.Windows.Forms.Button();
      this.radioButtonNotDistinct = new System.Windows.Forms.RadioButton();
      this.radioButtonDistinct = new System.Windows.Forms.RadioButton();
      this.labelPrintLabel = new System.Windows.Forms.Label();
      this.comboBoxPrintLabel = new System.Windows.Forms.ComboBox();
      this.groupBoxDocument = new System.Windows.Forms.GroupBox();
      this.textBoxDocumentMarginYLower = new System.Windows.Forms.TextBox();
      this.labelDocumentMarginYLower = new System.Windows.Forms.Label();
      this.textBoxDocumentMarginYUpper = new System.Windows.Forms.TextBox();
      this.labelDocumentMarginYUpper = new System.Windows.Forms.Label();
      this.textBoxDocumentMarginXRight = new System.Windows.Forms.TextBox();
      this.labelDocumentMarginXRight = new System.Windows.Forms.Label();
      this.textBoxDocumentMarginXLeft = new System.Windows.Forms.TextBox();
      this.labelDocumentMarginXLeft = new System.Windows.Forms.Label();
      this.groupBoxLabel = new System.Windows.Forms.GroupBox();
      this.textBoxLabelMarginYLower = new System.Windows.Forms.TextBox();
      this.labelLabelMarginYLower = new System.Windows.Forms.Label();
      this.textBoxLabelMarginYUpper = new System.Windows.Forms.TextBox();
      this.labelLabelMarginYUpper = new System.Windows.Forms.Label();
      this.textBoxLabelMarginXRight = new System.Windows.Forms.TextBox();
      this.labelLabelMarginXRight = new System.Windows.Forms.Label();
      this.textBoxLabelMarginXLeft = new System.Windows.Forms.TextBox();
      this.labelLabelMarginXLeft = new System.Windows.Forms.Label();
      this.comboBoxDocumentSize = new System.Windows.Forms.ComboBox();
      this.textBoxDocumentSizeHeight = new System.Windows.Forms.TextBox();
      this.labelDocumentSizeHeight = new System.Windows.Forms.Label();
      this.textBoxDocumentSizeWidth = new System.Windows.Forms.TextBox();
      this.labelDocumentSizeWidth = new System.Windows.Forms.Label();
      this.groupBoxNumberOfLabels = new System.Windows.Forms.GroupBox();
      this.textBoxNumberOfLabelsY = new System.Windows.Forms.TextBox();
      this.labelNumberOfLabelsY = new System.Windows.Forms.Label();
      this.textBoxNumberOfLabelsX = new System.Windows.Forms.TextBox();
      this.labelNumberOfLabelsX = new System.Windows.Forms.Label();
      this.groupBoxDocumentSize = new System.Windows.Forms.GroupBox();
      this.groupBoxStart = new System.Windows.Forms.GroupBox();
      this.textBoxStartY = new System.Windows.Forms.TextBox();
      this.labelStartY = new System.Windows.Forms.Label();
      this.textBoxStartX = new System.Windows.Forms.TextBox();
      this.labelStartX = new System.Windows.Forms.Label();
      this.checkBoxMaxTextLength = new System.Windows.Forms.CheckBox();
      this.textBoxMaxTextLength = new System.Windows.Forms.TextBox();
      this.buttonClose = new System.Windows.Forms.Button();
      this.groupBoxCount = new System.Windows.Forms.GroupBox();
      this.textBoxCountLabels = new System.Windows.Forms.TextBox();
      this.labelCountLabels = new System.Windows.Forms.Label();
      this.textBoxCountSheets = new System.Windows.Forms.TextBox();
      this.labelCountDocuments = new System.Windows.Forms.Label();
      this.checkBoxAutoDecreaseSize = new System.Windows.Forms.CheckBox();
      this.groupBoxDocument.SuspendLayout();
      this.groupBoxLabel.SuspendLayout();
      this.groupBoxNumberOfLabels.SuspendLayout();
      this.groupBoxDocumentSize.SuspendLayout();
      this.groupBoxStart.SuspendLayout();
      this.groupBoxCount.SuspendLayout();
      this.SuspendLayout();
      // 
      // buttonPrint
      // 
      this.buttonPrint.Location = new System.Drawing.Point(12, 556);
      this.buttonPrint.Name = "buttonPrint";
      this.buttonPrint.Size = new System.Drawing.Size(95, 23);
      this.buttonPrint.TabIndex = 12;
      this.buttonPrint.Text = "Skriv ut";
      this.buttonPrint.UseVisualStyleBackColor = true;
      this.buttonPrint.Click += new System.EventHandler(this.buttonPrint_Click);
      // 
      // printDialog
      // 
      this.printDialog.Document = this.printDocument;
      this.printDialog.UseEXDialog = true;
      // 
      // printDocument
      // 
      this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
      // 
      // buttonPreview
      // 
      this.buttonPreview.Location = new System.Drawing.Point(113, 556);
      this.buttonPreview.Name = "buttonPreview";
      this.buttonPreview.Size = new System.Drawing.Size(100, 23);
      this.buttonPreview.TabIndex = 13;
      this.buttonPreview.Text = "Förhandsvisning";
      this.buttonPreview.UseVisualStyleBackColor = true;
      this.buttonPreview.Click += new System.EventHandler(this.buttonPreview_Click);
      // 
      // radioButtonNotDistinct
      // 
      this.radioButtonNotDistinct.AutoSize = true;
      this.radioButtonNotDistinct.Location = new System.Drawing.Point(15, 426);
      this.radioButtonNotDistinct.Name = "radioButtonNotDistinct";
      this.radioButtonNotDistinct.Size = new System.Drawing.Size(144, 17);
      this.radioButtonNotDistinct.TabIndex = 7;
      this.radioButtonNotDistinct.Text = "Skriv ut en etikett per rad";
      this.radioButtonNotDistinct.UseVisualStyleBackColor = true;
      // 
      // radioButtonDistinct
      // 
      this.radioButtonDistinct.AutoSize = true;
      this.radioButtonDistinct.Checked = true;
      this.radioButtonDistinct.Location = new System.Drawing.Point(15, 403);
      this.radioButtonDistinct.Name = "radioButtonDistinct";
      this.radioButtonDistinct.Size = new System.Drawing.Size(153, 17);
      this.radioButtonDistinct.TabIndex = 6;
      this.radioButtonDistinct.TabStop = true;
      this.radioButtonDistinct.Text = "Skriv ut en etikett per kund";
      this.radioButtonDistinct.UseVisualStyleBackColor = true;
      this.radioButtonDistinct.CheckedChanged += new System.EventHandler(this.radioButtonDistinct_CheckedChanged);
      // 
      // labelPrintLabel
      // 
      this.labelPrintLabel.AutoSize = true;
      this.labelPrintLabel.Location = new System.Drawing.Point(12, 15);
      this.labelPrintLabel.Name = "labelPrintLabel";
      this.labelPrintLabel.Size = new System.Drawing.Size(55, 13);
      this.labelPrintLabel.TabIndex = 15;
      this.labelPrintLabel.Text = "Etikettmall";
      // 
      // comboBoxPrintLabel
      // 
      this.comboBoxPrintLabel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxPrintLabel.FormattingEnabled = true;
      this.comboBoxPrintLabel.Location = new System.Drawing.Point(122, 12);
      this.comboBoxPrintLabel.Name = "comboBoxPrintLabel";
      this.comboBoxPrintLabel.Size = new System.Drawing.Size(270, 21);
      this.comboBoxPrintLabel.TabIndex = 0;
      this.comboBoxPrintLabel.SelectedIndexChanged += new System.EventHandler(this.comboBoxPrintLabel_SelectedIndexChanged);
      // 
      // groupBoxDocument
      // 
      this.groupBoxDocument.Controls.Add(this.textBoxDocumentMarginYLower);
      this.groupBoxDocument.Controls.Add(this.labelDocumentMarginYLower);
      this.groupBoxDocument.Controls.Add(this.textBoxDocumentMarginYUpper);
      this.groupBoxDocument.Controls.Add(this.labelDocumentMarginYUpper);
      this.groupBoxDocument.Controls.Add(this.textBoxDocumentMarginXRight);
      this.groupBoxDocument.Controls.Add(this.labelDocumentMarginXRight);
      this.groupBoxDocument.Controls.Add(this.textBoxDocumentMarginXLeft);
      this.groupBoxDocument.Controls.Add(this.labelDocumentMarginXLeft);
      this.groupBoxDocument.Location = new System.Drawing.Point(15, 243);
      this.groupBoxDocument.Name = "groupBoxDocument";
      this.groupBoxDocument.Size = new System.Drawing.Size(402, 74);
      this.groupBoxDocument.TabIndex = 4;
      this.groupBoxDocument.TabStop = false;
      this.groupBoxDocument.Text = "Dokumentmarginaler";
      // 
      // textBoxDocumentMarginYLower
      // 
      this.textBoxDocumentMarginYLower.Location = new System.Drawing.Point(315, 45);
      this.textBoxDocumentMarginYLower.MaxLength = 4;
      this.textBoxDocumentMarginYLower.Name = "textBoxDocumentMarginYLower";
      this.textBoxDocumentMarginYLower.Size = new System.Drawing.Size(72, 20);
      this.textBoxDocumentMarginYLower.TabIndex = 7;
      this.textBoxDocumentMarginYLower.Leave += new System.EventHandler(this.textBoxDocumentMarginXLeft_Leave);
      // 
      // labelDocumentMarginYLower
      // 
      this.labelDocumentMarginYLower.AutoSize = true;
      this.labelDocumentMarginYLower.Location = new System.Drawing.Point(212, 48);
      this.labelDocumentMarginYLower.Name = "labelDocumentMarginYLower";
      this.labelDocumentMarginYLower.Size = new System.Drawing.Size(61, 13);
      this.labelDocumentMarginYLower.TabIndex = 6;
      this.labelDocumentMarginYLower.Text = "Undre (mm)";
      // 
      // textBoxDocumentMarginYUpper
      // 
      this.textBoxDocumentMarginYUpper.Location = new System.Drawing.Point(315, 19);
      this.textBoxDocumentMarginYUpper.MaxLength = 4;
      this.textBoxDocumentMarginYUpper.Name = "textBoxDocumentMarginYUpper";
      this.textBoxDocumentMarginYUpper.Size = new System.Drawing.Size(72, 20);
      this.textBoxDocumentMarginYUpper.TabIndex = 5;
      this.textBoxDocumentMarginYUpper.Leave += new System.EventHandler(this.textBoxDocumentMarginXLeft_Leave);
      // 
      // labelDocumentMarginYUpper
      // 
      this.labelDocumentMarginYUpper.AutoSize = true;
      this.labelDocumentMarginYUpper.Location = new System.Drawing.Point(212, 22);
      this.labelDocumentMarginYUpper.Name = "labelDocumentMarginYUpper";
      this.labelDocumentMarginYUpper.Size = new System.Drawing.Size(55, 13);
      this.labelDocumentMarginYUpper.TabIndex = 4;
      this.labelDocumentMarginYUpper.Text = "Övre (mm)";
      // 
      // textBoxDocumentMarginXRight
      // 
      this.textBoxDocumentMarginXRight.Location = new System.Drawing.Point(112, 45);
      this.textBoxDocumentMarginXRight.MaxLength = 4;
      this.textBoxDocumentMarginXRight.Name = "textBoxDocumentMarginXRight";
      this.textBoxDocumentMarginXRight.Size = new System.Drawing.Size(72, 20);
      this.textBoxDocumentMarginXRight.TabIndex = 3;
      this.textBoxDocumentMarginXRight.Leave += new System.EventHandler(this.textBoxDocumentMarginXLeft_Leave);
      // 
      // labelDocumentMarginXRight
      // 
      this.labelDocumentMarginXRight.AutoSize = true;
      this.labelDocumentMarginXRight.Location = new System.Drawing.Point(9, 48);
      this.labelDocumentMarginXRight.Name = "labelDocumentMarginXRight";
      this.labelDocumentMarginXRight.Size = new System.Drawing.Size(61, 13);
      this.labelDocumentMarginXRight.TabIndex = 2;
      this.labelDocumentMarginXRight.Text = "Höger (mm)";
      // 
      // textBoxDocumentMarginXLeft
      // 
      this.textBoxDocumentMarginXLeft.Location = new System.Drawing.Point(112, 19);
      this.textBoxDocumentMarginXLeft.MaxLength = 4;
      this.textBoxDocumentMarginXLeft.Name = "textBoxDocumentMarginXLeft";
      this.textBoxDocumentMarginXLeft.Size = new System.Drawing.Size(72, 20);
      this.textBoxDocumentMarginXLeft.TabIndex = 1;
      this.textBoxDocumentMarginXLeft.Leave += new System.EventHandler(this.textBoxDocumentMarginXLeft_Leave);
      // 
      // labelDocumentMarginXLeft
      // 
      this.labelDocumentMarginXLeft.AutoSize = true;
      this.labelDocumentMarginXLeft.Location = new System.Drawing.Point(9, 22);
      this.labelDocumentMarginXLeft.Name = "labelDocumentMarginXLeft";
      this.labelDocumentMarginXLeft.Size = new System.Drawing.Size(68, 13);
      this.labelDocumentMarginXLeft.TabIndex = 0;
      this.labelDocumentMarginXLeft.Text = "Vänster (mm)";
      // 
      // groupBoxLabel
      // 
      this.groupBoxLabel.Controls.Add(this.textBoxLabelMarginYLower);
      this.groupBoxLabel.Controls.Add(this.labelLabelMarginYLower);
      this.groupBoxLabel.Controls.Add(this.textBoxLabelMarginYUpper);
      this.groupBoxLabel.Controls.Add(this.labelLabelMarginYUpper);
      this.groupBoxLabel.Controls.Add(this.textBoxLabelMarginXRight);
      this.groupBoxLabel.Controls.Add(this.labelLabelMarginXRight);
      this.groupBoxLabel.Controls.Add(this.textBoxLabelMarginXLeft);
      this.groupBoxLabel.Controls.Add(this.labelLabelMarginXLeft);
      this.groupBoxLabel.Location = new System.Drawing.Point(15, 323);
      this.groupBoxLabel.Name = "groupBoxLabel";
      this.groupBoxLabel.Size = new System.Drawing.Size(402, 74);
      this.groupBoxLabel.TabIndex = 5;
      this.groupBoxLabel.TabStop = false;
      this.groupBoxLabel.Text = "Etikettmarginaler";
      // 
      // textBoxLabelMarginYLower
      // 
      this.textBoxLabelMarginYLower.Location = new System.Drawing.Point(315, 45);
      this.textBoxLabelMarginYLower.MaxLength = 4;
      this.textBoxLabelMarginYLower.Name = "textBoxLabelMarginYLower";
      this.textBoxLabelMarginYLower.Size = new System.Drawing.Size(72, 20);
      this.textBoxLabelMarginYLower.TabIndex = 7;
      this.textBoxLabelMarginYLower.Leave += new System.EventHandler(this.textBoxDocumentMarginXLeft_Leave);
      // 
      // labelLabelMarginYLower
      // 
      this.labelLabelMarginYLower.AutoSize = true;
      this.labelLabelMarginYLower.Location = new System.Drawing.Point(212, 48);
      this.labelLabelMarginYLower.Name = "labelLabelMarginYLower";
      this.labelLabelMarginYLower.Size = new System.Drawing.Size(61, 13);
      this.labelLabelMarginYLower.TabIndex = 6;
      this.labelLabelMarginYLower.Text = "Undre (mm)";
      // 
      // textBoxLabelMarginYUpper
      // 
      this.textBoxLabelMarginYUpper.Location = new System.Drawing.Point(315, 19);
      this.textBoxLabelMarginYUpper.MaxLength = 4;
      this.textBoxLabelMarginYUpper.Name = "textBoxLabelMarginYUpper";
      this.textBoxLabelMarginYUpper.Size = new System.Drawing.Size(72, 20);
      this.textBoxLabelMarginYUpper.TabIndex = 5;
      this.textBoxLabelMarginYUpper.Leave += new System.EventHandler(this.textBoxDocumentMarginXLeft_Leave);
      // 
      // labelLabelMarginYUpper
      // 
      this.labelLabelMarginYUpper.AutoSize = true;
      this.labelLabelMarginYUpper.Location = new System.Drawing.Point(212, 22);
      this.labelLabelMarginYUpper.Name = "labelLabelMarginYUpper";
      this.labelLabelMarginYUpper.Size = new System.Drawing.Size(55, 13);
      this.labelLabelMarginYUpper.TabIndex = 4;
      this.labelLabelMarginYUpper.Text = "Övre (mm)";
      // 
      // textBoxLabelMarginXRight
      // 
      this.textBoxLabelMarginXRight.Location = new System.Drawing.Point(112, 45);
      this.textBoxLabelMarginXRight.MaxLength = 4;
      this.textBoxLabelMarginXRight.Name = "textBoxLabelMarginXRight";
      this.textBoxLabelMarginXRight.Size = new System.Drawing.Size(72, 20);
      this.textBoxLabelMarginXRight.TabIndex = 3;
      this.textBoxLabelMarginXRight.Leave += new System.EventHandler(this.textBoxDocumentMarginXLeft_Leave);
      // 
      // labelLabelMarginXRight
      // 
      this.labelLabelMarginXRight.AutoSize = true;
      this.labelLabelMarginXRight.Location = new System.Drawing.Point(9, 48);
      this.labelLabelMarginXRight.Name = "labelLabelMarginXRight";
      this.labelLabelMarginXRight.Size = new System.Drawing.Size(61, 13);
      this.labelLabelMarginXRight.TabIndex = 2;
      this.labelLabelMarginXRight.Text = "Höger (mm)";
      // 
      // textBoxLabelMarginXLeft
      // 
      this.textBoxLabelMarginXLeft.Location = new System.Drawing.Point(112, 19);
      this.textBoxLabelMarginXLeft.MaxLength = 4;
      this.textBoxLabelMarginXLeft.Name = "textBoxLabelMarginXLeft";
      this.textBoxLabelMarginXLeft.Size = new System.Drawing.Size(72, 20);
      this.textBoxLabelMarginXLeft.TabIndex = 1;
      this.textBoxLabelMarginXLeft.Leave += new System.EventHandler(this.textBoxDocumentMarginXLeft_Leave);
      // 
      // labelLabelMarginXLeft
      // 
      this.labelLabelMarginXLeft.AutoSize = true;
      this.labelLabelMarginXLeft.Location = new System.Drawing.Point(9, 22);
      this.labelLabelMarginXLeft.Name = "labelLabelMarginXLeft";
      this.labelLabelMarginXLeft.Size = new System.Drawing.Size(68, 13);
      this.labelLabelMarginXLeft.TabIndex = 0;
      this.labelLabelMarginXLeft.Text = "Vänster (mm)";
      // 
      // comboBoxDocumentSize
      // 
      this.comboBoxDocumentSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxDocumentSize.FormattingEnabled = true;
      this.comboBoxDocumentSize.Location = new System.Drawing.Point(15, 19);
      this.comboBoxDocumentSize.Name = "comboBoxDocumentSize";
      this.comboBoxDocumentSize.Size = new System.Drawing.Size(123, 21);
      this.comboBoxDocumentSize.TabIndex = 0;
      this.comboBoxDocumentSize.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDocumentSize_SelectionChangeCommitted);
      // 
      // textBoxDocumentSizeHeight
      // 
      this.textBoxDocumentSizeHeight.Location = new System.Drawing.Point(315, 46);
      this.textBoxDocumentSizeHeight.MaxLength = 4;
      this.textBoxDocumentSizeHeight.Name = "textBoxDocumentSizeHeight";
      this.textBoxDocumentSizeHeight.Size = new System.Drawing.Size(72, 20);
      this.textBoxDocumentSizeHeight.TabIndex = 4;
      this.textBoxDocumentSizeHeight.Leave += new System.EventHandler(this.textBoxDocumentSizeWidth_Leave);
      // 
      // labelDocumentSizeHeight
      // 
      this.labelDocumentSizeHeight.AutoSize = true;
      this.labelDocumentSizeHeight.Location = new System.Drawing.Point(212, 49);
      this.labelDocumentSizeHeight.Name = "labelDocumentSizeHeight";
      this.labelDocumentSizeHeight.Size = new System.Drawing.Size(54, 13);
      this.labelDocumentSizeHeight.TabIndex = 3;
      this.labelDocumentSizeHeight.Text = "Höjd (mm)";
      // 
      // textBoxDocumentSizeWidth
      // 
      this.textBoxDocumentSizeWidth.Location = new System.Drawing.Point(112, 46);
      this.textBoxDocumentSizeWidth.MaxLength = 4;
      this.textBoxDocumentSizeWidth.Name = "textBoxDocumentSizeWidth";
      this.textBoxDocumentSizeWidth.Size = new System.Drawing.Size(72, 20);
      this.textBoxDocumentSizeWidth.TabIndex = 2;
      this.textBoxDocumentSizeWidth.Leave += new System.EventHandler(this.textBoxDocumentSizeWidth_Leave);
      // 
      // labelDocumentSizeWidth
      // 
      this.labelDocumentSizeWidth.AutoSize = true;
      this.labelDocumentSizeWidth.Location = new System.Drawing.Point(12, 49);
      this.labelDocumentSizeWidth.Name = "labelDocumentSizeWidth";
      this.labelDocumentSizeWidth.Size = new System.Drawing.Size(60, 13);
      this.labelDocumentSizeWidth.TabIndex = 1;
      this.labelDocumentSizeWidth.Text = "Bredd (mm)";
      // 
      // groupBoxNumberOfLabels
      // 
      this.groupBoxNumberOfLabels.Controls.Add(this.textBoxNumberOfLabelsY);
      this.groupBoxNumberOfLabels.Controls.Add(this.labelNumberOfLabelsY);
      this.groupBoxNumberOfLabels.Controls.Add(this.textBoxNumberOfLabelsX);
      this.groupBoxNumberOfLabels.Controls.Add(this.labelNumberOfLabelsX);
      this.groupBoxNumberOfLabels.Location = new System.Drawing.Point(15, 133);
      this.groupBoxNumberOfLabels.Name = "groupBoxNumberOfLabels";
      this.groupBoxNumberOfLabels.Size = new System.Drawing.Size(402, 49);
      this.groupBoxNumberOfLabels.TabIndex = 2;
      this.groupBoxNumberOfLabels.TabStop = false;
      this.groupBoxNumberOfLabels.Text = "Antal etiketter per ark";
      // 
      // textBoxNumberOfLabelsY
      // 
      this.textBoxNumberOfLabelsY.Location = new System.Drawing.Point(315, 19);
      this.textBoxNumberOfLabelsY.MaxLength = 4;
      this.textBoxNumberOfLabelsY.Name = "textBoxNumberOfLabelsY";
      this.textBoxNumberOfLabelsY.Size = new System.Drawing.Size(72, 20);
      this.textBoxNumberOfLabelsY.TabIndex = 3;
      this.textBoxNumberOfLabelsY.Leave += new System.EventHandler(this.textBoxNumberOfLabelsX_Leave);
      // 
      // labelNumberOfLabelsY
      // 
      this.labelNumberOfLabelsY.AutoSize = true;
      this.labelNumberOfLabelsY.Location = new System.Drawing.Point(212, 22);
      this.labelNumberOfLabelsY.Name = "labelNumberOfLabelsY";
      this.labelNumberOfLabelsY.Size = new System.Drawing.Size(45, 13);
      this.labelNumberOfLabelsY.TabIndex = 2;
      this.labelNumberOfLabelsY.Text = "Vertikalt";
      // 
      // textBoxNumberOfLabelsX
      // 
      this.textBoxNumberOfLabelsX.Location = new System.Drawing.Point(112, 19);
      this.textBoxNumberOfLabelsX.MaxLength = 4;
      this.textBoxNumberOfLabelsX.Name = "textBoxNumberOfLabelsX";
      this.textBoxNumberOfLabelsX.Size = new System.Drawing.Size(72, 20);
      this.textBoxNumberOfLabelsX.TabIndex = 1;
      this.textBoxNumberOfLabelsX.Leave += new System.EventHandler(this.textBoxNumberOfLabelsX_Leave);
      // 
      // labelNumberOfLabelsX
      // 
      this.labelNumberOfLabelsX.AutoSize = true;
      this.labelNumberOfLabelsX.Location = new System.Drawing.Point(9, 22);
      this.labelNumberOfLabelsX.Name = "labelNumberOfLabelsX";
      this.labelNumberOfLabelsX.Size = new System.Drawing.Size(59, 13);
      this.labelNumberOfLabelsX.TabIndex = 0;
      this.labelNumberOfLabelsX.Text = "Horisontellt";
      // 
      // groupBoxDocumentSize
      // 
      this.groupBoxDocumentSize.Controls.Add(this.textBoxDocumentSizeHeight);
      this.groupBoxDocumentSize.Controls.Add(this.labelDocumentSizeWidth);
      this.groupBoxDocumentSize.Controls.Add(this.comboBoxDocumentSize);
      this.groupBoxDocumentSize.Controls.Add(this.labelDocumentSizeHeight);
      this.groupBoxDocumentSize.Controls.Add(this.textBoxDocumentSizeWidth);
      this.groupBoxDocumentSize.Location = new System.Drawing.Point(15, 50);
      this.groupBoxDocumentSize.Name = "groupBoxDocumentSize";
      this.groupBoxDocumentSize.Size = new System.Drawing.Size(402, 77);
      this.groupBoxDocumentSize.TabIndex = 1;
      this.groupBoxDocumentSize.TabStop = false;
      this.groupBoxDocumentSize.Text = "Dokumentstorlek";
      // 
      // groupBoxStart
      // 
      this.groupBoxStart.Controls.Add(this.textBoxStartY);
      this.groupBoxStart.Controls.Add(this.labelStartY);
      this.groupBoxStart.Controls.Add(this.textBoxStartX);
      this.groupBoxStart.Controls.Add(this.labelStartX);
      this.groupBoxStart.Location = new System.Drawing.Point(15, 188);
      this.groupBoxStart.Name = "groupBoxStart";
      this.groupBoxStart.Size = new System.Drawing.Size(402, 49);
      this.groupBoxStart.TabIndex = 3;
      this.groupBoxStart.TabStop = false;
      this.groupBoxStart.Text = "Starta på etikett";
      // 
      // textBoxStartY
      // 
      this.textBoxStartY.Location = new System.Drawing.Point(315, 19);
      this.textBoxStartY.MaxLength = 4;
      this.textBoxStartY.Name = "textBoxStartY";
      this.textBoxStartY.Size = new System.Drawing.Size(72, 20);
      this.textBoxStartY.TabIndex = 3;
      this.textBoxStartY.Leave += new System.EventHandler(this.textBoxStartY_Leave);
      // 
      // labelStartY
      // 
      this.labelStartY.AutoSize = true;
      this.labelStartY.Location = new System.Drawing.Point(212, 22);
      this.labelStartY.Name = "labelStartY";
      this.labelStartY.Size = new System.Drawing.Size(45, 13);
      this.labelStartY.TabIndex = 2;
      this.labelStartY.Text = "Vertikalt";
      // 
      // textBoxStartX
      // 
      this.textBoxStartX.Location = new System.Drawing.Point(112, 19);
      this.textBoxStartX.MaxLength = 4;
      this.textBoxStartX.Name = "textBoxStartX";
      this.textBoxStartX.Size = new System.Drawing.Size(72, 20);
      this.textBoxStartX.TabIndex = 1;
      this.textBoxStartX.Leave += new System.EventHandler(this.textBoxStartX_Leave);
      // 
      // labelStartX
      // 
      this.labelStartX.AutoSize = true;
      this.labelStartX.Location = new System.Drawing.Point(9, 22);
      this.labelStartX.Name = "labelStartX";
      this.labelStartX.Size = new System.Drawing.Size(59, 13);
      this.labelStartX.TabIndex = 0;
      this.labelStartX.Text = "Horisontellt";
      // 
      // checkBoxMaxTextLength
      // 
      this.checkBoxMaxTextLength.AutoSize = true;
      this.checkBoxMaxTextLength.Location = new System.Drawing.Point(15, 452);
      this.checkBoxMaxTextLength.Name = "checkBoxMaxTextLength";
      this.checkBoxMaxTextLength.Size = new System.Drawing.Size(177, 17);
      this.checkBoxMaxTextLength.TabIndex = 8;
      this.checkBoxMaxTextLength.Text = "Begränsa textlängden per rad till";
      this.checkBoxMaxTextLength.UseVisualStyleBackColor = true;
      this.checkBoxMaxTextLength.CheckedChanged += new System.EventHandler(this.checkBoxMaxTextLength_CheckedChanged);
      // 
      // textBoxMaxTextLength
      // 
      this.textBoxMaxTextLength.Location = new System.Drawing.Point(244, 450);
      this.textBoxMaxTextLength.MaxLength = 4;
      this.textBoxMaxTextLength.Name = "textBoxMaxTextLength";
      this.textBoxMaxTextLength.Size = new System.Drawing.Size(44, 20);
      this.textBoxMaxTextLength.TabIndex = 9;
      this.textBoxMaxTextLength.Leave += new System.EventHandler(this.textBoxMaxTextLength_Leave);
      // 
      // buttonClose
      // 
      this.buttonClose.Location = new System.Drawing.Point(333, 556);
      this.buttonClose.Name = "buttonClose";
      this.buttonClose.Size = new System.Drawing.Size(86, 23);
      this.buttonClose.TabIndex = 14;
      this.buttonClose.Text = "Stäng";
      this.buttonClose.UseVisualStyleBackColor = true;
      this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
      // 
      // groupBoxCount
      // 
      this.groupBoxCount.Controls.Add(this.textBoxCountLabels);
      this.groupBoxCount.Controls.Add(this.labelCountLabels);
      this.groupBoxCount.Controls.Add(this.textBoxCountSheets);
      this.groupBoxCount.Controls.Add(this.labelCountDocuments);
      this.groupBoxCount.Location = new System.Drawing.Point(15, 500);
      this.groupBoxCount.Name = "groupBoxCount";
      this.groupBoxCount.Size = new System.Drawing.Size(402, 48);
      this.groupBoxCount.TabIndex = 11;
      this.groupBoxCount.TabStop = false;
      this.groupBoxCount.Text = "Beräknat antal med nuvarande inställningar";
      // 
      // textBoxCountLabels
      // 
      this.textBoxCountLabels.Enabled = false;
      this.textBoxCountLabels.Location = new System.Drawing.Point(315, 19);
      this.textBoxCountLabels.MaxLength = 4;
      this.textBoxCountLabels.Name = "textBoxCountLabels";
      this.textBoxCountLabels.Size = new System.Drawing.Size(72, 20);
      this.textBoxCountLabels.TabIndex = 3;
      // 
      // labelCountLabels
      // 
      this.labelCountLabels.AutoSize = true;
      this.labelCountLabels.Location = new System.Drawing.Point(212, 22);
      this.labelCountLabels.Name = "labelCountLabels";
      this.labelCountLabels.Size = new System.Drawing.Size(46, 13);
      this.labelCountLabels.TabIndex = 2;
      this.labelCountLabels.Text = "Etiketter";
      // 
      // textBoxCountSheets
      // 
      this.textBoxCountSheets.Enabled = false;
      this.textBoxCountSheets.Location = new System.Drawing.Point(112, 19);
      this.textBoxCountSheets.MaxLength = 4;
      this.textBoxCountSheets.Name = "textBoxCountSheets";
      this.textBoxCountSheets.Size = new System.Drawing.Size(72, 20);
      this.textBoxCountSheets.TabIndex = 1;
      // 
      // labelCountDocuments
      // 
      this.labelCountDocuments.AutoSize = true;
      this.labelCountDocuments.Location = new System.Drawing.Point(9, 22);
      this.labelCountDocuments.Name = "labelCountDocuments";
      this.labelCountDocuments.Size = new System.Drawing.Size(23, 13);
      this.labelCountDocuments.TabIndex = 0;
      this.labelCountDocuments.Text = "Ark";
      // 
      // checkBoxAutoDecreaseSize
      // 
      this.checkBoxAutoDecreaseSize.AutoSize = true;
      this.checkBoxAutoDecreaseSize.Location = new System.Drawing.Point(15, 475);
      this.checkBoxAutoDecreaseSize.Name = "checkBoxAutoDecreaseSize";
      this.checkBoxAutoDecreaseSize.Size = new System.Drawing.Size(203, 17);
      this.checkBoxAutoDecreaseSize.TabIndex = 10;
      this.checkBoxAutoDecreaseSize.Text = "Förminska typsnittstorleken vid behov";
      this.checkBoxAutoDecreaseSize.UseVisualStyleBackColor = true;
      // 
      // PrintCustomerLabels
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(431, 593);
      this.Controls.Add(this.checkBoxAutoDecreaseSize);
      this.Controls.Add(this.groupBoxCount);
      this.Controls.Add(this.buttonClose);
      this.Controls.Add(this.textBoxMaxTextLength);
      this.Controls.Add(this.checkBoxMaxTextLength);
      this.Controls.Add(this.groupBoxStart);
      this.Controls.Add(this.groupBoxDocumentSize);
      this.Controls.Add(this.groupBoxNumberOfLabels);
      this.Controls.Add(this.groupBoxLabel);
      this.Controls.Add(this.groupBoxDocument);
      this.Controls.Add(this.radioButtonNotDistinct);
      this.Controls.Add(this.radioButtonDistinct);
      this.Controls.Add(this.labelPrintLabel);
      this.Controls.Add(this.comboBoxPrintLabel);
      this.Controls.Add(this.buttonPreview);
      this.Controls.Add(this.buttonPrint);
      this.MaximizeBox = false;
      this.MaximumSize = new System.Drawing.Size(447, 631);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(447, 631);
      this.Name = "PrintCustomerLabels";
      this.ShowIcon = false;
      this.Text = "Skriv ut etiketter";
      this.Activated += new System.EventHandler(this.PrintLabel_Activated);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrintLabel_FormClosing);
      this.Load += new System.EventHandler(this.PrintLabel_Load);
      this.groupBoxDocument.ResumeLayout(false);
      this.groupBoxDocument.PerformLayout();
      this.groupBoxLabel.ResumeLayout(false);
      this.groupBoxLabel.PerformLayout();
      this.groupBoxNumberOfLabels.ResumeLayout(false);
      this.groupBoxNumberOfLabels.PerformLayout();
      this.groupBoxDocumentSize.ResumeLayout(false);
      this.groupBoxDocumentSize.PerformLayout();
      this.groupBoxStart.ResumeLayout(false);
      this.groupBoxStart.PerformLayout();
      this.groupBoxCount.ResumeLayout(false);
      this.groupBoxCount.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
  }
}
