/*
 * Computes bill amounts, marks stored search results as no longer new or as inactive, sums a
 * customer's transactions and picks the next post number, all against the database reached through
 * ConnectToDatabase(databaseConnection2). Every method opens its own connection, runs plain-text
 * SQL with parameters and closes the connection in a finally block, and SQL errors are passed to
 * SqlExceptionError. GetBillAmountArray does most of the work: it runs queries in a fixed order
 * over agreement, service and fee posts and then over credits, reminder fees and payments. It
 * builds up running sums as it goes and can return early once the figure the caller asked for is
 * ready.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;


namespace Ekonomi
{
	public partial class Comments : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns a 19-slot array of bill figures for billID, filling slots in stages and
		/// returning as soon as the stage holding slot `type` is done. Slots 1-3 and 8 come first,
		/// then 10, 11 and 18, then 4-6 and 9, and the rest at the end; slot 0 is never written.
		/// Slots from later stages stay 0 on an early return. Any SqlException returns a separate
		/// all-zero array instead.
		/// </summary>
		private double[] GetBillAmountArray(string billID, short type)
		{
			// Slot layout: 1 VAT, 2 net, 3 gross, 8 post row count, 10/11 net/gross with billed
			// reminder fees, 18 reminder fee gross, 4/5/6 VAT/net/gross after credits, 9 rows
			// after credits, then 7 and 12-17 are balances, credit sums and payments.
			double[] sqlPostNettoAmount = new double[19];
			// Gross service amount (price times quantity) before the discount is applied.
			double arrayAmount;
			double amount;
			double nettoAmount;
			double rowAmount;
			double vatAmount;
			double totalAmount;
			// Sum of active Payment amounts for the bill; it only feeds slots 7 and 17.
			double customerPayedAmount;
			// Despite its name, this holds the gross amount (net plus VAT) of billed reminder
			// fees, not just their VAT.
			double otherCreditVatAmount;
			double otherCreditNettoAmount;
			// creditAmount, creditNettoAmount and creditVatAmount collect amounts credited through
			// active, non-terminated credit bills, and are subtracted from the bill totals later.
			double creditAmount;
			double creditVatAmount;
			double creditNettoAmount;
			// Billed gross plus reminder fee gross, the amount the customer was asked to pay
			// before credits and payments.
			double arrayCollect;
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlCommand sqlCommand1;
			SqlDataReader sqlDataReader1;
			sqlConnection1 = ConnectToDatabase(databaseConnection2);
			rowAmount = 0;
			nettoAmount = 0;
			vatAmount = 0;
			totalAmount = 0;
			customerPayedAmount = 0;
			otherCreditNettoAmount = 0;
			otherCreditVatAmount = 0;
			creditNettoAmount = 0;
			creditVatAmount = 0;
			arrayCollect = 0;
			
			// Both arrays start at zero, so any slot the current stage does not reach is returned
			// as 0.
			for (short i1 = 0; i1 < sqlPostNettoAmount.Length; i1++)
			{
				sqlPostNettoAmount[i1] = 0;
			}
			
			// Returned whenever a query throws SqlException, so the caller gets zeros rather than
			// partly summed figures.
			double[] bySqlPostNettoAmount = new double[19];
			for (short i2 = 0; i2 < bySqlPostNettoAmount.Length; i2++)
			{
				bySqlPostNettoAmount[i2] = 0;
			}

			// Active agreement posts of the bill; CalculateAgreementPrice turns price, quantity,
			// discount and billing interval into the amount billed per row.
			try
			{
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				string sqlString1 = "";
				sqlString1 = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length," +
				"AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent " +
				"FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
				sqlCommand1.CommandText = string.Format(sqlString1, this.Name);
				sqlCommand1.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				// One connection object is reused for every query below. Each finally block closes
				// it so the next Open can succeed, and closing it also ends the reader left open
				// on it.
				sqlConnection1.Open();
				sqlDataReader1 = sqlCommand1.ExecuteReader();
				if (sqlDataReader1.HasRows)
				{
			        while (sqlDataReader1.Read())
			        {
						short billIntervallDays;
						DateTime billDate = new DateTime();
						billIntervallDays = Convert.ToInt16(sqlDataReader1["BillIntervallDays"].ToString());

			        	  	amount = CalculateAgreementPrice(Convert.ToDouble(sqlDataReader1["Price"].ToString()),
			        	  		Convert.ToDouble(sqlDataReader1["Amount"].ToString()),
                                Convert.ToDouble(sqlDataReader1["Discount"].ToString()),
				        	  	Convert.ToDouble(sqlDataReader1["BillIntervall"].ToString()),
				        	  	Convert.ToDouble(sqlDataReader1["BillIntervallDays"].ToString()));
			        	  	
				        nettoAmount += amount;
				        // Gross adds (VatPercent + 100) / 100 times the net, and VAT adds
				        // VatPercent / 100 times it. For example, 100 at 25 % adds 125 to the
				        // gross and 25 to the VAT.
				        totalAmount = (Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) + 100) / 100 * amount + totalAmount;
				        vatAmount = Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) * amount / 100 + vatAmount;
				        // Counts every summed post row across the three post tables; this becomes
				        // slot 8.
				        rowAmount++;
			        }
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return bySqlPostNettoAmount;
			}
			finally
			{
				sqlConnection1.Close();
			}
			
			// Active service posts of the bill. The discount is a percentage taken off price times
			// quantity.
			try
			{
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				string sqlString1 = "";
				sqlString1 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent " +
				"FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
				sqlCommand1.CommandText = string.Format(sqlString1, this.Name);
				sqlCommand1.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				sqlConnection1.Open();
				sqlDataReader1 = sqlCommand1.ExecuteReader();
				if (sqlDataReader1.HasRows)
				{
			        while (sqlDataReader1.Read())
			        {
			        	  	arrayAmount = Convert.ToDouble(sqlDataReader1["Price"].ToString())
			        	  		* Convert.ToDouble(sqlDataReader1["Amount"].ToString());
			        	  	
			        	  	// Example: price 50, quantity 2 and discount 10 give arrayAmount 100
			        	  	// and amount 90.
			        	  	amount = (100 - Convert.ToDouble(sqlDataReader1["Discount"].ToString())) / 100 * arrayAmount;
				        	  	
				        nettoAmount += amount;
				        totalAmount = (Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) + 100) / 100 * amount + totalAmount;
				        vatAmount = Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) * amount / 100 + vatAmount;
				        rowAmount++;
			        }
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return bySqlPostNettoAmount;
			}
			finally
			{
				sqlConnection1.Close();
			}
			
			// Active fee posts of the bill are added at their full price, with no quantity or
			// discount.
			try
			{
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				string sqlString1 = "";
				sqlString1 = "SELECT FeePost.Price,FeePost.VatPercent " +
				"FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
				sqlCommand1.CommandText = string.Format(sqlString1, this.Name);
				sqlCommand1.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				sqlConnection1.Open();
				sqlDataReader1 = sqlCommand1.ExecuteReader();
				if (sqlDataReader1.HasRows)
				{
			        while (sqlDataReader1.Read())
			        {
			        	  	amount = Convert.ToDouble(sqlDataReader1["Price"].ToString());
				        	  	
				        nettoAmount += amount;
				        totalAmount = (Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) + 100) / 100 * amount + totalAmount;
				        vatAmount = Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) * amount / 100 + vatAmount;
				        rowAmount++;
			        }
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return bySqlPostNettoAmount;
			}
			finally
			{
				sqlConnection1.Close();
			}

			// First stage is complete: plain bill VAT, net, gross and row count.
			sqlPostNettoAmount[1] = vatAmount;
			sqlPostNettoAmount[2] = nettoAmount;
			sqlPostNettoAmount[3] = totalAmount;
			sqlPostNettoAmount[8] = rowAmount;
			
			
			// Types 1, 2, 3 and 8 need nothing from the later queries, so the method stops here.
			switch(type)
			{
				case 1:
				case 2:
				case 3:
				case 8:
					return sqlPostNettoAmount;
			}
			
			// Reminder fees on the bill, limited to reminders that are active, billed and not
			// terminated. They go into separate sums and not into the bill totals or the row
			// count.
			try
			{
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				string sqlString1 = "";
				sqlString1 = "SELECT FeePost.Price,FeePost.VatPercent " +
				"FROM FeePost, BillRemind WHERE FeePost.Active = 'True' " +
				"AND FeePost.BillRemindID = BillRemind.BillRemindID " +
				"AND BillRemind.Active = 'True' " +
				"AND BillRemind.Billed = 'True' " +
				"AND BillRemind.Terminated = 'False' " +
				"AND BillRemind.BillID = @BillID";
				sqlCommand1.CommandText = string.Format(sqlString1, this.Name);
				sqlCommand1.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				sqlConnection1.Open();
				sqlDataReader1 = sqlCommand1.ExecuteReader();
				if (sqlDataReader1.HasRows)
				{
			        while (sqlDataReader1.Read())
			        {
			        	  	amount = Convert.ToDouble(sqlDataReader1["Price"].ToString());
				        	  	
				        otherCreditNettoAmount = otherCreditNettoAmount + amount;
				        otherCreditVatAmount = (Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) + 100) / 100 * amount + otherCreditVatAmount;
			        }
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return bySqlPostNettoAmount;
			}
			finally
			{
				sqlConnection1.Close();
			}
			// Second stage: the bill with its billed reminder fees added, as net, gross and
			// reminder gross only.
			sqlPostNettoAmount[10] = otherCreditNettoAmount + nettoAmount;
			sqlPostNettoAmount[11] = otherCreditVatAmount + totalAmount;
			sqlPostNettoAmount[18] = otherCreditVatAmount;
			switch(type)
			{
				case 10:
				case 11:
				case 18:
					return sqlPostNettoAmount;
			}
			
			//------------------- AGREEMENT POST -------------------//
			try
			{
				// Agreement posts of this bill that appear on an active, non-terminated credit
				// bill. Each one is priced the same way as when billed, and each takes one off the
				// row count.
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				string sqlString1 = "";
				sqlString1 = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent " +
				"FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' " +
				"AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID " +
				"AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID " +
				"AND CreditBill.Terminated = 'False' " +
				"AND CreditBill.Active = 'True' " +
				"AND AgreementPost.BillID = @BillID";
				sqlCommand1.CommandText = string.Format(sqlString1, this.Name);
				sqlCommand1.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				sqlConnection1.Open();
				sqlDataReader1 = sqlCommand1.ExecuteReader();
				if (sqlDataReader1.HasRows)
				{
			        while (sqlDataReader1.Read())
			        {
						short billIntervallDays;
						DateTime billDate = new DateTime();
						billIntervallDays = Convert.ToInt16(sqlDataReader1["BillIntervallDays"].ToString());

			        	  	amount = CalculateAgreementPrice(Convert.ToDouble(sqlDataReader1["Price"].ToString()),
			        	  		Convert.ToDouble(sqlDataReader1["Amount"].ToString()),
                                Convert.ToDouble(sqlDataReader1["Discount"].ToString()),
				        	  	Convert.ToDouble(sqlDataReader1["BillIntervall"].ToString()),
				        	  	Convert.ToDouble(sqlDataReader1["BillIntervallDays"].ToString()));
				        // creditAmount holds only this row; the running credit sums carry the
				        // result forward.
				        creditAmount = amount;
				        creditNettoAmount = creditNettoAmount + amount;
				        creditVatAmount = Convert.ToDouble(sqlDataReader1["VatPercent"].ToString())* amount/100 + creditVatAmount;
				        rowAmount--;
			        }
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return bySqlPostNettoAmount;
			}
			finally
			{
				sqlConnection1.Close();
			}
			
			//------------------- SERVICE POST -------------------//
			try
			{
				// Credited service posts, with the same discount formula as the billing step.
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				string sqlString1 = "";
				sqlString1 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent " +
				"FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' " +
				"AND CreditServicePost.ServicePostID = ServicePost.ServicePostID " +
				"AND CreditServicePost.CreditBillID = CreditBill.CreditBillID " +
				"AND CreditBill.Terminated = 'False' " +
				"AND CreditBill.Active = 'True' " +
				"AND ServicePost.BillID = @BillID";
				sqlCommand1.CommandText = string.Format(sqlString1, this.Name);
				sqlCommand1.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				sqlConnection1.Open();
				sqlDataReader1 = sqlCommand1.ExecuteReader();
				if (sqlDataReader1.HasRows)
				{
			        while (sqlDataReader1.Read())
			        {
			        	  	arrayAmount = Convert.ToDouble(sqlDataReader1["Price"].ToString())
			        	  		*Convert.ToDouble(sqlDataReader1["Amount"].ToString());
				        	  	
				        creditAmount = (100 - Convert.ToDouble(sqlDataReader1["Discount"].ToString())) / 100 * arrayAmount;
				        creditNettoAmount = creditNettoAmount + creditAmount;
				        creditVatAmount = Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) * creditAmount / 100 + creditVatAmount;
				        rowAmount--;
			        }
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return bySqlPostNettoAmount;
			}
			finally
			{
				sqlConnection1.Close();
			}
			//------------------- FEE POST -------------------//
			try
			{
				// Credited fee posts at their full price.
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				string sqlString1 = "";
				sqlString1 = "SELECT FeePost.Price,FeePost.VatPercent " +
				"FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' " +
				"AND CreditFeePost.FeePostID = FeePost.FeePostID " +
				"AND CreditFeePost.CreditBillID = CreditBill.CreditBillID " +
				"AND CreditBill.Terminated = 'False' " +
				"AND CreditBill.Active = 'True' " +
				"AND FeePost.BillID = @BillID";
				sqlCommand1.CommandText = string.Format(sqlString1, this.Name);
				sqlCommand1.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				sqlConnection1.Open();
				sqlDataReader1 = sqlCommand1.ExecuteReader();
				if (sqlDataReader1.HasRows)
				{
			        while (sqlDataReader1.Read())
			        {
			        	  	creditAmount = Convert.ToDouble(sqlDataReader1["Price"].ToString());
					        	  	
				        creditNettoAmount = creditNettoAmount + creditAmount;
				        creditVatAmount = Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) * creditAmount / 100 + creditVatAmount;
				        rowAmount--;
			        }
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return bySqlPostNettoAmount;
			}
			finally
			{
				sqlConnection1.Close();
			}
			
			// Free-standing credit bill rows tied to this bill. Their Vat column is added as an
			// amount and not used as a percentage, and they do not change the row count.
			try
			{
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				string sqlString1 = "";
				sqlString1 = "SELECT CreditBillPost.Price,CreditBillPost.Vat " +
				"FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' " +
				"AND CreditBillPost.CreditBillID = CreditBill.CreditBillID " +
				"AND CreditBill.Terminated = 'False' " +
				"AND CreditBill.Active = 'True' " +
				"AND CreditBillPost.BillID = @BillID";
				sqlCommand1.CommandText = string.Format(sqlString1, this.Name);
				sqlCommand1.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				sqlConnection1.Open();
				sqlDataReader1 = sqlCommand1.ExecuteReader();
				if (sqlDataReader1.HasRows)
				{
			        while (sqlDataReader1.Read())
			        {
			        	  creditAmount = Convert.ToDouble(sqlDataReader1["Price"].ToString());
					        	  	
				        creditNettoAmount = creditNettoAmount + creditAmount;
				        // For example, Price 80 with Vat 20 adds 80 to the credited net and 20 to
				        // the credited VAT.
				        creditVatAmount = Convert.ToDouble(sqlDataReader1["Vat"].ToString()) + creditVatAmount;
			        }
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return bySqlPostNettoAmount;
			}
			finally
			{
				sqlConnection1.Close();
			}
			
			// Third stage: bill figures minus credits. Slot 6 subtracts credit net and credit VAT
			// from the gross, so 1250 gross less a 100 net, 25 VAT credit gives 1125.
			sqlPostNettoAmount[4] = vatAmount - creditVatAmount;
			sqlPostNettoAmount[5] = nettoAmount - creditNettoAmount;
			sqlPostNettoAmount[6] = totalAmount - creditNettoAmount - creditVatAmount;
			// Rows after credits. Credit bill rows are not counted, and the reminder credit query
			// below runs after this slot is set, so its decrements never reach slot 9.
			sqlPostNettoAmount[9] = rowAmount;
			// Types 4, 5, 6 and 9 stop here; any other type goes on to compute the remaining
			// slots.
			switch(type)
			{
				case 4:
				case 5:
				case 6:
				case 9:
					return sqlPostNettoAmount;
			}
			
			// Credited reminder fees: fee posts that are on an active credit bill and belong to a
			// billed, active, non-terminated reminder of this bill. They add to the credit sums
			// used by slots 7, 12-16.
			try
			{
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				string sqlString1 = "";
				sqlString1 = "SELECT FeePost.Price,FeePost.VatPercent " +
				"FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' " +
				"AND CreditFeePost.FeePostID = FeePost.FeePostID " +
				"AND CreditFeePost.CreditBillID = CreditBill.CreditBillID " +
				"AND CreditBill.Terminated = 'False' " +
				"AND CreditBill.Active = 'True' " +
				"AND FeePost.BillRemindID = BillRemind.BillRemindID " +
				"AND BillRemind.Active = 'True' " +
				"AND BillRemind.Billed = 'True' " +
				"AND BillRemind.Terminated = 'False' " +
				"AND BillRemind.BillID = Bill.BillID " +
				"AND Bill.BillID = @BillID";
				sqlCommand1.CommandText = string.Format(sqlString1, this.Name);
				sqlCommand1.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				sqlConnection1.Open();
				sqlDataReader1 = sqlCommand1.ExecuteReader();
				if (sqlDataReader1.HasRows)
				{
			        while (sqlDataReader1.Read())
			        {
			        	  	creditAmount = Convert.ToDouble(sqlDataReader1["Price"].ToString());
					        	  	
				        creditNettoAmount = creditNettoAmount + creditAmount;
				        creditVatAmount = Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) * creditAmount / 100 + creditVatAmount;
				        rowAmount--;
			        }
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return bySqlPostNettoAmount;
			}
			finally
			{
				sqlConnection1.Close();
			}
			// Sums the active payments registered against the bill.
			try
			{
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				string sqlString1 = "";
				sqlString1 = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
				sqlCommand1.CommandText = string.Format(sqlString1, this.Name);
				sqlCommand1.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				sqlConnection1.Open();
				// A new reader variable is used here; like the others it is closed with the
				// connection in the finally block.
				SqlDataReader sqlDataReader = sqlCommand1.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
			        while (sqlDataReader.Read())
			        {
				        customerPayedAmount = Convert.ToDouble(sqlDataReader["Amount"].ToString()) + customerPayedAmount;
			        }
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return bySqlPostNettoAmount;
			}
			finally
			{
				sqlConnection1.Close();
			}
			// Example: gross 1250 plus a reminder fee of 50 at 25 % (62.5) gives 1312.5.
			arrayCollect = otherCreditVatAmount + totalAmount;
			
			//-- 7: Balance
			sqlPostNettoAmount[7] = arrayCollect - customerPayedAmount - creditNettoAmount - creditVatAmount;
			//-- 12: OtherCreditNettoBalance
			sqlPostNettoAmount[12] = otherCreditNettoAmount + nettoAmount - creditNettoAmount;
			//-- 13: OtherCreditBalance
			sqlPostNettoAmount[13] = arrayCollect - creditNettoAmount - creditVatAmount;
			// Slots 14-16 are the credited net, VAT and their sum, including credited reminder
			// fees.
			sqlPostNettoAmount[14] = creditNettoAmount;
			sqlPostNettoAmount[15] = creditVatAmount;
			sqlPostNettoAmount[16] = creditVatAmount + creditNettoAmount;
			//-- 17: CustomerPayedAmount
			sqlPostNettoAmount[17] = customerPayedAmount;
			
			// Only this final return fills every slot from 1 to 18.
			return sqlPostNettoAmount;
		}
		
		/// <summary>
		/// Clears the New flag on active search results. With boolUnmarkNewAuto set it only clears
		/// opened results, which takes precedence over the days setting. Otherwise, with
		/// boolUnmarkNewDays set, it clears results older than intUnmarkNewDays. With neither set
		/// it changes nothing.
		/// </summary>
		private void SearchResultUnmarkNew()
		{
			SqlCommand sqlCommand1;
			SqlConnection sqlConnection1 = new SqlConnection();
			string sqlString1;
			int sqlRead1;
			string unmarkNew = "";
			bool started = true;
			DateTime dateCreated;

			if (boolUnmarkNewAuto == started)
			{
				// Appended to the WHERE clause, so only results already marked Opened lose the New
				// flag.
				unmarkNew = " AND Opened = 'True'";
			}
			else if (boolUnmarkNewDays == started)
			{
				// The cutoff is intUnmarkNewDays days before now, so only results created
				// before that moment are cleared.
				dateCreated = DateTime.Now.AddDays(-intUnmarkNewDays);
				// The cutoff date is written into the SQL text as a string, so how it is read
				// depends on the DateTime-to-string format and on how the server parses that
				// string.
				unmarkNew = " AND DateCreated < '" + dateCreated + "'";
			}
			else
			{
				// Neither option is on, so no database connection is made.
				return;
			}
			
			sqlConnection1 = ConnectToDatabase(databaseConnection2);
			try
			{
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				sqlString1 = "";
				sqlString1 = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + unmarkNew;
				sqlCommand1.CommandText = string.Format(sqlString1, this.Name);
				sqlConnection1.Open();
				// The number of updated rows is stored but not used afterwards; SQL errors are
				// reported and not rethrown.
				sqlRead1 = sqlCommand1.ExecuteNonQuery();
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
			}
			finally
			{
				sqlConnection1.Close();
			}
		}

		
		/// <summary>
		/// Sets Inactive on active, finalised search results whose parent search order has its
		/// Inactive option on and whose creation date plus the order's InactiveDays is already
		/// past. For example, a result created 31 days ago under a 30-day setting qualifies.
		/// </summary>
		private void SearchResultMarkInactive()
		{
			SqlConnection sqlConnection1 = new SqlConnection();
			sqlConnection1 = ConnectToDatabase(databaseConnection2);
			SqlCommand sqlCommand1;
			string sqlString1;
			int sqlRead1;
			DateTime inactiveCheck;
			
			try
			{
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				sqlString1 = "";
				// The current local time is passed in as a parameter and compared on the server
				// with the DATEADD result.
				inactiveCheck = DateTime.Now;
				// UPDATE ... FROM joins each result to its search order, so the order's settings
				// decide which results are updated.
				sqlString1 = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True' "+
				" FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' "+
				"AND SearchOrderAgreementResult.Finalised = 'True' "+
				"AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID "+
				"AND SearchOrderAgreement.Inactive = 'True' "+
				"AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @InactiveCheck";
				sqlCommand1.CommandText = string.Format(sqlString1, this.Name);
				sqlCommand1.Parameters.AddWithValue("@InactiveCheck", inactiveCheck);
				sqlConnection1.Open();
				sqlRead1 = sqlCommand1.ExecuteNonQuery();
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
			}
			finally
			{
				sqlConnection1.Close();
			}
		}
		
		/// <summary>
		/// GetCustomerTransactionBalance - Calculates a customers balance
		/// </summary>
		/// <param name="customerID">The customer</param>
		/// <param name="currency">The currency of the transactions</param>
		/// <returns>balance</returns>		
		private double GetCustomerTransactionBalance(string customerID, string currency)
		{
			// Adds up every CustomerTransaction amount for the customer in the given currency. A
			// null customerID or currency is sent as DBNull, which matches no row in an equality
			// test, so the result is 0.
			SqlCommand sqlCommand1;
			SqlDataReader sqlDataReader1;
			SqlConnection sqlConnection1 = new SqlConnection();
			
			double balance = 0;
			sqlConnection1 = ConnectToDatabase(databaseConnection2);
			
			try
			{
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				string sqlString1 = "";
				sqlString1 = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
				sqlCommand1.CommandText = string.Format(sqlString1, this.Name);
				sqlCommand1.Parameters.AddWithValue("@CustomerID", (object)customerID ?? DBNull.Value);
				sqlCommand1.Parameters.AddWithValue("@Currency", (object)currency ?? DBNull.Value);
				sqlConnection1.Open();
				sqlDataReader1 = sqlCommand1.ExecuteReader();
				if (sqlDataReader1.HasRows)
				{
			        while (sqlDataReader1.Read())
			        {
				        // Amounts are summed with their signs as stored, so negative rows lower
				        // the balance.
				        balance = Convert.ToDouble(sqlDataReader1["Amount"].ToString()) + balance;
			        }
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				// A SQL error also gives 0, which looks the same to the caller as a customer with
				// no transactions.
				return 0;
			}
			finally
			{
				sqlConnection1.Close();
			}
			return balance;
		}
		
		
		
		
		
		
		//GetNewPostNumber
		private string GetNewPostNumber()
		{
			long intAgreementPostNumber;
			long intServicePostNumber;
			long intFeePostNumber;
			long intSortLargestPostNumber;

			// Agreement, service and fee posts share one number series, so the latest number from
			// each table is read.
			intAgreementPostNumber = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
			intServicePostNumber = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
			intFeePostNumber = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
			// Takes the largest of the three. For example, 120, 135 and 98 give 135, and the
			// method returns "136".
			intSortLargestPostNumber = intAgreementPostNumber;
			if (intServicePostNumber > intAgreementPostNumber)
			{
				intSortLargestPostNumber = intServicePostNumber;
			}
			if (intFeePostNumber > intSortLargestPostNumber)
			{
				intSortLargestPostNumber = intFeePostNumber;
			}
			// The next free number is one past the highest number used so far in any of the three
			// tables.
			intSortLargestPostNumber = intSortLargestPostNumber + 1;
			return intSortLargestPostNumber.ToString();
		}
	}
}
