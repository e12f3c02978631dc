/*
 * Computes a bill's totals, clears and retires search-result flags, sums a customer's transactions
 * and picks the next post number, all as members of the Print form. Each method that reaches the
 * database gets its connection from ConnectToDatabase(this.databaseConnection2), sends
 * parameterised SQL, passes any SqlException to SqlExceptionError and closes the connection in a
 * finally block. The bill calculation runs up to ten queries in a fixed order. Each query adds to
 * or subtracts from running totals that the later array entries depend on, and the method stops as
 * soon as the requested entry is filled. The other methods are independent and share only the
 * form's connection setting and flags.
 */
using System;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Resources;

namespace Ekonomi{
    public partial class Print : Form{
		
		/// <summary>
		/// Returns 19 doubles for one bill, and type decides how many queries run. Types 1, 2, 3
		/// and 8 return after the bill's own posts. Types 10, 11 and 18 return after its reminder
		/// fees. Types 4, 5, 6 and 9 return after its credits. Any other value also reads payments.
		/// Entries the run does not reach stay 0, and index 0 is never written.
		/// </summary>
		private double[] GetBillAmountArray(string billID, Int16 type){
			string strSQL;
								
			// All-zero fallback returned on any SqlException, so a database failure discards
			// partial totals and reads as a zero bill.
			double[] arrDouble = new double[19];
			for (Int16 i = 0; i < arrDouble.Length; i++){
				arrDouble[i] = 0;
			}

			// Filled in stages; each early return hands back only the entries computed so far.
			double[] returnValues = new double[19];
			for (Int16 i = 0; i < returnValues.Length; i++){
				returnValues[i] = 0;
			}

			double TotalSum;
			double TotalnVAT = 0;
			double TotalwVAT = 0;
			double TotalVAT = 0;
			double TotalCreditedwVAT = 0;
			double TotalPaid = 0;
			double TotalCreditedFee = 0;
			
			double TotalCreditedAgreementPostnVAT = 0;
			double TotalCreditedAgreementPostwVAT = 0;
			
			double Items = 0;

			SqlConnection myConnection = new SqlConnection();
			// The same connection object serves every block below; each finally Close is what lets
			// the next block call Open again without an InvalidOperationException.
			myConnection = ConnectToDatabase(this.databaseConnection2);
			try{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;

				strSQL = "";
				// Active agreement posts on the bill; their net price comes from
				// CalculateAgreementPrice using amount, discount and billing interval.
				strSQL = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
				myCommand.CommandText = string.Format(strSQL, this.Name);
				myCommand.Parameters.AddWithValue("@BillID", billID);
				myConnection.Open();

				SqlDataReader myReader = myCommand.ExecuteReader();
				if (myReader.HasRows == true){
					while (myReader.Read() == true){
						Int16 intBillIntervallDays = Convert.ToInt16(myReader["BillIntervallDays"].ToString());
						DateTime dateFromDate = default(DateTime);
						
						TotalSum = CalculateAgreementPrice(Convert.ToDouble(myReader["Price"].ToString()), Convert.ToDouble(myReader["Amount"].ToString()), Convert.ToDouble(myReader["Discount"].ToString()), Convert.ToDouble(myReader["BillIntervall"].ToString()), Convert.ToDouble(myReader["BillIntervallDays"].ToString()));
						
						TotalnVAT += TotalSum;
						// Gross adds the VAT percentage to 100, so a 200 net row at 25 percent
						// adds 250 here and 50 to TotalVAT on the next line.
						TotalwVAT += (Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100 * TotalSum;
						TotalVAT += Convert.ToDouble(myReader["VatPercent"].ToString()) * TotalSum / 100;
						
						// Items counts every charged row across the agreement, service and fee
						// queries; the credit queries later decrement it.
						Items += 1;
					}
				}
			}
			catch (SqlException SQLex){
				SqlExceptionError(SQLex);
				return arrDouble;
			}
			finally{
				myConnection.Close();
			}
			
			
			
			try{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;

				strSQL = "";
				strSQL = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";

				myCommand.CommandText = string.Format(strSQL, this.Name);
				myCommand.Parameters.AddWithValue("@BillID", billID);
				myConnection.Open();

				SqlDataReader myReader = myCommand.ExecuteReader();
				if (myReader.HasRows == true){
					while (myReader.Read() == true){
						// Service net is price times amount less a percentage discount, e.g. Price
						// 100, Amount 3, Discount 10 gives 300 * 90 / 100 = 270.
						double intServicePrice = Convert.ToDouble(myReader["Price"].ToString()) * Convert.ToDouble(myReader["Amount"].ToString());
						TotalSum = (100 - Convert.ToDouble(myReader["Discount"].ToString())) / 100 * intServicePrice;
						
						TotalnVAT += TotalSum;
						TotalwVAT += (Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100 * TotalSum;
						TotalVAT += Convert.ToDouble(myReader["VatPercent"].ToString()) * TotalSum / 100;

						Items += 1;
					}
				}
			}
			catch (SqlException SQLex){
				SqlExceptionError(SQLex);
				return arrDouble;
			}
			finally{
				myConnection.Close();
			}
			
			
			try{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;

				strSQL = "";
				// Fee posts carry a flat price with no amount or discount.
				strSQL = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";

				myCommand.CommandText = string.Format(strSQL, this.Name);
				myCommand.Parameters.AddWithValue("@BillID", billID);
				myConnection.Open();

				SqlDataReader myReader = myCommand.ExecuteReader();
				if (myReader.HasRows == true){
					while (myReader.Read() == true){
						TotalSum = Convert.ToDouble(myReader["Price"].ToString());
						
						TotalnVAT += TotalSum;
						TotalwVAT += (Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100 * TotalSum;
						TotalVAT += Convert.ToDouble(myReader["VatPercent"].ToString()) * TotalSum / 100;

						Items += 1;
					}
				}
			}
			catch (SqlException SQLex){
				SqlExceptionError(SQLex);
				return arrDouble;
			}
			finally{
				myConnection.Close();
			}

			// Stage one: 1 is VAT, 2 net, 3 gross, 8 row count, all before credits, reminder fees
			// or payments.
			returnValues[1] = TotalVAT;
			returnValues[2] = TotalnVAT;
			returnValues[3] = TotalwVAT;
			returnValues[8] = Items;

			switch (type){
				case 1: case 2: case 3: case 8:
					return returnValues;
			}

			try{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;
		
				strSQL = "";
				// Fees attached to reminders of this bill that are active, billed and not
				// terminated; they accumulate separately from the bill's own totals.
				strSQL = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
		
				myCommand.CommandText = string.Format(strSQL, this.Name);
				myCommand.Parameters.AddWithValue("@BillID", billID);
				myConnection.Open();
		
				SqlDataReader myReader = myCommand.ExecuteReader();
				if (myReader.HasRows == true){
					while (myReader.Read() == true){
						TotalSum = Convert.ToDouble(myReader["Price"].ToString());
						
						TotalCreditedFee += TotalSum;
						TotalCreditedwVAT += (Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100 * TotalSum;
					}
				}
			}
			catch (SqlException SQLex){
				SqlExceptionError(SQLex);
				return arrDouble;
			}
			finally{
				myConnection.Close();
			}
			// 10 and 11 add those reminder fees to the bill's net and gross totals; 18 holds the
			// reminder fees' gross alone.
			returnValues[10] = TotalCreditedFee + TotalnVAT;
			returnValues[11] = TotalCreditedwVAT + TotalwVAT;
			returnValues[18] = TotalCreditedwVAT;

			switch (type){
				case 10: case 11: case 18:
					return returnValues;
			}

			try{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;

				strSQL = "";
				// Agreement posts of this bill credited through an active, non-terminated credit
				// bill, priced the same way as in the first query.
				strSQL = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";

				myCommand.CommandText = string.Format(strSQL, this.Name);
				myCommand.Parameters.AddWithValue("@BillID", billID);
				myConnection.Open();

				SqlDataReader myReader = myCommand.ExecuteReader();
				if (myReader.HasRows == true){
					while (myReader.Read() == true){
						Int16 intBillIntervallDays = Convert.ToInt16(myReader["BillIntervallDays"].ToString());
						DateTime dateFromDate = default(DateTime);
						
						TotalSum = CalculateAgreementPrice(Convert.ToDouble(myReader["Price"].ToString()), Convert.ToDouble(myReader["Amount"].ToString()), Convert.ToDouble(myReader["Discount"].ToString()), Convert.ToDouble(myReader["BillIntervall"].ToString()), Convert.ToDouble(myReader["BillIntervallDays"].ToString()));
						
						TotalCreditedAgreementPostnVAT += TotalSum;
						// Only the VAT part of each credited row is added here, so
						// TotalCreditedAgreementPostwVAT holds credited VAT while the nVAT total
						// holds credited net.
						TotalCreditedAgreementPostwVAT = Convert.ToDouble(myReader["VatPercent"].ToString()) * TotalSum / 100 + TotalCreditedAgreementPostwVAT;
						
						// Each credited row reduces the item count reported in entry 9.
						Items -= 1;
					}
				}
			}
			catch (SqlException SQLex){
				SqlExceptionError(SQLex);
				return arrDouble;
			}
			finally{
				myConnection.Close();
			}
			
			
			
			try{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;

				strSQL = "";
				// Credited service posts, priced with the same discount formula as the bill's own
				// services.
				strSQL = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";

				myCommand.CommandText = string.Format(strSQL, this.Name);
				myCommand.Parameters.AddWithValue("@BillID", billID);
				myConnection.Open();

				SqlDataReader myReader = myCommand.ExecuteReader();
				if (myReader.HasRows == true){
					while (myReader.Read() == true){
						double intServicePrice = Convert.ToDouble(myReader["Price"].ToString()) * Convert.ToDouble(myReader["Amount"].ToString());
						TotalSum = (100 - Convert.ToDouble(myReader["Discount"].ToString())) / 100 * intServicePrice;
						
						TotalCreditedAgreementPostnVAT += TotalSum;
						TotalCreditedAgreementPostwVAT = Convert.ToDouble(myReader["VatPercent"].ToString()) * TotalSum / 100 + TotalCreditedAgreementPostwVAT;
						
						Items -= 1;
					}
				}
			}
			catch (SqlException SQLex){
				SqlExceptionError(SQLex);
				return arrDouble;
			}
			finally{
				myConnection.Close();
			}
			
			
			try{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;

				strSQL = "";
				// Credited fee posts of this bill, added to the same credited totals as agreements
				// and services.
				strSQL = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";

				myCommand.CommandText = string.Format(strSQL, this.Name);
				myCommand.Parameters.AddWithValue("@BillID", billID);
				myConnection.Open();

				SqlDataReader myReader = myCommand.ExecuteReader();
				if (myReader.HasRows == true){
					while (myReader.Read() == true){
						TotalSum = Convert.ToDouble(myReader["Price"].ToString());
						
						TotalCreditedAgreementPostnVAT += TotalSum;
						TotalCreditedAgreementPostwVAT = Convert.ToDouble(myReader["VatPercent"].ToString()) * TotalSum / 100 + TotalCreditedAgreementPostwVAT;
						
						Items -= 1;
					}
				}
			}
			catch (SqlException SQLex){
				SqlExceptionError(SQLex);
				return arrDouble;
			}
			finally{
				myConnection.Close();
			}
			
			
			try{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;

				strSQL = "";
				// Credit bill posts linked directly to the bill; unlike the other credit queries
				// they do not change Items.
				strSQL = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";

				myCommand.CommandText = string.Format(strSQL, this.Name);
				myCommand.Parameters.AddWithValue("@BillID", billID);
				myConnection.Open();

				SqlDataReader myReader = myCommand.ExecuteReader();
				if (myReader.HasRows == true){
					while (myReader.Read() == true){
						TotalSum = Convert.ToDouble(myReader["Price"].ToString());
						
						TotalCreditedAgreementPostnVAT += TotalSum;
						// The Vat column is added as an amount, not applied as a percentage of
						// Price.
						TotalCreditedAgreementPostwVAT = Convert.ToDouble(myReader["Vat"].ToString()) + TotalCreditedAgreementPostwVAT;
					}
				}
			}
			catch (SqlException SQLex){
				SqlExceptionError(SQLex);
				return arrDouble;
			}
			finally{
				myConnection.Close();
			}

			// Stage three: 4 is VAT after credits, 5 net after credits, 6 gross after subtracting
			// credited net and credited VAT, 9 the remaining row count. E.g. gross 250 with 200
			// credited net and 50 credited VAT gives 6 = 0.
			returnValues[4] = TotalVAT - TotalCreditedAgreementPostwVAT;
			returnValues[5] = TotalnVAT - TotalCreditedAgreementPostnVAT;
			returnValues[6] = TotalwVAT - TotalCreditedAgreementPostnVAT - TotalCreditedAgreementPostwVAT;
			returnValues[9] = Items;

			switch (type){
				case 4: case 5: case 6: case 9:
					return returnValues;
			}

			try{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;

				strSQL = "";
				// Credited fees that sit on billed, non-terminated reminders of this bill, joined
				// through BillRemind to Bill.
				strSQL = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";

				myCommand.CommandText = string.Format(strSQL, this.Name);
				myCommand.Parameters.AddWithValue("@BillID", billID);
				myConnection.Open();

				SqlDataReader myReader = myCommand.ExecuteReader();
				if (myReader.HasRows == true){
					while (myReader.Read() == true){
						TotalSum = Convert.ToDouble(myReader["Price"].ToString());
						
						TotalCreditedAgreementPostnVAT += TotalSum;
						TotalCreditedAgreementPostwVAT = Convert.ToDouble(myReader["VatPercent"].ToString()) * TotalSum / 100 + TotalCreditedAgreementPostwVAT;
						
						Items -= 1;
					}
				}
			}
			catch (SqlException SQLex){
				SqlExceptionError(SQLex);
				return arrDouble;
			}
			finally{
				myConnection.Close();
			}

			try{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;

				strSQL = "";
				// Active payments on the bill, summed into TotalPaid.
				strSQL = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
		
				myCommand.CommandText = string.Format(strSQL, this.Name);
				myCommand.Parameters.AddWithValue("@BillID", billID);
				myConnection.Open();
		
				SqlDataReader myReader = myCommand.ExecuteReader();
				if (myReader.HasRows == true){
					while (myReader.Read() == true){
						TotalPaid = Convert.ToDouble(myReader["Amount"].ToString()) + TotalPaid;
					}
				}
			}
			catch (SqlException SQLex){
				SqlExceptionError(SQLex);
				return arrDouble;
			}
			finally{
				myConnection.Close();
			}
			
			// Bill gross plus reminder fees gross, the base the remaining-amount entries subtract
			// from.
			double TotalFeeLess = TotalCreditedwVAT + TotalwVAT;
			// Amount still owed: e.g. 250 gross, 50 reminder gross, 100 paid, 80 credited net and
			// 20 credited VAT gives 300 - 100 - 80 - 20 = 100.
			returnValues[7] = TotalFeeLess - TotalPaid - TotalCreditedAgreementPostnVAT - TotalCreditedAgreementPostwVAT;
			// 12 is net including reminder fees less credited net; 13 is the owed total before
			// payments.
			returnValues[12] = TotalCreditedFee + TotalnVAT - TotalCreditedAgreementPostnVAT;
			returnValues[13] = TotalFeeLess - TotalCreditedAgreementPostnVAT - TotalCreditedAgreementPostwVAT;
			// 14 to 16 expose credited net, credited VAT and their sum; 17 the amount paid.
			returnValues[14] = TotalCreditedAgreementPostnVAT;
			returnValues[15] = TotalCreditedAgreementPostwVAT;
			returnValues[16] = TotalCreditedAgreementPostwVAT + TotalCreditedAgreementPostnVAT;
			returnValues[17] = TotalPaid;

			return returnValues;
		}
		
		/// <summary>
		/// Clears the New flag on active search results. In auto mode it clears only opened
		/// results. In days mode it clears results created before now minus intUnmarkNewDays. With
		/// neither setting on it returns without touching the database.
		/// </summary>
		private void SearchResultUnmarkNew(){
			string strSQL;
			string strDaysQuery = "";
			DateTime dateFilter = DateTime.Now;

			// Auto mode takes precedence, so the days setting is ignored whenever
			// boolUnmarkNewAuto is set.
			if (boolUnmarkNewAuto == true){
				strDaysQuery = " AND Opened = 'True'";
			}
			else if (boolUnmarkNewDays == true){
				// The cutoff is intUnmarkNewDays days before now, so only results created
				// before that moment are cleared.
				dateFilter = dateFilter.AddDays(-intUnmarkNewDays);
				strDaysQuery = " AND DateCreated < @DateFilter";
			}
			else{
				return;
			}

			SqlConnection myConnection = new SqlConnection();
			myConnection = ConnectToDatabase(this.databaseConnection2);
			try{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;

				strSQL = "";
				strSQL = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + strDaysQuery;

				myCommand.CommandText = string.Format(strSQL, this.Name);
				// The parameter is supplied in both modes; in auto mode the SQL text does not
				// reference it.
				myCommand.Parameters.AddWithValue("@DateFilter", dateFilter);
				myConnection.Open();

				int intUpdatedRows = myCommand.ExecuteNonQuery();
			}
			catch (SqlException SQLex){
				SqlExceptionError(SQLex);
			}
			finally{
				myConnection.Close();
			}
		}
		
		/// <summary>
		/// Sets Inactive on active, finalised search results whose search agreement is marked
		/// Inactive and whose creation date plus that agreement's InactiveDays lies before now. A
		/// result created 31 days ago under a 30-day setting is marked; one created 29 days ago is
		/// not. Failures go to SqlExceptionError and leave rows unchanged.
		/// </summary>
		private void SearchResultMarkInactive(){
			string strSQL;

			SqlConnection myConnection = new SqlConnection();
			myConnection = ConnectToDatabase(this.databaseConnection2);
			try{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;

				strSQL = "";
				DateTime strDate = DateTime.Now;
				// The date arithmetic runs in SQL, so each row uses its own agreement's
				// InactiveDays against the single timestamp passed in.
				strSQL = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True' " +
				" FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' " +
				"AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID " +
				"AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Date";

				myCommand.CommandText = string.Format(strSQL, this.Name);
				myCommand.Parameters.AddWithValue("@Date", strDate);
				myConnection.Open();

				int intUpdatedRows = myCommand.ExecuteNonQuery();
			}
			catch (SqlException SQLex){
				SqlExceptionError(SQLex);
			}
			finally{
				myConnection.Close();
			}
		}
		
		/// <summary>
		/// Sums every Amount in CustomerTransaction for one customer and currency; no rows give 0.
		/// </summary>
		private double GetCustomerTransactionBalance(string customerID, string currency){
			string strSQL;

			double Balance = 0;
		
			SqlConnection myConnection = new SqlConnection();
			myConnection = ConnectToDatabase(this.databaseConnection2);
			try{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;

				strSQL = "";
				strSQL = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";

				myCommand.CommandText = string.Format(strSQL, this.Name);
				// A null argument is sent as DBNull.Value, because a parameter whose value is null
				// counts as not supplied and the command would fail.
				myCommand.Parameters.AddWithValue("@CustomerID", (object)customerID ?? DBNull.Value);
				myCommand.Parameters.AddWithValue("@Currency", (object)currency ?? DBNull.Value);
				myConnection.Open();

				SqlDataReader myReader = myCommand.ExecuteReader();
				if (myReader.HasRows == true){
					while (myReader.Read() == true){
						Balance = Convert.ToDouble(myReader["Amount"].ToString()) + Balance;
					}
				}
			}
			catch (SqlException SQLex){
				// A database error also returns 0, the same as a customer with no transactions.
				SqlExceptionError(SQLex);
				return 0;
			}
			finally{
				myConnection.Close();
			}
			
			return Balance;
		}
		
		/// <summary>
		/// Builds the next post number from one sequence shared by agreement, service and fee
		/// posts, taking the largest of the three values GetLatestValue returns and adding one.
		/// </summary>
		private string GetNewPostNumber(){
			long Number = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
			long ServicePostMax = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
			long FeePostMax = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
			long LatestNumber = Number;

			// E.g. agreement 41, service 57, fee 12: service wins here, fee does not pass 57
			// below, and the result is "58".
			if (ServicePostMax > Number){
				LatestNumber = ServicePostMax;
			}

			if (FeePostMax > LatestNumber){
				LatestNumber = FeePostMax;
			}

			long NewNumber = LatestNumber + 1;
			return NewNumber.ToString();
		}
	}
}
