/*
 * Builds the customer overview list of active, billed bills for the current customer, with one row
 * per bill and a SUMMA row per currency. Activating a row opens that bill, or all billed bills in
 * that currency. GetCustomerOverview reads the bills, queries a reminder count for each one, adds
 * its amounts into per-currency slots and writes rows through CustomerOverviewAddItem.
 * SelectBillFromOverView later reads the same columns back to build its filter. The rest of the
 * code enables menu items by selection and license type, sets sleep mode from the count of unsent
 * emails, handles the bill-remind fee lists and their sorting, drives the status-bar progress
 * display, and runs a send-now email command that polls a background worker for its count.
 */
using System;
using CommonFunctions;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Threading;
using System.IO.Compression;


namespace Ekonomi
{
	public partial class Form1 : System.Windows.Forms.Form
	{

		/// <summary>
		/// Refills listViewCustomerOverview from the database. It runs one query for the bill list
		/// and then one reminder-count query per bill on the same connection, opening and closing
		/// it each time. Bill rows are added in reading order, followed by the SUMMA rows.
		/// </summary>
		private void GetCustomerOverview()
		{
			listViewCustomerOverview.Enabled = true;
			listViewCustomerOverview.Items.Clear();
			
			// The four arrays are parallel and indexed by reading order. An empty string marks an
			// unused slot.
			string[] billID = new string[100];
			string[] currency2 = new string[100];
			string[] billDate = new string[100];
			string[] billNumber = new string[100];
			
			// Every slot starts as "" because the per-bill loop below stops at the first bill id
			// equal to "".
			int resetIndex = 0;
			do
			{
				billID[resetIndex] = "";
				currency2[resetIndex] = "";
				billDate[resetIndex] = "";
				billNumber[resetIndex] = "";
				
				resetIndex = resetIndex + 1;
			} while (resetIndex < 100);
			
			
			// This connection is reused by the reminder queries in the per-bill loop. Each query
			// opens it, and the matching finally closes it again.
			SqlConnection conn = new SqlConnection();
			conn = ConnectToDatabase(databaseConnection2);
									
			int billIDIndex = 0;
			
			try
			{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = conn;
				cmd.CommandType = CommandType.Text;
						
				string queryString;
				
					
				queryString = "SELECT BillID,BillNumber,BillDate,Currency FROM Bill WHERE CustomerID = @CustomerID AND Active = 'True' AND Billed = 'True'";
				cmd.Parameters.AddWithValue("@CustomerID", currentCustomer ?? "");
				
				// The query text has no {0} placeholder, so Format returns it unchanged and
				// this.Name is not used.
				cmd.CommandText = string.Format( @queryString, this.Name);
				conn.Open();
						
				SqlDataReader reader;
				reader = cmd.ExecuteReader();
				
				if (reader.HasRows == true)
				{
					while (reader.Read())
					{
		
						TempText(billIDIndex + ": " + reader["BillID"].ToString());

						billID[billIDIndex] = reader["BillID"].ToString();
						currency2[billIDIndex] = reader["Currency"].ToString();
						// The date goes through a string and is shortened to the current culture's
						// short date. SelectBillFromOverView parses this column back with
						// Convert.ToDateTime.
						DateTime tempDate = Convert.ToDateTime(reader["BillDate"].ToString());
						billDate[billIDIndex] = tempDate.ToShortDateString();
						billNumber[billIDIndex] = reader["BillNumber"].ToString();
						
						billIDIndex = billIDIndex + 1;
												
						// The arrays grow by 20 once only one free slot is left, so a slot always
						// remains after the last row. For example, with length 100, the 99th row
						// makes billIDIndex 99, and 101 > 100 triggers the growth.
						if ((billIDIndex + 2) > billID.Length)
						{
							
							billID = IncreaseStringArray(billID, 20);
							currency2 = IncreaseStringArray(currency2, 20);
							billDate = IncreaseStringArray(billDate, 20);
							billNumber = IncreaseStringArray(billNumber, 20);
	
						} // re size	
						
					}
				}
			}
			catch(SqlException se)
			{
				// On a database error the method returns before any row is added, so the list
				// stays empty.
				SqlExceptionError(se);
				return;
			}
			finally
			{
				conn.Close();
			}
			
			
			
			// There are 300 currency slots. The same index selects one currency's values in all
			// eleven arrays, and "" in currency2Array marks a free slot.
			string[] currency2Array = new string[300];
			double[] totalVatArray = new double[300];
			double[] totalExclArray = new double[300];
			double[] totalInclPaidArray = new double[300];
			double[] totalInclArray = new double[300];
			int[] reminderCount = new int[300];
			double[] totalRemindInclArray = new double[300];
			double[] totalToBePaid = new double[300];
			double[] totalPaid = new double[300];
			double[] totalLeftToBePaid = new double[300];
			int[] numberOfBills = new Int32[300];
			int j = 0;
			
			if (0 < currency2Array.Length)
			{
				do
				{
					currency2Array[j] = "";
					totalVatArray[j] = 0;
					totalExclArray[j] = 0;
					totalInclPaidArray[j] = 0;
					totalInclArray[j] = 0;
					reminderCount[j] = 0;
					totalRemindInclArray[j] = 0;
					totalToBePaid[j] = 0;
					totalPaid[j] = 0;
					totalLeftToBePaid[j] = 0;
					numberOfBills[j] = 0;
					
					j = j + 1;
				} while (j < currency2Array.Length);
			}
						
			int i = 0;
			
			do 
			{
				
				// The first empty bill id ends the loop, so only the bills read above are
				// processed.
				if (billID[i] == "")
				{
					break;
				}
				
				// The indexes used below are 1 VAT, 2 excl, 3 incl, 13 to be paid, 16 credit, 17
				// paid and 18 reminder incl. The same indexes feed the totals and the row, so a
				// change to the layout must touch both.
				double[] tempArray = GetBillAmountArray(billID[i], -1);
				
				int tempReminderCount = 0;
				
				// -1 means no slot was found yet. The two searches below either set it or leave it
				// at -1.
				int tempIndex = -1;
				
				int tempIndex2 = 0;
				
				if (0 < currency2Array.Length)
				{
					// Looks for a slot that already holds this bill's currency and counts the bill
					// there.
					do
					{
						if (currency2Array[tempIndex2] == currency2[i])
						{
							
							tempIndex = tempIndex2;
							
							numberOfBills[tempIndex2] = numberOfBills[tempIndex2] + 1;
							
							break;
						}
						
						tempIndex2 = tempIndex2 + 1;
					} while (tempIndex2 < currency2Array.Length);
				}

				
				int tempIndex3 = 0;
				// When there is no match, the bill takes the first free slot. For bills in SEK,
				// EUR and SEK, slot 0 becomes SEK with 2 bills and slot 1 becomes EUR with 1 bill.
				if ((tempIndex < 0) && (0 < currency2Array.Length))
				{
					do
					{
						if (currency2Array[tempIndex3] == "")
						{
			
							currency2Array[tempIndex3] = currency2[i];
							
							tempIndex = tempIndex3;
							
							numberOfBills[tempIndex3] = numberOfBills[tempIndex3] + 1;
							
							break;
						}
						
					
						tempIndex3 = tempIndex3 + 1;
					} while (tempIndex3 < currency2Array.Length);
				}
					
				TempText("indexTotal: " + tempIndex);				
				try
				{
					SqlCommand cmd = new SqlCommand();
					cmd.Connection = conn;
					
					cmd.CommandType = CommandType.Text;
					
					string queryString;
					
				
					// Counts only reminders for this bill that are active, not terminated and
					// billed.
					queryString = "SELECT  COUNT (BillRemindID) AS 'COUNT' FROM BillRemind WHERE BillID = @BillID AND Active = 'True' AND Terminated = 'False' AND Billed = 'True'";
					cmd.Parameters.AddWithValue("@BillID", billID[i] ?? "");
					
					cmd.CommandText = string.Format( @queryString, this.Name);
					conn.Open();
				
					SqlDataReader reader;
					reader = cmd.ExecuteReader();
					
					if (reader.HasRows == true)
					{
						reader.Read();

						tempReminderCount = Convert.ToInt32(reader["COUNT"].ToString());
						
					}
				}
				catch(SqlException se)
				{
					SqlExceptionError(se);
					// Returning here leaves the rows already added for earlier bills in the list,
					// and no SUMMA rows are added.
					return;
				}
				finally
				{
					conn.Close();
				}
				
				// Each array position goes into the same total here as it does in the bill row
				// below, so the SUMMA columns line up with the bill columns.
				totalVatArray[tempIndex] = totalVatArray[tempIndex] + tempArray[2];
				totalExclArray[tempIndex] = totalExclArray[tempIndex] + tempArray[1];
				totalInclPaidArray[tempIndex] = totalInclPaidArray[tempIndex] + tempArray[3];
				totalInclArray[tempIndex] = totalInclArray[tempIndex] + tempArray[16];
				reminderCount[tempIndex] = reminderCount[tempIndex] + tempReminderCount;
				totalRemindInclArray[tempIndex] = totalRemindInclArray[tempIndex] + tempArray[18];
				
				// The to-be-paid amount is formatted by ConvertToPrice with its third argument
				// true and then parsed back. The totals and the left-to-pay value therefore use
				// that converted figure rather than the raw array value.
				double tempDouble2 = ConvertPriceFromStringToDouble(ConvertToPrice(currency2[i], tempArray[13].ToString(), true, false));
				totalToBePaid[tempIndex] = totalToBePaid[tempIndex] + tempDouble2;
				totalPaid[tempIndex] = totalPaid[tempIndex] + tempArray[17];
				
				// Left to pay is the converted to-be-paid amount minus paid. For example, 1250 to
				// be paid and 1000 paid gives 250.
				double tempDouble3 = tempDouble2 - tempArray[17];
				totalLeftToBePaid[tempIndex] = totalLeftToBePaid[tempIndex] + tempDouble3;
				
				
				// The argument order must match CustomerOverviewAddItem's parameters. Index 2
				// (excl) is passed as totalExcl and index 1 as totalVat, so the columns depend on
				// this order.
				CustomerOverviewAddItem(billDate[i], currency2[i], billNumber[i], ConvertToPrice(currency2[i], tempArray[2].ToString(), false, false), ConvertToPrice(currency2[i], tempArray[1].ToString(), false, false), ConvertToPrice(currency2[i], tempArray[3].ToString(), false, false), ConvertToPrice(currency2[i], tempArray[16].ToString(), false, false), tempReminderCount.ToString(), ConvertToPrice(currency2[i], tempArray[18].ToString(), false, false), ConvertToPrice(currency2[i], tempDouble2.ToString(), false, false), ConvertToPrice(currency2[i], tempArray[17].ToString(), false, false), ConvertToPrice(currency2[i], tempDouble3.ToString(), false, false));
				
				i = i + 1;
				
			} while (i < billID.Length);
						
			// The SUMMA rows come after all bill rows, one for each used slot, in the order the
			// currencies first appeared.
			int totalIndex = 0;
			if (0 < currency2Array.Length)
			{
				do
				{
					if (currency2Array[totalIndex] != "")
					{
						
						// The date column holds "SUMMA (n)" with the bill count and the number
						// column holds "-". SelectBillFromOverView recognises these rows by the
						// text "summa".
						CustomerOverviewAddItem("SUMMA (" + numberOfBills[totalIndex] + ")", currency2Array[totalIndex], "-", ConvertToPrice(currency2Array[totalIndex], totalVatArray[totalIndex].ToString(), false, false), ConvertToPrice(currency2Array[totalIndex], totalExclArray[totalIndex].ToString(), false, false), ConvertToPrice(currency2Array[totalIndex], totalInclPaidArray[totalIndex].ToString(), false, false), ConvertToPrice(currency2Array[totalIndex], totalInclArray[totalIndex].ToString(), true, false), reminderCount[totalIndex].ToString(), ConvertToPrice(currency2Array[totalIndex], totalRemindInclArray[totalIndex].ToString(), false, false), ConvertToPrice(currency2Array[totalIndex], totalToBePaid[totalIndex].ToString(), true, false), ConvertToPrice(currency2Array[totalIndex], totalPaid[totalIndex].ToString(), false, false), ConvertToPrice(currency2Array[totalIndex], totalLeftToBePaid[totalIndex].ToString(), true, false));
					}
					
					totalIndex = totalIndex + 1;
				} while (totalIndex < currency2Array.Length);
			}
			
			
			
			// Scrolls so that the last row, the final SUMMA row when any bill exists, is at the
			// top. Any error while setting TopItem is ignored.
			int index = ( listViewCustomerOverview.Items.Count - 1);
			if (index >= 0)
			{
				try
				{
					listViewCustomerOverview.TopItem = listViewCustomerOverview.Items[index];
				}
				catch(Exception)
				{
					
				}
			}
			
		}


		/// <summary>
		/// Adds one row: the date as the item text, then eleven subitems in parameter order.
		/// SubItems[1], the currency, and SubItems[2], the bill number, are read back by
		/// SelectBillFromOverView.
		/// </summary>
		private void CustomerOverviewAddItem(string date, string currency, string number, string totalExcl, string totalVat, string totalIncl, string totalCredit, string totalReminder, string totalRemindIncl, string totalToBePaid, string totalPaid, string totalLeftToPaid)
		{
			
			ListViewItem listViewItem = new ListViewItem();
			
			listViewItem.Text = date;			
			listViewItem.SubItems.Add(currency);
			listViewItem.SubItems.Add(number);
			listViewItem.SubItems.Add(totalExcl);
			listViewItem.SubItems.Add(totalVat);
			listViewItem.SubItems.Add(totalIncl);			
			listViewItem.SubItems.Add(totalCredit);
			listViewItem.SubItems.Add(totalReminder);
			listViewItem.SubItems.Add(totalRemindIncl);
			listViewItem.SubItems.Add(totalToBePaid);
			listViewItem.SubItems.Add(totalPaid);
			listViewItem.SubItems.Add(totalLeftToPaid);
			
			
			listViewCustomerOverview.Items.Add(listViewItem);
						
			IDisposable disposable = listViewItem as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}

		}


		/// <summary>
		/// ProcessStart and ProcessStop wrap the bill lookup.
		/// </summary>
		private void listViewCustomerOverview_ItemActivate(object sender, EventArgs e)
		{

			ProcessStart();
			SelectBillFromOverView(listViewCustomerOverview);
			ProcessStop();
			
		}
		
		private void listViewCustomerOverview_MouseDown(object sender, MouseEventArgs e)
		{
			switch(e.Button)
			{
				default:
				{
					break;
				}
			}
		}
		
		/// <summary>
		/// Acts on the first selected row only. It switches to the bill tab, then either lists all
		/// billed bills in that currency for a SUMMA row or loads the single bill that matches the
		/// row.
		/// </summary>
		private void SelectBillFromOverView(ListView listView)
		{
			Boolean flag = true;
			
			int i = 0;
			while (i < listView.Items.Count)
			{
				if (listView.Items[i].Selected == flag)
				{

					tabControlMain.SelectedTab = tabPageMainBill;
					tabControlBill.SelectedTab = tabPageBill;
					
					if (listView.Items[i].Text.ToLower().Contains("summa"))
					{
						// The fragment starts with " AND" because BillListUpdate appends it to its
						// own conditions.
						BillListUpdate(" AND Bill.CustomerID = '" + EscapeSqlText(currentCustomer) + "' AND Bill.Currency = '" + EscapeSqlText(listView.Items[i].SubItems[1].Text) + "' AND Bill.Billed = 'True'");
					} else {

						string tempString = "";
						try
						{
							// If the date text does not parse, the filter is built without a date
							// condition and matches on customer, currency and bill number only.
							DateTime tempDateTime = Convert.ToDateTime(listView.Items[i].SubItems[0].Text);
							tempString = " AND Bill.BillDate = '" + ConvertToSqlDate(tempDateTime) + "'";
							
						} catch(Exception){tempString = "";} // try convert to sql date
						
						// Unlike the BillListUpdate filter, this one starts without "AND", so it
						// is the complete condition passed to LoadSelectedBill.
						LoadSelectedBill("Bill.CustomerID = '" + EscapeSqlText(currentCustomer) + "'" + tempString + " AND Bill.Currency = '" + EscapeSqlText(listView.Items[i].SubItems[1].Text) + "' AND Bill.BillNumber = '" + EscapeSqlText(listView.Items[i].SubItems[2].Text) + "' AND Bill.Billed = 'True'");
					} // if summa					
					break;
				}
			
				i = i + 1;
			}
		}
		
		/// <summary>
		/// Doubles each single quote so the value can sit inside a quoted SQL literal. For example,
		/// it's becomes it''s. Null becomes an empty string.
		/// </summary>
		private static string EscapeSqlText(string value)
		{
			return (value ?? "").Replace("'", "''");
		}
		
		
		private void ToolStripMenuItemLoggedInUsers_EnabledChanged(object sender, EventArgs e)
		{
			// License types 33 and 55 leave the item as it is. Any other type forces it disabled
			// whenever its enabled state changes.
			switch (licenseType)
			{
				case 33:
				case 55:
				{
					break;
				}
				default:
				{
					ToolStripMenuItemLoggedInUsers.Enabled = false;
					break;
				}
			} // switch
		}
		

		/// <summary>
		/// Allows sleep by default. Sleep is prevented only when emailPreventSleepMode and the
		/// send-email menu item are both on and at least one active, unsent, undeleted email
		/// exists. If the query fails, sleepMode stays true and sleep is allowed.
		/// </summary>
		private void UpdateSleepMode()
		{
			
			Boolean flag = true;
			
			Boolean sleepMode = true;

			if ((emailPreventSleepMode == flag) && (ToolStripMenuItemEmailSend.Checked == flag))
			{
				
				SqlCommand cmd = new SqlCommand();
				SqlDataReader reader;
				SqlConnection conn = new SqlConnection();
				
				conn = ConnectToDatabase(databaseConnection2);
				
				try
				{
					cmd.Connection = conn;
					cmd.CommandType = CommandType.Text;

					string queryString;

					queryString = "SELECT COUNT (Email.EmailID) AS 'COUNT' FROM Email WHERE Email.Active = 'True' AND Email.Sent = 'False' AND Email.Deleted = 'False'";
					
					cmd.CommandText = string.Format( @queryString, this.Name);
					conn.Open();
					
					reader = cmd.ExecuteReader();
					if (reader.HasRows == true)
					{
						reader.Read();
						
						// A count of 0 or less allows sleep. For example, 3 pending emails set
						// sleepMode to false, and PreventSleep is called.
						if (	Convert.ToInt32(reader["COUNT"].ToString()) <= 0)
						{
							sleepMode = true;
						} else {
							sleepMode = false;
						}
						
					}

				} catch (SqlException se) {SqlExceptionError(se);}
				finally 
				{
					conn.Close();
				}
				
			} // if preventing sleep mode

			try
			{
				// Failures from the native calls are written to the error log instead of being
				// raised.
				if (sleepMode == false)
				{
					Common.NativeMethods.PreventSleep();
				} else {
					Common.NativeMethods.AllowSleep();
				}				
				
			} catch(Exception e3) {					

				DateTime currentDateTime = DateTime.Now;
				SaveErrorLogEntry(currentDateTime, "Error when applying PreventSleep or AllowSleep.", e3.Message);
			}
		}
		
		private void menuStrip_MenuActivate(object sender, EventArgs e)
		{
		}
		
		/// <summary>
		/// Enables the history, short history and print items whenever the current view has a
		/// selected record. Creating a text document also needs license type 33 or 55.
		/// </summary>
		private void ValidateCurrentViewMenuItems()
		{
			Boolean flag = true;
			
			if (ItemIsSelected() == flag)
			{					
				
				ToolStripMenuItemHistory.Enabled = true;
				toolStripMenuItemShortHistory.Enabled = true;
				ToolStripMenuItemPrintCurrent.Enabled = true;
				switch(licenseType)
				{
					case 33:
					case 55:
					{
						ToolStripMenuItemTextDocumentCreate.Enabled = true;
						break;
					}
					default:
					{
						ToolStripMenuItemTextDocumentCreate.Enabled = false;
						break;
					}
				}
			} else {
		
				ToolStripMenuItemHistory.Enabled = false;
				toolStripMenuItemShortHistory.Enabled = false;
				ToolStripMenuItemPrintCurrent.Enabled = false;
				ToolStripMenuItemTextDocumentCreate.Enabled = false;
			}
		}
		
		/// <summary>
		/// Returns true when the active main tab, and inner tab where there is one, has a non-empty
		/// current record id. Tabs without a check here always give false.
		/// </summary>
		private Boolean ItemIsSelected()
		{
			Boolean flag = true;

			/////// MAIN TABS //////
			
			if (tabControlMain.SelectedTab == tabPageMainCustomer)
			{
				/////// CUSTOMER //////
				if (tabControlCustomer.SelectedTab == tabPageCustomer)
				{
					if (currentCustomer != "")
					{
						return flag;
					}
				} // Kund
				
				
			} else if(tabControlMain.SelectedTab == tabPageTemplate) {
				

				/////// TEMPLATE TABS SERVICE/FEE/AGREEMENT //////

				/////// TEMPLATE SERVICE //////
				if (tabControlTemplate.SelectedTab == tabPageTemplateService)
				{
					if (currentTemplateService != "")
					{
						return flag;
					}
				} 
				
				/////// TEMPLATE AGREEMENT //////
				if (tabControlTemplate.SelectedTab == tabPageTemplateAgreement)
				{
					if (currentTemplateAgreement != "")
					{
						return flag;
					}
				} 
				
				/////// TEMPLATE FEE //////
				if (tabControlTemplate.SelectedTab == tabPageTemplateFee)
				{
					if (currentTemplateFee != "")
					{
						return flag;
					}
				} 
				
				
			}else if(tabControlMain.SelectedTab == tabPageOrder) {
				/////// ORDER //////
				
				if (tabControlOrder.SelectedTab == tabPageOrderService)
				{
					if (currentOrderService != "")
					{
						return flag;
					}
				}
				
				if (tabControlOrder.SelectedTab == tabPageOrderAgreement)
				{
					if (currentOrderAgreement != "")
					{
						return flag;
					}
				}
				
				if (tabControlOrder.SelectedTab == tabPageOrderFee)
				{
					if (currentOrderFee != "")
					{
						return flag;
					}
				}
				
			} else if(tabControlMain.SelectedTab == tabPageOffer) {
					/////// OFFER //////
				if (currentOffer != "")
				{
					return flag;
				}
				
			} else if(tabControlMain.SelectedTab == tabPageStock) {
					/////// STOCK //////
				if (currentStock != "")
				{
					return flag;
				}				
			} else if(tabControlMain.SelectedTab == tabPageMainBill) {
										
				/////// BILL TABS //////
				if (tabControlBill.SelectedTab == tabPageBill)
				{
					if (currentBill != "")
					{
						return flag;
					}
				} // Faktura
				if (tabControlBill.SelectedTab == tabPageBillRemind)
				{
					if (currentBillRemind != "")
					{
						return flag;
					}
				} // Påminnelse
				if (tabControlBill.SelectedTab == tabPageCreditBill)
				{
					if (currentCreditBill != "")
					{
						return flag;
					}
				} // KreditFaktura
				
			} else if(tabControlMain.SelectedTab == tabPageDocument) {
				
				
				///////DOCUMENT TABS//////
				if (tabControlDocument.SelectedTab == tabPageCustomerDocument)
				{
	
					if (currentDocument != "")
					{
						return flag;
					}
				} // kunddocument
				if (tabControlDocument.SelectedTab == tabPageAgreementDocument)
				{
					if (currentAgreement != "")
					{
						return flag;
					}
				} // Document
				if (tabControlDocument.SelectedTab == tabPageCancelConfirm)
				{
					if (currentCancelConfirm != "")
					{
						return flag;
					}
				} // Bekräftelse borttagning			
				
			} else if(tabControlMain.SelectedTab == tabPagePayment) {
										
				/////// PAYMENT & REMINDER TABS //////
				if (tabControlPayment.SelectedTab == tabPagePaymentIn)
				{
					if (currentPayment != "")
					{
	
						return flag;
					}
				} // Inbetalning
				
			} else if(tabControlMain.SelectedTab == tabPageMainTicket) {

				/////// MAIN TICKET //////
				if (currentMainTicket != "")
				{
					return flag;
				}
				
			} 
			
			return false;
		}
		
		private void buttonBillCopy_Click(object sender, EventArgs e)
		{
			// The copy form receives the bill through Module1.g_int, so currentBill must parse as
			// a 64-bit integer. Otherwise a message is shown and nothing opens.
			if (string.IsNullOrEmpty(currentBill) != true)
			{
				try
				{
					Module1.g_int = Convert.ToInt64(currentBill);
				}
				catch(Exception)
				{
					MessageBox.Show("currentBill is invalid", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}

				// currentAction and the form's action are set before the form is shown, so they
				// are already in place when it opens.
				currentAction = Action.BillDivide;
				
				BillDivideForm.currentAction = BillDivide.Action.Copy;
				MakeFormVisible(BillDivideForm);
			} // if selected
		}


		private void buttonBillRemindChangePost_Click(object sender, EventArgs e)
		{
			SelectPostFromBillRemind();
		}
		
		/// <summary>
		/// Opens the post-change dialog for the selected reminder fee row. It passes the row's
		/// second column as the post number and currentBillRemind as the bill id.
		/// </summary>
		private void SelectPostFromBillRemind()
		{
			
			Boolean flag = true;
			Boolean found = false;
			string message;
			
			// A list with exactly one row selects that row automatically, so the user does not
			// have to pick it.
			if (listViewBillRemindFee.Items.Count == 1)
			{
				listViewBillRemindFee.Items[0].Selected = flag;
				listViewBillRemindFee.Select();
			} // select old post if only row
			
			int ItemIndex = 0;
			if (0 < listViewBillRemindFee.Items.Count)
			{
				do
				{
					if (listViewBillRemindFee.Items[ItemIndex].Selected == flag)
					{
						found = true;
						break;
					} // if row is found

					ItemIndex = ItemIndex + 1;
				} while (ItemIndex < listViewBillRemindFee.Items.Count);
			}
			
			if (found == true)
			{
				ChangeBillPostForm.postNumber = listViewBillRemindFee.Items[ItemIndex].SubItems[1].Text;
				ChangeBillPostForm.billID = currentBillRemind;
				ChangeBillPostForm.currentPostType = ChangeBillPost.PostType.BillRemindFee;
				
				currentAction = Action.ChangeBillPost;
						
 
				MakeDialogFormVisible(ChangeBillPostForm);	
			} else {

				// When no row is selected, the message is chosen by selectedLanguage, with the
				// Swedish text as the fallback.
				if (selectedLanguage == "en")
				{
					message = "An item must be selected.";
				} else if (selectedLanguage == "no") {
					message = "En oppføring må velges.";
				} else if (selectedLanguage == "de") {
					message = "Et element må vælges.";
				} else if (selectedLanguage == "fi") {
					message = "Laskuosa on valittava.";
				} else {message = "En post måste vara markerad.";} // if selected language
				
				MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		private void listViewBillRemindFee_ItemActivate(object sender, EventArgs e)
		{
			ProcessStart();
			SelectFeeFromBillRemind(listViewBillRemindFee);
			ProcessStop();
		}
		
		/// <summary>
		/// Loads the order fee whose order number equals the first column of the first selected
		/// row. It then shows the order fee tab inside the order page.
		/// </summary>
		private void SelectFeeFromBillRemind(ListView listView)
		{
			Boolean flag = true;
			Boolean found = false;
			int ItemIndex = 0;
			if (0 < listView.Items.Count)
			{
				do
				{
					if (listView.Items[ItemIndex].Selected == flag)
					{
						found = true;
						break;
					} // if row is found

					ItemIndex = ItemIndex + 1;
				} while (ItemIndex < listView.Items.Count);
			}
			
			if (found == true)
			{
				LoadSelectedOrderFee("OrderFee.OrderNumber = '" + EscapeSqlText(listView.Items[ItemIndex].Text) + "'");
				tabControlOrder.SelectedTab = tabPageOrderFee;
				tabControlMain.SelectedTab = tabPageOrder;
			}
		}


		private void listViewBillRemindFee_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			Boolean flag = true;
		
			// Clicking the sorted column again flips the direction, and clicking a new column
			// starts ascending. For example, clicking column 2 twice sorts it ascending and then
			// descending.
			if (e.Column == currentColumnBillRemindFee)
			{
				if (currentSortAscendingBillRemindFee == flag)
				{
					currentSortAscendingBillRemindFee = false;		
				} else if (currentSortAscendingBillRemindFee == false) {
					currentSortAscendingBillRemindFee = true;		
				} // switch ascending
			} else {
				currentSortAscendingBillRemindFee = true;	 
			} // sort ascending
			
			// The clicked column is stored so that the next click can tell whether it is the same
			// column.
			currentColumnBillRemindFee = (short)(e.Column);
			
			SortListView(listViewBillRemindFee, (short)(e.Column), currentSortAscendingBillRemindFee);

		}
		
		private void listViewBillRemindOther_ItemActivate(object sender, EventArgs e)
		{
			ProcessStart();
			SelectBillRemind(listViewBillRemindOther);
			ProcessStop();
		}
		
		private void listViewBillRemindOther_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			Boolean flag = true;

			if (e.Column == currentColumnBillRemindOther)
			{
				if (currentSortAscendingBillRemindOther == flag)
				{
					currentSortAscendingBillRemindOther = false;		
				} else if (currentSortAscendingBillRemindOther == false) {
					currentSortAscendingBillRemindOther = true;		
				} // switch ascending
			} else {
				currentSortAscendingBillRemindOther = true;	 
			} // sort ascending
			
			currentColumnBillRemindOther = (short)(e.Column);

			SortListView(listViewBillRemindOther, (short)(e.Column), currentSortAscendingBillRemindOther);
		}

		
        /// <summary>
        /// Shows the text, if any, in the status label and advances the bar by increment. The
        /// status strip is refreshed and the thread sleeps briefly around the step so the change is
        /// painted while the UI thread stays busy.
        /// </summary>
        private void ToolStripProgressBarUpdate(int increment, string text)
        {
        	statusStrip.Refresh();
        	
        	this.Cursor = Cursors.WaitCursor;
        	
        	if (string.IsNullOrEmpty(text) != true)
        	{
	        	if (toolStripStatusLabelProgressBar.Visible == false)
    	    	{
        			toolStripStatusLabelProgressBar.Visible = true;
        		}
        		toolStripStatusLabelProgressBar.Text = text;
        	}

        	statusStrip.Refresh();
        	
        	Thread.Sleep(10);
        	
        	toolStripProgressBar.Increment(increment);

        	Thread.Sleep(10);

        	statusStrip.Refresh();
    	}


        /// <summary>
        /// Shows the bar and, when text is given, the label, and sets the wait cursor.
        /// ToolStripProgressBarHide restores the default cursor.
        /// </summary>
        private void ToolStripProgressBarShow(string text)
        {
        	this.Cursor = Cursors.WaitCursor;

        	toolStripProgressBar.Visible = true;
        	
        	if (string.IsNullOrEmpty(text) != true)
        	{
        		if (toolStripStatusLabelProgressBar.Visible == false)
    	    	{
        			toolStripStatusLabelProgressBar.Visible = true;
        		}
        		toolStripStatusLabelProgressBar.Text = text;
        	}

        	statusStrip.Refresh();

    	}
		
		private void ToolStripProgressBarHide()
        {

        	statusStrip.Refresh();
        	
    		// The large step fills the bar, because Increment stops at Maximum. The bar is then
    		// shown full for 50 ms before it is hidden.
    		toolStripProgressBar.Increment(200000);
	    	
    		statusStrip.Refresh();
    		
    		Thread.Sleep(50);
    		
    		toolStripProgressBar.Visible = false;
    		toolStripStatusLabelProgressBar.Visible = false;
    		
    		ToolStripProgressBarReset();
			
    		this.Cursor = Cursors.Default;
		}
		
		/// <summary>
		/// Sets Value to 30 and then steps by 30, leaving 60 when Maximum is at least 60.
		/// </summary>
		private void ToolStripProgressBarReset()
		{
			
    		toolStripProgressBar.Value = 30;
    		toolStripProgressBar.Increment(30);
    		statusStrip.Refresh();
		}
		
		/// <summary>
		/// Runs only for users with email enabled. It starts the background worker, waits for it to
		/// report how many emails are pending, and then sends them, reports that there are none, or
		/// reports a timeout.
		/// </summary>
		private void toolStripMenuItemEmailSendNow_Click(object sender, EventArgs e)
		{
			
			if (loggedInUser.Email == true)
			{

			
			// -1 means the count is not known yet. Any value of 0 or more set during the wait
			// below counts as an answer.
			numberOfEmailsFound = -1; // för att kunna válídera timeouts
            try
            {
	            // If the worker is already busy, it is not restarted, and the wait below relies on
	            // the running worker to set the count.
	            if(this.backgroundWorkerEmail.IsBusy != true)
			    {
			        // Start the asynchronous operation.
				
			    	this.backgroundWorkerEmail.RunWorkerAsync();
			    }
			} catch(Exception) {}
			
	        ProcessStart();
			
	        int tryCount = 1;

            int tryNumbers = 200;
            
            Boolean countFound = false;
	        // The count is checked before each sleep, and the sleeps grow by 200 ms each time:
	        // 200, 400 and so on up to 1800 ms. That gives nine checks over about 9 seconds of
	        // sleeping, with the UI thread blocked throughout.
	        do
	        {
	        	TempText(tryCount + " : " + numberOfEmailsFound + "       " + backgroundWorkerEmail.IsBusy);
	        	if (numberOfEmailsFound >= 0){countFound = true; break;}
	        	
        		Thread.Sleep(tryNumbers);

        		tryCount = tryCount + 1; 
        		tryNumbers = tryNumbers + 200;
        		
        	} while (tryNumbers < 2000);


            // ProcessStop is called on every branch, but before the message box on the no-email
            // and timeout branches, so the message is shown after processing has ended.
            if ((countFound == true) && (numberOfEmailsFound > 0))
			{
				SendEmails();
				ProcessStop();
			}else if (countFound == true)
			{
				
				string message;
				
				if(selectedLanguage == "en")
				{
					message = "There are no emails to send.";
				} else if (selectedLanguage == "no") {
					message = "Der er ingen e-poster å sende.";
				} else if (selectedLanguage == "de") {
					message = "Der er ingen emails at sende.";
				} else if (selectedLanguage == "fi") {
					message = "Sähköpostia ei lähetetä.";
				} else {message = "Finns inga e-poster att sända.";} // if selected language
			
				ProcessStop();
				MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			} else {
				
				ProcessStop();

				// After a timeout the count is set to 0, so it no longer reads as unknown.
				numberOfEmailsFound = 0;
				
				string message;
				if(selectedLanguage == "en")
				{
					message = "Could not retrieve the number of emails within a reasonable time period.";
				} else if (selectedLanguage == "no") {
					message = "Kunne ikke hente antall e-poster innen rimelig tid.";
				} else if (selectedLanguage == "de") {
					message = "Kunne ikke hente antal e-mails inden for en rimelig tid.";
				} else if (selectedLanguage == "fi") {
					message = "Sähköposteja ei voitu hakea kohtuullisen ajan kuluessa.";
				} else {message = "Kunde inte hämta antal e-poster inom rimlig tid.";} // if selected language
			
				MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				
			}
			}
			
		}

	}

}
