/*
 * Handles the print-template editor's per-object option controls and the helper form that suggests
 * paging values for document posts. Option handlers read SelectedObject.ArrayNumber, update that
 * entry of the shared printObject array and set templateChanged. Checkbox and combo box handlers
 * act only when their control has focus, so values that code pushes into controls are not written
 * back. PrintPostFormRecalculate measures the template's document posts and the objects around
 * them, then fills PrintPostForm with suggested first-page and next-page values. The select
 * buttons copy the form's values into the selected document post, and optionally from it to every
 * other document post.
 */
using System;
using System.Data.SqlTypes;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;


namespace Ekonomi {
	public partial class Print : Form {
		#region Print Events etc.
		#region Events print
		/// <summary>
		/// Acts only when the box has focus, because CheckedChanged also fires when code sets
		/// Checked. Unchecking blanks and disables the text box but leaves DoesntContainText on the
		/// object, so checking again shows the stored text.
		/// </summary>
		private void checkBoxDoesntContain_CheckedChanged(object sender, EventArgs e) {
			if(checkBoxDoesntContain.Focused == true) {
				// Backup receives the selected index before any field of that object is changed;
				// the handlers below keep the same order.
				Backup(SelectedObject.ArrayNumber);
				Int16 intArrayNumber = SelectedObject.ArrayNumber;
				if(checkBoxDoesntContain.Checked == true) {
					textBoxDoesntContain.Enabled = true;
					textBoxDoesntContain.Text = printObject[intArrayNumber].DoesntContainText;
				}
				else {
					textBoxDoesntContain.Enabled = false;
					textBoxDoesntContain.Text = "";
				}
				printObject[intArrayNumber].DoesntContain = checkBoxDoesntContain.Checked;
				templateChanged = true;
			}
		}
		/// <summary>
		/// Stores the typed text on the selected object whenever the box loses focus, including
		/// when Return is pressed through textBox_KeyDown.
		/// </summary>
		private void textBoxDoesContain_Leave(object sender, EventArgs e) {
			Backup(SelectedObject.ArrayNumber);
			Int16 intArrayNumber = SelectedObject.ArrayNumber;
			printObject[intArrayNumber].DoesContainText = textBoxDoesContain.Text;
		}
		private void textBoxDoesntContain_Leave(object sender, EventArgs e) {
			Backup(SelectedObject.ArrayNumber);
			Int16 intArrayNumber = SelectedObject.ArrayNumber;
			printObject[intArrayNumber].DoesntContainText = textBoxDoesntContain.Text;
		}
		/// <summary>
		/// Capitals and Case are kept mutually exclusive: checking this box while Case is checked
		/// clears Case. That change fires Case's handler, which skips itself because Case lacks
		/// focus, so both flags are written here from the final state of the two boxes.
		/// </summary>
		private void checkBoxFormatTextCapitals_CheckedChanged(object sender, EventArgs e) {
			if(checkBoxFormatTextCapitals.Focused == true) {
				Backup(SelectedObject.ArrayNumber);
				Int16 intArrayNumber = SelectedObject.ArrayNumber;
				if(checkBoxFormatTextCapitals.Checked == true && checkBoxFormatTextCase.Checked == true) {
					checkBoxFormatTextCase.Checked = false;
				}
				printObject[intArrayNumber].FormatTextCapitals = checkBoxFormatTextCapitals.Checked;
				printObject[intArrayNumber].FormatTextCase = checkBoxFormatTextCase.Checked;
				templateChanged = true;
			}
		}
		/// <summary>
		/// Mirror of the Capitals handler: checking Case clears Capitals, and both flags are then
		/// stored from the boxes.
		/// </summary>
		private void checkBoxFormatTextCase_CheckedChanged(object sender, EventArgs e) {
			if(checkBoxFormatTextCase.Focused == true) {
				Backup(SelectedObject.ArrayNumber);
				Int16 intArrayNumber = SelectedObject.ArrayNumber;
				if(checkBoxFormatTextCapitals.Checked == true && checkBoxFormatTextCase.Checked == true) {
					checkBoxFormatTextCapitals.Checked = false;
				}
				printObject[intArrayNumber].FormatTextCapitals = checkBoxFormatTextCapitals.Checked;
				printObject[intArrayNumber].FormatTextCase = checkBoxFormatTextCase.Checked;
				templateChanged = true;
			}
		}
		/// <summary>
		/// Stores the maximum text length, with 0 shown as an empty box. Non-blank input first goes
		/// through GetIntFromString; a result of "0", or text that Convert.ToInt32 cannot parse,
		/// also ends as 0 and an empty box.
		/// </summary>
		private void textBoxFormatTextMax_Leave(object sender, EventArgs e) {
			Backup(SelectedObject.ArrayNumber);
			Int16 intArrayNumber = SelectedObject.ArrayNumber;
			if(textBoxFormatTextMax.Text.Trim() == "") {
				printObject[intArrayNumber].FormatTextMax = 0;
			}
			else {
				textBoxFormatTextMax.Text = GetIntFromString(textBoxFormatTextMax.Text, false, 99999, 0);
				if(textBoxFormatTextMax.Text == "0") {
					textBoxFormatTextMax.Text = "";
					printObject[intArrayNumber].FormatTextMax = 0;
				}
				else {
					try {
						printObject[intArrayNumber].FormatTextMax = Convert.ToInt32(textBoxFormatTextMax.Text);
					}
					catch(Exception) {
						printObject[intArrayNumber].FormatTextMax = 0;
						textBoxFormatTextMax.Text = "";
					}
				}
			}
		}
		/// <summary>
		/// Rebuilds both ID combo boxes with a blank entry followed by the IDs of active objects in
		/// ascending order, scanning every ID from 1 up to the highest active one. IDs below 1 are
		/// never listed. Example: active IDs 3 and 1 with an inactive 5 give the items blank, 1, 3.
		/// </summary>
		private void PopulateIDComboBoxes() {
			bool isActive = true;
			// The current texts are saved before clearing and restored only when some active ID is
			// at least 1, so the displayed choice survives the rebuild.
			string strCurrentStringVisible = comboBoxIDVisible.Text;
			string strCurrentStringNotVisible = comboBoxIDNotVisible.Text;
			comboBoxIDVisible.Items.Clear();
			comboBoxIDNotVisible.Items.Clear();
			comboBoxIDVisible.Items.Add("");
			comboBoxIDNotVisible.Items.Add("");
			int intHighestID = -1;
			foreach(PrintObject pob in printObject) {
				if(pob.ID > intHighestID && pob.GetActive() == isActive) {
					intHighestID = pob.ID;
				}
			}
			if(intHighestID >= 1) {
				// Adding one makes the exclusive loop bound include the highest ID itself.
				intHighestID += 1;
				for(int intCounter = 1; intCounter < intHighestID; intCounter++) {
					foreach(PrintObject pob in printObject) {
						if(pob.ID == intCounter && pob.GetActive() == isActive) {
							comboBoxIDVisible.Items.Add(intCounter.ToString());
							comboBoxIDNotVisible.Items.Add(intCounter.ToString());
						}
					}
				}
				comboBoxIDVisible.Text = strCurrentStringVisible;
				comboBoxIDNotVisible.Text = strCurrentStringNotVisible;
			}
		}
		/// <summary>
		/// Sets which object ID the selected object's visibility follows, with -1 meaning none; an
		/// empty entry or text that fails to convert gives -1.
		/// </summary>
		private void comboBoxIDVisible_SelectionChangeCommitted(object sender, EventArgs e) {
			if(comboBoxIDVisible.Focused == true) {
				if(comboBoxIDVisible.Text == "") {
					printObject[SelectedObject.ArrayNumber].IDVisible = -1;
				}
				else {
					try {
						printObject[SelectedObject.ArrayNumber].IDVisible = Convert.ToInt32(comboBoxIDVisible.Text);
						PrintObject pob = printObject[SelectedObject.ArrayNumber];
						// An object cannot refer to its own ID, so that choice is dropped.
						if(pob.IDVisible == pob.ID) {
							pob.IDVisible = -1;
							comboBoxIDVisible.Text = "";
						}
						// The same ID cannot be both the visible and the not-visible reference;
						// the other box is the one cleared, keeping the choice just made.
						if(comboBoxIDNotVisible.Text == comboBoxIDVisible.Text) {
							comboBoxIDNotVisible.Text = "";
							pob.IDNotVisible = -1;
						}
					}
					catch(Exception) {
						printObject[SelectedObject.ArrayNumber].IDVisible = -1;
					}
				}
			}
		}
		/// <summary>
		/// Same rules as the visible combo box with the roles swapped: -1 for none, no
		/// self-reference, and the visible box is cleared if it holds the same ID.
		/// </summary>
		private void comboBoxIDNotVisible_SelectionChangeCommitted(object sender, EventArgs e) {
			if(comboBoxIDNotVisible.Focused == true) {
				if(comboBoxIDNotVisible.Text == "") {
					printObject[SelectedObject.ArrayNumber].IDNotVisible = -1;
				}
				else {
					try {
						printObject[SelectedObject.ArrayNumber].IDNotVisible = Convert.ToInt32(comboBoxIDNotVisible.Text);
						PrintObject pob = printObject[SelectedObject.ArrayNumber];
						if(pob.IDNotVisible == pob.ID) {
							pob.IDNotVisible = -1;
							comboBoxIDNotVisible.Text = "";
						}
						if(comboBoxIDNotVisible.Text == comboBoxIDVisible.Text) {
							comboBoxIDVisible.Text = "";
							pob.IDVisible = -1;
						}
					}
					catch(Exception) {
						printObject[SelectedObject.ArrayNumber].IDNotVisible = -1;
					}
				}
			}
		}
		private void button1_Click(object sender, EventArgs e) {
		}
		#endregion Events print
		private void toolStripMenuItemGeneral_Click(object sender, EventArgs e) {
	
		}
		/// <summary>
		/// On Return, focus moves to textBoxFocus and back, which raises the box's Leave event so
		/// its handler stores or normalizes the value without the user tabbing away.
		/// </summary>
		private void textBox_KeyDown(object sender, KeyEventArgs e) {
			Keys key = e.KeyCode;
			Control txtBox = (Control) sender;
			if(key == Keys.Return) {
				textBoxFocus.Focus();
				txtBox.Focus();
			}
		}
		/// <summary>
		/// Runs the recalculation first; it returns false only when no document post has TextIndex
		/// 0, and then the form stays hidden and a message is shown instead.
		/// </summary>
		private void buttonAutoPost_Click(object sender, EventArgs e) {
			string functionReturnValue;
			if(PrintPostFormRecalculate() == true) {
				// Select and Select all start disabled and are enabled only when the current
				// selection is a document post, because SelectValuesFromPrintPostForm and
				// TranseferPostValuesToAll write into the selected object.
				PrintPostForm.buttonSelect.Enabled = false;
				PrintPostForm.buttonSelectAll.Enabled = false;
				ObjectType ot = SelectedObject;
				if(ot.Type != ObjectTypes.None && ObjectTypeIsDocumentPost(printObject[ot.ArrayNumber]) == true) {
					PrintPostForm.buttonSelect.Enabled = true;
					PrintPostForm.buttonSelectAll.Enabled = true;
				}
				MakeFormVisible(PrintPostForm);
				PrintPostForm.buttonClose.Focus();
			}
			else {
				// Message text is chosen by selectedLanguage; any code other than the four tested
				// falls to the last branch.
				if(selectedLanguage == "en") {
					functionReturnValue = "There are no document items with index set to 'Automatic'.";
				}
				else if(selectedLanguage == "no") {
					functionReturnValue = "Det finnes ingen dokumentoppføringer med indekssett til 'Automatisk'.";
				}
				else if(selectedLanguage == "de") {
					functionReturnValue = "Der er ingen dokumentelementer med indeks sæt til 'Auto'.";
				}
				else if(selectedLanguage == "fi") {
					functionReturnValue = "Ei ole asiakirjan kohteita, joiden indeksi on asetettu 'Automaattinen'.";
				}
				else {
					functionReturnValue = "Det finns inga dokumentposter med index satt till 'Automatisk'.";
				}
				MessageBox.Show(functionReturnValue, GetMessageTitle(functionReturnValue), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
		#endregion Print Events
		#region PrintPost Events
		private void PrintPostForm_buttonRecalculate_Click(object sender, EventArgs e) {
			PrintPostFormRecalculate();
		}
		/// <summary>
		/// Suggests paging values for document posts and writes them into PrintPostForm. It finds
		/// the bounding box of all document posts with TextIndex 0 and the non-document objects
		/// around them, derives a lower limit and spacing, reads or fills the post heights, and
		/// turns the free space into post counts clamped to 1..99. Returns false, leaving the form
		/// untouched, when no such document post exists.
		/// </summary>
		private bool PrintPostFormRecalculate() {
			bool firstDocumentPostObjectFound = true;
			int intFirstPageY;
			PrintObject[] printObject = this.printObject;
			int[] intEmptyPace;
			int intNextPageY;
			int intNextPageStartY;
			int intCounter;
			int intX;
			int intX2;
			int intFP;
			int intTemplateLowestY;
			int intTemplateHighestY;
			int intTemplateLowestX;
			int intTemplateHighestX;
			int intNextPageYMin;
			int intFirstPageYMin;
			int intNextPageMoveY;
			int intTemp;
			int intTemp3;
			int intEmptyPaceStart;
			int intIDVisible;
			int intPaceSize = 20;
			PrintObject pob;
			int intTyl;
			bool blnFirstPass;
			blnFirstPass = true;
			// The Highest values hold the smallest coordinate (top or left edge) and start one
			// past the template size; the Lowest values hold the largest far edge and start at 0,
			// so the first post replaces both.
			intTemplateHighestY = intTemplateY + 1;
			intTemplateLowestY = 0;
			intTemplateHighestX = intTemplateX + 1;
			intTemplateLowestX = 0;
			// intEmptyPace collects indexes of non-document objects that enclose a document post;
			// it is filled with -1 so unused slots never match an array index.
			intEmptyPace = new int[10];
			intEmptyPaceStart = 0;
			for(intCounter = 0; intCounter < intEmptyPace.Length; intCounter += 1) {
				intEmptyPace[intCounter] = -1;
			}
			// intCounter runs alongside the foreach, so pob is the same entry as pob2 and its
			// index is available for the inner scan.
			intCounter = 0;
			// Finn første og laveste Y og X posisjon på første dokumentpost
			foreach(PrintObject pob2 in printObject) {
				if(ObjectTypeIsDocumentPost(pob2) == true) {
					pob = printObject[intCounter];
					if(pob.TextIndex == 0) {
						blnFirstPass = false;
						intX = pob.Y;
						if(intX < intTemplateHighestY) {
							intTemplateHighestY = intX;
						}
						// The bottom edge is Y plus Height; example: Y 300 with Height 40 gives
						// 340, which raises intTemplateLowestY if it was lower.
						intTyl = intX + pob.Height;
						if(intTyl > intTemplateLowestY) {
							intTemplateLowestY = intTyl;
						}
						intX2 = pob.X;

						if(intX2 < intTemplateHighestX) {
							intTemplateHighestX = intX2;
						}
						intTyl = intX2 + pob.Width;
						if(intTyl > intTemplateLowestX) {
							intTemplateLowestX = intTyl;
						}
						for(int intCounter2 = 0; intCounter2 < printObject.Length; intCounter2 += 1) {
							// Hvis informasjon ligger inni hverandre med visible/not visible og
							// det nederste objektet er ligger dypere ned regn dette som et
							// dokumentpostobjekt dersom objektet som ligger i annet objekt er en
							// dokumentpost
							Point lowerRight = printObject[intCounter2].LowerRightLocation();
							// RectangleIsWithinRectangle is given the document post's corners
							// first and the candidate's corners second; only non-document
							// candidates are recorded.
							Point upperLeft = printObject[intCounter2].Location();
							Point lowerRight2 = printObject[intCounter].LowerRightLocation();
							Point upperLeft2 = printObject[intCounter].Location();
							if(RectangleIsWithinRectangle(upperLeft2, lowerRight2, upperLeft, lowerRight) == true
									&& ObjectTypeIsDocumentPost(printObject[intCounter2]) == false) {
								bool blnPass = false;
								// Each enclosing object is recorded once even if it surrounds
								// several document posts.
								foreach(int intEmpty in intEmptyPace) {
									if(intEmpty == intCounter2) {
										blnPass = true;
									}
								}
								if(blnPass == false) {
									intEmptyPace[intEmptyPaceStart] = intCounter2;
									intEmptyPaceStart += 1;
									// The array grows by 10 slots before fewer than two free slots
									// remain; example: with 10 slots, storing the eighth index
									// makes intEmptyPaceStart 8, and 8 + 2 > 10 triggers growth.
									if(intEmptyPaceStart + 2 > intEmptyPace.Length) {
										intEmptyPace = IncreaseInt32Array(intEmptyPace, 10);
									}
								}
							}
						}
					}
				}
				intCounter += 1;
			}
			if(blnFirstPass == true) {
				return false;
			}
			// Sjekk etter andre og høyere objekter enn dokumentposter, for å finnne den razjonelle
			// nedre grenden på Y-skalaen
			intFirstPageY = intTemplateY;
			intNextPageY = intFirstPageY;
			intPaceSize = 20;
			// Lag tomrom for ekstraobjekter på dokumentposten
			intCounter = 0;
			// Only recorded enclosing objects with Rectangle set count, and only when both their
			// height and width plus 20 exceed the bounding box, so a frame at least nearly as
			// large as the document area limits it from below. An ExpandCopy frame with a margin
			// above the current spacing widens intPaceSize to that margin plus 4.
			foreach(PrintObject pob2 in printObject) {
				foreach(int intEmpty in intEmptyPace) {
					if(intEmpty == intCounter && pob2.Rectangle == true) {
						// Kalkuler nedre grense for tekstobjektet
						int intHeight = pob2.Height;
						if(intHeight + 20 > (intTemplateLowestY - intTemplateHighestY)
								&& pob2.Width + 20 > (intTemplateLowestX - intTemplateHighestX)) {
							intTemp = intHeight + pob2.Y;
							if(intTemp < intNextPageY) {
								intNextPageY = intTemp;
							}
							if(pob2.ExpandCopy == true) {
								int intMargin = pob2.ExpandCopyMargin;
								if(intMargin > intPaceSize) {
									intPaceSize = intMargin + 4;
								}
							}
						}
					}
				}
				intCounter += 1;
			}
			// The default start offset on following pages is the spacing plus 4, clamped to
			// 1..template height; example: the default spacing 20 gives 24, while an ExpandCopy
			// margin of 30 gives spacing 34 and offset 38.
			intNextPageStartY = intPaceSize + 4;
			if(intNextPageStartY <= 0) {
				intNextPageStartY = 1;
			}
			else if(intNextPageStartY > intFirstPageY) {
				intNextPageStartY = intFirstPageY;
			}
			// Find highest and lowest non dokument objekter som er innefor dokument
			// objektgrensene
			intFP = intFirstPageY;
			intNextPageMoveY = intFirstPageY;
			intIDVisible = 0;
			foreach(PrintObject pob2 in printObject) {
				if(ObjectTypeIsDocumentPost(pob2) == false) {
					pob = printObject[intIDVisible];
					intTyl = pob.Y;
					if(intTyl > intTemplateLowestY) {
						// The Y < intFP test makes intFP end at the nearest such object below the
						// posts; intNextPageMoveY takes an object's Y only when that object is
						// Move or CopyText and is the nearest so far.
						if(pob.Width + (intX = pob.X) > intTemplateHighestX && intX < intTemplateLowestX && intTyl < intFP) {
							// Sjekk først at vi ikke har med oss dette objektet fra 
							// før av
							bool blnPass = false;
							foreach(int intEmpty in intEmptyPace) {
								if(intEmpty == intIDVisible) {
									blnPass = true;
								}
							}
							if(blnPass == false) {
								intFP = intTyl;
								if(pob.Move == true || pob.CopyText == true) {
									intNextPageMoveY = intTyl;
								}
							}
						}
					}
				}
				intIDVisible += 1;
			}
			// Sjekk at sidestart ikke er mindre enn første side verdiene for at vi skal holde oss
			//  under eller like på linjen og ikke øverst
			if(intNextPageY < intFP) {
				intFP = intNextPageY;
			}
			if(intNextPageY < intNextPageMoveY) {
				intNextPageMoveY = intNextPageY;
			}
			// An empty box gets a default post height equal to the bounding box height plus 4,
			// clamped to 1..template height, and that default is written back; a filled box is
			// used as typed. Example: posts spanning Y 200 to 230 give 34.
			if(PrintPostForm.textBoxFirstPageY.Text.Trim() == "") {
				intTemp = intTemplateLowestY - intTemplateHighestY + 4;
				if(intTemp <= 0) {
					intTemp = 1;
				}
				else if(intTemp > (intFirstPageY = intTemplateY)) {
					intTemp = intFirstPageY;
				}
				PrintPostForm.textBoxFirstPageY.Text = intTemp.ToString();
			}
			else {
				intTemp = Convert.ToInt32(PrintPostForm.textBoxFirstPageY.Text);
			}
			// The next-page height follows the same default rule as the first page.
			if(PrintPostForm.textBoxNextPageY.Text.Trim() == "") {
				intTemp3 = intTemplateLowestY - intTemplateHighestY + 4;
				if(intTemp3 <= 0) {
					intTemp3 = 1;
				}
				else if(intTemp3 > (intFirstPageY = intTemplateY)) {
					intTemp3 = intFirstPageY;
				}
				PrintPostForm.textBoxNextPageY.Text = intTemp3.ToString();
			}
			else {
				intTemp3 = Convert.ToInt32(PrintPostForm.textBoxNextPageY.Text);
			}
			// A typed start offset replaces the computed one in the counts below.
			if(PrintPostForm.textBoxNextPageStartY.Text.Trim() == "") {
				PrintPostForm.textBoxNextPageStartY.Text = intNextPageStartY.ToString();
			}
			else {
				intNextPageStartY = Convert.ToInt32(PrintPostForm.textBoxNextPageStartY.Text);
			}
			// The recommended minimum for both heights is the bounding box height without the 4
			// added to the defaults, clamped to 1..template height.
			intFirstPageYMin = intTemplateLowestY - intTemplateHighestY;
			intNextPageYMin = intFirstPageYMin;
			if(intFirstPageYMin <= 0) {
				intFirstPageYMin = 1;
			}
			else {
				intTyl = intTemplateY;
				if(intFirstPageYMin > intTyl) {
					intFirstPageYMin = intTyl;
				}
			}
			if(intNextPageYMin <= 0) {
				intNextPageYMin = 1;
			}
			else {
				intTyl = intTemplateY;
				if(intNextPageYMin > intTyl) {
					intNextPageYMin = intTyl;
				}
			}
			string strEnglish;
			if(selectedLanguage == "en") {
				strEnglish = "Recommended at least ";
			}
			else if(selectedLanguage == "no") {
				strEnglish = "Anbefales minst ";
			}
			else if(selectedLanguage == "de") {
				strEnglish = "Anbefales mindst ";
			}
			else if(selectedLanguage == "fi") {
				strEnglish = "Suositellaan vähintään ";
			}
			else {
				strEnglish = "Rekommenderat minst ";
			}
			PrintPostForm.labelFirstPageY.Text = strEnglish + intFirstPageYMin.ToString();
			PrintPostForm.labelNextPageY.Text = strEnglish + intNextPageYMin.ToString();
			// The start offset label recommends intPaceSize, not the offset plus 4 used as the
			// default.
			PrintPostForm.labelNextPageStartY.Text = strEnglish + intPaceSize.ToString();
			int intDocumentPostHeight;
			int intDocumentPostHeightNextPage;
			int intDocumentPostWidth;
			int intDocumentPostWidthNextPage;
			// Counts use integer division, so a partial post is dropped before 1 is added.
			// Example: intFP 500, bottom edge 200 and height 34 give 300 / 34 = 8, so 9 posts. The
			// first-page pair divides by the first-page height and the next-page pair by the
			// next-page height.
			intDocumentPostHeight = Convert.ToInt32((intFP - intTemplateLowestY) / intTemp) + 1;
			intDocumentPostHeightNextPage = Convert.ToInt32((intTemplateY - intNextPageStartY - intTemplateLowestY) / intTemp) + 1;
			intDocumentPostWidth = Convert.ToInt32((intNextPageMoveY - intNextPageStartY) / intTemp3) + 1;
			intDocumentPostWidthNextPage = Convert.ToInt32((intTemplateY - (intNextPageStartY*2)) / intTemp3) + 1;
			
			// Each Add value is capped by its Max value, then all four are clamped to 1..99, the
			// same upper bound the Leave handlers pass for these boxes.
			if(intDocumentPostHeightNextPage < intDocumentPostHeight) {
				intDocumentPostHeight = intDocumentPostHeightNextPage;
			}
			if(intDocumentPostWidthNextPage < intDocumentPostWidth) {
				intDocumentPostWidth = intDocumentPostWidthNextPage;
			}
			if(intDocumentPostHeight < 1) {
				intDocumentPostHeight = 1;
			}
			if(intDocumentPostHeightNextPage < 1) {
				intDocumentPostHeightNextPage = 1;
			}
			if(intDocumentPostWidth < 1) {
				intDocumentPostWidth = 1;
			}
			if(intDocumentPostWidthNextPage < 1) {
				intDocumentPostWidthNextPage = 1;
			}
			if(intDocumentPostHeight > 99) {
				intDocumentPostHeight = 99;
			}
			if(intDocumentPostHeightNextPage > 99) {
				intDocumentPostHeightNextPage = 99;
			}
			if(intDocumentPostWidth > 99) {
				intDocumentPostWidth = 99;
			}
			if(intDocumentPostWidthNextPage > 99) {
				intDocumentPostWidthNextPage = 99;
			}
			PrintPostForm.textBoxFirstPageAdd.Text = intDocumentPostHeight.ToString();
			PrintPostForm.textBoxFirstPageMax.Text = intDocumentPostHeightNextPage.ToString();
			PrintPostForm.textBoxNextPageAdd.Text = intDocumentPostWidth.ToString();
			PrintPostForm.textBoxNextPageMax.Text = intDocumentPostWidthNextPage.ToString();
			// Reaching this point means a document post was found, so the flag is still true.
			return firstDocumentPostObjectFound;
		}
		/// <summary>
		/// The Leave handlers keep a blank box blank and otherwise pass the text through
		/// GetIntFromString; height and offset boxes pass 9999 and 1, count boxes 99 and 1.
		/// </summary>
		private void PrintPostForm_textBoxNextPageY_Leave(object sender, EventArgs e) {
			if(PrintPostForm.textBoxNextPageY.Text.Trim() == "") {
				PrintPostForm.textBoxNextPageY.Text = "";
			}
			else {
				PrintPostForm.textBoxNextPageY.Text = GetIntFromString(PrintPostForm.textBoxNextPageY.Text, false, 9999, 1);
			}
		}
		private void PrintPostForm_textBoxNextPageStartY_Leave(object sender, EventArgs e) {
			if(PrintPostForm.textBoxNextPageStartY.Text.Trim() == "") {
				PrintPostForm.textBoxNextPageStartY.Text = "";
			}
			else {
				PrintPostForm.textBoxNextPageStartY.Text = GetIntFromString(PrintPostForm.textBoxNextPageStartY.Text, false, 9999, 1);
			}
		}
		private void PrintPostForm_textBoxNextPageMax_Leave(object sender, EventArgs e) {
			if(PrintPostForm.textBoxNextPageMax.Text.Trim() == "") {
				PrintPostForm.textBoxNextPageMax.Text = "";
			}
			else {
				PrintPostForm.textBoxNextPageMax.Text = GetIntFromString(PrintPostForm.textBoxNextPageMax.Text, false, 99, 1);
			}
		}
		private void PrintPostForm_textBoxNextPageAdd_Leave(object sender, EventArgs e) {
			if(PrintPostForm.textBoxNextPageAdd.Text.Trim() == "") {
				PrintPostForm.textBoxNextPageAdd.Text = "";
			}
			else {
				PrintPostForm.textBoxNextPageAdd.Text = GetIntFromString(PrintPostForm.textBoxNextPageAdd.Text, false, 99, 1);
			}
		}
		private void PrintPostForm_textBoxFirstPageY_Leave(object sender, EventArgs e) {
			if(PrintPostForm.textBoxFirstPageY.Text.Trim() == "") {
				PrintPostForm.textBoxFirstPageY.Text = "";
			}
			else {
				PrintPostForm.textBoxFirstPageY.Text = GetIntFromString(PrintPostForm.textBoxFirstPageY.Text, false, 9999, 1);
			}
		}
		private void PrintPostForm_textBoxFirstPageMax_Leave(object sender, EventArgs e) {
			if(PrintPostForm.textBoxFirstPageMax.Text.Trim() == "") {
				PrintPostForm.textBoxFirstPageMax.Text = "";
			}
			else {
				PrintPostForm.textBoxFirstPageMax.Text = GetIntFromString(PrintPostForm.textBoxFirstPageMax.Text, false, 99, 1);
			}
		}
		private void PrintPostForm_textBoxFirstPageAdd_Leave(object sender, EventArgs e) {
			if(PrintPostForm.textBoxFirstPageAdd.Text.Trim() == "") {
				PrintPostForm.textBoxFirstPageAdd.Text = "";
			}
			else {
				PrintPostForm.textBoxFirstPageAdd.Text = GetIntFromString(PrintPostForm.textBoxFirstPageAdd.Text, false, 99, 1);
			}
		}
		private void PrintPostForm_buttonClose_Click(object sender, EventArgs e) {
			PrintPostForm.CloseForm();
		}
		/// <summary>
		/// Writes the form's values into the selected post before closing.
		/// </summary>
		private void PrintPostForm_buttonSelect_Click(object sender, EventArgs e) {
			SelectValuesFromPrintPostForm();
			PrintPostForm.CloseForm();
		}
		/// <summary>
		/// Values are stored on the selected post first, so TranseferPostValuesToAll copies the
		/// form's values rather than the old ones; it also closes the form.
		/// </summary>
		private void PrintPostForm_buttonSelectAll_Click(object sender, EventArgs e) {
			SelectValuesFromPrintPostForm();
			TranseferPostValuesToAll();
		}
		/// <summary>
		/// Copies the seven paging fields from the selected document post to every other document
		/// post, skipping the selected index itself. The form is closed even when the selection is
		/// not a document post and nothing is copied.
		/// </summary>
		private void TranseferPostValuesToAll() {
			ObjectType ot = SelectedObject;
			if(ot.Type != ObjectTypes.None && ObjectTypeIsDocumentPost(printObject[ot.ArrayNumber]) == true) {
				int intCounter = 0;
				foreach(PrintObject pob in printObject) {
					if(ObjectTypeIsDocumentPost(pob) == true && intCounter != SelectedObject.ArrayNumber) {
						Int16 intArrayNumber = SelectedObject.ArrayNumber;
						printObject[intCounter].FirstPageAdd = printObject[intArrayNumber].FirstPageAdd;
						printObject[intCounter].FirstPageMax = printObject[SelectedObject.ArrayNumber].FirstPageMax;
						printObject[intCounter].FirstPageY = printObject[SelectedObject.ArrayNumber].FirstPageY;
						printObject[intCounter].NextPageAdd = printObject[SelectedObject.ArrayNumber].NextPageAdd;
						printObject[intCounter].NextPageMax = printObject[SelectedObject.ArrayNumber].NextPageMax;
						printObject[intCounter].NextPageStartY = printObject[SelectedObject.ArrayNumber].NextPageStartY;
						printObject[intCounter].NextPageY = printObject[SelectedObject.ArrayNumber].NextPageY;
					}
					intCounter += 1;
				}
			}
			PrintPostForm.CloseForm();
		}
		/// <summary>
		/// Stores each non-blank PrintPostForm value as Int16 on the selected document post and
		/// mirrors it into the matching masked text box on this form; a blank box leaves that field
		/// unchanged.
		/// </summary>
		private void SelectValuesFromPrintPostForm() {
			ObjectType ot = SelectedObject;
			if(ot.Type != ObjectTypes.None && ObjectTypeIsDocumentPost(printObject[ot.ArrayNumber]) == true) {
				int intArrayNumber = SelectedObject.ArrayNumber;
				if(PrintPostForm.textBoxNextPageY.Text.Trim() != "") {
					printObject[intArrayNumber].NextPageY = Convert.ToInt16(PrintPostForm.textBoxNextPageY.Text);
					maskedTextBoxNextPageY.Text = PrintPostForm.textBoxNextPageY.Text.Trim();
				}
				if(PrintPostForm.textBoxNextPageStartY.Text.Trim() != "") {
					printObject[intArrayNumber].NextPageStartY = Convert.ToInt16(PrintPostForm.textBoxNextPageStartY.Text);
					maskedTextBoxNextPageStartY.Text = PrintPostForm.textBoxNextPageStartY.Text.Trim();
				}
				if(PrintPostForm.textBoxNextPageMax.Text.Trim() != "") {
					printObject[intArrayNumber].NextPageMax = Convert.ToInt16(PrintPostForm.textBoxNextPageMax.Text);
					maskedTextBoxNextPageMax.Text = PrintPostForm.textBoxNextPageMax.Text.Trim();
				}
				if(PrintPostForm.textBoxNextPageAdd.Text.Trim() != "") {
					printObject[intArrayNumber].NextPageAdd = Convert.ToInt16(PrintPostForm.textBoxNextPageAdd.Text);
					maskedTextBoxNextPageAdd.Text = PrintPostForm.textBoxNextPageAdd.Text.Trim();
				}
				if(PrintPostForm.textBoxFirstPageY.Text.Trim() != "") {
					printObject[intArrayNumber].FirstPageY = Convert.ToInt16(PrintPostForm.textBoxFirstPageY.Text);
					maskedTextBoxFirstPageY.Text = PrintPostForm.textBoxFirstPageY.Text.Trim();
				}
				if(PrintPostForm.textBoxFirstPageMax.Text.Trim() != "") {
					printObject[intArrayNumber].FirstPageMax = Convert.ToInt16(PrintPostForm.textBoxFirstPageMax.Text);
					maskedTextBoxFirstPageMax.Text = PrintPostForm.textBoxFirstPageMax.Text.Trim();
				}
				if(PrintPostForm.textBoxFirstPageAdd.Text.Trim() != "") {
					printObject[intArrayNumber].FirstPageAdd = Convert.ToInt16(PrintPostForm.textBoxFirstPageAdd.Text);
					maskedTextBoxFirstPageAdd.Text = PrintPostForm.textBoxFirstPageAdd.Text.Trim();
				}
			}
		}
		/// <summary>
		/// Copies the values already stored on the selected post, without reading PrintPostForm,
		/// and closes that form.
		/// </summary>
		private void buttonTransferValues_Click(object sender, EventArgs e) {
			TranseferPostValuesToAll();
		}
		#endregion PrintPost Events
	}
}
