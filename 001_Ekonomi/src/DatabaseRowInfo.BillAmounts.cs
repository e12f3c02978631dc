/*
 * Computes money totals for one bill from a SQL Server database, and also maintains search-result
 * flags, sums a customer's transactions and picks the next post number. GetBillAmountArray runs a
 * chain of queries in a fixed order: the bill's own agreement, service and fee posts, then
 * reminder fees, then credited rows, then payments. It fills a 19-slot array as it goes, and the
 * type argument decides after which stage it returns. The database methods take a connection from
 * ConnectToDatabase, open and close it around each query in try/finally, and pass any SqlException
 * to SqlExceptionError.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Ekonomi
{
	public partial class DatabaseRowInfo : System.Windows.Forms.Form
	{
		// Retrieve from database
		private double[] GetBillAmountArray(string billID, short type)
		{
			SqlConnection Conn = new SqlConnection();
			// This one connection serves every query below; each block's finally closes it so the
			// next block's Open call can succeed.
			Conn = ConnectToDatabase(databaseConnection2);
			SqlDataReader reader = null;
			SqlCommand cmd = new SqlCommand();
			SqlDataReader reader2 = null;
			SqlDataReader reader3 = null;
			SqlDataReader reader4 = null;
			SqlDataReader reader5 = null;
			SqlDataReader reader6 = null;
			double dblThisPrice;								// Pris för denna post
			double dblCreditPrice;								// Krediterat pris för denna post
			double totalAmountPrice = 0;						// Total månadsprissumma före rabatt
			double totalAmountBatchPrice = 0;					// Total månadsprissumma inklusive moms
			double totalAmountDiscount = 0;						// Summan av rabatt i kr
			double totalAmountVat = 0;							// Summan av moms i kr:
			double totalAmountDiscountFeePorto = 0;				// Summan av avgifter och porton i kr
			double totalAmountPayment = 0;
			double totalCreditPrice = 0;						// Summan av krediterade belopp
			double totalCreditVat = 0;							// Summan av krediterad moms
			double totalPrice = 0;								// Totalpris för samtliga poster
			double[] numberArray = new double[19];				// Totalsummor för respektive kolumn plus antal poster
			// Returned in place of the partial totals whenever any query throws SqlException, so
			// the caller then sees only zeros.
			double[] errorArray = new double[19];				// Totalsummor för respektive kolumn plus antal poster
			double totalAmount = 0;								// Totalpris för samtliga poster
			//
			for(short i = 0; i < errorArray.Length; i++)
			{
				errorArray[i] = 0;
			}

			for(short i = 0; i < numberArray.Length; i++)
			{
				numberArray[i] = 0;
			}

			try
			{
				// Hämta avtalsposter
				cmd = new SqlCommand();
				cmd.Connection = Conn;
				cmd.CommandType = CommandType.Text;
				string strTemp = "";
				strTemp = "SELECT " +
					"AgreementPost.Amount," +
					"AgreementPost.Price," +
					"AgreementPost.Discount," +
					"AgreementPost.Length," +
					"AgreementPost.BillIntervall," +
					"AgreementPost.BillIntervallDays," +
					"AgreementPost.VatPercent " +
					"FROM AgreementPost " +
					"WHERE AgreementPost.Active = 'True' " +
					"AND AgreementPost.BillID = @BillID";
				// The query text has no {0} placeholder, so Format returns it unchanged, and the
				// bill id reaches SQL only as a parameter; a null billID is sent as an empty
				// string.
				cmd.CommandText = String.Format(strTemp, this.Name);
				cmd.Parameters.AddWithValue("@BillID", billID ?? "");
				Conn.Open();
				reader = cmd.ExecuteReader();
				if(reader.HasRows)
				{
					while(reader.Read())
					{
						DateTime nextBillDate = new DateTime();
						short billInterval = Convert.ToInt16(reader["BillIntervallDays"].ToString());
						// Each agreement row's price comes from CalculateAgreementPrice, fed with
						// price, amount, discount and both interval columns read as doubles.
						dblThisPrice = CalculateAgreementPrice(Convert.ToDouble(reader["Price"].ToString()),
							Convert.ToDouble(reader["Amount"].ToString()),
							Convert.ToDouble(reader["Discount"].ToString()),
							Convert.ToDouble(reader["BillIntervall"].ToString()),
							Convert.ToDouble(reader["BillIntervallDays"].ToString()));
						totalAmountPrice = totalAmountPrice + dblThisPrice;
						// Gross adds the VAT percent on top, e.g. VatPercent 25 and a row price of
						// 100 gives (25+100)/100*100 = 125 here and 25*100/100 = 25 of VAT on the
						// next line.
						totalAmountBatchPrice = ((Convert.ToDouble(reader["VatPercent"].ToString()) + 100) / 100) * dblThisPrice + totalAmountBatchPrice;
						totalAmountVat = Convert.ToDouble(reader["VatPercent"].ToString()) * dblThisPrice / 100 + totalAmountVat;
						// Slot 8 counts every post found for the bill, across agreement, service
						// and fee rows alike.
						numberArray[8] = numberArray[8] + 1;
					}
				}
			}
			catch(SqlException a)	{SqlExceptionError(a); return errorArray;}
			finally				{Conn.Close();}

			try
			{
				// Hämta serviceposter
				cmd = new SqlCommand();
				cmd.Connection = Conn;
				cmd.CommandType = CommandType.Text;
				string strTemp = "";
				strTemp = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
				cmd.CommandText = String.Format(strTemp, this.Name);
				cmd.Parameters.AddWithValue("@BillID", billID ?? "");
				Conn.Open();
				reader2 = cmd.ExecuteReader();
				if(reader2.HasRows)
				{
					while(reader2.Read())
					{
						// Service rows are priced as Price times Amount, then reduced by the
						// Discount percent, e.g. 50 * 4 = 200 and Discount 10 gives 90/100*200 =
						// 180.
						dblThisPrice = Convert.ToDouble(reader2["Price"].ToString()) * Convert.ToDouble(reader2["Amount"].ToString());
						// Despite its name, totalAmountDiscount holds only the current row's
						// discounted price and is overwritten on each row; the running sums are
						// the lines below.
						totalAmountDiscount = (100 - Convert.ToDouble(reader2["Discount"].ToString())) / 100 * dblThisPrice;
						totalAmountPrice = totalAmountPrice + totalAmountDiscount;
						totalAmountBatchPrice = ((Convert.ToDouble(reader2["VatPercent"].ToString()) + 100) / 100) * totalAmountDiscount + totalAmountBatchPrice;
						totalAmountVat = Convert.ToDouble(reader2["VatPercent"].ToString()) * totalAmountDiscount / 100 + totalAmountVat;
						numberArray[8] = numberArray[8] + 1;
					}
				}
			}
			catch(SqlException a)	{SqlExceptionError(a); return errorArray;}
			finally				{Conn.Close();}

			try
			{
				// Hämta avgifts- och portoposter
				cmd = new SqlCommand();
				cmd.Connection = Conn;
				cmd.CommandType = CommandType.Text;
				string strTemp = "";
				strTemp =
					"SELECT FeePost.Price," +
					"FeePost.VatPercent " +
					"FROM FeePost " +
					"WHERE FeePost.Active = 'True' " +
					"AND FeePost.BillID = @BillID";
				cmd.CommandText = String.Format(strTemp, Name);
				cmd.Parameters.AddWithValue("@BillID", billID ?? "");
				Conn.Open();
				reader3 = cmd.ExecuteReader();
				if(reader3.HasRows)
				{
					while(reader3.Read())
					{
						// Fee rows take no amount or discount; the variable holds only this row's
						// price before it is added to the running sums.
						totalAmountDiscountFeePorto = Convert.ToDouble(reader3["Price"].ToString());
						totalAmountPrice = totalAmountPrice + totalAmountDiscountFeePorto;
						totalAmountBatchPrice = ((Convert.ToDouble(reader3["VatPercent"].ToString()) + 100) / 100) * totalAmountDiscountFeePorto + totalAmountBatchPrice;
						totalAmountVat = Convert.ToDouble(reader3["VatPercent"].ToString()) * totalAmountDiscountFeePorto / 100 + totalAmountVat;
						numberArray[8] = numberArray[8] + 1;
					}
				}
			}
			catch(SqlException a)	{SqlExceptionError(a); return errorArray;}
			finally				{Conn.Close();}

			// Slots 1, 2 and 3 hold VAT, net price and price with VAT for the bill's own posts,
			// before reminders and credits.
			numberArray[1] = totalAmountVat;
			numberArray[2] = totalAmountPrice;
			numberArray[3] = totalAmountBatchPrice;

			// For these types, every slot beyond 1, 2, 3 and 8 stays zero.
			if(type == 1 || type == 2 || type == 3 || type == 8) return numberArray;

			// Reminder fees are reached through BillRemind, so only fees of active, billed,
			// non-terminated reminders on this bill count.
			try
			{
				// Hämta avgifts- och portoposter för påminnelse
				cmd = new SqlCommand();
				cmd.Connection = Conn;
				cmd.CommandType = CommandType.Text;
				string strTemp = "";
				strTemp =
					"SELECT " +
					"FeePost.Price," +
					"FeePost.VatPercent " +
					"FROM FeePost, BillRemind " +
					"WHERE FeePost.Active = 'True' " +
					"AND FeePost.BillRemindID = BillRemind.BillRemindID " +
					"AND BillRemind.Active = 'True' " +
					"AND BillRemind.Billed = 'True' " +
					"AND BillRemind.Terminated = 'False' " +
					"AND BillRemind.BillID = @BillID";
				cmd.CommandText = String.Format(strTemp, this.Name);
				cmd.Parameters.AddWithValue("@BillID", billID ?? "");
				Conn.Open();
				reader4 = cmd.ExecuteReader();
				if(reader4.HasRows)
				{
					while(reader4.Read())
					{
						dblThisPrice = Convert.ToDouble(reader4["Price"].ToString());
						// totalPrice sums the reminder fees net and totalAmount sums them with
						// VAT; both start at zero, so a bill without reminders leaves slots 10 and
						// 11 equal to slots 2 and 3.
						totalPrice = totalPrice + dblThisPrice;
						totalAmount = (Convert.ToDouble(reader4["VatPercent"].ToString()) + 100) / 100 * dblThisPrice + totalAmount;
					}
				}
			}
			catch(SqlException a)	{SqlExceptionError(a); return errorArray;}
			finally				{Conn.Close();}

			numberArray[10] = totalPrice + totalAmountPrice;
			numberArray[11] = totalAmount + totalAmountBatchPrice;
			// Slot 18 carries the reminder fees with VAT on their own.
			numberArray[18] = totalAmount;

			if(type == 10 || type == 11 || type == 18) return numberArray;

			// Slot 9 starts as the post count and drops by one for each credited agreement,
			// service and fee row below; CreditBillPost rows and credited reminder fees do not
			// change it.
			numberArray[9] = numberArray[8];

			// Tar bort poster som upphört i kreditfakturorna
			try
			{
				// Credited agreement posts count only when their credit bill is active and not
				// terminated; their price is recomputed from the agreement row with the same
				// CalculateAgreementPrice call used for the bill itself.
				cmd = new SqlCommand();
				cmd.Connection = Conn;
				cmd.CommandType = CommandType.Text;
				string strTemp = "";
				strTemp =
					"SELECT" +
					" AgreementPost.Amount" +
					",AgreementPost.Price" +
					",AgreementPost.Discount" +
					",AgreementPost.Length" +
					",AgreementPost.BillIntervall" +
					",AgreementPost.BillIntervallDays" +
					",AgreementPost.BillDate" +
					",AgreementPost.VatPercent" +
					" FROM CreditAgreementPost, AgreementPost, CreditBill " +
					"WHERE CreditAgreementPost.Active = 'True' " +
					"AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID " +
					"AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID " +
					"AND CreditBill.Terminated = 'False' " +
					"AND CreditBill.Active = 'True' " +
					"AND AgreementPost.BillID = @BillID";
				cmd.CommandText = String.Format(strTemp, this.Name);
				cmd.Parameters.AddWithValue("@BillID", billID ?? "");
				Conn.Open();
				reader5 = cmd.ExecuteReader();
				if(reader5.HasRows)
				{
					while(reader5.Read())
					{
						DateTime nextBillDate = new DateTime();
						short billInterval = Convert.ToInt16(reader5["BillIntervallDays"].ToString());
						dblThisPrice = CalculateAgreementPrice(Convert.ToDouble(reader5["Price"].ToString()),
							Convert.ToDouble(reader5["Amount"].ToString()),
							Convert.ToDouble(reader5["Discount"].ToString()),
							Convert.ToDouble(reader5["BillIntervall"].ToString()),
							Convert.ToDouble(reader5["BillIntervallDays"].ToString()));
						dblCreditPrice = dblThisPrice;
						totalCreditPrice = totalCreditPrice + dblThisPrice;
						totalCreditVat = Convert.ToDouble(reader5["VatPercent"].ToString()) * dblThisPrice / 100 + totalCreditVat;
						numberArray[9] = numberArray[9] - 1;
					}
				}
			}
			catch(SqlException a)	{SqlExceptionError(a); return errorArray;}
			finally				{Conn.Close();}

			// Tar bort poster som upphört i kreditfakturorna
			try
			{
				cmd = new SqlCommand();
				cmd.Connection = Conn;
				cmd.CommandType = CommandType.Text;
				string strTemp = "";
				strTemp =
					"SELECT" +
					" ServicePost.Amount" +
					",ServicePost.Price" +
					",ServicePost.Discount" +
					",ServicePost.VatPercent" +
					" FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' " +
					"AND CreditServicePost.ServicePostID = ServicePost.ServicePostID " +
					"AND CreditServicePost.CreditBillID = CreditBill.CreditBillID " +
					"AND CreditBill.Terminated = 'False' " +
					"AND CreditBill.Active = 'True' " +
					"AND ServicePost.BillID = @BillID";
				cmd.CommandText = String.Format(strTemp, this.Name);
				cmd.Parameters.AddWithValue("@BillID", billID ?? "");
				Conn.Open();
				reader6 = cmd.ExecuteReader();
				if(reader6.HasRows)
				{
					while(reader6.Read())
					{
						// A credited service row is priced as in the service block above: Price
						// times Amount, less the Discount percent.
						dblCreditPrice = Convert.ToDouble(reader6["Price"].ToString()) * Convert.ToDouble(reader6["Amount"].ToString());
						dblCreditPrice = (100 - Convert.ToDouble(reader6["Discount"].ToString())) / 100 * dblCreditPrice;
						totalCreditPrice = totalCreditPrice + dblCreditPrice;
						totalCreditVat = Convert.ToDouble(reader6["VatPercent"].ToString()) * dblCreditPrice / 100 + totalCreditVat;
						numberArray[9] = numberArray[9] - 1;
					}
				}
			}
			catch(SqlException a)	{SqlExceptionError(a); return errorArray;}
			finally				{Conn.Close();}

			try
			{
				// Tar bort poster som upphört i kreditfakturorna
				cmd = new SqlCommand();
				cmd.Connection = Conn;
				cmd.CommandType = CommandType.Text;
				string strTemp = "";
				strTemp =
					"SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' " +
					"AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID " +
					"AND CreditBill.Terminated = 'False' " +
					"AND CreditBill.Active = 'True' " +
					"AND FeePost.BillID = @BillID";
				cmd.CommandText = String.Format(strTemp, this.Name);
				cmd.Parameters.AddWithValue("@BillID", billID ?? "");
				Conn.Open();
				// The reader variable is reused for a new reader; the previous one was left behind
				// when the connection closed.
				reader3 = cmd.ExecuteReader();
				if(reader3.HasRows)
				{
					while(reader3.Read())
					{
						dblCreditPrice = Convert.ToDouble(reader3["Price"].ToString());
						totalCreditPrice = totalCreditPrice + dblCreditPrice;
						totalCreditVat = Convert.ToDouble(reader3["VatPercent"].ToString()) * dblCreditPrice / 100 + totalCreditVat;
						numberArray[9] = numberArray[9] - 1;
					}
				}
			}
			catch(SqlException a)	{SqlExceptionError(a); return errorArray;}
			finally				{Conn.Close();}

			try
			{
				// Tar bort poster som upphört i kreditfakturorna
				cmd = new SqlCommand();
				cmd.Connection = Conn;
				cmd.CommandType = CommandType.Text;
				string strTemp = "";
				strTemp =
					"SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' " +
					"AND CreditBillPost.CreditBillID = CreditBill.CreditBillID " +
					"AND CreditBill.Terminated = 'False' " +
					"AND CreditBill.Active = 'True' " +
					"AND CreditBillPost.BillID = @BillID";
				cmd.CommandText = String.Format(strTemp, this.Name);
				cmd.Parameters.AddWithValue("@BillID", billID ?? "");
				Conn.Open();
				reader4 = cmd.ExecuteReader();
				if(reader4.HasRows)
				{
					while(reader4.Read())
					{
						dblCreditPrice = Convert.ToDouble(reader4["Price"].ToString());
						totalCreditPrice = totalCreditPrice + dblCreditPrice;
						// CreditBillPost stores VAT as an amount rather than a percent, so it is
						// added directly instead of being multiplied by the price.
						totalCreditVat = Convert.ToDouble(reader4["Vat"].ToString()) + totalCreditVat;
					}
				}
			}
			catch(SqlException a)	{SqlExceptionError(a); return errorArray;}
			finally				{Conn.Close();}

			// Slots 4 to 6 are the bill's totals after credits, e.g. net 1000 with 250 VAT and a
			// credit of 100 with 25 VAT gives 225, 900 and 1250 - 100 - 25 = 1125.
			numberArray[4] = totalAmountVat - totalCreditVat;
			numberArray[5] = totalAmountPrice - totalCreditPrice;
			numberArray[6] = totalAmountBatchPrice - totalCreditPrice - totalCreditVat;

			// Slots 4 to 6 are set before credited reminder fees are read below, so those fees
			// only affect slots 7 and 12 to 16.
			if(type == 4 || type == 5 || type == 6 || type == 9) return numberArray;

			// Tar bort poster som upphört i kreditfakturorna
			try
			{
				// Credited reminder fees are matched through both the credit bill and the
				// reminder, and only for reminders that are active, billed and not terminated.
				cmd = new SqlCommand();
				cmd.Connection = Conn;
				cmd.CommandType = CommandType.Text;
				string strTemp = "";
				strTemp =
					"SELECT" +
					" FeePost.Price" +
					",FeePost.VatPercent" +
					" FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' " +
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
				cmd.CommandText = String.Format(strTemp, this.Name);
				cmd.Parameters.AddWithValue("@BillID", billID ?? "");
				Conn.Open();
				reader4 = cmd.ExecuteReader();
				if(reader4.HasRows)
				{
					while(reader4.Read())
					{
						dblCreditPrice = Convert.ToDouble(reader4["Price"].ToString());
						totalCreditPrice = totalCreditPrice + dblCreditPrice;
						totalCreditVat = Convert.ToDouble(reader4["VatPercent"].ToString()) * dblCreditPrice / 100 + totalCreditVat;
					}
				}
			}
			catch(SqlException a)	{SqlExceptionError(a); return errorArray;}
			finally				{Conn.Close();}

			try
			{
				// Retrieve a previous payment
				cmd = new SqlCommand();
				cmd.Connection = Conn;
				cmd.CommandType = CommandType.Text;
				string strTemp = "";
				// Every active payment on the bill is summed into totalAmountPayment, which ends
				// up in slots 7 and 17.
				strTemp =
					"SELECT Amount " +
					"FROM Payment "+
					" WHERE Active = 'True'" +
					" AND BillID = @BillID";
				cmd.CommandText = String.Format(strTemp, Name);
				cmd.Parameters.AddWithValue("@BillID", billID ?? "");
				Conn.Open();
				reader = cmd.ExecuteReader();
				if(reader.HasRows)
				{
					while(reader.Read())
					{
						totalAmountPayment = Convert.ToDouble(reader["Amount"].ToString()) + totalAmountPayment;
					}
				}
			}
			catch(SqlException a)	{SqlExceptionError(a); return errorArray;}
			finally				{Conn.Close();}

			// Hämta saldon
			double totalBalance = totalAmount + totalAmountBatchPrice;
			// Open balance is the gross bill plus gross reminder fees, less payments and credits,
			// e.g. 1250 + 12.5 - 500 - 100 - 25 = 637.5.
			numberArray[7] = totalBalance - totalAmountPayment - totalCreditPrice - totalCreditVat;
			// Slot 12 is net price including reminder fees, less credited net; slot 13 is the
			// gross balance before payments are taken off.
			numberArray[12] = totalPrice + totalAmountPrice - totalCreditPrice;
			numberArray[13] = totalBalance - totalCreditPrice - totalCreditVat;
			numberArray[14] = totalCreditPrice;
			numberArray[15] = totalCreditVat;
			numberArray[16] = totalCreditVat + totalCreditPrice;
			numberArray[17] = totalAmountPayment;

			// Any type not matched by the early returns, zero included, gets the whole array.
			return numberArray;
		}

		// Unmark old search results
		private void SearchResultUnmarkNew()
		{
			SqlConnection conn = new SqlConnection();
			conn = ConnectToDatabase(databaseConnection2);

			string sqlQuery = "";
			DateTime dateCutOff = DateTime.Now;
			// The automatic setting wins over the day-based one; when neither flag is set, the
			// method returns without touching the database.
			if(boolUnmarkNewAuto == true) {sqlQuery = " AND Opened = 'True'";}
			else if(boolUnmarkNewDays == true)
			{
				DateTime dateNow = DateTime.Now;
				// The cutoff is intUnmarkNewDays days before now, so only results created
				// before that moment are cleared.
				dateCutOff = dateNow.AddDays(-intUnmarkNewDays);
				sqlQuery = " AND DateCreated < @DateCutOff";
			}
			else return;

			try
			{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = conn;
				cmd.CommandType = CommandType.Text;
				string strTemp = "";
				// Only active rows are cleared, and only those matching the condition chosen
				// above.
				strTemp = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + sqlQuery;
				cmd.CommandText = String.Format(strTemp, this.Name);
				// The parameter is added in both branches, although in the automatic branch the
				// query text does not refer to it.
				cmd.Parameters.AddWithValue("@DateCutOff", dateCutOff);
				conn.Open();
				int int2 = cmd.ExecuteNonQuery();
			}
			catch(SqlException a)	{SqlExceptionError(a);}
			finally				{conn.Close();}
		}

		// Mark inactive search results
		private void SearchResultMarkInactive()
		{
			SqlConnection conn = new SqlConnection();
			conn = ConnectToDatabase(databaseConnection2);

			try
			{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = conn;
				cmd.CommandType = CommandType.Text;
				string strTemp = "";
				DateTime dt = DateTime.Now;
				// A finalised, active result is marked inactive once DateCreated plus its search
				// order's InactiveDays lies before now, e.g. a result created 40 days ago under
				// InactiveDays 30 passed that point 10 days ago and is marked.
				strTemp = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";
				cmd.CommandText = String.Format(strTemp, this.Name);
				cmd.Parameters.AddWithValue("@Now", dt);
				conn.Open();
				int int2 = cmd.ExecuteNonQuery();
			}
			catch(SqlException a)	{SqlExceptionError(a);}
			finally				{conn.Close();}
		}

		// Sätt kundreskontra
		private double GetCustomerTransactionBalance(string customerID, string currency)
		{
			SqlConnection conn = new SqlConnection();
			conn = ConnectToDatabase(databaseConnection2);
			SqlDataReader reader;
			// The balance starts at zero, so a customer with no transactions in that currency gets
			// 0.
			double balance = 0;
			string queryStr;

			try
			{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = conn;
				cmd.CommandType = CommandType.Text;
				queryStr = "";
				// All of the customer's transactions in the currency are summed, with no Active
				// filter, so signs stored in Amount decide whether a row raises or lowers the
				// balance.
				queryStr = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
				cmd.CommandText = String.Format(queryStr, this.Name);
				cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				cmd.Parameters.AddWithValue("@Currency", currency ?? "");
				conn.Open();
				reader = cmd.ExecuteReader();
				if(reader.HasRows)
				{
					while(reader.Read())
					{
						balance = Convert.ToDouble(reader["Amount"].ToString()) + balance;
					}
				}
			}
			catch(SqlException a)	{SqlExceptionError(a); return 0;}
			finally				{conn.Close();}

			return balance;
		}

		// Hämta ny postnummer
		private string GetNewPostNumber()
		{
			Int64 intHighestNumber;
			Int64 intHighestNumber1;
			Int64 intHighestNumber2;
			Int64 intHighestNumber3;

			// Agreement, service and fee posts share one number sequence, so the highest Number is
			// looked up in each table.
			intHighestNumber1 = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
			intHighestNumber2 = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
			intHighestNumber3 = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));

			intHighestNumber = intHighestNumber1;
			if(intHighestNumber2 > intHighestNumber1) intHighestNumber = intHighestNumber2;
			// The result is the largest of the three numbers plus one, e.g. 120, 135 and 98 give
			// 136.
			if(intHighestNumber3 > intHighestNumber) intHighestNumber = intHighestNumber3;

			string returnString = Convert.ToString(intHighestNumber + 1);
			return returnString;
		}
	}
}
