/*
 * Runs the ImportFromFile form's lifecycle: activation loads settings, checks the server
 * connection and admin rights, fills the data combo boxes of this form and of ImportProfilesForm,
 * restores saved company and template choices, and sets the import button caption. The formOpen
 * flag makes that setup run once per opening, and CloseForm clears it again. A user close hides
 * the form instead of disposing it, and closing saves layout and combo box choices to .frm files
 * in formDirectory for the Load methods to read back. Resizing recomputes control bounds from the
 * auto-scale ratios, and opened files are read into the list view.
 */
using System;
using System.IO;
using System.Windows.Forms;


namespace Ekonomi
{
	public partial class ImportFromFile : System.Windows.Forms.Form
	{
		/// <summary>
		/// Fills both data combo boxes from tables. A row qualifies when its Table equals
		/// importType, is "All", or occurs inside importType, and its NotTable differs from
		/// importType. For order imports, rows other than "All" get an Order or Customer prefix,
		/// and rows matching neither are skipped. Example: importType "CustomerOrder" and Table
		/// "Customer" qualify through Contains and are shown as strStandard_Customer + ": " + Text.
		/// </summary>
		void UpdateComboBox()
		{
			int I;

			comboBoxData.Items.Clear();
			// Both lists are cleared and then filled together, so they hold the same entries in
			// the same order.
			ImportProfilesForm.comboBoxData.Items.Clear();

			for (I = 0; I < tables.Length; I++)
			{
				if (tables[I].Table == importType || tables[I].Table == "All" || importType.Contains(tables[I].Table))
				{
					if (tables[I].NotTable != importType)
					{
						// Determine text
						if (importType.Contains("Order") && tables[I].Table != "All")
						{
							if (tables[I].Table.Contains("Order"))
							{
								comboBoxData.Items.Add(strStandard_Order + ": " + tables[I].Text);
								ImportProfilesForm.comboBoxData.Items.Add(strStandard_Order + ": " + tables[I].Text);
							}
							else if (tables[I].Table.Contains("Customer"))
							{
								comboBoxData.Items.Add(strStandard_Customer + ": " + tables[I].Text);
								ImportProfilesForm.comboBoxData.Items.Add(strStandard_Customer + ": " + tables[I].Text);
							}
						}
						else
						{
							comboBoxData.Items.Add(tables[I].Text);
							ImportProfilesForm.comboBoxData.Items.Add(tables[I].Text);
						}
					}
				}
			}
		}

		private void Import_Activated(object sender, System.EventArgs e)
		{
			ActivateForm();
		}

		/// <summary>
		/// While the profiles form is open, activation only gives it focus. Otherwise setup runs
		/// only when formOpen is false, so repeated Activated events during one opening do not
		/// reload everything.
		/// </summary>
		public void ActivateForm()
		{
			string NoValue;

			if (ImportProfilesForm.Visible == true)
			{
				ImportProfilesForm.Focus();
			}
			else if (formOpen == false)
			{
				formOpen = true;

				// Load settings to memory
				LoadFileSettings();
				// The settings, server, connection and user must be loaded first, because the
				// checks below use currentConnectionName, currentUserName and currentUserPassword.
				LoadSettings();
				LoadCurrentServer();
				LoadCurrentConnection();
				LoadCurrentUser();

				// Check if connected to server
				if (GetDatabaseFromServer(currentConnectionName) == false)
				{
					NoConnectionToServerMessage();
				}
				else if (LoadUserSettings(currentUserName, currentUserPassword) == false)
				{
					NoConnectionToServerMessage();
				}
				else
				{
					// A non-admin user gets a message and the form closes at once. ProcessStop is
					// still called before returning, as on the normal path.
					if (loggedInUser.Admin != true)
					{
						NoUserAccessMessage();
						CloseForm();
						ProcessStop();
						return;
					}

					// Clear
					importPerformed = false;
					// importType is passed to the profiles form before UpdateComboBox fills that
					// form's combo box.
					ImportProfilesForm.importType = importType;
					listView.Items.Clear();
					listView.Clear();
					listViewData.Items.Clear();
					

					// Load materials from server
					LoadDatabaseSettings();
					UpdateCustomerTemplatesList();
					UpdateComboBox();

					WaitFormHide();

					// Enable / disable
					if (importType.Contains("Customer"))
					{
						comboBoxCompany.Enabled = true;
						comboBoxTemplate.Enabled = true;
					}
					else
					{
						comboBoxCompany.Enabled = false;
						comboBoxTemplate.Enabled = false;
					}


					// Load form
					LoadImportComboBoxesForm();

					// When the saved file restored no company, the first non-empty item is chosen.
					// If no item is non-empty, the text stays empty.
					if (comboBoxCompany.Text == "")
					{
						int I;
						for (I = 0; I < comboBoxCompany.Items.Count; I++)
						{
							if (comboBoxCompany.Items[I].ToString() != "")
							{
								comboBoxCompany.Text = comboBoxCompany.Items[I].ToString();
								break;
							}
						}
					}

					if (comboBoxTemplate.Text == "")
					{
						int I;
						for (I = 0; I < comboBoxTemplate.Items.Count; I++)
						{
							if (comboBoxTemplate.Items[I].ToString() != "")
							{
								comboBoxTemplate.Text = comboBoxTemplate.Items[I].ToString();
								break;
							}
						}
					}

					// Language
					if (selectedLanguage == "en")
					{
						NoValue = "Import";
					}
					else if (selectedLanguage == "no")
					{
						NoValue = "Importer";
					}
					else if (selectedLanguage == "de")
					{
						NoValue = "Importere";
					}
					else if (selectedLanguage == "fi")
					{
						NoValue = "Tuonti";
					}
					else
					{
						NoValue = "Importera";
					}

					// NoValue holds the localized verb, and the caption joins it with the type
					// name. An importType that is neither exactly "Customer" nor one of the three
					// template kinds leaves the button text unchanged.
					if (importType == "Customer")
					{
						buttonImport.Text = NoValue + " " + strStandard_Customer;
					}
					else if (importType.Contains("Template"))
					{
						if (importType.Contains("Agreement"))
						{
							buttonImport.Text = NoValue + " " + strStandard_TemplateAgreement;
						}
						else if (importType.Contains("TemplateService"))
						{
							buttonImport.Text = NoValue + " " + strStandard_TemplateService;
						}
						else if (importType.Contains("TemplateFee"))
						{
							buttonImport.Text = NoValue + " " + strStandard_TemplateFee;
						}

					}
					
					ValidateForm();
					ProcessStop();
				}
			}
		}

		private void Import_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Only a close by the user is cancelled, so the form is hidden and can be activated
			// again. Closes for other reasons go ahead. CloseForm runs in both cases, so state is
			// saved either way.
			e.Cancel = e.CloseReason == System.Windows.Forms.CloseReason.UserClosing;
			CloseForm();
		}

		/// <summary>
		/// Resetting formOpen here is what lets the next ActivateForm run the full setup again.
		/// </summary>
		private void CloseForm()
		{
			// Wait form hide
			WaitFormHide();

			// Clear
			listView.Items.Clear();
			// ListView.Clear removes the columns as well as the items.
			listView.Clear();
			listViewData.Items.Clear();

			// Save form
			SaveImportForm();
			SaveImportComboBoxesForm();

			formOpen = false;
			this.Visible = false;
		}


		/// <summary>
		/// When focus leaves an edited control, its text is passed through ProperSqlString.
		/// </summary>
		private void controlBox_Leave(object sender, System.EventArgs e)
		{
			Control control = ((Control)sender);
			control.Text = ProperSqlString(control.Text);
		}


		/// <summary>
		/// Clicking the current sort column flips the direction, and clicking another column starts
		/// ascending. Example: clicking column 2 twice sorts ascending, then descending.
		/// </summary>
		private void listViewImport_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			if (e.Column == currentColumnImport)
			{
				if (currentSortAscendingImport == true)
				{
					currentSortAscendingImport = false;
				}
				else if (currentSortAscendingImport == false)
				{
					currentSortAscendingImport = true;
				}
			}
			else
			{
				currentSortAscendingImport = true;
			}
			currentColumnImport = (short)e.Column;

			SortListView(listView, (short)e.Column, currentSortAscendingImport);
		}


		/// <summary>
		/// Save / Load options
		/// </summary>

		bool SaveImportForm()
		{
			// Writes a tag followed by location, size and two column widths, each as a string, to
			// Import.frm. LoadImportForm reads these fields in the same order. After a failure it
			// waits timeBetweenSaveLoad and retries, up to maxSaveAttempts times, then returns
			// false.
			BinaryWriter writer;
			FileStream fStream = null;
			int I;
			I = 0;
			while (I < maxSaveAttempts)
			{
				try
				{
					// FileMode.Create truncates an existing file, so each save replaces the whole
					// layout.
					fStream = new FileStream(formDirectory + "Import.frm", FileMode.Create);

					writer = new BinaryWriter(fStream);

					writer.Write("Import");
					writer.Write(Location.X.ToString());
					writer.Write(Location.Y.ToString());
					writer.Write(Size.Width.ToString());
					writer.Write(Size.Height.ToString());
					writer.Write(columnHeader1.Width.ToString());
					writer.Write(columnHeader2.Width.ToString());

					fStream.Close();

					return true;
				}
				catch (Exception)
				{
					try
					{
						// If the FileStream constructor threw, fStream may still be null, and the
						// empty catch absorbs the resulting exception.
						fStream.Close();
					}
					catch (Exception)
					{

					}
					System.Threading.Thread.Sleep(timeBetweenSaveLoad);
				}
				I++;
			}
			try
			{
				fStream.Close();
			}
			catch (Exception)
			{

			}
			return false;
		}


		/// <summary>
		/// Reads the values back, skipping the tag, and parses them with Convert.ToInt16. A
		/// non-numeric value or one outside -32768..32767 throws and leads to a retry. A missing
		/// file returns false at once without retrying.
		/// </summary>
		public bool LoadImportForm()
		{
			BinaryReader reader;
			FileStream fStream = null;
			int I;
			I = 0;
			while (I < maxLoadAttempts)
			{
				try
				{
					fStream = new FileStream(formDirectory + "Import.frm", FileMode.Open, FileAccess.Read);

					reader = new BinaryReader(fStream);

					reader.ReadString();

					Location = new System.Drawing.Point(Convert.ToInt16(reader.ReadString()), Convert.ToInt16(reader.ReadString()));
					// The Size is built from a Point whose X is the width and whose Y is the
					// height.
					Size = new System.Drawing.Size(new System.Drawing.Point(Convert.ToInt16(reader.ReadString()), Convert.ToInt16(reader.ReadString())));
					columnHeader1.Width = Convert.ToInt16(reader.ReadString());
					columnHeader2.Width = Convert.ToInt16(reader.ReadString());
					fStream.Close();

					return true;
				}
				catch (Exception E)
				{
					try
					{
						fStream.Close();
					}
					catch (Exception)
					{

					}
					if (E is FileNotFoundException)
					{
						return false;
					}

					System.Threading.Thread.Sleep(timeBetweenSaveLoad);
				}
				I++;
			}
			return false;
		}

		/// <summary>
		/// Uses the same retrying save scheme for the two combo box texts, written to
		/// ImportCBox.frm after the tag.
		/// </summary>
		bool SaveImportComboBoxesForm()
		{
			FileStream fStream = null;
			BinaryWriter writer;
			int I;
			I = 0;
			while (I < maxSaveAttempts)
			{
				try
				{
					fStream = new FileStream(formDirectory + "ImportCBox.frm", FileMode.Create);

					writer = new BinaryWriter(fStream);

					writer.Write("ImportCBox");
					writer.Write(comboBoxCompany.Text);
					writer.Write(comboBoxTemplate.Text);

					fStream.Close();

					return true;
				}
				catch (Exception)
				{
					try
					{
						fStream.Close();
					}
					catch (Exception)
					{

					}
					System.Threading.Thread.Sleep(timeBetweenSaveLoad);
				}
				I++;
			}
			try
			{
				fStream.Close();
			}
			catch (Exception)
			{

			}
			return false;
		}

		/// <summary>
		/// ActivateForm calls this after the combo boxes are filled, and its defaults loop then
		/// covers any text still empty.
		/// </summary>
		bool LoadImportComboBoxesForm()
		{
			FileStream fStream = null;
			BinaryReader reader;
			int I;
			I = 0;
			while (I < maxLoadAttempts)
			{
				try
				{
					fStream = new FileStream(formDirectory + "ImportCBox.frm", FileMode.Open, FileAccess.Read);

					reader = new BinaryReader(fStream);

					reader.ReadString();

					comboBoxCompany.Text = reader.ReadString();
					comboBoxTemplate.Text = reader.ReadString();

					fStream.Close();

					return true;
				}
				catch (Exception E)
				{
					try
					{
						fStream.Close();
					}
					catch (Exception)
					{

					}
					if (E is FileNotFoundException)
					{
						return false;
					}

					System.Threading.Thread.Sleep(timeBetweenSaveLoad);
				}
				I++;
			}
			return false;
		}

		/// <summary>
		/// WidthTotal and HeightAdditional are the form's size beyond a scaled base of 705 by 380.
		/// Half the extra width, capped at 150 scaled, goes to the right column (WidthAdditional),
		/// and the rest (Width1) widens the left list. Width2, half of WidthAdditional capped at 70
		/// scaled, widens the combo boxes. Example with ratio 1 and no extra: width 1305 gives
		/// WidthTotal 600, WidthAdditional 150, Width1 450 and Width2 70. A form smaller than the
		/// base gives negative values, which shrink the controls.
		/// </summary>
		void ImportResizeForm()
		{
			int WidthAdditional, WidthTotal, Width1, Width2;
			int HeightAdditional;
			
			// WidthTotal
			WidthTotal = Size.Width - (Convert.ToInt32(autoScaleRatioX * 705) + Convert.ToInt32(autoScaleExtraX * 0.5));

			// HeightTotal
			HeightAdditional = Size.Height - (Convert.ToInt32(autoScaleRatioY * 380) + Convert.ToInt32(autoScaleExtraY * 0.5));

			WidthAdditional = WidthTotal / 2;
			if (WidthAdditional > Convert.ToInt32(autoScaleRatioX * 150))
			{
				WidthAdditional = Convert.ToInt32(autoScaleRatioX * 150);
			}
			Width1 = WidthTotal - WidthAdditional;

			Width2 = WidthAdditional / 2;
			if (Width2 > Convert.ToInt32(autoScaleRatioX * 70))
			{
				Width2 = Convert.ToInt32(autoScaleRatioX * 70);
			}

			// Form
			labelDragAndDrop.Location = new System.Drawing.Point(Convert.ToInt32(autoScaleRatioX * 152) + Width1 / 2, Convert.ToInt32(autoScaleRatioY * 161) + HeightAdditional / 2);

			// Bottom
			// Close
			buttonClose.Location = new System.Drawing.Point(Convert.ToInt32(autoScaleRatioX * 602) + WidthTotal, Convert.ToInt32(autoScaleRatioY * 307) + HeightAdditional);

			// Left
			listView.Size = new System.Drawing.Size(new System.Drawing.Point(Convert.ToInt32(autoScaleRatioX * 340) + Width1,  Convert.ToInt32(autoScaleRatioY * 259) + HeightAdditional));

			// Right

			// O&pprett kundeordre
			groupBoxCustomer.Size = new System.Drawing.Size(Width2 * 2 + Convert.ToInt32(autoScaleRatioX * 319), Convert.ToInt32(autoScaleRatioY * 77));

			// Mal
			groupBoxTemplate.Size = new System.Drawing.Size(Convert.ToInt32(autoScaleRatioX * 129) + Width2, Convert.ToInt32(autoScaleRatioY * 50)); 
			comboBoxTemplate.Size = new System.Drawing.Size(Convert.ToInt32(autoScaleRatioX * 117) + Width2, Convert.ToInt32(autoScaleRatioY * 21));
			// Bedrift
			groupBoxCompany.Location = new System.Drawing.Point(Convert.ToInt32(autoScaleRatioX * 141) + Width2, 19);
			// The company group moves right by Width2 because the template group beside it grows
			// by Width2.
			groupBoxCompany.Size = new System.Drawing.Size(Convert.ToInt32(autoScaleRatioX * 171) + Width2, Convert.ToInt32(autoScaleRatioY * 50));
			comboBoxCompany.Size = new System.Drawing.Size(Convert.ToInt32(autoScaleRatioX * 159) + Width2, Convert.ToInt32(autoScaleRatioY * 21));

			// Data

			groupBoxCustomer.Location = new System.Drawing.Point(Convert.ToInt32(autoScaleRatioX * 358) + Width1, Convert.ToInt32(autoScaleRatioY * 41));
			// Both right-hand groups shift by Width1, so they follow the right edge of listView as
			// it widens.
			groupBoxData.Location = new System.Drawing.Point(Convert.ToInt32(autoScaleRatioX * 358) + Width1, Convert.ToInt32(autoScaleRatioY * 124));
			// Additional
			groupBoxData.Size = new System.Drawing.Size(Convert.ToInt32(autoScaleRatioX * 319) + WidthAdditional, Convert.ToInt32(autoScaleRatioY * 176) + HeightAdditional);
			// The data list grows with the extra right-column width and the extra height, keeping
			// it inside groupBoxData.
			listViewData.Size = new System.Drawing.Size(Convert.ToInt32(autoScaleRatioX * 307) + WidthAdditional, Convert.ToInt32(autoScaleRatioY * 109) + HeightAdditional);

			comboBoxData.Size = new System.Drawing.Size(Convert.ToInt32(autoScaleRatioX * 151) + Width2, Convert.ToInt32(autoScaleRatioY * 21));
			// buttonAdd moves by Width2 to stay just past comboBoxData, which also grows by
			// Width2.
			buttonAdd.Location = new System.Drawing.Point(Convert.ToInt32(autoScaleRatioX * 238) + Width2, Convert.ToInt32(autoScaleRatioY * 32));
			// Profiler
			buttonProfiles.Location = new System.Drawing.Point(Convert.ToInt32(autoScaleRatioX * 587) + WidthTotal, Convert.ToInt32(autoScaleRatioY * 12));
		}

		private void ImportFromFile_Resize(object sender, System.EventArgs e)
		{
			ImportResizeForm();
		}

		/// <summary>
		/// The filter and title follow selectedLanguage, and the last branch applies to any
		/// language not listed. Several files may be chosen in one dialog.
		/// </summary>
		private void buttonOpen_Click(object sender, System.EventArgs e)
		{
			string[] FileNames;
			int I;
			int J;

			if (selectedLanguage == "en")
			{
				openFileDialog.Filter = "Textfile|*.txt;*.skv;*.csv;*.tsv|All|*.*";
				openFileDialog.Title = "Select file to import";
			}
			else if (selectedLanguage == "no")
			{
				openFileDialog.Filter = "Tekstfil|*.txt;*.skv;*.csv;*.tsv|Alle|*.*";
				openFileDialog.Title = "Velg fil som skal importeres";
			}
			else if (selectedLanguage == "de")
			{
				openFileDialog.Filter = "Tekstfil|*.txt;*.skv;*.csv;*.tsv|Alle|*.*";
				openFileDialog.Title = "Vælg en fil";
			}
			else if (selectedLanguage == "fi")
			{
				openFileDialog.Filter = "Tekstitiedosto|*.txt;*.skv;*.csv;*.tsv|Kaikki|*.*";
				openFileDialog.Title = "Valitse tuoda tiedosto";
			}
			else
			{
				openFileDialog.Filter = "Textfil|*.txt;*.skv;*.csv;*.tsv|Alla|*.*";
				openFileDialog.Title = "Välj fil att importera";
			}

			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				I = 0;
				FileNames = openFileDialog.FileNames;
				// The first file replaces the list contents and the rest are appended. Example:
				// for three files, the first is read with true and the second and third with
				// false.
				for (J = 0; J < FileNames.Length; J++)
				{
					string currentFile = FileNames[J];
					if (I == 0)
					{
						// Read
						ReadFileIntoListView(currentFile, true);
					}
					else
					{
						// Append
						ReadFileIntoListView(currentFile, false);
					}
					I++;
				}
			}
		}
	}
}
