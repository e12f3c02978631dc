/*
 * Edits statistics profiles and their collections (rows) in this form. The profile array holds the
 * data, and the currentProfile and currentCollection indexes pick what the editor controls show,
 * with -1 meaning nothing is selected. Selection handlers find an item by matching list text
 * against a profile Name or collection Text, then call UpdateCurrentProfile or
 * UpdateCurrentCollection to fill the controls. SetCurrentCollectionFromForm copies control values
 * back into the selected collection, and Leave and commit handlers call it to save edits. Adding
 * or deleting a profile rebuilds the array by copying each Profile into a new array of the new
 * length.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Xml.Serialization;
using System.Xml.Schema;
using Microsoft.Win32;

namespace Ekonomi
{
	public partial class StatisticsData : Form
	{
		/// <summary>
		/// Picks the month name table for selectedLanguage, with any unmatched code using the last
		/// branch, then indexes it by month 1 to 12. Any other month leaves monthString empty. With
		/// shortMonth the first three letters are returned; for example month 9 under "en" gives
		/// "Sep", and month 5 under "fi" gives "Tou".
		/// </summary>
		private string GetMonthString(short month, bool shortMonth)
		{
			string monthString = "";
			string strJanuary, strFebruary, strMars, strApril, strMay, strJune, strJuly, strAugust, strSeptember, strOctober, strNovember, strDecember;

			if (selectedLanguage == "en")
			{
				strJanuary = "January";
				strFebruary = "February";
				strMars = "March";
				strApril = "April";
				strMay = "May";
				strJune = "June";
				strJuly = "July";
				strAugust = "August";
				strSeptember = "September";
				strOctober = "October";
				strNovember = "November";
				strDecember = "December";
			}
			else if (selectedLanguage == "no")
			{
				strJanuary = "Januar";
				strFebruary = "Februar";
				strMars = "Mars";
				strApril = "April";
				strMay = "Mai";
				strJune = "Juni";
				strJuly = "Juli";
				strAugust = "August";
				strSeptember = "September";
				strOctober = "Oktober";
				strNovember = "November";
				strDecember = "Desember";
			}
			else if (selectedLanguage == "de")
			{
				strJanuary = "Januar";
				strFebruary = "Februar";
				strMars = "Marts";
				strApril = "April";
				strMay = "Maj";
				strJune = "Juni";
				strJuly = "Juli";
				strAugust = "August";
				strSeptember = "September";
				strOctober = "Oktober";
				strNovember = "November";
				strDecember = "December";
			}
			else if (selectedLanguage == "fi")
			{
				strJanuary = "Tammikuu";
				strFebruary = "Helmikuu";
				strMars = "Maaliskuu";
				strApril = "Huhtikuu";
				strMay = "Toukokuu";
				strJune = "Kesäkuu";
				strJuly = "Heinäkuu";
				strAugust = "Elokuu";
				strSeptember = "Syyskuu";
				strOctober = "Lokakuu";
				strNovember = "Marraskuu";
				strDecember = "Joulukuu";
			}
			else
			{
				strJanuary = "Januari";
				strFebruary = "Februari";
				strMars = "Mars";
				strApril = "April";
				strMay = "Maj";
				strJune = "Juni";
				strJuly = "Juli";
				strAugust = "Augusti";
				strSeptember = "September";
				strOctober = "Oktober";
				strNovember = "November";
				strDecember = "December";
			}
			if (month == 1)
			{
				monthString = strJanuary;
			}
			else if (month == 2)
			{
				monthString = strFebruary;
			}
			else if (month == 3)
			{
				monthString = strMars;
			}
			else if (month == 4)
			{
				monthString = strApril;
			}
			else if (month == 5)
			{
				monthString = strMay;
			}
			else if (month == 6)
			{
				monthString = strJune;
			}
			else if (month == 7)
			{
				monthString = strJuly;
			}
			else if (month == 8)
			{
				monthString = strAugust;
			}
			else if (month == 9)
			{
				monthString = strSeptember;
			}
			else if (month == 10)
			{
				monthString = strOctober;
			}
			else if (month == 11)
			{
				monthString = strNovember;
			}
			else if (month == 12)
			{
				monthString = strDecember;
			}
			// Guards Substring(0, 3), which would throw on a string shorter than three characters.
			// Every name in the tables has at least three letters, so only an out-of-range month
			// reaches the empty return.
			if (monthString.Length < 3)
			{
				return "";
			}
			else if (shortMonth == true)
			{
				return monthString.Substring(0, 3);
			}
			else
			{
				return monthString;
			}
		}

		/// <summary>
		/// Delegates the redraw to the given table view form.
		/// </summary>
		private void RedrawChart(StatisticsTableView form)
		{
			form.RedrawChart();
		}
		/// <summary>
		/// Rebuilds the chart choices as the strings "1" to "6". Text is saved before Items.Clear
		/// and written back afterwards, so the chart number already shown survives the rebuild.
		/// </summary>
		private void UpdateChartComboBox()
		{
			const short minimumNumberOfCharts = 1;
			const short maximumNumberOfCharts = 6;
			string tempString = comboBoxChart.Text;
			comboBoxChart.Items.Clear();
			for (short counter = minimumNumberOfCharts; counter <= maximumNumberOfCharts; counter++)
			{
				short intCounter = counter;
				comboBoxChart.Items.Add(intCounter.ToString());
			}
			comboBoxChart.Text = tempString;

		}

		/// <summary>
		/// Tests a yes/no filter against a flag. An empty filter matches anything, strStandard_Yes
		/// matches only true, and strStandard_No matches only false. Any other string also counts
		/// as a match. For example, strYesNo equal to strStandard_Yes with value false returns
		/// false.
		/// </summary>
		private bool CheckIfBoolCorrespondsToYesNo(string strYesNo, bool value)
		{
			if (strYesNo == "")
			{
				return true;
			}
			else if (strYesNo == strStandard_Yes && value == false)
			{
				return false;
			}
			else if (strYesNo == strStandard_No && value == true)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Re-checks the strict-period option each time the user commits a new period.
		/// </summary>
		private void comboBoxPeriod_SelectionChangeCommitted(object sender, EventArgs e)
		{
			ValidateComboBoxPeriod();
		}

		private void ValidateComboBoxPeriod()
		{
			// Strict period is offered only for entries 2 and 3 of strPeriod. For other periods
			// the box is also unchecked, so a hidden strict setting cannot stay on.
			if (comboBoxPeriod.Text == strPeriod[2] || comboBoxPeriod.Text == strPeriod[3])
			{
				checkBoxStrictPeriod.Enabled = true;
			}
			else
			{
				checkBoxStrictPeriod.Enabled = false;
				checkBoxStrictPeriod.Checked = false;
			}
		}

		/// <summary>
		/// Looks for the first table view form that is not visible and clears its grid columns for
		/// reuse.
		/// </summary>
		private void OpenNewList(DataCollection dataCollection)
		{
			short closedForm = 0;
			short counter;
			for (counter = 0; counter < StatisticsTableViewForm.Length; counter++)
			{
				try
				{
					if (StatisticsTableViewForm[counter].Visible == false)
					{
						// Found a form, that is closed, and can be used.
						closedForm = counter;
						break;
					}

				}
				catch(Exception)
				{
				}
			}
			StatisticsTableViewForm[closedForm].dataGridView.Columns.Clear();
		}

		/// <summary>
		/// Adds a profile with the default new name. Nothing happens if a profile with that name
		/// already exists, so at most one profile can carry it. For example, with three profiles
		/// the new one lands at index 3, becomes current, and the name box gets focus for renaming.
		/// </summary>
		private void buttonProfileNew_Click(object sender, EventArgs e)
		{
			int ii;
			Profile[] profileTemp;
			for (int i = 0; i < profile.Length; i++)
			{
				if (profile[i].Name == strStandard_NewName)
				{
					return;
				}
			}
			// The array is one slot longer than before. Existing profiles are copied with Copy,
			// and the new default profile goes in the last slot.
			profileTemp = new Profile[profile.Length + 1];
			for (int i = 0; i < profile.Length; i++)
			{
				profileTemp[i] = new Profile();
				profileTemp[i].Copy(profile[i]);
			}
			profileTemp[profile.Length] = new Profile();
			profileTemp[profile.Length].Name = strStandard_NewName;
			
			profile = null;
			profile = new Profile[profileTemp.Length];
			for (ii = 0; ii < profile.Length; ii++)
			{
				profile[ii] = new Profile();
				profile[ii].Copy(profileTemp[ii]);
			}
			
			// The appended profile is always last, so Length - 1 selects it. Clearing
			// currentCollection stops a stale row index from pointing into the new, empty profile.
			currentProfile = profile.Length - 1;
			currentCollection = -1;
			profile[currentProfile].Name = strStandard_NewName;

			UpdateProfiles();
			UpdateCurrentProfile();

			textBoxProfileName.Focus();
			textBoxProfileName.SelectAll();
		}

		/// <summary>
		/// Switches to the profile that is selected in the list view, matching the item text to a
		/// profile Name. If nothing matches, the selection stays as it was.
		/// </summary>
		private void listViewProfile_ItemActivate(object sender, EventArgs e)
		{
			bool answer = true;

			int ii;
			int foundProfile = -1;
			// Saves any pending edits of the row shown now while currentProfile still points at
			// its owner. After the switch, currentCollection is -1, so those edits could no longer
			// be written.
			SetCurrentCollectionFromForm();

			for (int i = 0; i < listViewProfile.Items.Count && foundProfile < 0; i++)
			{
				if (listViewProfile.Items[i].Selected == answer)
				{
					for (ii = 0; ii < profile.Length; ii++)
					{
						if (profile[ii].Name == listViewProfile.Items[i].Text)
						{
							foundProfile = ii;
							break;
						}
					}
				}
			}
			if (foundProfile < 0)
			{
				return;
			}

			currentProfile = foundProfile;
			currentCollection = -1;
			UpdateCurrentProfile();
			ValidateForm();
		}

		/// <summary>
		/// Commits a renamed profile when the name box loses focus. A blank name puts the stored
		/// name back.
		/// </summary>
		private void textBoxProfileName_Leave(object sender, EventArgs e)
		{
			if (currentProfile < 0)
			{
				return;
			}
			else if (textBoxProfileName.Text.Trim() == "")
			{
				textBoxProfileName.Text = profile[currentProfile].Name;
			}
			else
			{
				string message;
				for (int i = 0; i < profile.Length; i++)
				{
					// Names are compared exactly and untrimmed against every other profile. On a
					// clash the message is shown and the stored name is left unchanged, though the
					// box keeps the typed text.
					if (profile[i].Name == textBoxProfileName.Text && i != currentProfile)
					{
						if (selectedLanguage == "en")
						{
							message = "A profile with the same name already exists.";
						}
						else if (selectedLanguage == "no")
						{
							message = "En profil med samme navn eksisterer allerede.";
						}
						else if (selectedLanguage == "de")
						{
							message = "Der findes allerede en profil med samme navn.";
						}
						else if (selectedLanguage == "fi")
						{
							message = "Saman nimen omaava profiili on jo olemassa.";
						}
						else
						{
							message = "En profil med samma namn existerar redan.";
						}
						MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
				}
				profile[currentProfile].Name = textBoxProfileName.Text;
				UpdateProfiles();
			}
		}

		/// <summary>
		/// Deletes the selected profile, asking the user first only when boolMessageDelete is set.
		/// Answering No leaves everything unchanged.
		/// </summary>
		private void buttonProfileDelete_Click(object sender, EventArgs e)
		{
			bool answer = true;

			if (currentProfile < 0)
			{
				return;
			}
			else 
			{
				if (boolMessageDelete == answer)
				{
					string message;
					if (selectedLanguage == "en")
					{
						message = "Do you want to delete this profile?";
					}
					else if (selectedLanguage == "no")
					{
						message = "Vil du slette denne profilen?";
					}
					else if (selectedLanguage == "de")
					{
						message = "Vil du slette denne profil?";
					}
					else if (selectedLanguage == "fi")
					{
						message = "Haluatko poistaa tämän profiilin?";
					}
					else
					{
						message = "Vill du ta bort denna profil?";
					}
					if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
						return;
					}
				}
				// Works on a copy of the old list and builds an array one shorter. Entries before
				// the deleted index keep their place, and later ones shift down by one. For
				// example, deleting index 1 of four gives the new profile[1] as the old [2] and
				// the new profile[2] as the old [3].
				Profile[] profileList = new Profile[profile.Length];
				for (int counter = 0; counter < profile.Length; counter++)
				{
					profileList[counter] = new Profile();
					profileList[counter].Copy(profile[counter]);
				}
				profile = null;
				profile = new Profile[profileList.Length - 1];

				int i;
				for (i = 0; i < currentProfile; i++)
				{
					profile[i] = new Profile();
					profile[i].Copy(profileList[i]);
				}
				for (i = currentProfile; i < profile.Length; i++)
				{
					profile[i] = new Profile();
					profile[i].Copy(profileList[i + 1]);
				}

				// After a delete no profile or row is selected, so the editor controls are cleared
				// by the refresh calls.
				currentProfile = -1;
				currentCollection = -1;
				UpdateProfiles();
				UpdateCurrentProfile();
				ValidateForm();
			}
		}

		/// <summary>
		/// Adds a row to the selected profile and does nothing when no profile is selected. The
		/// code treats the last collection as the one just added.
		/// </summary>
		private void buttonCollectionNew_Click(object sender, EventArgs e)
		{
			int i = this.currentProfile;
			if (i < 0)
			{
				return;
			}
			else
			{
				int length;
				Profile[] profile = this.profile;
				profile[i].AddCollection();
				i = this.currentProfile;
				Profile[] profiles = this.profile;
				length = (int)profiles[i].Collection.Length - 1;
				int current = length;
				this.currentCollection = length;
				int type = profiles[i].Collection[current].Type;

				// The new row's text starts from the transaction name of its Type index.
				// GetNextNumberedString then makes that text unique within the profile before the
				// controls are refreshed.
				this.profile[this.currentProfile].Collection[this.currentCollection].Text = this.GetNextNumberedString(this.transaction[(int)type]);
				this.UpdateCurrentProfile();

				this.textBoxText.Focus();
				this.textBoxText.SelectAll();
			}
		}

		private void listViewCollection_ItemActivate(object sender, EventArgs e)
		{
			SelectCollection();
		}

		/// <summary>
		/// Selects the row whose Text equals the text column (intColumnText) of the first selected
		/// list item. The lookup relies on row texts being distinct within a profile, which
		/// textBoxText_Leave and GetNextNumberedString work to keep.
		/// </summary>
		private void SelectCollection()
		{
			bool answer = true;

			int ii;
			int foundCollection = -1;
			for (int i = 0; i < listViewCollection.Items.Count && foundCollection < 0; i++)
			{
				if (listViewCollection.Items[i].Selected == answer)
				{
					for (ii = 0; ii < profile[currentProfile].Collection.Length; ii++)
					{
						if (profile[currentProfile].Collection[ii].Text == listViewCollection.Items[i].SubItems[intColumnText].Text)
						{
							foundCollection = ii;
							break;
						}
					}
				}
			}
			if (foundCollection < 0)
			{
				return;
			}

			currentCollection = foundCollection;
			UpdateCurrentCollection();
		}
		
		/// <summary>
		/// Fills the editor from the selected row. Each yes/no pair of check boxes maps to its own
		/// pair of flags. Type and Data are indexes into the transaction and dataType arrays, and
		/// Chart is shown as its number. Without a valid selection the controls are cleared
		/// instead.
		/// </summary>
		private void UpdateCurrentCollection()
		{
			
			short shortTemp;
			if (currentCollection >= 0 && currentProfile >= 0)
			{
				buttonCollectionDelete.Enabled = true;

				groupBoxCriteria1.Enabled = true;
				groupBoxCriteria2.Enabled = true;

				checkBoxAccountedNo.Checked = profile[currentProfile].Collection[currentCollection].AccountedNo;
				checkBoxAccountedYes.Checked =  profile[currentProfile].Collection[currentCollection].AccountedYes;				
				checkBoxCollectNo.Checked =  profile[currentProfile].Collection[currentCollection].CollectNo;				
				checkBoxCollectYes.Checked =  profile[currentProfile].Collection[currentCollection].CollectYes;				
				checkBoxLastBillNo.Checked =  profile[currentProfile].Collection[currentCollection].LastBillNo;				
				checkBoxLastBillYes.Checked =  profile[currentProfile].Collection[currentCollection].LastBillYes;				
				checkBoxPaidNo.Checked =  profile[currentProfile].Collection[currentCollection].PaidNo;				
				checkBoxPaidYes.Checked =  profile[currentProfile].Collection[currentCollection].PaidYes;				
				checkBoxBilledNo.Checked =  profile[currentProfile].Collection[currentCollection].BilledNo;				
				checkBoxBilledYes.Checked =  profile[currentProfile].Collection[currentCollection].BilledYes;				
				checkBoxTerminatedNo.Checked =  profile[currentProfile].Collection[currentCollection].TerminatedNo;				
				checkBoxTerminatedYes.Checked =  profile[currentProfile].Collection[currentCollection].TerminatedYes;				
				checkBoxBillReferenceNo.Checked =  profile[currentProfile].Collection[currentCollection].BillReferenceNo;				
				checkBoxBillReferenceYes.Checked =  profile[currentProfile].Collection[currentCollection].BillReferenceYes;				
				checkBoxVerifiedNo.Checked =  profile[currentProfile].Collection[currentCollection].VerifiedNo;				
				checkBoxVerifiedYes.Checked =  profile[currentProfile].Collection[currentCollection].VerifiedYes;
				comboBoxType.Text = transaction[profile[currentProfile].Collection[currentCollection].Type];

				// Runs after the type text is set and before the data text is filled in, so keep
				// it between those assignments when adding fields.
				UpdateDataType();

				shortTemp = profile[currentProfile].Collection[currentCollection].Chart;
				comboBoxChart.Text = shortTemp.ToString();
				comboBoxCurrency.Text = profile[currentProfile].Collection[currentCollection].Currency;
				comboBoxData.Text = dataType[profile[currentProfile].Collection[currentCollection].Data];

				textBoxText.Text = profile[currentProfile].Collection[currentCollection].Text;
				textBoxNumber.Text = profile[currentProfile].Collection[currentCollection].Number;
			}
			else
			{									
				buttonCollectionDelete.Enabled = false;
				ClearCollection();
			}
		}

		/// <summary>
		/// Resets every editor control. Chart goes back to "1", the lowest number
		/// UpdateChartComboBox offers, and the criteria groups are disabled so nothing can be
		/// edited without a selected row.
		/// </summary>
		private void ClearCollection()
		{
			checkBoxAccountedNo.Checked = false; 
			checkBoxAccountedYes.Checked = false; 
			checkBoxCollectNo.Checked = false; 
			checkBoxCollectYes.Checked = false; 
			checkBoxLastBillNo.Checked = false; 
			checkBoxLastBillYes.Checked = false; 
			checkBoxPaidNo.Checked = false; 
			checkBoxPaidYes.Checked = false; 
			checkBoxBilledNo.Checked = false; 
			checkBoxBilledYes.Checked = false; 
			checkBoxTerminatedNo.Checked = false; 
			checkBoxTerminatedYes.Checked = false; 
			checkBoxBillReferenceNo.Checked = false; 
			checkBoxBillReferenceYes.Checked = false; 
			checkBoxVerifiedNo.Checked = false; 
			checkBoxVerifiedYes.Checked = false; 

			comboBoxType.Text = "";
			comboBoxChart.Text = "1";
			comboBoxData.Text = "";

			textBoxText.Text = "";
			textBoxNumber.Text = "";

			groupBoxCriteria1.Enabled = false;
			groupBoxCriteria2.Enabled = false;
			
		}

		/// <summary>
		/// The reverse of UpdateCurrentCollection: it writes control values into the selected row,
		/// and does nothing when no profile or row is selected.
		/// </summary>
		private void SetCurrentCollectionFromForm()
		{

			if (this.currentCollection >= 0 && this.currentProfile >= 0)
			{
				profile[currentProfile].Collection[currentCollection].AccountedNo = checkBoxAccountedNo.Checked;
				profile[currentProfile].Collection[currentCollection].AccountedYes = checkBoxAccountedYes.Checked;
				profile[currentProfile].Collection[currentCollection].CollectNo = checkBoxCollectNo.Checked;
				profile[currentProfile].Collection[currentCollection].CollectYes = checkBoxCollectYes.Checked;
				profile[currentProfile].Collection[currentCollection].LastBillNo = checkBoxLastBillNo.Checked;
				profile[currentProfile].Collection[currentCollection].LastBillYes = checkBoxLastBillYes.Checked;
				profile[currentProfile].Collection[currentCollection].PaidNo = checkBoxPaidNo.Checked;
				profile[currentProfile].Collection[currentCollection].PaidYes = checkBoxPaidYes.Checked;
				profile[currentProfile].Collection[currentCollection].BilledNo = checkBoxBilledNo.Checked;
				profile[currentProfile].Collection[currentCollection].BilledYes = checkBoxBilledYes.Checked;
				profile[currentProfile].Collection[currentCollection].TerminatedNo = checkBoxTerminatedNo.Checked;
				profile[currentProfile].Collection[currentCollection].TerminatedYes = checkBoxTerminatedYes.Checked;
				profile[currentProfile].Collection[currentCollection].BillReferenceNo = checkBoxBillReferenceNo.Checked;
				profile[currentProfile].Collection[currentCollection].BillReferenceYes = checkBoxBillReferenceYes.Checked;
				profile[currentProfile].Collection[currentCollection].VerifiedNo = checkBoxVerifiedNo.Checked;
				profile[currentProfile].Collection[currentCollection].VerifiedYes = checkBoxVerifiedYes.Checked;

				// Type is stored as the index of the matching transaction text. If the combo text
				// matches no entry, the row keeps its old Type; Data below works the same way.
				for (short counter = 0; counter < transaction.Length; counter++)
				{
					if (transaction[counter] == comboBoxType.Text)
					{
						profile[currentProfile].Collection[currentCollection].Type = counter;
						break;
					}
				}
				// An empty chart box leaves Chart unchanged. Non-numeric text would make
				// Convert.ToInt16 throw a FormatException.
				if (comboBoxChart.Text != "")
				{
					profile[currentProfile].Collection[currentCollection].Chart = (Convert.ToInt16(comboBoxChart.Text));
				}
				profile[currentProfile].Collection[currentCollection].Currency = comboBoxCurrency.Text;
				short counter2;
				for (counter2 = 0; counter2 < dataType.Length; counter2++)
				{
					if (dataType[counter2] == comboBoxData.Text)
					{
						profile[currentProfile].Collection[currentCollection].Data = counter2;
						break;
					}
				}

				profile[currentProfile].Collection[currentCollection].Text = textBoxText.Text;
				profile[currentProfile].Collection[currentCollection].Number = textBoxNumber.Text;
				// Refreshes the profile display so the lists show the values just saved.
				UpdateCurrentProfile();
			}
		}

		/// <summary>
		/// Reloads the whole form through LoadStatisticsDataForm.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			LoadStatisticsDataForm();
		}

		/// <summary>
		/// Commits an edited row text when the box loses focus. A blank entry puts the stored text
		/// back.
		/// </summary>
		private void textBoxText_Leave(object sender, EventArgs e)
		{
			if (currentProfile < 0)
			{
				return;
			}
			else if (textBoxText.Text.Trim() == "")
			{
				textBoxText.Text = profile[currentProfile].Collection[currentCollection].Text;
			}
			else
			{
				for (int i = 0; i < profile[currentProfile].Collection.Length; i++)
				{
					// Texts are compared trimmed against every other row. On a clash the box is
					// reset to the stored text and nothing is saved.
					if (profile[currentProfile].Collection[i].Text.Trim() == textBoxText.Text.Trim() && i != currentCollection)
					{
						string message;
						if (selectedLanguage == "en")
						{
							message = "A row with the same text already exists.";
						}
						else if (selectedLanguage == "no")
						{
							message = "En rad med samme tekst eksisterer allerede.";
						}
						else if (selectedLanguage == "de")
						{
							message = "En række med den samme tekst eksisterer allerede.";
						}
						else if (selectedLanguage == "fi")
						{
							message = "Rivi, jossa on sama teksti on jo olemassa.";
						}
						else
						{
							message = "En rad med samma text existerar redan.";
						}
						MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
						textBoxText.Text = profile[currentProfile].Collection[currentCollection].Text;
						return;
					}
				}
				SetCurrentCollectionFromForm();
			}
		}

		/// <summary>
		/// Number edits are saved as soon as the box loses focus.
		/// </summary>
		private void textBoxNumber_Leave(object sender, EventArgs e)
		{
			SetCurrentCollectionFromForm();
		}

		/// <summary>
		/// A new chart choice is saved as soon as it is committed.
		/// </summary>
		private void comboBoxChart_SelectionChangeCommitted(object sender, EventArgs e)
		{
			SetCurrentCollectionFromForm();
		}
	
		/// <summary>
		/// Returns the base text if no other row of the profile uses it. Otherwise it tries "base
		/// (1)", "base (2)" and so on with exact matching. For example, if "Income" and "Income
		/// (1)" exist, the result is "Income (2)". A match on currentCollection itself is ignored,
		/// so the newly added row does not block its own name.
		/// </summary>
		private string GetNextNumberedString(string @string)
		{
			bool answer;
			string stringNumbered = @string;
			int numbered = 0;

			int count;
			while (true)
			{
				answer = false;
				for (count = 0; count < profile[currentProfile].Collection.Length; count++)
				{
					if (profile[currentProfile].Collection[count].Text == stringNumbered)
					{
						answer = count != currentCollection ? true : answer;
					}
				}
				if (answer != true)
				{
					break;
				}
				numbered++;
				int num = numbered;
				stringNumbered = string.Concat(@string, " (", num.ToString(), ")");
			}
			return stringNumbered;
		}

		/// <summary>
		/// Deletes the selected row, with a confirmation only when boolMessageDelete is set.
		/// Afterwards no row is selected and the profile display is refreshed.
		/// </summary>
		private void buttonCollectionDelete_Click(object sender, EventArgs e)
		{
			if (boolMessageDelete == true)
			{
				string message;
				if (selectedLanguage == "en")
				{
					message = "Do you want to delete this row?";
				}
				else if (selectedLanguage == "no")
				{
					message = "Vil du slette denne rad?";
				}
				else if (selectedLanguage == "de")
				{
					message = "Vil du slette denne række?";
				}
				else if (selectedLanguage == "fi")
				{
					message = "Haluatko poistaa tämän rivin?";
				}
				else
				{
					message = "Vill du ta bort denna rad?";
				}
				if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					return;
				}
			}

			profile[currentProfile].DeleteCollection(currentCollection);
			currentCollection = -1;
			UpdateCurrentProfile();
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			CloseVerificationForm();
		}

		/// <summary>
		/// Shared TextChanged handler: it refreshes the tooltip of whichever control raised the
		/// event. The sender must be a Control, or the cast throws.
		/// </summary>
		private void controlAny_TextChanged(object sender, EventArgs e)
		{
			Control control = (Control)sender;
			SetControlToolTip(toolTip, control);
		}

		/// <summary>
		/// The title is stored only while a profile is selected; otherwise the typed text is not
		/// saved.
		/// </summary>
		private void textBoxTitle_Leave(object sender, EventArgs e)
		{
			if (currentProfile >= 0)
			{
				profile[currentProfile].Title = textBoxTitle.Text;
			}
		}
	}
}
