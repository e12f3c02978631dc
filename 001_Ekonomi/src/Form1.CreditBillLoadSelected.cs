/*
 * Loads one credit bill into the credit bill panel, lists its credited posts with totals, saves
 * edits to its header and refreshes credit bills shown in a list. LoadSelectedCreditBill reads the
 * header with a caller-supplied WHERE condition, then runs five queries for credited agreement,
 * service, fee, reminder-fee and free-text posts, passing each row to CreditBillPostsAddItem and
 * summing the totals. The methods share currentCreditBill, which keys every post query and the
 * save, and they treat a control whose ForeColor equals colorChangedText as holding an unsaved
 * edit. CreditBillSaved clears that mark and sets button states after loading, clearing and
 * saving. CreditBillSaveChanges calls CreditBillListUpdateCurrentList to copy the saved header
 * back into the list.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// This method activates a credit bill in the bill table. The method takes one parameter as input. It is a string containing 
		/// the SQL criteria used to search for the relevant credit bill.
		/// </summary>
		/// <param name="sqlString"></param>
		
		private void LoadSelectedCreditBill(string sqlString)
		{
			// Users whose BillRead right is 0 get no load at all; the panel, the post list and
			// currentCreditBill are left exactly as they were.
			if (loggedInUser.BillRead == 0) { return; }
			SqlDataReader objDataReader;
			DateTime todaysDate;
			double totalPriceExcludingVat, totalAmountExcludingVat, vatAmount;
			double totalAmount = 0;
			double totalPriceTotal = 0;
			vatAmount = 0;
			totalAmountExcludingVat = 0;
			string message;
			string strCurrency = "";
			todaysDate = DateTime.Now;
			// The group box is enabled and the post list emptied before any query, so rows and
			// totals are rebuilt from nothing on every load instead of being added to the previous
			// bill's posts.
			groupBoxCreditBill.Enabled = true;
			listViewCreditBillPosts.Items.Clear();
			SqlConnection objCN = new SqlConnection();
			objCN = ConnectToDatabase(databaseConnection2);
			// boolChangeText stays false while the controls are filled and is set back to true
			// only after the whole load has finished.
			boolChangeText = false;
			try {
			SqlCommand objCmd = new SqlCommand();
			objCmd.Connection = objCN;
			objCmd.CommandType = CommandType.Text;
			string strSql;
			strSql = "";
			// sqlString is appended after AND, so it must be a complete condition over the
			// CreditBill and Customer columns; only active credit bills are considered and only
			// the first matching row is read.
			strSql = "SELECT CreditBill.CreditBillID,CreditBill.BillNumber,CreditBill.BillDate,CreditBill.Billed,CreditBill.Currency,CreditBill.Accounted,CreditBill.Comment,CreditBill.Terminated,CreditBill.SuspectedLoss,CreditBill.ActualLoss,Customer.Name,Customer.CustomerNumber,Customer.OrganisationNumber FROM CreditBill, Customer WHERE CreditBill.Active = 'True' AND Customer.CustomerID = CreditBill.CustomerID AND " + sqlString;
			// The SQL text contains no {0} placeholder, so this.Name is never inserted and the
			// text is used as built.
			objCmd.CommandText = String.Format(strSql, this.Name);
			objCN.Open();
			objDataReader = objCmd.ExecuteReader();
			if (objDataReader.HasRows) {
				objDataReader.Read();
				// currentCreditBill comes from the found row; every post query below and every
				// later save keys on it.
				currentCreditBill = objDataReader["CreditBillID"].ToString();
				DateTime dtime;
				try {
					// A BillDate that cannot be converted is ignored here, leaving the date picker
					// at the value it already held.
					dtime = Convert.ToDateTime(objDataReader["BillDate"].ToString());
					dateTimePickerCreditBillDate.Value = dtime;
				}
				catch (Exception) { }
				textBoxCreditBillCustomerName.Text = objDataReader["Name"].ToString();
				textBoxCreditBillCustomerNumber.Text = objDataReader["CustomerNumber"].ToString();
				textBoxCreditBillOrganisationNumber.Text = objDataReader["OrganisationNumber"].ToString();
				textBoxCreditBillNumber.Text = objDataReader["BillNumber"].ToString();
				// Bit columns read as text give "True" or "False", which Convert.ToBoolean turns
				// back into the checkbox states.
				checkBoxCreditBillBilled.Checked = Convert.ToBoolean(objDataReader["Billed"].ToString());
				strCurrency = objDataReader["Currency"].ToString();
				checkBoxCreditBillAccounted.Checked = Convert.ToBoolean(objDataReader["Accounted"].ToString());
				checkBoxCreditBillTerminated.Checked = Convert.ToBoolean(objDataReader["Terminated"].ToString());
				checkBoxCreditBillSuspectedLoss.Checked = Convert.ToBoolean(objDataReader["SuspectedLoss"].ToString());
				checkBoxCreditBillActualLoss.Checked = Convert.ToBoolean(objDataReader["ActualLoss"].ToString());
				// The comment text itself is not shown in the panel; only the button caption
				// changes, and a NULL column reads as an empty string and so selects
				// strCommentTextEmpty.
				if (String.IsNullOrEmpty(objDataReader["Comment"].ToString()) == true) {
					buttonCreditBillComment.Text = strCommentTextEmpty;
				}
				else {
					buttonCreditBillComment.Text = strCommentTextText;
				}
				} else {
				// When no row matches, selectedLanguage picks the message, with any code other
				// than en, no, de and fi getting the last text; the method does not return, so the
				// post queries still run with currentCreditBill unchanged.
				message = "";
				if (selectedLanguage == "en") {
					message = "The credit invoice could not be found. This may be because the credit invoice number has been changed.";
				}
				else if (selectedLanguage == "no") {
					message = "Kredittfakturaen ble ikke funnet. Dette kan skyldes at faktura nummeret har blitt endret.";
				}
				else if (selectedLanguage == "de") {
					message = "Kreditfakturaen kunne ikke findes. Det kan skyldes, at kreditfakturanummeret er blevet ændret.";
				}
				else if (selectedLanguage == "fi") {
					message = "Luottolaskutusta ei löytynyt. Tämä voi johtua siitä, että luottolaskun numeroa on muutettu.";
				}
				else {
					message = "Kreditfakturan kunde inte hittas. Detta kan bero på att kreditfakturanumret har ändrats.";
				}
				MessageBox.Show(message, GetMessageTitle(message), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
			}
			// The connection is closed after each query so the next ExecuteReader can open it
			// again; closing it also ends the reader still open on it.
			objCN.Close();
			// The @CreditBillID parameter is added once, after the header query, which uses none,
			// and stays on objCmd for all five post queries because only CommandText changes
			// between them.
			objCmd.Parameters.AddWithValue("@CreditBillID", currentCreditBill);
			// Creditagreementlist
			strSql = "SELECT CreditAgreementPost.DateCreated,AgreementPost.Amount,AgreementPost.Price,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Discount,AgreementPost.Description,AgreementPost.VatPercent,AgreementPost.Number AS 'PostNumber',OrderAgreement.OrderNumber,Bill.BillNumber,Bill.BillDate,Bill.Currency,TemplateAgreement.Name,TemplateAgreement.Number FROM CreditAgreementPost, AgreementPost, OrderAgreement, Bill, TemplateAgreement WHERE CreditAgreementPost.Active = 'True' AND OrderAgreement.OrderAgreementID = AgreementPost.OrderAgreementID AND TemplateAgreement.TemplateAgreementID = AgreementPost.TemplateAgreementID AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND AgreementPost.BillID = Bill.BillID AND CreditAgreementPost.CreditBillID = @CreditBillID";
			// Credited agreement posts are found through CreditAgreementPost, which links this
			// credit bill to AgreementPost rows; each row also brings the original bill's number,
			// date and currency and the template's name and number for display.
			objCmd.CommandText = String.Format(strSql, this.Name);
			objCN.Open();
			objDataReader = objCmd.ExecuteReader();
			if (objDataReader.HasRows) {
				while (objDataReader.Read()) {
					// The line price excluding VAT comes from CalculateAgreementPrice, given
					// price, amount, discount and the two billing interval values, all parsed from
					// their text form.
					totalPriceExcludingVat = CalculateAgreementPrice(Convert.ToDouble(objDataReader["Price"].ToString()), Convert.ToDouble(objDataReader["Amount"].ToString()), Convert.ToDouble(objDataReader["Discount"].ToString()), Convert.ToDouble(objDataReader["BillIntervall"].ToString()), Convert.ToDouble(objDataReader["BillIntervallDays"].ToString()));
					totalAmountExcludingVat = totalAmountExcludingVat + totalPriceExcludingVat;
					// vatAmount adds up VAT across the posts of all five lists as VatPercent ×
					// line price / 100; for example, 25 × 180 / 100 = 45.
					vatAmount = (Convert.ToDouble(objDataReader["VatPercent"].ToString()) * totalPriceExcludingVat / 100) + vatAmount;
					// totalAmount holds the price including VAT for this line only, not a running
					// total: VatPercent 25 and 180 excluding VAT give (25 + 100) / 100 × 180 =
					// 225, which is shown in the row and added to totalPriceTotal.
					totalAmount = ((Convert.ToDouble(objDataReader["VatPercent"].ToString()) + 100) / 100) * totalPriceExcludingVat;
					// Each row's prices are formatted in the currency of the original bill the
					// post belongs to, not in the credit bill's own currency.
					CreditBillPostsAddItem(Convert.ToDateTime(objDataReader["DateCreated"].ToString()).ToShortDateString(), objDataReader["BillNumber"].ToString(), Convert.ToDateTime(objDataReader["BillDate"].ToString()).ToShortDateString(), objDataReader["PostNumber"].ToString(), objDataReader["Number"].ToString(), objDataReader["Name"].ToString(), objDataReader["OrderNumber"].ToString(), objDataReader["Description"].ToString(), objDataReader["Amount"].ToString(), ConvertToPrice(objDataReader["Currency"].ToString(), totalPriceExcludingVat.ToString(), false, false), ConvertToPrice(objDataReader["Currency"].ToString(), totalAmount.ToString(), false, false));
					totalPriceTotal = totalPriceTotal + totalAmount;
				}
			}
			objCN.Close();
			// Creditservicelist
			strSql = "SELECT CreditServicePost.DateCreated,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.VatPercent,ServicePost.Number AS 'PostNumber',OrderService.OrderNumber,Bill.BillNumber,Bill.BillDate,Bill.Currency,TemplateService.Name,TemplateService.Number FROM CreditServicePost, ServicePost, OrderService, Bill, TemplateService WHERE CreditServicePost.Active = 'True' AND OrderService.OrderServiceID = ServicePost.OrderServiceID AND TemplateService.TemplateServiceID = ServicePost.TemplateServiceID AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND ServicePost.BillID = Bill.BillID AND CreditServicePost.CreditBillID = @CreditBillID";
			objCmd.CommandText = String.Format(strSql, this.Name);
			objCN.Open();
			objDataReader = objCmd.ExecuteReader();
			if (objDataReader.HasRows) {
				while (objDataReader.Read()) {
					// Service posts have no billing interval: the line price is price × amount,
					// reduced by Discount percent, so price 100, amount 2 and discount 10 give 200
					// × (100 − 10) / 100 = 180.
					totalPriceExcludingVat = Convert.ToDouble(objDataReader["Price"].ToString()) * Convert.ToDouble(objDataReader["Amount"].ToString());
					totalPriceExcludingVat = ((100 - Convert.ToDouble(objDataReader["Discount"].ToString())) / 100) * totalPriceExcludingVat;
					totalAmountExcludingVat = totalAmountExcludingVat + totalPriceExcludingVat;
					vatAmount = (Convert.ToDouble(objDataReader["VatPercent"].ToString()) * totalPriceExcludingVat / 100) + vatAmount;
					totalAmount = ((Convert.ToDouble(objDataReader["VatPercent"].ToString()) + 100) / 100) * totalPriceExcludingVat;
					CreditBillPostsAddItem(Convert.ToDateTime(objDataReader["DateCreated"].ToString()).ToShortDateString(), objDataReader["BillNumber"].ToString(), Convert.ToDateTime(objDataReader["BillDate"].ToString()).ToShortDateString(), objDataReader["PostNumber"].ToString(), objDataReader["Number"].ToString(), objDataReader["Name"].ToString(), objDataReader["OrderNumber"].ToString(), objDataReader["Description"].ToString(), objDataReader["Amount"].ToString(), ConvertToPrice(objDataReader["Currency"].ToString(), totalPriceExcludingVat.ToString(), false, false), ConvertToPrice(objDataReader["Currency"].ToString(), totalAmount.ToString(), false, false));
					totalPriceTotal = totalPriceTotal + totalAmount;
				}
			}
			objCN.Close();
			// Creditfeelist
			strSql = "SELECT CreditFeePost.DateCreated,FeePost.Price,FeePost.Description,FeePost.VatPercent,FeePost.Number AS 'PostNumber',OrderFee.OrderNumber,Bill.BillNumber,Bill.BillDate,Bill.Currency,TemplateFee.Name,TemplateFee.Number FROM CreditFeePost, FeePost, OrderFee, Bill, TemplateFee WHERE CreditFeePost.Active = 'True' AND OrderFee.OrderFeeID = FeePost.OrderFeeID AND TemplateFee.TemplateFeeID = FeePost.TemplateFeeID AND CreditFeePost.FeePostID = FeePost.FeePostID AND FeePost.BillID = Bill.BillID AND CreditFeePost.CreditBillID = @CreditBillID";
			objCmd.CommandText = String.Format(strSql, this.Name);
			objCN.Open();
			objDataReader = objCmd.ExecuteReader();
			if (objDataReader.HasRows) {
				while (objDataReader.Read()) {
					// Fee posts carry no quantity or discount: Price is the whole line excluding
					// VAT, and the row shows "1" as the quantity. CalculatePriceInclVat supplies
					// the figure including VAT from the VAT percent.
					totalPriceExcludingVat = Convert.ToDouble(objDataReader["Price"].ToString());
					totalAmountExcludingVat = totalAmountExcludingVat + totalPriceExcludingVat;
					vatAmount = (Convert.ToDouble(objDataReader["VatPercent"].ToString()) * totalPriceExcludingVat / 100) + vatAmount;
					totalAmount = CalculatePriceInclVat(totalPriceExcludingVat, Convert.ToDouble(objDataReader["VatPercent"].ToString()));
					totalPriceTotal = totalPriceTotal + totalAmount;
					CreditBillPostsAddItem(Convert.ToDateTime(objDataReader["DateCreated"].ToString()).ToShortDateString(), objDataReader["BillNumber"].ToString(), Convert.ToDateTime(objDataReader["BillDate"].ToString()).ToShortDateString(), objDataReader["PostNumber"].ToString(), objDataReader["Number"].ToString(), objDataReader["Name"].ToString(), objDataReader["OrderNumber"].ToString(), objDataReader["Description"].ToString(), "1", ConvertToPrice(objDataReader["Currency"].ToString(), totalPriceExcludingVat.ToString(), false, false), ConvertToPrice(objDataReader["Currency"].ToString(), totalAmount.ToString(), false, false));
				}
			}
			objCN.Close();
			// Creditfeelist som er lagd ut for purregebyr
			strSql = "SELECT CreditFeePost.DateCreated,FeePost.Price,FeePost.Description,FeePost.VatPercent,FeePost.Number AS 'PostNumber',OrderFee.OrderNumber,Bill.BillNumber,Bill.BillDate,Bill.Currency,TemplateFee.Name,TemplateFee.Number FROM CreditFeePost, FeePost, OrderFee, TemplateFee, Bill, BillRemind WHERE CreditFeePost.Active = 'True' AND OrderFee.OrderFeeID = FeePost.OrderFeeID AND TemplateFee.TemplateFeeID = FeePost.TemplateFeeID AND CreditFeePost.FeePostID = FeePost.FeePostID AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.BillID = Bill.BillID AND CreditFeePost.CreditBillID = @CreditBillID";
			// Reminder fees are not tied to a bill directly, so this query reaches the bill
			// through FeePost.BillRemindID and BillRemind.BillID instead of FeePost.BillID;
			// otherwise its rows are summed and shown exactly like the fee list above.
			objCmd.CommandText = String.Format(strSql, this.Name);
			objCN.Open();
			objDataReader = objCmd.ExecuteReader();
			if (objDataReader.HasRows) {
				while (objDataReader.Read()) {
					totalPriceExcludingVat = Convert.ToDouble(objDataReader["Price"].ToString());
					totalAmountExcludingVat = totalAmountExcludingVat + totalPriceExcludingVat;
					vatAmount = (Convert.ToDouble(objDataReader["VatPercent"].ToString()) * totalPriceExcludingVat / 100) + vatAmount;
					totalAmount = CalculatePriceInclVat(totalPriceExcludingVat, Convert.ToDouble(objDataReader["VatPercent"].ToString()));
					totalPriceTotal = totalPriceTotal + totalAmount;
					CreditBillPostsAddItem(Convert.ToDateTime(objDataReader["DateCreated"].ToString()).ToShortDateString(), objDataReader["BillNumber"].ToString(), Convert.ToDateTime(objDataReader["BillDate"].ToString()).ToShortDateString(), objDataReader["PostNumber"].ToString(), objDataReader["Number"].ToString(), objDataReader["Name"].ToString(), objDataReader["OrderNumber"].ToString(), objDataReader["Description"].ToString(), "1", ConvertToPrice(objDataReader["Currency"].ToString(), totalPriceExcludingVat.ToString(), false, false), ConvertToPrice(objDataReader["Currency"].ToString(), totalAmount.ToString(), false, false));
				}
			}
			objCN.Close();
			// Creditbilllist
			strSql = "SELECT CreditBillPost.DateCreated,CreditBillPost.Price,CreditBillPost.Vat,CreditBillPost.Description,Bill.BillNumber,Bill.BillDate,Bill.Currency FROM CreditBillPost, Bill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.BillID = Bill.BillID AND CreditBillPost.CreditBillID = @CreditBillID";
			// Free-text credit posts store VAT as an amount in Vat, not as a percent, so it is
			// added as it stands: Price 100 and Vat 25 give 125 including VAT. The post, template,
			// name and order columns stay empty because these rows have no template or order.
			objCmd.CommandText = String.Format(strSql, this.Name);
			objCN.Open();
			objDataReader = objCmd.ExecuteReader();
			if (objDataReader.HasRows) {
				while (objDataReader.Read()) {
					totalPriceExcludingVat = Convert.ToDouble(objDataReader["Price"].ToString());
					totalAmountExcludingVat = totalAmountExcludingVat + totalPriceExcludingVat;
					vatAmount = Convert.ToDouble(objDataReader["Vat"].ToString()) + vatAmount;
					totalAmount = Convert.ToDouble(objDataReader["Vat"].ToString()) + totalPriceExcludingVat;
					totalPriceTotal = totalPriceTotal + totalAmount;
					CreditBillPostsAddItem(Convert.ToDateTime(objDataReader["DateCreated"].ToString()).ToShortDateString(), objDataReader["BillNumber"].ToString(), Convert.ToDateTime(objDataReader["BillDate"].ToString()).ToShortDateString(), "", "", "", "", objDataReader["Description"].ToString(), "1", ConvertToPrice(objDataReader["Currency"].ToString(), totalPriceExcludingVat.ToString(), false, false), ConvertToPrice(objDataReader["Currency"].ToString(), totalAmount.ToString(), false, false));
				}
			}
			objCN.Close();
			// The three totals use strCurrency from the credit bill header, which stays "" when no
			// header row was found; the total including VAT passes true as the third
			// ConvertToPrice argument, where every other call passes false.
			textBoxCreditBillTotalPriceExcl.Text = ConvertToPrice(strCurrency, totalAmountExcludingVat.ToString(), false, false);
			textBoxCreditBillTotalPriceIncl.Text = ConvertToPrice(strCurrency, totalPriceTotal.ToString(), true, false);
			textBoxCreditBillVat.Text = ConvertToPrice(strCurrency, vatAmount.ToString(), false, false);
			} catch (SqlException errorMessage)
			{
				// On a SqlException the finally block still closes the connection, then the method
				// returns, so restoring boolChangeText, CreditBillSaved, the note button and the
				// log entry are all skipped.
				SqlExceptionError(errorMessage);
				return;
			} finally {
				
			objCN.Close();
			}
			// SQL Connection must be closed at all times.
			boolChangeText = true;
			// CreditBillSaved must run after the list is filled, since it enables the delete
			// button only when the list has no rows and enables the other buttons only when
			// currentCreditBill is set.
			CreditBillSaved();
			buttonCreditBillComment.Enabled = true;
			// The note button and the Select log entry both use currentCreditBill as the record
			// key.
			UpdateNoteButton("CreditBill", currentCreditBill, buttonCreditBillNote);
			InsertLogEntry(SqlTransactionType.Select, "CreditBill", currentCreditBill);
		}
		
		/// <summary>
		/// In the method Credit BillPostsAdd an item is added to the listviewCreditBillPosts that is in the item panel.
		/// </summary>
		/// <param name="date"></param>
		/// <param name="billNumber"></param>
		/// <param name="billDate"></param>
		/// <param name="postNumber"></param>
		/// <param name="templateNumber"></param>
		/// <param name="name"></param>
		/// <param name="orderNumber"></param>
		/// <param name="description"></param>
		/// <param name="price"></param>
		/// <param name="amount"></param>
		/// <param name="totalPrice"></param>

		void CreditBillPostsAddItem(string date, string billNumber, string billDate, string postNumber, string templateNumber, string name, string orderNumber, string description, string price, string amount, string totalPrice)
		{
			// billDate is parsed again and shortened; a text that cannot be parsed is shown as
			// strStandard_UnknownFormat instead of making the row fail.
			try
			{
				DateTime dt = Convert.ToDateTime(billDate);
				billDate = dt.ToShortDateString();
			}
			catch (Exception)
			{
				billDate = strStandard_UnknownFormat;
			}
			// Subitems are added in a fixed order: date, bill number, bill date, post number,
			// template number, name, order number and description, then the last three parameters.
			// Callers pass the post quantity, the price excluding VAT and the price including VAT
			// into price, amount and totalPrice, so those fill the last three columns.
			ListViewItem lvi = new ListViewItem();
			lvi.Text = date;
			lvi.SubItems.Add(billNumber);
			lvi.SubItems.Add(billDate);
			lvi.SubItems.Add(postNumber);
			lvi.SubItems.Add(templateNumber);
			lvi.SubItems.Add(name);
			lvi.SubItems.Add(orderNumber);
			lvi.SubItems.Add(description);
			lvi.SubItems.Add(price);
			lvi.SubItems.Add(amount);
			lvi.SubItems.Add(totalPrice);
			listViewCreditBillPosts.Items.Add(lvi);
		}

		/// <summary>
		/// In the method CreditBillClear the controls of the item panel are cleared.
		/// </summary>
		void CreditBillClear()
		{
			// currentCreditBill is emptied first because UpdateNoteButton and CreditBillSaved
			// below read it; an empty id makes CreditBillSaved disable the customer, credit, note
			// and delete-post buttons.
			currentCreditBill = "";
			listViewCreditBillPosts.Items.Clear();
			DateTime today = DateTime.Now;
			dateTimePickerCreditBillDate.Value = today;
			textBoxCreditBillCustomerName.Text = "";
			textBoxCreditBillCustomerNumber.Text = "";
			textBoxCreditBillOrganisationNumber.Text = "";
			textBoxCreditBillNumber.Text = "";
			textBoxCreditBillTotalPriceExcl.Text = "";
			textBoxCreditBillTotalPriceIncl.Text = "";
			textBoxCreditBillVat.Text = "";
			checkBoxCreditBillBilled.Checked = false;
			checkBoxCreditBillTerminated.Checked = false;
			checkBoxCreditBillSuspectedLoss.Checked = false;
			checkBoxCreditBillActualLoss.Checked = false;
			groupBoxCreditBill.Enabled = false;
			buttonCreditBillDelete.Enabled = false;
			buttonCreditBillComment.Enabled = false;
			buttonCreditBillComment.Text = strCommentTextEmpty;
			UpdateNoteButton("CreditBill", currentCreditBill, buttonCreditBillNote);
			// CreditBillSaved runs last, so its rules set the final button states; with the list
			// just emptied, it enables buttonCreditBillDelete again after the line above disabled
			// it.
			CreditBillSaved();
		}
		
		/// <summary>
		/// In the method CreditBillSaved, the controls of the item panel are reset to the saved state.
		/// </summary>
		void CreditBillSaved()
		{
			// CreditBillSaveChanges treats only controls coloured colorChangedText as edited, so
			// resetting every field to colorSavedText here makes them count as unchanged; the save
			// button is disabled as well.
			bool isChecked = true;
			buttonCreditBillSaveChanges.Enabled = false;
			dateTimePickerCreditBillDate.ForeColor = colorSavedText;
			textBoxCreditBillCustomerName.ForeColor = colorSavedText;
			textBoxCreditBillCustomerNumber.ForeColor = colorSavedText;
			textBoxCreditBillNumber.ForeColor = colorSavedText;
			textBoxCreditBillTotalPriceExcl.ForeColor = colorSavedText;
			textBoxCreditBillTotalPriceIncl.ForeColor = colorSavedText;
			textBoxCreditBillVat.ForeColor = colorSavedText;
			checkBoxCreditBillBilled.ForeColor = colorSavedText;
			checkBoxCreditBillTerminated.ForeColor = colorSavedText;
			checkBoxCreditBillSuspectedLoss.ForeColor = colorSavedText;
			checkBoxCreditBillActualLoss.ForeColor = colorSavedText;
			labelCreditBillDate.ForeColor = colorSavedText;
			// A credit bill can be deleted only while its post list is empty; a single row
			// disables buttonCreditBillDelete.
			if (listViewCreditBillPosts.Items.Count == 0)
			{
				buttonCreditBillDelete.Enabled = true;
			}
			else
			{
				buttonCreditBillDelete.Enabled = false;
			}
			// With no current credit bill, every button that acts on one is disabled.
			if (currentCreditBill == "")
			{
				buttonCreditBillCustomer.Enabled = false;
				buttonCreditBill.Enabled = false;
				buttonCreditBillNote.Enabled = false;
				buttonCreditBillDeletePost.Enabled = false;
			} else {
				buttonCreditBillCustomer.Enabled = true;
				buttonCreditBill.Enabled = true;
				buttonCreditBillNote.Enabled = true;
				buttonCreditBillDeletePost.Enabled = true;
			}
			// Billed locks the bill date, and Accounted locks the Billed checkbox, so an accounted
			// bill's billed state cannot be changed in this panel.
			if (checkBoxCreditBillBilled.Checked == isChecked) {
				dateTimePickerCreditBillDate.Enabled = false;
			} else {
				dateTimePickerCreditBillDate.Enabled = true;
			}
			if (checkBoxCreditBillAccounted.Checked == isChecked) {
				checkBoxCreditBillBilled.Enabled = false;
			} else {
				checkBoxCreditBillBilled.Enabled = true;
			}
		}
		
		/// <summary>
		/// In the method CreditBillSaveChanges the user saves changes made to a selected bill. If the bill number doesn't already exist
		/// (in which case the user is asked to change the number before attempting to save the changes again), then the query for 
		/// updating the database will be run. This method includes functionality for history entries in the database.
		/// </summary>
		
		void CreditBillSaveChanges()
		{
			SqlConnection objCN = new SqlConnection();
			objCN = ConnectToDatabase(databaseConnection2);
			
			// First we check if the credit bill number is being changed, and if so, if the new number doesn't already exist
			// in the database.
			string oldBillNumber = "";
			try {
			SqlCommand objCmd = new SqlCommand();
			objCmd.Connection = objCN;
			objCmd.CommandType = CommandType.Text;
			string strSql = "";
			// The stored number is compared with the text box; oldBillNumber is set only when they
			// differ, so an empty value skips both the duplicate check and the list rename.
			strSql = "SELECT BillNumber FROM CreditBill WHERE CreditBillID = @CreditBillID";
			objCmd.Parameters.AddWithValue("@CreditBillID", currentCreditBill);
			objCmd.CommandText = String.Format(strSql, this.Name);
			objCN.Open();
			SqlDataReader objDataReader;
			objDataReader = objCmd.ExecuteReader();
			if (objDataReader.HasRows) {
				objDataReader.Read();
				if (objDataReader["BillNumber"].ToString() != textBoxCreditBillNumber.Text)
				{
					oldBillNumber = objDataReader["BillNumber"].ToString();
				}
			}
			} catch (SqlException errorMessage)
			{
				SqlExceptionError(errorMessage);
				return;
			} finally {
			
			objCN.Close();
			}
			if (oldBillNumber != "") {
				try {
				SqlCommand objCmd = new SqlCommand();
				objCmd.Connection = objCN;
				objCmd.CommandType = CommandType.Text;
				string strSql = "";
				// The duplicate check excludes this bill's own row by CreditBillID, so only
				// another credit bill already holding the new number counts as a conflict.
				strSql = "SELECT BillNumber FROM CreditBill WHERE CreditBillID != @CreditBillID AND BillNumber = @BillNumber";
				objCmd.Parameters.AddWithValue("@CreditBillID", currentCreditBill);
				objCmd.Parameters.AddWithValue("@BillNumber", textBoxCreditBillNumber.Text);
				objCmd.CommandText = String.Format(strSql, this.Name);
				objCN.Open();
				SqlDataReader objDataReader;
				objDataReader = objCmd.ExecuteReader();
				string billNumber = "";
				if (objDataReader.HasRows) {
					objDataReader.Read();
					billNumber = objDataReader["BillNumber"].ToString();
					string message;
					message = "";
					if (selectedLanguage == "en") {
						message = "A credit invoice with the same number already exists.";
					}
					else if (selectedLanguage == "no") {
						message = "En kredittfaktura med samme nummer eksisterer allerede.";
					}
					else if (selectedLanguage == "de") {
						message = "En kreditfaktura med samme nummer eksisterer allerede.";
					}
					else if (selectedLanguage == "fi") {
						message = "Luettelolasku, jolla on sama numero, on jo olemassa.";
					}
					else {
						message = "En kreditfaktura med samma nummer finns redan.";
					}
					// A duplicate ends the save before ProcessStart, history or the update,
					// leaving the edited fields marked as changed so the user can change the
					// number and save again.
					MessageBox.Show(message, GetMessageTitle(message), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
					objCN.Close();
					return;
				}
				} catch (SqlException errorMessage)
				{
					SqlExceptionError(errorMessage);
					return;
				} finally {
					objCN.Close();
				}
				// The list entry with the old number is renamed only after the new number is
				// accepted, so CreditBillListUpdateCurrentList below can find that row by the new
				// number.
				ChangeTextInListView(listViewCreditBill, 0, oldBillNumber, textBoxCreditBillNumber.Text);
			}
			// Update query
			// If Credit Bill number is changed. Update History
			ProcessStart();
			DateTime timeOfModification;
			timeOfModification = DateTime.Now;
			string changeId;
			// One changeId from HistoryAdd groups the per-field history entries of this save; all
			// of them share timeOfModification, which also becomes DateModified in the update.
			changeId = HistoryAdd(timeOfModification, "CreditBill", currentCreditBill);
			// History is written only for controls still coloured colorChangedText, and this must
			// happen before the update block calls CreditBillSaved, which resets those colours;
			// for the date, the label's colour is checked, not the picker's.
			if (textBoxCreditBillNumber.ForeColor == colorChangedText)
			{
				HistoryAddInt(changeId, timeOfModification, "CreditBill", currentCreditBill, "BillNumber", textBoxCreditBillNumber.Text);
			}
			if (labelCreditBillDate.ForeColor == colorChangedText)
			{
				DateTime date = dateTimePickerCreditBillDate.Value;
				HistoryAddDate(changeId, timeOfModification, "CreditBill", currentCreditBill, "BillDate", date);
			}
			if (checkBoxCreditBillBilled.ForeColor == colorChangedText)
			{
				HistoryAddBoolean(changeId, timeOfModification, "CreditBill", currentCreditBill, "Billed", checkBoxCreditBillBilled.Checked);
			}
			if (checkBoxCreditBillTerminated.ForeColor == colorChangedText)
			{
				HistoryAddBoolean(changeId, timeOfModification, "CreditBill", currentCreditBill, "Terminated", checkBoxCreditBillTerminated.Checked);
			}
			if (checkBoxCreditBillSuspectedLoss.ForeColor == colorChangedText)
			{
				HistoryAddBoolean(changeId, timeOfModification, "CreditBill", currentCreditBill, "SuspectedLoss", checkBoxCreditBillSuspectedLoss.Checked);
			}
			if (checkBoxCreditBillActualLoss.ForeColor == colorChangedText)
			{
				HistoryAddBoolean(changeId, timeOfModification, "CreditBill", currentCreditBill, "ActualLoss", checkBoxCreditBillActualLoss.Checked);
			}
			try {
			SqlCommand objCmd = new SqlCommand();
			objCmd.Connection = objCN;
			objCmd.CommandType = CommandType.Text;
			string strSql = "";
			// Dates go through ConvertToSqlDate and ConvertToSqlDateTime, and the booleans are
			// concatenated as "True" or "False", the same text the Active = 'True' filters compare
			// against; the number, user and id are passed as parameters.
			strSql = "UPDATE CreditBill SET BillNumber = @BillNumber, BillDate = '" + ConvertToSqlDate(dateTimePickerCreditBillDate.Value) + "', Billed = '" + checkBoxCreditBillBilled.Checked + "', Terminated = '" + checkBoxCreditBillTerminated.Checked + "', SuspectedLoss = '" + checkBoxCreditBillSuspectedLoss.Checked + "', ActualLoss = '" + checkBoxCreditBillActualLoss.Checked + "', DateModified = '" + ConvertToSqlDateTime(timeOfModification) + "', UserModified = @UserModified WHERE CreditBillID = @CreditBillID";
			objCmd.Parameters.AddWithValue("@BillNumber", textBoxCreditBillNumber.Text);
			objCmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
			objCmd.Parameters.AddWithValue("@CreditBillID", currentCreditBill);
			objCmd.CommandText = String.Format(strSql, this.Name);
			objCN.Open();
			int intRowsUpdated;
			intRowsUpdated = objCmd.ExecuteNonQuery();
			CreditBillSaved();
			} catch (SqlException errorMessage)
			{
				SqlExceptionError(errorMessage);
				return;
			} finally {
			objCN.Close();
			}
			// The list refresh looks for rows by the new number, then the history query and the
			// Update log entry are written.
			CreditBillListUpdateCurrentList(textBoxCreditBillNumber.Text, listViewCreditBill);
			HistoryInsertSqlQuery();
			InsertLogEntry(SqlTransactionType.Update, "CreditBill", currentCreditBill);
			ProcessStop();
		}
		
		/// <summary>
		/// In the method CreditBillListUpdateCurrentList a the current items in the listViewCreditBill changes if data in
		/// the databse changes.
		/// </summary>
		/// <param name="strCheck"></param>
		/// <param name="listView"></param>
		void CreditBillListUpdateCurrentList(string strCheck, ListView listView)
		{
			// An empty strCheck means refreshing every row, and that is skipped entirely when
			// intUpdateCurrentListMax is positive and the list is longer; for example, a limit of
			// 200 with 350 rows. A limit of 0 applies no limit.
			if (strCheck == "" && intUpdateCurrentListMax > 0 && intUpdateCurrentListMax < listView.Items.Count)
			{

				return;
			}
			int intListItem;
			SqlDataReader objDataReader;
			int intListCount = listView.Items.Count;
			string strBilled, strTerminated;
			SqlConnection objCN = new SqlConnection();
			objCN = ConnectToDatabase(databaseConnection2);
			
			intListItem = 0;
			while (intListItem < intListCount)
			{
				// Rows are matched on their first column, the bill number; strCheck "" matches
				// every row.
				if (strCheck == listView.Items[intListItem].Text || strCheck == "")
				{
					try {
					SqlCommand objCmd = new SqlCommand();
					objCmd.Connection = objCN;
					objCmd.CommandType = CommandType.Text;
					string strSql = "";
					strSql = "SELECT CreditBill.BillNumber,CreditBill.BillDate,CreditBill.Billed,CreditBill.Terminated,Customer.Name,Customer.CustomerNumber FROM CreditBill, Customer WHERE CreditBill.Active = 'True' AND CreditBill.CustomerID = Customer.CustomerID  AND CreditBill.BillNumber = @BillNumber";
					// Each matching row is read again by its bill number, opening and closing the
					// connection once per row; a number no longer found among active credit bills
					// leaves its row untouched.
					objCmd.Parameters.AddWithValue("@BillNumber", listView.Items[intListItem].Text);
					objCmd.CommandText = String.Format(strSql, this.Name);
					objCN.Open();
					objDataReader = objCmd.ExecuteReader();
					if (objDataReader.HasRows)
					{
						objDataReader.Read();
						// Billed and Terminated are shown as strStandard_Yes or strStandard_No
						// text rather than checkboxes.
						if (Convert.ToBoolean(objDataReader["Billed"].ToString()) == false)
						{
							strBilled = strStandard_No;
						} else {
							strBilled = strStandard_Yes;
						}
						if (Convert.ToBoolean(objDataReader["Terminated"].ToString()) == false)
						{
							strTerminated = strStandard_No;
						} else {
							strTerminated = strStandard_Yes;
						}
						// Columns 0 to 5 are, in order, number, date, customer number, customer
						// name, billed and terminated; SubItems[0] is the item's own Text, so the
						// match key is rewritten too.
						listView.Items[intListItem].SubItems[0].Text = objDataReader["BillNumber"].ToString();
						DateTime dt = Convert.ToDateTime(objDataReader["BillDate"].ToString());
						listView.Items[intListItem].SubItems[1].Text = dt.ToShortDateString();
						listView.Items[intListItem].SubItems[2].Text = objDataReader["CustomerNumber"].ToString();
						listView.Items[intListItem].SubItems[3].Text = objDataReader["Name"].ToString();
						listView.Items[intListItem].SubItems[4].Text = strBilled;
						listView.Items[intListItem].SubItems[5].Text = strTerminated;
					}
					} catch (SqlException errorMessage)
					{
						// A SqlException stops the loop for the remaining rows and skips the log
						// entry.
						SqlExceptionError(errorMessage);
						return;
					} finally {
						objCN.Close();
					}
				}
				intListItem = intListItem + 1;
			}
			// A single MultiSelect entry with the id "-1" logs the whole refresh rather than one
			// entry per row.
			InsertLogEntry(SqlTransactionType.MultiSelect, "CreditBill", "-1");
		}
	}
}
