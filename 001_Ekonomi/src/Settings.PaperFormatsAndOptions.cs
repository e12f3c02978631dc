/*
 * Backs the paper-format and general-options pages of the settings form. UpdateSettings copies the
 * in-memory setting fields into the controls. The event handlers copy edits back into those
 * fields, clamping or rejecting bad input, and then call UpdateSettings to redisplay. Paper
 * formats live in the documentSize array, with currentDocumentSize as the selected index; sizes
 * are stored in centimetres and the pixel boxes are derived from floatPixelPerCm.
 * UpdatePaperFormat rebuilds the list view sorted by name, so a clicked row is mapped back to the
 * array by name, not by position. Settings_Activated loads the settings while formOpen is unset,
 * and OK saves through SaveSettings and SaveSimplifiedSettings before closing.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
namespace Ekonomi
{
	public partial class Settings : Form
	{
		/// <summary>
		/// Pushes every setting field into its control, one way only, and reads nothing back from
		/// the controls. All edit handlers call it after changing a field, so a rejected input is
		/// overwritten by the stored value.
		/// </summary>
		private void UpdateSettings()
		{
			// Cleared first so the Leave handlers, which act only while this flag is set, ignore
			// the refresh until the user edits a box again.
			propertyChanged = false;
			maskedTextBoxPrintPixelPerCm.Text = floatPixelPerCm.ToString();
			textBoxPaperFormatName.Text = documentSize[currentDocumentSize].Name;
			textBoxPaperFormatWidthCm.Text = ConvertToDecimal(documentSize[currentDocumentSize].X.ToString(), 2);
			textBoxPaperFormatHeightCm.Text = ConvertToDecimal(documentSize[currentDocumentSize].Y.ToString(), 2);
			try
			{
				// Pixels are centimetres times floatPixelPerCm, rounded by Convert.ToInt64; for
				// example 21 cm at 38 px/cm gives 798. If the conversion throws, the catch leaves
				// both pixel boxes showing their previous text.
				maskedTextBoxPaperFormatWidth.Text = Convert.ToInt64(documentSize[currentDocumentSize].X * (double)floatPixelPerCm).ToString();
				maskedTextBoxPaperFormatHeight.Text = Convert.ToInt64(documentSize[currentDocumentSize].Y * (double)floatPixelPerCm).ToString();
			}
			catch (Exception exception)
			{
			}
			checkBoxMessageValidate.Checked = boolMessageValidate;
			checkBoxMessageDelete.Checked = boolMessageDelete;
			checkBoxMessageHelp.Checked = boolMessageHelp;
			comboBoxSearchMaxResults.Text = searchMaxResults.ToString();
			checkBoxSaveFileAuto.Checked = saveFileAuto;
			comboBoxSaveFileResolution.Text = saveFileResolution.ToString();
			comboBoxSaveFileBit.Text = saveFileBit.ToString();
			comboBoxSaveFileFormat.Text = saveFileFormat;
			checkBoxSaveFileTransparent.Checked = saveFileTransparent;
			textBoxSaveFileNameOffer.Text = saveFileNameOffer;
			textBoxSaveFileNameBill.Text = saveFileNameBill;
			textBoxSaveFileNameBillRemind.Text = saveFileNameBillRemind;
			textBoxSaveFileNameCreditBill.Text = saveFileNameCreditBill;
			textBoxSaveFileNameDocumentCustomer.Text = saveFileNameDocumentCustomer;
			textBoxSaveFileNameDocumentAgreement.Text = saveFileNameDocumentAgreement;
			textBoxSaveFileNameDocumentCancel.Text = saveFileNameDocumentCancel;
			textBoxSaveFileOffer.Text = saveFilePathOffer;
			textBoxSaveFileBill.Text = saveFilePathBill;
			textBoxSaveFileBillRemind.Text = saveFilePathBillRemind;
			textBoxSaveFileCreditBill.Text = saveFilePathCreditBill;
			textBoxSaveFileDocumentCustomer.Text = saveFilePathDocumentCustomer;
			textBoxSaveFileDocumentAgreement.Text = saveFilePathDocumentAgreement;
			textBoxSaveFileDocumentCancel.Text = saveFilePathDocumentCancel;
			checkBoxSaveFileOfferPrint.Checked = saveFileOfferPrintDate;
			checkBoxSaveFileBillPrint.Checked = saveFileBillPrintDate;
			checkBoxSaveFileBillRemindPrint.Checked = saveFileBillRemindPrintDate;
			checkBoxSaveFileCreditBillPrint.Checked = saveFileCreditBillPrintDate;
			checkBoxSaveFileDocumentCustomerPrint.Checked = saveFileDocumentCustomerPrintDate;
			checkBoxSaveFileDocumentAgreementPrint.Checked = saveFileDocumentAgreementPrintDate;
			checkBoxSaveFileDocumentCancelPrint.Checked = saveFileDocumentCancelPrintDate;
			checkBoxSaveFileOfferDocument.Checked = saveFileOfferDocumentDate;
			checkBoxSaveFileBillDocument.Checked = saveFileBillDocumentDate;
			checkBoxSaveFileBillRemindDocument.Checked = saveFileBillRemindDocumentDate;
			checkBoxSaveFileCreditBillDocument.Checked = saveFileCreditBillDocumentDate;
			checkBoxSaveFileDocumentCustomerDocument.Checked = saveFileDocumentCustomerDocumentDate;
			checkBoxSaveFileDocumentAgreementDocument.Checked = saveFileDocumentAgreementDocumentDate;
			checkBoxSaveFileDocumentCancelDocument.Checked = saveFileDocumentCancelDocumentDate;
			checkBoxOptimizePerformance.Checked = boolOptimizePerformance;
			checkBoxAdvancedSearchAuto.Checked = boolAdvancedSearchAuto;
			checkBoxAdvancedSearchOpenForm.Checked = boolAdvancedSearchOpen;
			checkBoxUnmarkNewAuto.Checked = boolUnmarkNewAuto;
			checkBoxUnmarkNewDays.Checked = boolUnmarkNewDays;
			comboBoxUnmarkNewDays.Text = intUnmarkNewDays.ToString();
			// This only disables the day box. Enabling it is done in
			// checkBoxUnmarkNewDays_CheckedChanged.
			if (!checkBoxUnmarkNewDays.Checked)
			{
				comboBoxUnmarkNewDays.Enabled = false;
			}
			checkBoxSearchAllSubstrings.Checked = boolIncludeAllSubstrings;
			checkBoxFillComboBoxes.Checked = fillCustomerComboBoxes;
			// A NumericUpDown throws if Value is set outside its Minimum..Maximum, so these stored
			// counts must fall within the control's range.
			numericUpDownMaxDropDown.Value = (decimal)maxDropDown;
			numericUpDownCustomerSearchHistory.Value = (decimal)customerSearchHistory;
			// Three states map to strYesNoAsk indices: insert without asking is 0, insert and ask
			// is 1, and not inserting is 2 whatever the Ask flag holds. The same mapping is
			// repeated for agreements below.
			if (boolInsertDocumentCancel == true && !boolInsertDocumentCancelAsk)
			{
				comboBoxInsertDocumentCancel.Text = strYesNoAsk[0];
			}
			else if (boolInsertDocumentCancel == true && boolInsertDocumentCancelAsk == true)
			{
				comboBoxInsertDocumentCancel.Text = strYesNoAsk[1];
			}
			else
			{
				comboBoxInsertDocumentCancel.Text = strYesNoAsk[2];
			}
			if (boolInsertDocumentAgreement == true && !boolInsertDocumentAgreementAsk)
			{
				comboBoxInsertDocumentAgreement.Text = strYesNoAsk[0];
			}
			else if (boolInsertDocumentAgreement == true && boolInsertDocumentAgreementAsk == true)
			{
				comboBoxInsertDocumentAgreement.Text = strYesNoAsk[1];
			}
			else
			{
				comboBoxInsertDocumentAgreement.Text = strYesNoAsk[2];
			}
			checkBoxCustomerSuggestCity.Checked = customerSuggestCity;
			checkBoxCustomerAddCitiesCapital.Checked = customerAddCitiesCapital;
			checkBoxCustomerAddCities.Checked = customerAddCities;
			checkBoxCustomerSuggestCountry.Checked = customerSuggestCountry;
			textBoxPdfTitle.Text = pdfTitle;
			textBoxPdfAuthor.Text = pdfAuthor;
			textBoxPdfSubject.Text = pdfSubject;
			textBoxPdfKeywords.Text = pdfKeywords;
			SettingsPdfForm.checkBoxPdfBill.Checked = pdfSecurityBill;
			SettingsPdfForm.checkBoxPdfBillRemind.Checked = pdfSecurityBillRemind;
			SettingsPdfForm.checkBoxPdfCreditBill.Checked = pdfSecurityCreditBill;
			SettingsPdfForm.checkBoxPdfDocumentAgreement.Checked = pdfSecurityDocumentAgreement;
			SettingsPdfForm.checkBoxPdfDocumentCustomer.Checked = pdfSecurityDocumentCustomer;
			SettingsPdfForm.checkBoxPdfDocumentCancel.Checked = pdfSecurityDocumentCancel;
			SettingsPdfForm.textBoxUserPassword.Text = pdfUserPassword;
			SettingsPdfForm.textBoxOwnerPassword.Text = pdfOwnerPassword;
			SettingsPdfForm.checkBoxPdfEncrypt40bit.Checked = pdfEncrypted40Bit;
			SettingsPdfForm.checkBoxPermitAccessibilityExtractContent.Checked = pdfPermitAccessibilityExtractContent;
			SettingsPdfForm.checkBoxPermitAnnotations.Checked = pdfPermitAnnotations;
			SettingsPdfForm.checkBoxPermitAssembleDocument.Checked = pdfPermitAssembleDocument;
			SettingsPdfForm.checkBoxPermitExtractContent.Checked = pdfPermitExtractContent;
			SettingsPdfForm.checkBoxPermitFormsFill.Checked = pdfPermitFormsFill;
			SettingsPdfForm.checkBoxPermitFullQualityPrint.Checked = pdfPermitFullQualityPrint;
			SettingsPdfForm.checkBoxPermitModifyDocument.Checked = pdfPermitModifyDocument;
			SettingsPdfForm.checkBoxPermitPrint.Checked = pdfPermitPrint;
			// The match is exact and case-sensitive: "ASC" ticks ascending, "DESC" ticks
			// descending, and any other value, such as "asc" or empty, leaves both boxes unticked.
			if (sqlOrderResults != "ASC")
			{
				if (sqlOrderResults != "DESC")
				{
					checkBoxOrderAsc.Checked = false;
					checkBoxOrderDesc.Checked = false;
				}
				else
				{
					checkBoxOrderAsc.Checked = false;
					checkBoxOrderDesc.Checked = true;
				}
			}
			else
			{
				checkBoxOrderAsc.Checked = true;
				checkBoxOrderDesc.Checked = false;
			}
			textBoxEmailSmptServer.Text = emailSmptServer;
			textBoxEmailPort.Text = emailPort;
			// Convert.ToInt16 throws if the stored value does not fit a short, and the result must
			// also lie within the control's range.
			numericUpDownEmailTimeOut.Value = Convert.ToInt16(emailTimeOut);
			textBoxEmailPickupDirectoryLocation.Text = emailPickupDirectoryLocation;
			checkBoxEmailSpecifiedPickupDirectory.Checked = emailSpecifiedPickupDirectory;
			textBoxEmailFileName.Text = emailFileName;
			numericUpDownEmailWait.Value = Convert.ToInt16(emailWait);
			numericUpDownEmailMax.Value = Convert.ToInt16(emailMax);
			checkBoxEmailPreventSleep.Checked = emailPreventSleepMode;
			textBoxEmailUsername.Text = emailUsername;
			textBoxEmailPassword.Text = emailPassword;
			checkBoxEmailSsl.Checked = emailSsl;
			// Linear search for the culture whose Name equals cultureName. If none matches,
			// comboBoxCulture keeps whatever text it had.
			int num = 0;
			CultureInfo[] cultureInfoArray = arrayCultureInfo;
			while (num < cultureInfoArray.Length)
			{
				if (cultureInfoArray[num].Name != cultureName)
				{
					num++;
					cultureInfoArray = arrayCultureInfo;
				}
				else
				{
					comboBoxCulture.Text = arrayCultureInfo[num].DisplayName;
					break;
				}
			}
			// Same search by code page. The matched encoding is shown as "<code page> (<display
			// name>)", and no match leaves the box unchanged.
			int num3 = 0;
			EncodingInfo[] encodingInfoArray = arrayEncodingInfo;
			while (num3 < encodingInfoArray.Length)
			{
				if (encodingInfoArray[num3].CodePage != encodingCodePage)
				{
					num3++;
					encodingInfoArray = arrayEncodingInfo;
				}
				else
				{
					comboBoxEncoding.Text = string.Concat(arrayEncodingInfo[num3].CodePage.ToString(), " (", arrayEncodingInfo[num3].DisplayName, ")");
					break;
				}
			}
			numericUpDownUpdateCurrentListMax.Value = Convert.ToInt32(intUpdateCurrentListMax);
			textBoxTextDocumentName.Text = saveFileNameTextDocument;
			textBoxTextDocumentPath.Text = saveFilePathTextDocument;
			checkBoxTextDocumentDate.Checked = saveFileDateTextDocument;
		}

		/// <summary>
		/// Selects the format whose name equals the first selected row's text. The name is used
		/// because the list is sorted while documentSize keeps insertion order, so row indices do
		/// not match array indices. With no selection, or no name match, currentDocumentSize stays
		/// as it was.
		/// </summary>
		private void listViewPaperFormat_MouseClick(object sender, MouseEventArgs e)
		{
			string str = "";
			int num = 0;
			while (num < listViewPaperFormat.Items.Count)
			{
				if (listViewPaperFormat.Items[num].Selected == true)
				{
					str = listViewPaperFormat.Items[num].Text;
					break;
				}
				num++;
			}
			int length = 0;
			while (length < (int)this.documentSize.Length)
			{
				if (str == this.documentSize[length].Name)
				{
					currentDocumentSize = (short)length;
					UpdateSettings();
					break;
				}
				length++;
			}
		}

		/// <summary>
		/// Adds one format named strStandard_NewName, sized 21 × 29.7 cm, and selects it. If an
		/// entry with that name already exists the click does nothing, so only one unnamed new
		/// format can exist until it is renamed.
		/// </summary>
		private void buttonPaperFormatNew_Click(object sender, EventArgs e)
		{
			int num = 0;
			while (num < (int)documentSize.Length)
			{
				if (documentSize[num].Name == strStandard_NewName)
				{
					return;
				}
				num++;
			}
			// The array is one slot longer than before; every existing entry is copied into a new
			// DocumentSize through Copy, and the last slot receives the new format.
			Settings.DocumentSize[] documentSizeArray = new Settings.DocumentSize[checked((int)this.documentSize.Length + 1)];
			int length = 0;
			// The loop tests its condition only after the body, so this guard stops it from
			// touching index 0 when documentSize is empty.
			if (0 < (int)documentSize.Length)
			{
				while (true)
				{
					documentSizeArray[length] = new DocumentSize();
					documentSizeArray[length].Copy(documentSize[length]);
					length++;
					if (length < (int)documentSize.Length)
					{
						continue;
					}
					break;
				}
			}
			documentSizeArray[checked((int)documentSize.Length)] = new DocumentSize();
			documentSizeArray[checked((int)documentSize.Length)].Name = strStandard_NewName;
			documentSizeArray[checked((int)documentSize.Length)].X = 21;
			documentSizeArray[checked((int)documentSize.Length)].Y = 29.7;
			// documentSize is replaced by a second fresh array of copies made from the enlarged
			// one, and the intermediate array is then dropped.
			documentSize = null;
			Settings.DocumentSize[] documentSizeArray1 = new Settings.DocumentSize[checked((int)documentSizeArray.Length)];
			documentSize = documentSizeArray1;
			int num1 = 0;
			if (0 < (int)documentSizeArray1.Length)
			{
				while (true)
				{
					documentSize[num1] = new DocumentSize();
					documentSize[num1].Copy(documentSizeArray[num1]);
					num1++;
					if (num1 < (int)documentSize.Length)
					{
						continue;
					}
					break;
				}
			}
			// The new entry is the last element, so it becomes current. The name box is then
			// focused with its text selected, ready for typing a real name.
			currentDocumentSize = (short)(documentSize.Length - 1);
			UpdateSettings();
			UpdatePaperFormat();
			textBoxPaperFormatName.Focus();
			textBoxPaperFormatName.SelectAll();
		}

		/// <summary>
		/// Rebuilds the list from documentSize in array order. Clear also removes any columns.
		/// Setting Sorting to Ascending then displays the rows by name, which is why rows are
		/// matched to formats by name elsewhere.
		/// </summary>
		private void UpdatePaperFormat()
		{
			listViewPaperFormat.Clear();
			int num = 0;
			Settings.DocumentSize[] documentSizeArray = documentSize;
			if (0 < documentSizeArray.Length)
			{
				while (true)
				{
					listViewPaperFormat.Items.Add(documentSizeArray[num].Name);
					num++;
					documentSizeArray = documentSize;
					if (num < documentSizeArray.Length)
					{
						continue;
					}
					break;
				}
			}
			listViewPaperFormat.Sorting = SortOrder.Ascending;
		}

		/// <summary>
		/// Removes the current format, but only when at least two exist, so one format always
		/// remains. Afterwards the last remaining format becomes current, not a neighbour of the
		/// deleted one.
		/// </summary>
		private void buttonPaperFormatDelete_Click(object sender, EventArgs e)
		{
			int length = documentSize.Length;
			if (length >= 2)
			{
				Settings.DocumentSize[] documentSizeArray = new Settings.DocumentSize[checked((int)length - 1)];
				int num = 0;
				if (0 < (int)documentSizeArray.Length)
				{
					// Copies the entries before the deleted index. For 4 formats with
					// currentDocumentSize 1, this copies index 0 and stops at 1. If the last index
					// is deleted, it copies every slot of the shorter array and the shift loop
					// below is skipped.
					while (num != currentDocumentSize)
					{
						documentSizeArray[num] = new DocumentSize();
						documentSizeArray[num].Copy(documentSize[num]);
						num++;
						if (num < (int)documentSizeArray.Length)
						{
							continue;
						}
						break;
					}
				}
				// Shifts the entries after the deleted one down by one. Continuing the example,
				// old 2 goes to 1 and old 3 goes to 2. When index 0 is deleted, only this loop
				// runs.
				int num1 = num;
				if (num < (int)documentSizeArray.Length)
				{
					while (true)
					{
						documentSizeArray[num1] = new DocumentSize();
						int num2 = checked(num1 + 1);
						documentSizeArray[num1].Copy(documentSize[num2]);
						num1 = num2;
						if (num1 < (int)documentSizeArray.Length)
						{
							continue;
						}
						break;
					}
				}
				documentSize = null;
				Settings.DocumentSize[] documentSizeArray1 = new Settings.DocumentSize[checked((int)documentSizeArray.Length)];
				documentSize = documentSizeArray1;
				int num3 = 0;
				if (0 < (int)documentSizeArray1.Length)
				{
					while (true)
					{
						documentSize[num3] = new DocumentSize();
						documentSize[num3].Copy(documentSizeArray[num3]);
						num3++;
						if (num3 < (int)documentSize.Length)
						{
							continue;
						}
						break;
					}
				}
				currentDocumentSize = (short)(documentSize.Length - 1);
				UpdateSettings();
				UpdatePaperFormat();
			}
		}

		/// <summary>
		/// Marks that the user edited a box. Every Leave handler guarded by propertyChanged acts
		/// only after this has run since the last UpdateSettings.
		/// </summary>
		private void textBox_TextChanged(object sender, EventArgs e)
		{
			propertyChanged = true;
		}

		/// <summary>
		/// Renames the current format with the trimmed text. A name that exactly matches another
		/// format's name (case-sensitive, the current entry itself excluded) shows a message and
		/// restores the old name. An empty name is also reverted. An accepted name rebuilds the
		/// sorted list.
		/// </summary>
		private void textBoxPaperFormatName_Leave(object sender, EventArgs e)
		{
			if (propertyChanged)
			{
				textBoxPaperFormatName.Text = textBoxPaperFormatName.Text.Trim();
				int num = 0;
				Settings.DocumentSize[] documentSizeArray = documentSize;
				if (0 < documentSizeArray.Length)
				{
					while (true)
					{
						if (num != currentDocumentSize && textBoxPaperFormatName.Text == documentSizeArray[num].Name)
						{
							MessageBoxNameExist(textBoxPaperFormatName.Text);
							UpdateSettings();
							return;
						}
						else
						{
							num++;
							documentSizeArray = documentSize;
							if (num >= documentSizeArray.Length)
							{
								break;
							}
						}
					}
				}
				if (string.IsNullOrEmpty(textBoxPaperFormatName.Text))
				{
					UpdateSettings();
				}
				else
				{
					documentSize[currentDocumentSize].Name = textBoxPaperFormatName.Text;
					UpdateSettings();
					UpdatePaperFormat();
				}
			}
		}

		private void maskedTextBoxPaperFormatWidth_Leave(object sender, EventArgs e)
		{
			if (propertyChanged)
			{
				// Pixel values of 200 or less, and text that is no number (an emptied box), leave
				// the size unchanged.
				if (short.TryParse(maskedTextBoxPaperFormatWidth.Text, out short pixels) && pixels > 200)
				{
					double num = Convert.ToSingle(maskedTextBoxPaperFormatWidth.Text);
					// Converts pixels back to centimetres at the current resolution; for example
					// 800 px at 40 px/cm stores 20 cm. A value above 32767 fails the short parse
					// and is ignored too.
					documentSize[currentDocumentSize].X = num / (double)floatPixelPerCm;
				}
				UpdateSettings();
				UpdatePaperFormat();
			}
		}

		private void maskedTextBoxPaperFormatHeight_Leave(object sender, EventArgs e)
		{
			// Same rule as the width: only a short above 200 px is accepted and stored as
			// centimetres.
			if (propertyChanged)
			{
				if (short.TryParse(maskedTextBoxPaperFormatHeight.Text, out short pixels) && pixels > 200)
				{
					double num = Convert.ToSingle(maskedTextBoxPaperFormatHeight.Text);
					documentSize[currentDocumentSize].Y = num / (double)floatPixelPerCm;
				}
				UpdateSettings();
				UpdatePaperFormat();
			}
		}

		/// <summary>
		/// Cleans the text with GetDoubleFromString, then parses it with Convert.ToSingle. Only
		/// values strictly between 1 and 100 cm are stored; 1 or 0.5 is ignored, 21 is accepted. A
		/// parse failure is swallowed, and the refresh redisplays the stored width.
		/// </summary>
		private void textBoxPaperFormatWidthCm_Leave(object sender, EventArgs e)
		{
			if (propertyChanged)
			{
				textBoxPaperFormatWidthCm.Text = GetDoubleFromString(textBoxPaperFormatWidthCm.Text, false, 99);
				try
				{
					float single = Convert.ToSingle(textBoxPaperFormatWidthCm.Text);
					if (single > 1f && single < 100)
					{
						documentSize[currentDocumentSize].X = (double)single;
					}
				}
				catch (Exception exception)
				{
				}
				UpdateSettings();
				UpdatePaperFormat();
			}
		}

		private void textBoxPaperFormatHeightCm_Leave(object sender, EventArgs e)
		{
			if (propertyChanged)
			{
				// Same cleaning and 1–100 cm bound as the width box, applied to the height.
				textBoxPaperFormatHeightCm.Text = GetDoubleFromString(textBoxPaperFormatHeightCm.Text, false, 99);
				try
				{
					float single = Convert.ToSingle(textBoxPaperFormatHeightCm.Text);
					if (single > 1f && single < 100)
					{
						documentSize[currentDocumentSize].Y = (double)single;
					}
				}
				catch (Exception exception)
				{
				}
				UpdateSettings();
				UpdatePaperFormat();
			}
		}

		private void maskedTextBoxPrintPixelPerCm_Leave(object sender, EventArgs e)
		{
			short num;
			if (propertyChanged)
			{
				// Resolution is accepted only between 6 and 99 px/cm. Any other number, or text
				// that is no number (an emptied box), is ignored, and the refresh shows the old
				// value again.
				if (short.TryParse(maskedTextBoxPrintPixelPerCm.Text, out num) && num >= 6 && num <= 99)
				{
					floatPixelPerCm = num;
				}
				// Because sizes are stored in centimetres, a new resolution changes only the
				// derived pixel boxes; 21 cm shows as 840 px at 40 px/cm.
				UpdateSettings();
				UpdatePaperFormat();
			}
		}

		/// <summary>
		/// Saving runs before SettingsClose, and Cancel calls neither save method.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			SaveSettings();
			SaveSimplifiedSettings();
			SettingsClose();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			SettingsClose();
		}

		/// <summary>
		/// While the PDF settings form is visible, activation hands focus to it. Otherwise the
		/// settings are loaded only while formOpen is false, and later activations skip the load.
		/// </summary>
		private void Settings_Activated(object sender, EventArgs e)
		{
			if (SettingsPdfForm.Visible == true)
			{
				SettingsPdfForm.Focus();
			}
			else if (formOpen != true)
			{
				DeclareCommonParameters();
				LoadFileSettings();
				LoadSettings();
				// A stored index past the end of the loaded formats, such as 5 with only 3
				// formats, is reset to the first format before anything reads
				// documentSize[currentDocumentSize].
				if (currentDocumentSize + 1 > this.documentSize.Length)
				{
					currentDocumentSize = 0;
				}
				UpdatePaperFormat();
				UpdateSettings();
				formOpen = true;
			}
		}

		/// <summary>
		/// The MarshalAs attribute only changes how the bool is marshalled to unmanaged code as one
		/// byte; managed callers see an ordinary bool.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckListForName(ListView listView, string name)
		{
			name = name.Trim();
			int num = 0;
			while (num < listView.Items.Count)
			{
				if (name == listView.Items[num].Text.Trim())
				{
					MessageBoxNameExist(name);
					return true;
				}
				num++;
			}
			return false;
		}

		/// <summary>
		/// Picks the message by selectedLanguage: "en" gets the English text. Among the other
		/// codes, "no" and "de" share one text, "fi" has its own, and any other code gets the final
		/// default text.
		/// </summary>
		private void MessageBoxNameExist(string name)
		{
			string str;
			if (selectedLanguage != "en")
			{
				str = (!(selectedLanguage == "no") ? (!(selectedLanguage == "de") ? (!(selectedLanguage == "fi") ? "Objektet '" + name + "' finns redan." : string.Concat("'", name, "'-objekti on jo olemassa.")) : "Objektet '" + name + "' eksisterer allerede.") : "Objektet '" + name + "' eksisterer allerede.");
			}
			else
			{
				str = string.Concat("The object '", name, "' already exists.");
			}
			MessageBox.Show(str, GetMessageTitle(str), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		/// <summary>
		/// Returns the chosen folder, or an empty string when the dialog is cancelled or no path is
		/// selected. Callers test for empty and keep their current path in that case.
		/// </summary>
		private string OpenFolderBrowser()
		{
			string str;
			folderBrowserDialog.Description = "Välj katalog";
			if (folderBrowserDialog.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(folderBrowserDialog.SelectedPath))
			{
				str = "";
			}
			else
			{
				str = folderBrowserDialog.SelectedPath;
			}
			return str;
		}

		private void checkBoxMessageValidate_CheckedChanged(object sender, EventArgs e)
		{
			boolMessageValidate = checkBoxMessageValidate.Checked;
		}

		private void checkBoxMessageDelete_CheckedChanged(object sender, EventArgs e)
		{
			boolMessageDelete = checkBoxMessageDelete.Checked;
		}

		/// <summary>
		/// Remembers the text on entry so the Leave handler can restore it when the new text is not
		/// a number.
		/// </summary>
		private void comboBoxSearchMaxResults_Enter(object sender, EventArgs e)
		{
			currentControlText = comboBoxSearchMaxResults.Text;
		}

		/// <summary>
		/// Parses the text as Int64 and clamps it to 1..32766; for example "0" becomes 1 and
		/// "50000" becomes 32766. Empty or non-numeric text throws, which restores the entry text
		/// and leaves searchMaxResults unchanged.
		/// </summary>
		private void comboBoxSearchMaxResults_Leave(object sender, EventArgs e)
		{
			try
			{
				long int64 = Convert.ToInt64(comboBoxSearchMaxResults.Text);
				if (int64 < (long)1)
				{
					int64 = (long)1;
				}
				else if (int64 > (long)32766)
				{
					int64 = (long)32766;
				}
				short num = Convert.ToInt16(int64);
				comboBoxSearchMaxResults.Text = num.ToString();
				searchMaxResults = num;
			}
			catch (Exception exception)
			{
				comboBoxSearchMaxResults.Text = currentControlText;
			}
		}

		private void checkBoxMessageHelp_CheckedChanged(object sender, EventArgs e)
		{
			boolMessageHelp = checkBoxMessageHelp.Checked;
		}

		/// <summary>
		/// Parses the text as Int16 and clamps it to 30..9999, so "10" becomes 30 and "20000"
		/// becomes 9999. Text that fails to parse, including "40000", which overflows a short,
		/// resets the resolution to 96.
		/// </summary>
		private void comboBoxSaveFileResolution_Leave(object sender, EventArgs e)
		{
			short num = 0;
			try
			{
				num = Convert.ToInt16(comboBoxSaveFileResolution.Text);
			}
			catch (Exception exception)
			{
				num = 96;
				comboBoxSaveFileResolution.Text = num.ToString();
				saveFileResolution = 96;
				return;
			}
			if (num < 30)
			{
				num = 30;
			}
			else if (num > 9999)
			{
				num = 9999;
			}
			short num1 = num;
			comboBoxSaveFileResolution.Text = num1.ToString();
			saveFileResolution = num;
		}

		private void comboBoxSaveFileBit_SelectionChangeCommitted(object sender, EventArgs e)
		{
			saveFileBit = Convert.ToInt16(comboBoxSaveFileBit.Text);
		}

		private void comboBoxSaveFileFormat_SelectionChangeCommitted(object sender, EventArgs e)
		{
			saveFileFormat = comboBoxSaveFileFormat.Text;
		}

		/// <summary>
		/// The Focused test lets only changes the user makes to the box update the field. A change
		/// made while the box lacks focus, such as from UpdateSettings, is not written back.
		/// </summary>
		private void checkBoxSaveFileTransparent_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxSaveFileTransparent.Focused == true)
			{
				saveFileTransparent = checkBoxSaveFileTransparent.Checked;
			}
		}

		/// <summary>
		/// File-name boxes clean their text with RemoveInvalidPathChar passing true. The
		/// folder-path boxes below pass false.
		/// </summary>
		private void textBoxSaveFileNameBill_Leave(object sender, EventArgs e)
		{
			textBoxSaveFileNameBill.Text = RemoveInvalidPathChar(textBoxSaveFileNameBill.Text, true);
			saveFileNameBill = textBoxSaveFileNameBill.Text;
		}

		private void textBoxSaveFileNameBillRemind_Leave(object sender, EventArgs e)
		{
			textBoxSaveFileNameBillRemind.Text = RemoveInvalidPathChar(textBoxSaveFileNameBillRemind.Text, true);
			saveFileNameBillRemind = textBoxSaveFileNameBillRemind.Text;
		}

		private void textBoxSaveFileNameCreditBill_Leave(object sender, EventArgs e)
		{
			textBoxSaveFileNameCreditBill.Text = RemoveInvalidPathChar(textBoxSaveFileNameCreditBill.Text, true);
			saveFileNameCreditBill = textBoxSaveFileNameCreditBill.Text;
		}

		/// <summary>
		/// The path is cleaned and stored first. ValidPath is then called only for a non-empty
		/// path, so clearing the box is allowed.
		/// </summary>
		private void textBoxSaveFileBill_Leave(object sender, EventArgs e)
		{
			textBoxSaveFileBill.Text = RemoveInvalidPathChar(textBoxSaveFileBill.Text, false);
			saveFilePathBill = textBoxSaveFileBill.Text;
			if (!string.IsNullOrEmpty(saveFilePathBill))
			{
				ValidPath(saveFilePathBill, true);
			}
		}

		private void textBoxSaveFileBillRemind_Leave(object sender, EventArgs e)
		{
			textBoxSaveFileBillRemind.Text = RemoveInvalidPathChar(textBoxSaveFileBillRemind.Text, false);
			saveFilePathBillRemind = textBoxSaveFileBillRemind.Text;
			if (!string.IsNullOrEmpty(saveFilePathBillRemind))
			{
				ValidPath(saveFilePathBillRemind, true);
			}
		}

		private void textBoxSaveFileCreditBill_Leave(object sender, EventArgs e)
		{
			textBoxSaveFileCreditBill.Text = RemoveInvalidPathChar(textBoxSaveFileCreditBill.Text, false);
			saveFilePathCreditBill = textBoxSaveFileCreditBill.Text;
			if (!string.IsNullOrEmpty(saveFilePathCreditBill))
			{
				ValidPath(saveFilePathCreditBill, true);
			}
		}

		/// <summary>
		/// Only a folder actually chosen in the dialog replaces the path. That path is stored
		/// without passing through RemoveInvalidPathChar or ValidPath.
		/// </summary>
		private void buttonSaveFileBill_Click(object sender, EventArgs e)
		{
			string str = OpenFolderBrowser();
			if (!string.IsNullOrEmpty(str))
			{
				textBoxSaveFileBill.Text = str;
				saveFilePathBill = textBoxSaveFileBill.Text;
			}
		}

		private void buttonSaveFileBillRemind_Click(object sender, EventArgs e)
		{
			string str = OpenFolderBrowser();
			if (!string.IsNullOrEmpty(str))
			{
				textBoxSaveFileBillRemind.Text = str;
				saveFilePathBillRemind = textBoxSaveFileBillRemind.Text;
			}
		}

		private void buttonSaveFileCreditBill_Click(object sender, EventArgs e)
		{
			string str = OpenFolderBrowser();
			if (!string.IsNullOrEmpty(str))
			{
				textBoxSaveFileCreditBill.Text = str;
				saveFilePathCreditBill = textBoxSaveFileCreditBill.Text;
			}
		}

		private void checkBoxSaveFileAuto_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxSaveFileAuto.Focused == true)
			{
				saveFileAuto = checkBoxSaveFileAuto.Checked;
			}
		}

		private void checkBoxOptimizePerformance_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxOptimizePerformance.Focused == true)
			{
				boolOptimizePerformance = checkBoxOptimizePerformance.Checked;
			}
		}

		/// <summary>
		/// Turning automatic advanced search off also turns off opening its form, so the open
		/// option is never left on without the automatic option.
		/// </summary>
		private void checkBoxAdvancedSearchAuto_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxAdvancedSearchAuto.Enabled == true)
			{
				boolAdvancedSearchAuto = checkBoxAdvancedSearchAuto.Checked;
				if (!checkBoxAdvancedSearchAuto.Checked)
				{
					checkBoxAdvancedSearchOpenForm.Checked = false;
					boolAdvancedSearchOpen = false;
				}
			}
		}

		private void checkBoxAdvancedSearchOpenForm_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxAdvancedSearchOpenForm.Enabled == true)
			{
				boolAdvancedSearchOpen = checkBoxAdvancedSearchOpenForm.Checked;
			}
		}

		/// <summary>
		/// Automatic unmarking and unmarking after a number of days exclude each other: ticking
		/// this box unticks the days option.
		/// </summary>
		private void checkBoxUnmarkNewAuto_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxUnmarkNewAuto.Enabled == true)
			{
				boolUnmarkNewAuto = checkBoxUnmarkNewAuto.Checked;
				if (checkBoxUnmarkNewAuto.Checked == true)
				{
					checkBoxUnmarkNewDays.Checked = false;
					boolUnmarkNewDays = false;
				}
			}
		}

		/// <summary>
		/// The day-count box follows this check box's state whether or not the check box is
		/// enabled. The stored flags change only while it is enabled.
		/// </summary>
		private void checkBoxUnmarkNewDays_CheckedChanged(object sender, EventArgs e)
		{
			if (!checkBoxUnmarkNewDays.Checked)
			{
				comboBoxUnmarkNewDays.Enabled = false;
			}
			else
			{
				comboBoxUnmarkNewDays.Enabled = true;
			}
			if (checkBoxUnmarkNewDays.Enabled == true)
			{
				boolUnmarkNewDays = checkBoxUnmarkNewDays.Checked;
				// Ticking this box clears automatic unmarking, as ticking that one clears this.
				if (checkBoxUnmarkNewDays.Checked)
				{
					checkBoxUnmarkNewAuto.Checked = false;
					boolUnmarkNewAuto = false;
				}
			}
		}

		/// <summary>
		/// Parses the day count as Int32; non-numeric text becomes 1. The result is clamped to
		/// 1..999, so "1500" becomes 999 and "-3" becomes 1, and the clamped value is shown and
		/// stored.
		/// </summary>
		private void comboBoxUnmarkNewDays_Leave(object sender, EventArgs e)
		{
			int num;
			if (comboBoxUnmarkNewDays.Enabled == true)
			{
				num = 0;
				try
				{
					num = Convert.ToInt32(comboBoxUnmarkNewDays.Text);
				}
				catch (Exception exception)
				{
					num = 1;
				}
				if (num > 999)
				{
					num = 999;
				}
				else if (num < 1)
				{
					num = 1;
				}
				int num1 = num;
				comboBoxUnmarkNewDays.Text = num1.ToString();
				intUnmarkNewDays = (short)num;
			}
		}

		private void checkBoxFillComboBoxes_CheckedChanged(object sender, EventArgs e)
		{
			fillCustomerComboBoxes = checkBoxFillComboBoxes.Checked;
		}

		/// <summary>
		/// Stores the drop-down limit as a short. Convert.ToInt16 rounds a fractional decimal to
		/// the nearest whole number.
		/// </summary>
		private void numericUpDown1_ValueChanged(object sender, EventArgs e)
		{
			decimal value = numericUpDownMaxDropDown.Value;
			maxDropDown = Convert.ToInt16(value);
		}

		private void numericUpDownCustomerSearchHistory_ValueChanged(object sender, EventArgs e)
		{
			decimal value = numericUpDownCustomerSearchHistory.Value;
			customerSearchHistory = Convert.ToInt16(value);
		}
	}
}
