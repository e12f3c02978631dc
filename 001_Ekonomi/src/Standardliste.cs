/*
 * Maintains small lookup tables, such as units, VAT rates, countries, payment and delivery terms
 * and document templates, each with up to three editable columns. UpdateForm turns a table key
 * into shared fields: table and column names, captions, data types, length limits and required
 * flags. It also shows, hides and sizes the matching text boxes and check boxes.
 * CheckColumnRequirements, the INSERT in StandardListSaveNew and the UPDATE in
 * StandardListSaveChanges read those same fields, so UpdateForm must run first. currentID decides
 * the mode: empty means a new row, set means the loaded row is being edited.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Net.Mail;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
	public partial class StandardList : Form
	{
		#region Methods

		/// <summary>
		/// Every later method reads the fields set here, so this must run for a table before any
		/// save or validation. An unrecognised key shows an error and returns early. In that case
		/// the fields keep their earlier values (only nulls were turned into ""), referenceTable is
		/// left null and no control is reconfigured.
		/// </summary>
		public void UpdateForm(string table)
		{
			// The language is looked up only once. SetCommonLanguageStrings must run before the
			// branches below, because they copy the strCommon_ captions into tableText and
			// columnText1 to 3.
			if (string.IsNullOrEmpty(selectedLanguage))
				selectedLanguage = GetSelectedLanguage();

			SetCommonLanguageStrings();
		
			// Only null values are replaced with empty strings. A value left by an earlier table
			// stays until a branch below overwrites it.
			if (tableName == null)
				tableName = "";
			if (tableNameID == null)
				tableNameID = "";
			if (tableText == null)
				tableText = "";

			if (columnName1 == null)
				columnName1 = "";
			if (columnName2 == null)
				columnName2 = "";
			if (columnName3 == null)
				columnName3 = "";

			if (columnText1 == null)
				columnText1 = "";
			if (columnText2 == null)
				columnText2 = "";
			if (columnText3 == null)
				columnText3 = "";

			// referenceTable is cleared here and each recognised branch assigns a new array. It
			// therefore stays null only when the key matches no branch.
			if (referenceTable != null)
				referenceTable = null;

			// The branches follow one pattern. For String and MultiString columns, columnMaxValue
			// becomes the text box MaxLength. For numeric columns it only picks a width class in
			// the switches after the chain. DataType.None marks a column that is hidden and left
			// out of SQL.
			if (table == "ReferenceTitle")
			{
				tableName = "ReferenceTitle";
				tableNameID = "ReferenceTitleID";
				tableText = strCommon_ReferenceTitle;

				columnName1 = "Title";
				columnName2 = "";
				columnName3 = "";

				columnText1 = strCommon_Title;
				columnText2 = "";
				columnText3 = "";

				columnType1 = DataType.String;
				columnType2 = DataType.None;
				columnType3 = DataType.None;

				columnMaxValue1 = 49;
				columnMaxValue2 = 0;
				columnMaxValue3 = 0;

				columnMaxWidth1 = 300;
				columnMaxWidth2 = 10;
				columnMaxWidth3 = 10;

				columnRequired1 = true;
				columnRequired2 = false;
				columnRequired3 = false;

				referenceTable = new string[] { };
			}

			else if (table == "Unit")
			{
				tableName = "Unit";
				tableNameID = "UnitID";
				string txt = strCommon_Unit;
				tableText = txt;

				columnName1 = "Unit";
				columnName2 = "Abbreviation";
				columnName3 = "";

				columnText1 = txt;
				columnText2 = strCommon_Abbreviation;
				columnText3 = "";

				columnType1 = DataType.String;
				columnType2 = DataType.String;
				columnType3 = DataType.None;

				columnMaxValue1 = 49;
				columnMaxValue2 = 19;
				columnMaxValue3 = 0;

				columnMaxWidth1 = 300;
				columnMaxWidth2 = 130;
				columnMaxWidth3 = 10;

				columnRequired1 = true;
				columnRequired2 = true;
				columnRequired3 = false;

				referenceTable = new string[] { };
			}

			else if (table == "Vat")
			{
				tableName = "Vat";
				tableNameID = "VatID";
				string txt = strCommon_Vat;
				tableText = txt;

				columnName1 = "Text";
				columnName2 = "Vat";
				columnName3 = "";

				columnText1 = strCommon_Text;
				// The VAT caption is reused for the rate column with " (%)" added, so the same
				// text names both the form and the percentage field.
				columnText2 = txt + " (%)";
				columnText3 = "";

				columnType1 = DataType.String;
				columnType2 = DataType.Double;
				columnType3 = DataType.None;

				columnMaxValue1 = 49;
				columnMaxValue2 = 999;
				columnMaxValue3 = 0;

				columnMaxWidth1 = 300;
				columnMaxWidth2 = 80;
				columnMaxWidth3 = 10;

				columnRequired1 = true;
				columnRequired2 = true;
				columnRequired3 = false;

				// The trailing comments name the column in each listed table that refers to this
				// one. Keys without such tables get an empty array rather than null.
				referenceTable = new string[]
				{
					"TemplateFee", //Vat
					"TemplateService", //Vat
					"TemplateAgreement" //Vat
				};
			}

			else if (table == "Country")
			{
				tableName = "Country";
				tableNameID = "CountryID";
				string txt = strCommon_Country;
				tableText = txt;

				columnName1 = "Country";
				// Both extra Country columns are Boolean. The switches below show them as check
				// boxes, and the save methods write them from Checked.
				columnName2 = "EU";
				columnName3 = "Domicile";

				columnText1 = txt;
				columnText2 = "EU";
				columnText3 = strCommon_Domicile;

				columnType1 = DataType.String;
				columnType2 = DataType.Boolean;
				columnType3 = DataType.Boolean;

				columnMaxValue1 = 99;
				columnMaxValue2 = 0;
				columnMaxValue3 = 0;

				columnMaxWidth1 = 500;
				columnMaxWidth2 = 10;
				columnMaxWidth3 = 10;

				columnRequired1 = true;
				columnRequired2 = false;
				columnRequired3 = false;

				referenceTable = new string[] { };
			}

			else if (table == "Discount")
			{
				tableName = "Discount";
				tableNameID = "DiscountID";
				string txt = strCommon_Discount;
				tableText = txt;

				columnName1 = "Discount";
				columnName2 = "Comment";
				columnName3 = "";

				columnText1 = txt;
				columnText2 = strCommon_Comment;
				columnText3 = "";

				columnType1 = DataType.Double;
				columnType2 = DataType.String;
				columnType3 = DataType.None;

				columnMaxValue1 = 100;
				columnMaxValue2 = 99;
				columnMaxValue3 = 0;

				columnMaxWidth1 = 80;
				columnMaxWidth2 = 500;
				columnMaxWidth3 = 10;

				columnRequired1 = true;
				columnRequired2 = false;
				columnRequired3 = false;

				referenceTable = new string[] { };
			}

			else if (table == "Term")
			{
				tableName = "Term";
				tableNameID = "TermID";
				tableText = strCommon_PaymentTerm;

				columnName1 = "Text";
				columnName2 = "Days";
				columnName3 = "Comment";

				// Term is one of three keys with all three columns in use: Days is an Int column
				// and Comment an optional string.
				columnText1 = strCommon_Text;
				columnText2 = strCommon_Days;
				columnText3 = strCommon_Comment;

				columnType1 = DataType.String;
				columnType2 = DataType.Int;
				columnType3 = DataType.String;

				columnMaxValue1 = 99;
				columnMaxValue2 = 999;
				columnMaxValue3 = 99;

				columnMaxWidth1 = 500;
				columnMaxWidth2 = 50;
				columnMaxWidth3 = 500;

				columnRequired1 = true;
				columnRequired2 = true;
				columnRequired3 = false;

				referenceTable = new string[] { "Customer" };
			}

			else if (table == "Interest")
			{
				tableName = "Interest";
				tableNameID = "InterestID";
				string txt = strCommon_Interest;
				tableText = txt;

				columnName1 = "Interest";
				columnName2 = "Comment";
				columnName3 = "";

				columnText1 = txt;
				columnText2 = strCommon_Comment;
				columnText3 = "";

				columnType1 = DataType.Double;
				columnType2 = DataType.String;
				columnType3 = DataType.None;

				columnMaxValue1 = 999;
				columnMaxValue2 = 99;
				columnMaxValue3 = 0;

				columnMaxWidth1 = 80;
				columnMaxWidth2 = 500;
				columnMaxWidth3 = 10;

				columnRequired1 = true;
				columnRequired2 = false;
				columnRequired3 = false;

				referenceTable = new string[] { };
			}

			else if (table == "DocumentTemplate")
			{
				tableName = "DocumentTemplate";
				tableNameID = "DocumentTemplateID";
				tableText = strStandard_Template;

				columnName1 = "Name";
				columnName2 = "Title";
				columnName3 = "Text";

				columnText1 = strCommon_Name;
				columnText2 = strCommon_Title;
				columnText3 = strCommon_Text;

				columnType1 = DataType.String;
				columnType2 = DataType.String;
				// Only column 3 handles MultiString. That is what makes the 3990-character
				// template text box multiline below.
				columnType3 = DataType.MultiString;

				columnMaxValue1 = 50;
				columnMaxValue2 = 250;
				columnMaxValue3 = 3990;

				columnMaxWidth1 = 250;
				columnMaxWidth2 = 600;
				columnMaxWidth3 = 1500;

				columnRequired1 = true;
				columnRequired2 = false;
				columnRequired3 = false;

				referenceTable = new string[] { };
			}

			else if (table == "TermDelivery")
			{
				tableName = "TermDelivery";
				tableNameID = "TermDeliveryID";
				tableText = strCommon_DeliveryTerm;

				columnName1 = "Text";
				columnName2 = "Comment";
				columnName3 = "";

				columnText1 = strCommon_Text;
				columnText2 = strCommon_Comment;
				columnText3 = "";

				columnType1 = DataType.String;
				columnType2 = DataType.String;
				columnType3 = DataType.None;

				columnMaxValue1 = 99;
				columnMaxValue2 = 99;
				columnMaxValue3 = 0;

				columnMaxWidth1 = 500;
				columnMaxWidth2 = 500;
				columnMaxWidth3 = 0;

				columnRequired1 = true;
				columnRequired2 = false;
				columnRequired3 = false;

				referenceTable = new string[]
				{
					"Customer",//TermRegularDeliveryTerm
					"Bill",//TermRegularDeliveryTerm
					"Offer"//TermRegularDeliveryTerm
				};
			}

			else if (table == "DeliveryMethod")
			{
				tableName = "DeliveryMethod";
				tableNameID = "DeliveryMethodID";
				tableText = strCommon_DeliveryMethod;

				columnName1 = "Text";
				columnName2 = "Comment";
				columnName3 = "";

				columnText1 = strCommon_Text;
				columnText2 = strCommon_Comment;
				columnText3 = "";

				columnType1 = DataType.String;
				columnType2 = DataType.String;
				columnType3 = DataType.None;

				columnMaxValue1 = 99;
				columnMaxValue2 = 99;
				columnMaxValue3 = 0;

				columnMaxWidth1 = 500;
				columnMaxWidth2 = 500;
				columnMaxWidth3 = 0;

				columnRequired1 = true;
				columnRequired2 = false;
				columnRequired3 = false;

				referenceTable = new string[] { };
			}

			else if (table == "StockDescription")
			{
				tableName = "StockDescription";
				tableNameID = "StockDescriptionID";
				tableText = strStandard_StockTransaction + " (" + strCommon_Description + ")";

				columnName1 = "Text";
				columnName2 = "Comment";
				columnName3 = "";

				columnText1 = strCommon_Description;
				columnText2 = strCommon_Comment;
				columnText3 = "";

				columnType1 = DataType.String;
				columnType2 = DataType.String;
				columnType3 = DataType.None;

				columnMaxValue1 = 99;
				columnMaxValue2 = 99;
				columnMaxValue3 = 0;

				columnMaxWidth1 = 500;
				columnMaxWidth2 = 500;
				columnMaxWidth3 = 0;

				columnRequired1 = true;
				columnRequired2 = false;
				columnRequired3 = false;

				referenceTable = new string[] { };
			}

			else
			{
				MessageBox.Show("Improper string passed to UpdateForm().", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// Column 1 is always shown as a text box, so it has no None or Boolean case. For
			// strings MaxLength is columnMaxValue1, and Convert.ToInt16 accepts values up to
			// 32767. For numbers: Int below 1000 gives 4 characters, other types below 1000 give
			// 9, and 1000 or more gives 15. For example, Discount (Double, 100) gets 9 and Unit
			// (String, 49) gets 49.
			switch (columnType1)
			{
				case DataType.String:
					textBoxColumn1.MaxLength = (Int32)Convert.ToInt16(columnMaxValue1);
					break;
				default:
					if ((columnMaxValue1 < 1000) && columnType1 == DataType.Int)
						textBoxColumn1.MaxLength = 4;
					else if (columnMaxValue1 < 1000)
						textBoxColumn1.MaxLength = 9;
					else
						textBoxColumn1.MaxLength = 15;
					break;
			}

			// None hides the label, text box and check box together. Boolean shows only the check
			// box, whose own Text carries the caption. Any other type shows the label and text box
			// and sets MaxLength by the same rules as column 1. For example, Term Days (Int, 999)
			// gets 4 characters.
			switch (columnType2)
			{
				case DataType.None:
					textBoxColumn2.Visible = false;
					labelColumn2.Visible = false;
					checkBoxColumn2.Visible = false;
					break;
				case DataType.Boolean:
					checkBoxColumn2.Visible = true;
					textBoxColumn2.Visible = false;
					labelColumn2.Visible = false;
					break;
				default:
					checkBoxColumn2.Visible = false;
					textBoxColumn2.Visible = true;
					labelColumn2.Visible = true;
					switch (columnType2)
					{
						case DataType.String:
							textBoxColumn2.MaxLength = (Int32)Convert.ToInt16(columnMaxValue2);
							break;
						default:
							if ((columnMaxValue2 < 1000) && columnType2 == DataType.Int)
								textBoxColumn2.MaxLength = 4;
							else if (columnMaxValue2 < 1000)
								textBoxColumn2.MaxLength = 9;
							else
								textBoxColumn2.MaxLength = 15;
							break;
					}
					break;
			}

			switch (columnType3)
			{
				case DataType.None:
					textBoxColumn3.Visible = false;
					labelColumn3.Visible = false;
					checkBoxColumn3.Visible = false;
					break;
				case DataType.Boolean:
					checkBoxColumn3.Visible = true;
					textBoxColumn3.Visible = false;
					labelColumn3.Visible = false;
					break;
				default:
					checkBoxColumn3.Visible = false;
					textBoxColumn3.Visible = true;
					labelColumn3.Visible = true;
					// Multiline is set in both string cases, so a template column does not leave a
					// multiline box behind when a single-line table is loaded next.
					switch (columnType3)
					{
						case DataType.String:
							textBoxColumn3.MaxLength = (Int32)Convert.ToInt16(columnMaxValue3);
							textBoxColumn3.Multiline = false;
							break;
						case DataType.MultiString:
							textBoxColumn3.MaxLength = (Int32)Convert.ToInt16(columnMaxValue3);
							textBoxColumn3.Multiline = true;
							break;
						default:
							if ((columnMaxValue3 < 1000) && columnType3 == DataType.Int)
								textBoxColumn3.MaxLength = 4;
							else if (columnMaxValue3 < 1000)
								textBoxColumn3.MaxLength = 9;
							else
								textBoxColumn3.MaxLength = 15;
							break;
					}
					break;
			}

			// Captions are written to both the labels and the check boxes whatever the type. Only
			// the control made visible above shows its caption.
			labelColumn1.Text = columnText1;
			labelColumn2.Text = columnText2;
			labelColumn3.Text = columnText3;
			checkBoxColumn2.Text = columnText2;
			checkBoxColumn3.Text = columnText3;

			Text = tableText;
		}

		/// <summary>
		/// Checks columns in order 1, 2, 3 and stops at the first required one whose text box is
		/// blank after trimming. It shows that column's caption plus a localised suffix and returns
		/// false. Whitespace-only input counts as empty. Any language code not listed falls back to
		/// the last message.
		/// </summary>
		private bool CheckColumnRequirements()
		{
			bool result = true;

			string messageRequired;

			if (selectedLanguage == "en")
				messageRequired = " must have a value.";
			else if (selectedLanguage == "no")
				messageRequired = " må ha en verdi.";
			else if (selectedLanguage == "de")
				messageRequired = " må ha en værdi.";
			else if (selectedLanguage == "fi")
				messageRequired = ": llä on oltava arvo.";
			else
				messageRequired = " måste ha ett värde.";

			if (columnType1 != DataType.None && columnRequired1 == true && textBoxColumn1.Text.Trim() == "")
			{
				MessageBox.Show(columnText1 + messageRequired, GetMessageTitle(messageRequired), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			if (columnType2 != DataType.None && columnRequired2 == true && textBoxColumn2.Text.Trim() == "")
			{
				MessageBox.Show(columnText2 + messageRequired, GetMessageTitle(messageRequired), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			if (columnType3 != DataType.None && columnRequired3 == true && textBoxColumn3.Text.Trim() == "")
			{
				MessageBox.Show(columnText3 + messageRequired, GetMessageTitle(messageRequired), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			
			return result;
		}

		/// <summary>
		/// A close by the user is cancelled, so the form is only hidden and can be shown again with
		/// its state. Other close reasons, such as an application shutdown, go ahead. CloseForm
		/// runs in both cases.
		/// </summary>
		private void StandardList_FormClosing(object sender, FormClosingEventArgs e)
		{
			e.Cancel = e.CloseReason == CloseReason.UserClosing;
			CloseForm();
		}

		/// <summary>
		/// Hides the form instead of disposing it and clears formOpen. SaveStandardListForm is
		/// called first, while the form is still visible.
		/// </summary>
		private void CloseForm()
		{
			SaveStandardListForm();
			formOpen = false;
			Visible = false;
		}

		/// <summary>
		/// Shared Leave handler: the control's text is replaced with what ProperSqlString returns.
		/// For text boxes, a changed value also raises TextChanged, which re-runs validation and
		/// the button update.
		/// </summary>
		private void controlBox_Leave(object sender, EventArgs e)
		{
			Control senderControl = (Control)sender;
			senderControl.Text = ProperSqlString(senderControl.Text);
		}

		private void buttonSaveNew_Click(object sender, EventArgs e)
		{
			StandardListSaveNew();
		}

		private void buttonSaveChanges_Click(object sender, EventArgs e)
		{
			StandardListSaveChanges();
		}

		private void buttonDelete_Click(object sender, EventArgs e)
		{
			StandardListDelete();
		}

		private void buttonClear_Click(object sender, EventArgs e)
		{
			StandardListClear();
		}

		/// <summary>
		/// Each column's change handler first validates the edited box and then recomputes which
		/// save button is enabled.
		/// </summary>
		private void textBoxColumn1_TextChanged(object sender, EventArgs e)
		{
			
			ValidateTextBoxChange(textBoxColumn1);
			StandardListTextBoxChanged();
		}

		private void textBoxColumn2_TextChanged(object sender, EventArgs e)
		{
			ValidateTextBoxChange(textBoxColumn2);
			StandardListTextBoxChanged();
		}

		private void textBoxColumn3_TextChanged(object sender, EventArgs e)
		{
			ValidateTextBoxChange(textBoxColumn3);
			StandardListTextBoxChanged();
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			CloseForm();
		}

		private void listView_ItemActivate(object sender, EventArgs e)
		{
			SelectStandardList();
		}

		/// <summary>
		/// Clicking the current sort column flips its direction, and clicking any other column
		/// starts ascending. For example, clicking column 0 twice sorts ascending, then descending.
		/// Clicking column 1 next sorts ascending again.
		/// </summary>
		private void listViewStandardList_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			const bool ascending = true;

			if (e.Column == currentColumn)
			{
				bool temp = currentSortAscending;
				if (temp == ascending)
					currentSortAscending = false;
				else if (temp == false)
					currentSortAscending = true;
			}
			else
				currentSortAscending = true;
			currentColumn = (short)e.Column;

			SortListView(listView, (short)e.Column, currentSortAscending);
		}

		/// <summary>
		/// Both buttons depend on column 1 being non-blank. Save Changes needs a loaded row
		/// (currentID set), while Save New needs none. For example, with currentID "" and column 1
		/// "kg", only Save New is enabled. Clearing column 1 disables both.
		/// </summary>
		private void StandardListTextBoxChanged()
		{
			if (!string.IsNullOrEmpty(currentID) && !string.IsNullOrEmpty(textBoxColumn1.Text.Trim()))
			{
				buttonSaveChanges.Enabled = true;
			}
			else
			{
				buttonSaveChanges.Enabled = false;
			}

			if (string.IsNullOrEmpty(currentID) && !string.IsNullOrEmpty(textBoxColumn1.Text.Trim()))
			{
				buttonSaveNew.Enabled = true;
			}
			else
			{
				buttonSaveNew.Enabled = false;
			}
		}

		/// <summary>
		/// Saves only after the required-field check passes and no row already has the same
		/// column-1 value. On success the new identity becomes currentID, so the form moves into
		/// edit mode for that row.
		/// </summary>
		private void StandardListSaveNew()
		{
			const bool yes = true;

			if (CheckColumnRequirements())
			{
				// The duplicate test is passed as a condition fragment. Double values get a comma
				// decimal turned into a period, and single quotes are doubled. For example,
				// Discount "12,5" gives "Discount = '12.5'", and a title O'Neil gives "Title =
				// 'O''Neil'".
				if (CheckIfExistStandardList(columnName1 + " = '" + ((columnType1 == DataType.Double ? textBoxColumn1.Text.Trim().Replace(",", ".") : textBoxColumn1.Text.Trim()).Replace("'", "''")) + "'") == yes)
				{
					string messageExist;

					if (selectedLanguage == "en")
						messageExist = " with the same vaule already exists.";
					else if (selectedLanguage == "no")
						messageExist = " med samme verdi eksisterer allerede.";
					else if (selectedLanguage == "de")
						messageExist = " med samme værdi eksisterer allerede.";
					else if (selectedLanguage == "fi")
						messageExist = ": n arvo on jo olemassa.";
					else
						messageExist = " med samma värde existerar redan.";

					MessageBox.Show(tableText + messageExist, GetMessageTitle(messageExist), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					// ProcessStart runs inside the using block. ProcessStop is reached only after
					// a successful insert, because the catch returns first.
					using (SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2))
					{
						ProcessStart();

						#region SQL INSERT

						try
						{
							SqlCommand sqlInsert = new SqlCommand();
							sqlInsert.Connection = sqlConnection;
							sqlInsert.CommandType = CommandType.Text;

							DateTime currentDateTime = DateTime.Now;

							#region Format SQL field values

							string insertCol1 = "";
							string insertCol2 = "";
							string insertCol3 = "";
							string insertVal1 = "";
							string insertVal2 = "";
							string insertVal3 = "";

							// Each typed column adds a bracketed column name, a placeholder and a
							// matching parameter. A None column adds empty strings, so names and
							// placeholders stay aligned. Every piece ends in a comma because the
							// date and user columns follow. Numbers are sent as text, with Double
							// commas turned into periods.
							switch (columnType1)
							{
								case DataType.String:
									insertCol1 = "[" + columnName1 + "],";
									insertVal1 = "@Column1,";
									sqlInsert.Parameters.AddWithValue("@Column1", textBoxColumn1.Text);
									break;
								case DataType.Int:
									insertCol1 = "[" + columnName1 + "],";
									insertVal1 = "@Column1,";
									sqlInsert.Parameters.AddWithValue("@Column1", textBoxColumn1.Text);
									break;
								case DataType.Double:
									insertCol1 = "[" + columnName1 + "],";
									insertVal1 = "@Column1,";
									sqlInsert.Parameters.AddWithValue("@Column1", textBoxColumn1.Text.Replace(",", "."));
									break;
							}

							switch (columnType2)
							{
								case DataType.String:
									insertCol2 = "[" + columnName2 + "],";
									insertVal2 = "@Column2,";
									sqlInsert.Parameters.AddWithValue("@Column2", textBoxColumn2.Text);
									break;
								case DataType.Int:
									insertCol2 = "[" + columnName2 + "],";
									insertVal2 = "@Column2,";
									sqlInsert.Parameters.AddWithValue("@Column2", textBoxColumn2.Text);
									break;
								case DataType.Double:
									insertCol2 = "[" + columnName2 + "],";
									insertVal2 = "@Column2,";
									sqlInsert.Parameters.AddWithValue("@Column2", textBoxColumn2.Text.Replace(",", "."));
									break;
								case DataType.Boolean:
									insertCol2 = "[" + columnName2 + "],";
									insertVal2 = "@Column2,";
									// Checked.ToString() sends "True" or "False", the same text
									// form used for the Active flag.
									sqlInsert.Parameters.AddWithValue("@Column2", checkBoxColumn2.Checked.ToString());
									break;
							}

							switch (columnType3)
							{
								case DataType.String:
								case DataType.MultiString:
									insertCol3 = "[" + columnName3 + "],";
									insertVal3 = "@Column3,";
									sqlInsert.Parameters.AddWithValue("@Column3", textBoxColumn3.Text);
									break;
								case DataType.Int:
									insertCol3 = "[" + columnName3 + "],";
									insertVal3 = "@Column3,";
									sqlInsert.Parameters.AddWithValue("@Column3", textBoxColumn3.Text);
									break;
								case DataType.Double:
									insertCol3 = "[" + columnName3 + "],";
									insertVal3 = "@Column3,";
									sqlInsert.Parameters.AddWithValue("@Column3", textBoxColumn3.Text.Replace(",", "."));
									break;
								case DataType.Boolean:
									insertCol3 = "[" + columnName3 + "],";
									insertVal3 = "@Column3,";
									sqlInsert.Parameters.AddWithValue("@Column3", checkBoxColumn3.Checked.ToString());
									break;
							}

							#endregion Format SQL field values

							// For Unit the command reads: INSERT INTO [Unit]
							// ([Active],[Unit],[Abbreviation],[DateCreated],[DateModified],[UserCreated],[UserModified])
							// VALUES('True',@Column1,@Column2, 'd', 'd', @UserName, @UserName);
							// select @@identity as IdentityNo. Both dates come from one
							// DateTime.Now, so they are equal. One @UserName parameter fills both
							// user columns.
							string sqlInsertQuery = "INSERT INTO [" + tableName + "] " +
													"([Active]," + insertCol1 + insertCol2 + insertCol3 +
													"[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
													"VALUES('True'," + insertVal1 + insertVal2 + insertVal3 +
													" '" + ConvertToSqlDateTime(currentDateTime) + "', '" + ConvertToSqlDateTime(currentDateTime) + "', " +
													"@UserName, @UserName); select @@identity as IdentityNo";
							sqlInsert.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

							sqlInsert.CommandText = string.Format(sqlInsertQuery, Name);
							sqlConnection.Open();
							// The batch returns the new identity as a one-row result set. That row
							// is read into currentID, which switches the buttons to edit mode on
							// the next text change.
							SqlDataReader sqlReader = sqlInsert.ExecuteReader();
							if (sqlReader.HasRows == true)
							{
								sqlReader.Read();
								currentID = sqlReader["IdentityNo"].ToString();
							}
							StandardListSaved();
						}

						#endregion SQL INSERT

						#region SQL Catch

						catch (SqlException ex)
						{
							SqlExceptionError(ex);
							return;
						}
						finally
						{
							sqlConnection.Close();
						}
					}
					#endregion SQL Catch

					// Runs only after the insert succeeded, since a SqlException returns before
					// this point. The list view gets the column-1 text, and the log entry uses the
					// new ID.
					StandardListAddItem(textBoxColumn1.Text);
					InsertLogEntry(SqlTransactionType.Insert, tableName, currentID);

					ProcessStop();
				}
			}
		}

		/// <summary>
		/// Same validation and duplicate check as a new save, except the current row is left out of
		/// the duplicate test. A row can therefore be saved again without changing column 1.
		/// </summary>
		private void StandardListSaveChanges()
		{
			const bool yes = true;

			if (CheckColumnRequirements())
			{
				// The extra "tableNameID != 'id'" clause leaves the edited row out of the match. A
				// null currentID becomes '', and quotes are doubled as in the column-1 value.
				if (CheckIfExistStandardList(
						columnName1 + " = '" + (columnType1 == DataType.Double ? textBoxColumn1.Text.Trim().Replace(",", ".") : textBoxColumn1.Text.Trim()).Replace("'", "''") + "' AND " +
						tableNameID + " != '" + (currentID ?? "").Replace("'", "''") + "'") == yes)
				{
					string messageExist;

					if (selectedLanguage == "en")
						messageExist = " with the same vaule already exists.";
					else if (selectedLanguage == "no")
						messageExist = " med samme verdi eksisterer allerede.";
					else if (selectedLanguage == "de")
						messageExist = " med samme værdi eksisterer allerede.";
					else if (selectedLanguage == "fi")
						messageExist = ": n arvo on jo olemassa.";
					else
						messageExist = " med samma värde existerar redan.";

					MessageBox.Show(tableText + messageExist, GetMessageTitle(messageExist), MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					ProcessStart();

					// The SET pieces and parameters are built before any connection opens and kept
					// in a list, so they can be added with AddRange. None columns add nothing to
					// either.
					string updateCol1 = "";
					string updateCol2 = "";
					string updateCol3 = "";
					List<SqlParameter> updateParameters = new List<SqlParameter>();
					
					switch (columnType1)
					{
						case DataType.String:
							updateCol1 = columnName1 + " = @Column1, ";
							updateParameters.Add(new SqlParameter("@Column1", textBoxColumn1.Text));
							break;
						case DataType.Int:
							updateCol1 = columnName1 + " = @Column1, ";
							updateParameters.Add(new SqlParameter("@Column1", textBoxColumn1.Text));
							break;
						case DataType.Double:
							updateCol1 = columnName1 + " = @Column1, ";
							updateParameters.Add(new SqlParameter("@Column1", textBoxColumn1.Text.Replace(",", ".")));
							break;
					}

					switch (columnType2)
					{
						case DataType.String:
							updateCol2 = columnName2 + " = @Column2, ";
							updateParameters.Add(new SqlParameter("@Column2", textBoxColumn2.Text));
							break;
						case DataType.Int:
							updateCol2 = columnName2 + " = @Column2, ";
							updateParameters.Add(new SqlParameter("@Column2", textBoxColumn2.Text));
							break;
						case DataType.Double:
							updateCol2 = columnName2 + " = @Column2, ";
							updateParameters.Add(new SqlParameter("@Column2", textBoxColumn2.Text.Replace(",", ".")));
							break;
						case DataType.Boolean:
							updateCol2 = columnName2 + " = @Column2, ";
							updateParameters.Add(new SqlParameter("@Column2", checkBoxColumn2.Checked.ToString()));
							break;
					}

					switch (columnType3)
					{
						case DataType.String:
						case DataType.MultiString:
							updateCol3 = columnName3 + " = @Column3, ";
							updateParameters.Add(new SqlParameter("@Column3", textBoxColumn3.Text));
							break;
						case DataType.Int:
							updateCol3 = columnName3 + " = @Column3, ";
							updateParameters.Add(new SqlParameter("@Column3", textBoxColumn3.Text));
							break;
						case DataType.Double:
							updateCol3 = columnName3 + " = @Column3, ";
							updateParameters.Add(new SqlParameter("@Column3", textBoxColumn3.Text.Replace(",", ".")));
							break;
						case DataType.Boolean:
							updateCol3 = columnName3 + " = @Column3, ";
							updateParameters.Add(new SqlParameter("@Column3", checkBoxColumn3.Checked.ToString()));
							break;
					}

					using (SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2))
					{
						#region SQL UPDATE

					try
					{
						SqlCommand sqlUpdate = new SqlCommand();
						sqlUpdate.Connection = sqlConnection;
						sqlUpdate.CommandType = CommandType.Text;

						DateTime currentDateTime = DateTime.Now;

							// For Term the command reads: UPDATE Term SET Text = @Column1, Days =
							// @Column2, Comment = @Column3, DateModified = 'd', UserModified =
							// @UserName WHERE TermID = @ID. Each piece ends in ", " because
							// DateModified always follows. DateCreated, UserCreated and Active are
							// left unchanged.
							string sqlUpdateQuery = "UPDATE " + tableName + " SET " + 
													updateCol1 + updateCol2 + updateCol3 +
													"DateModified = '" + ConvertToSqlDateTime(currentDateTime) + "', UserModified = @UserName WHERE " + tableNameID + " = @ID";
							sqlUpdate.Parameters.AddRange(updateParameters.ToArray());
							sqlUpdate.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
							// The row key is sent as text, and a null currentID becomes "".
							sqlUpdate.Parameters.AddWithValue("@ID", currentID ?? "");

							sqlUpdate.CommandText = string.Format(sqlUpdateQuery, Name);
							sqlConnection.Open();
							int intAffected = sqlUpdate.ExecuteNonQuery();
						}

						#endregion SQL UPDATE

						#region SQL Catch

						catch (SqlException ex)
						{
							SqlExceptionError(ex);
							return;
						}
						finally
						{
							sqlConnection.Close();
						}
					}

					#endregion SQL Catch

					// Runs only if the update raised no SqlException. The whole list is reloaded
					// instead of adding one item, because an existing entry's text may have
					// changed.
					StandardListSaved();
					UpdateStandardListList();
					InsertLogEntry(SqlTransactionType.Update, tableName, currentID);
					ProcessStop();
				}
			}
		}

		/// <summary>
		/// Appends one item with only the column-1 text as its caption. Columns 2 and 3 do not
		/// appear in the list.
		/// </summary>
		private void StandardListAddItem(string name)
		{
			ListViewItem listItem = new ListViewItem();
			listItem.Text = name;

			listView.Items.Add(listItem);

			IDisposable itemDisposable = listItem as IDisposable;
			if (itemDisposable != null)
				itemDisposable.Dispose();
		}

		#endregion Methods
	}
}
