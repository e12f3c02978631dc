/*
 * Part of the main window class that builds list-view tooltips, prints documents from the current
 * tab, sets menu visibility when the tab changes, and reads a setup flag from a file. The tooltip
 * routine reads the mode in showToolTipListView. SetShowToolTipListView derives that mode from a
 * toolbar combo box and copies it to the other forms. Both print handlers open PrintBillForm,
 * choose a document type and source by tab, fill its print list and finish with UpdateForm,
 * between ProcessStart and ProcessStop. One handler takes every row of the tab's list; the other
 * looks up the single selected record in the database. SelectedTabPageChanged shows the
 * print-current menu entry on the same tabs that handler supports.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Builds a tooltip for the list view that lists every column of the single selected row as
		/// "header:  value" lines, and installs it on the toolTipListView field. In mode 2 the
		/// passed tooltip is cleared and hidden. In mode 0 the text is shown whenever exactly one
		/// row is selected. In mode 1 it is shown only when a cell, a header or the total column
		/// width does not fit. In every other case the installed text becomes empty.
		/// </summary>
		private void MAIN_SetListViewToolTip(System.Windows.Forms.ToolTip toolTip, System.Windows.Forms.ListView listView)
		{
			// Mode 2 turns the feature off: only the tooltip passed in is blanked and hidden, and
			// the toolTipListView field is not touched in this branch.
			if (showToolTipListView == 2)
			{
				toolTip.SetToolTip(listView, "");
				toolTip.Hide(listView);
			}
			else
			{
				// Starts true and can only be cleared by the width checks below; a true value at
				// the end means no tooltip text is built.
				bool fitsInColumns = true;
				int selectedIndex = -1;
				int selectedCount = 0;
				int index = 0;
				if (0 < listView.Items.Count)
				{
					// Scans all rows: selectedIndex ends at the last selected row and
					// selectedCount counts the selected rows, so a multi-selection can be rejected
					// later. With no selection they stay at -1 and 0.
					do
					{
						if (listView.Items[index].Selected)
						{
							selectedIndex = index;
							selectedCount++;
						}
						index++;
					} while (index < listView.Items.Count);
				}
				int totalWidth = 0;
				string toolTipText = "";
				// Widths are measured only when some row is selected; otherwise totalWidth stays 0
				// and the overall width check below cannot clear the flag.
				if (selectedIndex >= 0)
				{
					IEnumerator enumerator = new ListView.ColumnHeaderCollection(listView).GetEnumerator();
					try
					{
						// For each header, its width is added to totalWidth and then compared with
						// the rendered width of every cell of the selected row, not only the cell
						// under that header. Example: headers of 80 and 200 pixels and a cell
						// measuring 120 pixels: the 80-pixel pass clears the flag.
						while (enumerator.MoveNext())
						{
							ColumnHeader columnHeader = (ColumnHeader)enumerator.Current;
							totalWidth += columnHeader.Width;
							int column = 0;
							while (column < listView.Columns.Count)
							{
								Size size = TextRenderer.MeasureText(listView.Items[selectedIndex].SubItems[column].Text, listView.Font);
								bool fits;
								if (columnHeader.Width >= System.Convert.ToInt32(size.Width))
								{
									fits = fitsInColumns;
								}
								else
								{
									fits = false;
								}
								fitsInColumns = fits;
								column++;
							}
							// The header caption must also fit within its own column width.
							Size headerSize = TextRenderer.MeasureText(columnHeader.Text, listView.Font);
							fitsInColumns = ((columnHeader.Width >= System.Convert.ToInt32(headerSize.Width)) ? fitsInColumns : false);
						}
					}
					finally
					{
						// The enumerator is disposed only if it implements IDisposable, the same
						// cleanup a foreach loop performs.
						if (enumerator is IDisposable)
						{
							(enumerator as IDisposable).Dispose();
						}
					}
				}
				// Columns that together are wider than the control also count as not fitting.
				// Example: columns summing to 650 pixels in a 600-pixel list view clear the flag.
				fitsInColumns = ((listView.Width >= totalWidth) ? fitsInColumns : false);
				// In mode 0 the flag is forced false, so the text is built for any single selected
				// row whatever the widths are.
				fitsInColumns = ((showToolTipListView != 0) ? fitsInColumns : false);
				// Requires exactly one selected row; with two or more selected the text stays
				// empty and the tooltip is cleared further down.
				if (selectedIndex >= 0 && selectedCount <= 1 && !fitsInColumns)
				{
					string[] headers = new string[listView.Columns.Count];
					string[] values = new string[listView.Columns.Count];
					short position = 0;
					// Both arrays are first filled with empty strings; the real header and cell
					// texts are copied in afterwards.
					if (0 < headers.Length)
					{
						do
						{
							headers[(int)position] = "";
							values[(int)position] = "";
							position += 1;
						}
						while (position < headers.Length);
					}
					// Reads each column caption and the selected row's cell at the same index, so
					// the row needs at least as many subitems as the list has columns.
					int columnIndex = 0;
					if (0 < listView.Columns.Count)
					{
						do
						{
							headers[columnIndex] = listView.Columns[columnIndex].Text;
							values[columnIndex] = listView.Items[selectedIndex].SubItems[columnIndex].Text;
							columnIndex++;
						}
						while (columnIndex < listView.Columns.Count);
					}
					position = 0;
					if (0 < listView.Columns.Count)
					{
						do
						{
							// Lines after the first are separated by CRLF. Example: columns
							// "Number" and "Status" with values "1001" and "Paid" give "Number:
							// 1001\r\nStatus:  Paid".
							if (toolTipText != "")
							{
								toolTipText += "\r\n";
							}
							toolTipText = string.Concat(new string[]
							{
								toolTipText,
								headers[(int)position],
								":  ",
								values[(int)position]
							});
							position += 1;
						}
						while (position < listView.Columns.Count);
					}
				}
				// The tooltip object is replaced only when its text changes. The old one is
				// disposed and a new one is created with a 20000 ms ReshowDelay; an empty string
				// clears the tooltip. Comparing first avoids rebuilding the tooltip on repeated
				// calls with the same selection.
				ToolTip currentToolTip = toolTipListView;
				if (!(currentToolTip.GetToolTip(listView) == toolTipText))
				{
					currentToolTip = toolTipListView;
					if (currentToolTip != null)
					{
						currentToolTip.Dispose();
					}
					ToolTip newToolTip = new ToolTip();
					toolTipListView = newToolTip;
					newToolTip.ReshowDelay = 20000;
					currentToolTip = toolTipListView;
					currentToolTip.SetToolTip(listView, toolTipText);
				}
			}
		}
		/// <summary>
		/// Compares the combo box text with the three entries of strShowToolTipListView; entries 0,
		/// 1 and 2 give modes 0, 1 and 2, and any other text falls back to mode 0. The mode is then
		/// copied to the other forms.
		/// </summary>
		private void SetShowToolTipListView()
		{
			if (this.toolStripComboBoxShowToolTipListView.Text == this.strShowToolTipListView[0])
			{
				showToolTipListView = 0;
			}
			else
			{
				if (this.toolStripComboBoxShowToolTipListView.Text == this.strShowToolTipListView[1])
				{
					showToolTipListView = 1;
				}
				else
				{
					if (this.toolStripComboBoxShowToolTipListView.Text == this.strShowToolTipListView[2])
					{
						showToolTipListView = 2;
					}
					else
					{
						showToolTipListView = 0;
					}
				}
			}

			// Each form holds its own showToolTipListView value, so a form that is not listed here
			// does not receive the new mode.
			SettingsForm.showToolTipListView = showToolTipListView;
			PrintForm.showToolTipListView = showToolTipListView;
			CompanyForm.showToolTipListView = showToolTipListView;
			ApplicationFilesForm.showToolTipListView = showToolTipListView;
			LoginBoxForm.showToolTipListView = showToolTipListView;
			PasswordForm.showToolTipListView = showToolTipListView;
			BillForm.showToolTipListView = showToolTipListView;
			PrintBillForm.showToolTipListView = showToolTipListView;
			ListPostsForm.showToolTipListView = showToolTipListView;
			CreditAgreementForm.showToolTipListView = showToolTipListView;
			VerificationTemplateForm.showToolTipListView = showToolTipListView;
			AccountsForm.showToolTipListView = showToolTipListView;
			VerificationForm.showToolTipListView = showToolTipListView;
			VerificationListForm.showToolTipListView = showToolTipListView;
			VerificationExportForm.showToolTipListView = showToolTipListView;
			AdvancedSearchAgreementForm.showToolTipListView = showToolTipListView;
			SearchResultsForm.showToolTipListView = showToolTipListView;
			BillDivideForm.showToolTipListView = showToolTipListView;
			CommentsForm.showToolTipListView = showToolTipListView;
			BillMergeForm.showToolTipListView = showToolTipListView;
			CustomerTransactionForm.showToolTipListView = showToolTipListView;
			CustomerSearchForm.showToolTipListView = showToolTipListView;
			UserSettingsForm.showToolTipListView = showToolTipListView;
			ServerSelectionForm.showToolTipListView = showToolTipListView;
			ChangeBillDateForm.showToolTipListView = showToolTipListView;
			ChangeAgreementDateForm.showToolTipListView = showToolTipListView;
			ChangeBillPostForm.showToolTipListView = showToolTipListView;
			AboutForm.showToolTipListView = showToolTipListView;
			TemplateSearchForm.showToolTipListView = showToolTipListView;
			OCRSettingsForm.showToolTipListView = showToolTipListView;
			ExportListOrderAgreementForm.showToolTipListView = showToolTipListView;
			ExportListOrderServiceForm.showToolTipListView = showToolTipListView;
			ExportListOrderFeeForm.showToolTipListView = showToolTipListView;
			ExportListTemplateAgreementForm.showToolTipListView = showToolTipListView;
			ExportListTemplateServiceForm.showToolTipListView = showToolTipListView;
			ExportListTemplateFeeForm.showToolTipListView = showToolTipListView;
			ExportListBillForm.showToolTipListView = showToolTipListView;
			ExportListBillRemindForm.showToolTipListView = showToolTipListView;
			ExportListCreditBillForm.showToolTipListView = showToolTipListView;
			ExportListCustomerForm.showToolTipListView = showToolTipListView;
			ExportListPaymentForm.showToolTipListView = showToolTipListView;
			ExportListOcrForm.showToolTipListView = showToolTipListView;
			CampaignForm.showToolTipListView = showToolTipListView;
			SupplierForm.showToolTipListView = showToolTipListView;
			DatabaseEditForm.showToolTipListView = showToolTipListView;
			ExportListForm.showToolTipListView = showToolTipListView;
			CustomerGroupForm.showToolTipListView = showToolTipListView;
			CustomerGroupAddForm.showToolTipListView = showToolTipListView;
			CancelConfirmAgreementForm.showToolTipListView = showToolTipListView;
			OrderAgreementInfoForm.showToolTipListView = showToolTipListView;
			NoteForm.showToolTipListView = showToolTipListView;
			LogEntryForm.showToolTipListView = showToolTipListView;
			LogListForm.showToolTipListView = showToolTipListView;
			NoteFollowUpForm.showToolTipListView = showToolTipListView;
			StatisticsMainForm.showToolTipListView = showToolTipListView;
			NoteFollowUpQueryForm.showToolTipListView = showToolTipListView;
			BillSearchForm.showToolTipListView = showToolTipListView;
			DatabaseRowInfoForm.showToolTipListView = showToolTipListView;
			MassUpdateColumnForm.showToolTipListView = showToolTipListView;
			MassUpdateDateForm.showToolTipListView = showToolTipListView;
			MassUpdateBooleanForm.showToolTipListView = showToolTipListView;
			MassUpdateStringForm.showToolTipListView = showToolTipListView;
			FileLinkForm.showToolTipListView = showToolTipListView;
			AddPaymentForm.showToolTipListView = showToolTipListView;
			AddNoteForm.showToolTipListView = showToolTipListView;
			LogTransactionForm.showToolTipListView = showToolTipListView;
			LogErrorForm.showToolTipListView = showToolTipListView;
			DatabaseBackupForm.showToolTipListView = showToolTipListView;
			BackupFilesForm.showToolTipListView = showToolTipListView;
			VerificationYearForm.showToolTipListView = showToolTipListView;
			EmailListForm.showToolTipListView = showToolTipListView;
			EmailAddForm.showToolTipListView = showToolTipListView;
			HistoryForm.showToolTipListView = showToolTipListView;
			PaymentInfoForm.showToolTipListView = showToolTipListView;
			DocumentAddForm.showToolTipListView = showToolTipListView;
			PaymentSearchForm.showToolTipListView = showToolTipListView;
			DocumentSearchForm.showToolTipListView = showToolTipListView;
			PaymentsVerifyForm.showToolTipListView = showToolTipListView;
			TicketSearchForm.showToolTipListView = showToolTipListView;
			BillCreditForm.showToolTipListView = showToolTipListView;
			StatisticsDataForm.showToolTipListView = showToolTipListView;
			SumFromListForm.showToolTipListView = showToolTipListView;
			LoggedInUsersForm.showToolTipListView = showToolTipListView;
			MassCreditBillForm.showToolTipListView = showToolTipListView;
		}
		/// <summary>
		/// Opens PrintBillForm and loads every row of the current tab's list into its print list.
		/// Each row supplies subitems 0 and 1 plus two subitems that depend on the tab, and the
		/// form's document type is set to match the tab.
		/// </summary>
		private void toolStripMenuItemPrintDocuments_Click(object sender, System.EventArgs e)
		{
			MakeFormVisible(PrintBillForm);
			this.PrintBillForm.Refresh();
			currentAction = Form1.Action.PrintBill;
			// The tab is read before ProcessStart, and each return after ProcessStart is preceded
			// by ProcessStop.
			Form1.TabPage iD = this.GetCurrentTab();
			this.ProcessStart();
			ListView listView;
			short subItemNumber;
			string selectString;
			short subItemNumberStandard;
			// Per-tab settings: Bill reads subitems 3 and 4, BillRemind reads 6 and 7, and the
			// other supported tabs read 2 and 3. The document type entries used are 0 for Bill, 1
			// for BillRemind, 2 for CreditBill, 3 for CancelConfirm, 5 for Document, 6 for
			// AgreementDocument and 7 for Offer.
			if (iD == Form1.TabPage.Bill)
			{
				listView = this.listViewBill;
				subItemNumber = 3;
				subItemNumberStandard = 4;
				selectString = this.PrintBillForm.strDocumentType[0];
			}
			else
			{
				if (iD == Form1.TabPage.BillRemind)
				{
					listView = this.listViewBillRemind;
					subItemNumber = 6;
					subItemNumberStandard = 7;
					selectString = this.PrintBillForm.strDocumentType[1];
				}
				else
				{
					if (iD == Form1.TabPage.CreditBill)
					{
						listView = this.listViewCreditBill;
						subItemNumber = 2;
						subItemNumberStandard = 3;
						selectString = this.PrintBillForm.strDocumentType[2];
					}
					else
					{
						if (iD == Form1.TabPage.CancelConfirm)
						{
							listView = this.listViewCancelConfirm;
							subItemNumber = 2;
							subItemNumberStandard = 3;
							selectString = this.PrintBillForm.strDocumentType[3];
						}
						else
						{
							if (iD == Form1.TabPage.AgreementDocument)
							{
								listView = this.listViewAgreementDocument;
								subItemNumber = 2;
								subItemNumberStandard = 3;
								selectString = this.PrintBillForm.strDocumentType[6];
							}
							else
							{
								if (iD == Form1.TabPage.Document)
								{
									listView = this.listViewDocument;
									subItemNumber = 2;
									subItemNumberStandard = 3;
									selectString = this.PrintBillForm.strDocumentType[5];
								}
								else
								{
									// Any tab not listed above ends the process without printing
									// anything.
									if (iD != Form1.TabPage.Offer)
									{
										this.ProcessStop();
										return;
									}
									listView = this.listViewOffer;
									subItemNumber = 2;
									subItemNumberStandard = 3;
									selectString = this.PrintBillForm.strDocumentType[7];
								}
							}
						}
					}
				}
			}
			// An empty list returns before ClearPrintList, so PrintBillForm stays visible with
			// whatever print list it held before.
			if (listView.Items.Count == 0)
			{
				this.ProcessStop();
				return;
			}
			// The list is cleared before rows are added, so repeated use does not pile up rows
			// from earlier runs.
			this.PrintBillForm.ClearPrintList();
			this.PrintBillForm.comboBoxDocumentType.Text = selectString;
			int index = 0;
			if (0 < listView.Items.Count)
			{
				do
				{
					// Example for the Bill tab: a row with subitems "A", "B", "C", "D", "E" passes
					// "A", "B", "D" and "E".
					this.PrintBillForm.AddItemToList(listView.Items[index].SubItems[0].Text, listView.Items[index].SubItems[1].Text, listView.Items[index].SubItems[(int)subItemNumber].Text, listView.Items[index].SubItems[(int)subItemNumberStandard].Text);
					index++;
				}
				while (index < listView.Items.Count);
			}
			string separator = "-";
			// The company box is first set to the "all" entry, written between dashes. If the box
			// does not accept that text and ends up empty, the first company after the blank entry is selected instead.
			this.PrintBillForm.comboBoxCompany.Text = separator + this.strStandard_All + separator;
			if (this.PrintBillForm.comboBoxCompany.Text == "" && this.PrintBillForm.comboBoxCompany.Items.Count > 1)
			{
				this.PrintBillForm.comboBoxCompany.SelectedItem = this.PrintBillForm.comboBoxCompany.Items[1];
			}
			// UpdateForm runs after the list, the document type and the company have all been set.
			this.PrintBillForm.UpdateForm();
			this.ProcessStop();
		}
		/// <summary>
		/// Prints the one record selected on the current tab. It first checks that the tab's
		/// current id is not empty and shows a message if it is. It then queries that record's
		/// number, date, customer number and customer name and adds a single line to PrintBillForm.
		/// </summary>
		private void ToolStripMenuItemPrintCurrent_Click(object sender, System.EventArgs e)
		{
			Form1.TabPage iD = this.GetCurrentTab();
			// Each supported tab has its own current-id field, and an empty string means nothing
			// is selected. Tabs outside this list pass the check and are stopped in the tab branch
			// below.
			if ((iD == Form1.TabPage.Bill && this.currentBill == "") || (iD == Form1.TabPage.BillRemind && this.currentBillRemind == "") || (iD == Form1.TabPage.CreditBill && this.currentCreditBill == "") || (iD == Form1.TabPage.CancelConfirm && this.currentCancelConfirm == "") || (iD == Form1.TabPage.AgreementDocument && this.currentAgreement == "") || (iD == Form1.TabPage.Document && this.currentDocument == "") || (iD == Form1.TabPage.Offer && this.currentOffer == ""))
			{
				string message;
				// The message depends on the selectedLanguage code "en", "no", "de" or "fi"; any
				// other code, including null, gets the final message.
				if (this.selectedLanguage == "en")
				{
					message = "An object must be selected.";
				}
				else
				{
					if (this.selectedLanguage == "no")
					{
						message = "Et objekt må velges.";
					}
					else
					{
						if (this.selectedLanguage == "de")
						{
							message = "Et objekt skal vælges.";
						}
						else
						{
							if (this.selectedLanguage == "fi")
							{
								message = "Kohde on valittava.";
							}
							else
							{
								message = "Ett objekt måste vara valt.";
							}
						}
					}
				}
				MessageBox.Show(message, this.GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				MakeFormVisible(PrintBillForm);
				this.PrintBillForm.Refresh();
				currentAction = Form1.Action.PrintBill;
				this.ProcessStart();
				string queryString;
				string selectString;
				string numberColumn;
				string dateColumn;
				string idValue;
				// Each branch supplies a query with an @ID parameter, the id field to bind, and
				// the names of the number and date columns. The tables name these columns
				// differently: BillNumber/BillDate, Number/BillDate or Number/Date.
				if (iD == Form1.TabPage.Bill)
				{
					queryString = "SELECT Bill.BillNumber,Bill.BillDate,Customer.CustomerNumber,Customer.Name FROM Bill,Customer WHERE Bill.CustomerID = Customer.CustomerID AND Bill.BillID = @ID";
					idValue = this.currentBill;
					dateColumn = "BillDate";
					numberColumn = "BillNumber";
					selectString = this.PrintBillForm.strDocumentType[0];
				}
				else
				{
					if (iD == Form1.TabPage.BillRemind)
					{
						queryString = "SELECT BillRemind.Number,BillRemind.BillDate,Customer.CustomerNumber,Customer.Name FROM BillRemind, Bill, Customer WHERE BillRemind.BillID = Bill.BillID AND Bill.CustomerID = Customer.CustomerID AND BillRemind.BillRemindID = @ID";
						idValue = this.currentBillRemind;
						dateColumn = "BillDate";
						numberColumn = "Number";
						selectString = this.PrintBillForm.strDocumentType[1];
					}
					else
					{
						if (iD == Form1.TabPage.CreditBill)
						{
							queryString = "SELECT CreditBill.BillNumber,CreditBill.BillDate,Customer.CustomerNumber,Customer.Name FROM CreditBill,Customer WHERE CreditBill.CustomerID = Customer.CustomerID AND CreditBill.CreditBillID = @ID";
							idValue = this.currentCreditBill;
							dateColumn = "BillDate";
							numberColumn = "BillNumber";
							selectString = this.PrintBillForm.strDocumentType[2];
						}
						else
						{
							if (iD == Form1.TabPage.CancelConfirm)
							{
								queryString = "SELECT DocumentCancel.Number,DocumentCancel.Date,Customer.CustomerNumber,Customer.Name FROM DocumentCancel,Customer WHERE DocumentCancel.CustomerID = Customer.CustomerID AND DocumentCancel.DocumentCancelID = @ID";
								idValue = this.currentCancelConfirm;
								dateColumn = "Date";
								numberColumn = "Number";
								selectString = this.PrintBillForm.strDocumentType[3];
							}
							else
							{
								if (iD == Form1.TabPage.AgreementDocument)
								{
									queryString = "SELECT DocumentAgreement.Number,DocumentAgreement.Date,Customer.CustomerNumber,Customer.Name FROM DocumentAgreement,Customer WHERE DocumentAgreement.CustomerID = Customer.CustomerID AND DocumentAgreement.DocumentAgreementID = @ID";
									idValue = this.currentAgreement;
									dateColumn = "Date";
									numberColumn = "Number";
									selectString = this.PrintBillForm.strDocumentType[6];
								}
								else
								{
									if (iD == Form1.TabPage.Document)
									{
										queryString = "SELECT DocumentCustomer.Number,DocumentCustomer.Date,Customer.CustomerNumber,Customer.Name FROM DocumentCustomer,Customer WHERE DocumentCustomer.CustomerID = Customer.CustomerID AND DocumentCustomer.DocumentCustomerID = @ID";
										idValue = this.currentDocument;
										dateColumn = "Date";
										numberColumn = "Number";
										selectString = this.PrintBillForm.strDocumentType[5];
									}
									else
									{
										if (iD != Form1.TabPage.Offer)
										{
											this.ProcessStop();
											return;
										}
										queryString = "SELECT Offer.Number,Offer.Date,Customer.CustomerNumber,Customer.Name FROM Offer,Customer WHERE Offer.CustomerID = Customer.CustomerID AND Offer.OfferID = @ID";
										idValue = this.currentOffer;
										dateColumn = "Date";
										numberColumn = "Number";
										selectString = this.PrintBillForm.strDocumentType[7];
									}
								}
							}
						}
					}
				}
				this.PrintBillForm.ClearPrintList();
				this.PrintBillForm.comboBoxDocumentType.Text = selectString;
				SqlConnection databaseConnection = this.ConnectToDatabase(this.databaseConnection2);
				try
				{
					SqlCommand sqlCommand = new SqlCommand();
					sqlCommand.Connection = databaseConnection;
					sqlCommand.CommandType = System.Data.CommandType.Text;
					sqlCommand.CommandText = string.Format(queryString, this.Name);
					// The id is bound as a parameter rather than written into the query text, and
					// a null id is sent as DBNull.
					sqlCommand.Parameters.AddWithValue("@ID", (object)idValue ?? DBNull.Value);
					databaseConnection.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					// Only the first row is read. With no row nothing is added, and the form is
					// still updated with an empty list.
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
						// The date goes through its string form and Convert.ToDateTime, so parsing
						// uses the current culture; it is then reformatted with ToShortDateString.
						DateTime dateTime = System.Convert.ToDateTime(sqlDataReader[dateColumn].ToString());
						this.PrintBillForm.AddItemToList(sqlDataReader[numberColumn].ToString(), dateTime.ToShortDateString(), sqlDataReader["CustomerNumber"].ToString(), sqlDataReader["Name"].ToString());
					}
				}
				catch (SqlException ex)
				{
					// A SQL error is reported and the method returns; the finally block still
					// closes the connection.
					this.SqlExceptionError(ex);
					return;
				}
				finally
				{
					// Runs after success and after the SqlException path alike.
					databaseConnection.Close();
				}
				string separator = "-";
				this.PrintBillForm.comboBoxCompany.Text = separator + this.strStandard_All + separator;
				// Unlike the list-printing handler, this one also selects the only entry when the
				// company box holds exactly one item and no text.
				if (this.PrintBillForm.comboBoxCompany.Text == "" && this.PrintBillForm.comboBoxCompany.Items.Count > 1)
				{
					this.PrintBillForm.comboBoxCompany.SelectedItem = this.PrintBillForm.comboBoxCompany.Items[1];
				}
				else
				{
					if (this.PrintBillForm.comboBoxCompany.Text == "" && this.PrintBillForm.comboBoxCompany.Items.Count > 0)
					{
						this.PrintBillForm.comboBoxCompany.SelectedItem = this.PrintBillForm.comboBoxCompany.Items[0];
					}
				}
				this.PrintBillForm.UpdateForm();
				this.ProcessStop();
			}
		}

		private void tabControlMain_Selecting(object sender, System.Windows.Forms.TabControlCancelEventArgs e)
		{
		}
		/// <summary>
		/// Updates the menus and search controls after a tab change. The current-item menu, the
		/// history items and the search box are enabled only when a user is logged in and the tab
		/// is not Start.
		/// </summary>
		private void SelectedTabPageChanged()
		{
			this.WaitFormHide();
			Form1.TabPage iD = this.GetCurrentTab();
			if (iD != Form1.TabPage.Start && Module1.g_loggedIn == true)
			{
				this.toolStripMenuItemCurrent.Enabled = true;
				this.ToolStripMenuItemHistory.Visible = true;
				this.toolStripMenuItemShortHistory.Visible = true;
				this.comboBoxSearch.Enabled = true;
				// When enabled, ValidateButtonSearch decides the search button's state; in the
				// other branch the button is disabled directly.
				this.ValidateButtonSearch();
			}
			else
			{
				this.toolStripMenuItemCurrent.Enabled = false;
				this.ToolStripMenuItemHistory.Visible = false;
				this.toolStripMenuItemShortHistory.Visible = false;
				this.comboBoxSearch.Enabled = false;
				this.buttonSearch.Enabled = false;
			}
			// Print-current and separator24 show for Bill, BillRemind, CreditBill, CancelConfirm,
			// AgreementDocument, Document and Offer, the tabs the print-current handler supports.
			// Current files shows for those tabs plus Customer. The ticket item and separator27
			// show for Customer, TemplateAgreement, TemplateFee, OrderService, OrderAgreement,
			// Bill, BillRemind, CreditBill, Payment and Offer. Text-document creation and
			// separator25 show for every handled tab except CustomerList and Ocr. Unlisted tabs
			// hide all seven.
			if (iD == Form1.TabPage.Customer)
			{
				this.ToolStripMenuItemPrintCurrent.Visible = false;
				this.ToolStripMenuItemCurrentFiles.Visible = true;
				this.toolStripSeparator24.Visible = false;
				this.toolStripSeparator25.Visible = true;
				this.ToolStripMenuItemTextDocumentCreate.Visible = true;
				this.toolStripSeparator27.Visible = true;
				this.toolStripMenuItemCurrentTicket.Visible = true;
			}
			else
			{
				if (iD == Form1.TabPage.CustomerList)
				{
					this.ToolStripMenuItemPrintCurrent.Visible = false;
					this.ToolStripMenuItemCurrentFiles.Visible = false;
					this.toolStripSeparator24.Visible = false;
					this.toolStripSeparator25.Visible = false;
					this.ToolStripMenuItemTextDocumentCreate.Visible = false;
					this.toolStripSeparator27.Visible = false;
					this.toolStripMenuItemCurrentTicket.Visible = false;
				}
				else
				{
					if (iD == Form1.TabPage.TemplateService)
					{
						this.ToolStripMenuItemPrintCurrent.Visible = false;
						this.ToolStripMenuItemCurrentFiles.Visible = false;
						this.toolStripSeparator24.Visible = false;
						this.toolStripSeparator25.Visible = true;
						this.ToolStripMenuItemTextDocumentCreate.Visible = true;
						this.toolStripSeparator27.Visible = false;
						this.toolStripMenuItemCurrentTicket.Visible = false;
					}
					else
					{
						if (iD == Form1.TabPage.TemplateAgreement)
						{
							this.ToolStripMenuItemPrintCurrent.Visible = false;
							this.ToolStripMenuItemCurrentFiles.Visible = false;
							this.toolStripSeparator24.Visible = false;
							this.toolStripSeparator25.Visible = true;
							this.ToolStripMenuItemTextDocumentCreate.Visible = true;
							this.toolStripSeparator27.Visible = true;
							this.toolStripMenuItemCurrentTicket.Visible = true;
						}
						else
						{
							if (iD == Form1.TabPage.TemplateFee)
							{
								this.ToolStripMenuItemPrintCurrent.Visible = false;
								this.ToolStripMenuItemCurrentFiles.Visible = false;
								this.toolStripSeparator24.Visible = false;
								this.toolStripSeparator25.Visible = true;
								this.ToolStripMenuItemTextDocumentCreate.Visible = true;
								this.toolStripSeparator27.Visible = true;
								this.toolStripMenuItemCurrentTicket.Visible = true;
							}
							else
							{
								if (iD == Form1.TabPage.OrderService)
								{
									this.ToolStripMenuItemPrintCurrent.Visible = false;
									this.ToolStripMenuItemCurrentFiles.Visible = false;
									this.toolStripSeparator24.Visible = false;
									this.toolStripSeparator25.Visible = true;
									this.ToolStripMenuItemTextDocumentCreate.Visible = true;
									this.toolStripSeparator27.Visible = true;
									this.toolStripMenuItemCurrentTicket.Visible = true;
								}
								else
								{
									if (iD == Form1.TabPage.OrderAgreement)
									{
										this.ToolStripMenuItemPrintCurrent.Visible = false;
										this.ToolStripMenuItemCurrentFiles.Visible = false;
										this.toolStripSeparator24.Visible = false;
										this.toolStripSeparator25.Visible = true;
										this.ToolStripMenuItemTextDocumentCreate.Visible = true;
										this.toolStripSeparator27.Visible = true;
										this.toolStripMenuItemCurrentTicket.Visible = true;
									}
									else
									{
										if (iD == Form1.TabPage.Ticket)
										{
											this.ToolStripMenuItemPrintCurrent.Visible = false;
											this.ToolStripMenuItemCurrentFiles.Visible = false;
											this.toolStripSeparator24.Visible = false;
											this.toolStripSeparator25.Visible = true;
											this.ToolStripMenuItemTextDocumentCreate.Visible = true;
											this.toolStripSeparator27.Visible = false;
											this.toolStripMenuItemCurrentTicket.Visible = false;
										}
										else
										{
											if (iD == Form1.TabPage.Bill)
											{
												this.ToolStripMenuItemPrintCurrent.Visible = true;
												this.ToolStripMenuItemCurrentFiles.Visible = true;
												this.toolStripSeparator24.Visible = true;
												this.toolStripSeparator25.Visible = true;
												this.ToolStripMenuItemTextDocumentCreate.Visible = true;
												this.toolStripSeparator27.Visible = true;
												this.toolStripMenuItemCurrentTicket.Visible = true;
											}
											else
											{
												if (iD == Form1.TabPage.BillRemind)
												{
													this.ToolStripMenuItemPrintCurrent.Visible = true;
													this.ToolStripMenuItemCurrentFiles.Visible = true;
													this.toolStripSeparator24.Visible = true;
													this.toolStripSeparator25.Visible = true;
													this.ToolStripMenuItemTextDocumentCreate.Visible = true;
													this.toolStripSeparator27.Visible = true;
													this.toolStripMenuItemCurrentTicket.Visible = true;
												}
												else
												{
													if (iD == Form1.TabPage.CreditBill)
													{
														this.ToolStripMenuItemPrintCurrent.Visible = true;
														this.ToolStripMenuItemCurrentFiles.Visible = true;
														this.toolStripSeparator24.Visible = true;
														this.toolStripSeparator25.Visible = true;
														this.ToolStripMenuItemTextDocumentCreate.Visible = true;
														this.toolStripSeparator27.Visible = true;
														this.toolStripMenuItemCurrentTicket.Visible = true;
													}
													else
													{
														if (iD == Form1.TabPage.CancelConfirm)
														{
															this.ToolStripMenuItemPrintCurrent.Visible = true;
															this.ToolStripMenuItemCurrentFiles.Visible = true;
															this.toolStripSeparator24.Visible = true;
															this.toolStripSeparator25.Visible = true;
															this.ToolStripMenuItemTextDocumentCreate.Visible = true;
															this.toolStripSeparator27.Visible = false;
															this.toolStripMenuItemCurrentTicket.Visible = false;
														}
														else
														{
															if (iD == Form1.TabPage.AgreementDocument)
															{
																this.ToolStripMenuItemPrintCurrent.Visible = true;
																this.ToolStripMenuItemCurrentFiles.Visible = true;
																this.toolStripSeparator24.Visible = true;
																this.toolStripSeparator25.Visible = true;
																this.ToolStripMenuItemTextDocumentCreate.Visible = true;
																this.toolStripSeparator27.Visible = false;
																this.toolStripMenuItemCurrentTicket.Visible = false;
															}
															else
															{
																if (iD == Form1.TabPage.Document)
																{
																	this.ToolStripMenuItemPrintCurrent.Visible = true;
																	this.ToolStripMenuItemCurrentFiles.Visible = true;
																	this.toolStripSeparator24.Visible = true;
																	this.toolStripSeparator25.Visible = true;
																	this.ToolStripMenuItemTextDocumentCreate.Visible = true;
																	this.toolStripSeparator27.Visible = false;
																	this.toolStripMenuItemCurrentTicket.Visible = false;
																}
																else
																{
																	if (iD == Form1.TabPage.Payment)
																	{
																		this.ToolStripMenuItemPrintCurrent.Visible = false;
																		this.ToolStripMenuItemCurrentFiles.Visible = false;
																		this.toolStripSeparator24.Visible = false;
																		this.toolStripSeparator25.Visible = true;
																		this.ToolStripMenuItemTextDocumentCreate.Visible = true;
																		this.toolStripSeparator27.Visible = true;
																		this.toolStripMenuItemCurrentTicket.Visible = true;
																	}
																	else
																	{
																		if (iD == Form1.TabPage.Ocr)
																		{
																			this.ToolStripMenuItemPrintCurrent.Visible = false;
																			this.ToolStripMenuItemCurrentFiles.Visible = false;
																			this.toolStripSeparator24.Visible = false;
																			this.toolStripSeparator25.Visible = false;
																			this.ToolStripMenuItemTextDocumentCreate.Visible = false;
																			this.toolStripSeparator27.Visible = false;
																			this.toolStripMenuItemCurrentTicket.Visible = false;
																		}
																		else
																		{
																			if (iD == Form1.TabPage.Offer)
																			{
																				this.ToolStripMenuItemPrintCurrent.Visible = true;
																				this.ToolStripMenuItemCurrentFiles.Visible = true;
																				this.toolStripSeparator24.Visible = true;
																				this.toolStripSeparator25.Visible = true;
																				this.ToolStripMenuItemTextDocumentCreate.Visible = true;
																				this.toolStripSeparator27.Visible = true;
																				this.toolStripMenuItemCurrentTicket.Visible = true;
																			}
																			else
																			{
																				this.ToolStripMenuItemPrintCurrent.Visible = false;
																				this.ToolStripMenuItemCurrentFiles.Visible = false;
																				this.toolStripSeparator24.Visible = false;
																				this.toolStripSeparator25.Visible = false;
																				this.ToolStripMenuItemTextDocumentCreate.Visible = false;
																				this.toolStripSeparator27.Visible = false;
																				this.toolStripMenuItemCurrentTicket.Visible = false;
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// Called on every tab change, after the enabled and visible states above have been
			// set.
			this.ValidateCurrentViewMenuItems();
		}
		/// <summary>
		/// U1 marshals the return value as a single byte when the method is used across interop;
		/// managed callers are unaffected. The method reads a length-prefixed string from SU_DB.bin
		/// in binDirectory and returns true only if that string equals "11". A missing or
		/// unreadable file gives false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool StartInitialSetup()
		{
			FileStream fileStream = null;
			string content = "";
			try
			{
				// binDirectory is joined to the file name by plain concatenation, so it must end
				// with a path separator.
				fileStream = new FileStream(this.binDirectory + "SU_DB.bin", FileMode.Open, FileAccess.Read);
				// ReadString expects the length-prefixed format that BinaryWriter.Write(string)
				// produces. Other content yields different text or throws, and any exception is
				// swallowed below.
				content = new BinaryReader(fileStream).ReadString();
				fileStream.Close();
			}
			catch (Exception)
			{
			}
			finally
			{
				// Closing a second time does no harm after success. If the constructor failed,
				// fileStream is still null and the resulting exception is swallowed here.
				try
				{
					fileStream.Close();
				}
				catch (Exception)
				{
				}
			}
			// Any failure above leaves content empty, so the result is false.
			return content == "11";
		}
	}
}
