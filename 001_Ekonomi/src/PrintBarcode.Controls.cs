/*
 * Builds a fixed-size tool window of labelled inputs for a barcode's type, text, rotation,
 * position, label, font, colours and error display. Every control and dialog is a public field, so
 * Print can fill, wire and read them directly. A user's close only hides the window, so one
 * instance can be shown again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The window in which Print sets the selected barcode object: type, text, rotation, position,
    /// label, colours, font and what an invalid text shows. Print wires these controls and reads them.
    /// </summary>
    public partial class PrintBarcode : Form
    {
        public Label labelType;
        public ComboBox comboBoxType;
        public Label labelText;
        public TextBox textBox;
        public Label labelRotation;
        public ComboBox comboBoxRotation;
        public Label labelPosition;
        public ComboBox comboBoxPosition;
        public CheckBox checkBoxLabel;
        public ComboBox comboBoxLabelPosition;
        public Button buttonFont;
        public Button buttonColor;
        public Button buttonBackColor;
        public RadioButton radioButtonErrorEmpty;
        public RadioButton radioButtonErrorGeneric;
        public RadioButton radioButtonErrorMessage;
        public ColorDialog colorDialog;
        public FontDialog fontDialog;

        public PrintBarcode()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Places each control at fixed coordinates in a 360 by 360 client area. Layout is
        /// suspended while the controls are added, so it is computed once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            labelType = new Label();
            comboBoxType = new ComboBox();
            labelText = new Label();
            textBox = new TextBox();
            labelRotation = new Label();
            comboBoxRotation = new ComboBox();
            labelPosition = new Label();
            comboBoxPosition = new ComboBox();
            checkBoxLabel = new CheckBox();
            comboBoxLabelPosition = new ComboBox();
            buttonFont = new Button();
            buttonColor = new Button();
            buttonBackColor = new Button();
            radioButtonErrorEmpty = new RadioButton();
            radioButtonErrorGeneric = new RadioButton();
            radioButtonErrorMessage = new RadioButton();
            colorDialog = new ColorDialog();
            fontDialog = new FontDialog();
            SuspendLayout();
            labelType.Name = "labelType";
            labelType.Location = new Point(12, 15);
            labelType.AutoSize = true;
            labelType.Text = "Typ";
            Controls.Add(labelType);
            comboBoxType.Name = "comboBoxType";
            comboBoxType.Location = new Point(180, 12);
            comboBoxType.Size = new Size(160, 21);
            comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            Controls.Add(comboBoxType);
            labelText.Name = "labelText";
            labelText.Location = new Point(12, 43);
            labelText.AutoSize = true;
            labelText.Text = "Text";
            Controls.Add(labelText);
            textBox.Name = "textBox";
            textBox.Location = new Point(180, 40);
            textBox.Size = new Size(160, 21);
            Controls.Add(textBox);
            labelRotation.Name = "labelRotation";
            labelRotation.Location = new Point(12, 71);
            labelRotation.AutoSize = true;
            labelRotation.Text = "Rotation";
            Controls.Add(labelRotation);
            comboBoxRotation.Name = "comboBoxRotation";
            comboBoxRotation.Location = new Point(180, 68);
            comboBoxRotation.Size = new Size(160, 21);
            comboBoxRotation.DropDownStyle = ComboBoxStyle.DropDownList;
            Controls.Add(comboBoxRotation);
            labelPosition.Name = "labelPosition";
            labelPosition.Location = new Point(12, 99);
            labelPosition.AutoSize = true;
            labelPosition.Text = "Position";
            Controls.Add(labelPosition);
            comboBoxPosition.Name = "comboBoxPosition";
            comboBoxPosition.Location = new Point(180, 96);
            comboBoxPosition.Size = new Size(160, 21);
            comboBoxPosition.DropDownStyle = ComboBoxStyle.DropDownList;
            Controls.Add(comboBoxPosition);
            checkBoxLabel.Name = "checkBoxLabel";
            checkBoxLabel.Location = new Point(12, 124);
            checkBoxLabel.Size = new Size(160, 21);
            checkBoxLabel.Text = "Etikett";
            Controls.Add(checkBoxLabel);
            comboBoxLabelPosition.Name = "comboBoxLabelPosition";
            comboBoxLabelPosition.Location = new Point(180, 152);
            comboBoxLabelPosition.Size = new Size(160, 21);
            comboBoxLabelPosition.DropDownStyle = ComboBoxStyle.DropDownList;
            Controls.Add(comboBoxLabelPosition);
            buttonFont.Name = "buttonFont";
            buttonFont.Location = new Point(12, 180);
            buttonFont.Size = new Size(120, 23);
            buttonFont.Text = "Teckensnitt";
            Controls.Add(buttonFont);
            buttonColor.Name = "buttonColor";
            buttonColor.Location = new Point(12, 208);
            buttonColor.Size = new Size(120, 23);
            buttonColor.Text = "Färg";
            Controls.Add(buttonColor);
            buttonBackColor.Name = "buttonBackColor";
            buttonBackColor.Location = new Point(12, 236);
            buttonBackColor.Size = new Size(120, 23);
            buttonBackColor.Text = "Bakgrundsfärg";
            Controls.Add(buttonBackColor);
            radioButtonErrorEmpty.Name = "radioButtonErrorEmpty";
            radioButtonErrorEmpty.Location = new Point(12, 264);
            radioButtonErrorEmpty.Size = new Size(160, 21);
            radioButtonErrorEmpty.Text = "Tom vid fel";
            Controls.Add(radioButtonErrorEmpty);
            radioButtonErrorGeneric.Name = "radioButtonErrorGeneric";
            radioButtonErrorGeneric.Location = new Point(12, 292);
            radioButtonErrorGeneric.Size = new Size(160, 21);
            radioButtonErrorGeneric.Text = "Exempeldata vid fel";
            Controls.Add(radioButtonErrorGeneric);
            radioButtonErrorMessage.Name = "radioButtonErrorMessage";
            radioButtonErrorMessage.Location = new Point(12, 320);
            radioButtonErrorMessage.Size = new Size(160, 21);
            radioButtonErrorMessage.Text = "Felmeddelande vid fel";
            Controls.Add(radioButtonErrorMessage);
            ClientSize = new Size(360, 360);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = "PrintBarcode";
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
            // Only a user's close is cancelled. Closes for other reasons, such as shutdown, still
            // go ahead, after the window has been hidden.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }

        /// <summary>
        /// The language Form1 chooses for the program; DeclareCommonParameters' texts follow it.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            this.selectedLanguage = selectedLanguage;
        }

    }
}
