/*
 * Builds billing totals and row counts for a bill, and handles a few other database chores for the
 * customer transaction form. GetBillAmountArray runs a fixed chain of queries on one connection:
 * agreement, service and fee rows, then fees from billed reminders, then credited rows, then
 * payments. It returns a 19-slot array once the group of slots the caller's type code asks for has
 * been filled. The search-result methods bulk-update SearchOrderAgreementResult flags,
 * GetCustomerTransactionBalance sums a customer's transactions in one currency, and
 * GetNewPostNumber picks the next post number shared by the three post tables.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Resources;
using System.Windows.Forms;
using System.Linq;
namespace Ekonomi
{
	public partial class CustomerTransaction : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns an array whose slots mean: 1 VAT, 2 net sum, 3 gross total and 8 row count of
		/// the bill's own active rows; 10 and 11 net and gross including billed reminder fees, 18
		/// those reminder fees gross; 4, 5, 6 and 9 the bill figures after credits; 7, 12 to 17 the
		/// balance, credit and payment figures. The type argument stops the query chain as soon as
		/// its slot is filled, so the slots computed later stay 0. Any SqlException returns an
		/// all-zero array, the same shape a bill with no rows gives.
		/// </summary>
		private double[] GetBillAmountArray(string billID, short type)
		{
			SqlConnection database2;
			SqlDataReader reader, reader2, reader3, reader4;
			// Slot 0 is never written, so callers index the array directly by type code (1 to 18).
			double[] ret = new double[19];
			double[] errRet;
			double tempDouble;
			double totalSum, totalVat, totalTotal, rowCount;
			double mergeFeeSum, mergeFeeTotal;
			double tempDouble2, creditPaymentSum, paymentSum, creditVat;

			totalSum = 0;
			totalVat = 0;
			totalTotal = 0;
			creditVat = 0;
			creditPaymentSum = 0;
			paymentSum = 0;
			mergeFeeSum = 0;
			mergeFeeTotal = 0;
			rowCount = 0;
			for (short i = 0; i <= ret.Length - 1; i++)
			{
				ret[i] = 0;
			}

			// Separate all-zero array handed back from every catch block, so a failure partway
			// never leaks a half-filled ret.
			errRet = new double[19];
			for (short i = 0; i <= errRet.Length - 1; i++)
			{
				errRet[i] = 0;
			}

			database2 = new SqlConnection();
			database2 = ConnectToDatabase(databaseConnection2);
            // -- Get agreementpost rows vatPercent, price, amount, days and day type (week, month, year)
			try
			{
				SqlCommand dbCommand2 = new SqlCommand();
				dbCommand2.Connection = database2;
				dbCommand2.CommandType = CommandType.Text;
				string dbCommandText = "";
				dbCommandText = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
				dbCommand2.CommandText = string.Format(dbCommandText, this.Name);
				dbCommand2.Parameters.AddWithValue("@BillID", billID ?? "");

				// Each block opens the shared connection and closes it in finally, because calling
				// Open on an already open SqlConnection throws; the next block depends on that
				// Close.
				database2.Open();

				reader2 = dbCommand2.ExecuteReader();
				if (reader2.HasRows)
				{
					while (reader2.Read())
					{
						DateTime dateTemp = new DateTime();
						Int16 billInterval = System.Convert.ToInt16(reader2["BillIntervallDays"].ToString());

                        // Calculate the agreementpost price with length taken into consideration
						tempDouble = CalculateAgreementPrice(System.Convert.ToDouble(reader2["Price"].ToString()), System.Convert.ToDouble(reader2["Amount"].ToString()), System.Convert.ToDouble(reader2["Discount"].ToString()), System.Convert.ToDouble(reader2["BillIntervall"].ToString()), System.Convert.ToDouble(reader2["BillIntervallDays"].ToString()));

                        // Add the price to the totalSum
						totalSum = totalSum + tempDouble;

                        // Calculate the vat on the price and add it to totalvat
						totalTotal = (System.Convert.ToDouble(reader2["VatPercent"].ToString()) + 100.0) / 100.0 * tempDouble + totalTotal;
						// VatPercent is a whole-number percentage: a row priced 100 at 25 adds 125
						// to totalTotal and 25 to totalVat, so totalTotal stays equal to totalSum
						// plus totalVat.
						totalVat = ((System.Convert.ToDouble(reader2["VatPercent"].ToString()) / 100.0) * tempDouble) + totalVat;
						// Each contributing row adds one here; credited agreement, service and fee
						// rows later subtract one each.
						rowCount = (rowCount + 1);
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return errRet;
			}
			finally
			{
				database2.Close();
			}

            // -- Get ServicePost rows vatPercent, price, amount, discount
			try
			{
				SqlCommand dbCommand3 = new SqlCommand();
				dbCommand3.Connection = database2;
				dbCommand3.CommandType = CommandType.Text;
				string dbCommandText = "";
				dbCommandText = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
				dbCommand3.CommandText = string.Format(dbCommandText, this.Name);
				dbCommand3.Parameters.AddWithValue("@BillID", billID ?? "");

				database2.Open();

				reader = dbCommand3.ExecuteReader();
				if (reader.HasRows)
				{
					while (reader.Read())
					{
                        // Calculate the price
						tempDouble2 = System.Convert.ToDouble(reader["Price"].ToString()) * System.Convert.ToDouble(reader["Amount"].ToString());

                        // Remove the discount
						tempDouble = (100.0 - System.Convert.ToDouble(reader["Discount"].ToString())) / 100.0 * tempDouble2;

                        // Add the price with discount removed to totalSum
						totalSum = totalSum + tempDouble;

						// Add the amount with vat to totalTotal
						totalTotal = (System.Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0 * tempDouble + totalTotal;
						// Service rows are price times amount less a percentage discount: price
						// 50, amount 4, discount 10 gives 200 * 0.90 = 180 net, and at 25 percent
						// VAT 225 gross.
						totalVat = totalVat + (System.Convert.ToDouble(reader["VatPercent"].ToString()) / 100.0) * tempDouble;
						rowCount = (rowCount + 1);
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return errRet;
			}
			finally
			{
				database2.Close();
			}

            // -- Get all feePost without biLLREMIND
			try
			{
				SqlCommand dbCommand4 = new SqlCommand();
				dbCommand4.Connection = database2;
				dbCommand4.CommandType = CommandType.Text;
				string dbCommandText;
				dbCommandText = "";
				dbCommandText = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
				dbCommand4.CommandText = string.Format(dbCommandText, this.Name);
				dbCommand4.Parameters.AddWithValue("@BillID", billID ?? "");

				database2.Open();

				reader3 = dbCommand4.ExecuteReader();
				if (reader3.HasRows)
				{
					while (reader3.Read())
					{
                        // Add the price to totalSum
						tempDouble = System.Convert.ToDouble(reader3["Price"].ToString());
						// Fee rows carry a single price with no amount or discount; this query
						// matches on FeePost.BillID, and reminder fees are gathered separately
						// further down through BillRemind.
						totalSum = totalSum + tempDouble;
						totalTotal = (System.Convert.ToDouble(reader3["VatPercent"].ToString()) + 100.0) / 100.0 * tempDouble + totalTotal;
						totalVat = totalVat + (System.Convert.ToDouble(reader3["VatPercent"].ToString()) / 100.0) * tempDouble;
						rowCount = (rowCount + 1);
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return errRet;
			}
			finally
			{
				database2.Close();
			}

			ret[1] = totalVat;
			ret[2] = totalSum;
			ret[3] = totalTotal;
			ret[8] = rowCount;

			// Types 1, 2, 3 and 8 need only the bill's own rows, so the reminder, credit and
			// payment queries are skipped.
			if (type == 1 | type == 2 | type == 3 | type == 8)
			{
				return ret;
			}

            // -- Get all feePost with billremind
			try
			{
				SqlCommand dbCommand5 = new SqlCommand();
				dbCommand5.Connection = database2;
				dbCommand5.CommandType = CommandType.Text;
				string dbCommandText;
				dbCommandText = "";
				// Only fees on reminders that are active, billed and not terminated for this bill
				// count towards the merged totals.
				dbCommandText = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
				dbCommand5.CommandText = string.Format(dbCommandText, this.Name);
				dbCommand5.Parameters.AddWithValue("@BillID", billID ?? "");

				database2.Open();

				reader4 = dbCommand5.ExecuteReader();
				if (reader4.HasRows)
				{
					while (reader4.Read())
					{
                        // Take the total money of all feeposts with billremind
                        // Add the price to mergeFeeSum
						tempDouble = System.Convert.ToDouble(reader4["Price"].ToString());
						mergeFeeSum = mergeFeeSum + tempDouble;

                        // Calculate the price with vat and add it to mergeFeeTotal
						tempDouble2 = (System.Convert.ToDouble(reader4["VatPercent"].ToString()) + 100.0) / 100.0 * tempDouble;
						// mergeFeeTotal is the gross amount of reminder fees; the net amount goes
						// to mergeFeeSum, and the two are kept apart because ret[18] reports the
						// gross figure alone.
						mergeFeeTotal = tempDouble2 + mergeFeeTotal;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return errRet;
			}
			finally
			{
				database2.Close();
			}

			// Merged figures add the reminder fees to the bill's own totals: a bill of 1000 net
			// and 1250 gross with one reminder fee of 50 at 25 percent gives ret[10] = 1050 and
			// ret[11] = 1312.5.
			ret[10] = mergeFeeSum + totalSum;
			ret[11] = mergeFeeTotal + totalTotal;
			ret[18] = mergeFeeTotal;

			if (type == 10 | type == 11 | type == 18)
			{
				return ret;
			}

            // -- Get all creditAgreementPost rows price, amount, discount and vatPercent
			try
			{
				SqlCommand dbCommand6 = new SqlCommand();
				dbCommand6.Connection = database2;
				dbCommand6.CommandType = CommandType.Text;
				string dbCommandText;
				dbCommandText = "";
				// Credited agreement rows are found through CreditAgreementPost and count only
				// while their credit bill is active and not terminated; the price is recalculated
				// from the original AgreementPost columns, the same way as for the bill itself.
				dbCommandText = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
				dbCommand6.CommandText = string.Format(dbCommandText, this.Name);
				dbCommand6.Parameters.AddWithValue("@BillID", billID ?? "");

				database2.Open();

				reader3 = dbCommand6.ExecuteReader();
				if (reader3.HasRows)
				{
					while (reader3.Read())
					{
						DateTime dateTemp = new DateTime();
						Int16 billInterval = System.Convert.ToInt16(reader3["BillIntervallDays"].ToString());

                        // Calculate the price of the agreementPost taking length into consideration and price * financial year into consideration
						tempDouble = CalculateAgreementPrice(System.Convert.ToDouble(reader3["Price"].ToString()), System.Convert.ToDouble(reader3["Amount"].ToString()), System.Convert.ToDouble(reader3["Discount"].ToString()), System.Convert.ToDouble(reader3["BillIntervall"].ToString()), System.Convert.ToDouble(reader3["BillIntervallDays"].ToString()));
						tempDouble2 = tempDouble;

                        // Add the row sum to creditAgreementPostSum
						creditPaymentSum = creditPaymentSum + tempDouble;

                        // Calculate the vat on the row
						creditVat = (System.Convert.ToDouble(reader3["VatPercent"].ToString()) / 100.0) * tempDouble + creditVat;
						rowCount = (rowCount - 1);
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return errRet;
			}
			finally
			{
				database2.Close();
			}

            // -- Get all creditServicePost rows amount, price, discount and vatpercent
			try
			{
				SqlCommand dbCommand7 = new SqlCommand();
				dbCommand7.Connection = database2;
				dbCommand7.CommandType = CommandType.Text;
				string dbCommandText;
				dbCommandText = "";
				dbCommandText = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
				dbCommand7.CommandText = string.Format(dbCommandText, this.Name);
				dbCommand7.Parameters.AddWithValue("@BillID", billID ?? "");

				database2.Open();

				reader4 = dbCommand7.ExecuteReader();
				if (reader4.HasRows)
				{
					while (reader4.Read())
					{
                        // Calculate the price of the servicePost not taking discount into consideration
						tempDouble2 = System.Convert.ToDouble(reader4["Price"].ToString()) * System.Convert.ToDouble(reader4["Amount"].ToString());

                        // Calculate the discount
						tempDouble = (100.0 - System.Convert.ToDouble(reader4["Discount"].ToString())) / 100.0 * tempDouble2;

                        // Add the price to creditServicePostSum
						creditPaymentSum = creditPaymentSum + tempDouble;

                        // Calculate the vat and addit to creditVat
						creditVat = (System.Convert.ToDouble(reader4["VatPercent"].ToString()) / 100.0) * tempDouble + creditVat;
						rowCount = (rowCount - 1);
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return errRet;
			}
			finally
			{
				database2.Close();
			}

            // -- Get all creditfeePost rows price and vatPercent
			try
			{
				SqlCommand dbCommand8 = new SqlCommand();
				dbCommand8.Connection = database2;
				dbCommand8.CommandType = CommandType.Text;
				string dbCommandText;
				dbCommandText = "";
				dbCommandText = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
				dbCommand8.CommandText = string.Format(dbCommandText, this.Name);
				dbCommand8.Parameters.AddWithValue("@BillID", billID ?? "");

				database2.Open();

				reader = dbCommand8.ExecuteReader();
				if (reader.HasRows)
				{
					while (reader.Read())
					{
                        // Add price to creditFeePostSum
						tempDouble = System.Convert.ToDouble(reader["Price"].ToString());
						creditPaymentSum = creditPaymentSum + tempDouble;

                        // Calculate the vat and add it to creditVat
						creditVat = (System.Convert.ToDouble(reader["VatPercent"].ToString()) / 100.0) * tempDouble + creditVat;
						rowCount = (rowCount - 1);
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return errRet;
			}
			finally
			{
				database2.Close();
			}

            // -- Get all creditBillPost rows price and vat, manual rows added on a creditBill
			try
			{
				SqlCommand dbCommand9 = new SqlCommand();
				dbCommand9.Connection = database2;
				dbCommand9.CommandType = CommandType.Text;
				string dbCommandText;
				dbCommandText = "";
				// Manual credit bill rows keep their VAT as an amount in the Vat column rather
				// than as a percentage, so it is added directly, and these rows leave rowCount
				// unchanged.
				dbCommandText = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
				dbCommand9.CommandText = string.Format(dbCommandText, this.Name);
				dbCommand9.Parameters.AddWithValue("@BillID", billID ?? "");

				database2.Open();

				reader3 = dbCommand9.ExecuteReader();
				if (reader3.HasRows)
				{
					while (reader3.Read())
					{
						tempDouble = System.Convert.ToDouble(reader3["Price"].ToString());
						creditPaymentSum = creditPaymentSum + tempDouble;
						creditVat = (System.Convert.ToDouble(reader3["Vat"].ToString()) + creditVat);
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return errRet;
			}
			finally
			{
				database2.Close();
			}

			// Net of credits, e.g. totalVat 250 and creditVat 50 gives ret[4] = 200; ret[6] takes
			// both the net credit and its VAT off the gross total, so 1250 - 200 - 50 = 1000.
			// These figures leave out the reminder fees.
			ret[4] = totalVat - creditVat;
			ret[5] = totalSum - creditPaymentSum;
			ret[6] = totalTotal - creditPaymentSum - creditVat;
			// ret[9] captures the row count at this point; the decrements made by the reminder
			// credit query below are not written back into the array.
			ret[9] = rowCount;

			// Types 4, 5, 6 and 9 are complete here, so the reminder fee credits and the payment
			// query are not needed.
			if (type == 4 | type == 5 | type == 6 | type == 9)
			{
				return ret;
			}

            // -- Get all credited feePost rows from the reminders of the bill
			try
			{
				SqlCommand dbCommand11 = new SqlCommand();
				dbCommand11.Connection = database2;
				dbCommand11.CommandType = CommandType.Text;
				string dbCommandText;
				dbCommandText = "";
				// Credited fees belonging to this bill's billed, active, non-terminated reminders;
				// they reduce creditPaymentSum and creditVat, which feed slots 7 and 12 to 17
				// only.
				dbCommandText = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
				dbCommand11.CommandText = string.Format(dbCommandText, this.Name);
				dbCommand11.Parameters.AddWithValue("@BillID", billID ?? "");

				database2.Open();

				reader = dbCommand11.ExecuteReader();
				if (reader.HasRows)
				{
					while (reader.Read())
					{
                        // Add price to creditFeePostSum
						tempDouble = System.Convert.ToDouble(reader["Price"].ToString());
						creditPaymentSum = creditPaymentSum + tempDouble;

                        // Add vat to creditVat
						creditVat = (System.Convert.ToDouble(reader["VatPercent"].ToString()) / 100.0) * tempDouble + creditVat;
						rowCount = (rowCount - 1);
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return errRet;
			}
			finally
			{
				database2.Close();
			}

            // -- Get the total amount payed for a bill
			try
			{
				SqlCommand dbCommand10 = new SqlCommand();
				dbCommand10.Connection = database2;
				dbCommand10.CommandType = CommandType.Text;
				string dbCommandText = "";
				// Payments are summed across every active Payment row of the bill, with no
				// currency or date filter.
				dbCommandText = "SELECT Amount FROM Payment " + " WHERE Active = 'True' AND BillID = @BillID";
				dbCommand10.CommandText = string.Format(dbCommandText, this.Name);
				dbCommand10.Parameters.AddWithValue("@BillID", billID ?? "");

				database2.Open();

				reader = dbCommand10.ExecuteReader();
				if (reader.HasRows)
				{
					while (reader.Read())
					{
						tempDouble = System.Convert.ToDouble(reader["Amount"].ToString());
						paymentSum = tempDouble + paymentSum;
					}
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return errRet;
			}
			finally
			{
				database2.Close();
			}

			// Gross amount including reminder fees, the starting point for the balance figures.
			tempDouble = mergeFeeTotal + totalTotal;

            // Set every amount to be sent
			ret[7] = tempDouble - paymentSum - creditPaymentSum - creditVat;
			// ret[12] and ret[13] are the net and gross amounts after credits, including reminder
			// fees; ret[13] equals ret[7] before payments are taken off.
			ret[12] = mergeFeeSum + totalSum - creditPaymentSum;
			ret[13] = tempDouble - creditPaymentSum - creditVat;
			ret[14] = creditPaymentSum;
			ret[15] = creditVat;
			// ret[16] is the total credited including VAT, and ret[17] is the raw payment sum.
			ret[16] = creditVat + creditPaymentSum;
			ret[17] = paymentSum;

			return ret;
		}

		/// <summary>
		/// Clears the New flag on active search results under one of two modes set on the form:
		/// auto mode clears it on every opened result, and days mode clears it on results created
		/// before the cutoff. When neither mode is set, no query runs.
		/// </summary>
		private void SearchResultUnmarkNew()
		{
			SqlCommand database;
			SqlConnection database2;
			string dbCommandText;
			string dbWhereString;
            DateTime searchTime;
            DateTime? tempTime = null;
			Int32 rowsAffected;

			// Auto mode is checked first, so if both flags are set the age rule is ignored.
			if (boolUnmarkNewAuto == true)
			{
				dbWhereString = " AND Opened = 'True'";
			}
			else if (boolUnmarkNewDays == true)
			{
                searchTime = DateTime.Now;
                // With intUnmarkNewDays = 7, the cutoff is seven days before now and any result
                // created earlier than that loses its New flag.
                tempTime = searchTime.AddDays(-intUnmarkNewDays);
				dbWhereString = " AND DateCreated < @DateCreated";
			}
			else
			{
				return;
			}

			database2 = new SqlConnection();
			database2 = ConnectToDatabase(databaseConnection2);
			try
			{
				database = new SqlCommand();
				database.Connection = database2;
				database.CommandType = CommandType.Text;
				dbCommandText = "";
				dbCommandText = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + dbWhereString;
				database.CommandText = string.Format(dbCommandText, this.Name);
				// The parameter is added only in days mode, the only branch whose WHERE text
				// contains @DateCreated.
				if (tempTime.HasValue)
				{
					database.Parameters.AddWithValue("@DateCreated", tempTime.Value);
				}

				database2.Open();
				rowsAffected = database.ExecuteNonQuery();

			}
			catch (SqlException ex)
			{
				// Errors go to SqlExceptionError only; the method has no return value and the
				// affected row count is not used.
				SqlExceptionError(ex);
			}
			finally
			{
				database2.Close();
			}

		}

		/// <summary>
		/// Marks finalised active search results inactive once their search order's InactiveDays
		/// have passed since the result was created, and only for orders whose own Inactive flag is
		/// set. A result created 31 days ago on an order with InactiveDays 30 gets flagged; one
		/// created 29 days ago does not.
		/// </summary>
		private void SearchResultMarkInactive()
		{
			SqlConnection database2 = new SqlConnection();
			database2 = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlCommand database = new SqlCommand();
				database.Connection = database2;
				database.CommandType = CommandType.Text;
				string dbCommandText = "";
				DateTime currentTime = DateTime.Now;
				// The UPDATE ... FROM join lets one statement read InactiveDays from the owning
				// SearchOrderAgreement for each row; DATEADD compares on the server against the
				// client's current time passed as @CurrentTime.
				dbCommandText = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True' " + " FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @CurrentTime";
				database.CommandText = string.Format(dbCommandText, this.Name);
				database.Parameters.AddWithValue("@CurrentTime", currentTime);

				database2.Open();
				Int32 rowAffected = database.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return;
			}
			finally
			{
				database2.Close();
			}
		}

		/// <summary>
		/// Sums every CustomerTransaction Amount for the customer in the given currency, so amounts
		/// in other currencies never mix in. A null ID or currency is sent as an empty string, and
		/// both no matching rows and a database error return 0.
		/// </summary>
		private double GetCustomerTransactionBalance(string customerID, string currency)
		{
			string dbCommandText;
			SqlCommand database;
			SqlConnection database2;
			SqlDataReader reader;
			double returnValue = 0;

			database2 = new SqlConnection();
			database2 = ConnectToDatabase(databaseConnection2);

			try
			{
				database = new SqlCommand();
				database.Connection = database2;
				database.CommandType = CommandType.Text;
				dbCommandText = "";
				dbCommandText = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
				database.CommandText = string.Format(dbCommandText, this.Name);
				database.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				database.Parameters.AddWithValue("@Currency", currency ?? "");

				database2.Open();
				reader = database.ExecuteReader();
				if (reader.HasRows)
				{
					while (reader.Read())
					{
						returnValue = System.Convert.ToDouble(reader["Amount"].ToString()) + returnValue;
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
				database2.Close();
			}
			return returnValue;
		}

		/// <summary>
		/// Agreement, service and fee posts draw from one shared numbering: the highest value
		/// GetLatestValue returns for the three tables plus one. Latest numbers 120, 135 and 98
		/// give "136".
		/// </summary>
		private string GetNewPostNumber()
		{
			long number, number2, number3;
			// The result of each lookup must convert to a long; Convert.ToInt64 throws on text
			// that is not a whole number.
			number = System.Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
			number3 = System.Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
			number2 = System.Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));

			if (number3 > number)
			{
				number = number3;
			}

			if (number2 > number)
			{
				number = number2;
			}

			number = number + 1;

			return number.ToString();
		}
	}
}
