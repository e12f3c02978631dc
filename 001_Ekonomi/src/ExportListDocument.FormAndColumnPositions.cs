/*
 * Backs a dialog where the user chooses which fields go into an exported list, the column number
 * of each field, and the delimiter, file extension and text-type settings. On the first Load, the
 * three format combo boxes get labels in the selected language, each column box gets a blank plus
 * the numbers 1 to 16, and saved choices are read back from two files under formDirectory. Each
 * activation while formOpen is false reloads settings and checks the server connection and the
 * user. Ticking or unticking a field runs ValidateComboBoxes, which renumbers the enabled column
 * boxes with the changed box winning any clash. OK, Cancel and closing all go through CloseForm,
 * which writes both files and hides the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

namespace Ekonomi
{
	public partial class ExportListDocument : Form
	{
		/// <summary>
		/// Acts only for admins: every read, save-new, save-changes and delete right set here
		/// becomes Full, each max search result count becomes 32766, and each feature flag becomes
		/// true. The change is made on loggedInUser itself, and a non-admin user is left as it was.
		/// </summary>
		void EnsureFullRightsForAdmin()
		{
			if (loggedInUser.Admin == true)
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
		/// Resets the three format indexes to 0, the first entry of each list, and fills the
		/// data-type and text-type label arrays for selectedLanguage. Any code not matched falls to
		/// the last branch. Only the index is saved by SaveExportListCommonForm, so each array must
		/// keep the same order in every language; reordering would change what stored settings
		/// mean.
		/// </summary>
		void DeclareCommonExportVariables()
		{
			intDataType = 0;
			intFileType = 0;
			intTextType = 0;
			strDataType = new string[3];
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

			// Four extensions against three data types and three text types, so intFileType ranges
			// 0 to 3 while intDataType and intTextType range 0 to 2.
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

		/// <summary>
		/// The guard keeps the one-time setup to a single run per instance; a second run would add
		/// every combo box item again.
		/// </summary>
		void ExportListDocument_Load(object sender, EventArgs e)
		{
			if (!boolLoadFinished)
			{
				LoadAtFirstRun();
			}
		}

		void LoadAtFirstRun()
		{
			// Set before any other step, so a later Load skips setup even if a step below throws.
			boolLoadFinished = true;

			//*	DEFINE ARRAY VARIABLES
			DeclareCommonExportVariables();

			//*	VARIBLES
			short i = 0;
			string strItems;

			//*	ADD ITEMS TO COMBOBOXES
			for (i = 0; i <= strDataType.Length - 1; i++)
			{
				comboBoxDataType.Items.Add(strDataType[i]);
			}

			for (i = 0; i <= strFileType.Length - 1; i++)
			{
				comboBoxFileType.Items.Add(strFileType[i]);
			}

			for (i = 0; i <= strTextType.Length - 1; i++)
			{
				comboBoxTextType.Items.Add(strTextType[i]);
			}

			//*	LOAD FORM AND VERIFY COMBOBOXES
			DeclareCommonParameters();
			formOpen = false;
			strItems = "";
			// Gives each column box 17 entries: entry 0 is the empty string, the blank used by
			// unchecked fields, and entries 1 to 16 are the texts "1" to "16", one number for each
			// of the 16 column boxes.
			for (i = 0; i <= 16; i++)
			{
				if (i > 0)
				{
					strItems = Convert.ToString(i);
				}
				comboBoxCountry.Items.Add(strItems);
				comboBoxCity.Items.Add(strItems);
				comboBoxZipCode.Items.Add(strItems);
				comboBoxAddress2.Items.Add(strItems);
				comboBoxAddress1.Items.Add(strItems);
				comboBoxName.Items.Add(strItems);
				comboBoxCustomerNumber.Items.Add(strItems);
				comboBoxPriceExcl.Items.Add(strItems);
				comboBoxPriceIncl.Items.Add(strItems);
				comboBoxTerminated.Items.Add(strItems);
				comboBoxNumber.Items.Add(strItems);
				comboBoxDate.Items.Add(strItems);
				comboBoxCurrency.Items.Add(strItems);
				comboBoxFinalised.Items.Add(strItems);
				comboBoxOrganisationNumber.Items.Add(strItems);
				comboBoxTitle.Items.Add(strItems);
			}

			// The stored indexes are read before ValidateFileComboBoxes so it shows them. If the
			// file is missing, it shows the 0 defaults from DeclareCommonExportVariables.
			LoadExportListCommonForm();
			ValidateFileComboBoxes();

			// These Enabled flags follow the checkbox states as they are before
			// LoadExportListDocumentForm runs. ValidateComboBoxes counts only enabled boxes, so a
			// box left enabled here takes part in numbering.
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
			if (!checkBoxNumber.Checked)
			{
				comboBoxNumber.Enabled = false;
			}
			if (!checkBoxDate.Checked)
			{
				comboBoxDate.Enabled = false;
			}
			if (!checkBoxCurrency.Checked)
			{
				comboBoxCurrency.Enabled = false;
			}
			if (!checkBoxFinalised.Checked)
			{
				comboBoxFinalised.Enabled = false;
			}
			if (!checkBoxOrganisationNumber.Checked)
			{
				comboBoxOrganisationNumber.Enabled = false;
			}
			if (!checkBoxTitle.Checked)
			{
				comboBoxTitle.Enabled = false;
			}

			// Restores Location, every checkbox and every column number from ExpListDc.frm. Where
			// a restored Checked value differs from the current one, the CheckedChanged handlers
			// below run if they are attached, which updates Enabled and renumbers the boxes.
			LoadExportListDocumentForm();

			//*	RESIZE
			ResizeFormOnce(this);

			//* REPOSITION ACCORDING TO LANGUAGE
			CheckFormValues(this);
		}

		/// <summary>
		/// Shows the entry at each stored index as the combo box text. Each index must lie within
		/// its array: 0 to 2 for data and text types, 0 to 3 for file types.
		/// </summary>
		void ValidateFileComboBoxes()
		{
			comboBoxDataType.Text = strDataType[intDataType];
			comboBoxFileType.Text = strFileType[intFileType];
			comboBoxTextType.Text = strTextType[intTextType];
		}

		/// <summary>
		/// formOpen is false after setup and after every CloseForm, so settings, connection and
		/// user load once per showing rather than on every activation.
		/// </summary>
		void ExportListDocument_Activated(object sender, EventArgs e)
		{
			const bool boolTest = true;

			//*	STANDARD
			if (formOpen != boolTest)
			{
				//*	VARIABLES
				formOpen = true;
				// Cleared on each showing so that an OK from an earlier showing does not carry
				// over.
				Export = false;

				//*	FILESETTINGS
				LoadFileSettings();

				//*	LAST USED
				LoadSettings();
				// These run before the two checks below, which take currentConnectionName,
				// currentUserName and currentUserPassword as their arguments.
				LoadCurrentServer();
				LoadCurrentConnection();
				LoadCurrentUser();

				//*	LOAD USERLIST
				if (!GetDatabaseFromServer(currentConnectionName))
				{
					NoConnectionToServerMessage();
					// On failure formOpen stays true, so later activations do not retry until
					// CloseForm resets it.
					return;
				}

				//*	CURRENT USER SETTINGS
				if (!LoadUserSettings(currentUserName, currentUserPassword))
				{

					NoConnectionToServerMessage();
					return;
				}
			}
		}

		/// <summary>
		/// A user's close is cancelled and the form is only hidden. This keeps the instance and
		/// its choices for the next showing, with Export false as if Cancel had been pressed.
		/// </summary>
		void ExportListDocument_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A close for any other reason, such as a program shutdown, is not cancelled, but it
			// still saves through CloseForm.
			e.Cancel = e.CloseReason == CloseReason.UserClosing;
			Export = false;
			CloseForm();
		}

		/// <summary>
		/// Shared by OK, Cancel and FormClosing. Both settings files are written before the form is
		/// hidden, and their true/false results are ignored.
		/// </summary>
		void CloseForm()
		{
			SaveExportListDocumentForm();
			SaveExportListCommonForm();
			formOpen = false;
			Visible = false;
		}

		/// <summary>
		/// Writes the dialog state to ExpListDc.frm as length-prefixed strings in a fixed order: a
		/// marker, X and Y, the 16 checkbox states as "True" or "False", then the 16 column box
		/// texts. LoadExportListDocumentForm reads the same order, so adding, moving or removing a
		/// field must change both methods.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool SaveExportListDocumentForm()
		{
			FileStream objStream = default(FileStream);

			int intFileTries = 0;

			// On any exception the stream is closed and the thread sleeps timeBetweenSaveLoad
			// milliseconds before the next of maxSaveAttempts tries. After the last try the method
			// returns false, and if maxSaveAttempts is 0 or below, nothing is written.
			while (intFileTries < maxSaveAttempts)
			{
				try
				{
					// FileMode.Create truncates an existing file. formDirectory is joined without
					// a separator, so it must end with one for the file to land inside that
					// directory.
					objStream = new FileStream(formDirectory + "ExpListDc.frm", FileMode.Create);
					BinaryWriter objWriter = new BinaryWriter(objStream);
					objWriter.Write("ExpListDc");
					objWriter.Write(Location.X.ToString());
					objWriter.Write(Location.Y.ToString());
					objWriter.Write(checkBoxCountry.Checked.ToString());
					objWriter.Write(checkBoxCity.Checked.ToString());
					objWriter.Write(checkBoxZipCode.Checked.ToString());
					objWriter.Write(checkBoxAddress2.Checked.ToString());
					objWriter.Write(checkBoxAddress1.Checked.ToString());
					objWriter.Write(checkBoxName.Checked.ToString());
					objWriter.Write(checkBoxCustomerNumber.Checked.ToString());
					objWriter.Write(checkBoxPriceExcl.Checked.ToString());
					objWriter.Write(checkBoxPriceIncl.Checked.ToString());
					objWriter.Write(checkBoxTerminated.Checked.ToString());
					objWriter.Write(checkBoxNumber.Checked.ToString());
					objWriter.Write(checkBoxDate.Checked.ToString());
					objWriter.Write(checkBoxCurrency.Checked.ToString());
					objWriter.Write(checkBoxFinalised.Checked.ToString());
					objWriter.Write(checkBoxOrganisationNumber.Checked.ToString());
					objWriter.Write(checkBoxTitle.Checked.ToString());
					objWriter.Write(comboBoxCountry.Text);
					objWriter.Write(comboBoxCity.Text);
					objWriter.Write(comboBoxZipCode.Text);
					objWriter.Write(comboBoxAddress2.Text);
					objWriter.Write(comboBoxAddress1.Text);
					objWriter.Write(comboBoxName.Text);
					objWriter.Write(comboBoxCustomerNumber.Text);
					objWriter.Write(comboBoxPriceExcl.Text);
					objWriter.Write(comboBoxPriceIncl.Text);
					objWriter.Write(comboBoxTerminated.Text);
					objWriter.Write(comboBoxNumber.Text);
					objWriter.Write(comboBoxDate.Text);
					objWriter.Write(comboBoxCurrency.Text);
					objWriter.Write(comboBoxFinalised.Text);
					objWriter.Write(comboBoxOrganisationNumber.Text);
					objWriter.Write(comboBoxTitle.Text);
					objStream.Close();
					return true;
				}
				catch (Exception ex)
				{
					if (objStream != null)
					{
						try
						{
							objStream.Close();
						}
						catch (Exception ex2)
						{
						}
					}
					System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
				}
				intFileTries += 1;
			}
			if (objStream != null)
			{
				try
				{
					objStream.Close();
				}
				catch (Exception ex)
				{
				}
			}
			return false;
		}

		/// <summary>
		/// Writes ExpListCom.frm with a marker and the three format indexes as decimal text, such
		/// as "0", "1", "2". The retry rules match SaveExportListDocumentForm.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool SaveExportListCommonForm()
		{
			FileStream objStream = default(FileStream);

			int intFileTries = 0;

			while (intFileTries < maxSaveAttempts)
			{
				try
				{
					objStream = new FileStream(formDirectory + "ExpListCom.frm", FileMode.Create);
					BinaryWriter objWriter = new BinaryWriter(objStream);
					objWriter.Write("ExpListCom");
					objWriter.Write(intDataType.ToString());
					objWriter.Write(intFileType.ToString());
					objWriter.Write(intTextType.ToString());
					objStream.Close();

					return true;
				}
				catch (Exception ex)
				{
					if (objStream != null)
					{
						try
						{
							objStream.Close();
						}
						catch (Exception ex2)
						{
						}
					}
					System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
				}
				intFileTries += 1;
			}

			if (objStream != null)
			{
				try
				{
					objStream.Close();
				}
				catch (Exception ex)
				{
				}
			}
			return false;
		}

		/// <summary>
		/// Reads ExpListDc.frm in the order SaveExportListDocumentForm wrote it. The first string
		/// is read and discarded unchecked. Each field is applied as soon as it is read, so a read
		/// that fails partway leaves the earlier fields set before the retry.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool LoadExportListDocumentForm()
		{
			FileStream objStream = default(FileStream);

			int intFileTries = 0;

			while (intFileTries < maxLoadAttempts)
			{
				try
				{
					objStream = new FileStream(formDirectory + "ExpListDc.frm", FileMode.Open, FileAccess.Read);
					BinaryReader objReader = new BinaryReader(objStream);
					objReader.ReadString();
					// Coordinates are parsed as Int16, so a stored value outside -32768 to 32767
					// throws and counts as a failed try.
					this.Location = new Point(Convert.ToInt16(objReader.ReadString()), Convert.ToInt16(objReader.ReadString()));
					// Convert.ToBoolean accepts the "True" and "False" text that bool.ToString
					// wrote, in any letter case.
					checkBoxCountry.Checked = Convert.ToBoolean(objReader.ReadString());
					checkBoxCity.Checked = Convert.ToBoolean(objReader.ReadString());
					checkBoxZipCode.Checked = Convert.ToBoolean(objReader.ReadString());
					checkBoxAddress2.Checked = Convert.ToBoolean(objReader.ReadString());
					checkBoxAddress1.Checked = Convert.ToBoolean(objReader.ReadString());
					checkBoxName.Checked = Convert.ToBoolean(objReader.ReadString());
					checkBoxCustomerNumber.Checked = Convert.ToBoolean(objReader.ReadString());
					checkBoxPriceExcl.Checked = Convert.ToBoolean(objReader.ReadString());
					checkBoxPriceIncl.Checked = Convert.ToBoolean(objReader.ReadString());
					checkBoxTerminated.Checked = Convert.ToBoolean(objReader.ReadString());
					checkBoxNumber.Checked = Convert.ToBoolean(objReader.ReadString());
					checkBoxDate.Checked = Convert.ToBoolean(objReader.ReadString());
					checkBoxCurrency.Checked = Convert.ToBoolean(objReader.ReadString());
					checkBoxFinalised.Checked = Convert.ToBoolean(objReader.ReadString());
					checkBoxOrganisationNumber.Checked = Convert.ToBoolean(objReader.ReadString());
					checkBoxTitle.Checked = Convert.ToBoolean(objReader.ReadString());
					comboBoxCountry.Text = objReader.ReadString();
					comboBoxCity.Text = objReader.ReadString();
					comboBoxZipCode.Text = objReader.ReadString();
					comboBoxAddress2.Text = objReader.ReadString();
					comboBoxAddress1.Text = objReader.ReadString();
					comboBoxName.Text = objReader.ReadString();
					comboBoxCustomerNumber.Text = objReader.ReadString();
					comboBoxPriceExcl.Text = objReader.ReadString();
					comboBoxPriceIncl.Text = objReader.ReadString();
					comboBoxTerminated.Text = objReader.ReadString();
					comboBoxNumber.Text = objReader.ReadString();
					comboBoxDate.Text = objReader.ReadString();
					comboBoxCurrency.Text = objReader.ReadString();
					comboBoxFinalised.Text = objReader.ReadString();
					comboBoxOrganisationNumber.Text = objReader.ReadString();
					comboBoxTitle.Text = objReader.ReadString();
					objStream.Close();

					return true;
				}
				catch (Exception ex)
				{
					if (objStream != null)
					{
						try
						{
							objStream.Close();
						}
						catch (Exception ex2)
						{
						}
					}
					// A missing file ends the load at once with false and leaves the controls as
					// they were, as on a first run. Other errors, such as a short or malformed
					// file, are retried after a pause until maxLoadAttempts tries are used.
					if (ex is FileNotFoundException)
					{
						return false;
					}
					else
					{
						System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
					}
				}
				intFileTries += 1;
			}

			return false;
		}

		/// <summary>
		/// Reads the three format indexes from ExpListCom.frm into intDataType, intFileType and
		/// intTextType. The missing-file and retry rules match LoadExportListDocumentForm.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool LoadExportListCommonForm()
		{
			FileStream objStream = default(FileStream);

			int intFileTries = 0;

			while (intFileTries < maxLoadAttempts)
			{
				try
				{
					objStream = new FileStream(formDirectory + "ExpListCom.frm", FileMode.Open, FileAccess.Read);
					BinaryReader objReader = new BinaryReader(objStream);
					objReader.ReadString();
					// If a later field fails, the indexes already read stay changed.
					intDataType = Convert.ToInt16(objReader.ReadString());
					intFileType = Convert.ToInt16(objReader.ReadString());
					intTextType = Convert.ToInt16(objReader.ReadString());
					objStream.Close();

					return true;
				}
				catch (Exception ex)
				{
					if (objStream != null)
					{
						try
						{
							objStream.Close();
						}
						catch (Exception ex2)
						{
						}
					}
					if (ex is FileNotFoundException)
					{
						return false;
					}
					else
					{
						System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
					}
				}
				intFileTries += 1;
			}
			return false;
		}

		/// <summary>
		/// Export records which button ended the dialog. Both buttons save the current choices
		/// through CloseForm.
		/// </summary>
		void buttonOK_Click(object sender, EventArgs e)
		{
			Export = true;
			CloseForm();
		}

		void buttonCancel_Click(object sender, EventArgs e)
		{
			Export = false;
			CloseForm();
		}

		/// <summary>
		/// Renumbers the enabled column boxes after comboBoxMain changes, aiming for distinct
		/// numbers from 1 to the count of enabled boxes, with comboBoxMain winning any clash. Every
		/// non-empty text must parse as a short, since Convert.ToInt16 throws otherwise.
		/// </summary>
		void ValidateComboBoxes(ComboBox comboBoxMain)
		{
			const bool boolTest = true;

			//*	VARIABLES
			ComboBox[] objComboBox;
			short i;
			short intCounter = 0;
			short intItemsTotal;

			//*	COUNT AVAILABLE ITEMS
			intCounter = comboBoxCountry.Enabled == boolTest ? (short)1 : (short)0;
			if (comboBoxCity.Enabled == boolTest)
			{
				intCounter += 1;
			}
			if (comboBoxZipCode.Enabled == boolTest)
			{
				intCounter += 1;
			}
			if (comboBoxAddress2.Enabled == boolTest)
			{
				intCounter += 1;
			}
			if (comboBoxAddress1.Enabled == boolTest)
			{
				intCounter += 1;
			}
			if (comboBoxName.Enabled == boolTest)
			{
				intCounter += 1;
			}
			if (comboBoxCustomerNumber.Enabled == boolTest)
			{
				intCounter += 1;
			}
			if (comboBoxPriceExcl.Enabled == boolTest)
			{
				intCounter += 1;
			}
			if (comboBoxPriceIncl.Enabled == boolTest)
			{
				intCounter += 1;
			}
			if (comboBoxTerminated.Enabled == boolTest)
			{
				intCounter += 1;
			}
			if (comboBoxNumber.Enabled == boolTest)
			{
				intCounter += 1;
			}
			if (comboBoxDate.Enabled == boolTest)
			{
				intCounter += 1;
			}
			if (comboBoxCurrency.Enabled == boolTest)
			{
				intCounter += 1;
			}
			if (comboBoxFinalised.Enabled == boolTest)
			{
				intCounter += 1;
			}
			if (comboBoxOrganisationNumber.Enabled == boolTest)
			{
				intCounter += 1;
			}
			if (comboBoxTitle.Enabled == boolTest)
			{
				intCounter += 1;
			}

			//*	ADD AVAILABLE ITEMS TO ARRAY
			objComboBox = new ComboBox[intCounter];
			// Second pass: fills the array in the same fixed field order. This order also decides
			// which blank box gets the lowest free number first.
			intCounter = 0;
			if (comboBoxCountry.Enabled == boolTest)
			{
				objComboBox[0] = comboBoxCountry;
				intCounter = 1;
			}
			if (comboBoxCity.Enabled == boolTest)
			{
				objComboBox[intCounter] = comboBoxCity;
				intCounter += 1;
			}
			if (comboBoxZipCode.Enabled == boolTest)
			{
				objComboBox[intCounter] = comboBoxZipCode;
				intCounter += 1;
			}
			if (comboBoxAddress2.Enabled == boolTest)
			{
				objComboBox[intCounter] = comboBoxAddress2;
				intCounter += 1;
			}
			if (comboBoxAddress1.Enabled == boolTest)
			{
				objComboBox[intCounter] = comboBoxAddress1;
				intCounter += 1;
			}
			if (comboBoxName.Enabled == boolTest)
			{
				objComboBox[intCounter] = comboBoxName;
				intCounter += 1;
			}
			if (comboBoxCustomerNumber.Enabled == boolTest)
			{
				objComboBox[intCounter] = comboBoxCustomerNumber;
				intCounter += 1;
			}
			if (comboBoxPriceExcl.Enabled == boolTest)
			{
				objComboBox[intCounter] = comboBoxPriceExcl;
				intCounter += 1;
			}
			if (comboBoxPriceIncl.Enabled == boolTest)
			{
				objComboBox[intCounter] = comboBoxPriceIncl;
				intCounter += 1;
			}
			if (comboBoxTerminated.Enabled == boolTest)
			{
				objComboBox[intCounter] = comboBoxTerminated;
				intCounter += 1;
			}
			if (comboBoxNumber.Enabled == boolTest)
			{
				objComboBox[intCounter] = comboBoxNumber;
				intCounter += 1;
			}
			if (comboBoxDate.Enabled == boolTest)
			{
				objComboBox[intCounter] = comboBoxDate;
				intCounter += 1;
			}
			if (comboBoxCurrency.Enabled == boolTest)
			{
				objComboBox[intCounter] = comboBoxCurrency;
				intCounter += 1;
			}
			if (comboBoxFinalised.Enabled == boolTest)
			{
				objComboBox[intCounter] = comboBoxFinalised;
				intCounter += 1;
			}
			if (comboBoxOrganisationNumber.Enabled == boolTest)
			{
				objComboBox[intCounter] = comboBoxOrganisationNumber;
				intCounter += 1;
			}
			if (comboBoxTitle.Enabled == boolTest)
			{
				objComboBox[intCounter] = comboBoxTitle;
				intCounter += 1;
			}

			//*	VALIDATE ITEMS
			//*	No value is greater than intCounter
			if (!string.IsNullOrEmpty(comboBoxMain.Text) && Convert.ToInt16(comboBoxMain.Text) > intCounter)
			{
				// Example: with 3 enabled boxes, a main box set to "7" becomes "3".
				short intMaxValue = (short)intCounter;
				comboBoxMain.Text = intMaxValue.ToString();
			}

			//*	Not equal items
			for (i = 0; i <= intCounter - 1; i++)
			{
				// Each other enabled box whose text equals the main box's is blanked, so the main
				// box keeps its number and the other box is refilled below. When called from an
				// unchecking handler, the main text is "", so only boxes that are already blank
				// match.
				if (objComboBox[i].Name != comboBoxMain.Name)
				{
					if (objComboBox[i].Text == comboBoxMain.Text)
					{
						objComboBox[i].Text = "";
					}
				}
			}

			//*	All elements that are not set receives the Lowest available value
			for (i = 0; i <= intCounter - 1; i++)
			{
				// Each blank enabled box takes the smallest number from 1 to the enabled count
				// that no box in the array holds, and boxes are filled in array order. If all
				// those numbers are taken, the box stays blank.
				if (string.IsNullOrEmpty(objComboBox[i].Text) && objComboBox[i].Enabled == boolTest)
				{
					short intLowestFree;
					ushort intLowestVerified = (ushort)(intCounter + 1);
					for (intLowestFree = 1; intLowestFree < intLowestVerified; intLowestFree++)
					{
						bool boolUsed = false;
						short intReview;
						for (intReview = 0; intReview <= intCounter - 1; intReview++)
						{
							if (!string.IsNullOrEmpty(objComboBox[intReview].Text) && Convert.ToInt16(objComboBox[intReview].Text) == intLowestFree)
							{
								boolUsed = true;
								break;
							}
						}
						if (!boolUsed)
						{
							objComboBox[i].Text = intLowestFree.ToString();
							break;
						}
					}
				}
			}

			//*	all items between 1 and nr of items, if items are missing they are rearanged to avoid blanks (starting with 1)
			short intLowToHigh;
			// For each number k from 1 to the enabled count that no box holds, every value above k
			// drops by one, once per missing k. Example: Name 1, City 2, Date 3, then City is
			// unchecked. The count is 2; k=1 is held by Name, k=2 is missing, so Date 3 becomes 2.
			intLowToHigh = 1;
			intItemsTotal = (short)intCounter;
			ushort intLowestVerifiedI = (ushort)(intItemsTotal + 1);
			for (intLowToHigh = 1; intLowToHigh < intLowestVerifiedI; intLowToHigh++)
			{
				bool boolFound = false;
				short intReview;
				for (intReview = 0; intReview <= intCounter - 1; intReview++)
				{
					if (!string.IsNullOrEmpty(objComboBox[intReview].Text) && Convert.ToInt16(objComboBox[intReview].Text) == intLowToHigh)
					{
						boolFound = true;
						break;
					}
				}
				if (!boolFound)
				{
					for (i = 0; i <= intCounter - 1; i++)
					{
						if (!string.IsNullOrEmpty(objComboBox[i].Text) && Convert.ToInt16(objComboBox[i].Text) > intLowToHigh)
						{
							// Each shift reads the value as it stands after earlier shifts in this
							// loop, then writes it back as text.
							objComboBox[i].Text = (Convert.ToInt16(objComboBox[i].Text) - 1).ToString();
						}
					}
				}
			}
		}

		/// <summary>
		/// Unchecking disables the box and clears its number so ValidateComboBoxes can close the
		/// gap. Checking enables the box with whatever text it has, blank after an earlier uncheck,
		/// and ValidateComboBoxes then fills in the lowest free number. Every handler below follows
		/// these steps for its own field.
		/// </summary>
		void checkBoxNumber_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxNumber.Checked == false)
			{
				comboBoxNumber.Enabled = false;
				comboBoxNumber.Text = "";
			}
			else
			{
				comboBoxNumber.Enabled = true;
			}
			ValidateComboBoxes(comboBoxNumber);
		}

		void checkBoxCustomerNumber_CheckedChanged(object sender, EventArgs e)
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

		void checkBoxName_CheckedChanged(object sender, EventArgs e)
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

		void checkBoxAddress1_CheckedChanged(object sender, EventArgs e)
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

		void checkBoxAddress2_CheckedChanged(object sender, EventArgs e)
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

		void checkBoxZipCode_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxZipCode.Checked == false)
			{
				comboBoxZipCode.Enabled = false;
				comboBoxZipCode.Text = "";
			}
			else
			{
				comboBoxZipCode.Enabled = true ;
			}
			ValidateComboBoxes(comboBoxZipCode);
		}

		void checkBoxCity_CheckedChanged(object sender, EventArgs e)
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

		void checkBoxCountry_CheckedChanged(object sender, EventArgs e)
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

		void checkBoxDate_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxDate.Checked == false)
			{
				comboBoxDate.Enabled = false;
				comboBoxDate.Text = "";
			}
			else
			{
				comboBoxDate.Enabled = true;
			}
			ValidateComboBoxes(comboBoxDate);
		}

		void checkBoxPriceExcl_CheckedChanged(object sender, EventArgs e)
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

		void checkBoxPriceIncl_CheckedChanged(object sender, EventArgs e)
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

		void checkBoxTerminated_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBoxTerminated.Checked == false)
			{
				comboBoxTerminated.Enabled = false;
				comboBoxTerminated.Text = "";
			}
			else
			{
				comboBoxTerminated.Enabled = true;
			}
			ValidateComboBoxes(comboBoxTerminated);
		}

		void checkBoxCurrency_CheckedChanged(object sender, EventArgs e)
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
			// ValidateComboBoxes runs after Enabled is set, because its count and array include
			// only enabled boxes.
			ValidateComboBoxes(comboBoxCurrency);
		}
	}
}
