/*
 * Builds an SQL condition string from the advanced bill search dialog and hands it to the list
 * refresh for whichever bill sub-tab is showing, and drives the main free-text search combo box.
 * The search click closes the dialog and maps the selected sub-tab to the table names that qualify
 * each column. It then appends one ' AND ...' condition per criterion that is set, and calls
 * BillListUpdate, BillRemindListUpdate or CreditBillListUpdate with that string and the customer
 * group. The combo box handlers share a placeholder state: ResetSearchTextBox shows
 * strStandard_SearchString in gray italics, Enter takes italic as the sign that the placeholder is
 * showing and clears it, and Leave restores it when the box is left blank. Return or a dropdown
 * choice runs FreeSearch.
 */
using System;
using System.Data.SqlClient;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using System.Management;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing.Printing;

namespace Ekonomi
{
	/// <summary>
	/// Form1.
	/// </summary>
	public partial class Form1: System.Windows.Forms.Form
	{
		/// <summary>
		/// Hanterar sök för fakturor
		/// </summary>
		public BillSearch BillSearchForm;
		
		#region BillSearch
		/// <summary>
		/// Skapar sökfrågan för fakturasök från Advanced search (avancerad sök)
		/// </summary>
		void BillSearchForm_buttonSearch_Click(object sender, System.EventArgs e)
		{
			bool boolYes = true;
			BillSearchForm.CloseForm();
			
			//if tabPageMainBill is selected
			if(tabControlMain.SelectedTab == tabPageMainBill)
			{
				// Every condition added here starts with ' AND ', so the result is a tail to join
				// onto other conditions rather than a full WHERE clause; it stays empty when no
				// criterion is set.
				string strSearch = "";
				
				//Define the tabpage to be updated
				TabPage tabPage;
				string billTable, remindTable, customerTable;
				// billTable qualifies the columns of the listed rows, remindTable qualifies
				// Collect, LastBill and the second Comment group, and customerTable qualifies
				// Unpaid and Currency. On the reminder tab only billTable is BillRemind and the
				// other two point to Bill. Any other sub-tab ends the handler without searching.
				if((tabControlBill.SelectedTab == tabPageBill))
				{
					tabPage = TabPage.Bill;
					billTable = "Bill";
					remindTable = "Bill";
					customerTable = "Bill";
				}
				else if((tabControlBill.SelectedTab == tabPageBillRemind))
				{
					tabPage = TabPage.BillRemind;
					remindTable = "Bill";
					billTable = "BillRemind";
					customerTable = "Bill";
				}
				else  if((tabControlBill.SelectedTab == tabPageCreditBill))
				{
					tabPage = TabPage.CreditBill;
					billTable = "CreditBill";
					remindTable = "CreditBill";
					customerTable = "CreditBill";
				}
				else
				{
					return;
				}
				
				//Billed
				if(BillSearchForm.checkBoxBilledYes.Checked == boolYes)
				{
					strSearch += " AND " + billTable + ".Billed = 'True'";
				}
				else if(BillSearchForm.checkBoxBilledNo.Checked == boolYes)
				{
					strSearch += " AND " + billTable + ".Billed = 'False'";
				}
				
				//Terminated
				if(BillSearchForm.checkBoxTerminatedYes.Checked == boolYes)
				{
					strSearch += " AND " + billTable + ".Terminated = 'True'";
				}
				else if(BillSearchForm.checkBoxTerminatedNo.Checked == boolYes)
				{
					strSearch += " AND " + billTable + ".Terminated = 'False'";
				}
				
				//Accounted
				if(BillSearchForm.checkBoxAccountedYes.Checked == boolYes)
				{
					strSearch += " AND " + billTable + ".Accounted = 'True'";
				}
				else if(BillSearchForm.checkBoxAccountedNo.Checked == boolYes)
				{
					strSearch += " AND " + billTable + ".Accounted = 'False'";
				}
				
				// Paid state, Unpaid, Collect and LastBill are filtered only for ordinary bills
				// and reminders, never for credit bills.
				if(tabPage == TabPage.Bill || tabPage == TabPage.BillRemind)
				{
				
				if(BillSearchForm.checkBoxPaidYes.Checked == boolYes)
				{
					strSearch += " AND " + billTable + ".Paid = 'True'";
				}
				else if(BillSearchForm.checkBoxPaidNo.Checked == boolYes)
				{
					strSearch += " AND " + billTable + ".Paid = 'False'";
				}
				
				if(BillSearchForm.checkBoxUnpaid.Checked == boolYes)
				{
					// Selects bills that were outstanding on the chosen day: billed on or before
					// it and either still unpaid or paid only after it. A bill dated before that
					// day and paid after it still matches.
					strSearch += " AND " + customerTable + ".BillDate <= '" + ConvertToSqlDate(BillSearchForm.dateTimePickerUnpaid.Value) + "'" +
						" AND ( " + customerTable + ".Paid = 'False' OR ( " + customerTable + ".Paid = 'True' AND " + customerTable + ".PayDate > '" + 
						ConvertToSqlDate(BillSearchForm.dateTimePickerUnpaid.Value) + "' ) )";
				}
				
				
				
				//only for bill and bill remind search
				if(tabPage == TabPage.Bill || tabPage == TabPage.BillRemind)
				{
					
					//Collect
					if(BillSearchForm.checkBoxCollectYes.Checked == boolYes)
					{
						// remindTable is Bill on both tabs, so on the reminder tab this tests the
						// flag of the related bill, not of the reminder row.
						strSearch += " AND " + remindTable + ".Collect = 'True'";
					}
					else if(BillSearchForm.checkBoxCollectNo.Checked == boolYes)
					{
						strSearch += " AND " + remindTable + ".Collect = 'False'";
					}
					
					//LastBill
					if(BillSearchForm.checkBoxLastBillYes.Checked == boolYes)
					{
						strSearch += " AND " + remindTable + ".LastBill = 'True'";
					}
					else if(BillSearchForm.checkBoxLastBillNo.Checked == boolYes)
					{
						strSearch += " AND " + remindTable + ".LastBill = 'False'";
					}
					
				}
				}
				
				//Created
				if(BillSearchForm.checkBoxCreated.Checked == boolYes)
				{
					//since date from DB that is real datetime is imported as SMALLDATETIME - time is removed and the value is rounded
					//there for DateTo date is moved one day forward, if not this result is missed if register is created the same day as when ust period(dateTimePickerCreatedTo) ends
					string sqlCreateDateFrom = ConvertToSqlDate(BillSearchForm.dateTimePickerCreatedFrom.Value);
					// Example: a To day D becomes the bound < D+1, so a row created at any time on
					// D matches, while one from D+1 does not.
					string sqlCreateDateTo = ConvertToSqlDate(BillSearchForm.dateTimePickerCreatedTo.Value.AddDays(1));
					strSearch += " AND " + billTable + ".DateCreated >= '" + sqlCreateDateFrom + "'" +
						" AND " + billTable + ".DateCreated < '" + sqlCreateDateTo + "'";
				}
				
				//Modified
				if(BillSearchForm.checkBoxModified.Checked == boolYes)
				{
					//since date from DB that is real datetime is imported as SMALLDATETIME - time is removed and the value is rounded
					//there for DateTo date is moved one day forward, if not this result is missed if register is created the same day as when ust period(dateTimePickerModifiedTo) ends
					string sqlModifiedDateFrom = ConvertToSqlDate(BillSearchForm.dateTimePickerModifiedFrom.Value);
					// Uses the same one-day shift and exclusive upper bound as Created.
					string sqlModifiedDateTo = ConvertToSqlDate(BillSearchForm.dateTimePickerModifiedTo.Value.AddDays(1));
					strSearch += " AND " + billTable + ".DateModified >= '" + sqlModifiedDateFrom + "'" +
						" AND " + billTable + ".DateModified < '" + sqlModifiedDateTo + "'";
				}
				
				//BillDate
				if(BillSearchForm.checkBoxBill.Checked == boolYes)
				{
					// Unlike Created and Modified, both bill date bounds are inclusive and the To
					// day is not shifted.
					string sqlBillFrom = ConvertToSqlDate(BillSearchForm.dateTimePickerBillFrom.Value);
					string sqlBillTo = ConvertToSqlDate(BillSearchForm.dateTimePickerBillTo.Value);
					strSearch += " AND " + billTable + ".BillDate >= '" + sqlBillFrom + "'" +
						" AND " + billTable + ".BillDate <= '" + sqlBillTo + "'";
				}
				//PayDate
				
				if(tabPage == TabPage.Bill || tabPage == TabPage.BillRemind)
				{
					
					if(BillSearchForm.checkBoxPaid.Checked == boolYes)
					{
						// Only ordinary bills and reminders get pay-date and due-date ranges;
						// credit bills skip both.
						string sqlPaidFrom = ConvertToSqlDate(BillSearchForm.dateTimePickerPaidFrom.Value);
						string sqlPaidTo = ConvertToSqlDate(BillSearchForm.dateTimePickerPaidTo.Value);
						strSearch += " AND " + billTable + ".PayDate >= '" + sqlPaidFrom + "'" +
							" AND " + billTable + ".PayDate <= '" + sqlPaidTo + "'";
					}
					
					//only for Remindbill and bill
					if(tabPage == TabPage.Bill || tabPage == TabPage.BillRemind)
					{
						
						if(BillSearchForm.checkBoxDue.Checked == boolYes)
						{
							string sqlDueFrom = ConvertToSqlDate(BillSearchForm.dateTimePickerDueFrom.Value);
							string sqlDueTo = ConvertToSqlDate(BillSearchForm.dateTimePickerDueTo.Value);
							strSearch += " AND " + billTable + ".DueDate >= '" + sqlDueFrom + "'" +
								" AND " + billTable + ".DueDate <= '" + sqlDueTo + "'";
						}
					}
				}
				
				//Currency
				if(BillSearchForm.checkBoxCurrency.Checked == boolYes)
				{
					// Currency is tested on customerTable, which is Bill on the reminder tab.
					strSearch += " AND " + customerTable + ".Currency = '" + EscapeSqlLiteral(BillSearchForm.comboBoxCurrency.Text) + "'";
				}
				
				
				//Customer
				if(BillSearchForm.textBoxCustomer.Text.Trim() != "")
				{
					// Example with the words 'north star' and boolIncludeAllSubstrings set: (Name
					// LIKE '%north%' AND Name LIKE '%star%') OR the same pair on CustomerNumber OR
					// the same pair on OrganisationNumber. With the flag unset, the words inside
					// each group are joined by OR, so any one word in any of the three columns
					// matches.
					string[] searchWordBuffer = GetWords(BillSearchForm.textBoxCustomer.Text.Trim());
					
					strSearch += " AND ( ( ";
					
					//for each individual substring in the searchstring
					for(Int16 i = 0; i < searchWordBuffer.Length; i++)
					{
						// The joiner goes only between words, never before the first one.
						if(i > 0)
						{
							if(boolIncludeAllSubstrings == boolYes)
							{
								strSearch += " AND ";
							}
							else //else one or more substrings
							{
								strSearch += " OR ";
							}
						}
						strSearch += "Customer.Name LIKE '%" + EscapeSqlLiteral(searchWordBuffer[i]) + "%'";
					}
					
					strSearch += " ) OR ( ";
					
					//for each individual substring in the searchstring
					for(Int16 i = 0; i < searchWordBuffer.Length; i++)
					{
						if(i > 0)
						{
							if(boolIncludeAllSubstrings == boolYes)
							{
								strSearch += " AND ";
							}
							else //else one or more substrings
							{
								strSearch += " OR ";
							}
						}
						strSearch += "Customer.CustomerNumber LIKE '%" + EscapeSqlLiteral(searchWordBuffer[i]) + "%'";
					}
					
					strSearch += " ) OR ( ";
					
					//for each individual substring in the searchstring
					for(Int16 i = 0; i < searchWordBuffer.Length; i++)
					{
						if(i > 0)
						{
							if(boolIncludeAllSubstrings == boolYes)
							{
								strSearch += " AND ";
							}
							else //else one or more substrings
							{
								strSearch += " OR ";
							}
						}
						strSearch += "Customer.OrganisationNumber LIKE '%" + EscapeSqlLiteral(searchWordBuffer[i]) + "%'";
					}
					
					strSearch += " ) )";
				}
				
				
				//Comment
				if(BillSearchForm.textBoxComment.Text.Trim() != "")
				{
					string[] searchWordBuffer = GetWords(BillSearchForm.textBoxComment.Text.Trim());
					
					strSearch += " AND ( ";
					
					// On the reminder tab the comment match gets two parenthesised groups, one on
					// BillRemind.Comment and one on Bill.Comment, joined by OR so a hit in either
					// matches.
					if(tabPage == TabPage.BillRemind)
					{
						strSearch += "( ";
					}
					
					//for each individual substring in the searchstring
					for(Int16 i = 0; i < searchWordBuffer.Length; i++)
					{
						if(i > 0)
						{
							if(boolIncludeAllSubstrings == boolYes)
							{
								strSearch += " AND ";
							}
							else //else one or more substrings
							{
								strSearch += " OR ";
							}
						}
						strSearch += billTable + ".Comment LIKE '%" + EscapeSqlLiteral(searchWordBuffer[i]) + "%'";
					}
					
					//for remindbill, Comment is also searched in Bill
					if(tabPage == TabPage.BillRemind)
					{
						strSearch += " ) OR ( ";
						
						//for each individual substring in the searchstring
						for(Int16 i = 0; i < searchWordBuffer.Length; i++)
						{
							if(i > 0)
							{
								if(boolIncludeAllSubstrings == boolYes)
								{
									strSearch += " AND ";
								}
								else //else one or more substrings
								{
									strSearch += " OR ";
								}
							}
							strSearch += remindTable + ".Comment LIKE '%" + EscapeSqlLiteral(searchWordBuffer[i]) + "%'";
						}
						strSearch += " )";
					}
					
					strSearch += " )";
				}
				
				//Company
				if(BillSearchForm.comboBoxCompany.Text.Trim() != "")
				{
					// GetCompanyID turns the company name shown in the combo box into the ID
					// compared with Customer.CompanyID.
					string StringCompanyID = GetCompanyID(BillSearchForm.comboBoxCompany.Text);
					strSearch += " AND Customer.CompanyID = '" + EscapeSqlLiteral(StringCompanyID) + "'";
				}
				
				//Update list
				if(tabPage == TabPage.Bill)
				{
					// The customer group is passed separately from strSearch and is not part of
					// the condition string built above.
					BillListUpdate(strSearch, BillSearchForm.comboBoxCustomerGroup.Text);
				}
				else if(tabPage == TabPage.BillRemind)
				{
					BillRemindListUpdate(strSearch, BillSearchForm.comboBoxCustomerGroup.Text);
				}
				else if(tabPage == TabPage.CreditBill)
				{
					CreditBillListUpdate(strSearch, BillSearchForm.comboBoxCustomerGroup.Text);
				}
			}
		}
		#endregion //BillSearch
		
		/// <summary>
		/// Selects the current text on entry. When the font is italic, which ResetSearchTextBox
		/// sets for the placeholder, the box switches to regular black and is emptied so that
		/// typing starts from a blank field.
		/// </summary>
		private void comboBoxSearch_Enter(object sender, System.EventArgs e)
		{
			bool boolYes = true;
			
			comboBoxSearch.Focus();
			comboBoxSearch.SelectAll();
			
			if(comboBoxSearch.Font.Italic == boolYes)
			{
				comboBoxSearch.Font = new Font(comboBoxSearch.Font, FontStyle.Regular);
				
				comboBoxSearch.ForeColor = Color.Black;
				
				comboBoxSearch.Text = "";
			}
			
		}
		
		#region MainSearch
		/// <summary>
		/// Return runs FreeSearch, and SuppressKeyPress keeps the key from being passed on to the
		/// combo box itself.
		/// </summary>
		private void comboBoxSearch_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				FreeSearch();
				e.SuppressKeyPress = true;
			}
		}
		
		/// <summary>
		/// Puts the box into its placeholder state. The italic font is the marker that
		/// comboBoxSearch_Enter checks, so the placeholder must stay italic for that handler to
		/// clear it.
		/// </summary>
		private void ResetSearchTextBox()
		{
			comboBoxSearch.Font = new System.Drawing.Font(comboBoxSearch.Font, System.Drawing.FontStyle.Italic);
			
			System.Drawing.Color standardColor = System.Drawing.Color.Gray;
			
			comboBoxSearch.ForeColor = standardColor;
			
			comboBoxSearch.Text = strStandard_SearchString;
			
		}
		
		/// <summary>
		/// Choosing an entry from the dropdown searches at once, without waiting for Return.
		/// </summary>
		private void comboBoxSearch_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			FreeSearch();
		}
		
		private void comboBoxSearch_Leave(object sender, System.EventArgs e)
		{
			// Text of only spaces counts as empty, so it is cleared and the placeholder is
			// restored.
			if(comboBoxSearch.Text.Trim() == "")
			{
				comboBoxSearch.Text = "";
				ResetSearchTextBox();
			}
		}
		#endregion
	}
}
