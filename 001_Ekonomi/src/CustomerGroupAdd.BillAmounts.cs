/*
 * Computes billing totals for one bill and maintains rows in SearchOrderAgreementResult, using the
 * connection that ConnectToDatabase builds from databaseConnection2. Every database step opens
 * that connection for one command, reads or updates, and closes it in a finally block. A
 * SqlException is passed to SqlExceptionError, and the method then returns a neutral value.
 * GetBillAmountArray adds up posts, reminder fees, credits and payments in stages, and it stops
 * after the stage that fills the slot the caller asked for. The other methods clear or set
 * search-result flags, sum a customer's transactions in one currency, and pick the next post
 * number across three post tables.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Management;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class CustomerGroupAdd : Form
	{
		/// <summary>
		/// Builds a 19-slot array of totals for billID. The type argument picks the slot the caller
		/// needs, and the method returns as soon as that slot is filled. Slots that a later stage
		/// would fill stay zero after an early return. Slot 0 is never written. A type that matches
		/// no early-return case, such as 7 or 12 to 17, runs every query.
		/// </summary>
		private double[] GetBillAmountArray(string billID, short type)
		{
			double num1 = 0;
			double num2 = 0;
			double num3;
			double[] numArray;
			// This all-zero array is what every catch block returns, so any SqlException throws
			// away the partial sums and the caller gets zeros.
			double[] numArray1 = new Double[19];
			SqlDataReader sqlDataReader;
			double num5 = 0;
			double num6 = 0;
			SqlDataReader sqlDataReader1;
			double num7 = 0;
			SqlDataReader sqlDataReader2;
			SqlDataReader sqlDataReader3;
			double num8 = 0;
			double num9;
			double num10;
			SqlDataReader sqlDataReader4;
			SqlDataReader sqlDataReader5;
			double num12 = 0;
			double num13 = 0;
			double num15 = 0;
			double[] numArray2 = new Double[19];
			// num16 counts bill posts. Ordinary posts add one and credited posts subtract one.
			Int16 num16 = 0;
			if (0 < numArray2.Length)
			{
				Int16 num17 = 0;
				while (num17 < (Int32)numArray2.Length)
				{
					numArray2[(Int32)num17] = 0;
					num17 = (Int16)(num17 + 1);
				}
			}
			// The one connection object is reused by every block below. Each block opens it and
			// its finally closes it, so blocks that run one after another never find it already
			// open.
			SqlConnection sqlConnection1 = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection1;
				sqlCommand.CommandType = CommandType.Text;
				string str = "";
				object[] name = new Object[] { this.Name };
				str = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
				// The query text has no format items, so formatting with this.Name leaves it
				// unchanged. Any brace added to the SQL would be read as a format item.
				sqlCommand.CommandText = String.Format(str, name);
				sqlCommand.Parameters.AddWithValue("@BillID", billID ?? "");
				sqlConnection1.Open();
				SqlDataReader sqlDataReader6 = sqlCommand.ExecuteReader();
				if (sqlDataReader6.HasRows)
				{
					while (sqlDataReader6.Read())
					{
						Int16 num18 = Convert.ToInt16(sqlDataReader6["BillIntervallDays"].ToString());
						num5 = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader6["Price"].ToString()), Convert.ToDouble(sqlDataReader6["Amount"].ToString()), Convert.ToDouble(sqlDataReader6["Discount"].ToString()), Convert.ToDouble(sqlDataReader6["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader6["BillIntervallDays"].ToString()));
						num6 = num6 + num5;
						// Gross is net times (VAT + 100) / 100, and VAT is net times VAT / 100.
						// For example, a net of 180 at 25 percent adds 225 to num7 and 45 to num8.
						num7 = (Convert.ToDouble(sqlDataReader6["VatPercent"].ToString()) + 100) / 100 * num5 + num7;
						num8 = Convert.ToDouble(sqlDataReader6["VatPercent"].ToString()) * num5 / 100 + num8;
						num16 = (Int16)(num16 + 1);
					}
				}
			}
			catch (SqlException sqlException)
			{
				this.SqlExceptionError(sqlException);
				numArray = numArray1;
				return numArray;
			}
			finally
			{
				sqlConnection1.Close();
			}
			try
			{
				SqlCommand sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				string str1 = "";
				object[] objArray = new Object[] { this.Name };
				str1 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
				sqlCommand1.CommandText = String.Format(str1, objArray);
				sqlCommand1.Parameters.AddWithValue("@BillID", billID ?? "");
				sqlConnection1.Open();
				sqlDataReader = sqlCommand1.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						// For service posts, net is price times amount, less a percentage
						// discount. A price of 100, an amount of 2 and a discount of 10 give 200
						// here and 180 on the next line.
						num10 = Convert.ToDouble(sqlDataReader["Price"].ToString()) * Convert.ToDouble(sqlDataReader["Amount"].ToString());
						num5 = (100 - Convert.ToDouble(sqlDataReader["Discount"].ToString())) / 100 * num10;
						num6 = num6 + num5;
						num7 = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100) / 100 * num5 + num7;
						num8 = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * num5 / 100 + num8;
						num16 = (Int16)(num16 + 1);
					}
				}
			}
			catch (SqlException sqlException1)
			{
				this.SqlExceptionError(sqlException1);
				numArray = numArray1;
				return numArray;
			}
			finally
			{
				sqlConnection1.Close();
			}
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = sqlConnection1;
				sqlCommand2.CommandType = CommandType.Text;
				string str2 = "";
				object[] name1 = new Object[] { this.Name };
				str2 = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
				sqlCommand2.CommandText = String.Format(str2, name1);
				sqlCommand2.Parameters.AddWithValue("@BillID", billID ?? "");
				sqlConnection1.Open();
				sqlDataReader1 = sqlCommand2.ExecuteReader();
				if (sqlDataReader1.HasRows)
				{
					while (sqlDataReader1.Read())
					{
						// A fee post's price is its net amount. There is no amount or discount
						// factor.
						num5 = Convert.ToDouble(sqlDataReader1["Price"].ToString());
						num6 = num6 + num5;
						num7 = (Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) + 100) / 100 * num5 + num7;
						num8 = Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) * num5 / 100 + num8;
						num16 = (Int16)(num16 + 1);
					}
				}
			}
			catch (SqlException sqlException2)
			{
				this.SqlExceptionError(sqlException2);
				numArray = numArray1;
				return numArray;
			}
			finally
			{
				sqlConnection1.Close();
			}
			// Slot 1 holds VAT, slot 2 holds net, slot 3 holds gross (all before reminder fees and
			// credits), and slot 8 holds the post count.
			numArray2[1] = num8;
			numArray2[2] = num6;
			numArray2[3] = num7;
			numArray2[8] = num16;
			switch (Convert.ToInt32(type))
			{
				case 1:
				case 2:
				case 3:
				case 8:
				{
					return numArray2;
				}
			}
			try
			{
				SqlCommand sqlCommand3 = new SqlCommand();
				sqlCommand3.Connection = sqlConnection1;
				sqlCommand3.CommandType = CommandType.Text;
				string str3 = "";
				object[] name2 = new Object[] { this.Name };
				// Reminder fees count only when their reminder belongs to this bill and is active,
				// billed and not terminated. They are summed apart from the posts and do not
				// change num16.
				str3 = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
				sqlCommand3.CommandText = String.Format(str3, name2);
				sqlCommand3.Parameters.AddWithValue("@BillID", billID ?? "");
				sqlConnection1.Open();
				sqlDataReader2 = sqlCommand3.ExecuteReader();
				if (sqlDataReader2.HasRows)
				{
					while (sqlDataReader2.Read())
					{
						num5 = Convert.ToDouble(sqlDataReader2["Price"].ToString());
						num12 = num12 + num5;
						num13 = (Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) + 100) / 100 * num5 + num13;
					}
				}
			}
			catch (SqlException sqlException3)
			{
				this.SqlExceptionError(sqlException3);
				numArray = numArray1;
				return numArray;
			}
			finally
			{
				sqlConnection1.Close();
			}
			// Slot 10 holds net including reminder fees, slot 11 holds gross including reminder
			// fees, and slot 18 holds the reminder fees' gross alone.
			numArray2[10] = num12 + num6;
			numArray2[11] = num13 + num7;
			numArray2[18] = num13;
			switch (Convert.ToInt32(type))
			{
				case 10:
				case 11:
				case 18:
				{
					return numArray2;
				}
			}
			try
			{
				SqlCommand sqlCommand4 = new SqlCommand();
				sqlCommand4.Connection = sqlConnection1;
				sqlCommand4.CommandType = CommandType.Text;
				string str4 = "";
				object[] objArray1 = new Object[] { this.Name };
				// Credited agreement posts count only through an active, non-terminated credit
				// bill. Each one is priced the same way as above but adds to the credit sums num1
				// (net) and num2 (VAT).
				str4 = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
				sqlCommand4.CommandText = String.Format(str4, objArray1);
				sqlCommand4.Parameters.AddWithValue("@BillID", billID ?? "");
				sqlConnection1.Open();
				sqlDataReader3 = sqlCommand4.ExecuteReader();
				if (sqlDataReader3.HasRows)
				{
					while (sqlDataReader3.Read())
					{
						Int16 num19 = Convert.ToInt16(sqlDataReader3["BillIntervallDays"].ToString());
						num5 = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader3["Price"].ToString()), Convert.ToDouble(sqlDataReader3["Amount"].ToString()), Convert.ToDouble(sqlDataReader3["Discount"].ToString()), Convert.ToDouble(sqlDataReader3["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader3["BillIntervallDays"].ToString()));
						num1 = num1 + num5;
						// No gross sum is kept for credits. Credited gross is always derived later
						// as num1 + num2.
						num2 = Convert.ToDouble(sqlDataReader3["VatPercent"].ToString()) * num5 / 100 + num2;
						num16 = (Int16)(num16 - 1);
					}
				}
			}
			catch (SqlException sqlException4)
			{
				this.SqlExceptionError(sqlException4);
				numArray = numArray1;
				return numArray;
			}
			finally
			{
				sqlConnection1.Close();
			}
			try
			{
				SqlCommand sqlCommand5 = new SqlCommand();
				sqlCommand5.Connection = sqlConnection1;
				sqlCommand5.CommandType = CommandType.Text;
				string str5 = "";
				object[] name3 = new Object[] { this.Name };
				str5 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
				sqlCommand5.CommandText = String.Format(str5, name3);
				sqlCommand5.Parameters.AddWithValue("@BillID", billID ?? "");
				sqlConnection1.Open();
				sqlDataReader4 = sqlCommand5.ExecuteReader();
				if (sqlDataReader4.HasRows)
				{
					while (sqlDataReader4.Read())
					{
						num9 = Convert.ToDouble(sqlDataReader4["Price"].ToString()) * Convert.ToDouble(sqlDataReader4["Amount"].ToString());
						num5 = (100 - Convert.ToDouble(sqlDataReader4["Discount"].ToString())) / 100 * num9;
						num1 = num1 + num5;
						num2 = Convert.ToDouble(sqlDataReader4["VatPercent"].ToString()) * num5 / 100 + num2;
						num16 = (Int16)(num16 - 1);
					}
				}
			}
			catch (SqlException sqlException5)
			{
				this.SqlExceptionError(sqlException5);
				numArray = numArray1;
				return numArray;
			}
			finally
			{
				sqlConnection1.Close();
			}
			try
			{
				SqlCommand sqlCommand6 = new SqlCommand();
				sqlCommand6.Connection = sqlConnection1;
				sqlCommand6.CommandType = CommandType.Text;
				string str6 = "";
				object[] objArray2 = new Object[] { this.Name };
				str6 = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
				sqlCommand6.CommandText = String.Format(str6, objArray2);
				sqlCommand6.Parameters.AddWithValue("@BillID", billID ?? "");
				sqlConnection1.Open();
				sqlDataReader5 = sqlCommand6.ExecuteReader();
				if (sqlDataReader5.HasRows)
				{
					while (sqlDataReader5.Read())
					{
						num5 = Convert.ToDouble(sqlDataReader5["Price"].ToString());
						num1 = num1 + num5;
						num2 = Convert.ToDouble(sqlDataReader5["VatPercent"].ToString()) * num5 / 100 + num2;
						num16 = (Int16)(num16 - 1);
					}
				}
			}
			catch (SqlException sqlException6)
			{
				this.SqlExceptionError(sqlException6);
				numArray = numArray1;
				return numArray;
			}
			finally
			{
				sqlConnection1.Close();
			}
			try
			{
				SqlCommand sqlCommand7 = new SqlCommand();
				sqlCommand7.Connection = sqlConnection1;
				sqlCommand7.CommandType = CommandType.Text;
				string str7 = "";
				object[] name4 = new Object[] { this.Name };
				// Free-standing credit-bill posts add their price to num1. They do not change the
				// post count.
				str7 = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
				sqlCommand7.CommandText = String.Format(str7, name4);
				sqlCommand7.Parameters.AddWithValue("@BillID", billID ?? "");
				sqlConnection1.Open();
				sqlDataReader = sqlCommand7.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						num5 = Convert.ToDouble(sqlDataReader["Price"].ToString());
						num1 = num1 + num5;
						// This Vat column is added as an amount, not applied as a percentage like
						// VatPercent in the other queries.
						num2 = Convert.ToDouble(sqlDataReader["Vat"].ToString()) + num2;
					}
				}
			}
			catch (SqlException sqlException7)
			{
				this.SqlExceptionError(sqlException7);
				numArray = numArray1;
				return numArray;
			}
			finally
			{
				sqlConnection1.Close();
			}
			// Slots 4, 5 and 6 hold VAT, net and gross after credits, and slot 9 holds the post
			// count after credits. They are taken before credited reminder fees are added, so they
			// leave those fees out.
			numArray2[4] = num8 - num2;
			numArray2[5] = num6 - num1;
			numArray2[6] = num7 - num1 - num2;
			numArray2[9] = num16;
			switch (Convert.ToInt32(type))
			{
				case 4:
				case 5:
				case 6:
				case 9:
				{
					return numArray2;
				}
			}
			try
			{
				SqlCommand sqlCommand8 = new SqlCommand();
				sqlCommand8.Connection = sqlConnection1;
				sqlCommand8.CommandType = CommandType.Text;
				string str8 = "";
				object[] objArray3 = new Object[] { this.Name };
				// Credited reminder fees are reminder fees on this bill's billed reminders that an
				// active, non-terminated credit bill refers to. They raise num1 and num2, which
				// feed slots 7 and 12 to 16. The num16 decrement here comes after slot 9 was
				// written, so it does not reach the result.
				str8 = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
				sqlCommand8.CommandText = String.Format(str8, objArray3);
				sqlCommand8.Parameters.AddWithValue("@BillID", billID ?? "");
				sqlConnection1.Open();
				sqlDataReader4 = sqlCommand8.ExecuteReader();
				if (sqlDataReader4.HasRows)
				{
					while (sqlDataReader4.Read())
					{
						num5 = Convert.ToDouble(sqlDataReader4["Price"].ToString());
						num1 = num1 + num5;
						num2 = Convert.ToDouble(sqlDataReader4["VatPercent"].ToString()) * num5 / 100 + num2;
						num16 = (Int16)(num16 - 1);
					}
				}
			}
			catch (SqlException sqlException8)
			{
				this.SqlExceptionError(sqlException8);
				numArray = numArray1;
				return numArray;
			}
			finally
			{
				sqlConnection1.Close();
			}
			try
			{
				SqlCommand sqlCommand9 = new SqlCommand();
				sqlCommand9.Connection = sqlConnection1;
				sqlCommand9.CommandType = CommandType.Text;
				string str9 = "";
				object[] name5 = new Object[] { this.Name };
				// Sums the Amount of every active payment on the bill into num15.
				str9 = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
				sqlCommand9.CommandText = String.Format(str9, name5);
				sqlCommand9.Parameters.AddWithValue("@BillID", billID ?? "");
				sqlConnection1.Open();
				sqlDataReader5 = sqlCommand9.ExecuteReader();
				if (sqlDataReader5.HasRows)
				{
					while (sqlDataReader5.Read())
					{
						num15 = Convert.ToDouble(sqlDataReader5["Amount"].ToString()) + num15;
					}
				}
			}
			catch (SqlException sqlException9)
			{
				this.SqlExceptionError(sqlException9);
				numArray = numArray1;
				return numArray;
			}
			finally
			{
				sqlConnection1.Close();
			}
			// num3 is gross including reminder fees, the same value as slot 11.
			num3 = num13 + num7;
			// Slot 7 is what remains to pay: gross including reminders, less payments, less
			// credited net and VAT. For example, a gross of 1250, payments of 1000 and credits of
			// 100 net plus 25 VAT leave 125.
			numArray2[7] = num3 - num15 - num1 - num2;
			// Slots 12 and 13 hold net and gross including reminder fees, after all credits,
			// including credited reminder fees.
			numArray2[12] = num12 + num6 - num1;
			numArray2[13] = num3 - num1 - num2;
			// Slots 14 to 16 hold credited net, credited VAT and their sum, and slot 17 holds
			// payments.
			numArray2[14] = num1;
			numArray2[15] = num2;
			numArray2[16] = num2 + num1;
			numArray2[17] = num15;
			return numArray2;
		}

		/// <summary>
		/// Clears the New flag on active search results. In auto mode it clears only opened
		/// results. In days mode it clears results created before a cutoff. With neither mode set,
		/// it does nothing.
		/// </summary>
		private void SearchResultUnmarkNew()
		{
			SqlCommand sqlCommand;
			bool flag = true;
			string str;
			DateTime dateTime = new DateTime();
			int num;
			// When both modes are set, auto mode takes precedence and the days setting is ignored.
			if (this.boolUnmarkNewAuto == flag)
			{
				str = " AND Opened = 'True'";
			}
			else
			{
				if (this.boolUnmarkNewDays != flag)
				{
					// With neither mode set, the method returns before any connection is made.
					return;
				}
				dateTime = DateTime.Now;
				// The cutoff is intUnmarkNewDays days before now, so only results created
				// before that moment are cleared.
				dateTime = dateTime.AddDays(-(double)this.intUnmarkNewDays);
				str = " AND DateCreated < @DateCreated";
			}
			SqlConnection sqlConnection1 = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				sqlCommand = new SqlCommand()
				{
					Connection = sqlConnection1,
					CommandType = CommandType.Text
				};
				string str1 = "";
				object[] objArray = new Object[] { this.Name };
				str1 = String.Concat("UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'", str);
				sqlCommand.CommandText = String.Format(str1, objArray);
				// The @DateCreated parameter is added only in days mode, the only case where the
				// appended clause refers to it.
				if (this.boolUnmarkNewAuto != flag)
				{
					sqlCommand.Parameters.AddWithValue("@DateCreated", dateTime);
				}
				sqlConnection1.Open();
				// The number of affected rows is stored but not used. An error goes only to
				// SqlExceptionError.
				num = sqlCommand.ExecuteNonQuery();
			}
			catch (SqlException sqlException)
			{
				this.SqlExceptionError(sqlException);
			}
			finally
			{
				sqlConnection1.Close();
			}
		}

		/// <summary>
		/// Sets Inactive on active, finalised results whose search agreement has its Inactive flag
		/// set, once the agreement's InactiveDays have passed since the result was created.
		/// </summary>
		private void SearchResultMarkInactive()
		{
			SqlCommand sqlCommand;
			SqlConnection sqlConnection1 = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				sqlCommand = new SqlCommand()
				{
					Connection = sqlConnection1,
					CommandType = CommandType.Text
				};
				string str = "";
				DateTime now = DateTime.Now;
				// With InactiveDays of 30, a result created 31 days before @Now is marked, and one
				// created 29 days before is not.
				str = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";
				object[] objArray = new Object[] { this.Name };
				sqlCommand.CommandText = String.Format(str, objArray);
				// The cutoff uses the application's clock passed in as @Now, not the database
				// server's time.
				sqlCommand.Parameters.AddWithValue("@Now", now);
				sqlConnection1.Open();
				int num = sqlCommand.ExecuteNonQuery();
			}
			catch (SqlException sqlException)
			{
				this.SqlExceptionError(sqlException);
			}
			finally
			{
				sqlConnection1.Close();
			}
		}

		/// <summary>
		/// Returns the sum of Amount over all CustomerTransaction rows for the customer in the
		/// given currency. This query has no Active filter.
		/// </summary>
		private double GetCustomerTransactionBalance(string customerID, string currency)
		{
			SqlCommand sqlCommand;
			SqlDataReader sqlDataReader;
			double num = 0;
			SqlConnection sqlConnection1 = this.ConnectToDatabase(this.databaseConnection2);
			string str = "";
			try
			{
				double num1;
				try
				{
					sqlCommand = new SqlCommand()
					{
						Connection = sqlConnection1,
						CommandType = CommandType.Text
					};
					str = "";
					str = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
					object[] objArray = new Object[] { this.Name };
					sqlCommand.CommandText = String.Format(str, objArray);
					sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
					sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
					sqlConnection1.Open();
					sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						while (sqlDataReader.Read())
						{
							// Amounts are added as stored, so the result is their plain total.
							num = Convert.ToDouble(sqlDataReader["Amount"].ToString()) + num;
						}
					}
				}
				catch (SqlException sqlException)
				{
					this.SqlExceptionError(sqlException);
					// On a SqlException the balance comes back as 0, which the caller cannot tell
					// apart from a customer with no rows or a true zero balance.
					num1 = 0;
					return num1;
				}
			}
			finally
			{
				// The outer finally closes the connection both after a normal read and after the
				// inner catch has returned.
				sqlConnection1.Close();
			}
			return num;
		}

		/// <summary>
		/// Agreement, service and fee posts share one number sequence. The next number is one above
		/// the highest latest Number in the three tables, returned as a string. For example, latest
		/// values of 41, 57 and 12 give "58".
		/// </summary>
		private string GetNewPostNumber()
		{
			Int64 num;
			Int64 num1 = Convert.ToInt64(this.GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
			Int64 num2 = Convert.ToInt64(this.GetLatestValue("ServicePost", "Number", "ServicePostID", false));
			Int64 num3 = Convert.ToInt64(this.GetLatestValue("FeePost", "Number", "FeePostID", false));
			num = num1;
			if (num2 > num1)
			{
				num = num2;
			}
			if (num3 > num)
			{
				num = num3;
			}
			Int64 num4 = num + (long)1;
			return num4.ToString();
		}
	}
}
