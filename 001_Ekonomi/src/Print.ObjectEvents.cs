/*
 * Pushes edits from the property controls into the selected entry of printObject, indexed by
 * SelectedObject.ArrayNumber, and then redraws the preview through CreateGraphics. Most editing
 * handlers call Backup on the selected index before changing it. They also read the shared
 * propertyChanged flag to decide whether to commit a value or redraw. The file also writes the
 * whole template through a BinaryWriter in a fixed field order, and opens a template by clearing
 * the current state and reloading it. It reorders objects inside the array while keeping the
 * indices in undoArrayNumber pointed at the objects that moved. User-facing text is chosen by
 * selectedLanguage, and any unlisted code falls through to a last, default branch.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Print : Form
    {
        /// <summary>
        /// Commits the Y text box when focus leaves it. The text is parsed as a 16-bit number, and
        /// bad input is replaced by the stored value. The result is clamped so the object starts at
        /// least 10 units above the bottom of the full multi-page canvas, and the preview is
        /// redrawn when propertyChanged is set.
        /// </summary>
        private void maskedTextBoxPositionY_Leave(object sender, EventArgs e)
        {
            bool toggle = true;
            // Backup runs before the text is parsed, so the snapshot is taken even when the input
            // is then rejected and restored.
            Backup(SelectedObject.ArrayNumber);
            int canvasHeight;
            short number;
            short canvasHeightShort;
            try
            {
                // Convert.ToInt16 throws on empty text, on non-digits and on values outside -32768
                // to 32767, and every one of these cases lands in the catch below.
                number = Convert.ToInt16(maskedTextBoxPositionY.Text);
            }
            catch(Exception)
            {
                // Rejected input is overwritten with the object's current Y and the handler
                // returns, so the box never keeps text that differs from the model and no redraw
                // happens.
                short _yValue = printObject[SelectedObject.ArrayNumber].Y;
                maskedTextBoxPositionY.Text = _yValue.ToString();
                return;
            }

            // The vertical limit spans all pages stacked, because only the height is multiplied by
            // the page count: 2 pages with intTemplateY 1100 give a canvas of 2200.
            canvasHeight = intNumberPages * intTemplateY;
            // With a 2200 canvas, typing 2195 gives 2205 > 2200, so Y is stored as 2190 and the
            // box is rewritten to show it. Typing 2190 gives exactly 2200 and is stored as typed.
            // Only the upper bound is checked here.
            if (number + 10 > canvasHeight)
            {
                printObject[SelectedObject.ArrayNumber].Y = Convert.ToInt16(canvasHeight - 10);
                canvasHeightShort = printObject[SelectedObject.ArrayNumber].Y;
                maskedTextBoxPositionY.Text = canvasHeightShort.ToString();
            }
            else
            {
                printObject[SelectedObject.ArrayNumber].Y = number;
            }

            // propertyChanged is shared form state, and the redraw is skipped while it is false
            // even though Y was already stored.
            if (propertyChanged == toggle)
            {
                CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
            }
        }

        /// <summary>
        /// Follows the same flow as the Y handler. The limit is a single template width, because
        /// the page count is not applied horizontally.
        /// </summary>
        private void maskedTextBoxPositionX_Leave(object sender, EventArgs e)
        {
            bool toggle = true;
            Backup(SelectedObject.ArrayNumber);
            int canvasWidth;
            short _Number;
            short canvasWidthShort;
            try
            {
                _Number = Convert.ToInt16(maskedTextBoxPositionX.Text);
            }
            catch(Exception)
            {
                short _xValue = printObject[SelectedObject.ArrayNumber].X;
                maskedTextBoxPositionX.Text = _xValue.ToString();
                return;
            }

            canvasWidth = intTemplateX;
            // Example: with intTemplateX 800, typing 795 stores 790 and rewrites the box to 790,
            // while any value of 790 or less is stored as typed.
            if (_Number + 10 > canvasWidth)
            {
                printObject[SelectedObject.ArrayNumber].X = Convert.ToInt16(canvasWidth - 10);
                canvasWidthShort = printObject[SelectedObject.ArrayNumber].X;
                maskedTextBoxPositionX.Text = canvasWidthShort.ToString();
            }
            else
            {
                printObject[SelectedObject.ArrayNumber].X = _Number;
            }

            if (propertyChanged == toggle)
            {
                CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
            }
        }

        /// <summary>
        /// Recolors the whole text of the selected object. It updates both TextColor and the stored
        /// RTF so that drawing from either one shows the new color.
        /// </summary>
        private void buttonTextColor_Click(object sender, EventArgs e)
        {
            // Seeding the dialog with the current color is best effort. Any failure is swallowed,
            // and the dialog keeps whatever color it showed last.
            try
            {
                colorDialog.Color = printObject[SelectedObject.ArrayNumber].TextColor;
            }
            catch(Exception)
            {
            }
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                // The snapshot is taken only after the user confirms, so a cancelled dialog leaves
                // no backup.
                Backup(SelectedObject.ArrayNumber);
                Color _thisColor = colorDialog.Color;
                printObject[SelectedObject.ArrayNumber].TextColor = _thisColor;
                // Selecting all text before setting SelectionColor applies the color to every run
                // in the RTF, not just the part the user had selected.
                richTextBoxText.SelectAll();
                Color _thisColor_1 = colorDialog.Color;
                richTextBoxText.SelectionColor = _thisColor_1;
                // The recolored RTF is saved to the object and then loaded back into the box, so
                // the control and the stored TextRtf hold the same markup.
                printObject[SelectedObject.ArrayNumber].TextRtf = richTextBoxText.Rtf;
                richTextBoxText.Rtf = printObject[SelectedObject.ArrayNumber].TextRtf;
                templateChanged = true;
            }
            // The preview is redrawn whether the dialog was accepted or cancelled.
            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
        }

        /// <summary>
        /// On leaving the text editor, the RTF and plain text are copied to the object only when
        /// propertyChanged is set. The redraw and ValidateText run in every case.
        /// </summary>
        private void richTextBoxText_Leave(object sender, EventArgs e)
        {
            bool toggle = true;

            if (propertyChanged == toggle)
            {
                Backup(SelectedObject.ArrayNumber);
                printObject[SelectedObject.ArrayNumber].TextRtf = richTextBoxText.Rtf;
                printObject[SelectedObject.ArrayNumber].Text = richTextBoxText.Text;
            }

            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
            ValidateText();
        }

        private void richTextBoxText_Enter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Remembers the caret position and selection length of the text editor in shared fields.
        /// </summary>
        private void richTextBoxText_SelectionChanged(object sender, EventArgs e)
        {
            bool toggle = true;
            // Only changes made while the editor has focus are recorded. The SelectAll calls from
            // the color and font buttons therefore don't replace the saved selectedStart and
            // selectedLength. Positions above 32767 make Convert.ToInt16 throw.
            if (richTextBoxText.Focused == toggle)
            {
                selectedStart = Convert.ToInt16(richTextBoxText.SelectionStart);
                selectedLength = Convert.ToInt16(richTextBoxText.SelectionLength);
            }
        }

        /// <summary>
        /// Applies a font picked in the font dialog to the whole text of the selected object, in
        /// the same way the text color handler applies a color.
        /// </summary>
        private void buttonTextFont_Click(object sender, EventArgs e)
        {
            try
            {
                // The dialog starts from the object's own font when that can be read.
                fontDialogText.Font = printObject[SelectedObject.ArrayNumber].Font;
            }
            catch(Exception)
            {
                try
                {
                    // The fallback places the caret at the start of the editor so that
                    // SelectionFont reports the font of the first character. If that also fails,
                    // the dialog keeps its last font.
                    richTextBoxText.Select(0, 0);
                    fontDialogText.Font = richTextBoxText.SelectionFont;
                }
                catch(Exception)
                {
                }
            }
            try
            {
                if (fontDialogText.ShowDialog() == DialogResult.OK)
                {
                    // Backup runs only after OK, so a cancelled dialog changes nothing and takes
                    // no snapshot.
                    Backup(SelectedObject.ArrayNumber);
                    printObject[SelectedObject.ArrayNumber].Font = fontDialogText.Font;
                    // Uses the same select-all, apply, store and reload sequence as the color
                    // handler, so every run in the stored TextRtf carries the new font.
                    richTextBoxText.SelectAll();
                    richTextBoxText.SelectionFont = fontDialogText.Font;
                    printObject[SelectedObject.ArrayNumber].TextRtf = richTextBoxText.Rtf;
                    richTextBoxText.Rtf = printObject[SelectedObject.ArrayNumber].TextRtf;
                    templateChanged = true;
                }
            }
            catch(Exception fontDialogException)
            {
                string strFontErrorMessage;
                // The exception text is lower-cased and searched for "truefont" or "true font". A
                // match selects the message that asks the user to check the font type; otherwise
                // the generic one is used. Both messages append the exception text after a blank
                // line.
                if (!fontDialogException.Message.ToLower().Contains("truefont") && !fontDialogException.Message.ToLower().Contains("true font"))
                {
                    // Language codes are compared exactly, so "EN" or any code other than the four
                    // listed falls through to the last branch.
                    if (selectedLanguage == "en")
                    {
                        strFontErrorMessage = "An error occurred while selecting fonts. More information:" + "\r\n\r\n" + fontDialogException.Message;
                    }
                    else if (selectedLanguage == "no")
                    {
                        strFontErrorMessage = "Det oppsto en feil under valg av skrifter. Mer informasjon:" + "\r\n\r\n" + fontDialogException.Message;
                    }
                    else if (selectedLanguage == "de")
                    {
                        strFontErrorMessage = "Der opstod en fejl under valg af skrifttyper. Flere oplysninger:" + "\r\n\r\n" + fontDialogException.Message;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strFontErrorMessage = "Fonttien valitsemisessa tapahtui virhe. Lisää tietoa:" + "\r\n\r\n" + fontDialogException.Message;
                    }
                    else
                    {
                        strFontErrorMessage = "Ett fel inträffade vid val av font. Mer Information:" + "\r\n\r\n" + fontDialogException.Message;
                    }
                    MessageBox.Show(strFontErrorMessage, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    if (selectedLanguage == "en")
                    {
                        strFontErrorMessage = "An error occurred while selecting fonts. Verify that the selected font is a TrueFont. More information:" + "\r\n\r\n" + fontDialogException.Message;
                    }
                    else if (selectedLanguage == "no")
                    {
                        strFontErrorMessage = "Det oppsto en feil under valg av skrifter. Kontroller at den valgte fonten er en TrueFont. Mer informasjon:" + "\r\n\r\n" + fontDialogException.Message;
                    }
                    else if (selectedLanguage == "de")
                    {
                        strFontErrorMessage = "Der opstod en fejl under valg af skrifttyper. Kontroller, at den valgte skrifttype er en TrueFont. Flere oplysninger:" + "\r\n\r\n" + fontDialogException.Message;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strFontErrorMessage = "Fonttien valitsemisessa tapahtui virhe. Varmista, että valittu fontti on TrueFont. Lisää tietoa:" + "\r\n\r\n" + fontDialogException.Message;
                    }
                    else
                    {
                        strFontErrorMessage = "Ett fel inträffade vid val av typsnitt. Kontrollera att vald typsnittet är en TrueFont. Mer Information:" + "\r\n\r\n" + fontDialogException.Message;
                    }
                    MessageBox.Show(strFontErrorMessage, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Redraws whether the dialog was accepted, cancelled or ended in an error.
            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
        }

        /// <summary>
        /// Menu entry that only opens the save dialog; the actual writing happens in SaveTemplate.
        /// </summary>
        private void toolStripMenuItemSaveAsTemplate_Click(object sender, EventArgs e)
        {
            SaveTemplateDialog();
        }

        /// <summary>
        /// Sets the save dialog's filter and title for the current language, then passes a
        /// confirmed name to SaveTemplate.
        /// </summary>
        private void SaveTemplateDialog()
        {
            if (selectedLanguage == "en")
            {
                saveFileDialog.Filter = "Template|*.eet";
                saveFileDialog.Title = "Save template";
            }
            else if (selectedLanguage == "no")
            {
                saveFileDialog.Filter = "Utskriftsmal|*.txt";
                saveFileDialog.Title = "Lagre utskriftsmal";
            }
            else if (selectedLanguage == "de")
            {
                saveFileDialog.Filter = "Udskriftsskabelon|*.eet";
                saveFileDialog.Title = "Gem udskriftsskabelon";
            }
            else if (selectedLanguage == "fi")
            {
                saveFileDialog.Filter = "Tulostusmalli|*.eet";
                saveFileDialog.Title = "Tallenna tulostusmalli";
            }
            else
            {
                saveFileDialog.Filter = "Utskriftsmall|*.eet";
                saveFileDialog.Title = "Spara mall";
            }
            try
            {
                // The name of the current file, without folder or extension, is offered as the
                // default. If the stored path can't be parsed, the box starts empty.
                saveFileDialog.FileName = System.IO.Path.GetFileNameWithoutExtension(strCurrentFileName);
            }
            catch(Exception)
            {
                saveFileDialog.FileName = "";
            }
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // An empty name after OK is rejected with a fixed English message, and nothing is
                // written.
                if (string.IsNullOrEmpty(saveFileDialog.FileName))
                {
                    MessageBox.Show("Invalid filename.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    SaveTemplate(saveFileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Writes the whole template to fileName. Every value goes through
        /// BinaryWriter.Write(string), which writes a length-prefixed UTF-8 string, so numbers and
        /// booleans are stored as their ToString text rather than as binary values. The field order
        /// below is the file layout, and LoadTemplate must read the fields in the same order.
        /// </summary>
        private void SaveTemplate(string fileName)
        {
            bool toggle = true;
            // templateChanged is cleared before the write is attempted.
            templateChanged = false;
            // Moving focus to the panel makes a focused edit box raise its Leave event, so its
            // pending value reaches printObject before the objects are written.
            panelGraphics.Focus();

            System.IO.BinaryWriter bw;
            short intY;
            short intX;
            string strErrorMessage;
            int i;
            int j;
            byte[] bytArray;

            System.IO.FileStream fs = null;
            try
            {
                // FileMode.Create replaces any existing file with the same name.
                fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
                bw = new System.IO.BinaryWriter(fs);
                // A format tag is written first, ahead of every other field.
                bw.Write("PrintTemplate011");
                int intBarcodePosition1, intBarcodePosition2;
                bool _BarcodeErrorEmpty, _BarcodeErrorGeneric, _BarcodeErrorMessage;
                int _IDVisible, _IDNotVisible, _BarcodeRotate;
                short _ExpandCopyMargin, _TextFormatFrom1, _TextFormatFrom2, _TextFormatTo1;
                short _TextFormatTo2, _TextFormatChange1, _TextFormatChange2, _FirstPageAdd, _FirstPageMax, _FirstPageY;
                short _NextPageAdd, _NextPageMax, _NextPageStartY, _NextPageY, _Rotate;
                bool _Circle, _SumIsNotZero, _SumIsNotZeroReplace, _Move, _Expand, _OnePage, _Exact, _CopyText, _ExpandCopy;
                short _MoveY;
                float _FontSize, _BarcodeFontSize, _LineWidth;
                bool _Active, _BarcodeIncludeLabel, _HasImage, _Rectangle, _FormatTextCapitals, _FormatTextCase, _BillEqualsAgreement, _BillNotEqualsAgreement, _NumberContains, _DoesContain, _DoesntContain, _FormatOCR, _Barcode, _SecondPage;
                int _FormatTextMax, _ID, _ImageLength;
                short _BarcodeBackColorA, _BarcodeBackColorB, _BarcodeBackColorG, _BarcodeBackColorR, _BarcodeForeColorA, _BarcodeForeColorB, _BarcodeForeColorG, _BarcodeForeColorR, _BarcodeFontUnit, _Height, _PrintObjectType, _RectangleSmoothing, _PrintObjectVAlignment, _PrintObjectHAlignment, _Priority, _TextColorA, _TextColorB, _TextColorG, _TextColorR, _TextIndex, _Width;
                short _GraphicsColorA, _GraphicsColorB, _GraphicsColorG, _GraphicsColorR, _X, _Y, _FontStyle, _ArrayNumber;
                short _NumberPages = intNumberPages;
                // The header continues with the page count, template width and height, the four
                // margin rectangle values and then the eight document title strings, in exactly
                // this order.
                bw.Write(_NumberPages.ToString());

                bw.Write(intTemplateX.ToString());
                bw.Write(intTemplateY.ToString());

                bw.Write(rectangleMargin.X.ToString());
                bw.Write(rectangleMargin.Y.ToString());
                bw.Write(rectangleMargin.Width.ToString());
                bw.Write(rectangleMargin.Height.ToString());

                bw.Write(strDocumentTitleBill);
                bw.Write(strDocumentTitleBillRemind);
                bw.Write(strDocumentTitleCreditBill);
                bw.Write(strDocumentTitleLastBill);
                bw.Write(strDocumentTitleCustomer);
                bw.Write(strDocumentTitleAgreement);
                bw.Write(strDocumentTitleCancelConfirm);
                bw.Write(strDocumentTitleOffer);

                // The object count is the index of the first inactive slot plus one, so that
                // inactive slot is written as a record too. Example: slots 0 to 2 active and slot
                // 3 inactive give a count of 4 and records for slots 0 to 3.
                _ArrayNumber = 0;
                for (i = 0; i < printObject.Length; i++)
                {
                    if (!printObject[i].GetActive())
                    {
                        _ArrayNumber = Convert.ToInt16(i + 1);
                        break;
                    }
                }
                bw.Write(_ArrayNumber.ToString());

                for (i = 0; i < _ArrayNumber; i++)
                {
                    _Active = printObject[i].GetActive();
                    bw.Write(_Active.ToString());

                    bw.Write(printObject[i].Font.Name);
                    _FontSize = printObject[i].Font.Size;
                    // float.ToString uses the current culture's decimal separator, so a size of
                    // 10.5 can be written as "10,5". The text must be parsed back under a matching
                    // culture.
                    bw.Write(_FontSize.ToString());
                    // Only one style flag is kept: the first of Bold 1, Italic 2, Underline 3 and
                    // Strikeout 4 that is set, otherwise 0. A bold italic font is therefore saved
                    // as 1.
                    if (printObject[i].Font.Bold == toggle)
                    {
                        _FontStyle = 1;
                    }
                    else if (printObject[i].Font.Italic == toggle)
                    {
                        _FontStyle = 2;
                    }
                    else if (printObject[i].Font.Underline == toggle)
                    {
                        _FontStyle = 3;
                    }
                    else if (printObject[i].Font.Strikeout == toggle)
                    {
                        _FontStyle = 4;
                    }
                    else
                    {
                        _FontStyle = 0;
                    }
                    bw.Write(_FontStyle.ToString());
                    // Each color is written as four separate numbers in A, R, G, B order, each in
                    // the range 0 to 255.
                    _GraphicsColorA = Convert.ToInt16(printObject[i].GraphicsColor.A);
                    bw.Write(_GraphicsColorA.ToString());
                    _GraphicsColorR = Convert.ToInt16(printObject[i].GraphicsColor.R);
                    bw.Write(_GraphicsColorR.ToString());
                    _GraphicsColorG = Convert.ToInt16(printObject[i].GraphicsColor.G);
                    bw.Write(_GraphicsColorG.ToString());
                    _GraphicsColorB = Convert.ToInt16(printObject[i].GraphicsColor.B);
                    bw.Write(_GraphicsColorB.ToString());
                    _TextColorA = Convert.ToInt16(printObject[i].TextColor.A);
                    bw.Write(_TextColorA.ToString());
                    _TextColorR = Convert.ToInt16(printObject[i].TextColor.R);
                    bw.Write(_TextColorR.ToString());
                    _TextColorG = Convert.ToInt16(printObject[i].TextColor.G);
                    bw.Write(_TextColorG.ToString());
                    _TextColorB = Convert.ToInt16(printObject[i].TextColor.B);
                    bw.Write(_TextColorB.ToString());
                    _HasImage = printObject[i].HasImage;
                    bw.Write(_HasImage.ToString());
                    _Height = printObject[i].Height;
                    bw.Write(_Height.ToString());
                    _Rectangle = printObject[i].Rectangle;
                    bw.Write(_Rectangle.ToString());
                    _RectangleSmoothing = printObject[i].RectangleSmoothing;
                    bw.Write(_RectangleSmoothing.ToString());
                    // BinaryWriter.Write(string) throws on null, so TextRtf and Text must be set
                    // on every written record, including the trailing inactive one.
                    bw.Write(printObject[i].TextRtf);
                    bw.Write(printObject[i].Text);
                    _TextIndex = printObject[i].TextIndex;
                    bw.Write(_TextIndex.ToString());
                    _PrintObjectType = Convert.ToInt16(printObject[i].Type);
                    bw.Write(_PrintObjectType.ToString());
                    _Width = printObject[i].Width;
                    bw.Write(_Width.ToString());
                    _X = printObject[i].X;
                    bw.Write(_X.ToString());
                    _Y = printObject[i].Y;
                    bw.Write(_Y.ToString());
                    _LineWidth = printObject[i].LineWidth;
                    bw.Write(_LineWidth.ToString());
                    // Alignments are encoded as Near 0, Center 1 and Far 2. An alignment holds one
                    // value, so at most one of the three additions adds anything. The vertical
                    // code is written before the horizontal one.
                    intX = 0;
                    intY = 0;
                    intY = Convert.ToInt16(intY + (printObject[i].TextStringFormat.LineAlignment == StringAlignment.Near ? (0) : (0)));
                    intY = Convert.ToInt16(intY + (printObject[i].TextStringFormat.LineAlignment == StringAlignment.Center ? (1) : (0)));
                    intY = Convert.ToInt16(intY + (printObject[i].TextStringFormat.LineAlignment == StringAlignment.Far ? (2) : (0)));
                    intX = Convert.ToInt16(intX + (printObject[i].TextStringFormat.Alignment == StringAlignment.Near ? (0) : (0)));
                    intX = Convert.ToInt16(intX + (printObject[i].TextStringFormat.Alignment == StringAlignment.Center ? (1) : (0)));
                    intX = Convert.ToInt16(intX + (printObject[i].TextStringFormat.Alignment == StringAlignment.Far ? (2) : (0)));
                    _PrintObjectVAlignment = intY;
                    bw.Write(_PrintObjectVAlignment.ToString());
                    _PrintObjectHAlignment = intX;
                    bw.Write(_PrintObjectHAlignment.ToString());
                    _Priority = printObject[i].Priority;
                    bw.Write(_Priority.ToString());
                    _FormatTextCapitals = printObject[i].FormatTextCapitals;
                    bw.Write(_FormatTextCapitals.ToString());
                    _FormatTextCase = printObject[i].FormatTextCase;
                    bw.Write(_FormatTextCase.ToString());
                    _FormatTextMax = printObject[i].FormatTextMax;
                    bw.Write(_FormatTextMax.ToString());
                    _BillEqualsAgreement = printObject[i].BillEqualsAgreement;
                    bw.Write(_BillEqualsAgreement.ToString());
                    _BillNotEqualsAgreement = printObject[i].BillNotEqualsAgreement;
                    bw.Write(_BillNotEqualsAgreement.ToString());
                    _NumberContains = printObject[i].NumberContains;
                    bw.Write(_NumberContains.ToString());
                    bw.Write(printObject[i].NumberContainsText);
                    _DoesContain = printObject[i].DoesContain;
                    bw.Write(_DoesContain.ToString());
                    bw.Write(printObject[i].DoesContainText);
                    _DoesntContain = printObject[i].DoesntContain;
                    bw.Write(_DoesntContain.ToString());
                    bw.Write(printObject[i].DoesntContainText);
                    _FormatOCR = printObject[i].FormatOCR;
                    bw.Write(_FormatOCR.ToString());
                    _Move = printObject[i].Move;
                    bw.Write(_Move.ToString());
                    _Expand = printObject[i].Expand;
                    bw.Write(_Expand.ToString());
                    _OnePage = printObject[i].OnePage;
                    bw.Write(_OnePage.ToString());
                    _Exact = printObject[i].Exact;
                    bw.Write(_Exact.ToString());
                    _MoveY = printObject[i].MoveY;
                    bw.Write(_MoveY.ToString());
                    _CopyText = printObject[i].CopyText;
                    bw.Write(_CopyText.ToString());
                    _ExpandCopy = printObject[i].ExpandCopy;
                    bw.Write(_ExpandCopy.ToString());
                    _ExpandCopyMargin = printObject[i].ExpandCopyMargin;
                    bw.Write(_ExpandCopyMargin.ToString());
                    _TextFormatFrom1 = printObject[i].TextFormatFrom1;
                    bw.Write(_TextFormatFrom1.ToString());
                    _TextFormatFrom2 = printObject[i].TextFormatFrom2;
                    bw.Write(_TextFormatFrom2.ToString());
                    _TextFormatTo1 = printObject[i].TextFormatTo1;
                    bw.Write(_TextFormatTo1.ToString());
                    _TextFormatTo2 = printObject[i].TextFormatTo2;
                    bw.Write(_TextFormatTo2.ToString());
                    _TextFormatChange1 = printObject[i].TextFormatChange1;
                    bw.Write(_TextFormatChange1.ToString());
                    _TextFormatChange2 = printObject[i].TextFormatChange2;
                    bw.Write(_TextFormatChange2.ToString());
                    _FirstPageAdd = printObject[i].FirstPageAdd;
                    bw.Write(_FirstPageAdd.ToString());
                    _FirstPageMax = printObject[i].FirstPageMax;
                    bw.Write(_FirstPageMax.ToString());
                    _FirstPageY = printObject[i].FirstPageY;
                    bw.Write(_FirstPageY.ToString());
                    _NextPageAdd = printObject[i].NextPageAdd;
                    bw.Write(_NextPageAdd.ToString());
                    _NextPageMax = printObject[i].NextPageMax;
                    bw.Write(_NextPageMax.ToString());
                    _NextPageStartY = printObject[i].NextPageStartY;
                    bw.Write(_NextPageStartY.ToString());
                    _NextPageY = printObject[i].NextPageY;
                    bw.Write(_NextPageY.ToString());
                    // The image block exists only when HasImage is true. It holds the length as
                    // text, followed by the raw BMP bytes. Write(byte[]) adds no prefix of its
                    // own, so a reader must check the HasImage value written earlier in the record
                    // and then read the length before the bytes.
                    if (printObject[i].HasImage == toggle)
                    {
                        System.IO.MemoryStream ms = new System.IO.MemoryStream();
                        // Saving as BMP stores an uncompressed copy, whatever format the source
                        // image had.
                        printObject[i].Image.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
                        bytArray = null;
                        bytArray = ms.ToArray();

                        _ImageLength = bytArray.Length;
                        bw.Write(_ImageLength.ToString());
                        bw.Write(bytArray);
                    }
                    _Circle = printObject[i].Circle;
                    bw.Write(_Circle.ToString());
                    _Rotate = printObject[i].Rotate;
                    bw.Write(_Rotate.ToString());
                    _SecondPage = printObject[i].SecondPage;
                    bw.Write(_SecondPage.ToString());
                    _SumIsNotZero = printObject[i].SumIsNotZero;
                    bw.Write(_SumIsNotZero.ToString());
                    _SumIsNotZeroReplace = printObject[i].SumIsNotZeroReplace;
                    bw.Write(_SumIsNotZeroReplace.ToString());
                    bw.Write(printObject[i].SumIsNotZeroReplaceText);
                    _ID = printObject[i].ID;
                    bw.Write(_ID.ToString());
                    _IDVisible = printObject[i].IDVisible;
                    bw.Write(_IDVisible.ToString());
                    _IDNotVisible = printObject[i].IDNotVisible;
                    bw.Write(_IDNotVisible.ToString());
                    _Barcode = printObject[i].Barcode;
                    bw.Write(_Barcode.ToString());

                    // The barcode type is stored as the text that GetBarcodeString returns for it.
                    bw.Write(GetBarcodeString(printObject[i].BarcodeType));

                    bw.Write(printObject[i].BarcodeFont.Name);
                    _BarcodeFontSize = printObject[i].BarcodeFont.Size;
                    bw.Write(_BarcodeFontSize.ToString());
                    // Uses the same single-flag style code as the text font. It is written through
                    // _BarcodeFontUnit, which at this point holds that style code.
                    if (printObject[i].BarcodeFont.Bold == toggle)
                    {
                        _FontStyle = 1;
                    }
                    else if (printObject[i].BarcodeFont.Italic == toggle)
                    {
                        _FontStyle = 2;
                    }
                    else if (printObject[i].BarcodeFont.Underline == toggle)
                    {
                        _FontStyle = 3;
                    }
                    else if (printObject[i].BarcodeFont.Strikeout == toggle)
                    {
                        _FontStyle = 4;
                    }
                    else
                    {
                        _FontStyle = 0;
                    }
                    _BarcodeFontUnit = _FontStyle;
                    bw.Write(_BarcodeFontUnit.ToString());
                    _BarcodeIncludeLabel = printObject[i].BarcodeIncludeLabel;
                    bw.Write(_BarcodeIncludeLabel.ToString());

                    // The fore and back colors follow the same A, R, G, B number layout as the
                    // other colors.
                    _BarcodeForeColorA = Convert.ToInt16(printObject[i].BarcodeForeColor.A);
                    bw.Write(_BarcodeForeColorA.ToString());
                    _BarcodeForeColorR = Convert.ToInt16(printObject[i].BarcodeForeColor.R);
                    bw.Write(_BarcodeForeColorR.ToString());
                    _BarcodeForeColorG = Convert.ToInt16(printObject[i].BarcodeForeColor.G);
                    bw.Write(_BarcodeForeColorG.ToString());
                    _BarcodeForeColorB = Convert.ToInt16(printObject[i].BarcodeForeColor.B);
                    bw.Write(_BarcodeForeColorB.ToString());

                    _BarcodeBackColorA = Convert.ToInt16(printObject[i].BarcodeBackColor.A);
                    bw.Write(_BarcodeBackColorA.ToString());
                    _BarcodeBackColorR = Convert.ToInt16(printObject[i].BarcodeBackColor.R);
                    bw.Write(_BarcodeBackColorR.ToString());
                    _BarcodeBackColorG = Convert.ToInt16(printObject[i].BarcodeBackColor.G);
                    bw.Write(_BarcodeBackColorG.ToString());
                    _BarcodeBackColorB = Convert.ToInt16(printObject[i].BarcodeBackColor.B);
                    bw.Write(_BarcodeBackColorB.ToString());

                    _BarcodeRotate = printObject[i].BarcodeRotate;
                    bw.Write(_BarcodeRotate.ToString());
                    // Alignment and label positions are saved as the index of the first
                    // barcodePositions entry whose matching property equals the object's value.
                    // Each index is written only when such an entry is found.
                    for (j = 0; j < barcodePositions.Length; j++)
                    {
                        if (printObject[i].BarcodeAlignmentPositions == barcodePositions[j].BarcodeAlignmentPositions)
                        {
                            intBarcodePosition1 = j;
                            bw.Write(intBarcodePosition1.ToString());
                            break;
                        }
                    }
                    for (j = 0; j < barcodePositions.Length; j++)
                    {
                        if (printObject[i].BarcodeLabelPositions == barcodePositions[j].BarcodeLabelPositions)
                        {
                            intBarcodePosition2 = j;
                            bw.Write(intBarcodePosition2.ToString());
                            break;
                        }
                    }
                    bw.Write(printObject[i].BarcodeText);
                    _BarcodeErrorEmpty = printObject[i].BarcodeErrorEmpty;
                    bw.Write(_BarcodeErrorEmpty.ToString());
                    _BarcodeErrorGeneric = printObject[i].BarcodeErrorGeneric;
                    bw.Write(_BarcodeErrorGeneric.ToString());
                    _BarcodeErrorMessage = printObject[i].BarcodeErrorMessage;
                    bw.Write(_BarcodeErrorMessage.ToString());
                }
                // The current file name changes only after every record has been written without
                // an exception.
                strCurrentFileName = fileName;
                ValidateCurrentFileName();
            }
            catch(Exception saveError)
            {
                // Any failure while creating or writing the file lands here. The message appends
                // the exception text after a blank line, and the stream is closed so the file
                // isn't held open. The finally block may then call Close a second time, which has
                // no further effect.
                strErrorMessage = "";
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "The file could not be saved. Make sure the file is not being used by another program and try again. More information:" + "\r\n\r\n" + saveError.Message;
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "Filen kunne ikke lagres. Bekreft at filen ikke brukes av et annet program, og prøv igjen. Mer informasjon:" + "\r\n\r\n" + saveError.Message;
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "Filen kunne ikke gemmes. Sørg for, at filen ikke bruges af et andet program, og prøv igen. Flere oplysninger:" + "\r\n\r\n" + saveError.Message;
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "Tiedostoa ei voitu tallentaa. Varmista, että jokin toinen ohjelma ei käytä tiedostoa ja yritä uudelleen. Lisää tietoa:" + "\r\n\r\n" + saveError.Message;
                }
                else
                {
                    strErrorMessage = "Filen kunde inte sparas. Kontrollera att filen inte används av ett annat program och försök igen. Mer information:" + "\r\n\r\n" + saveError.Message;
                }
                MessageBox.Show(strErrorMessage, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                fs?.Close();
            }
            finally
            {
                fs?.Close();
            }
        }

        /// <summary>
        /// Opens a template only after AskToSaveChanges allows it. It then rebuilds every view of
        /// the template from the loaded data.
        /// </summary>
        private void toolStripMenuItemOpenTemplate_Click(object sender, EventArgs e)
        {
            if (AskToSaveChanges())
            {
                panelGraphics.Focus();
                if (selectedLanguage == "en")
                {
                    openFileDialog.Filter = "Template|*.eet";
                    openFileDialog.Title = "Open template";
                }
                else if (selectedLanguage == "no")
                {
                    openFileDialog.Filter = "Utskriftsmal|*.txt";
                    openFileDialog.Title = "Åpne utskriftsmal";
                }
                else if (selectedLanguage == "de")
                {
                    openFileDialog.Filter = "Udskriftsskabelon|*.eet";
                    openFileDialog.Title = "Åbne udskriftsskabelon";
                }
                else if (selectedLanguage == "fi")
                {
                    openFileDialog.Filter = "Tulostusmalli|*.eet";
                    openFileDialog.Title = "Avaa tulostusmalli";
                }
                else
                {
                    openFileDialog.Filter = "Utskriftsmall|*.eet";
                    openFileDialog.Title = "Öppna mall";
                }
                // Clearing the name makes the dialog open with no file preselected.
                openFileDialog.FileName = "";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The current template is cleared before the new file is read. The calls after
                    // LoadTemplate then refresh the panel, the graphics, the document properties
                    // and the ID combo boxes from the loaded data.
                    ClearAll();
                    LoadTemplate(openFileDialog.FileName);
                    SetPanel();
                    NewGraphics();
                    CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
                    panelGraphics.Focus();
                    UpdateDocumentProperties();

                    PopulateIDComboBoxes();
                    ResetValues();
                    ValidateCurrentFileName();

                    // Cleared last, so the freshly loaded template counts as unmodified after all
                    // the refresh calls.
                    templateChanged = false;
                }
            }
        }

        /// <summary>
        /// Stores the typed line width. Empty text leaves the width unchanged, and the redraw
        /// depends on propertyChanged.
        /// </summary>
        private void maskedTextBoxLineWidth_Leave(object sender, EventArgs e)
        {
            bool toggle = true;

            if (!string.IsNullOrEmpty(maskedTextBoxLineWidth.Text))
            {
                Backup(SelectedObject.ArrayNumber);
                // The text is parsed as Int16 and widened to float, so the stored width is always
                // a whole number.
                float value = Convert.ToInt16(maskedTextBoxLineWidth.Text);
                printObject[SelectedObject.ArrayNumber].LineWidth = value;
            }

            if (propertyChanged == toggle)
            {
                CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
            }
        }

        /// <summary>
        /// Moves the selected object to slot 0 by shifting every object in front of it up one slot.
        /// Trace with [A, B, C] and C selected: slot 2 gets B, slot 1 gets A, the loop stops at t =
        /// 0, and slot 0 gets C, giving [C, A, B].
        /// </summary>
        private void toolStripMenuItemMoveBack_Click(object sender, EventArgs e)
        {
            int t;
            int i;
            short j, k;
            PrintObject temp = new PrintObject();
            // A copy is needed because the shifting overwrites the selected slot before slot 0 is
            // filled.
            temp.Copy(printObject[SelectedObject.ArrayNumber]);
            t = SelectedObject.ArrayNumber;
            // Undo entries that pointed at the selected object are recorded up front. The remap
            // loop below gives the first shifted neighbour the selected object's old index, so
            // these entries could not be told apart afterwards.
            bool[] wasSelected = new bool[undoArrayNumber.Length];
            for (i = 0; i < undoArrayNumber.Length; i++)
            {
                wasSelected[i] = undoArrayNumber[i] == SelectedObject.ArrayNumber;
            }
            // When the selected object is already in slot 0, the loop is skipped and slot 0 is
            // simply rewritten with its own copy.
            if (t > 0)
            {
                k = Convert.ToInt16(t - 1);
                do
                {
                    printObject[t].Copy(printObject[k]);
                    // Undo indices move along with their object, so an entry that held k now holds
                    // t.
                    for (j = 0; j < undoArrayNumber.Length; j++)
                    {
                        if (undoArrayNumber[j] == k)
                        {
                            undoArrayNumber[j] = Convert.ToInt16(t);
                        }
                    }
                    t--;
                    k--;
                } while (!(t <= 0));
            }
            printObject[0].Copy(temp);
            // The remembered entries are pointed at slot 0, where the moved object now sits.
            for (i = 0; i < undoArrayNumber.Length; i++)
            {
                if (wasSelected[i])
                {
                    undoArrayNumber[i] = 0;
                }
            }
            SelectedObject.ArrayNumber = 0;
            // Disposes the temporary copy only if PrintObject implements IDisposable. Slot 0
            // already holds the data it carried.
            if (temp is IDisposable disposable)
            {
                disposable.Dispose();
            }
            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
        }

        /// <summary>
        /// Moves the selected object to the last active slot. Each later object is copied one slot
        /// down until an inactive slot is reached, and then the saved copy goes into the last slot
        /// filled. Trace with [A, B, C, D], A selected and D inactive: slot 0 gets B, slot 1 gets
        /// C, slot 2 gets D, slot 3 is found inactive, and slot 2 then gets A, giving [B, C, A, D].
        /// </summary>
        private void toolStripMenuItemMoveForward_Click(object sender, EventArgs e)
        {
            int k;
            int j;
            short i = 0, l;
            bool reachedInactive = false;
            PrintObject temp = new PrintObject();
            temp.Copy(printObject[SelectedObject.ArrayNumber]);
            k = SelectedObject.ArrayNumber;
            bool[] wasSelected = new bool[undoArrayNumber.Length];
            for (j = 0; j < undoArrayNumber.Length; j++)
            {
                wasSelected[j] = undoArrayNumber[j] == SelectedObject.ArrayNumber;
            }
            if (k < printObject.Length)
            {
                l = Convert.ToInt16(k + 1);
                do
                {
                    // Slot k has not been overwritten yet in this pass, so the loop stops at the
                    // first slot that was inactive before the move began.
                    if (!printObject[k].GetActive())
                    {
                        reachedInactive = true;
                        break;
                    }
                    printObject[k].Copy(printObject[l]);
                    // i tracks the last slot overwritten; it is where the moved object lands and
                    // it becomes the new selection.
                    i = Convert.ToInt16(k);
                    for (j = 0; j < undoArrayNumber.Length; j++)
                    {
                        if (undoArrayNumber[j] == l)
                        {
                            undoArrayNumber[j] = Convert.ToInt16(k);
                        }
                    }
                    k++;
                    l++;
                } while (!(k >= printObject.Length));

                // The saved object is placed, and the remembered undo entries are redirected, only
                // when an inactive slot ended the loop.
                if (reachedInactive)
                {
                    printObject[i].Copy(temp);
                    for (j = 0; j < undoArrayNumber.Length; j++)
                    {
                        if (wasSelected[j])
                        {
                            undoArrayNumber[j] = Convert.ToInt16(i);
                        }
                    }
                }
            }
            SelectedObject.ArrayNumber = Convert.ToInt16(i);
            if (temp is IDisposable disposable)
            {
                disposable.Dispose();
            }
            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
        }

        /// <summary>
        /// Changes the selected object's type to the entry chosen in the combo box, and replaces
        /// its text with that entry's name.
        /// </summary>
        private void comboBoxSelectObjectType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Empty text only refreshes the property controls; no backup is taken and nothing
            // changes.
            if (comboBoxSelectObjectType.Text == "")
            {
                UpdateProperties(true);
                return;
            }
            Backup(SelectedObject.ArrayNumber);
            int typeIndex;
            short arrayNumber = SelectedObject.ArrayNumber;
            // The position of the chosen name in stringTextType is the code passed to
            // ConvertToTextType. The object's text becomes that name in both RTF and plain form.
            // If a name appears twice, the later match wins.
            for (typeIndex = 0; typeIndex < stringTextType.Length; typeIndex++)
            {
                if (comboBoxSelectObjectType.Text == stringTextType[typeIndex])
                {
                    printObject[arrayNumber].Type = ConvertToTextType(Convert.ToInt16(typeIndex));
                    printObject[arrayNumber].TextRtf = ConvertToRtf(stringTextType[typeIndex]);
                    printObject[arrayNumber].Text = stringTextType[typeIndex];
                }
            }
            UpdateProperties(true);
            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
        }

        /// <summary>
        /// Uses the hidden richTextBoxTemp control as a converter: setting Text and reading Rtf
        /// yields RTF markup for the plain string. The control's contents are replaced on every
        /// call.
        /// </summary>
        private string ConvertToRtf(string nonRtfText)
        {
            richTextBoxTemp.Text = nonRtfText;
            return richTextBoxTemp.Rtf;
        }

        /// <summary>
        /// Sets the color of the object's graphics from the color dialog, marks the template as
        /// changed on OK, and redraws in every case.
        /// </summary>
        private void buttonGraphicsColor_Click(object sender, EventArgs e)
        {
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                Color _thisColor = colorDialog.Color;
                printObject[SelectedObject.ArrayNumber].GraphicsColor = _thisColor;
                templateChanged = true;
            }
            CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
        }

        /// <summary>
        /// Resizes an image object to a percentage of its source pixel size, and only while
        /// propertyChanged is set.
        /// </summary>
        private void maskedTextBoxImageSize_Leave(object sender, EventArgs e)
        {
            if (propertyChanged == true)
            {
                Backup(SelectedObject.ArrayNumber);
                short xWidth;
                short yHeight;
                double result;
                // The percent sign is replaced by a space, which Convert.ToSingle accepts as
                // trailing white space, so "50%" parses as 50.
                float number = Convert.ToSingle(maskedTextBoxImageSize.Text.Replace('%', ' '));
                // A value of 0 clears propertyChanged and leaves the size unchanged.
                if (number == 0)
                {
                    propertyChanged = false;
                }
                else
                {
                    // Example: 50 gives a factor of 0.5, so a 400 by 300 image becomes 200 by 150.
                    // Convert.ToInt16 rounds to the nearest whole number, with halves going to the
                    // even neighbour.
                    result = number * 0.01;
                    xWidth = Convert.ToInt16(printObject[SelectedObject.ArrayNumber].Image.Width * result);
                    yHeight = Convert.ToInt16(printObject[SelectedObject.ArrayNumber].Image.Height * result);
                    // When the scaled width is under 15, both sides are set to 15. A 20 by 40
                    // image at 50% therefore becomes 15 by 15, not 10 by 20.
                    if (xWidth < 15)
                    {
                        xWidth = 15;
                        yHeight = 15;
                    }
                    printObject[SelectedObject.ArrayNumber].Width = xWidth;
                    printObject[SelectedObject.ArrayNumber].Height = yHeight;
                    // The property controls are refreshed with the new size before the preview is
                    // redrawn.
                    UpdateProperties(true);
                    CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
                }
            }
        }
    }
}
