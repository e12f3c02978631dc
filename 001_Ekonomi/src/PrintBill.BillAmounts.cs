/*
 * Totals the amounts of one bill for the PrintBill form and keeps the flags on search result rows
 * up to date. GetBillAmountArray sums a bill in stages: its agreement, service and fee posts, then
 * its reminder fees, then its credits, then its payments. Each query opens and closes the same
 * connection, and results go into a 19-slot array. A type argument lets the method stop once the
 * slot for that type is filled. Two update methods clear the New flag and set Inactive on
 * SearchOrderAgreementResult rows, guided by form fields. The other two methods sum one customer's
 * transactions in one currency and produce the next post number from the three post tables.
 */
using System;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Ekonomi {
	public partial class PrintBill : Form {
		
		/// <summary>
		/// Builds the 19-slot array for one bill from up to ten queries run in order. After each
		/// stage the type argument is checked, and if it names a slot already filled the method
		/// returns at once, leaving every later slot at zero. Slot 0 is never written. On any
		/// SqlException the error goes to SqlExceptionError and a separate all-zero array comes
		/// back, so a failed read looks the same as a bill with no amounts.
		/// </summary>
		private double[] GetBillAmountArray(string billID, short type)
		{
			System.Data.SqlClient.SqlConnection sqlConnection0 = new System.Data.SqlClient.SqlConnection();
			// This replaces the connection object created on the line above. Every query below
			// reuses it and relies on its finally block closing it before the next Open.
			sqlConnection0 = ConnectToDatabase(databaseConnection2);
			
			string cSQL;
			System.Data.SqlClient.SqlDataReader sqlReader0;
			
			// Slots as filled below: 1 is VAT on the posts, 2 is the net sum and 3 the sum
			// including VAT, and 8 is the post count. Slots 10 and 11 add reminder fees, and 18 is
			// the reminder fees including VAT. Slots 4, 5 and 6 are slots 1, 2 and 3 less credits,
			// and 9 is the count less credited posts. Slot 7 is what remains to pay, 12 to 16 are
			// credit figures, and 17 is the paid total.
			double[] accountAmounts = new double[19];
			
			short _short2;
			for (_short2=0; _short2 <= (short)(accountAmounts.Length - 1); _short2++)
			{
				accountAmounts[_short2] = 0.0F;
			}
			// This array is returned from every SqlException handler in place of the partly summed
			// one, so callers get zeros rather than half totals.
			double[] accountAmountsBack = new double[19];
			
			short _short1;
			for(_short1=0; _short1 <= (short)(accountAmountsBack.Length - 1); _short1++)
			{
				accountAmountsBack[_short1] = 0.0F;
			}

			double amountSum = 0.0F;
			double amountSumIncVat = 0.0F;
			// Each agreement, service and fee row adds one to this count, and credited posts later
			// take one off again.
			short amountCount = 0;
			
			double amount = 0.0F;
			double amountBackSum = 0.0F;
			double amountBackSumIncVat = 0.0F;
			
			double sumSum = 0.0F;
			double sumVatAmount = 0.0F;
			double paidTotal = 0;
			
			try
			{
				// Agreement
				 
				System.Data.SqlClient.SqlCommand sqlCommandAgreement = new System.Data.SqlClient.SqlCommand();
				sqlCommandAgreement.Connection = sqlConnection0;
				sqlCommandAgreement.CommandType = System.Data.CommandType.Text;
			
				cSQL = "";
				cSQL = "SELECT " +
				       "AgreementPost.Amount," +
				       "AgreementPost.Price," +
				       "AgreementPost.Discount," +
				       "AgreementPost.Length," +
				       "AgreementPost.BillIntervall," +
				       "AgreementPost.BillIntervallDays," +
				       "AgreementPost.VatPercent " +
				       "FROM AgreementPost " +
				       "WHERE AgreementPost.Active = 'True' AND " + 
				       "AgreementPost.BillID = @BillID";
				
				// The query text has no format placeholders, so string.Format returns it
				// unchanged. The bill ID enters only through the @BillID parameter, and a null ID
				// is sent as DBNull.
				sqlCommandAgreement.CommandText = string.Format(cSQL, Name);
				sqlCommandAgreement.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				sqlConnection0.Open();
				sqlReader0 = sqlCommandAgreement.ExecuteReader();
				
				if(sqlReader0.HasRows)
				{
					// Every column is read through ToString and then Convert, so each must hold a
					// value. A NULL reads as an empty string, and Convert then throws a
					// FormatException, which the SqlException catch below does not handle.
					while(sqlReader0.Read())
					{
						short billIntervallDays;
						DateTime changeDate = new DateTime();
						
						billIntervallDays = Convert.ToInt16(sqlReader0["BillIntervallDays"].ToString());
						// The row's net amount comes from CalculateAgreementPrice, given price,
						// amount, discount and both billing interval fields as doubles.
						amount = CalculateAgreementPrice(Convert.ToDouble(sqlReader0["Price"].ToString()), Convert.ToDouble(sqlReader0["Amount"].ToString()), Convert.ToDouble(sqlReader0["Discount"].ToString()) , Convert.ToDouble(sqlReader0["BillIntervall"].ToString()), Convert.ToDouble(sqlReader0["BillIntervallDays"].ToString()));
							
						amountSum = amountSum + amount;
						// For example, with VatPercent 25 and an amount of 100, the sum including
						// VAT grows by (25+100)/100*100 = 125, and slot 1 grows by 25*100/100 =
						// 25.
						amountSumIncVat = ((Convert.ToDouble(sqlReader0["VatPercent"].ToString()) + 100) / 100) * amount + amountSumIncVat;
						accountAmounts[1] = (Convert.ToDouble(sqlReader0["VatPercent"].ToString()) * amount / 100) + accountAmounts[1];
						
						amountCount = (short)(amountCount + 1);
					}
				}
			}
			catch(System.Data.SqlClient.SqlException ex0)
			{
				SqlExceptionError(ex0);
				return accountAmountsBack;
			}
			finally
			{
				sqlConnection0.Close();
			}
			
			try
			{
				// Service
				
				System.Data.SqlClient.SqlCommand sqlCommandService = new System.Data.SqlClient.SqlCommand();
				sqlCommandService.Connection = sqlConnection0;
				sqlCommandService.CommandType = System.Data.CommandType.Text;
			
				cSQL = "";
				cSQL = "SELECT " +
				       "ServicePost.Amount," +
				       "ServicePost.Price," +
				       "ServicePost.Discount,"+
				       "ServicePost.VatPercent " +
				       "FROM ServicePost " + 
				       "WHERE ServicePost.Active = 'True' AND " +
				       "ServicePost.BillID = @BillID";
				
				sqlCommandService.CommandText = string.Format(cSQL, Name);
				sqlCommandService.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				sqlConnection0.Open();
				sqlReader0 = sqlCommandService.ExecuteReader();
				
				if(sqlReader0.HasRows)
				{
					while(sqlReader0.Read())
					{
						amount = (Convert.ToDouble(sqlReader0["Price"].ToString()) * Convert.ToDouble(sqlReader0["Amount"].ToString()));
						// Discount is a percentage taken off price times amount. For example,
						// price 50, amount 2 and discount 10 give 100, then (100-10)/100*100 = 90
						// net.
						amount = ((100 - Convert.ToDouble(sqlReader0["Discount"].ToString())) / 100) * amount;
							
						amountSum = amountSum + amount;
						amountSumIncVat = ((Convert.ToDouble(sqlReader0["VatPercent"].ToString()) + 100) / 100) * amount + amountSumIncVat;
						accountAmounts[1] = (Convert.ToDouble(sqlReader0["VatPercent"].ToString()) * amount / 100) + accountAmounts[1];
							
						amountCount = (short)(amountCount + 1);
					}
				}
			}
			
			catch(System.Data.SqlClient.SqlException ex0)
			{
				SqlExceptionError(ex0);
				return accountAmountsBack;
			}
			finally
			{
				sqlConnection0.Close();
			}
			
			try
			{
				// Fee
				
				System.Data.SqlClient.SqlCommand sqlCommandFee = new System.Data.SqlClient.SqlCommand();
				sqlCommandFee.Connection = sqlConnection0;
				sqlCommandFee.CommandType = System.Data.CommandType.Text;
			
				cSQL = "";
				cSQL = "SELECT " +
				       "FeePost.Price," +
				       "FeePost.VatPercent " +
				       "FROM FeePost " +
				       "WHERE FeePost.Active = 'True' AND " +
				       "FeePost.BillID = @BillID";
				
				sqlCommandFee.CommandText = string.Format(cSQL, Name);
				sqlCommandFee.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				sqlConnection0.Open();
				sqlReader0 = sqlCommandFee.ExecuteReader();
				
				if(sqlReader0.HasRows)
				{
					while(sqlReader0.Read())
					{
						// Fee rows carry no quantity or discount, so Price alone is the net
						// amount.
						amount = Convert.ToDouble(sqlReader0["Price"].ToString());
							
						amountSum = amountSum + amount;
						amountSumIncVat = ((Convert.ToDouble(sqlReader0["VatPercent"].ToString()) + 100) / 100) * amount + amountSumIncVat;
						accountAmounts[1] = (Convert.ToDouble(sqlReader0["VatPercent"].ToString()) * amount / 100) + accountAmounts[1];
							
						amountCount = (short)(amountCount + 1);
					}
				}
			}
			catch(System.Data.SqlClient.SqlException ex0)
			{
				SqlExceptionError(ex0);
				return accountAmountsBack;
			}
			finally
			{
				sqlConnection0.Close();
			}
			
			// At this point slots 1, 2 and 3 hold only the bill's own posts. Reminder fees and
			// credits are kept in other sums.
			accountAmounts[2] = amountSum;
			accountAmounts[3] = amountSumIncVat;
			
			accountAmounts[8] = amountCount;
			
			// For type 1, 2, 3 or 8 nothing more is needed, so the remaining queries are skipped.
			if(Convert.ToInt16(type) == 1 | Convert.ToInt16(type) == 2 | Convert.ToInt16(type) == 3 | Convert.ToInt16(type) == 8)
			{
				return accountAmounts;
			}
			
			try
			{	
				// FeeArrears
				 
				System.Data.SqlClient.SqlCommand sqlCommandArrear = new System.Data.SqlClient.SqlCommand();
				sqlCommandArrear.Connection = sqlConnection0;
				sqlCommandArrear.CommandType = System.Data.CommandType.Text;
			
				cSQL = "";
				// Reminder fees are fee posts linked through BillRemind to this bill, where the
				// reminder is active, billed and not terminated. They go into separate sums and
				// change neither slots 1 to 3 nor the count.
				cSQL = "SELECT " +
				       "FeePost.Price," +
				       "FeePost.VatPercent " +
				       "FROM FeePost, BillRemind " +
				       "WHERE FeePost.Active = 'True' AND " +
				       "FeePost.BillRemindID = BillRemind.BillRemindID AND " +
				       "BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND " +	
				       "BillRemind.Terminated = 'False' AND " +
				       "BillRemind.BillID = @BillID";
				
				sqlCommandArrear.CommandText = string.Format(cSQL, Name);
				sqlCommandArrear.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				sqlConnection0.Open();
				sqlReader0 = sqlCommandArrear.ExecuteReader();
				
				if(sqlReader0.HasRows)
				{
					while(sqlReader0.Read())
					{
						amount = Convert.ToDouble(sqlReader0["Price"].ToString());
						
						amountBackSum = amountBackSum + amount;
						amountBackSumIncVat = ((Convert.ToDouble(sqlReader0["VatPercent"].ToString()) + 100) / 100) * amount + amountBackSumIncVat;
					}
				}
			}
			catch(System.Data.SqlClient.SqlException ex0)
			{
				SqlExceptionError(ex0);
				return accountAmountsBack;
			}
			finally
			{
				sqlConnection0.Close();
			}
			
			// For example, posts of 400 net and 500 including VAT, plus one reminder fee of 60 at
			// zero VAT, give slot 10 = 460, slot 11 = 560 and slot 18 = 60.
			accountAmounts[10] = amountBackSum + amountSum;
			accountAmounts[11] = amountBackSumIncVat + amountSumIncVat;
			accountAmounts[18] = amountBackSumIncVat;
			
			// Type 10, 11 or 18 stops here, before any credit is read.
			if(Convert.ToInt16(type) == 10 | Convert.ToInt16(type) == 11 | Convert.ToInt16(type) == 18)
			{
				return accountAmounts;
			}
			
			try
			{
				// CreditAgreement
				 
				System.Data.SqlClient.SqlCommand sqlCommandCreditAgreement = new System.Data.SqlClient.SqlCommand();
				sqlCommandCreditAgreement.Connection = sqlConnection0;
				sqlCommandCreditAgreement.CommandType = System.Data.CommandType.Text;
			
				cSQL = "";
				// Credited agreement posts are this bill's AgreementPost rows that appear on an
				// active, not terminated credit bill. Their amount is worked out with
				// CalculateAgreementPrice as for the bill itself.
				cSQL = "SELECT " +
				       "AgreementPost.Amount," +
				       "AgreementPost.Price," +
				       "AgreementPost.Discount," +
				       "AgreementPost.Length," +
				       "AgreementPost.BillIntervall," +
				       "AgreementPost.BillIntervallDays," +
				       "AgreementPost.BillDate," +
				       "AgreementPost.VatPercent " +
				       "FROM CreditAgreementPost, AgreementPost, CreditBill " +
				       "WHERE CreditAgreementPost.Active = 'True' AND " +
				       "CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND " +
				       "CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND " +
				       "CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND " +
				       "AgreementPost.BillID = @BillID";
				
				sqlCommandCreditAgreement.CommandText = string.Format(cSQL, Name);
				sqlCommandCreditAgreement.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				sqlConnection0.Open();
				sqlReader0 = sqlCommandCreditAgreement.ExecuteReader();
				
				if(sqlReader0.HasRows)
				{
					while(sqlReader0.Read())
					{
						DateTime changeDate = new DateTime();
						short billIntervallDays = Convert.ToInt16(sqlReader0["BillIntervallDays"].ToString());
						amount = CalculateAgreementPrice(Convert.ToDouble(sqlReader0["Price"].ToString()), Convert.ToDouble(sqlReader0["Amount"].ToString()), Convert.ToDouble(sqlReader0["Discount"].ToString()) , Convert.ToDouble(sqlReader0["BillIntervall"].ToString()), Convert.ToDouble(sqlReader0["BillIntervallDays"].ToString()));
						
						sumSum = sumSum + amount;
						sumVatAmount = Convert.ToDouble(sqlReader0["VatPercent"].ToString()) * amount / 100 + sumVatAmount;
						// Each credited post takes one off the count, so slot 9 ends as the number
						// of posts not credited.
						amountCount = (short)(amountCount - 1);
					}
				}
			}
			catch(System.Data.SqlClient.SqlException ex0)
			{
				SqlExceptionError(ex0);
				return accountAmountsBack;
			}
			finally
			{
				sqlConnection0.Close();
			}
			
			try
			{
				// CreditService
				
				System.Data.SqlClient.SqlCommand sqlCommandCreditService = new System.Data.SqlClient.SqlCommand();
				sqlCommandCreditService.Connection = sqlConnection0;
				sqlCommandCreditService.CommandType = System.Data.CommandType.Text;
			
				cSQL = "";
				cSQL = "SELECT " +
				       "ServicePost.Amount," +
				       "ServicePost.Price," +
				       "ServicePost.Discount," +
				       "ServicePost.VatPercent " +
				       "FROM CreditServicePost, ServicePost, CreditBill " +
				       "WHERE CreditServicePost.Active = 'True' AND " +
				       "CreditServicePost.ServicePostID = ServicePost.ServicePostID AND " +
				       "CreditServicePost.CreditBillID = CreditBill.CreditBillID AND " +
				       "CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND " +
				       "ServicePost.BillID = @BillID";
				
				sqlCommandCreditService.CommandText = string.Format(cSQL, Name);
				sqlCommandCreditService.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				sqlConnection0.Open();
				sqlReader0 = sqlCommandCreditService.ExecuteReader();
				
				if(sqlReader0.HasRows)
				{
					while(sqlReader0.Read())
					{
						// Credited service rows are priced as on the bill: price times amount,
						// less the discount percentage.
						amount = Convert.ToDouble(sqlReader0["Price"].ToString()) * Convert.ToDouble(sqlReader0["Amount"].ToString());
						amount = ((100 - Convert.ToDouble(sqlReader0["Discount"].ToString())) / 100) * amount;
						
						sumSum = sumSum + amount;
						sumVatAmount = Convert.ToDouble(sqlReader0["VatPercent"].ToString()) * amount / 100 + sumVatAmount;
						
						amountCount = (short)(amountCount - 1);
					}
				}
			}
			catch(System.Data.SqlClient.SqlException ex0)
			{
				SqlExceptionError(ex0);
				return accountAmountsBack;
			}
			finally
			{
				sqlConnection0.Close();
			}
			
			try
			{
				// CreditFee
				
				System.Data.SqlClient.SqlCommand sqlCommandCreditFee = new System.Data.SqlClient.SqlCommand();
				sqlCommandCreditFee.Connection = sqlConnection0;
				sqlCommandCreditFee.CommandType = System.Data.CommandType.Text;
			
				cSQL = "";
				cSQL = "SELECT " +
				       "FeePost.Price," +
				       "FeePost.VatPercent " +
				       "FROM CreditFeePost, FeePost, CreditBill " +
				       "WHERE CreditFeePost.Active = 'True' AND " +
				       "CreditFeePost.FeePostID = FeePost.FeePostID AND " +
				       "CreditFeePost.CreditBillID = CreditBill.CreditBillID AND " +
				       "CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND " +
				       "FeePost.BillID = @BillID";
				
				sqlCommandCreditFee.CommandText = string.Format(cSQL, Name);
				sqlCommandCreditFee.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				sqlConnection0.Open();
				sqlReader0 = sqlCommandCreditFee.ExecuteReader();
				
				if(sqlReader0.HasRows)
				{
					while(sqlReader0.Read())
					{
						// A credited fee counts at its full Price, with VAT from its percentage.
						amount = Convert.ToDouble(sqlReader0["Price"].ToString());
							
						sumSum = sumSum + amount;
						sumVatAmount = Convert.ToDouble(sqlReader0["VatPercent"].ToString()) * amount / 100 + sumVatAmount;
						
						amountCount = (short)(amountCount - 1);
					}
				}
			}
			catch(System.Data.SqlClient.SqlException ex0)
			{
				SqlExceptionError(ex0);
				return accountAmountsBack;
			}
			finally
			{
				sqlConnection0.Close();
			}
			
			try
			{
				// CreditBillPost
				
				System.Data.SqlClient.SqlCommand sqlCommandCreditRemainder = new System.Data.SqlClient.SqlCommand();
				sqlCommandCreditRemainder.Connection = sqlConnection0;
				sqlCommandCreditRemainder.CommandType = System.Data.CommandType.Text;
			
				cSQL = "";
				cSQL = "SELECT " +
				       "CreditBillPost.Price," +
				       "CreditBillPost.Vat " +
				       "FROM CreditBillPost, CreditBill " +
				       "WHERE CreditBillPost.Active = 'True' AND " +
				       "CreditBillPost.CreditBillID = CreditBill.CreditBillID AND " +
				       "CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND " +
				       "CreditBillPost.BillID = @BillID";
				
				sqlCommandCreditRemainder.CommandText = string.Format(cSQL, Name);
				sqlCommandCreditRemainder.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				sqlConnection0.Open();
				sqlReader0 = sqlCommandCreditRemainder.ExecuteReader();
				
				if(sqlReader0.HasRows)
				{
					while(sqlReader0.Read())
					{
						// Free credit lines store a ready VAT amount in Vat rather than a
						// percentage, so it is added as it stands. These lines do not change the
						// count.
						amount = Convert.ToDouble(sqlReader0["Price"].ToString());
						
						sumSum = sumSum + amount;
						sumVatAmount = Convert.ToDouble(sqlReader0["Vat"].ToString()) + sumVatAmount;
					}
				}
			}
			catch(System.Data.SqlClient.SqlException ex0)
			{
				SqlExceptionError(ex0);
				return accountAmountsBack;
			}
			finally
			{
				sqlConnection0.Close();
			}
			
			// For example, post VAT 100, net 400 and 500 including VAT, with credits of 80 net and
			// 20 VAT, give slot 4 = 80, slot 5 = 320 and slot 6 = 400.
			accountAmounts[4] = (accountAmounts[1] - sumVatAmount);
			accountAmounts[5] = (accountAmounts[2] - sumSum);
			accountAmounts[6] = (accountAmounts[3] - sumSum - sumVatAmount);	
			accountAmounts[9] = amountCount;
			
			// Type 4, 5, 6 or 9 returns here, so these slots exclude credited reminder fees, and
			// nothing after this point is read.
			if(Convert.ToInt16(type) == 4 | Convert.ToInt16(type) == 5 | Convert.ToInt16(type) == 6 | Convert.ToInt16(type) == 9)
			{
				return accountAmounts;
			}
			
			try
			{
				// CreditFeeArrears
				
				System.Data.SqlClient.SqlCommand sqlCommandCreditArrear = new System.Data.SqlClient.SqlCommand();
				sqlCommandCreditArrear.Connection = sqlConnection0;
				sqlCommandCreditArrear.CommandType = System.Data.CommandType.Text;
			
				cSQL = "";
				// Credited reminder fees are found through BillRemind for this bill. As in the
				// arrears query, the reminder must be active, billed and not terminated.
				cSQL = "SELECT " +
				       "FeePost.Price," +
				       "FeePost.VatPercent " +
				       "FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill " +
				       "WHERE CreditFeePost.Active = 'True' AND " +
				       "CreditFeePost.FeePostID = FeePost.FeePostID AND " +
				       "CreditFeePost.CreditBillID = CreditBill.CreditBillID AND " +
				       "CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND " +
				       "FeePost.BillRemindID = BillRemind.BillRemindID AND " +
				       "BillRemind.Active = 'True' AND " +
				       "BillRemind.Billed = 'True' AND " +
				       "BillRemind.Terminated = 'False' AND " +
				       "BillRemind.BillID = Bill.BillID AND " +
				       "Bill.BillID = @BillID";
				
				sqlCommandCreditArrear.CommandText = string.Format(cSQL, Name);
				sqlCommandCreditArrear.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				sqlConnection0.Open();
				sqlReader0 = sqlCommandCreditArrear.ExecuteReader();
				
				if(sqlReader0.HasRows)
				{
					while(sqlReader0.Read())
					{
						// Credited reminder fees join the same credit sums, so every slot computed
						// below treats them like any other credit.
						amount = Convert.ToDouble(sqlReader0["Price"].ToString());
							
						sumSum = sumSum + amount;
						sumVatAmount = Convert.ToDouble(sqlReader0["VatPercent"].ToString()) * amount / 100 + sumVatAmount;
						amountCount = (short)(amountCount - 1);
					}
				}
			}
			catch(System.Data.SqlClient.SqlException ex0)
			{
				SqlExceptionError(ex0);
				return accountAmountsBack;
			}
			finally
			{
				sqlConnection0.Close();
			}
			
			try
			{
				// SQL Paid
				
				System.Data.SqlClient.SqlCommand sqlCommandPaid = new System.Data.SqlClient.SqlCommand();
				sqlCommandPaid.Connection = sqlConnection0;
				sqlCommandPaid.CommandType = System.Data.CommandType.Text;
			
				cSQL = "";
				// This adds up every active payment on the bill. The total feeds slot 17 and the
				// remaining amount in slot 7.
				cSQL = "SELECT Amount FROM Payment " +
				       "WHERE Active = 'True' AND " +
				       "BillID = @BillID";
				
				sqlCommandPaid.CommandText = string.Format(cSQL, Name);
				sqlCommandPaid.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				sqlConnection0.Open();
				sqlReader0 = sqlCommandPaid.ExecuteReader();
				
				if(sqlReader0.HasRows)
				{
					while(sqlReader0.Read())
					{
						paidTotal = Convert.ToDouble(sqlReader0["Amount"].ToString()) + paidTotal;
					}
				}
			}
			catch(System.Data.SqlClient.SqlException ex0)
			{
				SqlExceptionError(ex0);
				return accountAmountsBack;
			}
			finally
			{
				sqlConnection0.Close();
			}
			
			// The total is slot 11, which includes VAT and reminder fees, so reminder fees count
			// toward what is owed.
			double amountTotal = accountAmounts[11];
			
			// For example, slot 11 = 560, paid 300 and credits of 80 net and 20 VAT give slot 7 =
			// 560-300-20-80 = 160. The result goes negative when more has been paid than is owed.
			accountAmounts[7] = (amountTotal - paidTotal - sumVatAmount - sumSum);
			// Slot 12 is the net total including reminder fees, less credited net. Slot 13 is its
			// counterpart including VAT.
			accountAmounts[12] = (accountAmounts[10] - sumSum);
			accountAmounts[13] = (amountTotal - sumSum - sumVatAmount);	
			accountAmounts[14] = sumSum;
			accountAmounts[15] = sumVatAmount;
			accountAmounts[16] = (sumVatAmount + sumSum);
			
			accountAmounts[17] = paidTotal;
			return accountAmounts;
		}

		/// <summary>
		/// Clears the New flag on active search results. One of two form settings chooses which
		/// rows.
		/// </summary>
		private void SearchResultUnmarkNew()
		{
			string cSQL;
			int intRows;
			
			System.Data.SqlClient.SqlCommand sqlCommand0;
			System.Data.SqlClient.SqlConnection sqlConnection0 = new System.Data.SqlClient.SqlConnection();
			DateTime datToday;
			DateTime datBorder = DateTime.Now;
			
			sqlConnection0 = ConnectToDatabase(databaseConnection2);
			string andActive;
			
			// The opened rule is checked first, so when both settings are on, only opened results
			// are cleared and the day count is ignored.
			if(boolUnmarkNewAuto == true)
			{
				andActive = " AND Opened = 'True'";
			}
			else if (boolUnmarkNewDays == true)
			{
				datToday = DateTime.Now;
				// The cutoff is intUnmarkNewDays days before now, so only results created
				// before that moment are cleared.
				datBorder = datToday.AddDays(-intUnmarkNewDays);
				andActive = " AND DateCreated < @DateBorder";
			}
			else
			{
				// With neither setting on, nothing is written and the connection is never opened.
				return;
			}
			
			try
			{
				sqlCommand0 = new System.Data.SqlClient.SqlCommand();
				sqlCommand0.Connection = sqlConnection0;
				sqlCommand0.CommandType = System.Data.CommandType.Text;
			
				cSQL = "";
				// No search order filter is applied, so the update reaches every matching row in
				// the table.
				cSQL = "UPDATE SearchOrderAgreementResult " +
				       "SET New = 'False' " +
				       "WHERE Active = 'True'" + andActive;
			
				sqlCommand0.CommandText = string.Format(cSQL, Name);
				// The parameter is added in both modes. With the Opened rule the text has no
				// @DateBorder, and datBorder keeps the current time.
				sqlCommand0.Parameters.AddWithValue("@DateBorder", datBorder);
				sqlConnection0.Open();
				intRows = sqlCommand0.ExecuteNonQuery();
			}
			catch(System.Data.SqlClient.SqlException ex0)
			{
				SqlExceptionError(ex0);
			}
			finally
			{
				sqlConnection0.Close();
			}
		}
		
		/// <summary>
		/// Sets Inactive on active, finalised results whose search order is itself inactive, once
		/// that order's InactiveDays have passed since the result was created.
		/// </summary>
		private void SearchResultMarkInactive()
		{
			string cSQL;
			int intRows;
			
			System.Data.SqlClient.SqlCommand sqlCommand0;
			System.Data.SqlClient.SqlConnection sqlConnection0 = new System.Data.SqlClient.SqlConnection();
			
			sqlConnection0 = ConnectToDatabase(databaseConnection2);
			
			try
			{
				sqlCommand0 = new System.Data.SqlClient.SqlCommand();
				sqlCommand0.Connection = sqlConnection0;
				sqlCommand0.CommandType = System.Data.CommandType.Text;
			
				cSQL = "";
				DateTime datNow = DateTime.Now;
				// For example, a result created on day 1 at noon with InactiveDays 30 gives
				// DATEADD day 31 at noon. The row changes on the first run after that moment,
				// measured against the client clock passed as @DateNow.
				cSQL = "UPDATE SearchOrderAgreementResult " +
				       "SET SearchOrderAgreementResult.Inactive = 'True' " +
				       " FROM SearchOrderAgreementResult, SearchOrderAgreement " +
				       "WHERE SearchOrderAgreementResult.Active = 'True' AND " +
				       "SearchOrderAgreementResult.Finalised = 'True' AND " +
				       "SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND " +
				       "SearchOrderAgreement.Inactive = 'True' AND " +
				       "DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @DateNow";

				sqlCommand0.CommandText = string.Format(cSQL, Name);
				sqlCommand0.Parameters.AddWithValue("@DateNow", datNow);
				sqlConnection0.Open();
				intRows = sqlCommand0.ExecuteNonQuery();
			}
			catch(System.Data.SqlClient.SqlException ex0)
			{
				SqlExceptionError(ex0);
			}
			finally
			{
				sqlConnection0.Close();
			}
		}
		
		/// <summary>
		/// Sums Amount over every CustomerTransaction row for one customer and currency, adding the
		/// values with their stored signs. The result is 0 both when there are no rows and after a
		/// SqlException, so the two cases can't be told apart.
		/// </summary>
		private double GetCustomerTransactionBalance(string customerID, string currency)
		{
			System.Data.SqlClient.SqlCommand sqlCommand0;
			System.Data.SqlClient.SqlDataReader sqlReader0;
			
			System.Data.SqlClient.SqlConnection sqlConnection0 = new System.Data.SqlClient.SqlConnection();
			sqlConnection0 = ConnectToDatabase(databaseConnection2);
			
			string cSQL;
			double total = 0;
			
			try
			{ 
				sqlCommand0 = new System.Data.SqlClient.SqlCommand();
				sqlCommand0.Connection = sqlConnection0;
				sqlCommand0.CommandType = System.Data.CommandType.Text;
			
				cSQL = "";
				cSQL = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
				
				sqlCommand0.CommandText = string.Format(cSQL, Name);
				sqlCommand0.Parameters.AddWithValue("@CustomerID", (object)customerID ?? DBNull.Value);
				sqlCommand0.Parameters.AddWithValue("@Currency", (object)currency ?? DBNull.Value);
				sqlConnection0.Open();
				sqlReader0 = sqlCommand0.ExecuteReader();
				
				if(sqlReader0.HasRows)
				{
					while(sqlReader0.Read())
					{
						total = Convert.ToDouble(sqlReader0["Amount"].ToString()) + total;
					}
				}
				
				// The finally block still closes the connection after this return value has been
				// computed.
				return total;	
			}
			catch(System.Data.SqlClient.SqlException ex0)
			{
				SqlExceptionError(ex0);
				return 0;
			}
			finally
			{
				sqlConnection0.Close();
			}		
		}
		
		/// <summary>
		/// Gives the next post number as one more than the largest latest Number across the
		/// agreement, service and fee post tables. For example, latest values of 120, 135 and 98
		/// give "136". Each value from GetLatestValue must convert to Int64.
		/// </summary>
		private string GetNewPostNumber()
		{
			long lngAU = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
			long lngSU = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
			long lngFU = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
			
			long lngNumber = lngAU;
			
			if(lngSU > lngAU)
			{
				lngNumber = lngSU;
			}
			
			if(lngFU > lngNumber)
			{
				lngNumber = lngFU;
			}
			
			lngNumber = lngNumber + 1;
			
			return lngNumber.ToString();
		}
}
}
