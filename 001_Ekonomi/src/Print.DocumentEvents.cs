/*
 * Event handlers for the Print layout form that copy control values into the selected entry of the
 * printObject array and then redraw the page with CreateGraphics or refresh the property controls
 * with UpdateProperties. The entry is found through SelectedObject.ArrayNumber. Most edits call
 * Backup with that index before changing a field, and many set templateChanged afterwards, so the
 * array, the selection and that flag are shared by nearly every handler. Print_Activated does the
 * one-time load of settings, server, connection and user and derives the page size in pixels; the
 * other handlers assume printObject, intTemplateX and intTemplateY are ready. SavePrintForm and
 * LoadPrintForm keep the window position, size and dialog folders in Print.frm, retrying on
 * failure, and must write and read the fields in the same order.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
	/// <summary>
	/// Utformning av utskrifter.
	/// </summary>
	public partial class Print : Form
	{
		/// <summary>
		/// Compares the combo text with the three localized alignment labels. A text matching none
		/// of them leaves LineAlignment as it was, but the page is still redrawn.
		/// </summary>
		private void comboBoxTextLineAlignment_SelectionChangeCommitted(object sender, EventArgs e)
		{
			Backup(SelectedObject.ArrayNumber);
			short arrayNumber = SelectedObject.ArrayNumber;
			if (comboBoxTextLineAlignment.Text == strLineAlignmentNear)
			{
				printObject[arrayNumber].TextStringFormat.LineAlignment = StringAlignment.Near;
			}
			if (comboBoxTextLineAlignment.Text == strLineAlignmentCenter)
			{
				printObject[arrayNumber].TextStringFormat.LineAlignment = StringAlignment.Center;
			}
			if (comboBoxTextLineAlignment.Text == strLineAlignmentFar)
			{
				printObject[arrayNumber].TextStringFormat.LineAlignment = StringAlignment.Far;
			}
			CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
		}

		/// <summary>
		/// Sets TextVertical from the chosen direction label. As with alignment, unmatched text
		/// changes nothing but still triggers a redraw.
		/// </summary>
		private void comboBoxTextDirection_SelectionChangeCommitted(object sender, EventArgs e)
		{
			Backup(SelectedObject.ArrayNumber);
			short arrayNumber = SelectedObject.ArrayNumber;
			if (comboBoxTextDirection.Text == strDirectionHorisontal)
			{
				printObject[arrayNumber].TextVertical = false;
			}
			if (comboBoxTextDirection.Text == strDirectionVertical)
			{
				printObject[arrayNumber].TextVertical = true;
			}
			CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
		}

		private void buttonAutoindex_Click(object sender, EventArgs e)
		{
			Autoindex();
		}

		/// <summary>
		/// Asks in the selected language whether to continue, then gives each numbered object a
		/// TextIndex equal to 1 plus the count of objects of the same Type that lie above it on the
		/// page. Example with three same-type objects in array order at Y 100, 50, 200: all start
		/// at 1; k=0 vs Y50 raises object 0 to 2, k=0 vs Y200 raises object 2 to 2, k=1 vs Y200
		/// raises object 2 to 3, giving indexes 2, 1, 3.
		/// </summary>
		private void Autoindex()
		{
			string strText;
			if (selectedLanguage == "en")
			{
				strText = "All items will be numbered automatically. Do you want to continue?";
			}
			else if (selectedLanguage == "no")
			{
				strText = "Alle oppføringer blir nummerert automatisk. Vil du fortsette?";
			}
			else if (selectedLanguage == "de")
			{
				strText = "Alle elementer bliver nummereret automatisk. Vil du fortsætte?";
			}
			else if (selectedLanguage == "fi")
			{
				strText = "Kaikki kohteet numeroidaan automaattisesti. Haluatko jatkaa?";
			}
			else
			{
				strText = "Alla poster kommer att numreras automatiskt. Vill du fortsätta?";
			}
			// Any dialog result other than No counts as consent.
			if (MessageBox.Show(strText, GetMessageTitle(strText), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
			{
				int i, k;
				// Every object is reset to 1 first, including the ones the second loop skips, so
				// earlier numbering never accumulates.
				for (k = 0; k < printObject.Length; k++)
				{
					printObject[k].TextIndex = 1;
				}
				for (k = 0; k < printObject.Length; k++)
				{
					// Only objects whose Type converts to a number greater than 27 are ranked; all
					// others keep TextIndex 1.
					if (Convert.ToInt16(printObject[k].Type) > 27)
					{
						for (i = k; i < printObject.Length; i++)
						{
							PrintObject printObject1 = printObject[k];
							PrintObject printObject2 = printObject[i];
							// Each unordered pair of the same Type is compared once, because i
							// starts at k and i == k is skipped. The object with the larger Y gets
							// one more. On equal Y the object at k, the earlier one in the array,
							// is the one raised.
							if (printObject1.Type == printObject2.Type && k != i)
							{
								if (printObject1.Y < printObject2.Y)
								{
									printObject2.TextIndex = (short) (printObject2.TextIndex + 1);
								}
								else
								{
									printObject1.TextIndex = (short) (printObject1.TextIndex + 1);
								}
							}
						}
					}
				}
				templateChanged = true;
			}
		}

		/// <summary>
		/// Activated fires every time the form gains focus. If one of the child editors is open,
		/// focus is passed to it and nothing reloads. After the first full load, formOpen makes
		/// later activations return early.
		/// </summary>
		private void Print_Activated(object sender, EventArgs e)
		{
			bool winVis = true;
			if (PrintTextForm.Visible == winVis)
			{
				PrintTextForm.Focus();
				return;
			}
			else if (PrintPostForm.Visible == winVis)
			{
				PrintPostForm.Focus();
				return;
			}
			else if (PrintBarcodeForm.Visible == winVis)
			{
				PrintBarcodeForm.Focus();
				return;
			}
			else if (formOpen == winVis)
			{
				return;
			}
			// formOpen is set before the slow loads, so an activation raised during them, such as
			// one caused by a message box, does not start a second load.
			formOpen = true;
			LoadFileSettings();
			LoadSettings();
			LoadCurrentServer();
			LoadCurrentConnection();
			LoadCurrentUser();
			// The database lookup needs the server and connection that were just loaded, so the
			// load order matters. A failure here or in the user login shows a message and closes
			// the form.
			if (!GetDatabaseFromServer(currentConnectionName))
			{
				NoConnectionToServerMessage();
				Close();
				return;
			}
			if (!LoadUserSettings(currentUserName, currentUserPassword))
			{
				NoConnectionToServerMessage();
				Close();
				return;
			}
			// The list is rebuilt on every full load. Index 0 is the custom-size entry, so list
			// positions are one higher than documentSize indexes.
			comboBoxDocumentSize.Items.Clear();
			comboBoxDocumentSize.Items.Add(strStandard_Custom);
			int i;
			for (i = 0; i < documentSize.Length; i++)
			{
				comboBoxDocumentSize.Items.Add(documentSize[i].Name);
			}
			// Only the very first load sets the page geometry from the first predefined size.
			// Later loads keep the current template.
			if (firstLoad == winVis)
			{
				firstLoad = false;
				// Centimetres are converted to pixels and rounded. For example, a 21 cm width at
				// 40 pixels per cm gives intTemplateX 840.
				intTemplateX = Convert.ToInt32(documentSize[0].X * floatPixelPerCm);
				intTemplateY = Convert.ToInt32(documentSize[0].Y * floatPixelPerCm);
				rectangleMargin = new Rectangle(0, 0, intTemplateX, intTemplateY);
				// Convert.ToInt16 throws if comboBoxNumberPages does not hold a number.
				intNumberPages = Convert.ToInt16(comboBoxNumberPages.Text);
				comboBoxDocumentSize.Text = documentSize[0].Name;
				UpdateProperties(true);
				UpdateDocumentProperties();
				MarginGraphics(graphicsPanelWidth, true, Margins.Horizontal);
				MarginGraphics(graphicsPanelHeight, true, Margins.Vertical);
			}
			SetMargins();
			SetPanel();
			UpdateDocumentProperties();
			NewGraphics();
			CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
			panelGraphics.Focus();
			// Clears any change flag raised by the setup calls above, so a freshly opened template
			// counts as unchanged.
			templateChanged = false;
		}

		/// <summary>
		/// Document titles are kept in form fields rather than in printObject, so these leave
		/// handlers neither call Backup nor redraw.
		/// </summary>
		private void textBoxDocumentTitleBill_Leave(object sender, EventArgs e)
		{
			strDocumentTitleBill = textBoxDocumentTitleBill.Text;
		}

		private void textBoxDocumentTitleBillRemind_Leave(object sender, EventArgs e)
		{
			strDocumentTitleBillRemind = textBoxDocumentTitleBillRemind.Text;
		}

		private void textBoxDocumentTitleCreditBill_Leave(object sender, EventArgs e)
		{
			strDocumentTitleCreditBill = textBoxDocumentTitleCreditBill.Text;
		}

		/// <summary>
		/// Only the undo counter is reset here.
		/// </summary>
		private void ResetValues()
		{
			intUndo = 0;
		}

		private void comboBoxPriority_SelectionChangeCommitted(object sender, EventArgs e)
		{
			Backup(SelectedObject.ArrayNumber);
			short arrayNumber = SelectedObject.ArrayNumber;
			// Priority is parsed from the combo text, and a non-numeric text throws. The page is
			// not redrawn because priority has no visible effect in this handler.
			printObject[arrayNumber].Priority = Convert.ToInt16(comboBoxPriority.Text);
		}

		/// <summary>
		/// The Focused test makes the handler react only to the user's own click. When code sets
		/// Checked, for example in UpdateProperties or in the sibling handler below, the handler is
		/// skipped.
		/// </summary>
		private void checkBoxBillEqualsAgreement_CheckedChanged(object sender, EventArgs e)
		{
			bool winVis = true;
			if (checkBoxBillEqualsAgreement.Focused == winVis)
			{
				Backup(SelectedObject.ArrayNumber);
				short arrayNumber = SelectedObject.ArrayNumber;
				printObject[arrayNumber].BillEqualsAgreement = checkBoxBillEqualsAgreement.Checked;
				// Bill-equals and bill-not-equals are mutually exclusive. The other checkbox's
				// handler ignores this programmatic uncheck because it is not focused, so the
				// model flag is cleared here directly.
				if (checkBoxBillEqualsAgreement.Checked == winVis)
				{
					checkBoxBillNotEqualsAgreement.Checked = false;
					printObject[arrayNumber].BillNotEqualsAgreement = false;
				}
				templateChanged = true;
			}
		}

		private void checkBoxBillNotEqualsAgreement_CheckedChanged(object sender, EventArgs e)
		{
			bool winVis = true;
			if (checkBoxBillNotEqualsAgreement.Focused == winVis)
			{
				Backup(SelectedObject.ArrayNumber);
				short arrayNumber = SelectedObject.ArrayNumber;
				printObject[arrayNumber].BillNotEqualsAgreement = checkBoxBillNotEqualsAgreement.Checked;
				if (checkBoxBillNotEqualsAgreement.Checked == winVis)
				{
					checkBoxBillEqualsAgreement.Checked = false;
					printObject[arrayNumber].BillEqualsAgreement = false;
				}
				templateChanged = true;
			}
		}

		private void textBoxDocumentTitleLastBill_Leave(object sender, EventArgs e)
		{
			strDocumentTitleLastBill = textBoxDocumentTitleLastBill.Text;
		}

		private void checkBoxNumberContains_CheckedChanged(object sender, EventArgs e)
		{
			bool winVis = true;
			if (checkBoxNumberContains.Focused == winVis)
			{
				Backup(SelectedObject.ArrayNumber);
				short arrayNumber = SelectedObject.ArrayNumber;
				// When the box is checked, its stored text is shown again. When unchecked, only
				// the text box is cleared, so NumberContainsText keeps its value and comes back if
				// the box is checked again.
				if (checkBoxNumberContains.Checked == winVis)
				{
					textBoxNumberContains.Enabled = true;
					textBoxNumberContains.Text = printObject[arrayNumber].NumberContainsText;
				}
				else
				{
					textBoxNumberContains.Enabled = false;
					textBoxNumberContains.Text = "";
				}
				printObject[arrayNumber].NumberContains = checkBoxNumberContains.Checked;
				templateChanged = true;
			}
		}

		private void textBoxNumberContains_Leave(object sender, EventArgs e)
		{
			Backup(SelectedObject.ArrayNumber);
			short arrayNumber = SelectedObject.ArrayNumber;
			printObject[arrayNumber].NumberContainsText = textBoxNumberContains.Text;
		}

		/// <summary>
		/// This handler has no Focused guard, so it also runs and calls Backup when code changes
		/// Checked.
		/// </summary>
		private void checkBoxFormatOCR_CheckedChanged(object sender, EventArgs e)
		{
			Backup(SelectedObject.ArrayNumber);
			short arrayNumber = SelectedObject.ArrayNumber;
			printObject[arrayNumber].FormatOCR = checkBoxFormatOCR.Checked;
		}

		private void toolStripMenuItemMovePageDown_Click(object sender, EventArgs e)
		{
			int intTest;
			short arrayNumber = SelectedObject.ArrayNumber;
			intTest = intTemplateY;
			// An object moves down one page only if it still lands within the last page. With a
			// template height of 1000 and 2 pages, Y 300 moves to 1300 because 1300 < 2000, while
			// Y 1300 stays because 2300 is not below 2000.
			if (printObject[(int) arrayNumber].Y + intTest < intNumberPages * intTest)
			{
				Backup(arrayNumber);
				PrintObject printObject1 = printObject[(int) SelectedObject.ArrayNumber];
				printObject1.Y = (short) (printObject1.Y + intTemplateY);
				UpdateProperties(true);
				CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
			}
		}

		private void toolStripMenuItemMovePageUp_Click(object sender, EventArgs e)
		{
			short arrayNumber = SelectedObject.ArrayNumber;
			// The shifted Y must stay strictly positive. With a height of 1000, Y 1300 becomes
			// 300, but Y 1000 stays because 0 is not greater than 0.
			if (printObject[(int) arrayNumber].Y - intTemplateY > 0)
			{
				Backup(arrayNumber);
				PrintObject printObject1 = printObject[(int) SelectedObject.ArrayNumber];
				printObject1.Y = (short) (printObject1.Y - intTemplateY);
				UpdateProperties(true);
				CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
			}
		}

		/// <summary>
		/// Every masked-box handler follows the same pattern. Text that fails to parse, including
		/// empty text and numbers outside the short range that make Convert.ToInt16 throw, leaves
		/// 0. The range check then replaces an out-of-range value with a default. Here an empty box
		/// or 150 both store 1.
		/// </summary>
		private void maskedTextBoxFirstPageAdd_Leave(object sender, EventArgs e)
		{
			Backup(SelectedObject.ArrayNumber);
			short arrayNumber = SelectedObject.ArrayNumber;
			short intValue = 0;
			try
			{
				intValue = Convert.ToInt16(maskedTextBoxFirstPageAdd.Text);
			}
			catch (Exception)
			{
			}
			if (intValue < 1 || intValue > 99)
			{
				intValue = 1;
			}
			printObject[arrayNumber].FirstPageAdd = intValue;
		}

		private void maskedTextBoxFirstPageMax_Leave(object sender, EventArgs e)
		{
			Backup(SelectedObject.ArrayNumber);
			short arrayNumber = SelectedObject.ArrayNumber;
			short intValue = 0;
			try
			{
				intValue = Convert.ToInt16(maskedTextBoxFirstPageMax.Text);
			}
			catch (Exception)
			{
			}
			if (intValue < 1 || intValue > 99)
			{
				intValue = 1;
			}
			printObject[arrayNumber].FirstPageMax = intValue;
		}

		private void maskedTextBoxFirstPageY_Leave(object sender, EventArgs e)
		{
			Backup(SelectedObject.ArrayNumber);
			short arrayNumber = SelectedObject.ArrayNumber;
			short intValue = 0;
			try
			{
				intValue = Convert.ToInt16(maskedTextBoxFirstPageY.Text);
			}
			catch (Exception)
			{
			}
			// 0 is both the parse-failure value and the default, so any bad input stores 0.
			if (intValue < 0 || intValue > 9999)
			{
				intValue = 0;
			}
			printObject[arrayNumber].FirstPageY = intValue;
		}

		private void maskedTextBoxNextPageAdd_Leave(object sender, EventArgs e)
		{
			Backup(SelectedObject.ArrayNumber);
			short arrayNumber = SelectedObject.ArrayNumber;
			short intValue = 0;
			try
			{
				intValue = Convert.ToInt16(maskedTextBoxNextPageAdd.Text);
			}
			catch (Exception)
			{
			}
			if (intValue < 1 || intValue > 99)
			{
				intValue = 1;
			}
			printObject[arrayNumber].NextPageAdd = intValue;
		}

		private void maskedTextBoxNextPageMax_Leave(object sender, EventArgs e)
		{
			Backup(SelectedObject.ArrayNumber);
			short arrayNumber = SelectedObject.ArrayNumber;
			short intValue = 0;
			try
			{
				intValue = Convert.ToInt16(maskedTextBoxNextPageMax.Text);
			}
			catch (Exception)
			{
			}
			if (intValue < 1 || intValue > 99)
			{
				intValue = 1;
			}
			printObject[arrayNumber].NextPageMax = intValue;
		}

		private void maskedTextBoxNextPageStartY_Leave(object sender, EventArgs e)
		{
			Backup(SelectedObject.ArrayNumber);
			short arrayNumber = SelectedObject.ArrayNumber;
			short intValue = 0;
			try
			{
				intValue = Convert.ToInt16(maskedTextBoxNextPageStartY.Text);
			}
			catch (Exception)
			{
			}
			// Out-of-range input becomes 50, but unparsable text yields 0, which passes the
			// 0..9999 check and is stored as 0. For example, "-5" stores 50 and an empty box
			// stores 0.
			if (intValue < 0 || intValue > 9999)
			{
				intValue = 50;
			}
			printObject[arrayNumber].NextPageStartY = intValue;
		}

		private void maskedTextBoxNextPageY_Leave(object sender, EventArgs e)
		{
			Backup(SelectedObject.ArrayNumber);
			short arrayNumber = SelectedObject.ArrayNumber;
			short intValue = 0;
			try
			{
				intValue = Convert.ToInt16(maskedTextBoxNextPageY.Text);
			}
			catch (Exception)
			{
			}
			if (intValue < 0 || intValue > 9999)
			{
				intValue = 50;
			}
			printObject[arrayNumber].NextPageY = intValue;
		}

		/// <summary>
		/// Move, Expand, CopyText and ExpandCopy are mutually exclusive. Checking one clears the
		/// other three, and unchecking clears only itself. UpdateProperties(true) then refreshes
		/// the checkboxes, whose handlers ignore the change because they are not focused.
		/// </summary>
		private void checkBoxMove_CheckedChanged(object sender, EventArgs e)
		{
			bool winVis = true;
			if (checkBoxMove.Focused == winVis)
			{
				short arrayNumber = SelectedObject.ArrayNumber;
				if (checkBoxMove.Checked == winVis)
				{
					printObject[arrayNumber].Move = true;
					printObject[arrayNumber].Expand = false;
					printObject[arrayNumber].CopyText = false;
					printObject[arrayNumber].ExpandCopy = false;
				}
				else
				{
					printObject[arrayNumber].Move = false;
				}
				UpdateProperties(true);
			}
		}

		private void checkBoxExpand_CheckedChanged(object sender, EventArgs e)
		{
			bool winVis = true;
			if (checkBoxExpand.Focused == winVis)
			{
				short arrayNumber = SelectedObject.ArrayNumber;
				if (checkBoxExpand.Checked == winVis)
				{
					printObject[arrayNumber].Expand = true;
					printObject[arrayNumber].Move = false;
					printObject[arrayNumber].CopyText = false;
					printObject[arrayNumber].ExpandCopy = false;
				}
				else
				{
					printObject[arrayNumber].Expand = false;
				}
				UpdateProperties(true);
			}
		}

		/// <summary>
		/// OnePage and Exact exclude each other in the same way.
		/// </summary>
		private void checkBoxOnePage_CheckedChanged(object sender, EventArgs e)
		{
			bool winVis = true;
			if (checkBoxOnePage.Focused == winVis)
			{
				short arrayNumber = SelectedObject.ArrayNumber;
				if (checkBoxOnePage.Checked == winVis)
				{
					printObject[arrayNumber].OnePage = true;
					printObject[arrayNumber].Exact = false;
				}
				else
				{
					printObject[arrayNumber].OnePage = false;
				}
				UpdateProperties(true);
			}
		}

		private void checkBoxExactly_CheckedChanged(object sender, EventArgs e)
		{
			bool winVis = true;
			if (checkBoxExactly.Focused == winVis)
			{
				short arrayNumber = SelectedObject.ArrayNumber;
				if (checkBoxExactly.Checked == winVis)
				{
					printObject[arrayNumber].Exact = true;
					printObject[arrayNumber].OnePage = false;
				}
				else
				{
					printObject[arrayNumber].Exact = false;
				}
				UpdateProperties(true);
			}
		}

		private void maskedTextBoxExactly_Leave(object sender, EventArgs e)
		{
			Backup(SelectedObject.ArrayNumber);
			short arrayNumber = SelectedObject.ArrayNumber;
			short intValue = 0;
			try
			{
				intValue = Convert.ToInt16(maskedTextBoxExactly.Text);
			}
			catch (Exception)
			{
			}
			if (intValue < 0 || intValue > 9999)
			{
				intValue = 0;
			}
			// The "exactly" value is stored in MoveY, limited to 0..9999, and any bad input stores
			// 0.
			printObject[arrayNumber].MoveY = intValue;
		}

		private void checkBoxCopy_CheckedChanged(object sender, EventArgs e)
		{
			bool winVis = true;
			if (checkBoxCopy.Focused == winVis)
			{
				short arrayNumber = SelectedObject.ArrayNumber;
				if (checkBoxCopy.Checked == winVis)
				{
					printObject[arrayNumber].CopyText = true;
					printObject[arrayNumber].Move = false;
					printObject[arrayNumber].Expand = false;
					printObject[arrayNumber].ExpandCopy = false;
				}
				else
				{
					printObject[arrayNumber].CopyText = false;
				}
				UpdateProperties(true);
			}
		}

		private void checkBoxExpandCopy_CheckedChanged(object sender, EventArgs e)
		{
			bool winVis = true;
			if (checkBoxExpandCopy.Focused == winVis)
			{
				short arrayNumber = SelectedObject.ArrayNumber;
				if (checkBoxExpandCopy.Checked == winVis)
				{
					printObject[arrayNumber].CopyText = false;
					printObject[arrayNumber].Move = false;
					printObject[arrayNumber].Expand = false;
					printObject[arrayNumber].ExpandCopy = true;
				}
				else
				{
					printObject[arrayNumber].ExpandCopy = false;
				}
				UpdateProperties(true);
			}
		}

		/// <summary>
		/// Limited to 0..9999, and invalid input stores a margin of 0.
		/// </summary>
		private void maskedTextBoxExpandCopyMargin_Leave(object sender, EventArgs e)
		{
			Backup(SelectedObject.ArrayNumber);
			short arrayNumber = SelectedObject.ArrayNumber;
			short intValue = 0;
			try
			{
				intValue = Convert.ToInt16(maskedTextBoxExpandCopyMargin.Text);
			}
			catch (Exception)
			{
			}
			if (intValue < 0 || intValue > 9999)
			{
				intValue = 0;
			}
			printObject[arrayNumber].ExpandCopyMargin = intValue;
		}

		private void maskedTextBoxTextFormatFrom1_Leave(object sender, EventArgs e)
		{
			Backup(SelectedObject.ArrayNumber);
			short arrayNumber = SelectedObject.ArrayNumber;
			short intValue = 0;
			try
			{
				intValue = Convert.ToInt16(maskedTextBoxTextFormatFrom1.Text);
			}
			catch (Exception)
			{
			}
			if (intValue < 0 || intValue > 9999)
			{
				intValue = 0;
			}
			printObject[arrayNumber].TextFormatFrom1 = intValue;
		}

		private void maskedTextBoxTextFormatFrom2_Leave(object sender, EventArgs e)
		{
			Backup(SelectedObject.ArrayNumber);
			short arrayNumber = SelectedObject.ArrayNumber;
			short intValue = 0;
			try
			{
				intValue = Convert.ToInt16(maskedTextBoxTextFormatFrom2.Text);
			}
			catch (Exception)
			{
			}
			if (intValue < 0 || intValue > 9999)
			{
				intValue = 0;
			}
			printObject[arrayNumber].TextFormatFrom2 = intValue;
		}

		private void maskedTextBoxTextFormatTo1_Leave(object sender, EventArgs e)
		{
			Backup(SelectedObject.ArrayNumber);
			short arrayNumber = SelectedObject.ArrayNumber;
			short intValue = 0;
			try
			{
				intValue = Convert.ToInt16(maskedTextBoxTextFormatTo1.Text);
			}
			catch (Exception)
			{
			}
			if (intValue < 0 || intValue > 9999)
			{
				intValue = 0;
			}
			printObject[arrayNumber].TextFormatTo1 = intValue;
		}

		private void maskedTextBoxTextFormatTo2_Leave(object sender, EventArgs e)
		{
			Backup(SelectedObject.ArrayNumber);
			short arrayNumber = SelectedObject.ArrayNumber;
			short intValue = 0;
			try
			{
				intValue = Convert.ToInt16(maskedTextBoxTextFormatTo2.Text);
			}
			catch (Exception)
			{
			}
			if (intValue < 0 || intValue > 9999)
			{
				intValue = 0;
			}
			printObject[arrayNumber].TextFormatTo2 = intValue;
		}

		private void maskedTextBoxTextFormatChange1_Leave(object sender, EventArgs e)
		{
			Backup(SelectedObject.ArrayNumber);
			short arrayNumber = SelectedObject.ArrayNumber;
			short intValue = 0;
			try
			{
				intValue = Convert.ToInt16(maskedTextBoxTextFormatChange1.Text);
			}
			catch (Exception)
			{
			}
			// The change values must lie between -99 and 0. For example, "-12" is kept, while "5"
			// or "-150" store 0.
			if (intValue > 0 || intValue < -99)
			{
				intValue = 0;
			}
			printObject[arrayNumber].TextFormatChange1 = intValue;
		}

		private void maskedTextBoxTextFormatChange2_Leave(object sender, EventArgs e)
		{
			Backup(SelectedObject.ArrayNumber);
			short arrayNumber = SelectedObject.ArrayNumber;
			short intValue = 0;
			try
			{
				intValue = Convert.ToInt16(maskedTextBoxTextFormatChange2.Text);
			}
			catch (Exception)
			{
			}
			if (intValue > 0 || intValue < -99)
			{
				intValue = 0;
			}
			printObject[arrayNumber].TextFormatChange2 = intValue;
		}

		/// <summary>
		/// Tries up to maxSaveAttempts times, waiting timeBetweenSaveLoad milliseconds after each
		/// failure, and returns true as soon as one write completes.
		/// </summary>
		private bool SavePrintForm()
		{
			BinaryWriter binWriter;
			FileStream fileOut = null;
			int i;
			for (i = 0; i < maxSaveAttempts; i++)
			{
				try
				{
					// FileMode.Create replaces any existing file, so a write that fails partway
					// leaves a truncated file until a later attempt succeeds.
					fileOut = new FileStream(formDirectory + "Print.frm", FileMode.Create);
					binWriter = new BinaryWriter(fileOut);
					// The field order is a tag, X, Y, width, height, open folder, save folder, all
					// as strings. LoadPrintForm reads them back in exactly this order. A null
					// folder is written as an empty string, which the loader treats as "keep the
					// default".
					binWriter.Write("Print");
					binWriter.Write(Location.X.ToString());
					binWriter.Write(Location.Y.ToString());
					binWriter.Write(Size.Width.ToString());
					binWriter.Write(Size.Height.ToString());
					binWriter.Write(openFileDialog.InitialDirectory ?? "");
					binWriter.Write(saveFileDialog.InitialDirectory ?? "");
					fileOut.Close();
					return true;
				}
				catch (Exception)
				{
					// If the constructor itself failed, fileOut is null or the stream from an
					// earlier attempt. The exception from closing it is swallowed so the retry can
					// go on.
					try
					{
						fileOut.Close();
					}
					catch (Exception)
					{
					}
					System.Threading.Thread.Sleep(Convert.ToInt32(timeBetweenSaveLoad));
					continue;
				}
			}
			try
			{
				fileOut.Close();
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Reads the fields in the order SavePrintForm writes them. A missing file returns false at
		/// once, while other errors such as a locked or malformed file are retried up to
		/// maxLoadAttempts times.
		/// </summary>
		private bool LoadPrintForm()
		{
			BinaryReader binReader;
			string strValue;
			FileStream fileIn = null;
			for (int i = 0; i < maxLoadAttempts; i++)
			{
				try
				{
					fileIn = new FileStream(formDirectory + "Print.frm", FileMode.Open, FileAccess.Read);
					binReader = new BinaryReader(fileIn);
					// The leading tag string is read past without being checked.
					binReader.ReadString();
					// Coordinates are parsed with Convert.ToInt16. A value outside the short range
					// throws and counts as a failed attempt.
					Location = new Point(Convert.ToInt16(binReader.ReadString()), Convert.ToInt16(binReader.ReadString()));
					Size = new Size(new Point(Convert.ToInt16(binReader.ReadString()), Convert.ToInt16(binReader.ReadString())));
					strValue = "";
					strValue = binReader.ReadString();
					if (strValue != "")
					{
						openFileDialog.InitialDirectory = strValue;
					}
					strValue = binReader.ReadString();
					if (strValue != "")
					{
						saveFileDialog.InitialDirectory = strValue;
					}
					fileIn.Close();
					return true;
				}
				catch (Exception e)
				{
					try
					{
						fileIn.Close();
					}
					catch (Exception)
					{
					}
					// A missing file cannot appear by retrying, so there is no wait and no further
					// attempt.
					if (e is FileNotFoundException)
					{
						return false;
					}
					System.Threading.Thread.Sleep(Convert.ToInt32(timeBetweenSaveLoad));
					continue;
				}
			}
			return false;
		}

		/// <summary>
		/// The flat button marks the page being shown. showSecondPage is passed to every later
		/// CreateGraphics call in this file.
		/// </summary>
		private void buttonFirstPage_Click(object sender, EventArgs e)
		{
			showSecondPage = false;
			buttonFirstPage.FlatStyle = FlatStyle.Flat;
			buttonSecondPage.FlatStyle = FlatStyle.Standard;
			CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
		}

		private void buttonSecondPage_Click(object sender, EventArgs e)
		{
			showSecondPage = true;
			buttonFirstPage.FlatStyle = FlatStyle.Standard;
			buttonSecondPage.FlatStyle = FlatStyle.Flat;
			CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
		}

		/// <summary>
		/// Angles wrap around: 360 or more is stored as 0 and below 0 as 360, and the control is
		/// set back to the stored value.
		/// </summary>
		private void numericUpDownRotate_ValueChanged(object sender, EventArgs e)
		{
			Backup(SelectedObject.ArrayNumber);
			short valueInt;
			try
			{
				valueInt = Convert.ToInt16(numericUpDownRotate.Value);
			}
			catch (Exception)
			{
				// If the decimal cannot be converted to a short, the control is reset to the
				// object's current Rotate and nothing is redrawn.
				decimal newValue = printObject[(int) SelectedObject.ArrayNumber].Rotate;
				numericUpDownRotate.Value = newValue;
				return;
			}
			if (valueInt >= 360)
			{
				printObject[(int) SelectedObject.ArrayNumber].Rotate = 0;
				decimal newValue = printObject[(int) SelectedObject.ArrayNumber].Rotate;
				numericUpDownRotate.Value = newValue;
			}
			else if (valueInt < 0)
			{
				printObject[(int) SelectedObject.ArrayNumber].Rotate = 360;
				decimal newValue = printObject[(int) SelectedObject.ArrayNumber].Rotate;
				numericUpDownRotate.Value = newValue;
			}
			else
			{
				printObject[(int) SelectedObject.ArrayNumber].Rotate = valueInt;
			}
			CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
			templateChanged = true;
		}

		private void textBoxDocumentTitleCustomer_Leave(object sender, EventArgs e)
		{
			strDocumentTitleCustomer = textBoxDocumentTitleCustomer.Text;
		}

		private void textBoxDocumentTitleAgreement_Leave(object sender, EventArgs e)
		{
			strDocumentTitleAgreement = textBoxDocumentTitleAgreement.Text;
		}

		private void textBoxDocumentTitleCancelConfirm_Leave(object sender, EventArgs e)
		{
			strDocumentTitleCancelConfirm = textBoxDocumentTitleCancelConfirm.Text;
		}

		/// <summary>
		/// ValidateText runs first so the editor opens with the object's font and colour applied to
		/// all of its text.
		/// </summary>
		private void buttonText_Click(object sender, EventArgs e)
		{
			ValidateText();
			PrintTextForm.richTextBox.Rtf = richTextBoxText.Rtf;
			MakeFormVisible(PrintTextForm);
		}

		/// <summary>
		/// Copies the edited RTF back, then stores both the formatted and the plain text on the
		/// object, with Backup called before the change.
		/// </summary>
		private void PrintTextForm_buttonOK_Click(object sender, EventArgs e)
		{
			richTextBoxText.Rtf = PrintTextForm.richTextBox.Rtf;
			Backup(SelectedObject.ArrayNumber);
			printObject[(int) SelectedObject.ArrayNumber].TextRtf = richTextBoxText.Rtf;
			printObject[(int) SelectedObject.ArrayNumber].Text = richTextBoxText.Text;
			CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
			ValidateText();
			PrintTextForm.CloseForm();
		}

		/// <summary>
		/// Applies the selected object's Font and TextColor to the whole rich text box. Any
		/// exception, such as an invalid selection index, is ignored and the formatting is left as
		/// it was.
		/// </summary>
		private void ValidateText()
		{
			richTextBoxText.SelectAll();
			try
			{
				richTextBoxText.SelectionFont = printObject[(int) SelectedObject.ArrayNumber].Font;
				richTextBoxText.SelectionColor = printObject[(int) SelectedObject.ArrayNumber].TextColor;
			}
			catch (Exception)
			{
			}
		}

		private void Print_KeyPress(object sender, KeyPressEventArgs e)
		{
		}

		private void Print_KeyDown(object sender, KeyEventArgs e)
		{
		}

		private void buttonFirstPage_KeyDown(object sender, KeyEventArgs e)
		{
		}

		private void buttonRectangle_KeyDown(object sender, KeyEventArgs e)
		{
		}

		/// <summary>
		/// With an object selected, each arrow key nudges it by one pixel within the pages, and
		/// Delete removes it through DeleteObject.
		/// </summary>
		private void textBoxFocus_KeyDown(object sender, KeyEventArgs e)
		{
			if (SelectedObject.Type != ObjectTypes.None)
			{
				switch (e.KeyCode)
				{
					case Keys.Up:
						if (printObject[(int) SelectedObject.ArrayNumber].Y > 0)
						{
							printObject[(int) SelectedObject.ArrayNumber].Y = (short) (printObject[(int) SelectedObject.ArrayNumber].Y - 1);
							UpdateProperties(false);
							CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
						}
						break;
					case Keys.Down:
						// The bottom limit leaves 7 pixels, so with 2 pages of 1000 pixels Y can
						// go no lower than 1993. The right limit is intTemplateX minus 7, for
						// example 833 when the width is 840.
						if (printObject[(int) SelectedObject.ArrayNumber].Y < intNumberPages * intTemplateY - 7)
						{
							printObject[(int) SelectedObject.ArrayNumber].Y = (short) (printObject[(int) SelectedObject.ArrayNumber].Y + 1);
							UpdateProperties(false);
							CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
						}
						break;
					case Keys.Left:
						if (printObject[(int) SelectedObject.ArrayNumber].X > 0)
						{
							printObject[(int) SelectedObject.ArrayNumber].X = (short) (printObject[(int) SelectedObject.ArrayNumber].X - 1);
							UpdateProperties(false);
							CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
						}
						break;
					case Keys.Right:
						if (printObject[(int) SelectedObject.ArrayNumber].X < intTemplateX - 7)
						{
							printObject[(int) SelectedObject.ArrayNumber].X = (short) (printObject[(int) SelectedObject.ArrayNumber].X + 1);
							UpdateProperties(false);
							CreateGraphics(graphicsPanel, true, false, 0, showSecondPage);
						}
						break;
					case Keys.Delete:
						DeleteObject(SelectedObject.ArrayNumber, true);
						break;
					default:
						break;
				}
				// Focus is put back on textBoxFocus so the next key press again reaches this
				// handler.
				textBoxFocus.Focus();
			}
		}

		private void checkBoxSumIsNotZero_CheckedChanged(object sender, EventArgs e)
		{
			bool winVis = true;
			if (checkBoxSumIsNotZero.Focused == winVis)
			{
				Backup(SelectedObject.ArrayNumber);
				short arrayNumber = SelectedObject.ArrayNumber;
				printObject[arrayNumber].SumIsNotZero = checkBoxSumIsNotZero.Checked;
				templateChanged = true;
			}
		}

		private void checkBoxSumIsNotZeroReplace_CheckedChanged(object sender, EventArgs e)
		{
			bool winVis = true;
			if (checkBoxSumIsNotZeroReplace.Focused == winVis)
			{
				Backup(SelectedObject.ArrayNumber);
				short arrayNumber = SelectedObject.ArrayNumber;
				printObject[arrayNumber].SumIsNotZeroReplace = checkBoxSumIsNotZeroReplace.Checked;
				templateChanged = true;
			}
		}

		/// <summary>
		/// Runs on every leave without a Focused guard, storing the replacement text and marking
		/// the template changed.
		/// </summary>
		private void textBoxSumIsNotZeroReplace_Leave(object sender, EventArgs e)
		{
			Backup(SelectedObject.ArrayNumber);
			short arrayNumber = SelectedObject.ArrayNumber;
			printObject[arrayNumber].SumIsNotZeroReplaceText = textBoxSumIsNotZeroReplace.Text;
			templateChanged = true;
		}

		private void textBoxDocumentTitleOffer_Leave(object sender, EventArgs e)
		{
			strDocumentTitleOffer = textBoxDocumentTitleOffer.Text;
		}

		/// <summary>
		/// Works like checkBoxNumberContains: checking restores the stored DoesContainText into the
		/// enabled box, and unchecking clears and disables the box but keeps the stored text.
		/// </summary>
		private void checkBoxDoesContain_CheckedChanged(object sender, EventArgs e)
		{
			bool winVis = true;
			if (checkBoxDoesContain.Focused == winVis)
			{
				Backup(SelectedObject.ArrayNumber);
				short arrayNumber = SelectedObject.ArrayNumber;
				if (checkBoxDoesContain.Checked == winVis)
				{
					textBoxDoesContain.Enabled = true;
					textBoxDoesContain.Text = printObject[arrayNumber].DoesContainText;
				}
				else
				{
					textBoxDoesContain.Enabled = false;
					textBoxDoesContain.Text = "";
				}
				printObject[arrayNumber].DoesContain = checkBoxDoesContain.Checked;
				templateChanged = true;
			}
		}
	} // public class Print
} // Namespace Ekonomi
