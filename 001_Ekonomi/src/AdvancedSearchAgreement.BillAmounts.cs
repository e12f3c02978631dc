/*
 * Computes money totals for one bill and updates flags on search results, each step through a SQL
 * Server connection opened from databaseConnection2 via ConnectToDatabase. GetBillAmountArray
 * works in stages. It first sums the bill's agreement, service and fee posts, then adds billed
 * reminder fees, then credit-bill credits, then credited reminder fees and payments. It writes
 * into a 19-slot array and returns as soon as the group of slots holding the requested type is
 * filled. The two search-result methods each run one UPDATE that clears New or sets Inactive on
 * SearchOrderAgreementResult rows. GetCustomerTransactionBalance sums a customer's transactions in
 * one currency, and GetNewPostNumber returns the next number after the highest one found across
 * the three post tables.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data;
using System.Drawing.Drawing2D;
using System.Web;

using System.Data.SqlClient;
using ZXing;
using ZXing.QrCode;

namespace Ekonomi {
	public partial class AdvancedSearchAgreement : Form {
		#region Variables
		#endregion
		#region Functions
		/// <summary>
		/// Returns a 19-element array of bill figures; type only decides how far the work goes, not
		/// how each slot is computed. Slots 1, 2, 3 and 8 come from the bill's own posts; 10, 11
		/// and 18 follow after billed reminder fees; 4, 5, 6 and 9 follow after credits; 7 and 12
		/// to 17 come last. Slot 0 is never written, and any type outside those lists, including 0,
		/// runs all ten queries. Any SqlException returns the all-zero amountLIST, never partial
		/// figures.
		/// </summary>
		private double[] GetBillAmountArray(string billID, Int16 type) {
			SqlConnection Conn = new SqlConnection();
			SqlCommand SQLcmd;
			SqlDataReader queryReader;
			String query;

			double[] returnVALUE = new double[19];
			double amount, newAmount, vatAmount, totalAmount;
			// start* values accumulate the bill's own posts and end* values accumulate what credit
			// bills take back; both feed the final subtractions.
			double startAmount = 0, startVatAmount = 0, startTotalAmount = 0, endAmount = 0, endVatAmount = 0;
			double amountCrediting = 0, amountCreditingVAT = 0, tempVAT, payedAmount = 0;
			
			double[] amountLIST = new double[19];
			int i;
			double numberOfLines = 0;

			for (i = 0; i < returnVALUE.Length; i++) returnVALUE[i] = 0;

			// Get the posts on bill
			for (i = 0; i < amountLIST.Length; i++) amountLIST[i] = 0;
			// One connection object serves every query: each finally block closes it before the
			// next Open, and closing it also ends the reader left open on it.
			Conn = ConnectToDatabase(databaseConnection2);
			try {
				SQLcmd = new SqlCommand();
				SQLcmd.Connection = Conn;
				SQLcmd.CommandType = CommandType.Text;

				query = "";
				query = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
				// The text has no {0} placeholder, so String.Format leaves it unchanged; the bill
				// id travels only as @BillID, and a null billID becomes DBNull, which matches no
				// rows.
				SQLcmd.CommandText = String.Format(query, Name);
				SQLcmd.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				Conn.Open();
				queryReader = SQLcmd.ExecuteReader();
				if (queryReader.HasRows) {
					while (queryReader.Read()) {
						Int16 days = Convert.ToInt16(queryReader["BillIntervallDays"].ToString());
						// The agreement post's net amount comes from CalculateAgreementPrice using
						// price, quantity, discount and both billing-interval fields; VAT is
						// applied afterwards here.
						amount = CalculateAgreementPrice(Convert.ToDouble(queryReader["Price"].ToString()), Convert.ToDouble(queryReader["Amount"].ToString()), Convert.ToDouble(queryReader["Discount"].ToString()), Convert.ToDouble(queryReader["BillIntervall"].ToString()), Convert.ToDouble(queryReader["BillIntervallDays"].ToString()));
						
						startAmount = startAmount + amount;
						// startVatAmount collects the gross (net plus VAT) and startTotalAmount
						// only the VAT part: a net 100 at 25 percent adds 125 and 25 respectively.
						startVatAmount = ((Convert.ToDouble(queryReader["VatPercent"].ToString()) + 100) / 100) * amount + startVatAmount;
						startTotalAmount = Convert.ToDouble(queryReader["VatPercent"].ToString()) * amount / 100 + startTotalAmount;
						numberOfLines = numberOfLines + 1;
					}
				}
			}
			catch (SqlException SQLexc) {
				SqlExceptionError(SQLexc);
				return amountLIST;
			}
			finally {
				Conn.Close();
			}

			try {
				SQLcmd = new SqlCommand();
				SQLcmd.Connection = Conn;
				SQLcmd.CommandType = CommandType.Text;

				query = "";
				query = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
				SQLcmd.CommandText = String.Format(query, Name);
				SQLcmd.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				Conn.Open();
				queryReader = SQLcmd.ExecuteReader();
				if (queryReader.HasRows) {
					while (queryReader.Read()) {
						// Service net is price times quantity less the discount percent: price 50,
						// quantity 2, discount 10 gives 100 × 0.9 = 90, adding 112.5 gross and
						// 22.5 VAT at 25 percent.
						newAmount = Convert.ToDouble(queryReader["Price"].ToString()) * Convert.ToDouble(queryReader["Amount"].ToString());
						amount = ((100 - Convert.ToDouble(queryReader["Discount"].ToString())) / 100) * newAmount;
						startAmount = startAmount + amount;
						startVatAmount = ((Convert.ToDouble(queryReader["VatPercent"].ToString()) + 100) / 100) * amount + startVatAmount;
						startTotalAmount = Convert.ToDouble(queryReader["VatPercent"].ToString()) * amount / 100 + startTotalAmount;
						numberOfLines = numberOfLines + 1;
					}
				}
			}
			catch (SqlException SQLexc) {
				SqlExceptionError(SQLexc);
				return amountLIST;
			}
			finally {
				Conn.Close();
			}
			
			try {
				SQLcmd = new SqlCommand();
				SQLcmd.Connection = Conn;
				SQLcmd.CommandType = CommandType.Text;

				query = "";
				query = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
				SQLcmd.CommandText = String.Format(query, Name);
				SQLcmd.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				Conn.Open();
				queryReader = SQLcmd.ExecuteReader();
				if (queryReader.HasRows) {
					while (queryReader.Read()) {
						// Fee posts carry no quantity or discount, so the price itself is the net
						// amount.
						amount = Convert.ToDouble(queryReader["Price"].ToString());
						startAmount = startAmount + amount;
						startVatAmount = ((Convert.ToDouble(queryReader["VatPercent"].ToString()) + 100) / 100) * amount + startVatAmount;
						startTotalAmount = Convert.ToDouble(queryReader["VatPercent"].ToString()) * amount / 100 + startTotalAmount;
						numberOfLines = numberOfLines + 1;
					}
				}
			}
			catch (SqlException SQLexc) {
				SqlExceptionError(SQLexc);
				return amountLIST;
			}
			finally {
				Conn.Close();
			}

			// Slot 1 is the VAT, 2 the net, 3 the gross and 8 the number of agreement, service and
			// fee lines.
			returnVALUE[1] = startTotalAmount;
			returnVALUE[2] = startAmount;
			returnVALUE[3] = startVatAmount;
			returnVALUE[8] = numberOfLines;

			// Returning here skips the seven remaining queries for callers that only need these
			// slots.
			switch (type) {
				case 1: case 2: case 3: case 8:
					return returnVALUE;
			}

			// Get the billed reminder fee posts on bill
			try {
				SQLcmd = new SqlCommand();
				SQLcmd.Connection = Conn;
				SQLcmd.CommandType = CommandType.Text;

				query = "";
				// Only fees tied to a reminder that is active, billed and not terminated count;
				// they raise the bill's totals but not its line count.
				query = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
				SQLcmd.CommandText = String.Format(query, Name);
				SQLcmd.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				Conn.Open();
				queryReader = SQLcmd.ExecuteReader();
				if (queryReader.HasRows) {
					while (queryReader.Read()) {
						amount = Convert.ToDouble(queryReader["Price"].ToString());
						amountCrediting = amountCrediting + amount;
						amountCreditingVAT = ((Convert.ToDouble(queryReader["VatPercent"].ToString()) + 100) / 100) * amount + amountCreditingVAT;
					}
				}
			}
			catch (SqlException SQLexc) {
				SqlExceptionError(SQLexc);
				return amountLIST;
			}
			finally {
				Conn.Close();
			}

			// Slots 10 and 11 are net and gross including reminder fees, while 18 is the reminder
			// fees' gross alone.
			returnVALUE[10] = amountCrediting + startAmount;
			returnVALUE[11] = amountCreditingVAT + startVatAmount;
			returnVALUE[18] = amountCreditingVAT;

			switch (type) {
				case 10: case 11: case 18:
					return returnVALUE;
			}

			// Get the credit posts on customer credit bill
			try {
				SQLcmd = new SqlCommand();
				SQLcmd.Connection = Conn;
				SQLcmd.CommandType = CommandType.Text;

				query = "";
				// Credited agreement posts are reached through active, non-terminated credit
				// bills; a post linked from two such credit bills appears in two rows and is
				// subtracted twice.
				query = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
				SQLcmd.CommandText = String.Format(query, Name);
				SQLcmd.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				Conn.Open();
				queryReader = SQLcmd.ExecuteReader();
				if (queryReader.HasRows) {
					while (queryReader.Read()) {
						Int16 days = Convert.ToInt16(queryReader["BillIntervallDays"].ToString());

						amount = CalculateAgreementPrice(Convert.ToDouble(queryReader["Price"].ToString()), Convert.ToDouble(queryReader["Amount"].ToString()), Convert.ToDouble(queryReader["Discount"].ToString()), Convert.ToDouble(queryReader["BillIntervall"].ToString()), Convert.ToDouble(queryReader["BillIntervallDays"].ToString()));
						endAmount = endAmount + amount;

						// Unlike startVatAmount, endVatAmount collects only the VAT part, and each
						// credited post lowers numberOfLines by one.
						endVatAmount = (Convert.ToDouble(queryReader["VatPercent"].ToString()) * amount) / 100 + endVatAmount;
						numberOfLines = numberOfLines - 1;
					}
				}
			}
			catch (SqlException SQLexc) {
				SqlExceptionError(SQLexc);
				return amountLIST;
			}
			finally {
				Conn.Close();
			}

			try {
				SQLcmd = new SqlCommand();
				SQLcmd.Connection = Conn;
				SQLcmd.CommandType = CommandType.Text;

				query = "";
				query = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
				SQLcmd.CommandText = String.Format(query, Name);
				SQLcmd.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				Conn.Open();
				queryReader = SQLcmd.ExecuteReader();
				if (queryReader.HasRows) {
					while (queryReader.Read()) {
						newAmount = Convert.ToDouble(queryReader["Price"].ToString()) * Convert.ToDouble(queryReader["Amount"].ToString());
						amount = ((100 - Convert.ToDouble(queryReader["Discount"].ToString())) / 100) * newAmount;
						endAmount = endAmount + amount;

						endVatAmount = (Convert.ToDouble(queryReader["VatPercent"].ToString()) * amount) / 100 + endVatAmount;
						numberOfLines = numberOfLines - 1;
					}
				}
			}
			catch (SqlException SQLexc) {
				SqlExceptionError(SQLexc);
				return amountLIST;
			}
			finally {
				Conn.Close();
			}

			try {
				SQLcmd = new SqlCommand();
				SQLcmd.Connection = Conn;
				SQLcmd.CommandType = CommandType.Text;

				query = "";
				query = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
				SQLcmd.CommandText = String.Format(query, Name);
				SQLcmd.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				Conn.Open();
				queryReader = SQLcmd.ExecuteReader();
				if (queryReader.HasRows) {
					while (queryReader.Read()) {
						amount = Convert.ToDouble(queryReader["Price"].ToString());
						endAmount = endAmount + amount;

						endVatAmount = (Convert.ToDouble(queryReader["VatPercent"].ToString()) * amount) / 100 + endVatAmount;
						numberOfLines = numberOfLines - 1;
					}
				}
			}
			catch (SqlException SQLexc) {
				SqlExceptionError(SQLexc);
				return amountLIST;
			}
			finally {
				Conn.Close();
			}

			try {
				SQLcmd = new SqlCommand();
				SQLcmd.Connection = Conn;
				SQLcmd.CommandType = CommandType.Text;

				query = "";
				// CreditBillPost rows hold a finished VAT amount in Vat rather than a percentage,
				// so it is added as is, and these lines leave the line count unchanged.
				query = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
				
				SQLcmd.CommandText = String.Format(query, Name);
				SQLcmd.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				Conn.Open();
				queryReader = SQLcmd.ExecuteReader();
				if (queryReader.HasRows) {
					while (queryReader.Read()) {
						amount = Convert.ToDouble(queryReader["Price"].ToString());
						endAmount = endAmount + amount;

						endVatAmount = Convert.ToDouble(queryReader["Vat"].ToString()) + endVatAmount;
					}
				}
			}
			catch (SqlException SQLexc) {
				SqlExceptionError(SQLexc);
				return amountLIST;
			}
			finally {
				Conn.Close();
			}

			// Slot 4 is the VAT left after credits, 5 the net left and 6 the gross left; gross 125
			// with a credit of 40 net and 10 VAT leaves 75.
			returnVALUE[4] = startTotalAmount - endVatAmount;
			returnVALUE[5] = startAmount - endAmount;
			returnVALUE[6] = startVatAmount - endAmount - endVatAmount;
			returnVALUE[9] = numberOfLines;

			// Types 4, 5, 6 and 9 stop here, so their figures exclude credited reminder fees.
			switch (type) {
				case 4: case 5: case 6: case 9:
					return returnVALUE;
			}

			// Get the credited reminder fee posts on customer credit bill
			try {
				SQLcmd = new SqlCommand();
				SQLcmd.Connection = Conn;
				SQLcmd.CommandType = CommandType.Text;

				query = "";
				// Credited reminder fees join endAmount and endVatAmount only after slots 4, 5, 6
				// and 9 were stored, so they show up in slots 7 and 12 to 16 only.
				query = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
				
				SQLcmd.CommandText = String.Format(query, Name);
				SQLcmd.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				Conn.Open();
				queryReader = SQLcmd.ExecuteReader();
				if (queryReader.HasRows) {
					while (queryReader.Read()) {
						amount = Convert.ToDouble(queryReader["Price"].ToString());
						endAmount = endAmount + amount;

						endVatAmount = Convert.ToDouble(queryReader["VatPercent"].ToString()) * amount / 100 + endVatAmount;
						numberOfLines = numberOfLines - 1;
					}
				}
			}
			catch (SqlException SQLexc) {
				SqlExceptionError(SQLexc);
				return amountLIST;
			}
			finally {
				Conn.Close();
			}

			// Get payed amounts
			try {
				SQLcmd = new SqlCommand();
				SQLcmd.Connection = Conn;
				SQLcmd.CommandType = CommandType.Text;

				query = "";
				// Payments are summed with no filter beyond Active and the bill id.
				query = "SELECT Amount FROM Payment  " +
					"WHERE Active = 'True' " +
					"AND BillID = @BillID";
				SQLcmd.CommandText = String.Format(query, Name);
				SQLcmd.Parameters.AddWithValue("@BillID", (object)billID ?? DBNull.Value);
				Conn.Open();
				queryReader = SQLcmd.ExecuteReader();
				if (queryReader.HasRows) {
					while (queryReader.Read()) {
						payedAmount = Convert.ToDouble(queryReader["Amount"].ToString()) + payedAmount;
					}
				}
			}
			catch (SqlException SQLexc) {
				SqlExceptionError(SQLexc);
				return amountLIST;
			}
			finally {
				Conn.Close();
			}

			// Slot 7 is what remains to pay: gross including reminder fees, minus payments and
			// credited gross; 125 plus a 10 reminder fee, less 50 paid and 50 credited, leaves 35.
			// Slot 12 is the net including reminders less credited net, and 13 is the gross
			// including reminders less credited gross, with payments left out. Slots 14 to 16 hold
			// the credited net, VAT and gross, and 17 holds the total paid.
			tempVAT = amountCreditingVAT + startVatAmount;
			returnVALUE[7] = tempVAT - payedAmount - endAmount - endVatAmount;
			returnVALUE[12] = amountCrediting + startAmount - endAmount;
			returnVALUE[13] = tempVAT - endAmount - endVatAmount;
			returnVALUE[14] = endAmount;
			returnVALUE[15] = endVatAmount;
			returnVALUE[16] = endVatAmount + endAmount;
			returnVALUE[17] = payedAmount;
			return returnVALUE;
		}
		/// <summary>
		/// Clears New on active search results in one of two modes. When boolUnmarkNewAuto is set,
		/// only opened results are cleared, and that mode wins even if boolUnmarkNewDays is also
		/// set. In days mode, results older than intUnmarkNewDays are cleared. With neither flag
		/// set the method returns before touching the database.
		/// </summary>
		private void SearchResultUnmarkNew() {
			bool boolUnmarkNew = true;
			SqlCommand SQLcmd;
			SqlConnection Conn;
			string query, strAddOn = "";
			DateTime date = DateTime.Now;
			int numberOfRows;

			// Comparing with boolUnmarkNew, which is always true, is the same as testing the flag
			// itself.
			if (boolUnmarkNewAuto == boolUnmarkNew) {
				strAddOn = " AND Opened = 'True'";
			}
			else if (boolUnmarkNewDays == boolUnmarkNew) {
				DateTime tempDate = DateTime.Now;
				// The cutoff is intUnmarkNewDays days before now, so only results created
				// before that moment are cleared.
				date = tempDate.AddDays(-intUnmarkNewDays);
				strAddOn = " AND DateCreated < @Date";
			}
			else {
				return;
			}

			Conn = ConnectToDatabase(databaseConnection2);
			try {
				SQLcmd = new SqlCommand();
				SQLcmd.Connection = Conn;
				SQLcmd.CommandType = CommandType.Text;

				query = "";
				query = "UPDATE SearchOrderAgreementResult " +
					"SET New = 'False' " +
					"WHERE Active = 'True'" +
					strAddOn;

				SQLcmd.CommandText = String.Format(query, Name);
				// @Date is added in both modes; in the opened-results mode the query text never
				// references it, so it has no effect there.
				SQLcmd.Parameters.AddWithValue("@Date", date);
				Conn.Open();
				// The updated row count is not used, and zero updated rows is not treated as an
				// error.
				numberOfRows = SQLcmd.ExecuteNonQuery();
			}
			catch (SqlException SQLexc) {
				SqlExceptionError(SQLexc);
				return;
			}
			finally {
				Conn.Close();
			}
		}
		private void SearchResultMarkInactive() {
			SqlConnection Conn = ConnectToDatabase(databaseConnection2);
			SqlCommand SQLcmd;

			string query;
			DateTime date;
			int numberOfRows;
			try {
				SQLcmd = new SqlCommand();
				SQLcmd.Connection = Conn;
				SQLcmd.CommandType = CommandType.Text;

				query = "";
				date = DateTime.Now;
				query = "UPDATE SearchOrderAgreementResult " +
					"SET SearchOrderAgreementResult.Inactive = 'True' " +
					" FROM SearchOrderAgreementResult, SearchOrderAgreement " +
					"WHERE SearchOrderAgreementResult.Active = 'True' " +
					"AND SearchOrderAgreementResult.Finalised = 'True' " +
					"AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID " +
					"AND SearchOrderAgreement.Inactive = 'True' " +
					"AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Date";

				SQLcmd.CommandText = String.Format(query, Name);
				SQLcmd.Parameters.AddWithValue("@Date", date);
				Conn.Open();
				numberOfRows = SQLcmd.ExecuteNonQuery();
			}
			catch (SqlException SQLexc) {
				SqlExceptionError(SQLexc);
				return;
			}
			finally {
				Conn.Close();
			}
		}
		/// <summary>
		/// Sums every CustomerTransaction amount for one customer in one currency, keeping each
		/// amount's stored sign. No rows, a null customerID or currency (sent as DBNull, which
		/// matches nothing), and a SqlException all yield 0.
		/// </summary>
		private double GetCustomerTransactionBalance(string customerID, string currency) {
			SqlConnection Conn = new SqlConnection();
			SqlCommand SQLcmd;
			SqlDataReader queryReader;
			string query;
			double amountValue = 0;

			Conn = ConnectToDatabase(databaseConnection2);
			try {
				SQLcmd = new SqlCommand();
				SQLcmd.Connection = Conn;
				SQLcmd.CommandType = CommandType.Text;
				query = "";
				query =
					"SELECT Amount FROM CustomerTransaction " +
					"WHERE CustomerID = @CustomerID " +
					"AND Currency = @Currency";

				SQLcmd.CommandText = String.Format(query, Name);
				SQLcmd.Parameters.AddWithValue("@CustomerID", (object)customerID ?? DBNull.Value);
				SQLcmd.Parameters.AddWithValue("@Currency", (object)currency ?? DBNull.Value);
				Conn.Open();
				queryReader = SQLcmd.ExecuteReader();
				if (queryReader.HasRows) {
					while (queryReader.Read()) {
						amountValue = Convert.ToDouble(queryReader["Amount"].ToString()) + amountValue;
					}
				}
			}
			catch (SqlException SQLexc) {
				SqlExceptionError(SQLexc);
				// An error gives the same 0 as a customer without transactions, so callers cannot
				// tell the two apart.
				return 0;
			}
			finally {
				Conn.Close();
			}

			return amountValue;
		}
		/// <summary>
		/// Agreement, service and fee posts draw numbers from one shared sequence: the highest
		/// latest Number among the three tables plus one, returned as text. Latest numbers 120, 135
		/// and 128 give "136".
		/// </summary>
		private string GetNewPostNumber() {
			Int64 max;
			Int64 agreementPostNumber, servicePostNumber, feePostNumber;
			agreementPostNumber = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
			servicePostNumber = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
			feePostNumber = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));

			max = agreementPostNumber;

			// max still equals agreementPostNumber at this point, so this comparison is the same
			// as comparing with max.
			if (servicePostNumber > agreementPostNumber) {
				max = servicePostNumber;
			}
			if (feePostNumber > max) {
				max = feePostNumber;
			}

			Int64 newMax = max + 1;
			return newMax.ToString();
		}
		#endregion
	}
}
