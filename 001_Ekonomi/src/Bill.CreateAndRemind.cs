/*
 * Runs the invoice screen's create action and its checkbox wiring. The click handler finds which
 * job is ticked: bills, final bills, reminders or fees. It checks the due-date or day-count input
 * that job needs, then calls the matching creation routine while a wait form shows progress.
 * CreateRemind first collects overdue unpaid bill IDs into a string array. It then checks each
 * bill's earlier reminders, inserts a new BillRemind row and, when the fee settings allow, adds an
 * OrderFee, a FeePost linked to both, and sets the bill's LateFee flag. CreateSelected limits
 * reminders or fees to the customers listed in listViewBill. The CheckedChanged handlers keep the
 * job boxes and each due-days/due-date pair mutually exclusive.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class Bill : Form
	{
		/// <summary>
		/// Runs each ticked job in turn between WaitFormShow and WaitFormHide, setting
		/// invoicesCreatedOrChanged whenever a job starts. The CheckedChanged handlers keep the
		/// four job boxes exclusive, so normally only one branch runs. If listViewBill is empty the
		/// job covers all customers; otherwise it covers only the listed ones. UpdateLastBills runs
		/// at the end unless the first due-date check returned early.
		/// </summary>
		private void buttonCreateBill_Click(object sender, EventArgs e)
		{
			bool createButton = true;
			string titleString;
			WaitFormShow();
			string str;
			// Picks the wait text for selectedLanguage; any value other than the four listed codes
			// falls through to the last branch.
			if (selectedLanguage == "en")
			{
				str = "Creating invoices...";
			}
			else if (selectedLanguage == "no")
			{
				str = "Oppretter fakturaer...";
			}
			else if (selectedLanguage == "de")
			{
				str = "Opretter fakturaer...";
			}
			else if (selectedLanguage == "fi")
			{
				str = "Luo laskuja...";
			}
			else
			{
				str = "Fakturerar ordrar...";
			}
			WaitFormUpdate(300, str);
			if (checkBoxBill.Checked == createButton)
			{
				// A bill run needs either the due-days or the due-date option. If neither is set,
				// the wait form is hidden before the message, and the return skips every later job
				// and the final UpdateLastBills.
				if (!checkBoxBillDueDays.Checked && !checkBoxBillDueDate.Checked)
				{
					WaitFormHide();
					if (selectedLanguage == "en")
					{
						titleString = "A due date must be specified before invoices can be created.";
					}
					else if (selectedLanguage == "no")
					{
						titleString = "Forfallsdato må spesifiseres før fakturaen kan opprettes.";
					}
					else if (selectedLanguage == "de")
					{
						titleString = "Forfaldsdato skal angives, før fakturaen kan oprettes.";
					}
					else if (selectedLanguage == "fi")
					{
						titleString = "Erääntymispäivämäärä on määritettävä ennen kuin laskut voidaan luoda.";
					}
					else
					{
						titleString = "Ett förfallodatum måste specifiseras innan fakturor kan skapas.";
					}
					MessageBox.Show(titleString, GetMessageTitle(titleString), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				else
				{
					invoicesCreatedOrChanged = true;
					if (listViewBill.Items.Count == 0)
					{
						// The empty body repeats CreateBills with no customer filter for as long
						// as it returns true, so creation continues batch by batch until a call
						// reports false.
						while (CreateBills("", false) == createButton)
						{
						}
					}
					else
					{
						// The listed customers are handed to CreateSelectedBills rather than to
						// CreateSelected.
						CreateSelectedBills();
					}
				}
			}
			WaitFormUpdate(250, "");
			if (checkBoxBillFinal.Checked == createButton)
			{
				// This check does not hide the wait form and does not return after its message, so
				// the reminder, fee and UpdateLastBills steps that follow still run.
				if (!checkBoxBillDueDaysFinal.Checked && !checkBoxBillDueDateFinal.Checked)
				{
					if (selectedLanguage == "en")
					{
						titleString = "A due date must be specified before invoices can be created.";
					}
					else if (selectedLanguage == "no")
					{
						titleString = "Forfallsdato må spesifiseres før fakturaen kan opprettes.";
					}
					else if (selectedLanguage == "de")
					{
						titleString = "Forfaldsdato skal angives, før fakturaen kan oprettes.";
					}
					else if (selectedLanguage == "fi")
					{
						titleString = "Erääntymispäivämäärä on määritettävä ennen kuin laskut voidaan luoda.";
					}
					else
					{
						titleString = "Ett förfallodatum måste specifiseras innan fakturor kan skapas.";
					}
					MessageBox.Show(titleString, GetMessageTitle(titleString), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					invoicesCreatedOrChanged = true;
					CreateFinalBills();
				}
			}
			WaitFormUpdate(250, "");
			if (checkBoxRemind.Checked == createButton)
			{
				// The reminder job needs a day count, because CreateRemind converts this text to a
				// number of days. A blank or whitespace-only field only shows the message.
				if (comboBoxRemindDueDays.Text.Trim() != "")
				{
					invoicesCreatedOrChanged = true;
					if (listViewBill.Items.Count == 0)
					{
						// An empty string means no customer filter. CreateRemind then also skips
						// customers marked IgnoreBillRemind.
						CreateRemind("");
					}
					else
					{
						CreateSelected();
					}
				}
				else
				{
					if (selectedLanguage == "en")
					{
						titleString = "Minimum number of days after due date must be specified.";
					}
					else if (selectedLanguage == "no")
					{
						titleString = "Minimum antall dager etter forfallsdato må spesifiseres.";
					}
					else if (selectedLanguage == "de")
					{
						titleString = "Mindste antal dage efter forfaldsdato skal angives.";
					}
					else if (selectedLanguage == "fi")
					{
						titleString = "Vähimmäismäärä päiviä eräpäivän jälkeen on ilmoitettava.";
					}
					else
					{
						titleString = "Minsta antal dagar förfallen måste anges.";
					}
					MessageBox.Show(titleString, GetMessageTitle(titleString), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			if (checkBoxFee.Checked == createButton)
			{
				if (comboBoxFeeDueDays.Text.Trim() != "")
				{
					invoicesCreatedOrChanged = true;
					// The fee job follows the same pattern. With listed customers, CreateSelected
					// calls CreateFee because the Fee box is ticked and the Remind box, being
					// exclusive, is not.
					if (listViewBill.Items.Count == 0)
					{
						CreateFee("");
					}
					else
					{
						CreateSelected();
					}
				}
				else
				{
					if (selectedLanguage == "en")
					{
						titleString = "Minimum number of days after due date must be specified.";
					}
					else if (selectedLanguage == "no")
					{
						titleString = "Minimum antall dager etter forfallsdato må spesifiseres.";
					}
					else if (selectedLanguage == "de")
					{
						titleString = "Mindste antal dage efter forfaldsdato skal angives.";
					}
					else if (selectedLanguage == "fi")
					{
						titleString = "Vähimmäismäärä päiviä eräpäivän jälkeen on ilmoitettava.";
					}
					else
					{
						titleString = "Minsta antal dagar förfallen måste anges.";
					}
					MessageBox.Show(titleString, GetMessageTitle(titleString), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			WaitFormUpdate(300, "");
			UpdateLastBills();
			WaitFormHide();
		}

		/// <summary>
		/// Ticking this box clears the other three job boxes. Each cleared box raises its own
		/// CheckedChanged, which finds itself unchecked and only re-runs ValidateForm. ValidateForm
		/// here runs on both check and uncheck.
		/// </summary>
		private void checkBoxBill_CheckedChanged(object sender, EventArgs e)
		{
			bool validateCreateButton = true;
			if (checkBoxBill.Checked == validateCreateButton)
			{
				checkBoxRemind.Checked = false;
				checkBoxBillFinal.Checked = false;
				checkBoxFee.Checked = false;
			}
			ValidateForm(true);
		}

		/// <summary>
		/// Ticking the reminder job clears the bill, final-bill and fee boxes, with the same
		/// cascade of validation calls as the bill box.
		/// </summary>
		private void checkBoxRemind_CheckedChanged(object sender, EventArgs e)
		{
			bool validateCreateButton = true;
			if (checkBoxRemind.Checked == validateCreateButton)
			{
				checkBoxBill.Checked = false;
				checkBoxBillFinal.Checked = false;
				checkBoxFee.Checked = false;
			}
			ValidateForm(true);
		}

		/// <summary>
		/// Ticking the fee job clears the bill, reminder and final-bill boxes, then revalidates the
		/// form.
		/// </summary>
		private void checkBoxFee_CheckedChanged(object sender, EventArgs e)
		{
			bool validateCreateButton = true;
			if (checkBoxFee.Checked == validateCreateButton)
			{
				checkBoxBill.Checked = false;
				checkBoxRemind.Checked = false;
				checkBoxBillFinal.Checked = false;
			}
			ValidateForm(true);
		}

		/// <summary>
		/// Builds a SQL fragment that keeps only the customers listed in listViewBill, then passes
		/// it to CreateRemind or CreateFee depending on which box is ticked. Callers use it only
		/// when the list has items; with none the parentheses would be empty. With items "10" and
		/// "20" the result is " AND (  Customer.CustomerNumber = '10' OR Customer.CustomerNumber =
		/// '20' ) ".
		/// </summary>
		private void CreateSelected()
		{
			bool createButton = true;
			string strWhere = "";
			int i = 0;
			if (0 < listViewBill.Items.Count)
			{
				do
				{
					if (strWhere != "")
					{
						strWhere = strWhere + " OR";
					}
					// Doubles each single quote in the item text so the customer number stays
					// inside its quoted SQL literal, and prefixes " OR" from the second item on.
					strWhere = (strWhere + " Customer.CustomerNumber = '" + listViewBill.Items[i].Text.Replace("'", "''")) + "'";
					i++;
				}
				while (i < listViewBill.Items.Count);
			}
			strWhere = " AND ( " + strWhere + " ) ";
			// If neither box is ticked, the built clause is discarded and nothing runs.
			if (checkBoxRemind.Checked == createButton)
			{
				CreateRemind(strWhere);
			}
			else if (checkBoxFee.Checked == createButton)
			{
				CreateFee(strWhere);
			}
		}

		/// <summary>
		/// Returns true when at least one BillRemind row was inserted. It returns false when no
		/// reminder was made, and also right after any SqlException has been reported through
		/// SqlExceptionError. Each statement opens and closes the shared connection on its own, so
		/// rows already written for earlier bills stay when a later step fails. sqlString is either
		/// empty or a customer filter from CreateSelected.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CreateRemind(string sqlString)
		{
			bool billHasNoRemind = true;
			bool createButton = true;
			bool remindCreated = false;
			// Holds the bill IDs to remind. All 20 slots start as "" so the processing loop can
			// stop at the first empty slot.
			string[] billRemind = new string[20];
			int i3 = 0;
			for (int x = billRemind.Length; 0 < x; x--)
			{
				billRemind[i3] = "";
				i3++;
			}
			string feeID = "";
			string billRemindId = feeID;
			string orderFeeId = feeID;
			string customerId = feeID;
			// The IgnoreBillRemind filter is kept only when sqlString is empty. When specific
			// customers were chosen, they get reminders even if marked to be ignored.
			string before = " AND Customer.IgnoreBillRemind = 'False'";
			if (sqlString == feeID)
			{
				before = before;
			}
			else
			{
				before = "";
			}
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlConnection myConnection = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlCommand myCommand2 = new SqlCommand();
				myCommand2.Connection = myConnection;
				myCommand2.CommandType = CommandType.Text;
				string sqlQuery = "";
				// Picks active, billed, unpaid bills that are not terminated or marked Collect,
				// from the chosen customers. Their due date must be at least the given number of
				// days in the past and their bill date on or after the reminder picker. The query
				// has no format placeholders, so string.Format returns it unchanged.
				sqlQuery = "SELECT Bill.BillID FROM Bill, Customer WHERE Bill.Active = 'True' AND Bill.Billed = 'True' AND Bill.Paid = 'False' AND Bill.Collect = 'False' AND Bill.Terminated = 'False' AND Bill.DueDate <= @DueDate" + " AND Bill.BillDate >= @BillDate" + " AND Bill.CustomerID = Customer.CustomerID" + before + sqlString;
				myCommand2.CommandText = string.Format(sqlQuery, Name);
				// With 10 in comboBoxRemindDueDays, @DueDate is today minus 10 days. A bill due
				// exactly that many days ago qualifies, since the test is <=.
				myCommand2.Parameters.AddWithValue("@DueDate", ConvertToSqlDate(DateTime.Now.AddDays((double)(-Convert.ToInt16(comboBoxRemindDueDays.Text)))));
				myCommand2.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(dateTimePickerRemind.Value));
				myConnection.Open();
				SqlDataReader myReader = myCommand2.ExecuteReader();
				if (myReader.HasRows)
				{
					short i2 = 0;
					while (myReader.Read())
					{
						billRemind[i2] = myReader["BillID"].ToString();
						i2++;
						// After each write, i2 counts the filled slots. The array grows once only
						// one free slot is left: with 20 slots, reading the 19th ID makes 19 + 2 >
						// 20. At least one empty slot therefore always follows the last ID.
						if (i2 + 2 > billRemind.Length)
						{
							billRemind = IncreaseStringArray(billRemind, 10);
						}
					}
				}
			}
			catch (SqlException myException)
			{
				SqlExceptionError(myException);
				return false;
			}
			finally
			{
				myConnection.Close();
			}
			// Handles each collected bill in order and stops at the first null or empty entry,
			// which marks the end of the IDs read.
			for (int i = 0; i < billRemind.Length; i++)
			{
				short index;
				// count1 becomes the Count for the new reminder: one more than the highest
				// existing Count, and 1 if there is none. count2 counts this bill's active
				// reminders and later decides the fee.
				short count1 = 1;
				short count2 = 0;
				if (string.IsNullOrEmpty(billRemind[i]))
				{
					break;
				}
				// Starts as true and turns false when any existing reminder blocks a new one. No
				// branch sets it back to true, so one blocking row is enough.
				bool billOkCreateNew = true;
				try
				{
					SqlCommand myCommand = new SqlCommand();
					myCommand.Connection = myConnection;
					myCommand.CommandType = CommandType.Text;
					string sqlQuery = "";
					// Reads every active, non-terminated reminder already made for this bill.
					sqlQuery = "SELECT Billed,DueDate,Count FROM BillRemind WHERE Active = 'True' AND Terminated = 'False' AND BillID = @BillID";
					myCommand.CommandText = string.Format(sqlQuery, Name);
					myCommand.Parameters.AddWithValue("@BillID", billRemind[i]);
					myConnection.Open();
					SqlDataReader mReader = myCommand.ExecuteReader();
					if (mReader.HasRows)
					{
						while (mReader.Read())
						{
							DateTime dateTime4 = Convert.ToDateTime(mReader["DueDate"].ToString());
							DateTime dateTime5 = DateTime.Now.AddDays((double)(-Convert.ToInt16(comboBoxRemindDueDays.Text)));
							index = Convert.ToInt16(mReader["Count"].ToString());
							if (index >= count1)
							{
								count1 = (short)(index + 1);
							}
							count2++;
							// A new reminder is blocked if an earlier one is not yet billed, if an
							// earlier one's due date is not older than the day-count cutoff, or if
							// the count of existing reminders has reached maxBillRemind. Example:
							// two billed, old reminders with Count 1 and 2 and maxBillRemind 3
							// give count1 = 3 and count2 = 2 < 3, so reminder 3 is created.
							if (!Convert.ToBoolean(mReader["Billed"].ToString()))
							{
								billOkCreateNew = false;
							}
							else if (dateTime4 >= dateTime5)
							{
								billOkCreateNew = false;
							}
							else
							{
								if (count2 < maxBillRemind)
								{
									billOkCreateNew = billOkCreateNew;
								}
								else
								{
									billOkCreateNew = false;
								}
							}
						}
					}
				}
				catch (SqlException myException2)
				{
					SqlExceptionError(myException2);
					return false;
				}
				finally
				{
					myConnection.Close();
				}
				// billHasNoRemind is always true, so this runs only when no existing reminder
				// blocked a new one.
				if (billOkCreateNew == billHasNoRemind)
				{
					// The reminder number is the latest BillRemind Number plus
					// increamentOrderNumber, raised to 1 if the sum is below 1.
					string number1 = Convert.ToString(Convert.ToInt32(GetLatestValue("BillRemind", "Number", "BillRemindID", false)) + increamentOrderNumber);
					if (Convert.ToInt32(number1) < 1)
					{
						number1 = "1";
					}
					try
					{
						SqlCommand myCommand1 = new SqlCommand();
						myCommand1.Connection = myConnection;
						myCommand1.CommandType = CommandType.Text;
						string sqlQuery = "";
						DateTime now3 = DateTime.Now;
						DateTime now4 = DateTime.Now;
						// Inserts the reminder as active, unbilled, unpaid and unaccounted. Its
						// bill date and due date come from the two reminder pickers. The trailing
						// select @@identity returns the new BillRemindID as IdentityNo.
						sqlQuery = "INSERT INTO [BillRemind] ([Active],[Number],[BillID],[Count],[BillDate],[Billed],[Paid],[DueDate],[Accounted],[Comment],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True', " + "@Number, " + "@BillID, " + "@Count, " + "@BillDate, '" + "False', '" + "False', " + "@DueDate, '" + "False', '" + "" + "', '" + "False', " + "@DateCreated, " + "@DateModified, " + "@UserCreated, " + "@UserModified); select @@identity as IdentityNo";
						myCommand1.CommandText = string.Format(sqlQuery, Name);
						myCommand1.Parameters.AddWithValue("@Number", number1);
						myCommand1.Parameters.AddWithValue("@BillID", billRemind[i]);
						myCommand1.Parameters.AddWithValue("@Count", count1.ToString());
						myCommand1.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(dateTimePickerBillRemindDate.Value));
						myCommand1.Parameters.AddWithValue("@DueDate", ConvertToSqlDate(dateTimePickerRemindDueDate.Value));
						myCommand1.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now3));
						myCommand1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now4));
						myCommand1.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
						myCommand1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
						myConnection.Open();
						SqlDataReader mainReader = myCommand1.ExecuteReader();
						if (mainReader.HasRows)
						{
							mainReader.Read();
							// Counting the new row means count2 now equals this bill's total
							// reminders, which the fee test below compares with feeBillRemind.
							count2++;
							billRemindId = mainReader["IdentityNo"].ToString();
							remindCreated = true;
						}
					}
					catch (SqlException myException3)
					{
						SqlExceptionError(myException3);
						return false;
					}
					finally
					{
						myConnection.Close();
					}
					// Logs the insert with billRemindId. If the insert returned no identity row,
					// the value is the one from an earlier bill, or "" for the first.
					InsertLogEntry(SqlTransactionType.Insert, "BillRemind", billRemindId);
					// A fee is added only when the reminder-fee box is ticked and this bill has at
					// least feeBillRemind reminders. Example: with feeBillRemind 2, the first
					// reminder adds no fee and the second does.
					if (checkBoxRemindFee.Checked == createButton && feeBillRemind <= count2)
					{
						bool feeOk = true;
						// When maxOneBillRemind is set, the bill gets at most one fee. An active
						// FeePost attached to any active reminder of the bill sets feeOk to false,
						// and continue moves on to the next bill. The reminder just inserted is
						// kept.
						if (maxOneBillRemind == createButton)
						{
							try
							{
								SqlCommand myCommand3 = new SqlCommand();
								myCommand3.Connection = myConnection;
								myCommand3.CommandType = CommandType.Text;
								string sqlQuery = "";
								sqlQuery = "SELECT FeePost.FeePostID FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.BillID = @BillID AND BillRemind.Active = 'True' AND BillRemind.Terminated = 'False'";
								myCommand3.CommandText = string.Format(sqlQuery, Name);
								myCommand3.Parameters.AddWithValue("@BillID", billRemind[i]);
								myConnection.Open();
								SqlDataReader mReader2 = myCommand3.ExecuteReader();
								if (mReader2.HasRows)
								{
									mReader2.Read();
									string feeBillPostId = mReader2["FeePostID"].ToString();
									feeOk = false;
								}
							}
							catch (SqlException myException4)
							{
								SqlExceptionError(myException4);
								return false;
							}
							finally
							{
								myConnection.Close();
							}
							if (feeOk != createButton)
							{
								continue;
							}
						}
						// Clears the fee fields so nothing carries over from the previous bill
						// when this customer has no fee setup.
						feeID = "";
						customerId = "";
						string billNumber = "";
						string ocr = "";
						string createdDate2 = "";
						string modDate = "";
						bool founddNoVat = false;
						try
						{
							SqlCommand myCommand4 = new SqlCommand();
							myCommand4.Connection = myConnection;
							myCommand4.CommandType = CommandType.Text;
							string sqlQuery = "";
							// Returns a row only when the customer is active and has Fee set. It
							// yields the fee template ID, the NoVat flag and the bill values used
							// to fill in the fee description.
							sqlQuery = "SELECT Customer.FeeID,Customer.CustomerID,Customer.NoVat,Bill.BillNumber,Bill.OCR,Bill.BillDate,Bill.DueDate FROM Bill, Customer WHERE Customer.Active = 'True' AND Bill.BillID = @BillID AND Bill.CustomerID = Customer.CustomerID AND Customer.Fee = 'True'";
							myCommand4.CommandText = string.Format(sqlQuery, Name);
							myCommand4.Parameters.AddWithValue("@BillID", billRemind[i]);
							myConnection.Open();
							SqlDataReader mFeeReader = myCommand4.ExecuteReader();
							if (mFeeReader.HasRows)
							{
								mFeeReader.Read();
								feeID = mFeeReader["FeeID"].ToString();
								customerId = mFeeReader["CustomerID"].ToString();
								billNumber = mFeeReader["BillNumber"].ToString();
								ocr = mFeeReader["OCR"].ToString();
								createdDate2 = Convert.ToDateTime(mFeeReader["BillDate"].ToString()).ToShortDateString();
								modDate = Convert.ToDateTime(mFeeReader["DueDate"].ToString()).ToShortDateString();
								founddNoVat = Convert.ToBoolean(mFeeReader["NoVat"].ToString());
							}
						}
						catch (SqlException myException5)
						{
							SqlExceptionError(myException5);
							return false;
						}
						finally
						{
							myConnection.Close();
						}
						// Skips the fee when the lookup found no active fee customer or no
						// template ID.
						if (!string.IsNullOrEmpty(customerId) && !string.IsNullOrEmpty(feeID))
						{
							string price3 = "";
							string description2 = "";
							string billFee3 = "";
							string interest2 = "";
							orderFeeId = "";
							string vatText = "";
							string vatPercent = "0";
							try
							{
								SqlCommand myCommand5 = new SqlCommand();
								myCommand5.Connection = myConnection;
								myCommand5.CommandType = CommandType.Text;
								string sqlQuery = "";
								// Loads the fee template's price, text and flags together with its
								// VAT text and rate. If the template or its Vat row is missing,
								// the strings stay empty and vatPercent stays "0".
								sqlQuery = "SELECT TemplateFee.Price,TemplateFee.Description,TemplateFee.BillFee,TemplateFee.Interest,Vat.Text AS VatText,Vat.Vat FROM TemplateFee, Vat WHERE TemplateFee.TemplateFeeID = @TemplateFeeID AND TemplateFee.VatID = Vat.VatID";
								myCommand5.CommandText = string.Format(sqlQuery, Name);
								myCommand5.Parameters.AddWithValue("@TemplateFeeID", feeID);
								myConnection.Open();
								SqlDataReader vReader = myCommand5.ExecuteReader();
								if (vReader.HasRows)
								{
									vReader.Read();
									vatText = vReader["VatText"].ToString();
									vatPercent = vReader["Vat"].ToString();
									price3 = vReader["Price"].ToString();
									description2 = vReader["Description"].ToString();
									billFee3 = vReader["BillFee"].ToString();
									interest2 = vReader["Interest"].ToString();
								}
							}
							catch (SqlException myException6)
							{
								SqlExceptionError(myException6);
								return false;
							}
							finally
							{
								myConnection.Close();
							}
							// A customer without VAT gets the fee without it, as billing gives it.
							if (founddNoVat)
							{
								vatText = "";
								vatPercent = "0";
							}
							// Fills the template's %NUMBER%, %DUEDATE%, %DATE% and %OCR% markers
							// with the bill's number, short due date, short bill date and OCR.
							description2 = description2.Replace("%NUMBER%", billNumber);
							description2 = description2.Replace("%DUEDATE%", modDate);
							description2 = description2.Replace("%DATE%", createdDate2);
							description2 = description2.Replace("%OCR%", ocr);
							// The fee order number is the latest OrderFee OrderNumber plus
							// increamentOrderNumber, raised to minimumFeeNumber if it falls below
							// it.
							string orderNumber = Convert.ToString(Convert.ToInt32(GetLatestValue("OrderFee", "OrderNumber", "OrderFeeID", false)) + increamentOrderNumber);
							if (Convert.ToInt32(orderNumber) < minimumFeeNumber)
							{
								orderNumber = minimumFeeNumber.ToString();
							}
							DateTime now = DateTime.Now;
							try
							{
								SqlCommand myCommand6 = new SqlCommand();
								myCommand6.Connection = myConnection;
								myCommand6.CommandType = CommandType.Text;
								string sqlQuery = "";
								// Inserts the fee as an order already marked Billed, dated now and
								// owned by the bill's customer. select @@identity returns the new
								// OrderFeeID.
								sqlQuery = "INSERT INTO [OrderFee] ([Active],[CustomerID],[OrderNumber],[TemplateFeeID],[Price],[OrderDate],[BillDate],[Billed],[Terminated],[Description],[BillFee],[Interest],[Other],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True', " + "@CustomerID, " + "@OrderNumber, " + "@TemplateFeeID, " + "@Price, " + "@OrderDate, " + "@BillDate, '" + "True', '" + "False', " + "@Description, " + "@BillFee, " + "@Interest, '" + "', " + "@DateCreated, " + "@DateModified, " + "@UserCreated, " + "@UserModified); select @@identity as IdentityNo";
								myCommand6.CommandText = string.Format(sqlQuery, Name);
								myCommand6.Parameters.AddWithValue("@CustomerID", customerId);
								myCommand6.Parameters.AddWithValue("@OrderNumber", orderNumber);
								myCommand6.Parameters.AddWithValue("@TemplateFeeID", feeID);
								// Prices and VAT rates read back as text may use a comma as
								// decimal separator, so commas become dots before being sent.
								myCommand6.Parameters.AddWithValue("@Price", price3.Replace(",", "."));
								myCommand6.Parameters.AddWithValue("@OrderDate", ConvertToSqlDate(now));
								myCommand6.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(now));
								myCommand6.Parameters.AddWithValue("@Description", description2);
								myCommand6.Parameters.AddWithValue("@BillFee", billFee3);
								myCommand6.Parameters.AddWithValue("@Interest", interest2);
								myCommand6.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
								myCommand6.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
								myCommand6.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
								myCommand6.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
								myConnection.Open();
								SqlDataReader orderReader = myCommand6.ExecuteReader();
								if (orderReader.HasRows)
								{
									orderReader.Read();
									orderFeeId = orderReader["IdentityNo"].ToString();
								}
								myConnection.Close();
							}
							catch (SqlException myException7)
							{
								SqlExceptionError(myException7);
								return false;
							}
							finally
							{
								myConnection.Close();
							}
							try
							{
								SqlCommand myCommand7 = new SqlCommand();
								myCommand7.Connection = myConnection;
								myCommand7.CommandType = CommandType.Text;
								string sqlQuery = "";
								// Adds the fee line and links it to the new reminder and the new
								// OrderFee. Its BillID column is written as the literal '-1', and
								// its Number comes from GetNewPostNumber.
								sqlQuery = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True', '" + "-1" + "', " + "@BillRemindID, " + "@OrderFeeID, " + "@TemplateFeeID, " + "@Number, " + "@Price, " + "@VatText, " + "@VatPercent, " + "@Description, " + "@BillFee, " + "@BillDate, " + "@DateCreated, " + "@DateModified, " + "@UserCreated, " + "@UserModified)";
								myCommand7.CommandText = string.Format(sqlQuery, Name);
								myCommand7.Parameters.AddWithValue("@BillRemindID", billRemindId);
								myCommand7.Parameters.AddWithValue("@OrderFeeID", orderFeeId);
								myCommand7.Parameters.AddWithValue("@TemplateFeeID", feeID);
								myCommand7.Parameters.AddWithValue("@Number", GetNewPostNumber() ?? "");
								myCommand7.Parameters.AddWithValue("@Price", price3.Replace(",", "."));
								myCommand7.Parameters.AddWithValue("@VatText", vatText);
								myCommand7.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
								myCommand7.Parameters.AddWithValue("@Description", description2);
								myCommand7.Parameters.AddWithValue("@BillFee", billFee3);
								myCommand7.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(now));
								myCommand7.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
								myCommand7.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
								myCommand7.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
								myCommand7.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
								myConnection.Open();
								SqlDataReader postReader = myCommand7.ExecuteReader();
							}
							catch (SqlException myException8)
							{
								SqlExceptionError(myException8);
								return false;
							}
							finally
							{
								myConnection.Close();
							}
							try
							{
								SqlCommand myCommand8 = new SqlCommand();
								myCommand8.Connection = myConnection;
								myCommand8.CommandType = CommandType.Text;
								string sqlQuery = "";
								// Sets LateFee on the reminded bill and stamps the modifying user
								// and time.
								sqlQuery = "UPDATE Bill SET LateFee = 'True', UserModified = @UserModified, DateModified = @DateModified WHERE BillID = @BillID";
								myCommand8.CommandText = string.Format(sqlQuery, Name);
								myCommand8.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
								myCommand8.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
								myCommand8.Parameters.AddWithValue("@BillID", billRemind[i]);
								myConnection.Open();
								int affectedRows2 = myCommand8.ExecuteNonQuery();
							}
							catch (SqlException myException9)
							{
								SqlExceptionError(myException9);
								return false;
							}
							finally
							{
								myConnection.Close();
							}
							// Both log entries are written only after all three fee statements
							// succeeded; any SqlException before this returns first.
							InsertLogEntry(SqlTransactionType.Insert, "OrderFee", orderFeeId);
							InsertLogEntry(SqlTransactionType.Update, "Bill", billRemind[i]);
						}
					}
				}
			}
			return remindCreated;
		}

		/// <summary>
		/// Due-days and due-date exclude each other for normal bills. Choosing days disables the
		/// date picker, and unticking it leaves the picker's state unchanged.
		/// </summary>
		private void checkBoxBillDueDays_CheckedChanged(object sender, EventArgs e)
		{
			bool validateCreateButton = true;
			if (checkBoxBillDueDays.Checked == validateCreateButton)
			{
				checkBoxBillDueDate.Checked = false;
				dateTimePickerBillDueDate.Enabled = false;
			}
			// Revalidates only when the box has focus, meaning the user clicked it. The uncheck
			// done from the sibling handler does not trigger ValidateCreateButton again.
			if (checkBoxBillDueDays.Focused == validateCreateButton)
			{
				ValidateCreateButton();
			}
		}

		/// <summary>
		/// Choosing an explicit due date clears due-days and enables the picker. Unticking it
		/// disables the picker again.
		/// </summary>
		private void checkBoxBillDueDate_CheckedChanged(object sender, EventArgs e)
		{
			bool validateCreateButton = true;
			if (checkBoxBillDueDate.Checked == validateCreateButton)
			{
				checkBoxBillDueDays.Checked = false;
				dateTimePickerBillDueDate.Enabled = true;
			}
			else
			{
				dateTimePickerBillDueDate.Enabled = false;
			}
			if (checkBoxBillDueDate.Focused == validateCreateButton)
			{
				ValidateCreateButton();
			}
		}

		/// <summary>
		/// Keeps the due date at least one day after the bill date. A bill date of the 10th makes
		/// the 11th the earliest due date allowed.
		/// </summary>
		private void dateTimePickerBillDate_ValueChanged(object sender, EventArgs e)
		{
			DateTime civilDateTime1 = dateTimePickerBillDate.Value;
			dateTimePickerBillDueDate.MinDate = civilDateTime1.AddDays(1.0);
		}

		/// <summary>
		/// On leaving the field, the text is normalised through GetIntFromString before the create
		/// button is revalidated.
		/// </summary>
		private void comboBoxRemindDueDays_Leave(object sender, EventArgs e)
		{
			comboBoxRemindDueDays.Text = GetIntFromString(comboBoxRemindDueDays.Text, false, 999L, 1L);
			ValidateCreateButton();
		}

		/// <summary>
		/// Same normalisation for the fee day count, which CreateFee relies on.
		/// </summary>
		private void comboBoxFeeDueDays_Leave(object sender, EventArgs e)
		{
			comboBoxFeeDueDays.Text = GetIntFromString(comboBoxFeeDueDays.Text, false, 999L, 1L);
			ValidateCreateButton();
		}

		/// <summary>
		/// Same one-day minimum gap for final bills: the final due-date picker starts the day after
		/// the final bill date.
		/// </summary>
		private void dateTimePickerBillDateFinal_ValueChanged(object sender, EventArgs e)
		{
			DateTime civilDateTime1 = dateTimePickerBillDateFinal.Value;
			dateTimePickerBillDueDateFinal.MinDate = civilDateTime1.AddDays(1.0);
		}

		private void dateTimePickerCancelDateFinal_ValueChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Final-bill version of the due-days/due-date exclusion. It revalidates only on a user
		/// click, as with the normal bill options.
		/// </summary>
		private void checkBoxBillDueDaysFinal_CheckedChanged(object sender, EventArgs e)
		{
			bool validateCreateButton = true;
			if (checkBoxBillDueDaysFinal.Checked == validateCreateButton)
			{
				checkBoxBillDueDateFinal.Checked = false;
				dateTimePickerBillDueDateFinal.Enabled = false;
			}
			if (checkBoxBillDueDaysFinal.Focused == validateCreateButton)
			{
				ValidateCreateButton();
			}
		}

		/// <summary>
		/// Choosing an explicit final due date clears final due-days and enables the final picker.
		/// Unticking it disables the picker.
		/// </summary>
		private void checkBoxBillDueDateFinal_CheckedChanged(object sender, EventArgs e)
		{
			bool validateCreateButton2 = true;
			if (checkBoxBillDueDateFinal.Checked == validateCreateButton2)
			{
				checkBoxBillDueDaysFinal.Checked = false;
				dateTimePickerBillDueDateFinal.Enabled = true;
			}
			else
			{
				dateTimePickerBillDueDateFinal.Enabled = false;
			}
			if (checkBoxBillDueDateFinal.Focused == validateCreateButton2)
			{
				ValidateCreateButton();
			}
		}

		/// <summary>
		/// Ticking the final-bill job clears the other three job boxes and then revalidates the
		/// form.
		/// </summary>
		private void checkBoxBillFinal_CheckedChanged(object sender, EventArgs e)
		{
			bool createButton = true;
			if (checkBoxBillFinal.Checked == createButton)
			{
				checkBoxBill.Checked = false;
				checkBoxRemind.Checked = false;
				checkBoxFee.Checked = false;
			}
			ValidateForm(true);
		}
	}
}
