/*
 * Computes money figures from the database for one bill and for a customer balance, works out the
 * next post number, and updates flags on saved search results. Every method gets a connection from
 * ConnectToDatabase with databaseConnection2. It opens that connection around one SQL statement at
 * a time and closes it in a finally block, so the same connection object can be opened again for
 * the next statement. A SqlException goes to SqlExceptionError, and the method then returns zero
 * amounts or simply returns. GetBillAmountArray runs its queries in a fixed order because later
 * array slots are built from totals that earlier queries added up.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Text;
using System.Windows.Forms;
namespace Ekonomi
{
	public partial class TemplateSearch : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns a 19-slot array of bill figures, filled in four stages. Type names the slot the
		/// caller needs, and the method returns as soon as the stage that fills that slot is done,
		/// so slots from later stages stay zero. The bill posts fill slots 1, 2, 3 and 8. Reminder
		/// fees fill 10, 11 and 18. Credits fill 4, 5, 6 and 9. Credited reminder fees and payments
		/// fill 7 and 12 to 17. Slot 0 is never written, and a type outside these lists, such as 0
		/// or 7, runs every stage.
		/// </summary>
		private double[] GetBillAmountArray(string billID, short type)
		{
			// These running totals are shared by all stages: the bill amount without VAT, the
			// amount with VAT, and the VAT alone, plus a post count that credits later reduce.
			double billSum = 0.0;
			double billSumInclVat = 0.0;
			double billVat = 0.0;
			double postCount = 0.0;
			double remindFeeSum = 0.0;
			double remindFeeSumInclVat = 0.0;
			double creditSum = 0.0;
			double creditVat = 0.0;
			double paymentSum = 0.0;
			double totalInclVat;
			double[] amounts = new double[19];
			for (short index = 0; index < amounts.Length; index++)
			{
				amounts[index] = 0.0;
			}
			// Returned instead of amounts whenever a query throws SqlException, so the caller gets
			// all zeros rather than figures that were only partly added up.
			double[] emptyAmounts = new double[19];
			for (short index = 0; index < emptyAmounts.Length; index++)
			{
				emptyAmounts[index] = 0.0;
			}
			SqlConnection sqlConnection;
			new SqlConnection();
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand agreementCommand = new SqlCommand();
				agreementCommand.Connection = sqlConnection;
				agreementCommand.CommandType = CommandType.Text;
				string agreementQuery = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
				agreementCommand.CommandText = string.Format(agreementQuery, this.Name);
				agreementCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
				// Opening here and closing in finally lets every later stage call Open on the same
				// connection; opening a SqlConnection that is already open throws
				// InvalidOperationException.
				sqlConnection.Open();
				SqlDataReader agreementReader = agreementCommand.ExecuteReader();
				if (agreementReader.HasRows)
				{
					// Each column value is converted to text and parsed with the current culture.
					// A NULL column gives an empty string, so Convert throws FormatException. The
					// method does not catch that, so it reaches the caller after finally has
					// closed the connection.
					while (agreementReader.Read())
					{
						short billIntervallDays = Convert.ToInt16(agreementReader["BillIntervallDays"].ToString());
						// An agreement post's amount without VAT comes from
						// CalculateAgreementPrice, using the Price, Amount, Discount,
						// BillIntervall and BillIntervallDays columns.
						double postAmount = this.CalculateAgreementPrice(Convert.ToDouble(agreementReader["Price"].ToString()), Convert.ToDouble(agreementReader["Amount"].ToString()), Convert.ToDouble(agreementReader["Discount"].ToString()), Convert.ToDouble(agreementReader["BillIntervall"].ToString()), Convert.ToDouble(agreementReader["BillIntervallDays"].ToString()));
						billSum += postAmount;
						// VAT is applied row by row with each row's own rate. For example,
						// VatPercent 25 on a post amount of 100 adds 125 to the total with VAT and
						// 25 to the VAT total.
						billSumInclVat = (Convert.ToDouble(agreementReader["VatPercent"].ToString()) + 100.0) / 100.0 * postAmount + billSumInclVat;
						billVat = Convert.ToDouble(agreementReader["VatPercent"].ToString()) * postAmount / 100.0 + billVat;
						postCount += 1.0;
					}
				}
			}
			catch (SqlException exception)
			{
				this.SqlExceptionError(exception);
				return emptyAmounts;
			}
			finally
			{
				sqlConnection.Close();
			}
			try
			{
				SqlCommand serviceCommand = new SqlCommand();
				serviceCommand.Connection = sqlConnection;
				serviceCommand.CommandType = CommandType.Text;
				string serviceQuery = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
				serviceCommand.CommandText = string.Format(serviceQuery, this.Name);
				serviceCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
				sqlConnection.Open();
				SqlDataReader serviceReader = serviceCommand.ExecuteReader();
				if (serviceReader.HasRows)
				{
					while (serviceReader.Read())
					{
						// The discount is a percentage of Price times Amount. For example, Price
						// 50, Amount 3 and Discount 10 give 150 gross and 135 net.
						double grossAmount = Convert.ToDouble(serviceReader["Price"].ToString()) * Convert.ToDouble(serviceReader["Amount"].ToString());
						double postAmount = (100.0 - Convert.ToDouble(serviceReader["Discount"].ToString())) / 100.0 * grossAmount;
						billSum += postAmount;
						billSumInclVat = (Convert.ToDouble(serviceReader["VatPercent"].ToString()) + 100.0) / 100.0 * postAmount + billSumInclVat;
						billVat = Convert.ToDouble(serviceReader["VatPercent"].ToString()) * postAmount / 100.0 + billVat;
						postCount += 1.0;
					}
				}
			}
			catch (SqlException exception)
			{
				this.SqlExceptionError(exception);
				return emptyAmounts;
			}
			finally
			{
				sqlConnection.Close();
			}
			try
			{
				SqlCommand feeCommand = new SqlCommand();
				feeCommand.Connection = sqlConnection;
				feeCommand.CommandType = CommandType.Text;
				string feeQuery = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
				feeCommand.CommandText = string.Format(feeQuery, this.Name);
				feeCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
				sqlConnection.Open();
				SqlDataReader feeReader = feeCommand.ExecuteReader();
				if (feeReader.HasRows)
				{
					while (feeReader.Read())
					{
						// Fee posts have no quantity or discount; the Price column is the amount
						// without VAT.
						double postAmount = Convert.ToDouble(feeReader["Price"].ToString());
						billSum += postAmount;
						billSumInclVat = (Convert.ToDouble(feeReader["VatPercent"].ToString()) + 100.0) / 100.0 * postAmount + billSumInclVat;
						billVat = Convert.ToDouble(feeReader["VatPercent"].ToString()) * postAmount / 100.0 + billVat;
						postCount += 1.0;
					}
				}
			}
			catch (SqlException exception)
			{
				this.SqlExceptionError(exception);
				return emptyAmounts;
			}
			finally
			{
				sqlConnection.Close();
			}
			// The first stage is complete. Slots 1 to 3 hold the VAT, the sum and the sum with
			// VAT, and slot 8 holds the number of rows read by the three queries.
			amounts[1] = billVat;
			amounts[2] = billSum;
			amounts[3] = billSumInclVat;
			amounts[8] = postCount;
			// Returning here skips every reminder, credit and payment query when only a
			// first-stage figure is needed.
			if (type == 1 || type == 2 || type == 3 || type == 8)
			{
				return amounts;
			}
			try
			{
				SqlCommand remindFeeCommand = new SqlCommand();
				remindFeeCommand.Connection = sqlConnection;
				remindFeeCommand.CommandType = CommandType.Text;
				// Reminder fees are FeePost rows linked by BillRemindID to this bill's reminders
				// that are active, billed and not terminated.
				string remindFeeQuery = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
				remindFeeCommand.CommandText = string.Format(remindFeeQuery, this.Name);
				remindFeeCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
				sqlConnection.Open();
				SqlDataReader remindFeeReader = remindFeeCommand.ExecuteReader();
				if (remindFeeReader.HasRows)
				{
					while (remindFeeReader.Read())
					{
						// Reminder fees are kept out of billSum so that slot 18 can report them
						// alone. They change neither billVat nor postCount.
						double postAmount = Convert.ToDouble(remindFeeReader["Price"].ToString());
						remindFeeSum += postAmount;
						remindFeeSumInclVat = (Convert.ToDouble(remindFeeReader["VatPercent"].ToString()) + 100.0) / 100.0 * postAmount + remindFeeSumInclVat;
					}
				}
			}
			catch (SqlException exception)
			{
				this.SqlExceptionError(exception);
				return emptyAmounts;
			}
			finally
			{
				sqlConnection.Close();
			}
			// Slots 10 and 11 hold the bill plus its reminder fees, without and with VAT. For
			// example, billSum 200 and reminder fees of 50 give 250 in slot 10.
			amounts[10] = remindFeeSum + billSum;
			amounts[11] = remindFeeSumInclVat + billSumInclVat;
			amounts[18] = remindFeeSumInclVat;
			if (type == 10 || type == 11 || type == 18)
			{
				return amounts;
			}
			try
			{
				SqlCommand creditAgreementCommand = new SqlCommand();
				creditAgreementCommand.Connection = sqlConnection;
				creditAgreementCommand.CommandType = CommandType.Text;
				// Only agreement posts referenced by an active credit bill that is not terminated
				// are read, and each row read lowers postCount by one.
				string creditAgreementQuery = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
				creditAgreementCommand.CommandText = string.Format(creditAgreementQuery, this.Name);
				creditAgreementCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
				sqlConnection.Open();
				SqlDataReader creditAgreementReader = creditAgreementCommand.ExecuteReader();
				if (creditAgreementReader.HasRows)
				{
					while (creditAgreementReader.Read())
					{
						short billIntervallDays = Convert.ToInt16(creditAgreementReader["BillIntervallDays"].ToString());
						// A credited agreement post is priced the same way as in the first stage,
						// so crediting a post in full cancels its original amount in slot 5.
						double creditPostAmount = this.CalculateAgreementPrice(Convert.ToDouble(creditAgreementReader["Price"].ToString()), Convert.ToDouble(creditAgreementReader["Amount"].ToString()), Convert.ToDouble(creditAgreementReader["Discount"].ToString()), Convert.ToDouble(creditAgreementReader["BillIntervall"].ToString()), Convert.ToDouble(creditAgreementReader["BillIntervallDays"].ToString()));
						creditSum += creditPostAmount;
						creditVat = Convert.ToDouble(creditAgreementReader["VatPercent"].ToString()) * creditPostAmount / 100.0 + creditVat;
						postCount -= 1.0;
					}
				}
			}
			catch (SqlException exception)
			{
				this.SqlExceptionError(exception);
				return emptyAmounts;
			}
			finally
			{
				sqlConnection.Close();
			}
			try
			{
				SqlCommand creditServiceCommand = new SqlCommand();
				creditServiceCommand.Connection = sqlConnection;
				creditServiceCommand.CommandType = CommandType.Text;
				string creditServiceQuery = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
				creditServiceCommand.CommandText = string.Format(creditServiceQuery, this.Name);
				creditServiceCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
				sqlConnection.Open();
				SqlDataReader creditServiceReader = creditServiceCommand.ExecuteReader();
				if (creditServiceReader.HasRows)
				{
					while (creditServiceReader.Read())
					{
						double grossAmount = Convert.ToDouble(creditServiceReader["Price"].ToString()) * Convert.ToDouble(creditServiceReader["Amount"].ToString());
						double creditPostAmount = (100.0 - Convert.ToDouble(creditServiceReader["Discount"].ToString())) / 100.0 * grossAmount;
						creditSum += creditPostAmount;
						creditVat = Convert.ToDouble(creditServiceReader["VatPercent"].ToString()) * creditPostAmount / 100.0 + creditVat;
						postCount -= 1.0;
					}
				}
			}
			catch (SqlException exception)
			{
				this.SqlExceptionError(exception);
				return emptyAmounts;
			}
			finally
			{
				sqlConnection.Close();
			}
			try
			{
				SqlCommand creditFeeCommand = new SqlCommand();
				creditFeeCommand.Connection = sqlConnection;
				creditFeeCommand.CommandType = CommandType.Text;
				string creditFeeQuery = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
				creditFeeCommand.CommandText = string.Format(creditFeeQuery, this.Name);
				creditFeeCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
				sqlConnection.Open();
				SqlDataReader creditFeeReader = creditFeeCommand.ExecuteReader();
				if (creditFeeReader.HasRows)
				{
					while (creditFeeReader.Read())
					{
						double creditPostAmount = Convert.ToDouble(creditFeeReader["Price"].ToString());
						creditSum += creditPostAmount;
						creditVat = Convert.ToDouble(creditFeeReader["VatPercent"].ToString()) * creditPostAmount / 100.0 + creditVat;
						postCount -= 1.0;
					}
				}
			}
			catch (SqlException exception)
			{
				this.SqlExceptionError(exception);
				return emptyAmounts;
			}
			finally
			{
				sqlConnection.Close();
			}
			try
			{
				SqlCommand creditBillPostCommand = new SqlCommand();
				creditBillPostCommand.Connection = sqlConnection;
				creditBillPostCommand.CommandType = CommandType.Text;
				string creditBillPostQuery = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
				creditBillPostCommand.CommandText = string.Format(creditBillPostQuery, this.Name);
				creditBillPostCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
				sqlConnection.Open();
				SqlDataReader creditBillPostReader = creditBillPostCommand.ExecuteReader();
				if (creditBillPostReader.HasRows)
				{
					while (creditBillPostReader.Read())
					{
						double creditPostAmount = Convert.ToDouble(creditBillPostReader["Price"].ToString());
						creditSum += creditPostAmount;
						// These credit bill posts store VAT as an amount in the Vat column, so it
						// is added directly instead of being worked out from a percentage. These
						// rows do not change postCount.
						creditVat = Convert.ToDouble(creditBillPostReader["Vat"].ToString()) + creditVat;
					}
				}
			}
			catch (SqlException exception)
			{
				this.SqlExceptionError(exception);
				return emptyAmounts;
			}
			finally
			{
				sqlConnection.Close();
			}
			// Slots 4 to 6 subtract the credits read so far but not credited reminder fees, which
			// are added to creditSum only after this point. Slot 6 takes both the credit amount
			// and the credit VAT off the bill total with VAT: for example, 250 minus 40 minus 10
			// gives 200.
			amounts[4] = billVat - creditVat;
			amounts[5] = billSum - creditSum;
			amounts[6] = billSumInclVat - creditSum - creditVat;
			// Slot 9 is the first-stage count minus the credited agreement, service and fee posts.
			amounts[9] = postCount;
			if (type == 4 || type == 5 || type == 6 || type == 9)
			{
				return amounts;
			}
			try
			{
				SqlCommand creditRemindFeeCommand = new SqlCommand();
				creditRemindFeeCommand.Connection = sqlConnection;
				creditRemindFeeCommand.CommandType = CommandType.Text;
				// Only credited fees on this bill's reminders that are active, billed and not
				// terminated count.
				string creditRemindFeeQuery = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
				creditRemindFeeCommand.CommandText = string.Format(creditRemindFeeQuery, this.Name);
				creditRemindFeeCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
				sqlConnection.Open();
				SqlDataReader creditRemindFeeReader = creditRemindFeeCommand.ExecuteReader();
				if (creditRemindFeeReader.HasRows)
				{
					while (creditRemindFeeReader.Read())
					{
						double creditPostAmount = Convert.ToDouble(creditRemindFeeReader["Price"].ToString());
						creditSum += creditPostAmount;
						creditVat = Convert.ToDouble(creditRemindFeeReader["VatPercent"].ToString()) * creditPostAmount / 100.0 + creditVat;
						postCount -= 1.0;
					}
				}
			}
			catch (SqlException exception)
			{
				this.SqlExceptionError(exception);
				return emptyAmounts;
			}
			finally
			{
				sqlConnection.Close();
			}
			try
			{
				SqlCommand paymentCommand = new SqlCommand();
				paymentCommand.Connection = sqlConnection;
				paymentCommand.CommandType = CommandType.Text;
				string paymentQuery = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
				paymentCommand.CommandText = string.Format(paymentQuery, this.Name);
				paymentCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
				sqlConnection.Open();
				SqlDataReader paymentReader = paymentCommand.ExecuteReader();
				if (paymentReader.HasRows)
				{
					while (paymentReader.Read())
					{
						paymentSum = Convert.ToDouble(paymentReader["Amount"].ToString()) + paymentSum;
					}
				}
			}
			catch (SqlException exception)
			{
				this.SqlExceptionError(exception);
				return emptyAmounts;
			}
			finally
			{
				sqlConnection.Close();
			}
			// The final slots include reminder fees and every credit. Slot 7 is what is still
			// owed: with totalInclVat 300, payments 100, creditSum 40 and creditVat 10 it is 150.
			// It goes negative when payments and credits exceed the total.
			totalInclVat = remindFeeSumInclVat + billSumInclVat;
			amounts[7] = totalInclVat - paymentSum - creditSum - creditVat;
			// Slot 12 is the net total without VAT and slot 13 the same total with VAT. Slots 14
			// to 16 hold the credit amount, its VAT and their sum, and slot 17 holds the payments.
			amounts[12] = remindFeeSum + billSum - creditSum;
			amounts[13] = totalInclVat - creditSum - creditVat;
			amounts[14] = creditSum;
			amounts[15] = creditVat;
			amounts[16] = creditVat + creditSum;
			amounts[17] = paymentSum;
			return amounts;
		}
		/// <summary>
		/// Clears the New flag on active search results in one of two modes. When boolUnmarkNewAuto
		/// is true, it clears results that have been opened. Otherwise, when boolUnmarkNewDays is
		/// true, it clears results older than intUnmarkNewDays days. Auto mode wins when both are
		/// set, and when neither is set the method returns without touching the database.
		/// </summary>
		private void SearchResultUnmarkNew()
		{
			string condition;
			DateTime? createdBefore = null;
			if (this.boolUnmarkNewAuto == true)
			{
				condition = " AND Opened = 'True'";
			}
			else
			{
				if (this.boolUnmarkNewDays != true)
				{
					return;
				}
				DateTime now = DateTime.Now;
				// The cutoff is intUnmarkNewDays days before now, so only results created
				// before that moment are cleared.
				createdBefore = now.AddDays(-(double)this.intUnmarkNewDays);
				condition = " AND DateCreated < @DateCreated";
			}
			SqlConnection sqlConnection;
			new SqlConnection();
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string query = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + condition;
				sqlCommand.CommandText = string.Format(query, this.Name);
				// Only the date mode's condition names @DateCreated, so the parameter is added
				// only in that case.
				if (createdBefore.HasValue)
				{
					sqlCommand.Parameters.AddWithValue("@DateCreated", createdBefore.Value);
				}
				sqlConnection.Open();
				sqlCommand.ExecuteNonQuery();
			}
			catch (SqlException exception)
			{
				this.SqlExceptionError(exception);
			}
			finally
			{
				sqlConnection.Close();
			}
		}
		private void SearchResultMarkInactive()
		{
			SqlConnection sqlConnection;
			new SqlConnection();
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				DateTime now = DateTime.Now;
				string query = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";
				sqlCommand.CommandText = string.Format(query, this.Name);
				sqlCommand.Parameters.AddWithValue("@Now", now);
				sqlConnection.Open();
				sqlCommand.ExecuteNonQuery();
			}
			catch (SqlException exception)
			{
				this.SqlExceptionError(exception);
			}
			finally
			{
				sqlConnection.Close();
			}
		}
		/// <summary>
		/// Adds up every CustomerTransaction Amount for the customer in the given currency, so
		/// positive and negative amounts cancel out. It returns 0 both when no rows match and after
		/// a SqlException. A null argument becomes an empty string and matches only rows with empty
		/// values.
		/// </summary>
		private double GetCustomerTransactionBalance(string customerID, string currency)
		{
			double result = 0.0;
			new SqlConnection();
			SqlConnection sqlConnection;
			sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string query = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
				sqlCommand.CommandText = string.Format(query, this.Name);
				sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? string.Empty);
				sqlCommand.Parameters.AddWithValue("@Currency", currency ?? string.Empty);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						result = Convert.ToDouble(sqlDataReader["Amount"].ToString()) + result;
					}
				}
			}
			catch (SqlException exception)
			{
				this.SqlExceptionError(exception);
				return 0.0;
			}
			finally
			{
				sqlConnection.Close();
			}
			return result;
		}
		/// <summary>
		/// Gives the next post number, shared by agreement, service and fee posts: the largest
		/// latest Number among the three tables, plus one, returned as a string. For example,
		/// latest numbers 12, 15 and 9 give "16".
		/// </summary>
		private string GetNewPostNumber()
		{
			long highestNumber = 0L;
			long serviceNumber = 0L;
			long feeNumber = 0L;
			long agreementNumber = Convert.ToInt64(this.GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
			serviceNumber = Convert.ToInt64(this.GetLatestValue("ServicePost", "Number", "ServicePostID", false));
			feeNumber = Convert.ToInt64(this.GetLatestValue("FeePost", "Number", "FeePostID", false));
			highestNumber = agreementNumber;
			if (serviceNumber > agreementNumber)
			{
				highestNumber = serviceNumber;
			}
			// This check compares against highestNumber rather than agreementNumber, so the result
			// is the largest of all three whichever table is ahead.
			if (feeNumber > highestNumber)
			{
				highestNumber = feeNumber;
			}
			return (highestNumber + 1L).ToString();
		}
	}
}
