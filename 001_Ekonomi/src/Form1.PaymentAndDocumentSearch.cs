/*
 * Turns the choices in the payment and document search dialogs into SQL condition text and hands
 * it to the list-refresh method for the payment list or for the document or offer tab that is
 * showing. Each filter adds a piece that starts with " AND ". Free-text boxes are split into
 * words, each word gets its quotes doubled, and the words become LIKE groups joined by AND or OR
 * as the shared boolIncludeAllSubstrings flag decides. The rest handles form events: enabling the
 * main search button, refreshing the customer combo box once after customer core data changes, the
 * ticket follow-up checkbox, the theme menu items, and a "my open tickets" search that first looks
 * up the logged-in user's OurReferenceID.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

namespace Ekonomi
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Runs when the payment search dialog's Search button is clicked. It checks each dialog
		/// control in turn, adds one " AND ..." piece to strWhere for each filter that is set, and
		/// passes the joined string to PaymentListUpdate. If nothing is set, strWhere stays empty.
		/// </summary>
		private void PaymentSearchForm_buttonSearch_Click(object sender, EventArgs e)
		{
			bool boolTrue = true;

			// The dialog is closed first, but all the reads below still take their values from its
			// controls.
			PaymentSearchForm.CloseForm();

			string strWhere = "";

			// Each Yes/No pair uses else-if, so Yes wins when both boxes are ticked, and no
			// condition is added when neither is ticked. The flag columns are compared with the
			// text literals 'True' and 'False'.
			if (PaymentSearchForm.checkBoxVerifiedYes.Checked == boolTrue)
			{
				strWhere = strWhere + " AND Payment.Finalised = 'True'";
			}
			else if (PaymentSearchForm.checkBoxVerifiedNo.Checked == boolTrue)
			{
				strWhere = strWhere + " AND Payment.Finalised = 'False'";
			}

			if (PaymentSearchForm.checkBoxBillReferenceYes.Checked == boolTrue)
			{
				// A bill reference is tested only by comparing BillID with '0' or '-1'. A row with
				// any other negative BillID matches neither choice.
				strWhere = strWhere + " AND Payment.BillID >= '0'";
			}
			else if (PaymentSearchForm.checkBoxBillReferenceNo.Checked == boolTrue)
			{
				strWhere = strWhere + " AND Payment.BillID = '-1'";
			}

			if (PaymentSearchForm.checkBoxTerminatedYes.Checked == boolTrue)
			{
				strWhere = strWhere + " AND Payment.Terminated = 'True'";
			}
			else if (PaymentSearchForm.checkBoxTerminatedNo.Checked == boolTrue)
			{
				strWhere = strWhere + " AND Payment.Terminated = 'False'";
			}

			if (PaymentSearchForm.checkBoxAccountedYes.Checked == boolTrue)
			{
				strWhere = strWhere + " AND Payment.Accounted = 'True'";
			}
			else if (PaymentSearchForm.checkBoxAccountedNo.Checked == boolTrue)
			{
				strWhere = strWhere + " AND Payment.Accounted = 'False'";
			}

			if (PaymentSearchForm.checkBoxDoNotAccountYes.Checked == boolTrue)
			{
				strWhere = strWhere + " AND Payment.DoNotAccount = 'True'";
			}
			else if (PaymentSearchForm.checkBoxDoNotAccountNo.Checked == boolTrue)
			{
				strWhere = strWhere + " AND Payment.DoNotAccount = 'False'";
			}

			if (PaymentSearchForm.checkBoxImportedYes.Checked == boolTrue)
			{
				strWhere = strWhere + " AND Payment.Imported = 'True'";
			}
			else if (PaymentSearchForm.checkBoxImportedNo.Checked == boolTrue)
			{
				strWhere = strWhere + " AND Payment.Imported = 'False'";
			}

			if (PaymentSearchForm.checkBoxCreated.Checked == boolTrue)
			{
				DateTime dateTime = PaymentSearchForm.dateTimePickerCreatedFrom.Value;
				string strCreatedFrom = ConvertToSqlDate(dateTime);
				dateTime = PaymentSearchForm.dateTimePickerCreatedTo.Value;
				// The Created upper bound is moved one day forward and compared with a strict "<".
				// With From on day 1 and To on day 5, the test is DateCreated >= day 1 and < day
				// 6, so rows created on day 5 are included.
				dateTime = dateTime.AddDays(1);
				string strCreatedTo = ConvertToSqlDate(dateTime);
				strWhere = strWhere + " AND Payment.DateCreated >= '" + strCreatedFrom + "'" +
										" AND Payment.DateCreated < '" + strCreatedTo + "'";
			}

			if (PaymentSearchForm.checkBoxModified.Checked == boolTrue)
			{
				DateTime dateTime = PaymentSearchForm.dateTimePickerModifiedFrom.Value;
				string strModifiedFrom = ConvertToSqlDate(dateTime);
				dateTime = PaymentSearchForm.dateTimePickerModifiedTo.Value;
				// The Modified range is treated like the Created range: the To date plus one day
				// is an exclusive upper bound.
				dateTime = dateTime.AddDays(1);
				string strModifiedTo = ConvertToSqlDate(dateTime);
				strWhere = strWhere + " AND Payment.DateModified >= '" + strModifiedFrom + "'" +
										" AND Payment.DateModified < '" + strModifiedTo + "'";
			}

			if (PaymentSearchForm.checkBoxDate.Checked == boolTrue)
			{
				DateTime dateTime = PaymentSearchForm.dateTimePickerDateFrom.Value;
				string strDateFrom = ConvertToSqlDate(dateTime);
				dateTime = PaymentSearchForm.dateTimePickerDateTo.Value;
				string strDateTo = ConvertToSqlDate(dateTime);
				// PaymentDate is not shifted by a day. It uses "<=" against the To value as
				// converted, unlike the Created and Modified ranges.
				strWhere = strWhere + " AND Payment.PaymentDate >= '" + strDateFrom + "'" +
										" AND Payment.PaymentDate <= '" + strDateTo + "'";
			}

			if (PaymentSearchForm.checkBoxCurrency.Checked == boolTrue)
			{
				// The currency text from the combo box has its single quotes doubled so that it
				// stays inside one SQL string literal.
				strWhere = strWhere + " AND Payment.Currency = '" + PaymentSearchForm.comboBoxCurrency.Text.Replace("'", "''") + "'";
			}

			if (PaymentSearchForm.textBoxAmountFrom.Text.Trim() != "")
			{
				// A decimal comma becomes a point, so "12,50" gives Payment.Amount >= '12.50'. The
				// amount is written as a quoted literal, not as a bare number.
				strWhere = strWhere + " AND Payment.Amount >= '" + PaymentSearchForm.textBoxAmountFrom.Text.Replace(",", ".").Replace("'", "''") + "' ";
			}

			if (PaymentSearchForm.textBoxAmountTo.Text.Trim() != "")
			{
				strWhere = strWhere + " AND Payment.Amount <= '" + PaymentSearchForm.textBoxAmountTo.Text.Replace(",", ".").Replace("'", "''") + "' ";
			}

			if (PaymentSearchForm.textBoxBill.Text.Trim() != "")
			{
				//If search includes BillNumber and OCR-number.
				string[] strWords = GetWords(PaymentSearchForm.textBoxBill.Text.Trim());
				strWords = EscapeSqlQuotes(strWords);
				// The words are matched against the bill number and against the bill OCR, and a
				// row qualifies if either group matches. With the words "ab" and "12" in OR mode,
				// the text is ( ( Bill.BillNumber LIKE '%ab%' OR Bill.BillNumber LIKE '%12%' ) OR
				// ( Bill.OCR LIKE '%ab%' OR Bill.OCR LIKE '%12%' ) ).
				strWhere = strWhere + " AND ( ( ";
				for(short index = 0; index < strWords.Length; index++)
				{
					if (index > 0)
					{
						// boolIncludeAllSubstrings is shared by every word loop in this file. When
						// it is set, a column must contain every word; otherwise one word is
						// enough.
						if (boolIncludeAllSubstrings == boolTrue)
						{
							strWhere = strWhere + " AND ";
						}
						else
						{
							strWhere = strWhere + " OR ";
						}
					}
					strWhere = strWhere + "Bill.BillNumber LIKE '%" + strWords[index] + "%'";
				}
				strWhere = strWhere + " ) OR ( ";
				for(short index = 0; index < strWords.Length; index++)
				{
					if (index > 0)
					{
						if (boolIncludeAllSubstrings == boolTrue)
						{
							strWhere = strWhere + " AND ";
						}
						else
						{
							strWhere = strWhere + " OR ";
						}
					}
					strWhere = strWhere + "Bill.OCR LIKE '%" + strWords[index] + "%'";
				}
				strWhere = strWhere + " ) )";
			}

			if (PaymentSearchForm.textBoxReference.Text.Trim() != "")
			{
				//If search includes Reference and OCR-number.
				string[] strWords = GetWords(PaymentSearchForm.textBoxReference.Text.Trim());
				strWords = EscapeSqlQuotes(strWords);
				// The Reference box uses the same two-group pattern, against Payment.Reference and
				// Payment.OCR.
				strWhere = strWhere + " AND ( ( ";
				for(short index = 0; index < strWords.Length; index++)
				{
					if (index > 0)
					{
						if (boolIncludeAllSubstrings == boolTrue)
						{
							strWhere = strWhere + " AND ";
						}
						else
						{
							strWhere = strWhere + " OR ";
						}
					}
					strWhere = strWhere + "Payment.Reference LIKE '%" + strWords[index] + "%'";
				}
				strWhere = strWhere + " ) OR ( ";
				for(short index = 0; index < strWords.Length; index++)
				{
					if (index > 0)
					{
						if (boolIncludeAllSubstrings == boolTrue)
						{
							strWhere = strWhere + " AND ";
						}
						else
						{
							strWhere = strWhere + " OR ";
						}
					}
					strWhere = strWhere + "Payment.OCR LIKE '%" + strWords[index] + "%'";
				}
				strWhere = strWhere + " ) )";
			}
			
			if (PaymentSearchForm.textBoxInfo.Text.Trim() != "")
			{
				//If search includes Text, names, address, organisation number, accounts and BGC.
				string[] strWords = GetWords(PaymentSearchForm.textBoxInfo.Text.Trim());
				strWords = EscapeSqlQuotes(strWords);
				// The Info box builds eleven column groups joined by OR. In AND mode all words
				// must appear in the same column, so a row with one word in Name1 and the other in
				// City does not match.
				strWhere = strWhere + " AND ( ( ";
				for(short index = 0; index < strWords.Length; index++)
				{
					if (index > 0)
					{
						if (boolIncludeAllSubstrings == boolTrue)
						{
							strWhere = strWhere + " AND ";
						}
						else
						{
							strWhere = strWhere + " OR ";
						}
					}
					strWhere = strWhere + "Payment.Text LIKE '%" + strWords[index] + "%'";
				}
				strWhere = strWhere + " ) OR ( ";
				for(short index = 0; index < strWords.Length; index++)
				{
					if (index > 0)
					{
						if (boolIncludeAllSubstrings == boolTrue)
						{
							strWhere = strWhere + " AND ";
						}
						else
						{
							strWhere = strWhere + " OR ";
						}
					}
					strWhere = strWhere + "Payment.Name1 LIKE '%" + strWords[index] + "%'";
				}
				strWhere = strWhere + " ) OR ( ";
				for(short index = 0; index < strWords.Length; index++)
				{
					if (index > 0)
					{
						if (boolIncludeAllSubstrings == boolTrue)
						{
							strWhere = strWhere + " AND ";
						}
						else
						{
							strWhere = strWhere + " OR ";
						}
					}
					strWhere = strWhere + "Payment.Name2 LIKE '%" + strWords[index] + "%'";
				}
				strWhere = strWhere + " ) OR ( ";
				for(short index = 0; index < strWords.Length; index++)
				{
					if (index > 0)
					{
						if (boolIncludeAllSubstrings == boolTrue)
						{
							strWhere = strWhere + " AND ";
						}
						else
						{
							strWhere = strWhere + " OR ";
						}
					}
					strWhere = strWhere + "Payment.Address LIKE '%" + strWords[index] + "%'";
				}
				strWhere = strWhere + " ) OR ( ";
				for(short index = 0; index < strWords.Length; index++)
				{
					if (index > 0)
					{
						if (boolIncludeAllSubstrings == boolTrue)
						{
							strWhere = strWhere + " AND ";
						}
						else
						{
							strWhere = strWhere + " OR ";
						}
					}
					strWhere = strWhere + "Payment.ZipCode LIKE '%" + strWords[index] + "%'";
				}
				strWhere = strWhere + " ) OR ( ";
				for(short index = 0; index < strWords.Length; index++)
				{
					if (index > 0)
					{
						if (boolIncludeAllSubstrings == boolTrue)
						{
							strWhere = strWhere + " AND ";
						}
						else
						{
							strWhere = strWhere + " OR ";
						}
					}
					strWhere = strWhere + "Payment.City LIKE '%" + strWords[index] + "%'";
				}
				strWhere = strWhere + " ) OR ( ";
				for(short index = 0; index < strWords.Length; index++)
				{
					if (index > 0)
					{
						if (boolIncludeAllSubstrings == boolTrue)
						{
							strWhere = strWhere + " AND ";
						}
						else
						{
							strWhere = strWhere + " OR ";
						}
					}
					strWhere = strWhere + "Payment.Country LIKE '%" + strWords[index] + "%'";
				}
				strWhere = strWhere + " ) OR ( ";
				for(short index = 0; index < strWords.Length; index++)
				{
					if (index > 0)
					{
						if (boolIncludeAllSubstrings == boolTrue)
						{
							strWhere = strWhere + " AND ";
						}
						else
						{
							strWhere = strWhere + " OR ";
						}
					}
					strWhere = strWhere + "Payment.OrganisationNumber LIKE '%" + strWords[index] + "%'";
				}
				strWhere = strWhere + " ) OR ( ";
				for(short index = 0; index < strWords.Length; index++)
				{
					if (index > 0)
					{
						if (boolIncludeAllSubstrings == boolTrue)
						{
							strWhere = strWhere + " AND ";
						}
						else
						{
							strWhere = strWhere + " OR ";
						}
					}
					strWhere = strWhere + "Payment.ToAccount LIKE '%" + strWords[index] + "%'";
				}
				strWhere = strWhere + " ) OR ( ";
				for(short index = 0; index < strWords.Length; index++)
				{
					if (index > 0)
					{
						if (boolIncludeAllSubstrings == boolTrue)
						{
							strWhere = strWhere + " AND ";
						}
						else
						{
							strWhere = strWhere + " OR ";
						}
					}
					strWhere = strWhere + "Payment.FromAccount LIKE '%" + strWords[index] + "%'";
				}
				strWhere = strWhere + " ) OR ( ";
				for(short index = 0; index < strWords.Length; index++)
				{
					if (index > 0)
					{
						if (boolIncludeAllSubstrings == boolTrue)
						{
							strWhere = strWhere + " AND ";
						}
						else
						{
							strWhere = strWhere + " OR ";
						}
					}
					strWhere = strWhere + "Payment.ToBGAccount LIKE '%" + strWords[index] + "%'";
				}
				strWhere = strWhere + " ) OR ( ";
				for(short index = 0; index < strWords.Length; index++)
				{
					if (index > 0)
					{
						if (boolIncludeAllSubstrings == boolTrue)
						{
							strWhere = strWhere + " AND ";
						}
						else
						{
							strWhere = strWhere + " OR ";
						}
					}
					strWhere = strWhere + "Payment.BGC LIKE '%" + strWords[index] + "%'";
				}
				strWhere = strWhere + " ) )";
			}

			if (PaymentSearchForm.textBoxComment.Text.Trim() != "")
			{
				string[] strWords = GetWords(PaymentSearchForm.textBoxComment.Text.Trim());
				strWords = EscapeSqlQuotes(strWords);
				// The Comment box searches a single column, so it gets only one set of parentheses
				// around its word chain.
				strWhere = strWhere + " AND ( ";
				for(short index = 0; index < strWords.Length; index++)
				{
					if (index > 0)
					{
						if (boolIncludeAllSubstrings == boolTrue)
						{
							strWhere = strWhere + " AND ";
						}
						else
						{
							strWhere = strWhere + " OR ";
						}
					}
					strWhere = strWhere + "Payment.Comment LIKE '%" + strWords[index] + "%'";
				}
				strWhere = strWhere + " )";
			}

			//Update list of payments in the database.
			PaymentListUpdate(strWhere);
		}

		/// <summary>
		/// Returns a new array in which every single quote in each word is doubled, so "O'Brien"
		/// becomes "O''Brien". The input array is left as it was, and a null array gives null.
		/// </summary>
		private static string[] EscapeSqlQuotes(string[] strWords)
		{
			if (strWords == null)
			{
				return null;
			}
			string[] strEscaped = new string[strWords.Length];
			for (int index = 0; index < strWords.Length; index++)
			{
				// Null entries stay null in the same positions, so indexes still line up with the
				// input.
				strEscaped[index] = strWords[index] == null ? null : strWords[index].Replace("'", "''");
			}
			return strEscaped;
		}

		private void splitContainer3_Panel1_Resize(object sender, System.EventArgs e)
		{
			// Every resize of the first panel of splitContainer3 triggers
			// ResizeBillSplitContainer.
			ResizeBillSplitContainer();
		}

		private void comboBoxSearch_TextChanged(object sender, System.EventArgs e)
		{
			//Check to see if the search text is filled in.
			ValidateButtonSearch();
		}

		/// <summary>
		/// Enables the main search button only when the combo box holds real search text. Text in
		/// italics, blank text, or text equal to strStandard_SearchString all keep it disabled.
		/// </summary>
		private void ValidateButtonSearch()
		{
			//Check to see if everything is filled in.
			bool passedTest = true;
			// An italic font is how the combo box marks placeholder text. This check comes first,
			// so placeholder text never enables the button even when it differs from
			// strStandard_SearchString.
			if (comboBoxSearch.Font.Italic != passedTest && //if not placeholder text
				comboBoxSearch.Text.Trim() != "" &&
				comboBoxSearch.Text != strStandard_SearchString
				)
			{
				//All fields are filled in OK.
				buttonSearch.Enabled = true;
			}
			else
			{
				//Not all fields are OK.
				buttonSearch.Enabled = false;
			}
		}

		/// <summary>
		/// Runs when a main tab is selected. If the customer form has changed core data, it reloads
		/// the customer combo box and updates the main form, then always calls
		/// SelectedTabPageChanged and ProcessStop.
		/// </summary>
		private void tabControlMain_Selected(object sender, TabControlEventArgs e)
		{
			bool passedTest = true;

			//Did the core data change in the customer form?
			if (customerCoreDataChanged == passedTest)
			{
				//Update the customer combo box because customer name could have changed.
				LoadCustomerIntoComboBox();

				//Update the customer combo box drop down menu in the main form because the customer may have been changed.
				UpdateMainFormAfterCoreDataChange("");

				// The flag is cleared after the refresh, so later tab changes skip the reload
				// until customer core data changes again.
				customerCoreDataChanged = false;
			}

			SelectedTabPageChanged();
			ProcessStop();
		}
		
		/// <summary>
		/// Runs when the document search dialog's Search button is clicked. It works out which
		/// table the visible tab lists, builds conditions prefixed with that table name, and passes
		/// them, with the customer group text, to that tab's list-update method.
		/// </summary>
		private void DocumentSearchForm_buttonSearch_Click(object sender, EventArgs e)
		{
			bool boolTrue = true;

			DocumentSearchForm.CloseForm();

			//Name of the table to search in.
			string strTable;

			//DOKUMENT
			if (tabControlMain.SelectedTab == tabPageDocument)
			{
				// The table name depends on the inner document tab: customer documents, agreements
				// or cancel confirmations. The Offer tab maps to the Offer table.
				if (tabControlDocument.SelectedTab == tabPageCustomerDocument)
				{
					strTable = "DocumentCustomer";
				}
				else if (tabControlDocument.SelectedTab == tabPageAgreementDocument)
				{
					strTable = "DocumentAgreement";
				}
				else if (tabControlDocument.SelectedTab == tabPageCancelConfirm)
				{
					strTable = "DocumentCancel";
				}
				else
				{
					// When no known tab is showing, the method returns without searching, even
					// though the dialog has already been closed.
					return;
				}
			}
			//OFFERT
			else if (tabControlMain.SelectedTab == tabPageOffer)
			{
				strTable = "Offer";
			}
			else
			{
				return;
			}

			string strWhere = "";

			if (DocumentSearchForm.checkBoxFinalisedYes.Checked == boolTrue)
			{
				strWhere = strWhere + " AND " + strTable + ".Finalised = 'True'";
			}
			else if (DocumentSearchForm.checkBoxFinalisedNo.Checked == boolTrue)
			{
				strWhere = strWhere + " AND " + strTable + ".Finalised = 'False'";
			}

			if (DocumentSearchForm.checkBoxTerminatedYes.Checked == boolTrue)
			{
				strWhere = strWhere + " AND " + strTable + ".Terminated = 'True'";
			}
			else if (DocumentSearchForm.checkBoxTerminatedNo.Checked == boolTrue)
			{
				strWhere = strWhere + " AND " + strTable + ".Terminated = 'False'";
			}

			// Accepted and due-date filters apply only to offers. For the document tables these
			// dialog controls are ignored.
			if (strTable == "Offer")
			{
				if (DocumentSearchForm.checkBoxAcceptedYes.Checked == boolTrue)
				{
					strWhere = strWhere + " AND " + strTable + ".Accepted = 'True'";
				}
				else if (DocumentSearchForm.checkBoxAcceptedNo.Checked == boolTrue)
				{
					strWhere = strWhere + " AND " + strTable + ".Accepted = 'False'";
				}

				if (DocumentSearchForm.checkBoxDueDate.Checked == boolTrue)
				{
					DateTime dateTime = DocumentSearchForm.dateTimePickerDueDateFrom.Value;
					string strDueDateFrom = ConvertToSqlDate(dateTime);
					dateTime = DocumentSearchForm.dateTimePickerDueDateTo.Value;
					// The due-date To value is pushed one day later and compared with "<", as the
					// Created and Modified ranges are.
					dateTime = dateTime.AddDays(1);
					string strDueDateTo = ConvertToSqlDate(dateTime);
					strWhere = strWhere + " AND " + strTable + ".DueDate >= '" + strDueDateFrom + "'" +
											" AND " + strTable + ".DueDate < '" + strDueDateTo + "'";
				}
			}

			if (DocumentSearchForm.checkBoxCreated.Checked == boolTrue)
			{
				DateTime dateTime = DocumentSearchForm.dateTimePickerCreatedFrom.Value;
				string strCreatedFrom = ConvertToSqlDate(dateTime);
				dateTime = DocumentSearchForm.dateTimePickerCreatedTo.Value;
				dateTime = dateTime.AddDays(1);
				string strCreatedTo = ConvertToSqlDate(dateTime);
				strWhere = strWhere + " AND " + strTable + ".DateCreated >= '" + strCreatedFrom + "'" +
										" AND " + strTable + ".DateCreated < '" + strCreatedTo + "'";
			}

			if (DocumentSearchForm.checkBoxModified.Checked == boolTrue)
			{
				DateTime dateTime = DocumentSearchForm.dateTimePickerModifiedFrom.Value;
				string strModifiedFrom = ConvertToSqlDate(dateTime);
				dateTime = DocumentSearchForm.dateTimePickerModifiedTo.Value;
				dateTime = dateTime.AddDays(1);
				string strModifiedTo = ConvertToSqlDate(dateTime);
				strWhere = strWhere + " AND " + strTable + ".DateModified >= '" + strModifiedFrom + "'" +
										" AND " + strTable + ".DateModified < '" + strModifiedTo + "'";
			}

			if (DocumentSearchForm.checkBoxDate.Checked == boolTrue)
			{
				DateTime dateTime = DocumentSearchForm.dateTimePickerDateFrom.Value;
				string strDateFrom = ConvertToSqlDate(dateTime);
				dateTime = DocumentSearchForm.dateTimePickerDateTo.Value;
				string strDateTo = ConvertToSqlDate(dateTime);
				// The table's Date column is compared inclusively on both ends, with no added day.
				strWhere = strWhere + " AND " + strTable + ".Date >= '" + strDateFrom + "'" +
										" AND " + strTable + ".Date <= '" + strDateTo + "'";
			}

			if (DocumentSearchForm.checkBoxCurrency.Checked == boolTrue)
			{
				strWhere = strWhere + " AND " + strTable + ".Currency = '" + DocumentSearchForm.comboBoxCurrency.Text.Replace("'", "''") + "'";
			}

			if (DocumentSearchForm.textBoxCustomer.Text.Trim() != "")
			{
				//If search includes customer name, customer number and organisation number.
				string[] strWords = GetWords(DocumentSearchForm.textBoxCustomer.Text.Trim());
				strWords = EscapeSqlQuotes(strWords);
				// Customer words are matched against the Customer table's Name, CustomerNumber and
				// OrganisationNumber, whichever document table is being searched. A match in any
				// one of the three groups is enough.
				strWhere = strWhere + " AND ( ( ";
				for (short index = 0; index < strWords.Length; index++)
				{
					if (index > 0)
					{
						if (boolIncludeAllSubstrings == boolTrue)
						{
							strWhere = strWhere + " AND ";
						}
						else
						{
							strWhere = strWhere + " OR ";
						}
					}
					strWhere = strWhere + "Customer.Name LIKE '%" + strWords[index] + "%'";
				}
				strWhere = strWhere + " ) OR ( ";
				for (short index = 0; index < strWords.Length; index++)
				{
					if (index > 0)
					{
						if (boolIncludeAllSubstrings == boolTrue)
						{
							strWhere = strWhere + " AND ";
						}
						else
						{
							strWhere = strWhere + " OR ";
						}
					}
					strWhere = strWhere + "Customer.CustomerNumber LIKE '%" + strWords[index] + "%'";
				}
				strWhere = strWhere + " ) OR ( ";
				for (short index = 0; index < strWords.Length; index++)
				{
					if (index > 0)
					{
						if (boolIncludeAllSubstrings == boolTrue)
						{
							strWhere = strWhere + " AND ";
						}
						else
						{
							strWhere = strWhere + " OR ";
						}
					}
					strWhere = strWhere + "Customer.OrganisationNumber LIKE '%" + strWords[index] + "%'";
				}
				strWhere = strWhere + " ) )";
			}

			if (DocumentSearchForm.textBoxTitle.Text.Trim() != "")
			{
				string[] strWords = GetWords(DocumentSearchForm.textBoxTitle.Text.Trim());
				strWords = EscapeSqlQuotes(strWords);
				strWhere = strWhere + " AND ( ";
				for (short index = 0; index < strWords.Length; index++)
				{
					if (index > 0)
					{
						if (boolIncludeAllSubstrings == boolTrue)
						{
							strWhere = strWhere + " AND ";
						}
						else
						{
							strWhere = strWhere + " OR ";
						}
					}
					// Title, Text and Comment searches are prefixed with strTable, so they target
					// the chosen document table.
					strWhere = strWhere + strTable + ".Title LIKE '%" + strWords[index] + "%'";
				}
				strWhere = strWhere + " )";
			}

			if (DocumentSearchForm.textBoxText.Text.Trim() != "")
			{
				string[] strWords = GetWords(DocumentSearchForm.textBoxText.Text.Trim());
				strWords = EscapeSqlQuotes(strWords);
				strWhere = strWhere + " AND ( ";
				for (short index = 0; index < strWords.Length; index++)
				{
					if (index > 0)
					{
						if (boolIncludeAllSubstrings == boolTrue)
						{
							strWhere = strWhere + " AND ";
						}
						else
						{
							strWhere = strWhere + " OR ";
						}
					}
					strWhere = strWhere + strTable + ".Text LIKE '%" + strWords[index] + "%'";
				}
				strWhere = strWhere + " )";
			}

			if (DocumentSearchForm.textBoxComment.Text.Trim() != "")
			{
				string[] strWords = GetWords(DocumentSearchForm.textBoxComment.Text.Trim());
				strWords = EscapeSqlQuotes(strWords);
				strWhere = strWhere + " AND ( ";
				for (short index = 0; index < strWords.Length; index++)
				{
					if (index > 0)
					{
						if (boolIncludeAllSubstrings == boolTrue)
						{
							strWhere = strWhere + " AND ";
						}
						else
						{
							strWhere = strWhere + " OR ";
						}
					}
					strWhere = strWhere + strTable + ".Comment LIKE '%" + strWords[index] + "%'";
				}
				strWhere = strWhere + " )";
			}

			if (DocumentSearchForm.comboBoxCompany.Text.Trim() != "")
			{
				// The company name from the combo box is turned into an ID by GetCompanyID, and
				// that ID is used to filter Customer.CompanyID.
				string strCompanyID = GetCompanyID(DocumentSearchForm.comboBoxCompany.Text);
				strWhere = strWhere + " AND Customer.CompanyID = '" + strCompanyID + "'";
			}

			//Update the list of the selected tab page.
			if (tabControlMain.SelectedTab == tabPageDocument)
			{
				// The tab checks are made again here to choose the refresh method. They must stay
				// in line with the table chosen above, or the conditions would name the wrong
				// table.
				if (tabControlDocument.SelectedTab == tabPageCustomerDocument)
				{
					DocumentListUpdate(strWhere, DocumentSearchForm.comboBoxCustomerGroup.Text);
				}
				else if (tabControlDocument.SelectedTab == tabPageAgreementDocument)
				{
					AgreementListUpdate(strWhere, DocumentSearchForm.comboBoxCustomerGroup.Text);
				}
				else if (tabControlDocument.SelectedTab == tabPageCancelConfirm)
				{
					CancelConfirmListUpdate(strWhere, DocumentSearchForm.comboBoxCustomerGroup.Text);
				}
			}
			else if (tabControlMain.SelectedTab == tabPageOffer)
			{
				OfferListUpdate(strWhere, DocumentSearchForm.comboBoxCustomerGroup.Text);
			}
		}

		/// <summary>
		/// Handles ticking or unticking the follow-up box. It calls ValidateCheckBoxChange and
		/// MainTicketTextBoxChanged first, then enables the follow-up date picker only while the
		/// box is ticked.
		/// </summary>
		private void checkBoxMainTicketFollowUp_CheckedChanged(object sender, System.EventArgs e)
		{
			bool boolIsChecked = true;

			ValidateCheckBoxChange(checkBoxMainTicketFollowUp);
			MainTicketTextBoxChanged();

			if (checkBoxMainTicketFollowUp.Checked == boolIsChecked)
			{
				dateTimePickerMainTicketFollowUp.Enabled = true;
				// Ticking follow-up unticks Finalised, so the two are never left ticked together
				// by this handler.
				checkBoxMainTicketFinalised.Checked = false;
			}
			else
			{
				dateTimePickerMainTicketFollowUp.Enabled = false;
			}
		}

		/// <summary>
		/// Switches the Windows theme item between checked and unchecked, then calls ResetTheme.
		/// </summary>
		private void ToolStripMenuItemThemeWindows_Click(System.Object sender, System.EventArgs e)
		{
			bool TestIfTrue = true;
			if (ToolStripMenuItemThemeWindows.Checked == TestIfTrue)
			{
				ToolStripMenuItemThemeWindows.Checked = false;
			}
			else
			{
				ToolStripMenuItemThemeWindows.Checked = true;
			}
			ResetTheme();
		}

		private void ToolStripMenuItemThemeTextNormal_Click(System.Object sender, System.EventArgs e)
		{
			bool TestIfTrue = true;
			// The three text-size items act like a radio group. Choosing one checks it and
			// unchecks the others. Clicking the item that is already checked changes nothing and
			// does not call ResetTheme.
			if (ToolStripMenuItemThemeTextNormal.Checked != TestIfTrue)
			{
				ToolStripMenuItemThemeTextNormal.Checked = true;
				ToolStripMenuItemThemeTextLarger.Checked = false;
				ToolStripMenuItemThemeTextLargest.Checked = false;
				ResetTheme();
			}
		}

		private void ToolStripMenuItemThemeTextLarger_Click(System.Object sender, System.EventArgs e)
		{
			bool TestIfTrue = true;
			if (ToolStripMenuItemThemeTextLarger.Checked != TestIfTrue)
			{
				ToolStripMenuItemThemeTextNormal.Checked = false;
				ToolStripMenuItemThemeTextLarger.Checked = true;
				ToolStripMenuItemThemeTextLargest.Checked = false;
				ResetTheme();
			}
		}

		private void ToolStripMenuItemThemeTextLargest_Click(System.Object sender, System.EventArgs e)
		{
			bool TestIfTrue = true;
			if (ToolStripMenuItemThemeTextLargest.Checked != TestIfTrue)
			{
				ToolStripMenuItemThemeTextNormal.Checked = false;
				ToolStripMenuItemThemeTextLarger.Checked = false;
				ToolStripMenuItemThemeTextLargest.Checked = true;
				ResetTheme();
			}
		}

		/// <summary>
		/// Shows the logged-in user's open tickets. It reads the user's OurReferenceID from the
		/// OurReference table by UserName, then refreshes the ticket list filtered to that ID and
		/// to Finalised = 'False'.
		/// </summary>
		private void buttonTicketSearchMine_Click(object sender, EventArgs e)
		{
			//Skapa SQL-kommandot.
			System.Data.SqlClient.SqlCommand SqlCmd = new System.Data.SqlClient.SqlCommand();
			// The connection created here is replaced by the one from ConnectToDatabase before the
			// command runs.
			SqlCmd.Connection = new System.Data.SqlClient.SqlConnection();

			//Anslut till SQL-databasen.
			System.Data.SqlClient.SqlConnection SqlCon =
				ConnectToDatabase(databaseConnection2);

			//Open SQL connection.
			string strSqlCommand = "";
			string strOurReferenceID = "";

			ProcessStart();
			try
			{
				SqlCmd.Connection = SqlCon;
				SqlCmd.CommandType = System.Data.CommandType.Text;
				strSqlCommand = "";

				strSqlCommand = "SELECT OurReferenceID FROM OurReference WHERE UserName = @UserName";
				// The user name goes in as a parameter, and a null user name is sent as an empty
				// string.
				SqlCmd.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
				// The query text contains no {0} placeholder, so String.Format returns it
				// unchanged.
				SqlCmd.CommandText = String.Format(strSqlCommand, Name);

				SqlCon.Open();

				System.Data.SqlClient.SqlDataReader dr = SqlCmd.ExecuteReader();
				// Only the first matching row is read. If there is none, strOurReferenceID stays
				// empty and the list is still filtered on OurReferenceID = ''.
				if (dr.HasRows)
				{
					dr.Read();
					strOurReferenceID = dr["OurReferenceID"].ToString();
				}
			}
			catch (System.Data.SqlClient.SqlException SqlEx)
			{
				// A database error is handed to SqlExceptionError and ends the method before the
				// ticket list is refreshed. The finally block still closes the connection.
				SqlExceptionError(SqlEx);
				return;
			}
			finally
			{
				SqlCon.Close();
			}

			// The ticket list refresh runs after the connection has been closed, so it never uses
			// SqlCon.
			MainTicketListUpdate(" AND OurReferenceID = '" + strOurReferenceID + "' AND Finalised = 'False'");
		}

		private void buttonTicketSearchAdvanced_Click(object sender, EventArgs e)
		{
			// currentAction is set to TicketSearch before the search form is made visible.
			currentAction = Action.TicketSearch;
			MakeFormVisible(TicketSearchForm);
		}

		/// <summary>
		/// SelectionChangeCommitted fires only when the user commits a choice, not when code sets
		/// the selection, so loading the combo box does not run ValidateLabelChange or
		/// MainTicketTextBoxChanged.
		/// </summary>
		private void comboBoxMainTicketOurReference_SelectionChangeCommitted(object sender, EventArgs e)
		{
			ValidateLabelChange(labelMainTicketOurReference);
			MainTicketTextBoxChanged();
		}
	}
}
