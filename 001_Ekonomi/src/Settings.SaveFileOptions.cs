/*
 * Holds the event handlers of the settings form's save-file, PDF, search, e-mail, encoding and
 * customer options, plus the routines that save and restore the form's own position and size. Each
 * handler copies the edited control's value into a matching field of the form, so those fields
 * rather than the controls hold the current settings. Folder and file-name boxes are first passed
 * through RemoveInvalidPathChar and written back to the control before the field is set. Most
 * check box and numeric handlers act only while their control has focus, so values set from code
 * do not change the fields. SaveSettingsForm and LoadSettingsForm must agree on the order of the
 * five strings in the settings file, and both retry with a pause between attempts.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.IO;

namespace Ekonomi
{
	public partial class Settings : System.Windows.Forms.Form
	{
		/// <summary>
		/// Writes a tag string, then X, Y, width and height as decimal text to formDirectory plus
		/// "Settings.frm". Each attempt recreates the file, so a failed attempt leaves no partial
		/// mix with older content. It tries up to maxSaveAttempts times and sleeps
		/// timeBetweenSaveLoad milliseconds after every failure, including the last. It returns
		/// true on the first complete write, and false if every attempt failed or maxSaveAttempts
		/// is zero or less.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveSettingsForm()
		{
			int intLoad;
			byte bytSuccess = (byte)0;
			FileStream fs = null;

			// With maxSaveAttempts set to 3 and a locked file, three attempts run, each followed
			// by a pause, and the loop ends without success.
			for (intLoad = 0; intLoad < this.maxSaveAttempts; ++intLoad)
			{
				try
				{
					fs = new FileStream(this.formDirectory + "Settings.frm", FileMode.Create);
					BinaryWriter bw = new BinaryWriter(fs);
					// LoadSettingsForm reads these five length-prefixed strings back in the same
					// order, so any field added here must be added there at the same position.
					bw.Write("Settings");
					bw.Write(Location.X.ToString());
					bw.Write(Location.Y.ToString());
					bw.Write(Size.Width.ToString());
					bw.Write(Size.Height.ToString());
					fs.Close();
					// The flag is set only after Close has returned, so a failure while flushing
					// on close still counts as a failed attempt.
					bytSuccess = (byte)1;
					break;
				}
				catch (Exception)
				{
					// fs is still null when the FileStream constructor itself threw, and Close
					// then throws too; this inner catch swallows that so the retry loop continues.
					try
					{
						fs.Close();
					}
					catch (Exception)
					{
					}
					Thread.Sleep((int)this.timeBetweenSaveLoad);
				}
			}
			if (bytSuccess != (byte)0)
				return true;
			// Runs only after all attempts failed, and repeats the close of whatever stream fs
			// last held, ignoring any error.
			try
			{
				fs.Close();
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Restores Location and Size from the file written by SaveSettingsForm, with up to
		/// maxLoadAttempts attempts. A missing file ends the method at once with false. Any other
		/// error, such as a locked file, a missing directory, text that is not a number, or a
		/// number outside the Int16 range, closes the stream and sleeps timeBetweenSaveLoad
		/// milliseconds before the next attempt. It returns true only when all four numbers were
		/// read and applied.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadSettingsForm()
		{
			int intLoad;
			byte bytSuccess = (byte)0;
			FileStream fs = (FileStream)null;
			for (intLoad = 0; intLoad < this.maxLoadAttempts; ++intLoad)
			{
				try
				{
					fs = new FileStream(this.formDirectory + "Settings.frm", FileMode.Open, FileAccess.Read);
					BinaryReader br = new BinaryReader(fs);
					// The leading tag string is read and discarded without being checked.
					br.ReadString();
					// Location is assigned before the size values are read, so a failure while
					// reading the size leaves the new position applied and the old size in place.
					Location = new Point(Convert.ToInt16(br.ReadString()), Convert.ToInt16(br.ReadString()));
					// For example, stored strings "800" and "600" give a Point(800, 600), which
					// the Size constructor turns into width 800 and height 600.
					Size = new Size(new Point(Convert.ToInt16(br.ReadString()), Convert.ToInt16(br.ReadString())));
					fs.Close();
					bytSuccess = (byte)1;
					break;
				}
				catch (Exception ex)
				{
					try
					{
						fs.Close();
					}
					catch (Exception)
					{
					}
					// FileNotFoundException is the only exception that skips the remaining
					// attempts; a missing directory raises DirectoryNotFoundException instead and
					// is retried.
					if (ex is FileNotFoundException)
						return false;
					else
					{
						Thread.Sleep((int)this.timeBetweenSaveLoad);
					}
				}
			}
			return bytSuccess != (byte)0;
		}

		private void comboBoxUserUser_SelectionChangeCommitted(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// File-name boxes pass true to RemoveInvalidPathChar and folder boxes pass false, so the
		/// two kinds of field are cleaned differently.
		/// </summary>
		private void textBoxSaveFileNameDocumentCustomer_Leave(object sender, EventArgs e)
		{
			this.textBoxSaveFileNameDocumentCustomer.Text = this.RemoveInvalidPathChar(this.textBoxSaveFileNameDocumentCustomer.Text, true);
			this.saveFileNameDocumentCustomer = this.textBoxSaveFileNameDocumentCustomer.Text;
		}

		private void textBoxSaveFileNameDocumentAgreement_Leave(object sender, EventArgs e)
		{
			this.textBoxSaveFileNameDocumentAgreement.Text = this.RemoveInvalidPathChar(this.textBoxSaveFileNameDocumentAgreement.Text, true);
			this.saveFileNameDocumentAgreement = this.textBoxSaveFileNameDocumentAgreement.Text;
		}

		private void textBoxSaveFileNameDocumentCancel_Leave(object sender, EventArgs e)
		{
			this.textBoxSaveFileNameDocumentCancel.Text = this.RemoveInvalidPathChar(this.textBoxSaveFileNameDocumentCancel.Text, true);
			this.saveFileNameDocumentCancel = this.textBoxSaveFileNameDocumentCancel.Text;
		}

		private void textBoxSaveFileDocumentCustomer_Leave(object sender, EventArgs e)
		{
			// The cleaned text is stored even when ValidPath is then called, and ValidPath's
			// result is not used, so the field keeps the path either way.
			this.textBoxSaveFileDocumentCustomer.Text = this.RemoveInvalidPathChar(this.textBoxSaveFileDocumentCustomer.Text, false);
			string text = this.textBoxSaveFileDocumentCustomer.Text;
			this.saveFilePathDocumentCustomer = text;
			// An empty box clears the stored path and skips validation.
			if (string.IsNullOrEmpty(text))
				return;
			this.ValidPath(this.saveFilePathDocumentCustomer, true);
		}

		private void textBoxSaveFileDocumentAgreement_Leave(object sender, EventArgs e)
		{
			this.textBoxSaveFileDocumentAgreement.Text = this.RemoveInvalidPathChar(this.textBoxSaveFileDocumentAgreement.Text, false);
			string text = this.textBoxSaveFileDocumentAgreement.Text;
			this.saveFilePathDocumentAgreement = text;
			if (string.IsNullOrEmpty(text))
				return;
			this.ValidPath(this.saveFilePathDocumentAgreement, true);
		}

		private void textBoxSaveFileDocumentCancel_Leave(object sender, EventArgs e)
		{
			this.textBoxSaveFileDocumentCancel.Text = this.RemoveInvalidPathChar(this.textBoxSaveFileDocumentCancel.Text, false);
			string text = this.textBoxSaveFileDocumentCancel.Text;
			this.saveFilePathDocumentCancel = text;
			if (string.IsNullOrEmpty(text))
				return;
			this.ValidPath(this.saveFilePathDocumentCancel, true);
		}

		private void buttonSaveFileDocumentCustomer_Click(object sender, EventArgs e)
		{
			// An empty or null result from the folder browser leaves both the box and the stored
			// path unchanged.
			string path = this.OpenFolderBrowser();
			if (string.IsNullOrEmpty(path))
				return;
			this.textBoxSaveFileDocumentCustomer.Text = path;
			this.saveFilePathDocumentCustomer = this.textBoxSaveFileDocumentCustomer.Text;
		}

		private void buttonSaveFileDocumentAgreement_Click(object sender, EventArgs e)
		{
			string path = this.OpenFolderBrowser();
			if (string.IsNullOrEmpty(path))
				return;
			this.textBoxSaveFileDocumentAgreement.Text = path;
			this.saveFilePathDocumentAgreement = this.textBoxSaveFileDocumentAgreement.Text;
		}

		private void buttonSaveFileDocumentCancel_Click(object sender, EventArgs e)
		{
			string path = this.OpenFolderBrowser();
			if (string.IsNullOrEmpty(path))
				return;
			this.textBoxSaveFileDocumentCancel.Text = path;
			this.saveFilePathDocumentCancel = this.textBoxSaveFileDocumentCancel.Text;
		}

		private void checkBoxSaveFileBillPrint_CheckedChanged(object sender, EventArgs e)
		{
			// The Focused test lets only a change made by the user reach the field; a Checked
			// value set from code while the box has no focus is ignored.
			if (!this.checkBoxSaveFileBillPrint.Focused)
				return;
			this.saveFileBillPrintDate = this.checkBoxSaveFileBillPrint.Checked;
		}

		private void checkBoxSaveFileBillRemindPrint_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxSaveFileBillRemindPrint.Focused)
				return;
			this.saveFileBillRemindPrintDate = this.checkBoxSaveFileBillRemindPrint.Checked;
		}

		private void checkBoxSaveFileCreditBillPrint_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxSaveFileCreditBillPrint.Focused)
				return;
			this.saveFileCreditBillPrintDate = this.checkBoxSaveFileCreditBillPrint.Checked;
		}

		private void checkBoxSaveFileDocumentCustomerPrint_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxSaveFileDocumentCustomerPrint.Focused)
				return;
			this.saveFileDocumentCustomerPrintDate = this.checkBoxSaveFileDocumentCustomerPrint.Checked;
		}

		private void checkBoxSaveFileDocumentAgreementPrint_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxSaveFileDocumentAgreementPrint.Focused)
				return;
			this.saveFileDocumentAgreementPrintDate = this.checkBoxSaveFileDocumentAgreementPrint.Checked;
		}

		private void checkBoxSaveFileDocumentCancelPrint_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxSaveFileDocumentCancelPrint.Focused)
				return;
			this.saveFileDocumentCancelPrintDate = this.checkBoxSaveFileDocumentCancelPrint.Checked;
		}

		private void checkBoxSaveFileBillDocument_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxSaveFileBillDocument.Focused)
				return;
			this.saveFileBillDocumentDate = this.checkBoxSaveFileBillDocument.Checked;
		}

		private void checkBoxSaveFileBillRemindDocument_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxSaveFileBillRemindDocument.Focused)
				return;
			this.saveFileBillRemindDocumentDate = this.checkBoxSaveFileBillRemindDocument.Checked;
		}

		private void checkBoxSaveFileCreditBillDocument_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxSaveFileCreditBillDocument.Focused)
				return;
			this.saveFileCreditBillDocumentDate = this.checkBoxSaveFileCreditBillDocument.Checked;
		}

		private void checkBoxSaveFileDocumentCustomerDocument_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxSaveFileDocumentCustomerDocument.Focused)
				return;
			this.saveFileDocumentCustomerDocumentDate = this.checkBoxSaveFileDocumentCustomerDocument.Checked;
		}

		private void checkBoxSaveFileDocumentAgreementDocument_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxSaveFileDocumentAgreementDocument.Focused)
				return;
			this.saveFileDocumentAgreementDocumentDate = this.checkBoxSaveFileDocumentAgreementDocument.Checked;
		}

		private void checkBoxSaveFileDocumentCancelDocument_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxSaveFileDocumentCancelDocument.Focused)
				return;
			this.saveFileDocumentCancelDocumentDate = this.checkBoxSaveFileDocumentCancelDocument.Checked;
		}

		private void comboBoxInsertDocumentAgreement_SelectedIndexChanged(object sender, EventArgs e)
		{
			// strYesNoAsk[0] means insert without asking, strYesNoAsk[1] means insert and ask, and
			// any other text, including an empty one, turns both flags off.
			if (this.comboBoxInsertDocumentAgreement.Text == this.strYesNoAsk[0])
			{
				this.boolInsertDocumentAgreement = true;
				this.boolInsertDocumentAgreementAsk = false;
			}
			else if (this.comboBoxInsertDocumentAgreement.Text == this.strYesNoAsk[1])
			{
				this.boolInsertDocumentAgreement = true;
				this.boolInsertDocumentAgreementAsk = true;
			}
			else
			{
				this.boolInsertDocumentAgreement = false;
				this.boolInsertDocumentAgreementAsk = false;
			}
		}

		private void comboBoxInsertDocumentCancel_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.comboBoxInsertDocumentCancel.Text == this.strYesNoAsk[0])
			{
				this.boolInsertDocumentCancel = true;
				this.boolInsertDocumentCancelAsk = false;
			}
			else if (this.comboBoxInsertDocumentCancel.Text == this.strYesNoAsk[1])
			{
				this.boolInsertDocumentCancel = true;
				this.boolInsertDocumentCancelAsk = true;
			}
			else
			{
				this.boolInsertDocumentCancel = false;
				this.boolInsertDocumentCancelAsk = false;
			}
		}

		private void buttonPdfAdvanced_Click(object sender, EventArgs e)
		{
			// Only shows the PDF options form; its values are copied back in
			// SettingsPdf_VisibleChanged.
			this.SettingsPdfForm.Visible = true;
		}

		/// <summary>
		/// Visibility changes both when the PDF form is shown and when it is hidden, so every PDF
		/// security field and both passwords are copied from its controls on each show and each
		/// hide.
		/// </summary>
		private void SettingsPdf_VisibleChanged(object sender, EventArgs e)
		{
			this.pdfSecurityBill = this.SettingsPdfForm.checkBoxPdfBill.Checked;
			this.pdfSecurityBillRemind = this.SettingsPdfForm.checkBoxPdfBillRemind.Checked;
			this.pdfSecurityCreditBill = this.SettingsPdfForm.checkBoxPdfCreditBill.Checked;
			this.pdfSecurityDocumentAgreement = this.SettingsPdfForm.checkBoxPdfDocumentAgreement.Checked;
			this.pdfSecurityDocumentCustomer = this.SettingsPdfForm.checkBoxPdfDocumentCustomer.Checked;
			this.pdfSecurityDocumentCancel = this.SettingsPdfForm.checkBoxPdfDocumentCancel.Checked;
			this.pdfUserPassword = this.SettingsPdfForm.textBoxUserPassword.Text;
			this.pdfOwnerPassword = this.SettingsPdfForm.textBoxOwnerPassword.Text;
			this.pdfEncrypted40Bit = this.SettingsPdfForm.checkBoxPdfEncrypt40bit.Checked;
			this.pdfPermitAccessibilityExtractContent = this.SettingsPdfForm.checkBoxPermitAccessibilityExtractContent.Checked;
			this.pdfPermitAnnotations = this.SettingsPdfForm.checkBoxPermitAnnotations.Checked;
			this.pdfPermitAssembleDocument = this.SettingsPdfForm.checkBoxPermitAssembleDocument.Checked;
			this.pdfPermitExtractContent = this.SettingsPdfForm.checkBoxPermitExtractContent.Checked;
			this.pdfPermitFormsFill = this.SettingsPdfForm.checkBoxPermitFormsFill.Checked;
			this.pdfPermitFullQualityPrint = this.SettingsPdfForm.checkBoxPermitFullQualityPrint.Checked;
			this.pdfPermitModifyDocument = this.SettingsPdfForm.checkBoxPermitModifyDocument.Checked;
			this.pdfPermitPrint = this.SettingsPdfForm.checkBoxPermitPrint.Checked;
		}

		private void textBoxPdfTitle_Leave(object sender, EventArgs e)
		{
			// The PDF title, author, subject and keywords are stored exactly as typed, with no
			// cleaning or validation.
			this.pdfTitle = this.textBoxPdfTitle.Text;
		}

		private void textBoxPdfAuthor_Leave(object sender, EventArgs e)
		{
			this.pdfAuthor = this.textBoxPdfAuthor.Text;
		}

		private void textBoxPdfSubject_Leave(object sender, EventArgs e)
		{
			this.pdfSubject = this.textBoxPdfSubject.Text;
		}

		private void textBoxPdfKeywords_Leave(object sender, EventArgs e)
		{
			this.pdfKeywords = this.textBoxPdfKeywords.Text;
		}

		private void checkBoxSearchAllSubstrings_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxSearchAllSubstrings.Focused)
				return;
			this.boolIncludeAllSubstrings = this.checkBoxSearchAllSubstrings.Checked;
		}

		private void checkBoxOrderAsc_CheckedChanged(object sender, EventArgs e)
		{
			// Setting the other box's Checked from here raises its handler, but that box has no
			// focus, so its handler returns at once and the value chosen here stays.
			if (!this.checkBoxOrderAsc.Focused)
				return;
			// Checking Asc unchecks Desc, so at most one of the two boxes is checked and
			// sqlOrderResults holds "ASC", "DESC" or an empty string.
			if (this.checkBoxOrderAsc.Checked)
			{
				this.checkBoxOrderDesc.Checked = false;
				this.sqlOrderResults = "ASC";
			}
			else
			{
				// Reached after the focused box was unchecked; the order is cleared only when
				// neither box is checked.
				if (this.checkBoxOrderAsc.Checked || this.checkBoxOrderDesc.Checked)
					return;
				this.sqlOrderResults = "";
			}
		}

		private void checkBoxOrderDesc_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxOrderDesc.Focused)
				return;
			if (this.checkBoxOrderDesc.Checked)
			{
				this.checkBoxOrderAsc.Checked = false;
				this.sqlOrderResults = "DESC";
			}
			else
			{
				if (this.checkBoxOrderAsc.Checked || this.checkBoxOrderDesc.Checked)
					return;
				this.sqlOrderResults = "";
			}
		}

		private void checkBoxEmailSpecifiedPickupDirectory_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxEmailSpecifiedPickupDirectory.Focused)
				return;
			this.emailSpecifiedPickupDirectory = this.checkBoxEmailSpecifiedPickupDirectory.Checked;
		}

		private void textBoxEmailSmptServer_Leave(object sender, EventArgs e)
		{
			this.emailSmptServer = this.textBoxEmailSmptServer.Text;
		}

		private void textBoxEmailPort_Leave(object sender, EventArgs e)
		{
			// The port text is replaced by GetIntFromString's result and stored as a string, not
			// as a number.
			this.textBoxEmailPort.Text = this.GetIntFromString(this.textBoxEmailPort.Text, false, 0L);
			this.emailPort = this.textBoxEmailPort.Text;
		}

		private void numericUpDownEmailTimeOut_ValueChanged(object sender, EventArgs e)
		{
			if (!this.numericUpDownEmailTimeOut.Focused)
				return;
			// Convert.ToInt16 rounds a fractional decimal to the nearest whole number, with ties
			// going to the even number.
			this.emailTimeOut = Convert.ToInt16(this.numericUpDownEmailTimeOut.Value);
		}

		private void textBoxEmailPickupDirectoryLocation_Leave(object sender, EventArgs e)
		{
			this.textBoxEmailPickupDirectoryLocation.Text = this.RemoveInvalidPathChar(this.textBoxEmailPickupDirectoryLocation.Text, false);
			string text = this.textBoxEmailPickupDirectoryLocation.Text;
			this.emailPickupDirectoryLocation = text;
			if (string.IsNullOrEmpty(text))
				return;
			this.ValidPath(this.emailPickupDirectoryLocation, true);
		}

		private void textBoxEmailFileName_Leave(object sender, EventArgs e)
		{
		    this.textBoxEmailFileName.Text = this.RemoveInvalidPathChar(this.textBoxEmailFileName.Text, true);
		    this.emailFileName = this.textBoxEmailFileName.Text;
		}

		private void buttonEmailPickupDirectoryLocation_Click(object sender, EventArgs e)
		{
			string path = this.OpenFolderBrowser();
			if (string.IsNullOrEmpty(path))
				return;
			this.textBoxEmailPickupDirectoryLocation.Text = path;
			this.emailPickupDirectoryLocation = this.textBoxEmailPickupDirectoryLocation.Text;
		}

	    private void comboBoxCulture_SelectionChangeCommitted(object sender, System.EventArgs e)
	    {
	        int intI;
	        // Finds the first culture whose display name equals the chosen text; if none matches,
	        // cultureName keeps its previous value.
	        for (intI = 0; intI < arrayCultureInfo.Length; intI++)
	        {
	            if (arrayCultureInfo[intI].DisplayName == comboBoxCulture.Text)
	            {
	                cultureName = arrayCultureInfo[intI].Name;
	                break;
	            }
	        }
	    }

		/// <summary>
		/// Reads the code page from entry text shaped like a number, one separator character and
		/// then an opening parenthesis. For "1252 (text)" the parenthesis is at index 5, so
		/// Substring(0, 4) gives "1252" and encodingCodePage becomes 1252.
		/// </summary>
		private void comboBoxEncoding_SelectionChangeCommitted(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(this.comboBoxEncoding.Text))
				return;
			string text = this.comboBoxEncoding.Text;
			for (int index = 0; index < text.Length; ++index)
			{
				// Only the first "(" is looked at; text without one leaves encodingCodePage
				// unchanged.
				if (text.Substring(index, 1) == "(")
				{
					try
					{
						// A "(" at index 0 makes the length -1 and Substring throws; text before
						// it that is not a number makes Convert throw; in both cases the catch
						// stops the search and the code page is not changed.
						this.encodingCodePage = Convert.ToInt32(text.Substring(0, index - 1));
						break;
					}
					catch (Exception)
					{
						break;
					}
				}
			}
		}

		private void numericUpDownEmailWait_ValueChanged(object sender, EventArgs e)
		{
			// Unlike most numeric handlers this one has no focus check, so a value set from code
			// also updates emailWait.
			this.emailWait = Convert.ToInt16(this.numericUpDownEmailWait.Value);
			this.NumericUpDownSetIncrement(this.numericUpDownEmailWait);
		}

		private void numericUpDownEmailMax_ValueChanged(object sender, EventArgs e)
		{
			this.emailMax = Convert.ToInt16(this.numericUpDownEmailMax.Value);
			this.NumericUpDownSetIncrement(this.numericUpDownEmailMax);
		}

		private void button1_Click(object sender, EventArgs e)
		{
			this.UpdateSettings();
		}

		private void buttonEncoding_Click(object sender, EventArgs e)
		{
			// Takes the code page from the operating system's code set text; text that is not a
			// number, or a value of zero or less, returns without changing anything.
			Settings.OSInformation osInformation = this.GetOSInformation();
			int result = 0;
			try
			{
				result = Convert.ToInt32(osInformation.CodeSet);
			}
			catch (Exception)
			{
				return;
			}
			if (result <= 0)
				return;
			this.encodingCodePage = result;
			// The new code page is stored before UpdateSettings runs.
			this.UpdateSettings();
		}

		private void numericUpDownUpdateCurrentListMax_ValueChanged(object sender, EventArgs e)
		{
			// No focus check here, so values set from code also reach intUpdateCurrentListMax.
			this.intUpdateCurrentListMax = Convert.ToInt32(this.numericUpDownUpdateCurrentListMax.Value);
		}

		private void textBoxSaveFileNameOffer_Leave(object sender, EventArgs e)
		{
			this.textBoxSaveFileNameOffer.Text = this.RemoveInvalidPathChar(this.textBoxSaveFileNameOffer.Text, true);
			this.saveFileNameOffer = this.textBoxSaveFileNameOffer.Text;
		}

		private void textBoxSaveFileOffer_Leave(object sender, EventArgs e)
		{
			this.textBoxSaveFileOffer.Text = this.RemoveInvalidPathChar(this.textBoxSaveFileOffer.Text, false);
			string text = this.textBoxSaveFileOffer.Text;
			this.saveFilePathOffer = text;
			if (string.IsNullOrEmpty(text))
				return;
			this.ValidPath(this.saveFilePathOffer, true);
		}

		private void checkBoxSaveFileOfferPrint_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxSaveFileOfferPrint.Focused)
				return;
			this.saveFileOfferPrintDate = this.checkBoxSaveFileOfferPrint.Checked;
		}

		private void checkBoxSaveFileOfferDocument_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxSaveFileOfferDocument.Focused)
				return;
			this.saveFileOfferDocumentDate = this.checkBoxSaveFileOfferDocument.Checked;
		}

		private void buttonSaveFileOffer_Click(object sender, EventArgs e)
		{
			string path = this.OpenFolderBrowser();
			if (string.IsNullOrEmpty(path))
				return;
			this.textBoxSaveFileOffer.Text = path;
			this.saveFilePathOffer = this.textBoxSaveFileOffer.Text;
		}

		private void checkBoxEmailPreventSleep_CheckedChanged(object sender, EventArgs e)
		{
			this.emailPreventSleepMode = this.checkBoxEmailPreventSleep.Checked;
		}

		private void textBoxEmailUsername_Leave(object sender, EventArgs e)
		{
			this.emailUsername = this.textBoxEmailUsername.Text;
		}

		private void textBoxEmailPassword_Leave(object sender, EventArgs e)
		{
			this.emailPassword = this.textBoxEmailPassword.Text;
		}

		private void checkBoxEmailPassword_CheckedChanged(object sender, EventArgs e)
		{
			// The password is masked while the box is unchecked and shown in plain text while it
			// is checked; the stored emailPassword is not changed here.
			if (!this.checkBoxEmailPassword.Checked)
				this.textBoxEmailPassword.UseSystemPasswordChar = true;
			else
				this.textBoxEmailPassword.UseSystemPasswordChar = false;
		}

		private void checkBoxEmailSsl_CheckedChanged(object sender, EventArgs e)
		{
			// These e-mail and customer check boxes have no focus check, so a Checked value set
			// from code also updates their fields.
			this.emailSsl = this.checkBoxEmailSsl.Checked;
		}

		private void textBoxTextDocumentName_Leave(object sender, EventArgs e)
		{
			this.textBoxTextDocumentName.Text = this.RemoveInvalidPathChar(this.textBoxTextDocumentName.Text, true);
			this.saveFileNameTextDocument = this.textBoxTextDocumentName.Text;
		}

		private void textBoxTextDocumentPath_Leave(object sender, EventArgs e)
		{
			// The text document folder follows the same clean, store, then validate-if-non-empty
			// order as the other folder boxes.
			this.textBoxTextDocumentPath.Text = this.RemoveInvalidPathChar(this.textBoxTextDocumentPath.Text, false);
			string text = this.textBoxTextDocumentPath.Text;
			this.saveFilePathTextDocument = text;
			if (string.IsNullOrEmpty(text))
				return;
			this.ValidPath(this.saveFilePathTextDocument, true);
		}

		private void buttonTextDocumentPath_Click(object sender, EventArgs e)
		{
			string path = this.OpenFolderBrowser();
			if (string.IsNullOrEmpty(path))
				return;
			this.textBoxTextDocumentPath.Text = path;
			this.saveFilePathTextDocument = this.textBoxTextDocumentPath.Text;
		}

		private void checkBoxTextDocumentDate_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxTextDocumentDate.Focused)
				return;
			this.saveFileDateTextDocument = this.checkBoxTextDocumentDate.Checked;
		}

		private void checkBoxCustomerSuggestCity_CheckedChanged(object sender, EventArgs e)
		{
			this.customerSuggestCity = this.checkBoxCustomerSuggestCity.Checked;
		}

		private void checkBoxCustomerAddCitiesCapital_CheckedChanged(object sender, EventArgs e)
		{
			this.customerAddCitiesCapital = this.checkBoxCustomerAddCitiesCapital.Checked;
		}

		private void checkBoxCustomerAddCities_CheckedChanged(object sender, EventArgs e)
		{
			this.customerAddCities = this.checkBoxCustomerAddCities.Checked;
		}

		private void checkBoxCustomerSuggestCountry_CheckedChanged(object sender, EventArgs e)
		{
			this.customerSuggestCountry = this.checkBoxCustomerSuggestCountry.Checked;
		}
	}
}
