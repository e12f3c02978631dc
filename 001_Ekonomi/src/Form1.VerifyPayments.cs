/*
 * Marks open bills as paid from their unfinalised payments, settles reminder fees from any
 * surplus, and books any remaining difference as a customer transaction. A count query sizes a set
 * of parallel arrays, and a second query fills them with one row per payment. The main loop groups
 * the rows by bill and queues parameterised UPDATE statements on one shared command, which runs as
 * a single batch after the loop. The bills that were marked paid are then written to a log entry.
 * The file also shows a stored log entry in a form, rounds amounts, and saves bill edits from a
 * button.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Management;
using System.Net.Mail;
using System.Net.Mime;
using System.Data.SqlTypes;
using System.Data;
using System.IO.Compression;
using System.Xml.XPath;
using System.DirectoryServices;
using System.Management.Instrumentation;
using BarcodeLib;

namespace Ekonomi
{
	/// <summary>
	/// Sammanfattande beskrivning av Form1.
	/// </summary>
	public partial class Form1 : System.Windows.Forms.Form
	{
		
		/// <summary>
		/// Per-currency settings that VerifyPayments matches by their International code to read
		/// the Ignore and Redebit thresholds; it starts empty, so until it is filled both
		/// thresholds stay zero.
		/// </summary>
		public Currencies[] currency = new Currencies[0];
		
	
		/// <summary>
		/// Returns true if any bill was marked paid, if nothing was paid but a reminder count
		/// lookup failed, or if a query after the opening reads failed; returns false if either
		/// opening read failed or no bill qualified.
		/// </summary>
		private bool VerifyPayments(string specificPaymentID, int maxWaitUpdate)
		{
            int count;
			int paidCount = 0;
			int collectCount = 0;
			bool stepFailed = false;
			string paymentIDFilter = "";
			
			// A null id also differs from "", so it adds the filter too, bound to an empty string
			// by the ?? below.
			if (specificPaymentID != "") {
				paymentIDFilter = " AND Payment.PaymentID = @PaymentID";
			}
			
			count = 0;


            using (SqlConnection connection = ConnectToDatabase(databaseConnection2))
            {
                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = connection;
                    myCommand.CommandType = CommandType.Text;
                    string strEntity;
                    strEntity = "";
                    // COUNT with no GROUP BY yields one row, so after a successful read count is
                    // at least 1 and the division for sleepTime never gets a zero length.
                    strEntity = "SELECT COUNT (PaymentID) AS 'COUNT' FROM Payment, Bill WHERE Payment.Active = 'True' AND Payment.BillID = Bill.BillID AND Payment.Finalised = 'False' AND Payment.Currency = Bill.Currency" + paymentIDFilter + " AND Bill.Active = 'True'";
                    if (paymentIDFilter != "") {
                        myCommand.Parameters.AddWithValue("@PaymentID", specificPaymentID ?? "");
                    }
                    myCommand.CommandText = string.Format(strEntity, Name);

                    connection.Open();
                    SqlDataReader calculateReader = myCommand.ExecuteReader();
                    if (calculateReader.HasRows == true)
                    {
                        calculateReader.Read();
                        // The extra slot stays empty and ends the loops that stop at the first
                        // empty BillID.
                        count = Convert.ToInt32(calculateReader["COUNT"].ToString()) + 1;
                    }
                }
                catch (SqlException SqlEx)
                {
                    SqlExceptionError(SqlEx);
                    return false;
                }
                finally
                {
                    connection.Close();
                }
            }

			
			// Parallel arrays share one index per payment row; the empty defaults mark slots the
			// second query leaves unfilled.
			var currencyID = new string[count];
			for (int i = 0; i < currencyID.Length; i++) {
				currencyID[i] = "";
			}
			
			var paymentID = new string[count];
			for (int i = 0; i < paymentID.Length; i++) {
				paymentID[i] = "";
			}
			
			var amount = new double[count];
			for (int i = 0; i < amount.Length; i++) {
				amount[i] = 0;
			}
			
			var currency = new string[count];
			for (int i = 0; i < currency.Length; i++) {
				currency[i] = "";
			}
			
			var paymentDate = new DateTime[count];
			for (int i = 0; i < paymentDate.Length; i++) {
				paymentDate[i] = System.DateTime.Now;
			}
			
			var lastBill = new bool[count];
			for (int i = 0; i < lastBill.Length; i++) {
				lastBill[i] = false;
			}

			var collect = new bool[count];
			for (int i = 0; i < collect.Length; i++) {
				collect[i] = false;
			}
			
			var billNumber = new string[count];
			for (int i = 0; i < billNumber.Length; i++) {
				billNumber[i] = "";
			}
            
            var ocr = new string[count];
            for (int i = 0; i < ocr.Length; i++)
            {
                ocr[i] = "";
            }
			
			var paidBills = new string[count];
			for (int i = 0; i < paidBills.Length; i++) {
				paidBills[i] = "";
			}
			
			var collectedBills = new string[count];
			for (int i = 0; i < collectedBills.Length; i++) {
				collectedBills[i] = "";
			}

			using (SqlConnection connection = ConnectToDatabase(databaseConnection2))
			{
				try
				{
					SqlCommand myCommand = new SqlCommand();
					myCommand.Connection = connection;
					myCommand.CommandType = CommandType.Text;
					string strEntity;
					strEntity = "";
					// Unlike the count query, this one also requires Bill.Paid = 'False', so it
					// can return fewer rows than were counted, leaving more empty slots at the
					// end.
					strEntity = "SELECT Payment.PaymentID,Payment.Amount,Payment.PaymentDate,Payment.Currency,Bill.BillID,Bill.BillNumber,Bill.OCR,Bill.LastBill,Bill.Collect FROM Payment, Bill WHERE Payment.Active = 'True' AND Payment.BillID = Bill.BillID AND Payment.Finalised = 'False' AND Payment.Currency = Bill.Currency" + paymentIDFilter + " AND Bill.Active = 'True' AND Bill.Paid = 'False'";
					if (paymentIDFilter != "") {
						myCommand.Parameters.AddWithValue("@PaymentID", specificPaymentID ?? "");
					}
					myCommand.CommandText = string.Format(strEntity, Name);
					
					connection.Open();
					SqlDataReader calculateReader = myCommand.ExecuteReader();
					// Row index for the parallel arrays; it is a short, so it is widened with
					// Convert.ToInt16 on each step.
					short i = 0;
					
					if (calculateReader.HasRows == true) {
						while (calculateReader.Read()) {
							// currencyID holds each row's BillID, and all later grouping and
							// parameters use it as the bill key.
							currencyID[i] = calculateReader["BillID"].ToString();
							billNumber[i] = calculateReader["BillNumber"].ToString();
							ocr[i] = calculateReader["OCR"].ToString();
							collect[i] = Convert.ToBoolean(calculateReader["Collect"].ToString());
							paymentID[i] = calculateReader["paymentID"].ToString();
							amount[i] = Convert.ToDouble(calculateReader["Amount"].ToString());
							currency[i] = calculateReader["Currency"].ToString();
							paymentDate[i] = Convert.ToDateTime(calculateReader["PaymentDate"].ToString());
							lastBill[i] = Convert.ToBoolean(calculateReader["LastBill"].ToString());
							i = Convert.ToInt16(i + 1);
						}
					}
				}
				catch (SqlException SqlEx)
				{
					SqlExceptionError(SqlEx);
					return false;
				}
				finally
				{
					connection.Close();
				}
			}
			
			DateTime date2 = System.DateTime.Now;
			
			string strSQLArray = "";
			// Gathers every parameter for the batched statements in strSQLArray; it gets its
			// connection and text only after the loop ends.
			SqlCommand updateCommand = new SqlCommand();
			updateCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(date2));
			updateCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
			
			// Marks rows already merged into an earlier row with the same BillID, so the outer
			// loop skips them.
			string cIteko = "#!#";		
			// Integer share of the wait budget per slot; for example 1000000 over 5 slots gives
			// 200000 for each call.
			int sleepTime = Convert.ToInt32(maxWaitUpdate / currencyID.Length);
    		for (int i = 0; i < currencyID.Length; i++) {
				WaitFormUpdate(sleepTime, "", true);
    			// Merged rows are skipped, and the first empty slot ends the loop because every
    			// row after it is empty too.
    			if (currencyID[i] == cIteko) {
    				continue;
    			} else if (string.IsNullOrEmpty(currencyID[i])) {
    				break;
    			}
    			
    			double totalAmount = amount[i];
    			
    			// Sums all payments for this bill into totalAmount and keeps the latest payment
    			// date. For example, two rows of 100 and 50 for one bill give 150 here, and the
    			// second row is marked so it is not handled again.
    			for (int b = 0; b < currencyID.Length; b++) {
					if (string.IsNullOrEmpty(currencyID[b])) {
    					break;
					}
    				if ((currencyID[i] == currencyID[b]) && (i != b)) {
    					totalAmount = amount[b] + totalAmount;
    					if (paymentDate[b] > paymentDate[i]) {
    						paymentDate[i] = paymentDate[b];
    					}
    					currencyID[b] = cIteko;
    				}
    			}
    			
    			double ignoreAmount = 0;
    			double redebitAmount = 0;
    			// If several entries share the code, the last one wins; if none matches, both
    			// thresholds stay 0.
    			for (int c = 0; c < this.currency.Length; c++) {
    				if (this.currency[c].International == currency[i]) {
    					Currencies thisCurrency = this.currency[c];
    				    ignoreAmount = thisCurrency.Ignore;
    				    redebitAmount = thisCurrency.Redebit;
					}
    			}
				
    			double billAmount = GetBillAmount(currencyID[i], 11);
    			// A positive balance means part of the bill is still owed, and a negative one
    			// means it was overpaid.
    			double balanceAmount = billAmount - totalAmount;
                double test1 = billAmount;
                TempText(test1.ToString());
                double test2 = totalAmount;
                TempText(test2.ToString());
                
                // The suffix is the row index, so each bill's parameter name is unique inside the
                // shared batch.
                string billIDParameter = "@BillID" + i;
                
                // The bill counts as settled when the shortfall is within either threshold. Billed
                // reminders are then set Paid and unbilled ones Terminated. For example, balance
                // 30, Ignore 5 and Redebit 50 take this path, and the 30 is later booked as a
                // transaction.
                if ((balanceAmount <= ignoreAmount) || (balanceAmount <= redebitAmount)) {
					updateCommand.Parameters.AddWithValue(billIDParameter, currencyID[i]);
					
					if (!string.IsNullOrEmpty(strSQLArray)) {
		    			strSQLArray = strSQLArray + " ; ";
		    		}
					strSQLArray = strSQLArray + "UPDATE BillRemind SET BillRemind.Paid = 'True',  BillRemind.DateModified = @DateModified,  BillRemind.UserModified = @UserModified WHERE BillRemind.BillID = " + billIDParameter + " AND BillRemind.Billed = 'True' ; UPDATE BillRemind SET  BillRemind.Terminated = 'True',  BillRemind.DateModified = @DateModified,  BillRemind.UserModified = @UserModified WHERE BillRemind.BillID = " + billIDParameter + " AND BillRemind.Billed = 'False'";
                } else {
                	// On the last bill a shortfall is not settled by this path, so the bill stays
                	// unpaid and its payments stay unfinalised for a later run.
                	if (lastBill[i] == true) {
						continue;
					}
					
    				double minimumBillAmount = GetBillAmount(currencyID[i], 6);
    				// Skips the bill when the payments plus the Ignore threshold do not reach the
    				// amount returned by GetBillAmount with 6.
    				if (!(ignoreAmount + totalAmount >= minimumBillAmount)) {
						continue;
					}
					
					// Added only after both skip checks, so skipped bills leave no unused
					// parameter behind.
					updateCommand.Parameters.AddWithValue(billIDParameter, currencyID[i]);

					int noOfReminds = 0;
					
					using (SqlConnection connection = ConnectToDatabase(databaseConnection2))
					{
						try
						{
							SqlCommand myCommand = new SqlCommand();
							myCommand.Connection = connection;
							myCommand.CommandType = CommandType.Text;
							string strEntity;
							strEntity = "";
							// Counts the reminders already sent and still open; their Count values
							// are numbered from 1 upwards in the loop below.
							strEntity = "SELECT COUNT (BillRemindID) AS 'COUNT' FROM BillRemind WHERE Active = 'True' AND Billed = 'True' AND Terminated = 'False' AND BillID = @BillID";
							myCommand.Parameters.AddWithValue("@BillID", currencyID[i]);
							myCommand.CommandText = string.Format(strEntity, Name);
							
							connection.Open();
							SqlDataReader calculateReader = myCommand.ExecuteReader();
							if (calculateReader.HasRows == true) {
								calculateReader.Read();
								noOfReminds = Convert.ToInt32(calculateReader["COUNT"].ToString());
							}
						}
						catch (SqlException SQLex)
						{
							SqlExceptionError(SQLex);
							// Only this failure lets the loop go on with the next bill; stepFailed
							// makes the method return true even if nothing ends up paid.
							stepFailed = true;
							continue;
						}
						finally
						{
							connection.Close();
						}
					}
					
					
					// Money paid beyond the amount from GetBillAmount with 6, which is spent on
					// reminder fees in reminder order.
					double balanceToRemindFee = totalAmount - minimumBillAmount;
					double reminderFee2;
					
					// Reminder number i2 runs from 1 to noOfReminds, and each pass reads the fee
					// lines tied to that reminder.
					for (short i2 = 1; i2 < noOfReminds + 1; i2++) {
						reminderFee2 = 0;
						
						using (SqlConnection connection = ConnectToDatabase(databaseConnection2))
						{
							try
							{
								SqlCommand myCommand = new SqlCommand();
								myCommand.Connection = connection;
								myCommand.CommandType = CommandType.Text;
								string strEntity;
								strEntity = "";
								strEntity = "SELECT FeePost.Price, FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID AND BillRemind.Count = @Count";
								myCommand.Parameters.AddWithValue("@BillID", currencyID[i]);
								myCommand.Parameters.AddWithValue("@Count", i2.ToString());
								myCommand.CommandText = string.Format(strEntity, Name);
								
								connection.Open();
								SqlDataReader calculateReader = myCommand.ExecuteReader();
								
								
								if (calculateReader.HasRows == true) {
									while (calculateReader.Read()) {
								    	double tempAmount1 = Convert.ToDouble(calculateReader["Price"].ToString());
								    	// Adds VAT to the price; for example a price of 50 at 25
								    	// percent gives 12.5 + 50 = 62.5.
								    	tempAmount1 = Convert.ToDouble(calculateReader["VatPercent"].ToString()) * tempAmount1 / 100 + tempAmount1;
								    reminderFee2 = reminderFee2 + tempAmount1;
							        }
								}
							}
							catch (SqlException SQLEx)
							{
								SqlExceptionError(SQLEx);
								// Returns at once, so the statements queued so far in
								// updateCommand are never run.
								return true;
							} finally 
							{	
								connection.Close();
							}
						}
						
						if (!string.IsNullOrEmpty(strSQLArray)) {
			    			strSQLArray = strSQLArray + " ; ";
			    		}
						
						string countParameter = "@Count" + i2;
						// The value depends only on i2, so one parameter per reminder number is
						// shared by every bill in the batch.
						if (!updateCommand.Parameters.Contains(countParameter)) {
							updateCommand.Parameters.AddWithValue(countParameter, i2.ToString());
						}
						
						// If the surplus covers this reminder's fees, the reminder is queued as
						// Paid and its fees are taken from the surplus.
						if (reminderFee2 <= balanceToRemindFee) {
							strSQLArray = strSQLArray + "UPDATE BillRemind SET BillRemind.Paid = 'True',  BillRemind.DateModified = @DateModified,  BillRemind.UserModified = @UserModified WHERE BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = " + billIDParameter + " AND BillRemind.Count = " + countParameter;
							balanceToRemindFee = balanceToRemindFee - reminderFee2;
						} else {
			    			// Fills a template by replacing placeholders with the payment date and
			    			// the bill's number, OCR, bill date and due date; both due-date
			    			// placeholders get DueDate.
			    			string lastUpdated = strUpdateFeeDescription;
			    			using (SqlConnection connection = ConnectToDatabase(databaseConnection2))
			    			{
			    				try
			    				{
			    					SqlCommand myCommand = new SqlCommand();
			    					myCommand.Connection = connection;
			    					myCommand.CommandType = CommandType.Text;
			    					string strEntity;
			    					strEntity = "";
			    					strEntity = "SELECT BillNumber,OCR,BillDate,DueDate FROM Bill WHERE BillID = @BillID";
			    					myCommand.Parameters.AddWithValue("@BillID", currencyID[i]);
			    					myCommand.CommandText = string.Format(strEntity, Name);
			    					
			    					connection.Open();
			    					SqlDataReader calculateReader = myCommand.ExecuteReader();
			    					
			    					if (calculateReader.HasRows == true) {
			    						calculateReader.Read();
			    					    lastUpdated = lastUpdated.Replace("%PAYDATE%", (paymentDate[i]).ToShortDateString());
			    					    lastUpdated = lastUpdated.Replace("%BILLNUMBER%", calculateReader["BillNumber"].ToString());
			    					    lastUpdated = lastUpdated.Replace("%OCR%", calculateReader["OCR"].ToString());
			    					    DateTime billDate = Convert.ToDateTime(calculateReader["BillDate"].ToString());
			    					    lastUpdated = lastUpdated.Replace("%BILLDATE%", billDate.ToShortDateString());
			    					    DateTime dueDate = Convert.ToDateTime(calculateReader["DueDate"].ToString());
			    					    lastUpdated = lastUpdated.Replace("%DUEDATE%", dueDate.ToShortDateString());
			    					    DateTime billDueDate = Convert.ToDateTime(calculateReader["DueDate"].ToString());
			    					    lastUpdated = lastUpdated.Replace("%BILLDUEDATE%", billDueDate.ToShortDateString());
			    					} else {
			    						MessageBox.Show("Could not find the BillID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			    					} 
			    				}
			    				catch (SqlException SqlEx)
			    				{
			    					SqlExceptionError(SqlEx);
			    					return true;
			    				} finally 
			    				{	
			    					connection.Close();
			    				}
			    			}
			    			
			    			// Keeps the description to at most 999 characters.
			    			if (lastUpdated.Length > 999) {
			    				lastUpdated = lastUpdated.Substring(0, 999);
			    			}
			    			
			    			string descriptionParameter = "@Description" + i + "_" + i2;
			    			updateCommand.Parameters.AddWithValue(descriptionParameter, lastUpdated);
			    			
			    			// Terminates the unpaid reminder and sets its linked OrderFee rows
			    			// back to unbilled with the filled description, reaching them through
			    			// FeePost.
			    			strSQLArray = strSQLArray + "UPDATE BillRemind SET BillRemind.Terminated = 'True',  BillRemind.DateModified = @DateModified,  BillRemind.UserModified = @UserModified WHERE BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = " + billIDParameter + " AND BillRemind.Count = " + countParameter + " ; UPDATE OrderFee SET OrderFee.Billed = 'False', OrderFee.Description = " + descriptionParameter + ", OrderFee.DateModified = @DateModified, OrderFee.UserModified = @UserModified FROM OrderFee, FeePost, BillRemind WHERE FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Billed = 'True' AND BillRemind.BillID = " + billIDParameter + " AND BillRemind.Count = " + countParameter + " AND FeePost.OrderFeeID = OrderFee.OrderFeeID";
			    			// Once one reminder does not fit, the remaining surplus goes negative,
			    			// so every later reminder with a fee of zero or more also lands here.
			    			// The dropped fee also comes off the balance still owed.
			    			balanceToRemindFee = balanceToRemindFee - reminderFee2;
						    balanceAmount = balanceAmount - reminderFee2;
                        }
					}
                }
    			
    			string payDateParameter = "@PayDate" + i;
    			// Reached in both branches: the bill is set Paid with the latest payment date, and
    			// all its unfinalised payments are finalised.
    			updateCommand.Parameters.AddWithValue(payDateParameter, ConvertToSqlDate(paymentDate[i]));

    			if (!string.IsNullOrEmpty(strSQLArray)) {
	    			strSQLArray = strSQLArray + " ; ";
	    		}
    			strSQLArray = strSQLArray + "UPDATE Bill SET PayDate = " + payDateParameter + ", Paid = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = " + billIDParameter + " AND Paid = 'False' ; UPDATE Payment SET Finalised = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = " + billIDParameter + " AND Finalised = 'False'";
				
				// Each paid bill is listed by its OCR when it has one, and by its bill number
				// otherwise.
				if (ocr[i] != "") {
					paidBills[paidCount] = ocr[i];
				} else {
					paidBills[paidCount] = billNumber[i];
				}
				paidCount = paidCount + 1;
				
				// Bills flagged Collect are listed a second time so that the log can single them
				// out.
				if (collect[i] == true) {
					if (ocr[i] != "") {
						collectedBills[collectCount] = ocr[i];
					} else {
						collectedBills[collectCount] = billNumber[i];
					}
					collectCount = collectCount + 1;
				}
				
				// A difference larger than Ignore in either direction is booked for the customer.
				// For example, bill 1000, paid 1050 and Ignore 5 give a balance of -50, which is
				// inserted as an amount of 50.
				if (balanceAmount > ignoreAmount || balanceAmount < -ignoreAmount) {
					string errorOccurred = "";
    				string customerID = errorOccurred;
    				string text2 = errorOccurred;
    				using (SqlConnection connection = ConnectToDatabase(databaseConnection2))
    				{
    					try
    					{
    						SqlCommand myCommand = new SqlCommand();
    						myCommand.Connection = connection;
    						myCommand.CommandType = CommandType.Text;
    						string strEntity;
    						strEntity = "";
    						strEntity = "SELECT CustomerID,BillNumber FROM Bill WHERE BillID = @BillID";
    						myCommand.Parameters.AddWithValue("@BillID", currencyID[i]);
    						myCommand.CommandText = string.Format(strEntity, Name);
    						
    						connection.Open();
    						SqlDataReader calculateReader = myCommand.ExecuteReader();
    						
    						if (calculateReader.HasRows == true) {
				    		calculateReader.Read();
    					    	customerID = calculateReader["CustomerID"].ToString();
    					    	// Builds the transaction text from strStandard_Bill followed by
    					    	// the bill number.
    					    	text2 = strStandard_Bill + " " + calculateReader["BillNumber"].ToString();
						    } else {
						    	MessageBox.Show("Could not find the CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						    } 
    					}
    					catch (SqlException SQLEx)
    					{
    						SqlExceptionError(SQLEx);
    						return true;
    					} finally 
    					{	
    						connection.Close();
    					}
    				}
    				
    				using (SqlConnection connection = ConnectToDatabase(databaseConnection2))
    				{
    					try
    					{
    						SqlCommand myCommand = new SqlCommand();
    						myCommand.Connection = connection;
    						myCommand.CommandType = CommandType.Text;
    						string strEntity;
    						strEntity = "";
    						strEntity = "INSERT INTO [CustomerTransaction] ([Active],[CustomerID],[TableName],[TableID],[Date],[Currency],[Amount],[Text],[DateModified],[DateCreated],[UserModified],[UserCreated]) VALUES('True', @CustomerID, 'Payment', @TableID, @Date, @Currency, @Amount, @Text, @DateModified, @DateCreated, @UserModified, @UserCreated); select @@identity as IdentityNo";
    						myCommand.Parameters.AddWithValue("@CustomerID", customerID);
    						myCommand.Parameters.AddWithValue("@TableID", paymentID[i]);
    						myCommand.Parameters.AddWithValue("@Date", ConvertToSqlDate(paymentDate[i]));
    						myCommand.Parameters.AddWithValue("@Currency", currency[i]);
    						// Stores the negated balance as text, with any decimal comma turned
    						// into a dot.
    						myCommand.Parameters.AddWithValue("@Amount", (-balanceAmount).ToString().Replace(",", "."));
    						myCommand.Parameters.AddWithValue("@Text", text2);
    						myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(System.DateTime.Now));
    						myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(System.DateTime.Now));
    						myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
    						myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
    						myCommand.CommandText = string.Format(strEntity, Name);
    						
    						connection.Open();
    						SqlDataReader insertRow = myCommand.ExecuteReader();
    					}
    					catch (SqlException SQLEx)
    					{
    						SqlExceptionError(SQLEx);
    						return true;
    					} finally 
    					{	
    						connection.Close();
    					}
    				}
				}
    		}

			// Runs every queued statement in one ExecuteNonQuery call, and only when at least one
			// was queued.
			using (SqlConnection connection = ConnectToDatabase(databaseConnection2))
			{
				try
				{
					updateCommand.Connection = connection;
					updateCommand.CommandType = CommandType.Text;
					
					if (!string.IsNullOrEmpty(strSQLArray))
					{
						updateCommand.CommandText = string.Format(strSQLArray, Name);
						
						connection.Open();
						int rowsUpdated = updateCommand.ExecuteNonQuery();
					}
				}
				catch (SqlException SqlEx)
				{
					SqlExceptionError(SqlEx);
					return true;
				}
				finally
				{
					connection.Close();
				}
			}

			// If nothing was paid but a reminder count lookup failed, the method still reports
			// true.
			if (paidCount == 0 && stepFailed) {
				return true;
			}

			if (paidCount > 0) {
				string verificationDescription;
				// Picks the heading by selectedLanguage; the final branch is the text for any
				// other value.
				if (selectedLanguage == "en") {
					verificationDescription = "The following invoices have been marked as paid\r\n";
				} else if (selectedLanguage == "no") {
					verificationDescription = "Følgende fakturaer er merket som betalt\r\n";
				} else if (selectedLanguage == "de") {
					verificationDescription = "Følgende fakturaer er markeret som betalt\r\n";
				} else if (selectedLanguage == "fi") {
					verificationDescription = "Seuraavat laskut on merkitty maksettuina\r\n";
				} else {
					verificationDescription = "Följande fakturor har markerats som betalda\r\n";
				}
				
				// Lists the paid bills until the first empty slot, which follows the last one
				// filled.
				for (int i2 = 0; i2 < paidBills.Length; i2++) {
				    if (paidBills[i2] == "") {
				    	break;
				    }
				    verificationDescription = verificationDescription + "\r\n" + paidBills[i2];
				}
				
				if (collectCount > 0) {
					if (selectedLanguage == "en") {
						verificationDescription = verificationDescription + "\r\n\r\nThe following invoices marked as paid are also marked with Collection\r\n";
					} else if (selectedLanguage == "no") {
						verificationDescription = verificationDescription + "\r\n\r\nFølgende fakturaer merket som betalt er også merket med gjeldsinnsamling\r\n";
					} else if (selectedLanguage == "de") {
						verificationDescription = verificationDescription + "\r\n\r\nFølgende fakturaer markeret som betalt er også markeret med Gældsindsamling\r\n";
					} else if (selectedLanguage == "fi") {
						verificationDescription = verificationDescription + "\r\n\r\nSeuraavat laskutut laskut merkitään myös velkojen keräämiseen\r\n";
					} else {
						verificationDescription = verificationDescription + "\r\n\r\nFöljande fakturor som markerats som betalda är också markerade med Inkasso\r\n";
					}
					
					for (int i2 = 0; i2 < collectedBills.Length; i2++) {
					    if (collectedBills[i2] == "") {
					    	break;
					    }
					    verificationDescription = verificationDescription + "\r\n" + collectedBills[i2];
					}
				}
				
				string verificationTitle;
				if (selectedLanguage == "en") {
					verificationTitle = "Verification";
				} else if (selectedLanguage == "no") {
					verificationTitle = "Verifisering";
				} else if (selectedLanguage == "de") {
					verificationTitle = "Verifikation";
				} else if (selectedLanguage == "fi") {
					verificationTitle = "Vahvistus";
				} else {
					verificationTitle = "Verifiering";
				}
				
				// Saves the summary through LogSaveNew, then records one multi-row log entry each
				// for Bill and Payment with the id "-1".
				LogSaveNew(verificationTitle, verificationDescription);
				
				InsertLogEntry(SqlTransactionType.MultiUpdate, "Bill", "-1");
				InsertLogEntry(SqlTransactionType.MultiUpdate, "Payment", "-1");
				
				return true;
				
			} else {
				
				return false;
				
			}  
		}
		
		/// <summary>
		/// Calls the main method with a default wait budget of 1000000 that is shared across the
		/// rows.
		/// </summary>
		private bool VerifyPayments(string specificPaymentID)
		{
			return VerifyPayments(specificPaymentID, 1000000);
		}
		
		/// <summary>
		/// Loads the Title, Text and DateCreated of one Log row into LogEntryForm and then shows
		/// that form.
		/// </summary>
		private void ShowLogEntry(string id)
		{
			using (SqlConnection connection = ConnectToDatabase(databaseConnection2))
			{
				try
				{
					SqlCommand myCommand = new SqlCommand();
					myCommand.Connection = connection;
					myCommand.CommandType = CommandType.Text;
					string strEntity;
					strEntity = "";
					strEntity = "SELECT Title,Text,DateCreated FROM Log WHERE LogID = @LogID";
					myCommand.Parameters.AddWithValue("@LogID", id ?? "");
					myCommand.CommandText = string.Format(strEntity, Name);
					
					connection.Open();
					SqlDataReader readLog = myCommand.ExecuteReader();
					
					if (readLog.HasRows == true) {
						readLog.Read();
						LogEntryForm.textBoxTitle.Text = readLog["Title"].ToString();
						DateTime tempDate = Convert.ToDateTime(readLog["DateCreated"].ToString());
						LogEntryForm.textBoxDate.Text = tempDate.ToString();
						LogEntryForm.textBoxText.Text = readLog["Text"].ToString();
					} else {
						// If the id is not found, an error is shown but the form still opens with
						// its fields unchanged; only a SqlException returns before it opens.
						MessageBox.Show("Could not find the selected ID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}
				}
				catch (SqlException SQLEx)
				{
					SqlExceptionError(SQLEx);
					return;
				}
				finally
				{
					connection.Close();
				}
		    }

			// Set before the form opens, so the form's later handling sees the log entry action.
			currentAction = Action.LogEntry;
			this.MakeFormVisible(LogEntryForm);
		}
		
		private double RountOff(double amount)
		{
			// Adds 0.49 and lets Convert.ToInt64 round to the nearest whole number; for example
			// 2.0 becomes 2.49 and then 2, and 2.4 becomes 2.89 and then 3.
			return System.Convert.ToDouble(System.Convert.ToInt64(amount + 0.49));
		}
		
		private void buttonBillSaveChanges_Click(object sender, System.EventArgs e)
		{
			// Passes the click straight to BillSaveChanges.
			BillSaveChanges();
		}
	}
}
