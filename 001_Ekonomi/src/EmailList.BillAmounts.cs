/*
 * Works out a bill's money totals and does upkeep on search results, all through the database
 * reached via databaseConnection2. GetBillAmountArray runs up to ten queries in a fixed order. Its
 * stages are bill posts, reminder fees, credits, credited reminder fees and payments, and each
 * stage fills more slots of a 19-slot array. The type argument decides after which stage it
 * returns. Each query block opens the shared connection and closes it in finally. Every method
 * passes an SqlException to SqlExceptionError and does not rethrow it. The other methods clear or
 * set flags on SearchOrderAgreementResult rows, sum a customer's transactions in one currency, and
 * pick the next post number across three post tables.
 */
using System;
using System.IO.Compression;
using System.Data;
using System.Data.SqlClient;
using System.Management;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class EmailList : System.Windows.Forms.Form
	{
		public EmailList.Currencies[] currency;
		/// <summary>
		/// Connection settings handed to ConnectToDatabase by every query method here.
		/// </summary>
		DatabaseConnections databaseConnection2;
		/// <summary>
		/// When true, SearchResultUnmarkNew clears New on opened results and ignores the days
		/// option.
		/// </summary>
		private bool boolUnmarkNewAuto;
		/// <summary>
		/// Turns on the age-based unmarking in SearchResultUnmarkNew, but only when
		/// boolUnmarkNewAuto is false.
		/// </summary>
		private bool boolUnmarkNewDays;
		/// <summary>
		/// Age in days used as the cutoff by the days option of SearchResultUnmarkNew.
		/// </summary>
		private short intUnmarkNewDays;



		/// <summary>
		/// Returns bill totals by slot. [1] is VAT, [2] is ex-VAT and [3] is inc-VAT of active
		/// agreement, service and fee posts, and [8] is their post count. [10], [11] and [18] add
		/// billed reminder fees. [4], [5] and [6] subtract credits, and [9] is the count less
		/// credited posts. [7] is the remaining balance, [12] and [13] are net totals, [14], [15]
		/// and [16] are credit amount, credit VAT and their sum, and [17] is paid. Slot 0 is never
		/// set. For a type in a matched group the method returns early and later slots stay 0. Any
		/// other type runs every query.
		/// </summary>
		private double[] GetBillAmountArray(string billID, short type)
		{
			SqlConnection SqlCon = new SqlConnection();
			double agreementPrice;
			double creditPrice;
			double totalIncVat;
			double amountExVat = 0;
			double amountIncVat = 0;
			double vatAmount = 0;
			double postCount = 0;
			double remindFeeAmount = 0;
			double remindFeeIncVat = 0;
			double creditAmount = 0;
			double creditVat = 0;
			double paidAmount = 0;
			// Nineteen slots, indices 0 through 18, matching the loop bound below.
			double[] numArray = new double[(19 - 1) + 1];
			short index = 0;
			do
			{
				numArray[index] = 0;
				index = (short)(index + 1);
			}
			while (index <= 18);

			// Returned from every catch, so a failed query yields all zeros instead of a partly
			// filled result.
			double[] emptyArray = new double[(19 - 1) + 1];
			short emptyIndex = 0;
			do
			{
				emptyArray[emptyIndex] = 0;
				emptyIndex = (short)(emptyIndex + 1);
			}
			while (emptyIndex <= 18);
			// One connection object serves every block below; each block opens it and its finally
			// closes it, so the next Open starts from a closed connection.
			SqlCon = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlDataReader reader2;
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = SqlCon;
				cmd.CommandType = CommandType.Text;
				string str = "";
				// Only active agreement posts of this bill count toward the totals.
				str = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
				cmd.CommandText = string.Format(str, Name);
				cmd.Parameters.AddWithValue("@BillID", billID);
				SqlCon.Open();
				reader2 = cmd.ExecuteReader();
				if (reader2.HasRows)
				{
					while (reader2.Read())
					{
						short days2 = Convert.ToInt16(reader2["BillIntervallDays"].ToString());
						// CalculateAgreementPrice receives price, amount, discount, billing
						// interval and interval days; its result is treated as the post's ex-VAT
						// amount.
						agreementPrice = CalculateAgreementPrice(Convert.ToDouble(reader2["Price"].ToString()), Convert.ToDouble(reader2["Amount"].ToString()), Convert.ToDouble(reader2["Discount"].ToString()), Convert.ToDouble(reader2["BillIntervall"].ToString()), Convert.ToDouble(reader2["BillIntervallDays"].ToString()));
						amountExVat += agreementPrice;
						// VAT is applied per row. Example: a 200 post at VatPercent 25 adds 200
						// ex-VAT, 250 inc-VAT and 50 VAT.
						amountIncVat = (((Convert.ToDouble(reader2["VatPercent"].ToString()) + 100) / 100) * agreementPrice) + amountIncVat;
						vatAmount = (Convert.ToDouble(reader2["VatPercent"].ToString()) * agreementPrice / 100) + vatAmount;
						postCount += 1;
					}
				}
			}
			catch (SqlException exception)
			{
				SqlExceptionError(exception);
				return emptyArray;
			}
			finally
			{
				SqlCon.Close();
			}
			// Only SqlException is caught in these blocks; a conversion failure on a row's value
			// propagates to the caller.
			try
			{
				SqlDataReader reader3;
				SqlCommand command3 = new SqlCommand();
				command3.Connection = SqlCon;
				command3.CommandType = CommandType.Text;
				string str2 = "";
				str2 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
				command3.CommandText = string.Format(str2, Name);
				command3.Parameters.AddWithValue("@BillID", billID);
				SqlCon.Open();
				reader3 = command3.ExecuteReader();
				if (reader3.HasRows)
				{
					while (reader3.Read())
					{
						// Service line amount is price times quantity, then reduced by the
						// discount percentage: price 100, amount 3, discount 10 gives 300 * 0.9 =
						// 270.
						agreementPrice = Convert.ToDouble(reader3["Price"].ToString()) * Convert.ToDouble(reader3["Amount"].ToString());
						agreementPrice = ((100 - Convert.ToDouble(reader3["Discount"].ToString())) / 100) * agreementPrice;
						amountExVat += agreementPrice;
						amountIncVat = (((Convert.ToDouble(reader3["VatPercent"].ToString()) + 100) / 100) * agreementPrice) + amountIncVat;
						vatAmount = (Convert.ToDouble(reader3["VatPercent"].ToString()) * agreementPrice / 100) + vatAmount;
						postCount += 1;
					}
				}
			}
			catch (SqlException exception2)
			{
				SqlExceptionError(exception2);
				return emptyArray;
			}
			finally
			{
				SqlCon.Close();
			}
			try
			{
				SqlDataReader reader4;
				SqlCommand command4 = new SqlCommand();
				command4.Connection = SqlCon;
				command4.CommandType = CommandType.Text;
				string str3 = "";
				str3 = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
				command4.CommandText = string.Format(str3, Name);
				command4.Parameters.AddWithValue("@BillID", billID);
				SqlCon.Open();
				reader4 = command4.ExecuteReader();
				if (reader4.HasRows)
				{
					while (reader4.Read())
					{
						// Fee posts have no amount or discount, so the price is used as is.
						agreementPrice = Convert.ToDouble(reader4["Price"].ToString());
						amountExVat += agreementPrice;
						amountIncVat = (((Convert.ToDouble(reader4["VatPercent"].ToString()) + 100) / 100) * agreementPrice) + amountIncVat;
						vatAmount = (Convert.ToDouble(reader4["VatPercent"].ToString()) * agreementPrice / 100) + vatAmount;
						postCount += 1;
					}
				}
			}
			catch (SqlException exception3)
			{
				SqlExceptionError(exception3);
				return emptyArray;
			}
			finally
			{
				SqlCon.Close();
			}
			numArray[1] = vatAmount;
			numArray[2] = amountExVat;
			numArray[3] = amountIncVat;
			numArray[8] = postCount;
			// Types 1, 2, 3 and 8 need only the bill-post totals, so the reminder, credit and
			// payment queries are skipped.
			switch (type)
			{
				case 1:
				case 2:
				case 3:
				case 8:
					return numArray;
			}
			try
			{
				SqlDataReader reader5;
				SqlCommand command5 = new SqlCommand();
				command5.Connection = SqlCon;
				command5.CommandType = CommandType.Text;
				string str4 = "";
				// Reminder fees are fee posts tied to an active, billed and not terminated
				// reminder of this bill. They are kept apart from the post totals and do not
				// change the post count or vatAmount.
				str4 = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
				command5.CommandText = string.Format(str4, Name);
				command5.Parameters.AddWithValue("@BillID", billID);
				SqlCon.Open();
				reader5 = command5.ExecuteReader();
				if (reader5.HasRows)
				{
					while (reader5.Read())
					{
						agreementPrice = Convert.ToDouble(reader5["Price"].ToString());
						remindFeeAmount += agreementPrice;
						remindFeeIncVat = (((Convert.ToDouble(reader5["VatPercent"].ToString()) + 100) / 100) * agreementPrice) + remindFeeIncVat;
					}
				}
			}
			catch (SqlException exception4)
			{
				SqlExceptionError(exception4);
				return emptyArray;
			}
			finally
			{
				SqlCon.Close();
			}
			// Example: posts of 1000 ex-VAT and 1250 inc-VAT plus a 50 reminder fee at 25 percent
			// give [10] = 1050 and [11] = 1312.5.
			numArray[10] = remindFeeAmount + amountExVat;
			numArray[11] = remindFeeIncVat + amountIncVat;
			numArray[0x12] = remindFeeIncVat;
			// Types 10, 11 and 18 stop here; credits and payments stay out of the result.
			switch (type)
			{
				case 10:
				case 11:
				case 0x12:
					return numArray;
			}
			try
			{
				SqlDataReader reader6;
				SqlCommand command6 = new SqlCommand();
				command6.Connection = SqlCon;
				command6.CommandType = CommandType.Text;
				string str5 = "";
				// Agreement posts credited through an active, not terminated credit bill. The
				// credit uses the same price calculation as the bill side, so a full credit
				// cancels the post.
				str5 = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
				command6.CommandText = string.Format(str5, Name);
				command6.Parameters.AddWithValue("@BillID", billID);
				SqlCon.Open();
				reader6 = command6.ExecuteReader();
				if (reader6.HasRows)
				{
					while (reader6.Read())
					{
						short days = Convert.ToInt16(reader6["BillIntervallDays"].ToString());
						agreementPrice = CalculateAgreementPrice(Convert.ToDouble(reader6["Price"].ToString()), Convert.ToDouble(reader6["Amount"].ToString()), Convert.ToDouble(reader6["Discount"].ToString()), Convert.ToDouble(reader6["BillIntervall"].ToString()), Convert.ToDouble(reader6["BillIntervallDays"].ToString()));
						creditPrice = agreementPrice;
						creditAmount += agreementPrice;
						creditVat = (Convert.ToDouble(reader6["VatPercent"].ToString()) * agreementPrice / 100) + creditVat;
						// Each credited post lowers the count that becomes slot 9.
						postCount -= 1;
					}
				}
			}
			catch (SqlException exception5)
			{
				SqlExceptionError(exception5);
				return emptyArray;
			}
			finally
			{
				SqlCon.Close();
			}
			try
			{
				SqlDataReader reader7;
				SqlCommand command7 = new SqlCommand();
				command7.Connection = SqlCon;
				command7.CommandType = CommandType.Text;
				string str6 = "";
				str6 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
				command7.CommandText = string.Format(str6, Name);
				command7.Parameters.AddWithValue("@BillID", billID);
				SqlCon.Open();
				reader7 = command7.ExecuteReader();
				if (reader7.HasRows)
				{
					while (reader7.Read())
					{
						agreementPrice = Convert.ToDouble(reader7["Price"].ToString()) * Convert.ToDouble(reader7["Amount"].ToString());
						// agreementPrice holds the undiscounted line here and creditPrice the
						// discounted one that is credited.
						creditPrice = ((100 - Convert.ToDouble(reader7["Discount"].ToString())) / 100) * agreementPrice;
						creditAmount += creditPrice;
						creditVat = (Convert.ToDouble(reader7["VatPercent"].ToString()) * creditPrice / 100) + creditVat;
						postCount -= 1;
					}
				}
			}
			catch (SqlException exception6)
			{
				SqlExceptionError(exception6);
				return emptyArray;
			}
			finally
			{
				SqlCon.Close();
			}
			try
			{
				SqlDataReader reader8;
				SqlCommand command8 = new SqlCommand();
				command8.Connection = SqlCon;
				command8.CommandType = CommandType.Text;
				string str7 = "";
				str7 = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
				command8.CommandText = string.Format(str7, Name);
				command8.Parameters.AddWithValue("@BillID", billID);
				SqlCon.Open();
				reader8 = command8.ExecuteReader();
				if (reader8.HasRows)
				{
					while (reader8.Read())
					{
						creditPrice = Convert.ToDouble(reader8["Price"].ToString());
						creditAmount += creditPrice;
						creditVat = (Convert.ToDouble(reader8["VatPercent"].ToString()) * creditPrice / 100) + creditVat;
						postCount -= 1;
					}
				}
			}
			catch (SqlException exception7)
			{
				SqlExceptionError(exception7);
				return emptyArray;
			}
			finally
			{
				SqlCon.Close();
			}
			try
			{
				SqlDataReader reader9;
				SqlCommand command9 = new SqlCommand();
				command9.Connection = SqlCon;
				command9.CommandType = CommandType.Text;
				string str8 = "";
				// Free credit lines store VAT as an amount rather than a percentage, so it is
				// added directly. These lines do not change the post count.
				str8 = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
				command9.CommandText = string.Format(str8, Name);
				command9.Parameters.AddWithValue("@BillID", billID);
				SqlCon.Open();
				reader9 = command9.ExecuteReader();
				if (reader9.HasRows)
				{
					while (reader9.Read())
					{
						creditPrice = Convert.ToDouble(reader9["Price"].ToString());
						creditAmount += creditPrice;
						creditVat = Convert.ToDouble(reader9["Vat"].ToString()) + creditVat;
					}
				}
			}
			catch (SqlException exception8)
			{
				SqlExceptionError(exception8);
				return emptyArray;
			}
			finally
			{
				SqlCon.Close();
			}
			// Example: 1000 ex-VAT, 250 VAT and 1250 inc-VAT, with 200 credited plus 50 credit
			// VAT, give [4] = 200, [5] = 800 and [6] = 1000.
			numArray[4] = vatAmount - creditVat;
			numArray[5] = amountExVat - creditAmount;
			numArray[6] = (amountIncVat - creditAmount) - creditVat;
			numArray[9] = postCount;
			// Types 4, 5, 6 and 9 stop here. The credited reminder fees read next therefore reach
			// only slots 7 and 12 to 16.
			switch (type)
			{
				case 4:
				case 5:
				case 6:
				case 9:
					return numArray;
			}
			try
			{
				SqlDataReader reader10;
				SqlCommand command10 = new SqlCommand();
				command10.Connection = SqlCon;
				command10.CommandType = CommandType.Text;
				string str9 = "";
				// Credited reminder fees: fee posts on a billed, active and not terminated
				// reminder of this bill that an active credit bill covers.
				str9 = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
				command10.CommandText = string.Format(str9, Name);
				command10.Parameters.AddWithValue("@BillID", billID);
				SqlCon.Open();
				reader10 = command10.ExecuteReader();
				if (reader10.HasRows)
				{
					while (reader10.Read())
					{
						creditPrice = Convert.ToDouble(reader10["Price"].ToString());
						creditAmount += creditPrice;
						creditVat = (Convert.ToDouble(reader10["VatPercent"].ToString()) * creditPrice / 100) + creditVat;
						postCount -= 1;
					}
				}
			}
			catch (SqlException exception9)
			{
				SqlExceptionError(exception9);
				return emptyArray;
			}
			finally
			{
				SqlCon.Close();
			}
			try
			{
				SqlDataReader reader;
				SqlCommand command = new SqlCommand();
				command.Connection = SqlCon;
				command.CommandType = CommandType.Text;
				string str10 = "";
				// All active payments recorded against the bill are summed into paidAmount.
				str10 = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
				command.CommandText = string.Format(str10, Name);
				command.Parameters.AddWithValue("@BillID", billID);
				SqlCon.Open();
				reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					while (reader.Read())
					{
						paidAmount = Convert.ToDouble(reader["Amount"].ToString()) + paidAmount;
					}
				}
			}
			catch (SqlException exception10)
			{
				SqlExceptionError(exception10);
				return emptyArray;
			}
			finally
			{
				SqlCon.Close();
			}
			totalIncVat = remindFeeIncVat + amountIncVat;
			// Outstanding balance. Example: reminder 62.5 plus bill 1250 gives 1312.5 inc-VAT;
			// less 500 paid, 200 credit and 50 credit VAT, that leaves 562.5.
			numArray[7] = ((totalIncVat - paidAmount) - creditAmount) - creditVat;
			numArray[12] = (remindFeeAmount + amountExVat) - creditAmount;
			numArray[13] = (totalIncVat - creditAmount) - creditVat;
			numArray[14] = creditAmount;
			numArray[15] = creditVat;
			numArray[0x10] = creditVat + creditAmount;
			numArray[0x11] = paidAmount;
			// Reached only for types outside the early-return groups, with every slot but 0
			// filled.
			return numArray;
		}


		/// <summary>
		/// Sets New to false on active search results. With automatic mode on, only opened results
		/// are affected. With the days option on, results created before now minus intUnmarkNewDays
		/// are affected. With neither on, the method does nothing.
		/// </summary>
		private void SearchResultUnmarkNew()
		{
			string str = "";
			DateTime time = DateTime.Now;
			// Automatic mode takes precedence: the days option is not checked when it is on.
			if (this.boolUnmarkNewAuto)
			{
				str = " AND Opened = 'True'";
			}
			else
			{
				if (!this.boolUnmarkNewDays)
				{
					return;
				}
				// The cutoff is intUnmarkNewDays days before now, so only results created
				// before that moment are cleared.
				time = DateTime.Now.AddDays(-(double)this.intUnmarkNewDays);
				// The parameter name here matches the @DateCreated value added below.
				str = " AND DateCreated < @DateCreated";
			}
			SqlConnection conn = new SqlConnection();
			conn = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlCommand command = new SqlCommand();
				command.Connection = conn;
				command.CommandType = CommandType.Text;
				string str2 = "";
				// The filter chosen above is appended to the base condition, so inactive rows are
				// never touched in either mode.
				str2 = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + str;
				command.CommandText = string.Format(str2, Name);
				command.Parameters.AddWithValue("@DateCreated", time);
				conn.Open();
				int num = command.ExecuteNonQuery();
			}
			catch (SqlException exception)
			{
				SqlExceptionError(exception);
			}
			finally
			{
				conn.Close();
			}
		}



		/// <summary>
		/// Sets Inactive on active, finalised search results whose search order agreement has
		/// Inactive set. A result qualifies once its creation date plus that agreement's
		/// InactiveDays is before now; for example, created 10 days ago with InactiveDays 7, it is
		/// marked. SQL errors are reported and the method returns without rethrowing.
		/// </summary>
		private void SearchResultMarkInactive()
		{
			SqlConnection conn = new SqlConnection();
			conn = ConnectToDatabase(databaseConnection2);
			SqlCommand command;
			try
			{
				command = new SqlCommand();
				command.Connection = conn;
				command.CommandType = CommandType.Text;
				string str = "";
				DateTime time = DateTime.Now;
				str = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";
				command.CommandText = string.Format(str, Name);
				command.Parameters.AddWithValue("@Now", time);
				conn.Open();
				int num = command.ExecuteNonQuery();
			}
			catch (SqlException exception)
			{
				SqlExceptionError(exception);
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// Sums every CustomerTransaction amount for the customer in the given currency, with no
		/// Active filter. Null arguments are sent as DBNull. A SQL error returns 0, the same value
		/// as an empty result.
		/// </summary>
		private double GetCustomerTransactionBalance(string customerID, string currency)
		{
			SqlCommand command;
			SqlConnection SqlCon = new SqlConnection();
			SqlCon = ConnectToDatabase(databaseConnection2);
			string comm = "";
			double num = 0;
			try
			{
				command = new SqlCommand();
				command.Connection = SqlCon;
				command.CommandType = CommandType.Text;
				comm = "";
				comm = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
				command.CommandText = string.Format(comm, Name);
				command.Parameters.AddWithValue("@CustomerID", (object)customerID ?? DBNull.Value);
				command.Parameters.AddWithValue("@Currency", (object)currency ?? DBNull.Value);
				SqlCon.Open();
				SqlDataReader reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					while (reader.Read())
					{
						// Amounts are added as read, so credits stored as negative amounts lower
						// the balance.
						num = Convert.ToDouble(reader["Amount"].ToString()) + num;
					}
				}
			}
			catch (SqlException exception)
			{
				SqlExceptionError(exception);
				return 0;
			}
			finally
			{
				SqlCon.Close();
			}
			return num;
		}



		/// <summary>
		/// Post numbers form one sequence across agreement, service and fee posts. The latest
		/// Number of each table is read, the highest is taken, and one more is returned as text.
		/// For example, 41, 57 and 12 give "58".
		/// </summary>
		private string GetNewPostNumber()
		{
			long highestNumber;
			long agreementNumber = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
			long serviceNumber = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
			long feeNumber = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
			// Ties keep the earlier value, which does not change the result because the values are
			// equal.
			highestNumber = agreementNumber;
			if (serviceNumber > agreementNumber)
			{
				highestNumber = serviceNumber;
			}
			if (feeNumber > highestNumber)
			{
				highestNumber = feeNumber;
			}
			return (highestNumber + 1).ToString();
		}
	}

}
