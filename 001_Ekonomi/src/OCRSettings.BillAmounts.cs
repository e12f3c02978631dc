/*
 * Computes the money totals of one bill and runs a few maintenance updates, all through short SQL
 * queries on a connection that ConnectToDatabase supplies. GetBillAmountArray runs up to ten read
 * queries in a fixed order: the bill's own posts, reminder fees, credited posts, credit bill
 * posts, credited reminder fees and payments. It fills a 19-slot array stage by stage and returns
 * as soon as the slot for the requested type is filled. The two SearchOrderAgreementResult updates
 * and the customer balance each open, run and close one connection. GetNewPostNumber combines
 * three GetLatestValue results into the next post number shared by three tables. Every
 * SqlException goes to SqlExceptionError and becomes a zero result; none is rethrown.
 */
using System;
using System.Data;
using System.Windows.Forms;
namespace Ekonomi
{
	public partial class OCRSettings : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns the totals array for billID. type only decides how far the calculation runs: 1,
		/// 2, 3 or 8 stop after the bill's own posts, 10, 11 or 18 stop after the reminder fees,
		/// and 4, 5, 6 or 9 stop after the credits. Any other value, for example 7 or 17, runs
		/// every query. Slots from a stage that was skipped stay 0, and slot 0 is never written. A
		/// caller should therefore read the slot it asked for, or one filled in an earlier stage.
		/// </summary>
		private double[] GetBillAmountArray(string billID, short type)
		{
			System.Data.SqlClient.SqlConnection sqlConnectionEkonomi;
			// Net amount of the current row, before VAT. Each loop below overwrites it.
			double decimalAmount;
			// Running sum of the VAT part of the bill's own posts. It ends up in slot 1 and, after
			// credits are taken off, in slot 4.
			double decimalArray = 0;
			double decimalWithoutVAT = 0;
			double decimalWithVAT = 0;
			// Sum of the Payment rows. Only the last stage fills it, so only slots 7 and 17 use
			// it.
			double decimalPaidAmount = 0;
			// Reminder fee totals are kept apart from the bill's own posts, so slot 18 can report
			// them alone.
			double decimalRFPWithoutVAT = 0;
			double decimalRFPWithVAT = 0;
			// Credits keep a net sum and a VAT sum. Their total with VAT is built later as the sum
			// of the two.
			double decimalCreditWithoutVAT = 0;
			double decimalCreditVAT = 0;
			// Goes up by one for every own post and down by one for every credited post. It is a
			// double only so it can be stored directly in the result array.
			double decimalNumberOfPosts = 0;
			double[] arrayResult = new double[19];
			for (short i = 0; i < arrayResult.Length; i = (short)(i + 1))
			{
				arrayResult[i] = 0;
			}
			// Returned from every SqlException handler. An error and a bill with no rows therefore
			// both come back as all zeros.
			double[] arrayResultNull = new double[19];
			for (short i = 0; i < arrayResultNull.Length; i = (short)(i + 1))
			{
				arrayResultNull[i] = 0;
			}
			System.Data.SqlClient.SqlDataReader objSqlDataReader;
			// One connection object serves every query below. Each block opens it, and its finally
			// closes it before the next block calls Open again. SqlConnection.Open on a connection
			// that is already open throws.
			sqlConnectionEkonomi = ConnectToDatabase(databaseConnection2);
			try
			{
				System.Data.SqlClient.SqlCommand objSqlCommand = new System.Data.SqlClient.SqlCommand();
				objSqlCommand.Connection = sqlConnectionEkonomi;
				objSqlCommand.CommandType = CommandType.Text;
				string strSql = "";
				// Reads the active agreement posts of this bill. The bill id goes in as a
				// parameter, never as text inside the SQL.
				strSql = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length," + "AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent" + " FROM AgreementPost" + " WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
				// The SQL has no {0} placeholder, so string.Format returns it unchanged and
				// this.Name never enters the query. A literal brace added to the SQL would make
				// this call throw FormatException.
				objSqlCommand.CommandText = string.Format(strSql, this.Name);
				// The ?? operator keeps a null billID from reaching the parameter as null. It is
				// sent as an empty string instead.
				objSqlCommand.Parameters.AddWithValue("@BillID", billID ?? "");
				sqlConnectionEkonomi.Open();
				objSqlDataReader = objSqlCommand.ExecuteReader();
				if (objSqlDataReader.HasRows)
				{
					while (objSqlDataReader.Read())
					{
						// Convert.ToInt16 throws FormatException for text that is not a number and
						// OverflowException above 32767. Only SqlException is caught, so either
						// one leaves the method, although the finally still closes the connection.
						short intDays = Convert.ToInt16(objSqlDataReader["BillIntervallDays"].ToString());
						// The five columns go to CalculateAgreementPrice in the order price,
						// amount, discount, interval, interval days. Its result is treated as the
						// post's net amount.
						decimalAmount = CalculateAgreementPrice(Convert.ToDouble(objSqlDataReader["Price"].ToString()), Convert.ToDouble(objSqlDataReader["Amount"].ToString()), Convert.ToDouble(objSqlDataReader["Discount"].ToString()), Convert.ToDouble(objSqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(objSqlDataReader["BillIntervallDays"].ToString()));
						decimalWithoutVAT = decimalWithoutVAT + decimalAmount;
						// VatPercent is a percentage. With 25 percent and a net amount of 1000,
						// the gross is (25 + 100) / 100 × 1000 = 1250. The next line adds the VAT
						// part, 25 × 1000 / 100 = 250.
						decimalWithVAT = ((double.Parse(objSqlDataReader["VatPercent"].ToString()) + 100) / 100) * decimalAmount + decimalWithVAT;
						decimalArray = double.Parse(objSqlDataReader["VatPercent"].ToString()) * decimalAmount / 100 + decimalArray;
						decimalNumberOfPosts = decimalNumberOfPosts + 1;
					}
				}
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				SqlExceptionError(ex);
				return arrayResultNull;
			}
			finally
			{
				sqlConnectionEkonomi.Close();
			}
			try
			{
				System.Data.SqlClient.SqlCommand objSqlCommandSP = new System.Data.SqlClient.SqlCommand();
				objSqlCommandSP.Connection = sqlConnectionEkonomi;
				objSqlCommandSP.CommandType = CommandType.Text;
				string strSql = "";
				strSql = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent" + " FROM ServicePost" + " WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
				objSqlCommandSP.CommandText = string.Format(strSql, this.Name);
				objSqlCommandSP.Parameters.AddWithValue("@BillID", billID ?? "");
				sqlConnectionEkonomi.Open();
				System.Data.SqlClient.SqlDataReader objSqlDataReaderSP;
				objSqlDataReaderSP = objSqlCommandSP.ExecuteReader();
				if (objSqlDataReaderSP.HasRows)
				{
					while (objSqlDataReaderSP.Read())
					{
						// A service post's gross is price times quantity. For example, Price 200
						// and Amount 3 give 600.
						double decimalTotalOld = Convert.ToDouble(objSqlDataReaderSP["Price"].ToString()) * Convert.ToDouble(objSqlDataReaderSP["Amount"].ToString());
						// Discount is a percentage taken off that gross. With Discount 10, 0.9 ×
						// 600 = 540. A discount of 100 gives 0, and a discount above 100 gives a
						// negative amount.
						decimalAmount = ((100 - Convert.ToDouble(objSqlDataReaderSP["Discount"].ToString())) / 100) * decimalTotalOld;
						decimalWithoutVAT = decimalWithoutVAT + decimalAmount;
						decimalWithVAT = ((double.Parse(objSqlDataReaderSP["VatPercent"].ToString()) + 100) / 100) * decimalAmount + decimalWithVAT;
						decimalArray = double.Parse(objSqlDataReaderSP["VatPercent"].ToString()) * decimalAmount / 100 + decimalArray;
						decimalNumberOfPosts = decimalNumberOfPosts + 1;
					}
				}
			}
			catch (System.Data.SqlClient.SqlException ex2)
			{
				SqlExceptionError(ex2);
				return arrayResultNull;
			}
			finally
			{
				sqlConnectionEkonomi.Close();
			}
			try
			{
				System.Data.SqlClient.SqlCommand objSqlCommandFP = new System.Data.SqlClient.SqlCommand();
				objSqlCommandFP.Connection = sqlConnectionEkonomi;
				objSqlCommandFP.CommandType = CommandType.Text;
				string strSql = "";
				strSql = "SELECT FeePost.Price,FeePost.VatPercent" + " FROM FeePost" + " WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
				objSqlCommandFP.CommandText = string.Format(strSql, this.Name);
				objSqlCommandFP.Parameters.AddWithValue("@BillID", billID ?? "");
				sqlConnectionEkonomi.Open();
				System.Data.SqlClient.SqlDataReader objSqlDataReaderFP;
				objSqlDataReaderFP = objSqlCommandFP.ExecuteReader();
				if (objSqlDataReaderFP.HasRows)
				{
					while (objSqlDataReaderFP.Read())
					{
						// Fee posts have no quantity or discount, so Price is the net amount as
						// stored.
						decimalAmount = Convert.ToDouble(objSqlDataReaderFP["Price"].ToString());
						decimalWithoutVAT = decimalWithoutVAT + decimalAmount;
						decimalWithVAT = ((double.Parse(objSqlDataReaderFP["VatPercent"].ToString()) + 100) / 100) * decimalAmount + decimalWithVAT;
						decimalArray = double.Parse(objSqlDataReaderFP["VatPercent"].ToString()) * decimalAmount / 100 + decimalArray;
						decimalNumberOfPosts = decimalNumberOfPosts + 1;
					}
				}
			}
			catch (System.Data.SqlClient.SqlException ex3)
			{
				SqlExceptionError(ex3);
				return arrayResultNull;
			}
			finally
			{
				sqlConnectionEkonomi.Close();
			}
			// First stage: VAT, net, gross and post count of the bill's own agreement, service and
			// fee posts.
			arrayResult[1] = decimalArray;
			arrayResult[2] = decimalWithoutVAT;
			arrayResult[3] = decimalWithVAT;
			arrayResult[8] = decimalNumberOfPosts;
			// The early return skips every later query, which saves seven or more round trips when
			// only a first-stage total is needed.
			switch (type)
			{
				case 1:
				case 2:
				case 3:
				case 8:
					return arrayResult;
			}
			try
			{
				System.Data.SqlClient.SqlCommand objSqlCommandRFP = new System.Data.SqlClient.SqlCommand();
				objSqlCommandRFP.Connection = sqlConnectionEkonomi;
				objSqlCommandRFP.CommandType = CommandType.Text;
				string strSql = "";
				// Reminder fees are matched through BillRemind.BillID, not FeePost.BillID. A fee
				// counts only when its reminder is active, billed and not terminated.
				strSql = "SELECT FeePost.Price,FeePost.VatPercent" + " FROM FeePost, BillRemind" + " WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True'" + " AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
				objSqlCommandRFP.CommandText = string.Format(strSql, this.Name);
				objSqlCommandRFP.Parameters.AddWithValue("@BillID", billID ?? "");
				sqlConnectionEkonomi.Open();
				System.Data.SqlClient.SqlDataReader objSqlDataReaderRFP;
				objSqlDataReaderRFP = objSqlCommandRFP.ExecuteReader();
				if (objSqlDataReaderRFP.HasRows)
				{
					while (objSqlDataReaderRFP.Read())
					{
						decimalAmount = Convert.ToDouble(objSqlDataReaderRFP["Price"].ToString());
						decimalRFPWithoutVAT = decimalRFPWithoutVAT + decimalAmount;
						// Reminder fees add to the net and gross sums only. Their VAT does not
						// reach slot 1 or 4, and they do not change the post count.
						decimalRFPWithVAT = ((double.Parse(objSqlDataReaderRFP["VatPercent"].ToString()) + 100) / 100) * decimalAmount + decimalRFPWithVAT;
					}
				}
			}
			catch (System.Data.SqlClient.SqlException ex4)
			{
				SqlExceptionError(ex4);
				return arrayResultNull;
			}
			finally
			{
				sqlConnectionEkonomi.Close();
			}
			// Slots 10 and 11 are the first-stage totals plus reminder fees. Slot 18 holds the
			// reminder fees with VAT on their own.
			arrayResult[10] = decimalRFPWithoutVAT + decimalWithoutVAT;
			arrayResult[11] = decimalRFPWithVAT + decimalWithVAT;
			arrayResult[18] = decimalRFPWithVAT;
			switch (type)
			{
				case 10:
				case 11:
				case 18:
					return arrayResult;
			}
			try
			{
				System.Data.SqlClient.SqlCommand objSqlCommandCAP = new System.Data.SqlClient.SqlCommand();
				objSqlCommandCAP.Connection = sqlConnectionEkonomi;
				objSqlCommandCAP.CommandType = CommandType.Text;
				string strSql = "";
				// Finds agreement posts of this bill that appear on an active, non-terminated
				// credit bill. Each such row is priced the same way as in the first query and
				// counted as a credit.
				strSql = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length," + "AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent" + " FROM CreditAgreementPost, AgreementPost, CreditBill" + " WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID" + " AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True'" + " AND AgreementPost.BillID = @BillID";
				objSqlCommandCAP.CommandText = string.Format(strSql, this.Name);
				objSqlCommandCAP.Parameters.AddWithValue("@BillID", billID ?? "");
				sqlConnectionEkonomi.Open();
				System.Data.SqlClient.SqlDataReader objSqlDataReaderCAP;
				objSqlDataReaderCAP = objSqlCommandCAP.ExecuteReader();
				if (objSqlDataReaderCAP.HasRows)
				{
					while (objSqlDataReaderCAP.Read())
					{
						short intCreditDays = Convert.ToInt16(objSqlDataReaderCAP["BillIntervallDays"].ToString());
						decimalAmount = CalculateAgreementPrice(Convert.ToDouble(objSqlDataReaderCAP["Price"].ToString()), Convert.ToDouble(objSqlDataReaderCAP["Amount"].ToString()), Convert.ToDouble(objSqlDataReaderCAP["Discount"].ToString()), Convert.ToDouble(objSqlDataReaderCAP["BillIntervall"].ToString()), Convert.ToDouble(objSqlDataReaderCAP["BillIntervallDays"].ToString()));
						decimalCreditWithoutVAT = decimalCreditWithoutVAT + decimalAmount;
						decimalCreditVAT = double.Parse(objSqlDataReaderCAP["VatPercent"].ToString()) * decimalAmount / 100 + decimalCreditVAT;
						// Each credited post lowers the count. For example, 5 posts with 2
						// credited give 3 in slot 9.
						decimalNumberOfPosts = decimalNumberOfPosts - 1;
					}
				}
			}
			catch (System.Data.SqlClient.SqlException ex5)
			{
				SqlExceptionError(ex5);
				return arrayResultNull;
			}
			finally
			{
				sqlConnectionEkonomi.Close();
			}
			try
			{
				System.Data.SqlClient.SqlCommand objSqlCommandCSP = new System.Data.SqlClient.SqlCommand();
				objSqlCommandCSP.Connection = sqlConnectionEkonomi;
				objSqlCommandCSP.CommandType = CommandType.Text;
				string strSql = "";
				// Same credit rule for service posts: quantity times price less discount, counted
				// against the post total.
				strSql = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent" + " FROM CreditServicePost, ServicePost, CreditBill" + " WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID" + " AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True'" + " AND ServicePost.BillID = @BillID";
				objSqlCommandCSP.CommandText = string.Format(strSql, this.Name);
				objSqlCommandCSP.Parameters.AddWithValue("@BillID", billID ?? "");
				sqlConnectionEkonomi.Open();
				System.Data.SqlClient.SqlDataReader objSqlDataReaderCSP;
				objSqlDataReaderCSP = objSqlCommandCSP.ExecuteReader();
				if (objSqlDataReaderCSP.HasRows)
				{
					while (objSqlDataReaderCSP.Read())
					{
						double decimalCreditTotalOld = Convert.ToDouble(objSqlDataReaderCSP["Price"].ToString()) * Convert.ToDouble(objSqlDataReaderCSP["Amount"].ToString());
						decimalAmount = ((100 - Convert.ToDouble(objSqlDataReaderCSP["Discount"].ToString())) / 100) * decimalCreditTotalOld;
						decimalCreditWithoutVAT = decimalCreditWithoutVAT + decimalAmount;
						decimalCreditVAT = double.Parse(objSqlDataReaderCSP["VatPercent"].ToString()) * decimalAmount / 100 + decimalCreditVAT;
						decimalNumberOfPosts = decimalNumberOfPosts - 1;
					}
				}
			}
			catch (System.Data.SqlClient.SqlException ex6)
			{
				SqlExceptionError(ex6);
				return arrayResultNull;
			}
			finally
			{
				sqlConnectionEkonomi.Close();
			}
			try
			{
				System.Data.SqlClient.SqlCommand objSqlCommandCFP = new System.Data.SqlClient.SqlCommand();
				objSqlCommandCFP.Connection = sqlConnectionEkonomi;
				objSqlCommandCFP.CommandType = CommandType.Text;
				string strSql = "";
				// Credited fee posts take their Price as is, in the same way as uncredited fee
				// posts.
				strSql = "SELECT FeePost.Price,FeePost.VatPercent" + " FROM CreditFeePost, FeePost, CreditBill" + " WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID" + " AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True'" + " AND FeePost.BillID = @BillID";
				objSqlCommandCFP.CommandText = string.Format(strSql, this.Name);
				objSqlCommandCFP.Parameters.AddWithValue("@BillID", billID ?? "");
				sqlConnectionEkonomi.Open();
				System.Data.SqlClient.SqlDataReader objSqlDataReaderCFP;
				objSqlDataReaderCFP = objSqlCommandCFP.ExecuteReader();
				if (objSqlDataReaderCFP.HasRows)
				{
					while (objSqlDataReaderCFP.Read())
					{
						decimalAmount = Convert.ToDouble(objSqlDataReaderCFP["Price"].ToString());
						decimalCreditWithoutVAT = decimalCreditWithoutVAT + decimalAmount;
						decimalCreditVAT = double.Parse(objSqlDataReaderCFP["VatPercent"].ToString()) * decimalAmount / 100 + decimalCreditVAT;
						decimalNumberOfPosts = decimalNumberOfPosts - 1;
					}
				}
			}
			catch (System.Data.SqlClient.SqlException ex7)
			{
				SqlExceptionError(ex7);
				return arrayResultNull;
			}
			finally
			{
				sqlConnectionEkonomi.Close();
			}
			try
			{
				System.Data.SqlClient.SqlCommand objSqlCommandCBP = new System.Data.SqlClient.SqlCommand();
				objSqlCommandCBP.Connection = sqlConnectionEkonomi;
				objSqlCommandCBP.CommandType = CommandType.Text;
				string strSql = "";
				// Free credit bill rows point at the bill directly through CreditBillPost.BillID
				// rather than through a credited post.
				strSql = "SELECT CreditBillPost.Price,CreditBillPost.Vat" + " FROM CreditBillPost, CreditBill" + " WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID" + " AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
				objSqlCommandCBP.CommandText = string.Format(strSql, this.Name);
				objSqlCommandCBP.Parameters.AddWithValue("@BillID", billID ?? "");
				sqlConnectionEkonomi.Open();
				System.Data.SqlClient.SqlDataReader objSqlDataReaderCBP;
				objSqlDataReaderCBP = objSqlCommandCBP.ExecuteReader();
				if (objSqlDataReaderCBP.HasRows)
				{
					while (objSqlDataReaderCBP.Read())
					{
						decimalAmount = Convert.ToDouble(objSqlDataReaderCBP["Price"].ToString());
						decimalCreditWithoutVAT = decimalCreditWithoutVAT + decimalAmount;
						// Here Vat is added as an amount, not as a percentage. For example, Price
						// 100 and Vat 25 add 100 to the credited net and 25 to the credited VAT.
						// These rows do not change the post count.
						decimalCreditVAT = double.Parse(objSqlDataReaderCBP["Vat"].ToString()) + decimalCreditVAT;
					}
				}
			}
			catch (System.Data.SqlClient.SqlException ex8)
			{
				SqlExceptionError(ex8);
				return arrayResultNull;
			}
			finally
			{
				sqlConnectionEkonomi.Close();
			}
			// With own posts at net 1000 and VAT 250, and credits at net 200 and VAT 50, slot 4
			// becomes 200, slot 5 becomes 800 and slot 6 becomes 1250 − 200 − 50 = 1000.
			arrayResult[4] = decimalArray - decimalCreditVAT;
			arrayResult[5] = decimalWithoutVAT - decimalCreditWithoutVAT;
			arrayResult[6] = decimalWithVAT - decimalCreditWithoutVAT - decimalCreditVAT;
			arrayResult[9] = decimalNumberOfPosts;
			switch (type)
			{
				case 4:
				case 5:
				case 6:
				case 9:
					return arrayResult;
			}
			try
			{
				System.Data.SqlClient.SqlCommand objSqlCommandCRFP = new System.Data.SqlClient.SqlCommand();
				objSqlCommandCRFP.Connection = sqlConnectionEkonomi;
				objSqlCommandCRFP.CommandType = CommandType.Text;
				string strSql = "";
				// Credited reminder fees are added after slots 4, 5, 6 and 9 are set. They
				// therefore reach only slot 7 and slots 12 to 16.
				strSql = "SELECT FeePost.Price,FeePost.VatPercent" + " FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill" + " WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID" + " AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True'" + " AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
				objSqlCommandCRFP.CommandText = string.Format(strSql, this.Name);
				objSqlCommandCRFP.Parameters.AddWithValue("@BillID", billID ?? "");
				sqlConnectionEkonomi.Open();
				System.Data.SqlClient.SqlDataReader objSqlDataReaderCRFP;
				objSqlDataReaderCRFP = objSqlCommandCRFP.ExecuteReader();
				if (objSqlDataReaderCRFP.HasRows)
				{
					while (objSqlDataReaderCRFP.Read())
					{
						decimalAmount = Convert.ToDouble(objSqlDataReaderCRFP["Price"].ToString());
						decimalCreditWithoutVAT = decimalCreditWithoutVAT + decimalAmount;
						decimalCreditVAT = double.Parse(objSqlDataReaderCRFP["VatPercent"].ToString()) * decimalAmount / 100 + decimalCreditVAT;
						decimalNumberOfPosts = decimalNumberOfPosts - 1;
					}
				}
			}
			catch (System.Data.SqlClient.SqlException ex9)
			{
				SqlExceptionError(ex9);
				return arrayResultNull;
			}
			finally
			{
				sqlConnectionEkonomi.Close();
			}
			try
			{
				System.Data.SqlClient.SqlCommand objSqlCommandPay = new System.Data.SqlClient.SqlCommand();
				objSqlCommandPay.Connection = sqlConnectionEkonomi;
				objSqlCommandPay.CommandType = CommandType.Text;
				string strSql = "";
				// Every active payment on the bill is summed with its stored sign.
				strSql = "SELECT Amount FROM Payment " + " WHERE Active = 'True' AND BillID = @BillID";
				objSqlCommandPay.CommandText = string.Format(strSql, this.Name);
				objSqlCommandPay.Parameters.AddWithValue("@BillID", billID ?? "");
				sqlConnectionEkonomi.Open();
				System.Data.SqlClient.SqlDataReader objSqlDataReaderPay;
				objSqlDataReaderPay = objSqlCommandPay.ExecuteReader();
				if (objSqlDataReaderPay.HasRows)
				{
					while (objSqlDataReaderPay.Read())
					{
						decimalPaidAmount = double.Parse(objSqlDataReaderPay["Amount"].ToString()) + decimalPaidAmount;
					}
				}
			}
			catch (System.Data.SqlClient.SqlException ex10)
			{
				SqlExceptionError(ex10);
				return arrayResultNull;
			}
			finally
			{
				sqlConnectionEkonomi.Close();
			}
			// Gross total including reminder fees. The balance below subtracts payments and the
			// credited total with VAT from it.
			double decimalTotalWithVAT = decimalRFPWithVAT + decimalWithVAT;
			// With a gross of 1250, reminder fees of 60, payments of 500 and credits of 250 with
			// VAT, slot 7 becomes 1310 − 500 − 250 = 560. Slot 13 is the same sum without the
			// payment: 810.
			arrayResult[7] = decimalTotalWithVAT - decimalPaidAmount - decimalCreditWithoutVAT - decimalCreditVAT;
			// Net counterpart of slot 13: own posts plus reminder fees, less credited net.
			arrayResult[12] = decimalRFPWithoutVAT + decimalWithoutVAT - decimalCreditWithoutVAT;
			arrayResult[13] = decimalTotalWithVAT - decimalCreditWithoutVAT - decimalCreditVAT;
			arrayResult[14] = decimalCreditWithoutVAT;
			arrayResult[15] = decimalCreditVAT;
			arrayResult[16] = decimalCreditVAT + decimalCreditWithoutVAT;
			arrayResult[17] = decimalPaidAmount;
			return arrayResult;
		}
		/// <summary>
		/// Clears the New flag on active search results by one of two rules, chosen from the form's
		/// settings. The automatic rule clears results already opened. The day rule clears results
		/// older than intUnmarkNewDays. If both flags are set, the automatic rule wins. If neither
		/// is set, the method returns before any database work.
		/// </summary>
		private void SearchResultUnmarkNew()
		{
			// The flags are compared with true, which gives the same result as testing them
			// directly.
			bool intTypeWeb = true;
			string strUnmarkNewWhere;
			DateTime? dateUnmarkBefore = null;
			if (boolUnmarkNewAuto == intTypeWeb)
			{
				strUnmarkNewWhere = " AND Opened = 'True'";
			}
			else if (boolUnmarkNewDays == intTypeWeb)
			{
				DateTime dateTimeSE = DateTime.Now;
				// With intUnmarkNewDays at 30, the cutoff is the local clock minus 30 days, and
				// rows created before it lose New. A negative setting would move the cutoff into
				// the future.
				DateTime dateTimeSEDate = dateTimeSE.AddDays(-intUnmarkNewDays);
				dateUnmarkBefore = dateTimeSEDate;
				strUnmarkNewWhere = " AND DateCreated < @DateCreated";
			}
			else
			{
				return;
			}
			System.Data.SqlClient.SqlConnection sqlConnectionEkonomi = new System.Data.SqlClient.SqlConnection();
			sqlConnectionEkonomi = ConnectToDatabase(databaseConnection2);
			try
			{
				System.Data.SqlClient.SqlCommand objSqlCommand = new System.Data.SqlClient.SqlCommand();
				objSqlCommand.Connection = sqlConnectionEkonomi;
				objSqlCommand.CommandType = CommandType.Text;
				string strSql = "";
				strSql = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + strUnmarkNewWhere;
				objSqlCommand.CommandText = string.Format(strSql, this.Name);
				// The parameter is added only in day mode, because only that WHERE text refers to
				// @DateCreated.
				if (dateUnmarkBefore.HasValue)
				{
					objSqlCommand.Parameters.AddWithValue("@DateCreated", dateUnmarkBefore.Value);
				}
				sqlConnectionEkonomi.Open();
				int j;
				// ExecuteNonQuery returns the number of updated rows. Zero is a normal outcome.
				j = objSqlCommand.ExecuteNonQuery();
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				SqlExceptionError(ex);
			}
			finally
			{
				sqlConnectionEkonomi.Close();
			}
		}
		/// <summary>
		/// Marks finalised, active search results as inactive once their search profile has
		/// Inactive set and InactiveDays have passed since the result was created.
		/// </summary>
		private void SearchResultMarkInactive()
		{
			System.Data.SqlClient.SqlConnection sqlConnectionEkonomi = new System.Data.SqlClient.SqlConnection();
			sqlConnectionEkonomi = ConnectToDatabase(databaseConnection2);
			try
			{
				System.Data.SqlClient.SqlCommand objSqlCommand = new System.Data.SqlClient.SqlCommand();
				objSqlCommand.Connection = sqlConnectionEkonomi;
				objSqlCommand.CommandType = CommandType.Text;
				string strSql = "";
				// The cutoff uses the client machine's clock, sent as a parameter, not the
				// database server's clock.
				DateTime dateSqlServer = DateTime.Now;
				// For example, with InactiveDays 14, a result created 20 days ago satisfies
				// DateCreated + 14 days < now and is marked. One created 10 days ago is not.
				strSql = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True' " + " FROM SearchOrderAgreementResult, SearchOrderAgreement" + " WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True'" + " AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True'" + " AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @DateNow";
				objSqlCommand.CommandText = string.Format(strSql, this.Name);
				objSqlCommand.Parameters.AddWithValue("@DateNow", dateSqlServer);
				sqlConnectionEkonomi.Open();
				int j;
				j = objSqlCommand.ExecuteNonQuery();
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				SqlExceptionError(ex);
			}
			finally
			{
				sqlConnectionEkonomi.Close();
			}
		}
		/// <summary>
		/// Sums every CustomerTransaction amount for one customer in one currency, with signs as
		/// stored. No rows give 0, and a SqlException also gives 0, so a caller cannot tell the two
		/// apart.
		/// </summary>
		private double GetCustomerTransactionBalance(string customerID, string currency)
		{
			System.Data.SqlClient.SqlConnection sqlConnectionEkonomi = new System.Data.SqlClient.SqlConnection();
			double GetCustomerTransactionBalance = 0;
			sqlConnectionEkonomi = ConnectToDatabase(databaseConnection2);
			try
			{
				System.Data.SqlClient.SqlCommand objSqlCommand = new System.Data.SqlClient.SqlCommand();
				objSqlCommand.Connection = sqlConnectionEkonomi;
				objSqlCommand.CommandType = CommandType.Text;
				string strSql = "";
				// Customer and currency must both match. Amounts in other currencies are never
				// mixed into the sum.
				strSql = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
				objSqlCommand.CommandText = string.Format(strSql, this.Name);
				objSqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				objSqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
				sqlConnectionEkonomi.Open();
				System.Data.SqlClient.SqlDataReader objSqlDataReader;
				objSqlDataReader = objSqlCommand.ExecuteReader();
				if (objSqlDataReader.HasRows)
				{
					while (objSqlDataReader.Read())
					{
						GetCustomerTransactionBalance = double.Parse(objSqlDataReader["Amount"].ToString()) + GetCustomerTransactionBalance;
					}
				}
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				SqlExceptionError(ex);
				double GetCustomerTransactionBalance2 = 0;
				return GetCustomerTransactionBalance2;
			}
			finally
			{
				sqlConnectionEkonomi.Close();
			}
			return GetCustomerTransactionBalance;
		}
		/// <summary>
		/// Builds the next post number as one more than the highest latest number across agreement,
		/// service and fee posts. The three tables therefore draw from one shared number sequence.
		/// </summary>
		private string GetNewPostNumber()
		{
			long lngTemp;
			// Each GetLatestValue result goes through Convert.ToInt64, which throws if the value
			// is not a whole number that fits in a long.
			long lngPostNumber = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
			long lngSP = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
			long lngFP = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
			lngTemp = lngPostNumber;
			if (lngSP > lngPostNumber)
			{
				lngTemp = lngSP;
			}
			if (lngFP > lngTemp)
			{
				lngTemp = lngFP;
			}
			// For example, latest numbers 105, 98 and 110 give a maximum of 110 and the result
			// "111".
			long lngResult = lngTemp + 1;
			return lngResult.ToString();
		}
	}
}
