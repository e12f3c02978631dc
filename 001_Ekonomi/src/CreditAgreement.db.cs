/*
 * Reads and updates billing data for the CreditAgreement form through parameterised SQL commands
 * on a connection from ConnectToDatabase(databaseConnection2). GetBillAmountArray builds a 19-slot
 * summary array for one bill in stages. It first sums the bill's own agreement, service and fee
 * posts, then adds reminder fees, subtracts credits and counts payments, and it can stop early
 * once the slots chosen by type are filled. Two update methods clear the New flag on search
 * results and flag old finalised results inactive, GetCustomerTransactionBalance totals one
 * customer's transactions in one currency, and GetNewPostNumber picks the next post number shared
 * by three post tables. The four methods that run SQL here open and close their connection around
 * each command, and send SQL errors to SqlExceptionError before returning a zero result or simply
 * ending.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
 
namespace Ekonomi {
  public partial class CreditAgreement : Form {
    /// <summary>
    /// Slots 2, 3, 1 and 8 hold net, gross, VAT and post count for the bill's own active posts.
    /// Slots 10, 11 and 18 add billed reminder fees, slots 4, 5, 6 and 9 subtract credits, and
    /// slots 7 and 12 to 17 add credited reminder fees and payments. type only decides how far the
    /// work goes: 1, 2, 3 or 8 stop after the bill's posts, 10, 11 or 18 after the reminder fees,
    /// 4, 5, 6 or 9 after the credit sums, and any other value runs every query.
    /// </summary>
    private double[] GetBillAmountArray(string billID, short type) {
      SqlConnection sqlConnection = new SqlConnection();
      // The same connection object serves all nine queries. Each try block opens it and its
      // finally closes it, so every later block has to call Open again.
      sqlConnection = ConnectToDatabase(databaseConnection2);

      double[] doubleAmount = new double[19];
      for (short i = 0; i < doubleAmount.Length; i++) {
        doubleAmount[i] = 0;
      }
      // doubleAmount2 stays all zero and is what every catch returns, so a caller gets zeros
      // rather than partial totals once any query raises a SqlException.
      double[] doubleAmount2 = new double[19];
      for (short i = 0; i < doubleAmount2.Length; i++) {
        doubleAmount2[i] = 0;
      }
      // doubleAmountTemp holds the current row's net amount. The other locals collect reminder
      // fees, credits and payments, which are written into the array only at the checkpoints
      // below.
      double doubleAmountTemp = 0;
      double doubleAmountBalance = 0;
      double doubleAmountWithVatBalance = 0;
      double doubleCreditBalance = 0;
      double doubleVatBalance = 0;
      double doubleCreditCount = 0;
      double doubleAmountPaid = 0;
      SqlDataReader sqlDataReader3, sqlDataReader4, sqlDataReader5;
      try {
        SqlCommand sqlCommand1 = new SqlCommand();
        sqlCommand1.Connection = sqlConnection;
        sqlCommand1.CommandType = CommandType.Text;
        string strQuery = "";
        strQuery = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent "
                + "FROM AgreementPost "
                + "WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
        // The query text has no {0} placeholder, so Format returns it unchanged; the bill ID goes
        // in only through the @BillID parameter.
        sqlCommand1.CommandText = string.Format(strQuery, Name);
        sqlCommand1.Parameters.AddWithValue("@BillID", billID);
        sqlConnection.Open();
        SqlDataReader sqlDataReader = sqlCommand1.ExecuteReader();
        if (sqlDataReader.HasRows) {
          while (sqlDataReader.Read()) {
            doubleAmountTemp = CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
            doubleAmount[2] = doubleAmount[2] + doubleAmountTemp;
            // Gross is net times (VatPercent + 100) / 100 and VAT is net times VatPercent / 100; a
            // post with net 200 at 25 percent adds 250 to slot 3 and 50 to slot 1.
            doubleAmount[3] = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100) / 100 * doubleAmountTemp + doubleAmount[3];
            doubleAmount[1] = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * doubleAmountTemp / 100 + doubleAmount[1];
            doubleAmount[8] = doubleAmount[8] + 1;
          }
        }
      } catch (SqlException sqlException1) {
        SqlExceptionError(sqlException1);
        return doubleAmount2;
      } finally {
        sqlConnection.Close();
      }
      try {
        SqlCommand sqlCommand2 = new SqlCommand();
        sqlCommand2.Connection = sqlConnection;
        sqlCommand2.CommandType = CommandType.Text;
        string strQuery = "";
        strQuery = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent "
                +
                "FROM ServicePost "
                + "WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
        sqlCommand2.CommandText = string.Format(strQuery, Name);
        sqlCommand2.Parameters.AddWithValue("@BillID", billID);
        sqlConnection.Open();
        sqlDataReader3 = sqlCommand2.ExecuteReader();
        if (sqlDataReader3.HasRows) {
          while (sqlDataReader3.Read()) {
            // Service net is price times quantity less a percent discount: price 50, amount 3 and
            // discount 10 give 150 × 90 / 100 = 135.
            double doublePrice = Convert.ToDouble(sqlDataReader3["Price"].ToString()) * Convert.ToDouble(sqlDataReader3["Amount"].ToString());
            doubleAmountTemp = (100 - Convert.ToDouble(sqlDataReader3["Discount"].ToString())) / 100 * doublePrice;
            doubleAmount[2] = doubleAmount[2] + doubleAmountTemp;
            doubleAmount[3] = (Convert.ToDouble(sqlDataReader3["VatPercent"].ToString()) + 100) / 100 * doubleAmountTemp + doubleAmount[3];
            doubleAmount[1] = Convert.ToDouble(sqlDataReader3["VatPercent"].ToString()) * doubleAmountTemp / 100 + doubleAmount[1];
            doubleAmount[8] = doubleAmount[8] + 1;
          }
        }
      } catch (SqlException sqlException2) {
        SqlExceptionError(sqlException2);
        return doubleAmount2;
      } finally {
        sqlConnection.Close();
      }
      try {
        SqlCommand sqlCommand3 = new SqlCommand();
        sqlCommand3.Connection = sqlConnection;
        sqlCommand3.CommandType = CommandType.Text;
        string strQuery = "";
        strQuery = "SELECT FeePost.Price,FeePost.VatPercent "
                + "FROM FeePost "
                + "WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
        sqlCommand3.CommandText = string.Format(strQuery, Name);
        sqlCommand3.Parameters.AddWithValue("@BillID", billID);
        sqlConnection.Open();
        sqlDataReader5 = sqlCommand3.ExecuteReader();
        if (sqlDataReader5.HasRows) {
          while (sqlDataReader5.Read()) {
            // Fee posts carry no quantity or discount, so Price is used as the net amount as
            // stored.
            doubleAmountTemp = Convert.ToDouble(sqlDataReader5["Price"].ToString());
            doubleAmount[2] = doubleAmount[2] + doubleAmountTemp;
            doubleAmount[3] = (Convert.ToDouble(sqlDataReader5["VatPercent"].ToString()) + 100) / 100 * doubleAmountTemp + doubleAmount[3];
            doubleAmount[1] = Convert.ToDouble(sqlDataReader5["VatPercent"].ToString()) * doubleAmountTemp / 100 + doubleAmount[1];
            doubleAmount[8] = doubleAmount[8] + 1;
          }
        }
      } catch (SqlException sqlException3) {
        SqlExceptionError(sqlException3);
        return doubleAmount2;
      } finally {
        sqlConnection.Close();
      }

      // Slots 1, 2, 3 and 8 are complete at this point, so these types skip the remaining queries.
      switch (type) {
      case 1:
      case 2:
      case 3:
      case 8: return doubleAmount;
      }

      try {
        SqlCommand sqlCommand4 = new SqlCommand();
        sqlCommand4.Connection = sqlConnection;
        sqlCommand4.CommandType = CommandType.Text;
        string strQuery = "";
        // Reminder fees are found through BillRemind rows that are active, billed and not
        // terminated for this bill. They go to separate balances and don't raise the post count in
        // slot 8.
        strQuery = "SELECT FeePost.Price,FeePost.VatPercent "
                + "FROM FeePost, BillRemind "
                + "WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
        sqlCommand4.CommandText = string.Format(strQuery, Name);
        sqlCommand4.Parameters.AddWithValue("@BillID", billID);
        sqlConnection.Open();
        sqlDataReader4 = sqlCommand4.ExecuteReader();
        if (sqlDataReader4.HasRows) {
          while (sqlDataReader4.Read()) {
            doubleAmountTemp = Convert.ToDouble(sqlDataReader4["Price"].ToString());
            doubleAmountBalance = doubleAmountBalance + doubleAmountTemp;
            doubleAmountWithVatBalance = (Convert.ToDouble(sqlDataReader4["VatPercent"].ToString()) + 100) / 100 * doubleAmountTemp + doubleAmountWithVatBalance;
          }
        }
      } catch (SqlException sqlException4) {
        SqlExceptionError(sqlException4);
        return doubleAmount2;
      } finally {
        sqlConnection.Close();
      }
      // Slot 10 is net including reminder fees, slot 11 is gross including them and slot 18 is the
      // reminder fees' gross alone. With bill gross 125 and one 50 fee at 25 percent, slot 11 is
      // 187.5 and slot 18 is 62.5.
      doubleAmount[10] = doubleAmountBalance + doubleAmount[2];
      doubleAmount[11] = doubleAmountWithVatBalance + doubleAmount[3];
      doubleAmount[18] = doubleAmountWithVatBalance;

      switch (type) {
      case 10:
      case 11:
      case 18: return doubleAmount;
      }

      try {
        SqlCommand sqlCommand6 = new SqlCommand();
        sqlCommand6.Connection = sqlConnection;
        sqlCommand6.CommandType = CommandType.Text;
        string strQuery = "";
        // Credited agreement posts count only when their CreditBill is active and not terminated.
        // Credit net, VAT and count use the same formulas as the bill's own posts.
        strQuery = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent "
                + "FROM CreditAgreementPost, AgreementPost, CreditBill "
                + "WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
        sqlCommand6.CommandText = string.Format(strQuery, Name);
        sqlCommand6.Parameters.AddWithValue("@BillID", billID);
        sqlConnection.Open();
        sqlDataReader3 = sqlCommand6.ExecuteReader();
        if (sqlDataReader3.HasRows) {
          while (sqlDataReader3.Read()) {
            doubleAmountTemp = CalculateAgreementPrice(Convert.ToDouble(sqlDataReader3["Price"].ToString()), Convert.ToDouble(sqlDataReader3["Amount"].ToString()), Convert.ToDouble(sqlDataReader3["Discount"].ToString()), Convert.ToDouble(sqlDataReader3["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader3["BillIntervallDays"].ToString()));
            doubleCreditBalance = doubleCreditBalance + doubleAmountTemp;
            doubleVatBalance = Convert.ToDouble(sqlDataReader3["VatPercent"].ToString()) * doubleAmountTemp / 100 + doubleVatBalance;
            doubleCreditCount = doubleCreditCount + 1;
          }
        }
      } catch (SqlException sqlException6) {
        SqlExceptionError(sqlException6);
        return doubleAmount2;
      } finally {
        sqlConnection.Close();
      }
      try {
        SqlCommand sqlCommand7 = new SqlCommand();
        sqlCommand7.Connection = sqlConnection;
        sqlCommand7.CommandType = CommandType.Text;
        string strQuery = "";
        strQuery = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent "
                + "FROM CreditServicePost, ServicePost, CreditBill "
                + "WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
        sqlCommand7.CommandText = string.Format(strQuery, Name);
        sqlCommand7.Parameters.AddWithValue("@BillID", billID);
        sqlConnection.Open();
        sqlDataReader4 = sqlCommand7.ExecuteReader();
        if (sqlDataReader4.HasRows) {
          while (sqlDataReader4.Read()) {
            double doublePrice = Convert.ToDouble(sqlDataReader4["Price"].ToString()) * Convert.ToDouble(sqlDataReader4["Amount"].ToString());
            doubleAmountTemp = (100 - Convert.ToDouble(sqlDataReader4["Discount"].ToString())) / 100 * doublePrice;
            doubleCreditBalance = doubleCreditBalance + doubleAmountTemp;
            doubleVatBalance = Convert.ToDouble(sqlDataReader4["VatPercent"].ToString()) * doubleAmountTemp / 100 + doubleVatBalance;
            doubleCreditCount = doubleCreditCount + 1;
          }
        }
      } catch (SqlException sqlException7) {
        SqlExceptionError(sqlException7);
        return doubleAmount2;
      } finally {
        sqlConnection.Close();
      }
      try {
        SqlCommand sqlCommand8 = new SqlCommand();
        sqlCommand8.Connection = sqlConnection;
        sqlCommand8.CommandType = CommandType.Text;
        string strQuery = "";
        strQuery = "SELECT FeePost.Price,FeePost.VatPercent "
                + "FROM CreditFeePost, FeePost, CreditBill "
                + "WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
        sqlCommand8.CommandText = string.Format(strQuery, Name);
        sqlCommand8.Parameters.AddWithValue("@BillID", billID);
        sqlConnection.Open();
        sqlDataReader5 = sqlCommand8.ExecuteReader();
        if (sqlDataReader5.HasRows) {
          while (sqlDataReader5.Read()) {
            doubleAmountTemp = Convert.ToDouble(sqlDataReader5["Price"].ToString());
            doubleCreditBalance = doubleCreditBalance + doubleAmountTemp;
            doubleVatBalance = Convert.ToDouble(sqlDataReader5["VatPercent"].ToString()) * doubleAmountTemp / 100 + doubleVatBalance;
            doubleCreditCount = doubleCreditCount + 1;
          }
        }
      } catch (SqlException sqlException8) {
        SqlExceptionError(sqlException8);
        return doubleAmount2;
      } finally {
        sqlConnection.Close();
      }
      try {
        SqlCommand sqlCommand9 = new SqlCommand();
        sqlCommand9.Connection = sqlConnection;
        sqlCommand9.CommandType = CommandType.Text;
        string strQuery = "";
        // Credit bill posts store VAT as an amount rather than a percent, so Vat is added as it
        // is, and these rows leave doubleCreditCount unchanged.
        strQuery = "SELECT CreditBillPost.Price,CreditBillPost.Vat "
                + "FROM CreditBillPost, CreditBill "
                + "WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
        sqlCommand9.CommandText = string.Format(strQuery, Name);
        sqlCommand9.Parameters.AddWithValue("@BillID", billID);
        sqlConnection.Open();
        SqlDataReader sqlDataReader11 = sqlCommand9.ExecuteReader();
        if (sqlDataReader11.HasRows) {
          while (sqlDataReader11.Read()) {
            doubleAmountTemp = Convert.ToDouble(sqlDataReader11["Price"].ToString());
            doubleCreditBalance = doubleCreditBalance + doubleAmountTemp;
            doubleVatBalance = Convert.ToDouble(sqlDataReader11["Vat"].ToString()) + doubleVatBalance;
          }
        }
      } catch (SqlException sqlException9) {
        SqlExceptionError(sqlException9);
        return doubleAmount2;
      } finally {
        sqlConnection.Close();
      }
      // Slots 4, 5 and 6 are VAT, net and gross after credits, and slot 9 is the count of posts
      // left uncredited. Bill net 200 and VAT 50, with a credit of 40 net and 10 VAT, give slot 5
      // = 160 and slot 6 = 250 − 40 − 10 = 200.
      doubleAmount[4] = doubleAmount[1] - doubleVatBalance;
      doubleAmount[5] = doubleAmount[2] - doubleCreditBalance;
      doubleAmount[6] = doubleAmount[3] - doubleCreditBalance - doubleVatBalance;
      doubleAmount[9] = doubleAmount[8] - doubleCreditCount;

      switch (type) {
      case 4:
      case 5:
      case 6:
      case 9: return doubleAmount;
      }

      // Credited reminder fees join the credit balances only after slots 4 to 6 are set. Those
      // slots therefore leave them out, while slots 7 and 12 to 16 include them.
      try {
        SqlCommand sqlCommand10 = new SqlCommand();
        sqlCommand10.Connection = sqlConnection;
        sqlCommand10.CommandType = CommandType.Text;
        string strQuery = "";
        strQuery = "SELECT FeePost.Price,FeePost.VatPercent "
                + "FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill "
                + "WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
        sqlCommand10.CommandText = string.Format(strQuery, Name);
        sqlCommand10.Parameters.AddWithValue("@BillID", billID);
        sqlConnection.Open();
        sqlDataReader4 = sqlCommand10.ExecuteReader();
        if (sqlDataReader4.HasRows) {
          while (sqlDataReader4.Read()) {
            doubleAmountTemp = Convert.ToDouble(sqlDataReader4["Price"].ToString());
            doubleCreditBalance = doubleCreditBalance + doubleAmountTemp;
            doubleVatBalance = Convert.ToDouble(sqlDataReader4["VatPercent"].ToString()) * doubleAmountTemp / 100 + doubleVatBalance;
          }
        }
      } catch (SqlException sqlException10) {
        SqlExceptionError(sqlException10);
        return doubleAmount2;
      } finally {
        sqlConnection.Close();
      }
      try {
        SqlCommand sqlCommand12 = new SqlCommand();
        sqlCommand12.Connection = sqlConnection;
        sqlCommand12.CommandType = CommandType.Text;
        string strQuery = "";
        // Every active payment on the bill is summed into doubleAmountPaid, with no currency or
        // date filter.
        strQuery = "SELECT Amount "
                + "FROM Payment "
                + " WHERE Active = 'True' AND BillID = @BillID";
        sqlCommand12.CommandText = string.Format(strQuery, Name);
        sqlCommand12.Parameters.AddWithValue("@BillID", billID);
        sqlConnection.Open();
        SqlDataReader sqlDataReader15 = sqlCommand12.ExecuteReader();
        if (sqlDataReader15.HasRows) {
          while (sqlDataReader15.Read()) {
            doubleAmountPaid = Convert.ToDouble(sqlDataReader15["Amount"].ToString()) + doubleAmountPaid;
          }
        }
      } catch (SqlException sqlException11) {
        SqlExceptionError(sqlException11);
        return doubleAmount2;
      } finally {
        sqlConnection.Close();
      }
      double doubleAmountWithVatTemp = doubleAmountWithVatBalance + doubleAmount[3];
      // Slot 7 is the amount still owed: gross with reminder fees, less payments and less credits
      // with their VAT. Gross 187.5, 100 paid and no credits leave 87.5.
      doubleAmount[7] = doubleAmountWithVatTemp - doubleAmountPaid - doubleCreditBalance - doubleVatBalance;
      // Slot 12 is net with reminder fees less credited net and slot 13 is the same in gross.
      // Slots 14 and 15 are credited net and VAT, slot 16 is their sum and slot 17 is the
      // payments.
      doubleAmount[12] = doubleAmountBalance + doubleAmount[2] - doubleCreditBalance;
      doubleAmount[13] = doubleAmountWithVatTemp - doubleCreditBalance - doubleVatBalance;
      doubleAmount[14] = doubleCreditBalance;
      doubleAmount[15] = doubleVatBalance;
      doubleAmount[16] = doubleVatBalance + doubleCreditBalance;
      doubleAmount[17] = doubleAmountPaid;

      return doubleAmount;
    }
    /// <summary>
    /// Clears the New flag on active search results, choosing the rows by the form's settings. With
    /// boolUnmarkNewAuto only opened results are cleared, and with boolUnmarkNewDays only results
    /// older than intUnmarkNewDays days. With neither set nothing runs, and Auto wins if both are
    /// true.
    /// </summary>
    private void SearchResultUnmarkNew() {
      string strAddFrom;
      // dateTime1 defaults to now so @DateCreated always has a value, though the Opened branch's
      // text never refers to it.
      DateTime dateTime1 = DateTime.Now;
      if (boolUnmarkNewAuto == true) {
        strAddFrom = " AND Opened = 'True'";
      } else if (boolUnmarkNewDays == true) {
        DateTime dateTime = DateTime.Now;
        // The cutoff is now minus intUnmarkNewDays, so results created before that moment lose
        // their New flag.
        dateTime1 = dateTime.AddDays(-intUnmarkNewDays);
        strAddFrom = " AND DateCreated < @DateCreated";
      } else {
        return;
      }

      SqlConnection sqlConnection = new SqlConnection();
      sqlConnection = ConnectToDatabase(databaseConnection2);
      try {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = sqlConnection;
        sqlCommand.CommandType = CommandType.Text;
        string strTest = "";
        strTest = "UPDATE SearchOrderAgreementResult "
                + "SET New = 'False' "
                + "WHERE Active = 'True'" + strAddFrom;
        sqlCommand.CommandText = string.Format(strTest, Name);
        sqlCommand.Parameters.AddWithValue("@DateCreated", dateTime1);
        sqlConnection.Open();
        sqlCommand.ExecuteNonQuery();
      } catch (SqlException sqlException) {
        SqlExceptionError(sqlException);
      } finally {
        sqlConnection.Close();
      }
    }
    /// <summary>
    /// Flags active, finalised search results as Inactive once their search order has Inactive set
    /// and InactiveDays days have passed since the result was created. With InactiveDays 30, a
    /// result created 31 days ago qualifies and one created 29 days ago doesn't. The UPDATE … FROM
    /// join ties each result to its SearchOrderAgreement row.
    /// </summary>
    private void SearchResultMarkInactive() {
      SqlConnection sqlConnection = new SqlConnection();
      sqlConnection = ConnectToDatabase(databaseConnection2);
      try {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = sqlConnection;
        sqlCommand.CommandType = CommandType.Text;
        string strTest = "";
        // The cutoff compares against the client clock passed as @Now, while DATEADD adds the days
        // on the server.
        DateTime dateTime = DateTime.Now;
        strTest = "UPDATE SearchOrderAgreementResult " +
          "SET SearchOrderAgreementResult.Inactive = 'True' " +
          " FROM SearchOrderAgreementResult, SearchOrderAgreement " +
          "WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";
        sqlCommand.CommandText = string.Format(strTest, Name);
        sqlCommand.Parameters.AddWithValue("@Now", dateTime);
        sqlConnection.Open();
        sqlCommand.ExecuteNonQuery();
      } catch (SqlException sqlException) {
        SqlExceptionError(sqlException);
      } finally {
        sqlConnection.Close();
      }
    }
    /// <summary>
    /// Sums every CustomerTransaction amount for one customer and currency. No rows give 0 and a
    /// SqlException also gives 0, so a caller can't tell the two apart.
    /// </summary>
    private double GetCustomerTransactionBalance(string customerID, string currency) {
      SqlConnection sqlConnection = new SqlConnection();
      sqlConnection = ConnectToDatabase(databaseConnection2);
      double doubleResult = 0;
      try {
        SqlCommand sqlCommand1 = new SqlCommand();
        sqlCommand1.Connection = sqlConnection;
        sqlCommand1.CommandType = CommandType.Text;
        string strQuery = "";
        strQuery = "SELECT Amount "
                + "FROM CustomerTransaction "
                + "WHERE CustomerID = @CustomerID AND Currency = @Currency";
        sqlCommand1.CommandText = string.Format(strQuery, Name);
        // A null argument is sent as DBNull. Under SQL Server's default ANSI null handling, "=
        // NULL" matches no row, so the sum comes back 0.
        sqlCommand1.Parameters.AddWithValue("@CustomerID", (object)customerID ?? DBNull.Value);
        sqlCommand1.Parameters.AddWithValue("@Currency", (object)currency ?? DBNull.Value);
        sqlConnection.Open();
        SqlDataReader sqlDataReader = sqlCommand1.ExecuteReader();
        if (sqlDataReader.HasRows) {
          while (sqlDataReader.Read()) {
            doubleResult = Convert.ToDouble(sqlDataReader["Amount"].ToString()) + doubleResult;
          }
        }
      } catch (SqlException sqlException) {
        SqlExceptionError(sqlException);
        return 0;
      } finally {
        sqlConnection.Close();
      }
      return doubleResult;
    }
    /// <summary>
    /// Returns one more than the highest Number that GetLatestValue reports across AgreementPost,
    /// ServicePost and FeePost, so the three post kinds share one running sequence. Latest values
    /// 120, 87 and 133 give "134".
    /// </summary>
    private string GetNewPostNumber() {
      long longTemp = 0;
      long longTemp1 = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
      long longTemp2 = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
      long longTemp3 = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
      longTemp = longTemp1;
      // The two comparisons keep the largest of the three values; on a tie the earlier one is
      // kept, which yields the same number.
      if (longTemp2 > longTemp1) {
        longTemp = longTemp2;
      }
      if (longTemp3 > longTemp) {
        longTemp = longTemp3;
      }
      long longResult = longTemp + 1;
      return longResult.ToString();
    }
  }
}
