/*
 * Computes bill totals and keeps search-result flags and post numbering up to date, all by running
 * parameterised SQL on the connection returned by ConnectToDatabase(databaseConnection2).
 * GetBillAmountArray runs a fixed sequence of queries over one bill's posts, credits, reminder
 * fees and payments. It adds the results into local sums and stores them at fixed indexes of a
 * 19-slot array, and its type argument ends the sequence once the requested index is filled. Each
 * query block opens the shared connection, reads, closes it in finally, and passes any
 * SqlException to SqlExceptionError. The remaining methods each issue one UPDATE, sum one set of
 * transaction amounts, or derive the next post number shared by three post tables.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization;


namespace Ekonomi
{
  public partial class VerificationList : Form
  {
    /// <summary>
    /// Returns a 19-element array of bill figures filled in stages; type names the index the caller
    /// wants, and the method returns as soon as the stage writing that index finishes, leaving
    /// later indexes at zero. Index 0 is never written. Types 1, 2, 3 and 8 need three queries, 10,
    /// 11 and 18 need four, 4, 5, 6 and 9 need eight, and any other value runs all ten.
    /// </summary>
    private double[] GetBillAmountArray(string billID, short type)
    {
      // Net, gross and VAT sums over the bill's active agreement, service and fee posts; credits
      // are gathered in separate variables and subtracted only when the later indexes are written.
      double totalAmount = 0.0;
      double totalAmountIncVat = 0.0;
      double totalVat = 0.0;
      // Kept as a double so it can be stored in the array; incremented once per row of the first
      // three queries and decremented once per row of the credited agreement, service, fee and
      // reminder-fee queries.
      double postCount = 0.0;
      double remindFee = 0.0;
      double remindFeeIncVat = 0.0;
      double creditAmount = 0.0;
      double creditVat = 0.0;
      double paidAmount = 0.0;
      double[] amounts = new double[19];
      for (short index = (short) 0; (int) index < amounts.Length; ++index)
        amounts[(int) index] = 0.0;
      // Returned on any SqlException instead of amounts, so a failed query yields all zeros rather
      // than the partial sums gathered so far.
      double[] emptyAmounts = new double[19];
      for (short index = (short) 0; (int) index < emptyAmounts.Length; ++index)
        emptyAmounts[(int) index] = 0.0;
      // A null bill ID is sent as DBNull; under SQL Server's default ANSI null handling, = @BillID
      // then matches no rows and every sum stays zero.
      object billIDValue = (object) billID ?? DBNull.Value;
      // This one connection object is reused by every query below; each block closes it in finally
      // so that the next Open call finds it closed.
      SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = connection;
        sqlCommand.CommandType = CommandType.Text;
        sqlCommand.CommandText = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
        sqlCommand.Parameters.AddWithValue("@BillID", billIDValue);
        connection.Open();
        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
        if (sqlDataReader.HasRows)
        {
          while (sqlDataReader.Read())
          {
            // The net figure of an agreement post comes from CalculateAgreementPrice with price,
            // quantity, discount and billing interval, and VAT is applied to that net: with
            // VatPercent 25 and a net of 100, the gross sum grows by 125/100 * 100 = 125 and the
            // VAT sum by 25.
            double fAmount = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
            totalAmount = totalAmount + fAmount;
            totalAmountIncVat = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * fAmount + totalAmountIncVat;
            totalVat = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * fAmount / 100.0 + totalVat;
            ++postCount;
          }
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return emptyAmounts;
      }
      finally
      {
        connection.Close();
      }
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = connection;
        sqlCommand.CommandType = CommandType.Text;
        sqlCommand.CommandText = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
        sqlCommand.Parameters.AddWithValue("@BillID", billIDValue);
        connection.Open();
        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
        if (sqlDataReader.HasRows)
        {
          while (sqlDataReader.Read())
          {
            // Service posts are priced here directly: Price 50 times Amount 4 gives 200, and a
            // Discount of 10 leaves (100 - 10)/100 * 200 = 180 as the net added to totalAmount.
            double grossPrice = Convert.ToDouble(sqlDataReader["Price"].ToString()) * Convert.ToDouble(sqlDataReader["Amount"].ToString());
            double postAmount = (100.0 - Convert.ToDouble(sqlDataReader["Discount"].ToString())) / 100.0 * grossPrice;
            totalAmount = totalAmount + postAmount;
            totalAmountIncVat = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * postAmount + totalAmountIncVat;
            totalVat = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * postAmount / 100.0 + totalVat;
            ++postCount;
          }
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return emptyAmounts;
      }
      finally
      {
        connection.Close();
      }
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = connection;
        sqlCommand.CommandType = CommandType.Text;
        sqlCommand.CommandText = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
        sqlCommand.Parameters.AddWithValue("@BillID", billIDValue);
        connection.Open();
        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
        if (sqlDataReader.HasRows)
        {
          while (sqlDataReader.Read())
          {
            // Fee posts carry no quantity or discount, so Price is taken as the net amount.
            double postAmount = Convert.ToDouble(sqlDataReader["Price"].ToString());
            totalAmount = totalAmount + postAmount;
            totalAmountIncVat = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * postAmount + totalAmountIncVat;
            totalVat = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * postAmount / 100.0 + totalVat;
            ++postCount;
          }
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return emptyAmounts;
      }
      finally
      {
        connection.Close();
      }
      // First-stage results: index 1 VAT, 2 net, 3 gross, 8 post count, all before reminder fees
      // or credits.
      amounts[1] = totalVat;
      amounts[2] = totalAmount;
      amounts[3] = totalAmountIncVat;
      amounts[8] = postCount;
      // These types need nothing beyond the billed posts, so the reminder, credit and payment
      // queries are skipped.
      switch (type)
      {
        case 1:
        case 2:
        case 3:
        case 8:
          return amounts;
      }
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = connection;
        sqlCommand.CommandType = CommandType.Text;
        // Reminder fees are fee posts linked through BillRemindID to a reminder of this bill that
        // is active, billed and not terminated; they feed only the remind sums and leave postCount
        // unchanged.
        sqlCommand.CommandText = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
        sqlCommand.Parameters.AddWithValue("@BillID", billIDValue);
        connection.Open();
        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
        if (sqlDataReader.HasRows)
        {
          while (sqlDataReader.Read())
          {
            double feeAmount = Convert.ToDouble(sqlDataReader["Price"].ToString());
            remindFee = remindFee + feeAmount;
            remindFeeIncVat = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * feeAmount + remindFeeIncVat;
          }
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return emptyAmounts;
      }
      finally
      {
        connection.Close();
      }
      // Index 10 is net including reminder fees, 11 gross including them, and 18 the reminder fees
      // alone with VAT.
      amounts[10] = remindFee + totalAmount;
      amounts[11] = remindFeeIncVat + totalAmountIncVat;
      amounts[18] = remindFeeIncVat;
      // Reminder-based indexes return here, before the five credit queries and the payment query
      // run.
      switch (type)
      {
        case 10:
        case 11:
        case 18:
          return amounts;
      }
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = connection;
        sqlCommand.CommandType = CommandType.Text;
        // Credited agreement posts are found through CreditAgreementPost rows on an active,
        // non-terminated credit bill, and their net is recomputed with the same
        // CalculateAgreementPrice call used for billed posts above.
        sqlCommand.CommandText = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
        sqlCommand.Parameters.AddWithValue("@BillID", billIDValue);
        connection.Open();
        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
        if (sqlDataReader.HasRows)
        {
          while (sqlDataReader.Read())
          {
            double fAmount = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
            creditAmount = creditAmount + fAmount;
            creditVat = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * fAmount / 100.0 + creditVat;
            --postCount;
          }
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return emptyAmounts;
      }
      finally
      {
        connection.Close();
      }
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = connection;
        sqlCommand.CommandType = CommandType.Text;
        // Credited service posts reuse the price times quantity less discount formula; only net
        // and VAT are summed, since the gross figures are rebuilt from them when the indexes are
        // written.
        sqlCommand.CommandText = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
        sqlCommand.Parameters.AddWithValue("@BillID", billIDValue);
        connection.Open();
        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
        if (sqlDataReader.HasRows)
        {
          while (sqlDataReader.Read())
          {
            double grossPrice = Convert.ToDouble(sqlDataReader["Price"].ToString()) * Convert.ToDouble(sqlDataReader["Amount"].ToString());
            double postAmount = (100.0 - Convert.ToDouble(sqlDataReader["Discount"].ToString())) / 100.0 * grossPrice;
            creditAmount = creditAmount + postAmount;
            creditVat = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * postAmount / 100.0 + creditVat;
            --postCount;
          }
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return emptyAmounts;
      }
      finally
      {
        connection.Close();
      }
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = connection;
        sqlCommand.CommandType = CommandType.Text;
        sqlCommand.CommandText = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
        sqlCommand.Parameters.AddWithValue("@BillID", billIDValue);
        connection.Open();
        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
        if (sqlDataReader.HasRows)
        {
          while (sqlDataReader.Read())
          {
            double postAmount = Convert.ToDouble(sqlDataReader["Price"].ToString());
            creditAmount = creditAmount + postAmount;
            creditVat = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * postAmount / 100.0 + creditVat;
            --postCount;
          }
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return emptyAmounts;
      }
      finally
      {
        connection.Close();
      }
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = connection;
        sqlCommand.CommandType = CommandType.Text;
        // Credit bill lines store their VAT as an amount in the Vat column, so it is added as it
        // is rather than derived from a percentage, and these rows do not change postCount.
        sqlCommand.CommandText = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
        sqlCommand.Parameters.AddWithValue("@BillID", billIDValue);
        connection.Open();
        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
        if (sqlDataReader.HasRows)
        {
          while (sqlDataReader.Read())
          {
            double postAmount = Convert.ToDouble(sqlDataReader["Price"].ToString());
            creditAmount = creditAmount + postAmount;
            creditVat = Convert.ToDouble(sqlDataReader["Vat"].ToString()) + creditVat;
          }
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return emptyAmounts;
      }
      finally
      {
        connection.Close();
      }
      // Indexes 4 to 6 are after credits: with totalVat 25, totalAmount 100, gross 125 and a
      // credit of 40 net plus 10 VAT, they become 15, 60 and 75. Credited reminder fees, read by a
      // later query, are not yet in creditAmount here.
      amounts[4] = totalVat - creditVat;
      amounts[5] = totalAmount - creditAmount;
      amounts[6] = totalAmountIncVat - creditAmount - creditVat;
      amounts[9] = postCount;
      // Types 4, 5, 6 and 9 return before the credited reminder fees and the payments are read.
      switch (type)
      {
        case 4:
        case 5:
        case 6:
        case 9:
          return amounts;
      }
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = connection;
        sqlCommand.CommandType = CommandType.Text;
        // Credited reminder fees are joined through both the credit bill and a billed reminder of
        // this bill; they add to the same credit sums, so indexes 7 and 12 to 16 include them
        // while 4 to 6 do not.
        sqlCommand.CommandText = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
        sqlCommand.Parameters.AddWithValue("@BillID", billIDValue);
        connection.Open();
        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
        if (sqlDataReader.HasRows)
        {
          while (sqlDataReader.Read())
          {
            double postAmount = Convert.ToDouble(sqlDataReader["Price"].ToString());
            creditAmount = creditAmount + postAmount;
            creditVat = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * postAmount / 100.0 + creditVat;
            --postCount;
          }
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return emptyAmounts;
      }
      finally
      {
        connection.Close();
      }
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = connection;
        sqlCommand.CommandType = CommandType.Text;
        // Active payments on the bill are summed into paidAmount, which is used only for indexes 7
        // and 17.
        sqlCommand.CommandText = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
        sqlCommand.Parameters.AddWithValue("@BillID", billIDValue);
        connection.Open();
        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
        if (sqlDataReader.HasRows)
        {
          while (sqlDataReader.Read())
            paidAmount = Convert.ToDouble(sqlDataReader["Amount"].ToString()) + paidAmount;
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return emptyAmounts;
      }
      finally
      {
        connection.Close();
      }
      // Index 7 is what remains to pay: 125 gross plus a 50 reminder fee with VAT, less 100 paid
      // and no credit, gives 75. Index 12 is net after credits, 13 gross after credits, 14 to 16
      // the credit net, VAT and total, and 17 the payments.
      double totalIncRemindFee = remindFeeIncVat + totalAmountIncVat;
      amounts[7] = totalIncRemindFee - paidAmount - creditAmount - creditVat;
      amounts[12] = remindFee + totalAmount - creditAmount;
      amounts[13] = totalIncRemindFee - creditAmount - creditVat;
      amounts[14] = creditAmount;
      amounts[15] = creditVat;
      amounts[16] = creditVat + creditAmount;
      amounts[17] = paidAmount;
      return amounts;
    }
  
    /// <summary>
    /// Clears the New flag on active search results in one of two modes chosen by instance
    /// settings: when boolUnmarkNewAuto is true, results already opened are cleared; otherwise,
    /// when boolUnmarkNewDays is true, results created before a cutoff are cleared; with neither
    /// set it returns without touching the database.
    /// </summary>
    private void SearchResultUnmarkNew()
    {
      bool flag = true;
      string str;
      DateTime dateTime = new DateTime();
      bool byDate = false;
      if (this.boolUnmarkNewAuto == flag)
      {
        // Only a fixed literal is appended to the SQL; the date used in the other mode goes
        // through a parameter.
        str = " AND Opened = 'True'";
      }
      else
      {
        if (this.boolUnmarkNewDays != flag)
          return;
        DateTime now = DateTime.Now;
        // The cutoff is intUnmarkNewDays days before now, so only results created
        // before that moment are cleared.
        dateTime = now.AddDays(-(double) this.intUnmarkNewDays);
        // The comparison is strict, so a result created exactly at the cutoff keeps its New flag.
        str = " AND DateCreated < @DateCreated";
        byDate = true;
      }
      SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = sqlConnection;
        sqlCommand.CommandType = CommandType.Text;
        sqlCommand.CommandText = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + str;
        // The parameter is added only in date mode, because the opened filter has no placeholder.
        if (byDate)
          sqlCommand.Parameters.AddWithValue("@DateCreated", dateTime);
        sqlConnection.Open();
        sqlCommand.ExecuteNonQuery();
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
      }
      finally
      {
        sqlConnection.Close();
      }
    }
  
    /// <summary>
    /// Marks finalised, active results as Inactive when their search order agreement has Inactive
    /// set and the result is older than that agreement's InactiveDays. With InactiveDays 30, a
    /// result created 31 days ago passes the DATEADD check and is updated, while one created 29
    /// days ago is not. Errors go to SqlExceptionError and nothing is returned.
    /// </summary>
    private void SearchResultMarkInactive()
    {
      SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = sqlConnection;
        sqlCommand.CommandType = CommandType.Text;
        DateTime now = DateTime.Now;
        sqlCommand.CommandText = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";
        // The client clock supplies now, so the age check is measured against the application's
        // time, not the database server's.
        sqlCommand.Parameters.AddWithValue("@Now", now);
        sqlConnection.Open();
        sqlCommand.ExecuteNonQuery();
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
      }
      finally
      {
        sqlConnection.Close();
      }
    }
  
    /// <summary>
    /// Sums every Amount in CustomerTransaction for the customer in the given currency, ignoring
    /// rows in other currencies. No rows give 0, and a SqlException also returns 0 after
    /// SqlExceptionError, so the caller cannot tell the two cases apart.
    /// </summary>
    private double GetCustomerTransactionBalance(string customerID, string currency)
    {
      double num = 0.0;
      SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
      try
      {
        SqlCommand sqlCommand1 = new SqlCommand();
        sqlCommand1.Connection = sqlConnection;
        sqlCommand1.CommandType = CommandType.Text;
        sqlCommand1.CommandText = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
        sqlCommand1.Parameters.AddWithValue("@CustomerID", (object) customerID ?? DBNull.Value);
        sqlCommand1.Parameters.AddWithValue("@Currency", (object) currency ?? DBNull.Value);
        sqlConnection.Open();
        SqlDataReader sqlDataReader = sqlCommand1.ExecuteReader();
        if (sqlDataReader.HasRows)
        {
          while (sqlDataReader.Read())
            num = Convert.ToDouble(sqlDataReader["Amount"].ToString()) + num;
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return 0.0;
      }
      finally
      {
        sqlConnection.Close();
      }
      return num;
    }
  
    /// <summary>
    /// Derives the next post number from the values GetLatestValue returns for the agreement,
    /// service and fee post tables, so the three kinds share one number sequence: with 12, 40 and 7
    /// the maximum is 40 and the result is the string 41.
    /// </summary>
    private string GetNewPostNumber()
    {
      long num1 = Convert.ToInt64(this.GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
      long num2 = Convert.ToInt64(this.GetLatestValue("ServicePost", "Number", "ServicePostID", false));
      long num3 = Convert.ToInt64(this.GetLatestValue("FeePost", "Number", "FeePostID", false));
      // Start from the agreement value and raise it to whichever of the other two is larger.
      long num4 = num1;
      if (num2 > num1)
        num4 = num2;
      if (num3 > num4)
        num4 = num3;
      return (num4 + 1L).ToString();
    }
  }
}
