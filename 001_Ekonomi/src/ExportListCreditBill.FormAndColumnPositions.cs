/*
 * Runs a dialog where the user picks which customer and bill columns go into a list export, the
 * position of each column, and the delimiter, file extension and text-quoting choices. On first
 * load the choice lists are filled, saved choices are read back from two binary files, and each
 * column's position combo box is enabled only when its checkbox is ticked. After each opening, the
 * first activation reloads settings, server, connection and user data. Ticking or unticking a
 * column calls ValidateComboBoxes, which keeps the enabled position numbers unique and running
 * from 1 upward. OK, Cancel and the window's close button all hide the form through CloseForm,
 * which saves both files, and Export records whether OK was used.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Threading;

namespace Ekonomi
{
	public partial class ExportListCreditBill : Form
	{
		/// <summary>
		/// When the logged-in user's Admin flag is true, every per-area access level becomes Full,
		/// each search result cap becomes 32766 and every feature flag is switched on, replacing
		/// whatever was loaded; a non-admin user is left unchanged.
		/// </summary>
		private void EnsureFullRightsForAdmin()
		{
			bool boolLoggedInUserIsAdmin = true;
			if (loggedInUser.Admin == boolLoggedInUserIsAdmin)
			{
				loggedInUser.CustomerRead = UserAccess.Full;
				loggedInUser.CustomerSaveNew = UserAccess.Full;
				loggedInUser.CustomerSaveChanges = UserAccess.Full;
				loggedInUser.CustomerDelete = UserAccess.Full;
				loggedInUser.CustomerMaxSearchResults = 32766;
				loggedInUser.TemplateRead = UserAccess.Full;
				loggedInUser.TemplateSaveNew = UserAccess.Full;
				loggedInUser.TemplateSaveChanges = UserAccess.Full;
				loggedInUser.TemplateDelete = UserAccess.Full;
				loggedInUser.OrderRead = UserAccess.Full;
				loggedInUser.OrderSaveNew = UserAccess.Full;
				loggedInUser.OrderSaveChanges = UserAccess.Full;
				loggedInUser.OrderDelete = UserAccess.Full;
				loggedInUser.OrderMaxSearchResults = 32766;
				loggedInUser.BillRead = UserAccess.Full;
				loggedInUser.BillSaveNew = UserAccess.Full;
				loggedInUser.BillSaveChanges = UserAccess.Full;
				loggedInUser.BillDelete = UserAccess.Full;
				loggedInUser.BillMaxSearchResults = 32766;
				loggedInUser.PaymentRead = UserAccess.Full;
				loggedInUser.PaymentSaveNew = UserAccess.Full;
				loggedInUser.PaymentSaveChanges = UserAccess.Full;
				loggedInUser.PaymentDelete = UserAccess.Full;
				loggedInUser.PaymentMaxSearchResults = 32766;
				loggedInUser.VerificationRead = UserAccess.Full;
				loggedInUser.VerificationSaveNew = UserAccess.Full;
				loggedInUser.VerificationSaveChanges = UserAccess.Full;
				loggedInUser.VerificationDelete = UserAccess.Full;
				loggedInUser.CompanyRead = UserAccess.Full;
				loggedInUser.CompanySaveNew = UserAccess.Full;
				loggedInUser.CompanySaveChanges = UserAccess.Full;
				loggedInUser.CompanyDelete = UserAccess.Full;
				loggedInUser.TicketRead = UserAccess.Full;
				loggedInUser.TicketSaveNew = UserAccess.Full;
				loggedInUser.TicketSaveChanges = UserAccess.Full;
				loggedInUser.TicketDelete = UserAccess.Full;
				loggedInUser.DocumentRead = UserAccess.Full;
				loggedInUser.DocumentSaveNew = UserAccess.Full;
				loggedInUser.DocumentSaveChanges = UserAccess.Full;
				loggedInUser.DocumentDelete = UserAccess.Full;
				loggedInUser.DocumentMaxSearchResults = 32766;
				loggedInUser.OfferRead = UserAccess.Full;
				loggedInUser.OfferSaveNew = UserAccess.Full;
				loggedInUser.OfferSaveChanges = UserAccess.Full;
				loggedInUser.OfferDelete = UserAccess.Full;
				loggedInUser.OfferMaxSearchResults = 32766;
				// The feature flags are plain booleans rather than UserAccess levels, so they are
				// set to true.
				loggedInUser.Print = true;
				loggedInUser.Settings = true;
				loggedInUser.Backup = true;
				loggedInUser.PrintTemplate = true;
				loggedInUser.MassUpdate = true;
				loggedInUser.Export = true;
				loggedInUser.Email = true;
			}
		}

		/// <summary>
		/// Resets the three export choice indices to their first entry and builds the localized
		/// labels for the delimiter and text-quoting choices. An array position is the value saved
		/// to and loaded from the common form file, so reordering entries changes what a saved
		/// index means.
		/// </summary>
		private void DeclareCommonExportVariables()
		{
			intDataType = 0;
			intFileType = 0;
			intTextType = 0;
			strDataType = new string[3];
			// The codes "en", "no", "de" and "fi" get their own labels; any other value, including
			// null, falls through to the last branch.
			if (selectedLanguage == "en")
			{
				strDataType[0] = "Semi-colon delimited";
				strDataType[1] = "Colon delimited";
				strDataType[2] = "Tab delimited";
			}
			else if (selectedLanguage == "no")
			{
				strDataType[0] = "Semikolonavgrenset";
				strDataType[1] = "Kolonavgrenset";
				strDataType[2] = "Tabavgrenset";
			}
			else if (selectedLanguage == "de")
			{
				strDataType[0] = "Semikolonsepareret";
				strDataType[1] = "Kolonsepareret";
				strDataType[2] = "Tabulatorsepareret";
			}
			else if (selectedLanguage == "fi")
			{
				strDataType[0] = "Semi-colon rajoitettu";
				strDataType[1] = "Colon rajoitettu";
				strDataType[2] = "Tab rajoitettu";
			}
			else
			{
				strDataType[0] = "Semikolonavgränsad";
				strDataType[1] = "Kolonavgränsad";
				strDataType[2] = "Tabbavgränsad";
			}
			// File extensions do not depend on the language; indices 0 to 3 select SKV, CSV, TSV
			// and TXT in this order.
			strFileType = new string[4] { "SKV", "CSV", "TSV", "TXT" };
			strTextType = new string[3];
			if (selectedLanguage == "en")
			{
				strTextType[0] = "None";
				strTextType[1] = "Number starting with 0";
				strTextType[2] = "All text";
			}
			else if (selectedLanguage == "no")
			{
				strTextType[0] = "Ingen";
				strTextType[1] = "Nummer som begynner med 0";
				strTextType[2] = "All tekst";
			}
			else if (selectedLanguage == "de")
			{
				strTextType[0] = "Ingen";
				strTextType[1] = "Nummer begyndende med 0";
				strTextType[2] = "Al tekst";
			}
			else if (selectedLanguage == "fi")
			{
				strTextType[0] = "Ei mitään";
				strTextType[1] = "Numero, joka alkaa 0";
				strTextType[2] = "Kaikki teksti";
			}
			else
			{
				strTextType[0] = "Ingen";
				strTextType[1] = "Nummer som börjar på 0";
				strTextType[2] = "All text";
			}
		}

		public ExportListCreditBill()
		{
			InitializeComponent();
			// Double buffering reduces flicker while the many checkboxes and combo boxes repaint.
			this.DoubleBuffered = true;
			// Dispose disposes timerWait, which no piece creates.
			timerWait = new System.Windows.Forms.Timer();
			AddPositionNumbers();
		}

		private void ExportListCreditBill_Load(object sender, EventArgs e)
		{
			// LoadAtFirstRun sets boolLoadFinished itself, so the setup below runs only once per
			// form instance.
			if (!boolLoadFinished)
			{
				LoadAtFirstRun();
			}
		}

		private void LoadAtFirstRun()
		{
			boolLoadFinished = true;
			// The labels must exist before they are copied into the three choice combo boxes
			// below.
			DeclareCommonExportVariables();
			for (short intDataID = 0; intDataID < strDataType.Length; intDataID++)
			{
				comboBoxDataType.Items.Add(strDataType[intDataID]);
			}
			for (short intFileID = 0; intFileID < strFileType.Length; intFileID++)
			{
				comboBoxFileType.Items.Add(strFileType[intFileID]);
			}
			for (short intTextID = 0; intTextID < strTextType.Length; intTextID++)
			{
				comboBoxTextType.Items.Add(strTextType[intTextID]);
			}
			DeclareCommonParameters();
			// Leaving formOpen false makes the next Activated event run the full settings and
			// connection load.
			formOpen = false;
			string strFieldID;
			short intFieldID;
			// Each position combo box gets 17 items: a blank at index 0, then "1" to "16". That is
			// one number for each of the 16 column combo boxes, so every column can hold a
			// distinct position.
			for (intFieldID = 0; intFieldID < 17; intFieldID++)
			{
				if (intFieldID > 0)
				{
					strFieldID = System.Convert.ToString(intFieldID);
				}
				else
				{
					strFieldID = "";
				}
				comboBoxCountry.Items.Add(strFieldID);
				comboBoxCity.Items.Add(strFieldID);
				comboBoxZipCode.Items.Add(strFieldID);
				comboBoxAddress2.Items.Add(strFieldID);
				comboBoxAddress1.Items.Add(strFieldID);
				comboBoxName.Items.Add(strFieldID);
				comboBoxCustomerNumber.Items.Add(strFieldID);
				comboBoxPriceExcl.Items.Add(strFieldID);
				comboBoxPriceIncl.Items.Add(strFieldID);
				comboBoxTerminated.Items.Add(strFieldID);
				comboBoxBillNumber.Items.Add(strFieldID);
				comboBoxBillDate.Items.Add(strFieldID);
				comboBoxAccounted.Items.Add(strFieldID);
				comboBoxCurrency.Items.Add(strFieldID);
				comboBoxBilled.Items.Add(strFieldID);
				comboBoxOrganisationNumber.Items.Add(strFieldID);
			}
			// The saved common indices are read first so ValidateFileComboBoxes can display them.
			// If the read fails, the zeros set by DeclareCommonExportVariables remain.
			LoadExportListCommonForm();
			ValidateFileComboBoxes();
			// Aligns each column combo box's Enabled state with its checkbox before the saved
			// per-column state is applied.
			if (!checkBoxCountry.Checked)
			{
				comboBoxCountry.Enabled = false;
			}
			if (!checkBoxCity.Checked)
			{
				comboBoxCity.Enabled = false;
			}
			if (!checkBoxZipCode.Checked)
			{
				comboBoxZipCode.Enabled = false;
			}
			if (!checkBoxAddress2.Checked)
			{
				comboBoxAddress2.Enabled = false;
			}
			if (!checkBoxAddress1.Checked)
			{
				comboBoxAddress1.Enabled = false;
			}
			if (!checkBoxName.Checked)
			{
				comboBoxName.Enabled = false;
			}
			if (!checkBoxCustomerNumber.Checked)
			{
				comboBoxCustomerNumber.Enabled = false;
			}
			if (!checkBoxPriceExcl.Checked)
			{
				comboBoxPriceExcl.Enabled = false;
			}
			if (!checkBoxPriceIncl.Checked)
			{
				comboBoxPriceIncl.Enabled = false;
			}
			if (!checkBoxTerminated.Checked)
			{
				comboBoxTerminated.Enabled = false;
			}
			if (!checkBoxBillNumber.Checked)
			{
				comboBoxBillNumber.Enabled = false;
			}
			if (!checkBoxBillDate.Checked)
			{
				comboBoxBillDate.Enabled = false;
			}
			if (!checkBoxAccounted.Checked)
			{
				comboBoxAccounted.Enabled = false;
			}
			if (!checkBoxCurrency.Checked)
			{
				comboBoxCurrency.Enabled = false;
			}
			if (!checkBoxBilled.Checked)
			{
				comboBoxBilled.Enabled = false;
			}
			if (!checkBoxOrganisationNumber.Checked)
			{
				comboBoxOrganisationNumber.Enabled = false;
			}
			// Restoring the saved checkbox states here can raise their CheckedChanged handlers.
			// The saved position texts are written back afterwards and replace any renumbering
			// those handlers made.
			LoadExportListBillForm();
			ResizeFormOnce(this);
			CheckFormValues(this);
		}

		/// <summary>
		/// Shows the stored index of each export choice by setting the combo box text. The indices
		/// must fall inside the label arrays, which hold three, four and three entries.
		/// </summary>
		private void ValidateFileComboBoxes()
		{
			comboBoxDataType.Text = strDataType[intDataType];
			comboBoxFileType.Text = strFileType[intFileType];
			comboBoxTextType.Text = strTextType[intTextType];
		}

		private void ExportListCreditBill_Activated(object sender, EventArgs e)
		{
			bool  boolFormIsOpen = true;
			// The load sequence runs only on the first activation after the form was opened or
			// hidden, because formOpen stays true until CloseForm clears it; later focus changes
			// skip it.
			if (formOpen != boolFormIsOpen)
			{
				formOpen = true;
				// Export starts false at each opening, so only a later OK click sets it.
				Export = false;
				LoadFileSettings();
				LoadSettings();
				LoadCurrentServer();
				LoadCurrentConnection();
				LoadCurrentUser();
				// A failed database lookup on the current connection and a failed user settings
				// load show the same message; user settings are not loaded when the lookup fails.
				if (!GetDatabaseFromServer(currentConnectionName))
				{
					NoConnectionToServerMessage();
				}
				else if (!LoadUserSettings(currentUserName, currentUserPassword))
				{
					NoConnectionToServerMessage();
				}
			}
		}

		private void ExportListCreditBill_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A close started by the user is cancelled and the form is only hidden, so the
			// instance and its control state remain for the next opening. Closes for other reasons
			// go ahead after the settings are saved.
			e.Cancel = e.CloseReason == CloseReason.UserClosing;
			// Closing with the window button counts as cancelling, so no export is requested.
			Export = false;
			CloseForm();
		}

		/// <summary>
		/// Saves both settings files and then hides the form. Clearing formOpen makes the next
		/// activation reload settings and connection data.
		/// </summary>
		private void CloseForm()
		{
			SaveExportListBillForm();
			SaveExportListCommonForm();
			formOpen = false;
			Visible = false;
		}

		/// <summary>
		/// Writes a header tag, the window position, the 16 column checkbox states and the 16
		/// position texts as length-prefixed strings, in the order LoadExportListBillForm reads
		/// them back. FileMode.Create replaces any earlier file. Returns true on the first
		/// successful write; after maxSaveAttempts failed tries, each followed by a pause, it
		/// returns false.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool SaveExportListBillForm()
		{
			BinaryWriter bwrForm;
			FileStream fsForm = null;
			for (int intCount = 0; intCount < maxSaveAttempts; intCount++)
			{
				try
				{
					fsForm = new FileStream(formDirectory + "ExpListCrBill.frm", FileMode.Create);
					bwrForm = new BinaryWriter(fsForm);
					// The loader reads this header tag and discards it without comparing it.
					bwrForm.Write("ExpListCrBill");
					bwrForm.Write(Location.X.ToString());
					bwrForm.Write(Location.Y.ToString());
					// Booleans are stored as their ToString text, "True" or "False", which
					// Convert.ToBoolean parses on load.
					bwrForm.Write(checkBoxCountry.Checked.ToString());
					bwrForm.Write(checkBoxCity.Checked.ToString());
					bwrForm.Write(checkBoxZipCode.Checked.ToString());
					bwrForm.Write(checkBoxAddress2.Checked.ToString());
					bwrForm.Write(checkBoxAddress1.Checked.ToString());
					bwrForm.Write(checkBoxName.Checked.ToString());
					bwrForm.Write(checkBoxCustomerNumber.Checked.ToString());
					bwrForm.Write(checkBoxPriceExcl.Checked.ToString());
					bwrForm.Write(checkBoxPriceIncl.Checked.ToString());
					bwrForm.Write(checkBoxTerminated.Checked.ToString());
					bwrForm.Write(checkBoxBillNumber.Checked.ToString());
					bwrForm.Write(checkBoxBillDate.Checked.ToString());
					bwrForm.Write(checkBoxAccounted.Checked.ToString());
					bwrForm.Write(checkBoxCurrency.Checked.ToString());
					bwrForm.Write(checkBoxBilled.Checked.ToString());
					bwrForm.Write(checkBoxOrganisationNumber.Checked.ToString());
					bwrForm.Write(comboBoxCountry.Text);
					bwrForm.Write(comboBoxCity.Text);
					bwrForm.Write(comboBoxZipCode.Text);
					bwrForm.Write(comboBoxAddress2.Text);
					bwrForm.Write(comboBoxAddress1.Text);
					bwrForm.Write(comboBoxName.Text);
					bwrForm.Write(comboBoxCustomerNumber.Text);
					bwrForm.Write(comboBoxPriceExcl.Text);
					bwrForm.Write(comboBoxPriceIncl.Text);
					bwrForm.Write(comboBoxTerminated.Text);
					bwrForm.Write(comboBoxBillNumber.Text);
					bwrForm.Write(comboBoxBillDate.Text);
					bwrForm.Write(comboBoxAccounted.Text);
					bwrForm.Write(comboBoxCurrency.Text);
					bwrForm.Write(comboBoxBilled.Text);
					bwrForm.Write(comboBoxOrganisationNumber.Text);
					// Closing the stream writes out its buffered bytes and releases the file for
					// the next save or load.
					fsForm.Close();
					return true;
				}
				catch (Exception)
				{
					try
					{
						// fsForm is still null if the FileStream constructor failed on the first
						// try; the enclosing try absorbs that and any close error, so the retry
						// loop continues.
						fsForm.Close();
					}
					catch (Exception) { }
					// Waits timeBetweenSaveLoad milliseconds before the next attempt.
					Thread.Sleep((int)timeBetweenSaveLoad);
				}
			}
			// After the last failed attempt the most recent stream is closed once more, and any
			// error is ignored.
			try
			{
				fsForm.Close();
			}
			catch (Exception) { }
			return false;
		}

		/// <summary>
		/// Uses the same retry pattern for the common export settings: a header tag, then the
		/// delimiter, file type and text type indices as decimal strings, read back in this order
		/// by LoadExportListCommonForm.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool SaveExportListCommonForm()
		{
			FileStream fsForm = null;
			BinaryWriter bwrForm;
			for (int intCount = 0; intCount < maxSaveAttempts; intCount++)
			{
				try
				{
					fsForm = new FileStream(formDirectory + "ExpListCom.frm", FileMode.Create);
					bwrForm = new BinaryWriter(fsForm);
					bwrForm.Write("ExpListCom");
					bwrForm.Write(intDataType.ToString());
					bwrForm.Write(intFileType.ToString());
					bwrForm.Write(intTextType.ToString());
					fsForm.Close();
					return true;
				}
				catch (Exception)
				{
					try
					{
						fsForm.Close();
					}
					catch (Exception) { }
					Thread.Sleep((int)timeBetweenSaveLoad);
				}
			}
			try
			{
				fsForm.Close();
			}
			catch (Exception) { }
			return false;
		}

		/// <summary>
		/// Reads the bill form file in exactly the order SaveExportListBillForm wrote it, applying
		/// each value to its control as it is read. Any exception other than a missing file leads
		/// to a pause and a retry, up to maxLoadAttempts times. Values applied before a failure
		/// stay on the form.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool LoadExportListBillForm()
		{
			BinaryReader brdForm;
			FileStream fsForm = null;
			for (int intCount = 0; intCount < maxLoadAttempts; intCount++)
			{
				try
				{
					fsForm = new FileStream(formDirectory + "ExpListCrBill.frm", FileMode.Open, FileAccess.Read);
					brdForm = new BinaryReader(fsForm);
					// Skips the header tag.
					brdForm.ReadString();
					// Coordinates are parsed as Int16, so each must be a decimal string between
					// -32768 and 32767.
					Location = new System.Drawing.Point(Convert.ToInt16(brdForm.ReadString()), Convert.ToInt16(brdForm.ReadString()));
					// Setting Checked to a new value raises that checkbox's CheckedChanged
					// handler, which may blank and renumber position boxes. The saved position
					// texts below are applied after all checkboxes, so they take precedence.
					checkBoxCountry.Checked = Convert.ToBoolean(brdForm.ReadString());
					checkBoxCity.Checked = Convert.ToBoolean(brdForm.ReadString());
					checkBoxZipCode.Checked = Convert.ToBoolean(brdForm.ReadString());
					checkBoxAddress2.Checked = Convert.ToBoolean(brdForm.ReadString());
					checkBoxAddress1.Checked = Convert.ToBoolean(brdForm.ReadString());
					checkBoxName.Checked = Convert.ToBoolean(brdForm.ReadString());
					checkBoxCustomerNumber.Checked = Convert.ToBoolean(brdForm.ReadString());
					checkBoxPriceExcl.Checked = Convert.ToBoolean(brdForm.ReadString());
					checkBoxPriceIncl.Checked = Convert.ToBoolean(brdForm.ReadString());
					checkBoxTerminated.Checked = Convert.ToBoolean(brdForm.ReadString());
					checkBoxBillNumber.Checked = Convert.ToBoolean(brdForm.ReadString());
					checkBoxBillDate.Checked = Convert.ToBoolean(brdForm.ReadString());
					checkBoxAccounted.Checked = Convert.ToBoolean(brdForm.ReadString());
					checkBoxCurrency.Checked = Convert.ToBoolean(brdForm.ReadString());
					checkBoxBilled.Checked = Convert.ToBoolean(brdForm.ReadString());
					checkBoxOrganisationNumber.Checked = Convert.ToBoolean(brdForm.ReadString());
					// The saved texts are expected to be blank or one of the items "1" to "16"
					// added in LoadAtFirstRun.
					comboBoxCountry.Text = brdForm.ReadString();
					comboBoxCity.Text = brdForm.ReadString();
					comboBoxZipCode.Text = brdForm.ReadString();
					comboBoxAddress2.Text = brdForm.ReadString();
					comboBoxAddress1.Text = brdForm.ReadString();
					comboBoxName.Text = brdForm.ReadString();
					comboBoxCustomerNumber.Text = brdForm.ReadString();
					comboBoxPriceExcl.Text = brdForm.ReadString();
					comboBoxPriceIncl.Text = brdForm.ReadString();
					comboBoxTerminated.Text = brdForm.ReadString();
					comboBoxBillNumber.Text = brdForm.ReadString();
					comboBoxBillDate.Text = brdForm.ReadString();
					comboBoxAccounted.Text = brdForm.ReadString();
					comboBoxCurrency.Text = brdForm.ReadString();
					comboBoxBilled.Text = brdForm.ReadString();
					comboBoxOrganisationNumber.Text = brdForm.ReadString();
					fsForm.Close();
					return true;
				}
				catch (Exception ex)
				{
					try
					{
						fsForm.Close();
					}
					catch (Exception) { }
					// A missing file returns false at once without retries, and the controls keep
					// their current values.
					if (ex is FileNotFoundException)
					{
						return false;
					}
					Thread.Sleep((int)timeBetweenSaveLoad);
				}
			}
			return false;
		}

		/// <summary>
		/// Restores the three export choice indices. Each must parse as Int16 and be a valid index
		/// into its label array for ValidateFileComboBoxes to show it. A missing file returns false
		/// at once; other errors are retried as in the bill loader.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool LoadExportListCommonForm()
		{
			BinaryReader brdForm;
			FileStream fsForm = null;
			for (int intCount = 0; intCount < maxLoadAttempts; intCount++)
			{
				try
				{
					fsForm = new FileStream(formDirectory + "ExpListCom.frm", FileMode.Open, FileAccess.Read);
					brdForm = new BinaryReader(fsForm);
					brdForm.ReadString();
					intDataType = Convert.ToInt16(brdForm.ReadString());
					intFileType = Convert.ToInt16(brdForm.ReadString());
					intTextType = Convert.ToInt16(brdForm.ReadString());
					fsForm.Close();
					return true;
				}
				catch (Exception ex)
				{
					try
					{
						fsForm.Close();
					}
					catch (Exception) { }
					if (ex is FileNotFoundException)
					{
						return false;
					}
					Thread.Sleep((int)timeBetweenSaveLoad);
				}
			}
			return false;
		}

		/// <summary>
		/// OK is the only path in this code that leaves Export true when the form hides.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			Export = true;
			CloseForm();
		}

		/// <summary>
		/// Cancel hides the form the same way but leaves Export false; both settings files are
		/// still saved.
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			Export = false;
			CloseForm();
		}

		/// <summary>
		/// Keeps the position numbers of all enabled column combo boxes unique and contiguous after
		/// comboBoxMain has changed. It collects the enabled boxes in a fixed column order and
		/// clamps comboBoxMain to their count. It then blanks any other box showing the same
		/// number, gives each blank box the lowest unused number, and closes gaps.
		/// </summary>
		private void ValidateComboBoxes(ComboBox comboBoxMain)
		{
			short intComboBoxCount, intFieldID, intOrderCount;
			bool boolCheckCombos;
			// The first pass counts the enabled boxes so the array below is sized exactly.
			intComboBoxCount = 0;
			if (comboBoxCountry.Enabled == true)
			{
				intComboBoxCount++;
			}
			if (comboBoxCity.Enabled == true)
			{
				intComboBoxCount++;
			}
			if (comboBoxZipCode.Enabled == true)
			{
				intComboBoxCount++;
			}
			if (comboBoxAddress2.Enabled == true)
			{
				intComboBoxCount++;
			}
			if (comboBoxAddress1.Enabled == true)
			{
				intComboBoxCount++;
			}
			if (comboBoxName.Enabled == true)
			{
				intComboBoxCount++;
			}
			if (comboBoxCustomerNumber.Enabled == true)
			{
				intComboBoxCount++;
			}
			if (comboBoxPriceExcl.Enabled == true)
			{
				intComboBoxCount++;
			}
			if (comboBoxPriceIncl.Enabled == true)
			{
				intComboBoxCount++;
			}
			if (comboBoxTerminated.Enabled == true)
			{
				intComboBoxCount++;
			}
			if (comboBoxBillNumber.Enabled == true)
			{
				intComboBoxCount++;
			}
			if (comboBoxBillDate.Enabled == true)
			{
				intComboBoxCount++;
			}
			if (comboBoxAccounted.Enabled == true)
			{
				intComboBoxCount++;
			}
			if (comboBoxCurrency.Enabled == true)
			{
				intComboBoxCount++;
			}
			if (comboBoxBilled.Enabled == true)
			{
				intComboBoxCount++;
			}
			if (comboBoxOrganisationNumber.Enabled == true)
			{
				intComboBoxCount++;
			}
			ComboBox[] arrCombo = new ComboBox[intComboBoxCount];
			// The second pass fills the array in the same column order; afterwards intFieldID
			// equals the number of enabled boxes.
			intFieldID = 0;
			if (comboBoxCountry.Enabled == true)
			{
				arrCombo[0] = comboBoxCountry;
				intFieldID = 1;
			}
			if (comboBoxCity.Enabled == true)
			{
				arrCombo[intFieldID] = comboBoxCity;
				intFieldID++;
			}
			if (comboBoxZipCode.Enabled == true)
			{
				arrCombo[intFieldID] = comboBoxZipCode;
				intFieldID++;
			}
			if (comboBoxAddress2.Enabled == true)
			{
				arrCombo[intFieldID] = comboBoxAddress2;
				intFieldID++;
			}
			if (comboBoxAddress1.Enabled == true)
			{
				arrCombo[intFieldID] = comboBoxAddress1;
				intFieldID++;
			}
			if (comboBoxName.Enabled == true)
			{
				arrCombo[intFieldID] = comboBoxName;
				intFieldID++;
			}
			if (comboBoxCustomerNumber.Enabled == true)
			{
				arrCombo[intFieldID] = comboBoxCustomerNumber;
				intFieldID++;
			}
			if (comboBoxPriceExcl.Enabled == true)
			{
				arrCombo[intFieldID] = comboBoxPriceExcl;
				intFieldID++;
			}
			if (comboBoxPriceIncl.Enabled == true)
			{
				arrCombo[intFieldID] = comboBoxPriceIncl;
				intFieldID++;
			}
			if (comboBoxTerminated.Enabled == true)
			{
				arrCombo[intFieldID] = comboBoxTerminated;
				intFieldID++;
			}
			if (comboBoxBillNumber.Enabled == true)
			{
				arrCombo[intFieldID] = comboBoxBillNumber;
				intFieldID++;
			}
			if (comboBoxBillDate.Enabled == true)
			{
				arrCombo[intFieldID] = comboBoxBillDate;
				intFieldID++;
			}
			if (comboBoxAccounted.Enabled == true)
			{
				arrCombo[intFieldID] = comboBoxAccounted;
				intFieldID++;
			}
			if (comboBoxCurrency.Enabled == true)
			{
				arrCombo[intFieldID] = comboBoxCurrency;
				intFieldID++;
			}
			if (comboBoxBilled.Enabled == true)
			{
				arrCombo[intFieldID] = comboBoxBilled;
				intFieldID++;
			}
			if (comboBoxOrganisationNumber.Enabled == true)
			{
				arrCombo[intFieldID] = comboBoxOrganisationNumber;
				intFieldID++;
			}
			// A blank main box, as after unticking, skips the clamp. Example: with 5 enabled
			// boxes, a main value of "9" becomes "5".
			if (string.IsNullOrEmpty(comboBoxMain.Text) != true)
			{
				if ((System.Convert.ToInt16(comboBoxMain.Text) > intFieldID))
				{
					comboBoxMain.Text = System.Convert.ToString(intFieldID);
				}
			}
			// Any other enabled box showing the main box's number is blanked, so the main box
			// keeps its choice; the blanked box is renumbered in the next step.
			for (intFieldID = 0; intFieldID < intComboBoxCount; intFieldID++)
			{
				if ((arrCombo[intFieldID].Name != comboBoxMain.Name) && (arrCombo[intFieldID].Text == comboBoxMain.Text))
				{
					arrCombo[intFieldID].Text = "";
				}
			}
			// Each blank enabled box gets the lowest positive number that no box holds. Example:
			// boxes holding "2", "" and "1" give the blank one "3".
			for (intFieldID = 0; intFieldID < intComboBoxCount; intFieldID++)
			{
				if (string.IsNullOrEmpty(arrCombo[intFieldID].Text) && (arrCombo[intFieldID].Enabled == true))
				{
					bool boolValueFree = true;
					short intValueFree = 1;
					// This scan tests 1; the while loop below repeats the same scan for 2, 3 and
					// so on until it finds a number no box holds.
					for (intOrderCount = 0; intOrderCount < intComboBoxCount; intOrderCount++)
					{
						if (!string.IsNullOrEmpty(arrCombo[intOrderCount].Text) && (Convert.ToInt16(arrCombo[intOrderCount].Text) == intValueFree))
						{
							boolValueFree = false;
							break;
						}
					}
					while (boolValueFree == false)
					{
						intValueFree++;
						boolValueFree = true;
						for (intOrderCount = 0; intOrderCount < intComboBoxCount; intOrderCount++)
						{
							if (!string.IsNullOrEmpty(arrCombo[intOrderCount].Text) && (Convert.ToInt16(arrCombo[intOrderCount].Text) == intValueFree))
							{
								boolValueFree = false;
								break;
							}
						}
					}
					// Boxes are filled in array order, so a number given to an earlier blank box
					// counts as used for the next one.
					arrCombo[intFieldID].Text = System.Convert.ToString(intValueFree);
				}
			}
			// Closes gaps: for each position from 1 to the count, if no box holds it, every larger
			// number drops by one. Example: three boxes holding 1, 3 and 4 lose the gap at 2 and
			// become 1, 2 and 3.
			for (intOrderCount = 1; intOrderCount <= intComboBoxCount; intOrderCount++)
			{
				boolCheckCombos = false;
				for (intFieldID = 0; intFieldID < intComboBoxCount; intFieldID++)
				{
					if (!string.IsNullOrEmpty(arrCombo[intFieldID].Text) && (Convert.ToInt16(arrCombo[intFieldID].Text) == intOrderCount))
					{
						boolCheckCombos = true;
						break;
					}
				}
				if (!boolCheckCombos)
				{
					for (intFieldID = 0; intFieldID < intComboBoxCount; intFieldID++)
					{
						if (!string.IsNullOrEmpty(arrCombo[intFieldID].Text) && (Convert.ToInt16(arrCombo[intFieldID].Text) > intOrderCount))
						{
							System.Int16 intLowerValue = 0;
							intLowerValue = (short)(Convert.ToInt16(arrCombo[intFieldID].Text) - 1);
							arrCombo[intFieldID].Text = intLowerValue.ToString();
						}
					}
				}
			}
		}

		/// <summary>
		/// Unticking a column disables and blanks its position box before validation, so the
		/// remaining numbers close up around it. Example: boxes at 1, 2 and 3 lose the one at 2,
		/// and the 3 becomes 2. Ticking enables the box, and if it is blank, validation gives it
		/// the lowest unused number.
		/// </summary>
		private void checkBoxBillNumber_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxBillNumber.Checked == false)
			{
				comboBoxBillNumber.Enabled = false;
				comboBoxBillNumber.Text = "";
			}
			else
			{
				comboBoxBillNumber.Enabled = true;
			}
			ValidateComboBoxes(comboBoxBillNumber);
		}

		/// <summary>
		/// Follows the same pattern as the bill number handler, for the customer number column.
		/// </summary>
		private void checkBoxCustomerNumber_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxCustomerNumber.Checked == false)
			{
				comboBoxCustomerNumber.Enabled = false;
				comboBoxCustomerNumber.Text = "";
			}
			else
			{
				comboBoxCustomerNumber.Enabled = true;
			}
			ValidateComboBoxes(comboBoxCustomerNumber);
		}

		/// <summary>
		/// Follows the same pattern, for the name column.
		/// </summary>
		private void checkBoxName_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxName.Checked == false)
			{
				comboBoxName.Enabled = false;
				comboBoxName.Text = "";
			}
			else
			{
				comboBoxName.Enabled = true;
			}
			ValidateComboBoxes(comboBoxName);
		}

		/// <summary>
		/// Follows the same pattern, for the first address column.
		/// </summary>
		private void checkBoxAddress1_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxAddress1.Checked == false)
			{
				comboBoxAddress1.Enabled = false;
				comboBoxAddress1.Text = "";
			}
			else
			{
				comboBoxAddress1.Enabled = true;
			}
			ValidateComboBoxes(comboBoxAddress1);
		}

		/// <summary>
		/// Follows the same pattern, for the second address column.
		/// </summary>
		private void checkBoxAddress2_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxAddress2.Checked == false)
			{
				comboBoxAddress2.Enabled = false;
				comboBoxAddress2.Text = "";
			}
			else
			{
				comboBoxAddress2.Enabled = true;
			}
			ValidateComboBoxes(comboBoxAddress2);
		}

		/// <summary>
		/// Follows the same pattern, for the zip code column.
		/// </summary>
		private void checkBoxZipCode_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxZipCode.Checked == false)
			{
				comboBoxZipCode.Enabled = false;
				comboBoxZipCode.Text = "";
			}
			else
			{
				comboBoxZipCode.Enabled = true;
			}
			ValidateComboBoxes(comboBoxZipCode);
		}

		/// <summary>
		/// Follows the same pattern, for the city column.
		/// </summary>
		private void checkBoxCity_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxCity.Checked == false)
			{
				comboBoxCity.Enabled = false;
				comboBoxCity.Text = "";
			}
			else
			{
				comboBoxCity.Enabled = true;
			}
			ValidateComboBoxes(comboBoxCity);
		}

		/// <summary>
		/// Follows the same pattern, for the country column.
		/// </summary>
		private void checkBoxCountry_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxCountry.Checked == false)
			{
				comboBoxCountry.Enabled = false;
				comboBoxCountry.Text = "";
			}
			else
			{
				comboBoxCountry.Enabled = true;
			}
			ValidateComboBoxes(comboBoxCountry);
		}

		/// <summary>
		/// Follows the same pattern, for the currency column.
		/// </summary>
		private void checkBoxCurrency_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxCurrency.Checked == false)
			{
				comboBoxCurrency.Enabled = false;
				comboBoxCurrency.Text = "";
			}
			else
			{
				comboBoxCurrency.Enabled = true;
			}
			ValidateComboBoxes(comboBoxCurrency);
		}

        /// <summary>
        /// Follows the same pattern, for the bill date column.
        /// </summary>
        private void checkBoxBillDate_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxBillDate.Checked == false)
			{
				comboBoxBillDate.Enabled = false;
				comboBoxBillDate.Text = "";
			}
			else
			{
				comboBoxBillDate.Enabled = true;
			}
			ValidateComboBoxes(comboBoxBillDate);
		}

		/// <summary>
		/// Follows the same pattern, for the price excluding column.
		/// </summary>
		private void checkBoxPriceExcl_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxPriceExcl.Checked == false)
			{
				comboBoxPriceExcl.Enabled = false;
				comboBoxPriceExcl.Text = "";
			}
			else
			{
				comboBoxPriceExcl.Enabled = true;
			}
			ValidateComboBoxes(comboBoxPriceExcl);
		}

		/// <summary>
		/// Follows the same pattern, for the price including column; validation runs whether the
		/// box was just enabled or disabled.
		/// </summary>
		private void checkBoxPriceIncl_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxPriceIncl.Checked == false)
			{
				comboBoxPriceIncl.Enabled = false;
				comboBoxPriceIncl.Text = "";
			}
			else
			{
				comboBoxPriceIncl.Enabled = true;
			}
			ValidateComboBoxes(comboBoxPriceIncl);
		}
    }
}
