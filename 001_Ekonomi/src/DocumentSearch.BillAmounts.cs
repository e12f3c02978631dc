/*
 * Computes bill totals and maintains search results for the document search form, each through a
 * short-lived SQL Server connection opened from databaseConnection2. GetBillAmountArray runs up to
 * ten parameterised queries in a fixed order. It sums posts, reminder fees, credits and payments
 * into a 19-slot array and returns early once the slot group named by its type argument is filled.
 * Two update methods flag search results as no longer new or as inactive, a balance helper sums a
 * customer's transactions in one currency, and a numbering helper picks the next post number
 * shared by agreement, service and fee posts. Each method here that runs SQL reports a
 * SqlException through SqlExceptionError instead of rethrowing it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace Ekonomi
{
	public partial class DocumentSearch : Form
	{
		/// <summary>
		/// Returns a 19-slot array of figures for billID, and type picks how far the computation
		/// goes. Slots 1, 2, 3 and 8 hold VAT, net, gross and post count. Slots 10 and 11 hold net
		/// and gross with reminder fees, and 18 holds the reminder gross. Slots 4, 5, 6 and 9 hold
		/// VAT, net, gross and post count after credits. Slot 7 is the outstanding amount, 12 and
		/// 13 are net and gross with reminders after credits, 14 to 16 are credit net, VAT and
		/// total, and 17 is paid. Slot 0 is never written.
		/// </summary>
		private double[] GetBillAmountArray(string billID, short type)
		{
			// Running sums shared by all queries: net, gross, vat and postCount grow in the first
			// three queries, while the credit and paid sums are filled only after the early-return
			// checks.
			double net = 0.0;
			double gross = 0.0;
			double vat = 0.0;
			double postCount = 0.0;
			double remindNet = 0.0;
			double remindGross = 0.0;
			double creditNet = 0.0;
			double creditVat = 0.0;
			double paid = 0.0;
			// All slots start at zero, so a type that returns early leaves every later group at
			// zero; type 3, for example, returns with slots 4 to 7 and 9 to 18 still zero.
			double[] amounts = new double[19];
			int index = 0;
			int lastIndex = 18;
			if (0 <= lastIndex)
			{
				do
				{
					amounts[index] = 0.0;
					index++;
				}
				while (index <= lastIndex);
			}
			// Returned on any SqlException, so a caller cannot tell a database error from a bill
			// with no active posts or payments.
			double[] emptyAmounts = new double[19];
			int emptyIndex = 0;
			int lastEmptyIndex = 18;
			if (0 <= lastEmptyIndex)
			{
				do
				{
					emptyAmounts[emptyIndex] = 0.0;
					emptyIndex++;
				}
				while (emptyIndex <= lastEmptyIndex);
			}
			// A null billID is sent as an empty-string parameter rather than as DBNull.
			string billIDValue = billID ?? "";
			// One connection object serves every query: each block opens it and closes it before
			// the next block, because opening an SqlConnection that is already open throws.
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand();
					sqlCommand.Connection = sqlConnection;
					sqlCommand.CommandType = CommandType.Text;
					string text = "";
					text = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
					// The query text has no format placeholders, so string.Format returns it
					// unchanged; the bill ID enters only through the parameter.
					sqlCommand.CommandText = string.Format(text, this.Name);
					sqlCommand.Parameters.AddWithValue("@BillID", billIDValue);
					sqlConnection.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						while (sqlDataReader.Read())
						{
							// Agreement posts get their line price from CalculateAgreementPrice,
							// which is fed the price, amount, discount and billing interval
							// values.
							double price = this.CalculateAgreementPrice(Conversions.ToDouble(sqlDataReader["Price"].ToString()), Conversions.ToDouble(sqlDataReader["Amount"].ToString()), Conversions.ToDouble(sqlDataReader["Discount"].ToString()), Conversions.ToDouble(sqlDataReader["BillIntervall"].ToString()), Conversions.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
							net = net + price;
							// VatPercent is a percentage: a price of 100 at 25 adds 125 to gross
							// and 25 to vat.
							gross = (Conversions.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * price + gross;
							vat = Conversions.ToDouble(sqlDataReader["VatPercent"].ToString()) * price / 100.0 + vat;
							// Each active post counts once, whatever its amount.
							postCount = postCount + 1.0;
						}
					}
				}
				catch (SqlException ex)
				{
					// Any SqlException ends the whole computation with all-zero slots. Exceptions
					// of other types, such as a failed string-to-number conversion, are not caught
					// here and pass to the caller after the finally block closes the connection.
					ProjectData.SetProjectError(ex);
					this.SqlExceptionError(ex);
					ProjectData.ClearProjectError();
					return emptyAmounts;
				}
				sqlConnection.Close();
				try
				{
					SqlCommand sqlCommand2 = new SqlCommand();
					sqlCommand2.Connection = sqlConnection;
					sqlCommand2.CommandType = CommandType.Text;
					string text2 = "";
					text2 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
					sqlCommand2.CommandText = string.Format(text2, this.Name);
					sqlCommand2.Parameters.AddWithValue("@BillID", billIDValue);
					sqlConnection.Open();
					SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
					if (sqlDataReader2.HasRows)
					{
						while (sqlDataReader2.Read())
						{
							// Service posts are priced as price times amount, minus the discount
							// percent: price 50, amount 4 and discount 10 give a total of 200 and
							// a net of 180.
							double total = Conversions.ToDouble(sqlDataReader2["Price"].ToString()) * Conversions.ToDouble(sqlDataReader2["Amount"].ToString());
							double price = (100.0 - Conversions.ToDouble(sqlDataReader2["Discount"].ToString())) / 100.0 * total;
							net = net + price;
							gross = (Conversions.ToDouble(sqlDataReader2["VatPercent"].ToString()) + 100.0) / 100.0 * price + gross;
							vat = Conversions.ToDouble(sqlDataReader2["VatPercent"].ToString()) * price / 100.0 + vat;
							postCount = postCount + 1.0;
						}
					}
				}
				catch (SqlException ex3)
				{
					ProjectData.SetProjectError(ex3);
					this.SqlExceptionError(ex3);
					ProjectData.ClearProjectError();
					return emptyAmounts;
				}
				sqlConnection.Close();
				try
				{
					SqlCommand sqlCommand3 = new SqlCommand();
					sqlCommand3.Connection = sqlConnection;
					sqlCommand3.CommandType = CommandType.Text;
					string text3 = "";
					text3 = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
					sqlCommand3.CommandText = string.Format(text3, this.Name);
					sqlCommand3.Parameters.AddWithValue("@BillID", billIDValue);
					sqlConnection.Open();
					SqlDataReader sqlDataReader3 = sqlCommand3.ExecuteReader();
					if (sqlDataReader3.HasRows)
					{
						while (sqlDataReader3.Read())
						{
							// Fee posts carry no amount or discount, so the price is used as it
							// stands.
							double price = Conversions.ToDouble(sqlDataReader3["Price"].ToString());
							net = net + price;
							gross = (Conversions.ToDouble(sqlDataReader3["VatPercent"].ToString()) + 100.0) / 100.0 * price + gross;
							vat = Conversions.ToDouble(sqlDataReader3["VatPercent"].ToString()) * price / 100.0 + vat;
							postCount = postCount + 1.0;
						}
					}
				}
				catch (SqlException ex5)
				{
					ProjectData.SetProjectError(ex5);
					this.SqlExceptionError(ex5);
					ProjectData.ClearProjectError();
					return emptyAmounts;
				}
				sqlConnection.Close();
				// First group: totals of the bill's own active agreement, service and fee posts,
				// before reminders and credits.
				amounts[1] = vat;
				amounts[2] = net;
				amounts[3] = gross;
				amounts[8] = postCount;
				// Types 1, 2, 3 and 8 need nothing more, so the remaining queries are skipped.
				if (type == 1 || type == 2 || type == 3 || type == 8)
				{
					return amounts;
				}
				try
				{
					SqlCommand sqlCommand4 = new SqlCommand();
					sqlCommand4.Connection = sqlConnection;
					sqlCommand4.CommandType = CommandType.Text;
					string text4 = "";
					// Reminder fees are FeePost rows tied to a reminder of this bill, counted only
					// when the reminder is active, billed and not terminated. They feed remindNet
					// and remindGross but not vat or postCount.
					text4 = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
					sqlCommand4.CommandText = string.Format(text4, this.Name);
					sqlCommand4.Parameters.AddWithValue("@BillID", billIDValue);
					sqlConnection.Open();
					SqlDataReader sqlDataReader4 = sqlCommand4.ExecuteReader();
					if (sqlDataReader4.HasRows)
					{
						while (sqlDataReader4.Read())
						{
							double price = Conversions.ToDouble(sqlDataReader4["Price"].ToString());
							remindNet = remindNet + price;
							remindGross = (Conversions.ToDouble(sqlDataReader4["VatPercent"].ToString()) + 100.0) / 100.0 * price + remindGross;
						}
					}
				}
				catch (SqlException ex7)
				{
					ProjectData.SetProjectError(ex7);
					this.SqlExceptionError(ex7);
					ProjectData.ClearProjectError();
					return emptyAmounts;
				}
				sqlConnection.Close();
				// A net of 1000 with reminder fees of 60 gives slot 10 = 1060; slot 18 holds only
				// the reminder gross.
				amounts[10] = remindNet + net;
				amounts[11] = remindGross + gross;
				amounts[18] = remindGross;
				if (type == 10 || type == 11 || type == 18)
				{
					return amounts;
				}
				try
				{
					SqlCommand sqlCommand5 = new SqlCommand();
					sqlCommand5.Connection = sqlConnection;
					sqlCommand5.CommandType = CommandType.Text;
					string text5 = "";
					// Credited agreement posts are reached through CreditAgreementPost and priced
					// like the originals, but they count only when the credit bill is active and
					// not terminated. Credits sum only net and VAT, and the credited gross is
					// later built as net plus VAT.
					text5 = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
					sqlCommand5.CommandText = string.Format(text5, this.Name);
					sqlCommand5.Parameters.AddWithValue("@BillID", billIDValue);
					sqlConnection.Open();
					SqlDataReader sqlDataReader5 = sqlCommand5.ExecuteReader();
					if (sqlDataReader5.HasRows)
					{
						while (sqlDataReader5.Read())
						{
							double price = this.CalculateAgreementPrice(Conversions.ToDouble(sqlDataReader5["Price"].ToString()), Conversions.ToDouble(sqlDataReader5["Amount"].ToString()), Conversions.ToDouble(sqlDataReader5["Discount"].ToString()), Conversions.ToDouble(sqlDataReader5["BillIntervall"].ToString()), Conversions.ToDouble(sqlDataReader5["BillIntervallDays"].ToString()));
							creditNet = creditNet + price;
							creditVat = Conversions.ToDouble(sqlDataReader5["VatPercent"].ToString()) * price / 100.0 + creditVat;
							// Each credited post removes one from postCount, so slot 9 counts the
							// posts that are not credited.
							postCount = postCount - 1.0;
						}
					}
				}
				catch (SqlException ex9)
				{
					ProjectData.SetProjectError(ex9);
					this.SqlExceptionError(ex9);
					ProjectData.ClearProjectError();
					return emptyAmounts;
				}
				sqlConnection.Close();
				try
				{
					SqlCommand sqlCommand6 = new SqlCommand();
					sqlCommand6.Connection = sqlConnection;
					sqlCommand6.CommandType = CommandType.Text;
					string text6 = "";
					text6 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
					sqlCommand6.CommandText = string.Format(text6, this.Name);
					sqlCommand6.Parameters.AddWithValue("@BillID", billIDValue);
					sqlConnection.Open();
					SqlDataReader sqlDataReader6 = sqlCommand6.ExecuteReader();
					if (sqlDataReader6.HasRows)
					{
						while (sqlDataReader6.Read())
						{
							double total = Conversions.ToDouble(sqlDataReader6["Price"].ToString()) * Conversions.ToDouble(sqlDataReader6["Amount"].ToString());
							double price = (100.0 - Conversions.ToDouble(sqlDataReader6["Discount"].ToString())) / 100.0 * total;
							creditNet = creditNet + price;
							creditVat = Conversions.ToDouble(sqlDataReader6["VatPercent"].ToString()) * price / 100.0 + creditVat;
							postCount = postCount - 1.0;
						}
					}
				}
				catch (SqlException ex11)
				{
					ProjectData.SetProjectError(ex11);
					this.SqlExceptionError(ex11);
					ProjectData.ClearProjectError();
					return emptyAmounts;
				}
				sqlConnection.Close();
				try
				{
					SqlCommand sqlCommand7 = new SqlCommand();
					sqlCommand7.Connection = sqlConnection;
					sqlCommand7.CommandType = CommandType.Text;
					string text7 = "";
					text7 = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
					sqlCommand7.CommandText = string.Format(text7, this.Name);
					sqlCommand7.Parameters.AddWithValue("@BillID", billIDValue);
					sqlConnection.Open();
					SqlDataReader sqlDataReader7 = sqlCommand7.ExecuteReader();
					if (sqlDataReader7.HasRows)
					{
						while (sqlDataReader7.Read())
						{
							double price = Conversions.ToDouble(sqlDataReader7["Price"].ToString());
							creditNet = creditNet + price;
							creditVat = Conversions.ToDouble(sqlDataReader7["VatPercent"].ToString()) * price / 100.0 + creditVat;
							postCount = postCount - 1.0;
						}
					}
				}
				catch (SqlException ex13)
				{
					ProjectData.SetProjectError(ex13);
					this.SqlExceptionError(ex13);
					ProjectData.ClearProjectError();
					return emptyAmounts;
				}
				sqlConnection.Close();
				try
				{
					SqlCommand sqlCommand8 = new SqlCommand();
					sqlCommand8.Connection = sqlConnection;
					sqlCommand8.CommandType = CommandType.Text;
					string text8 = "";
					// Free-standing credit lines: unlike the other credit queries, the Vat column
					// is added as an amount rather than as a percentage of Price, and these rows
					// leave postCount unchanged.
					text8 = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
					sqlCommand8.CommandText = string.Format(text8, this.Name);
					sqlCommand8.Parameters.AddWithValue("@BillID", billIDValue);
					sqlConnection.Open();
					SqlDataReader sqlDataReader8 = sqlCommand8.ExecuteReader();
					if (sqlDataReader8.HasRows)
					{
						while (sqlDataReader8.Read())
						{
							double price = Conversions.ToDouble(sqlDataReader8["Price"].ToString());
							creditNet = creditNet + price;
							creditVat = Conversions.ToDouble(sqlDataReader8["Vat"].ToString()) + creditVat;
						}
					}
				}
				catch (SqlException ex15)
				{
					ProjectData.SetProjectError(ex15);
					this.SqlExceptionError(ex15);
					ProjectData.ClearProjectError();
					return emptyAmounts;
				}
				sqlConnection.Close();
				// Gross 1250, vat 250, credit net 200 and credit VAT 50 give slot 4 = 200, slot 5
				// = 1050 - 200... trace: net 1000 gives slot 5 = 800 and slot 6 = 1250 - 200 - 50
				// = 1000. Reminder fees are not part of this group.
				amounts[4] = vat - creditVat;
				amounts[5] = net - creditNet;
				amounts[6] = gross - creditNet - creditVat;
				amounts[9] = postCount;
				// Types 4, 5, 6 and 9 stop here, before credited reminder fees and payments are
				// read.
				if (type == 4 || type == 5 || type == 6 || type == 9)
				{
					return amounts;
				}
				try
				{
					SqlCommand sqlCommand9 = new SqlCommand();
					sqlCommand9.Connection = sqlConnection;
					sqlCommand9.CommandType = CommandType.Text;
					string text9 = "";
					// Credited reminder fees are added only after slots 4 to 6 are set. This keeps
					// those slots free of reminder effects while slots 7 and 12 to 16 include
					// them. Like the reminder-fee query, only active, billed reminders that
					// are not terminated count.
					text9 = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
					sqlCommand9.CommandText = string.Format(text9, this.Name);
					sqlCommand9.Parameters.AddWithValue("@BillID", billIDValue);
					sqlConnection.Open();
					SqlDataReader sqlDataReader9 = sqlCommand9.ExecuteReader();
					if (sqlDataReader9.HasRows)
					{
						while (sqlDataReader9.Read())
						{
							double price = Conversions.ToDouble(sqlDataReader9["Price"].ToString());
							creditNet = creditNet + price;
							creditVat = Conversions.ToDouble(sqlDataReader9["VatPercent"].ToString()) * price / 100.0 + creditVat;
							postCount = postCount - 1.0;
						}
					}
				}
				catch (SqlException ex17)
				{
					ProjectData.SetProjectError(ex17);
					this.SqlExceptionError(ex17);
					ProjectData.ClearProjectError();
					return emptyAmounts;
				}
				sqlConnection.Close();
				try
				{
					SqlCommand sqlCommand10 = new SqlCommand();
					sqlCommand10.Connection = sqlConnection;
					sqlCommand10.CommandType = CommandType.Text;
					string text10 = "";
					// All active payments on the bill are summed into paid, whatever their sign.
					text10 = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
					sqlCommand10.CommandText = string.Format(text10, this.Name);
					sqlCommand10.Parameters.AddWithValue("@BillID", billIDValue);
					sqlConnection.Open();
					SqlDataReader sqlDataReader10 = sqlCommand10.ExecuteReader();
					if (sqlDataReader10.HasRows)
					{
						while (sqlDataReader10.Read())
						{
							paid = Conversions.ToDouble(sqlDataReader10["Amount"].ToString()) + paid;
						}
					}
				}
				catch (SqlException ex19)
				{
					ProjectData.SetProjectError(ex19);
					this.SqlExceptionError(ex19);
					ProjectData.ClearProjectError();
					return emptyAmounts;
				}
				sqlConnection.Close();
				double totalGross = remindGross + gross;
				// Outstanding amount: gross with reminder fees, minus payments and the full credit
				// of net plus VAT. Gross 1250, reminder gross 75, paid 500 and credits of 200 net
				// and 50 VAT give 1325 - 500 - 250 = 575.
				amounts[7] = totalGross - paid - creditNet - creditVat;
				amounts[12] = remindNet + net - creditNet;
				amounts[13] = totalGross - creditNet - creditVat;
				amounts[14] = creditNet;
				amounts[15] = creditVat;
				amounts[16] = creditVat + creditNet;
				amounts[17] = paid;
				// Any other type, including 0, 7 and 12 to 17, gets every slot filled.
				return amounts;
			}
			finally
			{
				// Runs on every exit from the try block, including the early returns and the
				// SqlException returns, so each of those paths closes the connection.
				sqlConnection.Close();
			}
		}

		/// <summary>
		/// Clears the New flag on active search results in one of two modes. The automatic mode
		/// clears only opened results. The day mode clears results created before now minus
		/// intUnmarkNewDays. If neither setting is on, nothing is updated.
		/// </summary>
		private void SearchResultUnmarkNew()
		{
			string text;
			DateTime dateLimit = DateTime.MinValue;
			bool useDateLimit = false;
			// The automatic mode wins when both settings are on, and the day count is then
			// ignored.
			if (this.boolUnmarkNewAuto == true)
			{
				text = " AND Opened = 'True'";
			}
			else
			{
				if (this.boolUnmarkNewDays != true)
				{
					return;
				}
				DateTime d = DateTime.Now;
				// The cutoff is intUnmarkNewDays days before now, so only results created
				// before that moment are cleared.
				dateLimit = d.AddDays(-(double)this.intUnmarkNewDays);
				useDateLimit = true;
				text = " AND DateCreated < @DateLimit";
			}
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string text2 = "";
				// The mode's condition is appended to the WHERE clause, and only rows with Active
				// set are touched.
				text2 = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + text;
				sqlCommand.CommandText = string.Format(text2, this.Name);
				// Only the day mode's text contains @DateLimit, so the parameter is added only in
				// that mode.
				if (useDateLimit)
				{
					sqlCommand.Parameters.AddWithValue("@DateLimit", dateLimit);
				}
				sqlConnection2.Open();
				// The count of updated rows is not used; SQL errors are reported and swallowed
				// below, so callers see no failure.
				int num2 = sqlCommand.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				ProjectData.SetProjectError(ex);
				SqlException ex2 = ex;
				this.SqlExceptionError(ex2);
				ProjectData.ClearProjectError();
			}
			finally
			{
				sqlConnection2.Close();
			}
		}

		/// <summary>
		/// Flags active, finalised search results as Inactive once their search agreement has
		/// Inactive set and InactiveDays days have passed since the result was created. A result
		/// under an agreement with InactiveDays 30 turns inactive on the first run more than 30
		/// days after its creation.
		/// </summary>
		private void SearchResultMarkInactive()
		{
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string str = "";
				DateTime d = DateTime.Now;
				str = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";
				sqlCommand.CommandText = string.Format(str, this.Name);
				// The current time comes from the client clock and is passed as a parameter, so
				// the age test uses the application's time rather than the server's.
				sqlCommand.Parameters.AddWithValue("@Now", d);
				sqlConnection2.Open();
				int num = sqlCommand.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				ProjectData.SetProjectError(ex);
				SqlException ex2 = ex;
				this.SqlExceptionError(ex2);
				ProjectData.ClearProjectError();
			}
			finally
			{
				sqlConnection2.Close();
			}
		}

		/// <summary>
		/// Sums every CustomerTransaction Amount for the customer in the given currency. No rows
		/// give 0, and so does a SqlException once it is reported, so a zero balance and a failure
		/// look the same. Null arguments are sent as empty strings.
		/// </summary>
		private double GetCustomerTransactionBalance(string customerID, string currency)
		{
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			double result;
			try
			{
				double number = 0.0;
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string text = "";
				text = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
				sqlCommand.CommandText = string.Format(text, this.Name);
				sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						number = Conversions.ToDouble(sqlDataReader["Amount"].ToString()) + number;
					}
				}
				result = number;
			}
			catch (SqlException ex)
			{
				ProjectData.SetProjectError(ex);
				SqlException ex2 = ex;
				this.SqlExceptionError(ex2);
				result = 0.0;
				ProjectData.ClearProjectError();
			}
			finally
			{
				sqlConnection2.Close();
			}
			return result;
		}

		/// <summary>
		/// Picks the next post number shared across agreement, service and fee posts as the largest
		/// of the three latest Number values plus one. Latest numbers of 120, 95 and 130 give 131.
		/// </summary>
		private string GetNewPostNumber()
		{
			long num = Conversions.ToLong(this.GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
			long num2 = Conversions.ToLong(this.GetLatestValue("ServicePost", "Number", "ServicePostID", false));
			long num3 = Conversions.ToLong(this.GetLatestValue("FeePost", "Number", "FeePostID", false));
			long num4 = num;
			if (num2 > num)
			{
				num4 = num2;
			}
			if (num3 > num4)
			{
				num4 = num3;
			}
			long num5 = num4 + 1L;
			return num5.ToString();
		}
	}
}
