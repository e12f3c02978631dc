/*
 * Computes bill totals, maintains search-result flags, sums customer transactions and picks the
 * next post number for a Windows Forms form, all against SQL Server. Each method gets a connection
 * from ConnectToDatabase with the form's databaseConnection2 field and sends SQL errors to
 * SqlExceptionError. Every query opens the connection, reads or updates, and closes it in a
 * finally block, so a single SqlConnection object can be reused for the next query.
 * GetBillAmountArray runs its queries in stages and returns early once the index named by its type
 * argument has been filled.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;
using System.Management.Instrumentation;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.DirectoryServices;

namespace Ekonomi
{
	public partial class CurrencyList : System.Windows.Forms.Form
	{

		/// <summary>
		/// Builds a 19-slot array of bill figures, and type picks the slot the caller needs. Each
		/// stage fills more slots and then returns if type is one of them, so later slots stay zero
		/// in an early return. A type matching no case, such as 7 or 12 to 17, runs all nine
		/// queries. Any SqlException returns the all-zero errorAmounts array instead, so callers
		/// cannot tell a failed query from a bill with no posts.
		/// </summary>
		private double[] GetBillAmountArray(string billID, short type)
		{
			double num = 0;
			// This is a scratch value: in the credit stages it holds only the current row's
			// amount, and the running sum goes into crAgreePrice.
			double total = 0; // Stores total post net amount when calculated.
			double tempAgreementPriceAmount = 0;
			double[] billAmounts = new double[19];
			double[] errorAmounts = new double[19];
			double billAmount_ServicePrice_Bill = 0;
			double crtAgrVat = 0;
			double tempAgreementPriceAmountFinal = 0;
			// Goes up by one for each active agreement, service and fee post, and down by one for
			// each credited agreement, service and fee post, so slot 9 holds the number of posts
			// not credited.
			int count = 0;
			short i;
			double crAgreePrice = 0;
			double vat = 0;
			double remindFeeAmount = 0;
			double paymentAmount = 0;
			double billAmount1 = 0;
			for (i = 0; i < billAmounts.Length; i++)
			{
				billAmounts[i] = 0;
			}
			for (i = 0; i < errorAmounts.Length; i++)
			{
				errorAmounts[i] = 0;
			}
			// This one connection object serves every query below. Each finally block closes it so
			// the next Open call succeeds, because opening a connection that is already open
			// throws.
			SqlConnection dbConnection = new SqlConnection();
			dbConnection = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlCommand dbCommand = new SqlCommand();
				dbCommand.Connection = dbConnection;
				dbCommand.CommandType = CommandType.Text;
				string dbCommandString = "";
				dbCommandString = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
				dbCommand.CommandText = string.Format(dbCommandString, Name);
				dbCommand.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				dbConnection.Open();
				SqlDataReader dbDataReader = dbCommand.ExecuteReader();
				if (dbDataReader.HasRows)
				{
					while (dbDataReader.Read())
					{
						short dataPostBillIntervallDays = System.Convert.ToInt16(dbDataReader["BillIntervallDays"].ToString());
						// The net value of an agreement post comes from CalculateAgreementPrice,
						// which takes price, amount, discount and billing interval. Service and
						// fee posts below compute their net value inline.
						tempAgreementPriceAmount = CalculateAgreementPrice(System.Convert.ToDouble(dbDataReader["Price"].ToString()), System.Convert.ToDouble(dbDataReader["Amount"].ToString()), System.Convert.ToDouble(dbDataReader["Discount"].ToString()), System.Convert.ToDouble(dbDataReader["BillIntervall"].ToString()), System.Convert.ToDouble(dbDataReader["BillIntervallDays"].ToString()));
						billAmount1 = billAmount1 + tempAgreementPriceAmount;
						// Gross is net times (VatPercent + 100) / 100. At 25 percent VAT, a net of
						// 180 gives 1.25 × 180 = 225.
						billAmount_ServicePrice_Bill = (System.Convert.ToDouble(dbDataReader["VatPercent"].ToString()) + 100) / 100 * tempAgreementPriceAmount + billAmount_ServicePrice_Bill;
						// The VAT part alone is VatPercent × net / 100, so 25 × 180 / 100 = 45,
						// which is the gross minus the net.
						crtAgrVat = System.Convert.ToDouble(dbDataReader["VatPercent"].ToString()) * tempAgreementPriceAmount / 100 + crtAgrVat;
						count = count + 1;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return errorAmounts;
			}
			finally
			{
				dbConnection.Close();
			}
			try
			{
                SqlCommand dbCommand = new SqlCommand();
				dbCommand.Connection = dbConnection;
				dbCommand.CommandType = CommandType.Text;
				string dbCommandString = "";
				dbCommandString = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
				dbCommand.CommandText = string.Format(dbCommandString, Name);
				dbCommand.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				dbConnection.Open();
                SqlDataReader dbDataReader = dbCommand.ExecuteReader();

				if (dbDataReader.HasRows)
				{
					while (dbDataReader.Read())
					{
						// The service line total is price times amount, before discount.
						tempAgreementPriceAmountFinal = System.Convert.ToDouble(dbDataReader["Price"].ToString()) * System.Convert.ToDouble(dbDataReader["Amount"].ToString());
						// Discount is a percentage off the line total: Price 100, Amount 2 and
						// Discount 10 give 200, then (100 − 10) / 100 × 200 = 180.
						tempAgreementPriceAmount = (100 - System.Convert.ToDouble(dbDataReader["Discount"].ToString())) / 100 * tempAgreementPriceAmountFinal;
						billAmount1 = billAmount1 + tempAgreementPriceAmount;
						billAmount_ServicePrice_Bill = (System.Convert.ToDouble(dbDataReader["VatPercent"].ToString()) + 100) / 100 * tempAgreementPriceAmount + billAmount_ServicePrice_Bill;
						crtAgrVat = System.Convert.ToDouble(dbDataReader["VatPercent"].ToString()) * tempAgreementPriceAmount / 100 + crtAgrVat;
						count = count + 1;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return errorAmounts;
			}
			finally
			{
				dbConnection.Close();
			}
			try
			{
                SqlCommand dbCommand = new SqlCommand();
				dbCommand.Connection = dbConnection;
				dbCommand.CommandType = CommandType.Text;
				string dbCommandString = "";
				dbCommandString = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
				dbCommand.CommandText = string.Format(dbCommandString, Name);
				dbCommand.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				dbConnection.Open();
                SqlDataReader dbDataReader = dbCommand.ExecuteReader();

				if (dbDataReader.HasRows)
				{
					while (dbDataReader.Read())
					{
						// A fee post has only a price, with no amount or discount, so the price is
						// its net value.
						tempAgreementPriceAmountFinal = System.Convert.ToDouble(dbDataReader["Price"].ToString());
						billAmount1 = billAmount1 + tempAgreementPriceAmountFinal;
						billAmount_ServicePrice_Bill = (System.Convert.ToDouble(dbDataReader["VatPercent"].ToString()) + 100) / 100 * tempAgreementPriceAmountFinal + billAmount_ServicePrice_Bill;
						crtAgrVat = System.Convert.ToDouble(dbDataReader["VatPercent"].ToString()) * tempAgreementPriceAmountFinal / 100 + crtAgrVat;
						count = count + 1;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return errorAmounts;
			}
			finally
			{
				dbConnection.Close();
			}
			// Slots 1, 2 and 3 hold the bill's VAT, net and gross over its own agreement, service
			// and fee posts. Slot 8 holds how many of those posts there are.
			billAmounts[1] = crtAgrVat;
			billAmounts[2] = billAmount1;
			billAmounts[3] = billAmount_ServicePrice_Bill;
			billAmounts[8] = count;
			switch (type)
			{
				case 1:
				case 2:
				case 3:
				case 8:
					return billAmounts;
			}
			try
			{
                SqlCommand dbCommand = new SqlCommand();
				dbCommand.Connection = dbConnection;
				dbCommand.CommandType = CommandType.Text;
				string dbCommandString = "";
				// Reminder fees are fee posts linked through BillRemind, not through BillID. They
				// count only for reminders of this bill that are active, billed and not
				// terminated.
				dbCommandString = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
				dbCommand.CommandText = string.Format(dbCommandString, Name);
				dbCommand.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				dbConnection.Open();
                SqlDataReader dbDataReader = dbCommand.ExecuteReader();

				if (dbDataReader.HasRows)
				{
					while (dbDataReader.Read())
					{
						tempAgreementPriceAmountFinal = System.Convert.ToDouble(dbDataReader["Price"].ToString());
						// num collects the net reminder fees and remindFeeAmount the gross ones.
						// Both get added to the bill totals in slots 10 and 11.
						num = num + tempAgreementPriceAmountFinal;
						remindFeeAmount = (System.Convert.ToDouble(dbDataReader["VatPercent"].ToString()) + 100) / 100 * tempAgreementPriceAmountFinal + remindFeeAmount;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return errorAmounts;
			}
			finally
			{
				dbConnection.Close();
			}
			billAmounts[10] = num + billAmount1;
			billAmounts[11] = remindFeeAmount + billAmount_ServicePrice_Bill;
			billAmounts[18] = remindFeeAmount;
			switch (type)
			{
				case 10:
				case 11:
				case 18:
					return billAmounts;
			}
			try
			{
                SqlCommand dbCommand = new SqlCommand();
				dbCommand.Connection = dbConnection;
				dbCommand.CommandType = CommandType.Text;
				string dbCommandString = "";
				// These are the bill's agreement posts that an active credit post links to, on a
				// credit bill that is active and not terminated. Each one lowers the bill totals.
				dbCommandString = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
				dbCommand.CommandText = string.Format(dbCommandString, Name);
				dbCommand.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				dbConnection.Open();
                SqlDataReader dbDataReader = dbCommand.ExecuteReader();

				if (dbDataReader.HasRows)
				{
					while (dbDataReader.Read())
					{
						short dataPostBillIntervallDays = System.Convert.ToInt16(dbDataReader["BillIntervallDays"].ToString());
						// A credited agreement post is valued the same way as in the first query,
						// so its credit matches what was billed for it.
						tempAgreementPriceAmount = CalculateAgreementPrice(System.Convert.ToDouble(dbDataReader["Price"].ToString()), System.Convert.ToDouble(dbDataReader["Amount"].ToString()), System.Convert.ToDouble(dbDataReader["Discount"].ToString()), System.Convert.ToDouble(dbDataReader["BillIntervall"].ToString()), System.Convert.ToDouble(dbDataReader["BillIntervallDays"].ToString()));
						total = tempAgreementPriceAmount;
						crAgreePrice = crAgreePrice + tempAgreementPriceAmount;
						vat = System.Convert.ToDouble(dbDataReader["VatPercent"].ToString()) * tempAgreementPriceAmount / 100 + vat;
						count = count - 1;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return errorAmounts;
			}
			finally
			{
				dbConnection.Close();
			}
			try
			{
				SqlCommand dbCommand = new SqlCommand();
				dbCommand.Connection = dbConnection;
				dbCommand.CommandType = CommandType.Text;
				string dbCommandString = "";
				dbCommandString = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
				dbCommand.CommandText = string.Format(dbCommandString, Name);
				dbCommand.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				dbConnection.Open();
                SqlDataReader dbDataReader = dbCommand.ExecuteReader();

				if (dbDataReader.HasRows)
				{
					while (dbDataReader.Read())
					{
						tempAgreementPriceAmountFinal = System.Convert.ToDouble(dbDataReader["Price"].ToString()) * System.Convert.ToDouble(dbDataReader["Amount"].ToString());
						total = (100 - System.Convert.ToDouble(dbDataReader["Discount"].ToString())) / 100 * tempAgreementPriceAmountFinal;
						crAgreePrice = crAgreePrice + total;
						vat = System.Convert.ToDouble(dbDataReader["VatPercent"].ToString()) * total / 100 + vat;
						count = count - 1;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return errorAmounts;
			}
			finally
			{
				dbConnection.Close();
			}
			try
			{
				SqlCommand dbCommand = new SqlCommand();
				dbCommand.Connection = dbConnection;
				dbCommand.CommandType = CommandType.Text;
				string dbCommandString = "";
				dbCommandString = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
				dbCommand.CommandText = string.Format(dbCommandString, Name);
				dbCommand.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				dbConnection.Open();
                SqlDataReader dbDataReader = dbCommand.ExecuteReader();

				if (dbDataReader.HasRows)
				{
					while (dbDataReader.Read())
					{
						tempAgreementPriceAmountFinal = System.Convert.ToDouble(dbDataReader["Price"].ToString());
						total = tempAgreementPriceAmountFinal;
						crAgreePrice = crAgreePrice + total;
						vat = System.Convert.ToDouble(dbDataReader["VatPercent"].ToString()) * total / 100 + vat;
						count = count - 1;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return errorAmounts;
			}
			finally
			{
				dbConnection.Close();
			}
			try
			{
				SqlCommand dbCommand = new SqlCommand();
				dbCommand.Connection = dbConnection;
				dbCommand.CommandType = CommandType.Text;
				string dbCommandString = "";
				// CreditBillPost rows are credit amounts entered on the credit bill itself. They
				// do not change count.
				dbCommandString = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
				dbCommand.CommandText = string.Format(dbCommandString, Name);
				dbCommand.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				dbConnection.Open();
                SqlDataReader dbDataReader = dbCommand.ExecuteReader();

				if (dbDataReader.HasRows)
				{
					while (dbDataReader.Read())
					{
						total = System.Convert.ToDouble(dbDataReader["Price"].ToString());
						crAgreePrice = crAgreePrice + total;
						// This column holds a VAT amount, not a percentage, so it is added as it
						// stands.
						vat = System.Convert.ToDouble(dbDataReader["Vat"].ToString()) + vat;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return errorAmounts;
			}
			finally
			{
				dbConnection.Close();
			}
			// Slots 4, 5 and 6 are VAT, net and gross after credits. Slot 6 subtracts both the
			// credited net and the credited VAT from the gross: a 225 gross bill fully credited
			// with 180 net and 45 VAT gives 0.
			billAmounts[4] = crtAgrVat - vat;
			billAmounts[5] = billAmount1 - crAgreePrice;
			billAmounts[6] = billAmount_ServicePrice_Bill - crAgreePrice - vat;
			billAmounts[9] = count;
			switch (type)
			{
				case 4:
				case 5:
				case 6:
				case 9:
					return billAmounts;
			}
			try
			{
				SqlCommand dbCommand = new SqlCommand();
				dbCommand.Connection = dbConnection;
				dbCommand.CommandType = CommandType.Text;
				string dbCommandString = "";
				// Credited reminder fees are added to crAgreePrice and vat only after slots 4 to 6
				// and 9 have been set, so they affect only slots 7 and 12 to 16.
				dbCommandString = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
				dbCommand.CommandText = string.Format(dbCommandString, Name);
				dbCommand.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				dbConnection.Open();
                SqlDataReader dbDataReader = dbCommand.ExecuteReader();

				if (dbDataReader.HasRows)
				{
					while (dbDataReader.Read())
					{
						total = System.Convert.ToDouble(dbDataReader["Price"].ToString());
						crAgreePrice = crAgreePrice + total;
						vat = System.Convert.ToDouble(dbDataReader["VatPercent"].ToString()) * total / 100 + vat;
						count = count - 1;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return errorAmounts;
			}
			finally
			{
				dbConnection.Close();
			}
			try
			{
				SqlCommand dbCommand = new SqlCommand();
				dbCommand.Connection = dbConnection;
				dbCommand.CommandType = CommandType.Text;
				string dbCommandString = "";
				dbCommandString = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
				dbCommand.CommandText = string.Format(dbCommandString, Name);
				dbCommand.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				dbConnection.Open();
                SqlDataReader dbDataReader = dbCommand.ExecuteReader();

				if (dbDataReader.HasRows)
				{
					while (dbDataReader.Read())
					{
						// Every active payment on the bill is summed, with no filter on currency
						// or date.
						paymentAmount = System.Convert.ToDouble(dbDataReader["Amount"].ToString()) + paymentAmount;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return errorAmounts;
			}
			finally
			{
				dbConnection.Close();
			}
			tempAgreementPriceAmountFinal = remindFeeAmount + billAmount_ServicePrice_Bill;
			// Slot 7 is what remains to pay: gross with reminder fees, minus payments, minus
			// credited net and VAT. For example, 250 − 100 − 80 − 20 gives 50.
			billAmounts[7] = tempAgreementPriceAmountFinal - paymentAmount - crAgreePrice - vat;
			billAmounts[12] = num + billAmount1 - crAgreePrice;
			billAmounts[13] = tempAgreementPriceAmountFinal - crAgreePrice - vat;
			billAmounts[14] = crAgreePrice;
			billAmounts[15] = vat;
			billAmounts[16] = vat + crAgreePrice;
			billAmounts[17] = paymentAmount;
			return billAmounts;
		}

		/// <summary>
		/// Clears the New flag on active search results. Auto mode, checked first, clears opened
		/// results. Days mode clears results older than intUnmarkNewDays. If neither mode is on, it
		/// returns before touching the database.
		/// </summary>
		private void SearchResultUnmarkNew()
		{
			var boolTemp = true;
			SqlCommand dbCommand = new SqlCommand();
			SqlConnection dbConnection = new SqlConnection();
			string dbCommandString = "";
			string strTempWhere;
			int numberOfRows = 0;
			System.DateTime tempDate = default(System.DateTime);
			if (boolUnmarkNewAuto == boolTemp)
			{
				strTempWhere = " AND Opened = 'True'";
			}
			else if (boolUnmarkNewDays == boolTemp)
			{
				System.DateTime dateTemp = DateTime.Now;
				// The cutoff is intUnmarkNewDays days before now, so only results created
				// before that moment are cleared.
				tempDate = dateTemp.AddDays(-intUnmarkNewDays);
				strTempWhere = " AND DateCreated < @DateCreated";
			}
			else
			{
				return;
			}
			dbConnection = ConnectToDatabase(databaseConnection2);
			try
			{
				dbCommand = new SqlCommand();
				dbCommand.Connection = dbConnection;
				dbCommand.CommandType = CommandType.Text;
				dbCommandString = "";
				dbCommandString = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + strTempWhere;
				dbCommand.CommandText = string.Format(dbCommandString, Name);
				// Only days mode uses the @DateCreated placeholder. The auto branch is the only
				// other way to reach this line, and its WHERE text has no parameter.
				if (boolUnmarkNewAuto != boolTemp)
				{
					dbCommand.Parameters.AddWithValue("@DateCreated", tempDate);
				}
				dbConnection.Open();
				// The returned row count is not used, and a SqlException is reported rather than
				// rethrown, so callers get no result.
				numberOfRows = dbCommand.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
			}
			finally
			{
				dbConnection.Close();
			}
		}

		/// <summary>
		/// Sets Inactive on finalised, active results whose search order has Inactive set, once a
		/// number of days have passed since the result was created. That number is InactiveDays on
		/// the search order. For example, a result created 31 days ago under a search order with
		/// InactiveDays 30 qualifies, because created date plus 30 days is before now.
		/// </summary>
		private void SearchResultMarkInactive()
		{
			var dbConnection = new SqlConnection();
			dbConnection = ConnectToDatabase(databaseConnection2);
			try
			{
				var dbCommand = new SqlCommand();
				dbCommand.Connection = dbConnection;
				dbCommand.CommandType = CommandType.Text;
				string dbCommandString = "";
				var tempDate = DateTime.Now;
				dbCommandString = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True' " + " FROM SearchOrderAgreementResult, SearchOrderAgreement" + " WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID" + " AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";
				dbCommand.CommandText = string.Format(dbCommandString, Name);
				// The cutoff compares against this machine's local clock, passed in as @Now,
				// rather than the database server's time.
				dbCommand.Parameters.AddWithValue("@Now", tempDate);
				dbConnection.Open();
				int numberOfRows = dbCommand.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
			}
			finally
			{
				dbConnection.Close();
			}
		}

		/// <summary>
		/// Returns the sum of Amount over every CustomerTransaction row for this customer in this
		/// currency. It returns 0 when there are no rows, and also when the query fails, after
		/// reporting the error.
		/// </summary>
		private double GetCustomerTransactionBalance(string customerID, string currency)
		{
			var result = 0.0;
			SqlCommand dbCommand = new SqlCommand();
			var dbConnection = new SqlConnection();
			string dbCommandString = "";
			dbConnection = ConnectToDatabase(databaseConnection2);
			try
			{
				dbCommand = new SqlCommand();
				dbCommand.Connection = dbConnection;
				dbCommand.CommandType = CommandType.Text;
				dbCommandString = "";
				dbCommandString = "SELECT Amount FROM CustomerTransaction" + " WHERE CustomerID = @CustomerID AND Currency = @Currency";
				dbCommand.CommandText = string.Format(dbCommandString, Name);
				dbCommand.Parameters.AddWithValue("@CustomerID", (object)customerID ?? DBNull.Value);
				dbCommand.Parameters.AddWithValue("@Currency", (object)currency ?? DBNull.Value);
				dbConnection.Open();
				SqlDataReader dbDataReader = dbCommand.ExecuteReader();
				if (dbDataReader.HasRows)
				{
					while (dbDataReader.Read())
					{
						// Each Amount goes through its string form into a double, so a value that
						// cannot be parsed throws a FormatException. That exception is not caught
						// here.
						result = System.Convert.ToDouble(dbDataReader["Amount"].ToString()) + result;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return 0;
			}
			finally
			{
				dbConnection.Close();
			}
			return result;
		}

		/// <summary>
		/// Numbers are shared across agreement, service and fee posts. The next number is one more
		/// than the highest latest number in the three tables, so latest numbers of 41, 57 and 12
		/// give "58".
		/// </summary>
		private string GetNewPostNumber()
		{
			var number1 = 0L;
			var number2 = 0L;
			var number3 = 0L;
			var result = 0L;
			// GetLatestValue is called with false on each table, and its result is converted to a
			// 64-bit integer before the three are compared.
			number1 = System.Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
			number2 = System.Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
			number3 = System.Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
			result = number1;
			if (number2 > number1)
			{
				result = number2;
			}
			if (number3 > result)
			{
				result = number3;
			}
			result = result + 1L;
			return result.ToString();
		}
	}
}
